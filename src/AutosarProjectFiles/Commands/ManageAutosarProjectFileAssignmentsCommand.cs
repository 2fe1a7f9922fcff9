// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using ViewModel;
  using DomainModel.AUTOSAR.AutosarTopLevelStructure;
  using DomainModel.EntityFoundation;
  using System.Linq;

  internal class ManageAutosarProjectFileAssignmentsCommand : AutosarProjectFileBaseCommand
  {
    public override void Execute()
    {
      IProject autosarProject = ProjectManagerComponentAccess.ProjectManager.ActiveProject;

      // The root AUTOSAR is the default target of the assignments dialog.
      IAutosar autosar = autosarProject.RootAUTOSAR.Value;

      // Without ECU configurations the selection dialog is skipped and the root is used; otherwise
      // the AUTOSAR chosen in the dialog replaces it, and cancelling shows no assignments dialog.
      if (!autosarProject.EcuConfigurations.Any()
        || AutosarSelectionViewModel.ShowForManageAutosarProjectFileAssignments(out autosar))
      {
        AutosarSerializerComponentAccess.AutosarSerializer.ShowAutosarProjectFileAssignmentsDialog(autosar);
      }
    }
  }
}
