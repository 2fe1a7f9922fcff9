// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using Core;
  using DevExpress.Xpf.Bars;
  using Properties;

  /// <summary>
  /// This command switches the automatic synchronization of ECU configurations with AUTOSAR project files on or off.
  /// </summary>
  internal class SynchronizeEcuConfigurationsCommand : CheckCommand
  {
    public SynchronizeEcuConfigurationsCommand(BarCheckItem relatedCheckItem)
      : base(relatedCheckItem)
    {
      // The check item is set from the saved setting at construction, so its first state matches
      // what was persisted.
      this.UpdateCheckState();
    }

    /// <summary>
    /// This command is always enabled, even when no file view is registered, because it only
    /// changes a user setting.
    /// </summary>
    public override bool CanExecute()
    {
      return true;
    }

    public override void Execute()
    {
      // When the click runs the command, the item has already toggled, so its new state is stored.
      // An unset state counts as off.
      Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn = this.RelatedCheckItem.IsChecked.GetValueOrDefault();
      SettingsManager.TrySave(Settings.Default);
    }

    public sealed override void UpdateCheckState()
    {
      this.IsChecked = Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn;
    }
  }
}
