namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Overview
{
  /// <summary>
  ///   Describes the type of the process, which was visualized.
  /// </summary>
  internal enum ProcessType
  {
    /// <summary>
    ///   A read process was visualized.
    /// </summary>
    Read,

    /// <summary>
    ///   A write process ws visualized.
    /// </summary>
    Write
  }
}
