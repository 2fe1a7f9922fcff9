namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface
{
  /// <summary>
  ///   Provides access to the difference viewer settings.
  /// </summary>
  internal interface IDifferenceViewerConfig
  {
    /// <summary>
    ///   Gets the path to the difference viewer application to be used.
    /// </summary>
    string Path { get; }

    /// <summary>
    ///   Gets the command-line arguments to be passed to the difference viewer.
    /// </summary>
    string CommandLineArguments { get; }
  }
}
