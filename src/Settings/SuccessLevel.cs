namespace torneTec.SystemDesk.Components.AutosarSerializer.Settings
{
  /// <summary>
  ///   Define ordinal order of success levels for multiple checks.
  /// </summary>
  internal enum SuccessLevel
  {
    /// <summary>
    ///   Check successfully passed.
    /// </summary>
    Successful,

    /// <summary>
    ///   Check passed, but resulted in warning(s).
    /// </summary>
    SuccessfulWithWarnings
  }
}
