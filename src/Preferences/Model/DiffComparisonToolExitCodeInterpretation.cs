namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model
{
  /// <summary>
  ///   Available interpretation approaches for exit codes of the diff tool.
  /// </summary>
  internal enum DiffComparisonToolExitCodeInterpretation
  {
    /// <summary>
    ///   Interpret all unidentified diff tool exit codes as error.
    /// </summary>
    Error,

    /// <summary>
    ///   Interpret all unidentified diff tool exit codes as indicating that the files are
    ///   identical.
    /// </summary>
    Identical,

    /// <summary>
    ///   Interpret all unidentified diff tool exit codes as indicating minor differences.
    /// </summary>
    MinorDifferences,

    /// <summary>
    ///   Interpret all unidentified diff tool exit codes as indicating that the files are
    ///   different.
    /// </summary>
    Different
  }
}
