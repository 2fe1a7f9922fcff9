// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using DomainModel.AUTOSAR.AutosarTopLevelStructure;
  using System.Linq;

  internal class ReadAllAutosarProjectFilesCommand : AutosarProjectFileBaseCommand
  {
    public override bool CanExecute()
    {
      return (base.CanExecute() && ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles().Any());
    }

    /// <summary>
    /// This loads every non-default project file at once and passes IfIssuesExisting as the
    /// confirmation mode.
    /// </summary>
    public override void Execute()
    {
      AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(
        ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles(),
        RequestConfirmation.IfIssuesExisting);
    }
  }
}
