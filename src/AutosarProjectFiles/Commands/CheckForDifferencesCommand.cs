// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using DomainModel.AUTOSAR.AutosarTopLevelStructure;
  using System.Linq;

  internal class CheckForDifferencesCommand : AutosarProjectFileBaseCommand
  {
    public override bool CanExecute()
    {
      // Enabled only when the active project has at least one non-default project file; Execute
      // queries that set again and passes all of it to the differences dialog.
      return (base.CanExecute() && ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles().Any());
    }

    public override void Execute()
    {
      AutosarSerializerComponentAccess.AutosarSerializer.ShowDifferencesDialog(
        ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles());
    }
  }
}
