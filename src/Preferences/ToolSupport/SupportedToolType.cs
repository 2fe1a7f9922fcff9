using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ToolSupport
{
  /// <summary>
  ///   Defines available values for the concrete type that implements a specific tool.
  /// </summary>
  internal enum SupportedToolType
  {
    /// <summary>
    ///   Decides to by used for <see cref="IComparisonToolConfig"/>.
    /// </summary>
    AutosarCompare,

    /// <summary>
    ///   Decides to by used for <see cref="IComparisonToolConfig"/> and
    ///   <see cref="IDifferenceViewerConfig"/>.
    /// </summary>
    BeyondCompare,

    /// <summary>
    ///   Decides to by used for <see cref="IComparisonToolConfig"/>.
    /// </summary>
    WinMerge
  }
}
