// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using BarKeeper;
  using ViewModel;

  /// <summary>
  /// Base of the file view commands: a command is usable only while a file view model is registered
  /// and not disposed.
  /// </summary>
  internal abstract class AutosarProjectFileBaseCommand : AbstractCommand
  {
    protected FileViewModel AutosarProjectFileViewModel
    {
      get;
      private set;
    }

    /// <summary>
    /// A null view model fails the property pattern, so CanExecute is false before Register and
    /// after Unregister.
    /// </summary>
    public override bool CanExecute() => this.AutosarProjectFileViewModel is { IsDisposed: false };

    public virtual void Register(FileViewModel autosarProjectFileViewModel)
    {
      this.AutosarProjectFileViewModel = autosarProjectFileViewModel;
    }

    public virtual void Unregister()
    {
      this.AutosarProjectFileViewModel = null;
    }
  }
}
