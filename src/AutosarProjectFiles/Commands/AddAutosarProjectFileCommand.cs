// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using Core;
  using Core.Enumerations;
  using Core.Progress;
  using DomainDialogs.EntityFoundation.Core.DynamicSelections;
  using DomainDialogs.EntityFoundation.Presentation.SelectionDialogModel;
  using DomainDialogs.EntityFoundation.Presentation.TypeWidgets;
  using DomainModel.AUTOSAR.AutosarTopLevelStructure;
  using DomainModel.EntityFoundation;
  using DomainModel.EntityFoundation.Core;
  using DomainModel.EntityFoundation.EntityDescriptors;
  using GuiFoundation.Helper.Dialogs;
  using GuiFoundation.Helper.Dialogs.PersistentFile;
  using Properties;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using ViewModel;

  /// <summary>
  /// This command add a AutosarProjectFile.
  /// </summary>
  internal class AddAutosarProjectFileCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// Lets the user pick one or more files in an open dialog and hands every chosen name to the
    /// array overload; nothing happens when the dialog is cancelled.
    /// </summary>
    public override void Execute()
    {
      OpenFileDialogConfiguration fileDialogConfiguration = new OpenFileDialogConfiguration
      {
        AddExtension = true,
        DereferenceLinks = true,
        Filter = Resources.FileFilter_AutosarFiles,
        FilterIndex = 1,
        Multiselect = true,
        Title = Resources.DialogTitle_OpenAutosarFiles
      };

      OpenFileDialogResult fileDialogResult = DialogManagerComponentAccess.DialogManager.ShowOpenFileDialog(
        PersistentFileDialogCategories.None,
        fileDialogConfiguration);

      // The dialog result converts to true only when the user confirmed a selection.
      if (fileDialogResult)
      {
        this.Execute(fileDialogResult.FileNames);
      }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "yes it is - no need really to make it more complex...")]
    internal void Execute(string[] fileNames)
    {
      // One usage transaction wraps all files, so every project file entry and ECU configuration
      // added in this run belongs to the same user transaction.
      using (UserTransactionManager.CreateTransaction("AddExistingFile(ARView)", Resources.Transaction_AddExistingAutosarProjectFile, UserTransactionType.UsageTransaction))
      {
        IProject project = ProjectManagerComponentAccess.ProjectManager.ActiveProject;

        // Sorting by the boolean key puts files for which IsEcuConfigurationFile is false before
        // those for which it is true, keeping the input order within each group; for [ecuA,
        // plainB, ecuC] the loop sees [plainB, ecuA, ecuC], so plain files are added before any
        // selection dialog appears.
        fileNames = fileNames.OrderBy(fileName =>
          {
            return AutosarSerializerComponentAccess.AutosarSerializer.IsEcuConfigurationFile(
              fileName,
              out _,
              out _,
              out _);
          })
          .ToArray();

        // The bar runs from 0 to the file count in steps of 1, and fileIndex is its current
        // position.
        ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(
          ProgressBarSettings.Create(Resources.ProgressTitle_AddingExistingFiles, 0, fileNames.Length, 1, false, false));

        int fileIndex = 0;

        try
        {
          foreach (string fileName in fileNames)
          {
            ProgressDialogManager.ReportProgress(
              progressBarSet,
              string.Format(Resources.ProgressText_AddingFile, fileName),
              fileIndex);

            ICreateableListDescriptor<IAutosarProjectFile> autosarProjectFiles = null;

            bool newEcuConfiguration = false;

            IEcuConfiguration ecuConfiguration = null;
            if (AutosarSerializerComponentAccess.AutosarSerializer.IsEcuConfigurationFile(
              fileName,
              out string autosarRelease,
              out string displayReleaseString,
              out string variant))
            {
              // The bar is closed while the selection dialog is shown and reopened afterwards at
              // the same fileIndex, so that progress can go on for this and the following files.
              ProgressDialogManager.CloseProgressBar(progressBarSet);
              if (AutosarSelectionViewModel.ShowForNewAutosarProjectFile(
                autosarRelease,
                displayReleaseString,
                variant,
                fileName,
                out newEcuConfiguration,
                out ecuConfiguration))
              {
                // When the dialog asks for a new ECU configuration it is created here; otherwise
                // ecuConfiguration is the one the dialog returned.
                if (newEcuConfiguration)
                {
                  // ReSharper disable once AssignNullToNotNullAttribute
                  ecuConfiguration = project.EcuConfigurations.AddNew();
                }

                autosarProjectFiles = ecuConfiguration.AutosarProjectFiles;
              }

              progressBarSet = ProgressDialogManager.OpenProgressBar(
                ProgressBarSettings.Create(Resources.ProgressTitle_AddingExistingFiles, 0, fileNames.Length, 1, false, false));

              ProgressDialogManager.ReportProgress(
                progressBarSet,
                string.Format(Resources.ProgressText_AddingFile, fileName),
                fileIndex);
            }
            else if (project.EcuConfigurations.Any())
            {
              // With ECU configurations present, the user picks the AUTOSAR root that receives the
              // file, again with the bar closed during the dialog.
              ProgressDialogManager.CloseProgressBar(progressBarSet);

              if (AutosarSelectionViewModel.ShowForNewAutosarProjectFile(out IAutosar autosar, fileName))
              {
                autosarProjectFiles = autosar.AutosarProjectFiles;
              }

              progressBarSet = ProgressDialogManager.OpenProgressBar(
                ProgressBarSettings.Create(Resources.ProgressTitle_AddingExistingFiles, 0, fileNames.Length, 1, false, false));

              ProgressDialogManager.ReportProgress(
                progressBarSet,
                string.Format(Resources.ProgressText_AddingFile, fileName),
                fileIndex);
            }
            else
            {
              // With no ECU configurations and a file that is not an ECU configuration file, the
              // project's root AUTOSAR takes the file without asking.
              autosarProjectFiles = project.RootAUTOSAR.Value.AutosarProjectFiles;
            }

            // A null list means a selection dialog was cancelled; this stops the whole run, so
            // later files are not added.
            if (autosarProjectFiles == null)
            {
              break;
            }

            IAutosarProjectFile autosarProjectFile = autosarProjectFiles.AddNew();
            // The schema version starts unset (ArSchemaNone) and is left to the load step below.
            autosarProjectFile.SchemaVersion.Set(ArSchemas.ArSchemaNone);
            // A failed URI check shows its message and removes the entry just added, and the loop
            // goes on with the next file.
            ElementCheckResult result = autosarProjectFile.TrySetUriWithAutosarProjectFileMacro(fileName);
            if (!result)
            {
              result.Message.Submit().Display();
              autosarProjectFiles.Remove(autosarProjectFile);
            }
            else if (!AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(
              new List<IAutosarProjectFile> { autosarProjectFile },
              RequestConfirmation.IfIssuesExisting))
            {
              // error case
              if (newEcuConfiguration)
              {
                // A failed load deletes the ECU configuration created for this file, if any, and
                // stops the loop.
                ecuConfiguration.Delete();
              }

              break;
            }

            // fileIndex counts every processed file, including those whose URI check failed.
            fileIndex++;
          }
        }
        finally
        {
          // Closes whichever bar is open at the end, also after a break or an exception.
          ProgressDialogManager.CloseProgressBar(progressBarSet);
        }
      }
    }
  }
}
