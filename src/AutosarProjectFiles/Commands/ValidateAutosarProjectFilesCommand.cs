// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using DomainModel.EntityFoundation.Core;
  using System.Collections.Generic;
  using System.Linq;
  using Messages;

  /// <summary>
  /// This command validates all deserialized Autosar file of the current project.
  /// </summary>
  internal class ValidateAutosarProjectFilesCommand : AutosarProjectFileBaseCommand
  {
    public override void Execute()
    {
      // ToList<IBaseElement> upcasts the project files to the element type the validation manager
      // takes.
      List<IBaseElement> elements = ProjectManagerComponentAccess.ProjectManager.ActiveProject.GetAllNonDefaultAutosarProjectFiles().ToList<IBaseElement>();
      // With no non-default project files a message is shown instead and validation is not
      // started.
      if (elements.Count == 0)
      {
        AutosarSerializerMessages.NoAutosarProjectFileMessage().Submit().Display();
        return;
      }

      // Starts a user-driven validation over all these files, with no single element given.
      ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(
        elements,
        element: null);
    }
  }
}
