// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using DomainModel.AUTOSAR.AutosarTopLevelStructure;
  using System.Linq;

  internal class WriteAllAutosarProjectFilesCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// Enabled only when at least one non-default project file exists.
    /// </summary>
    public override bool CanExecute()
    {
      return (base.CanExecute() && ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles().Any());
    }

    public override void Execute()
    {
      // Saves every non-default project file in one call, passing IfIssuesExisting as the
      // confirmation mode.
      AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFiles(
        ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles(),
        RequestConfirmation.IfIssuesExisting);

      // The unassigned elements warning is submitted after saving in every case, since its call
      // does not depend on the save result.
      AutosarSerializerComponentAccess.AutosarSerializer.SubmitUnassignedElementsWarning();
    }
  }
}
