// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using Core;
  using Core.Enumerations;
  using DomainModel.AUTOSAR.AutosarTopLevelStructure;
  using DomainModel.EntityFoundation;
  using Properties;
  using System.Linq;
  using ViewModel;

  /// <summary>
  /// This command adds a new AutosarProjectFile to the current Project.
  /// </summary>
  internal class NewAutosarProjectFileCommand : AutosarProjectFileBaseCommand
  {
    public override void Execute()
    {
      // Does nothing without a registered view model or when the view lists no elements.
      if (this.AutosarProjectFileViewModel != null && this.AutosarProjectFileViewModel.Elements.Count > 0)
      {
        using (UserTransactionManager.CreateTransaction("AddNewAutosarProjectFile(AutosarSerializer)", Resources.Transaction_AddNewAutosarProjectFile, UserTransactionType.UsageTransaction))
        {
          IProject activeProject = ProjectManagerComponentAccess.ProjectManager.ActiveProject;

          IAutosar autosar = activeProject.RootAUTOSAR.Value;

          // Without ECU configurations the root AUTOSAR is used; otherwise the user picks one, and
          // cancelling adds nothing.
          if (!activeProject.EcuConfigurations.Any()
            || AutosarSelectionViewModel.ShowForNewAutosarProjectFile(out autosar))
          {
            // Finds the tree root node that belongs to the chosen AUTOSAR, compared with ==.
            FileRootTreeNode rootNode = this.AutosarProjectFileViewModel
              .Elements
              .OfType<FileRootTreeNode>()
              .FirstOrDefault(n => n.Autosar == autosar);

            if (rootNode == null)
            {
              // No matching node ends the command without creating a file; the using block still
              // disposes the transaction.
              return;
            }

            // The empty file is created inside the transaction opened above, so it forms one user
            // transaction.
            rootNode.CreateEmptyFile();
          }
        }
      }
    }
  }
}
