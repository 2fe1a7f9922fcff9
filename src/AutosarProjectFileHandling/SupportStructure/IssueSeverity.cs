namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
  /// <summary>
  ///   Defines the severity of issues.
  /// </summary>
  internal enum IssueSeverity
  {
    /// <summary>
    ///   No problems.
    /// </summary>
    OK,
    
    /// <summary>
    ///   Info issue.
    /// </summary>
    Info,
    
    /// <summary>
    ///   Warning issue.
    /// </summary>
    Warning
  }
}
