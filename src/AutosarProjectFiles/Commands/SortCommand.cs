// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  internal class SortCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// False until SetCanExecute is called, so the command stays disabled by default even with a
    /// registered view model.
    /// </summary>
    private bool canExecute;

    /// <summary>
    /// Sets the flag that CanExecute combines with the base check.
    /// </summary>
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
      this.AutosarProjectFileViewModel.Sort();
    }
  }
}
