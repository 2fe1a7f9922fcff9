namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
  /// <summary>
  ///   Determines the situations in which the <c>ApplicationAccess.WaitForNextIdleOrDisposed</c>
  ///   method may return.
  /// </summary>
  internal enum WaitMode
  {
    /// <summary>
    ///   Return only after <c>IApplication.Dispose</c> has been called.
    /// </summary>
    Disposed,

    /// <summary>
    ///   Return after <c>IApplication.Dispose</c> has been called or whenever the application's
    ///   main message loop gets idle.
    /// </summary>
    AppIdle
  }
}
