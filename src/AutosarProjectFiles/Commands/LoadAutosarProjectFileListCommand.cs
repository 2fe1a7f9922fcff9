// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using GuiFoundation.Helper.Dialogs;
  using GuiFoundation.Helper.Dialogs.PersistentFile;
  using Properties;

  /// <summary>
  /// This command loads a autosarProjectFileList from a file. It opens a file dialog if the autosarProjectFileList was not yet saved or loaded where
  /// the user may select a file with a list of autosarProjectFiles to load.
  /// </summary>
  internal class LoadAutosarProjectFileListCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// With no stored list path, the user picks the list file. Otherwise the list is loaded again
    /// from the stored path.
    /// </summary>
    public override void Execute()
    {
      if (string.IsNullOrEmpty(ProjectManagerComponentAccess.ProjectManager.ActiveProject.AutosarProjectFileListPath.Value))
      {
        OpenFileDialogConfiguration fileDialogConfiguration = new OpenFileDialogConfiguration
        {
          AddExtension = true,
          DereferenceLinks = true,
          Filter = Resources.FileFilter_AutosarProjectFileList,
          FilterIndex = 1,
          Multiselect = false,
          Title = Resources.DialogTitle_OpenAutosarProjectFileList,
          CheckFileExists = true
        };

        OpenFileDialogResult fileDialogResult = DialogManagerComponentAccess.DialogManager.ShowOpenFileDialog(
          PersistentFileDialogCategories.ImportExport,
          fileDialogConfiguration);

        if (fileDialogResult)
        {
          Execute(fileDialogResult.FileName);
        }
      }
      else
      {
        // The auto-sync setting is read when the command runs, so toggling it takes effect on the
        // next load.
        AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFileList(
          false,
          Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn);
      }
    }

    /// <summary>
    /// This entry point loads from the given path without showing a dialog, and it uses the same
    /// auto-sync setting as the path with a dialog.
    /// </summary>
    internal void Execute(string fileName)
    {
      AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFileListFrom(
        fileName,
        false,
        Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn);
    }
  }
}
