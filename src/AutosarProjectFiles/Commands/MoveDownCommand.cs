// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  /// <summary>
  /// This command moves the selected elements of the file view down.
  /// </summary>
  internal class MoveDownCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// This flag is set from outside through SetCanExecute and starts out false, so the command
    /// stays disabled until it is set.
    /// </summary>
    private bool canExecute;

    internal void SetCanExecute(bool canExecuteDelete)
    {
      this.canExecute = canExecuteDelete;
    }

    public override bool CanExecute()
    {
      return base.CanExecute() && this.canExecute;
    }

    public override void Execute()
    {
      this.AutosarProjectFileViewModel.MoveDownSelection();
    }
  }
}
