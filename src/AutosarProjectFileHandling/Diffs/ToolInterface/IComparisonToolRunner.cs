namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface
{
  /// <summary>
  ///   Interface definition for diff runners.
  /// </summary>
  internal interface IComparisonToolRunner
  {
    /// <summary>
    ///   Compares two diff files.
    /// </summary>
    /// <param name="toolConfig">
    ///   The diff tool configuration<br />
    ///   Cannot be null.
    /// </param>
    /// <param name="file">
    ///   The diff file
    /// </param>
    Verdict Compare(IComparisonToolConfig toolConfig, DiffFile file);
  }
}
