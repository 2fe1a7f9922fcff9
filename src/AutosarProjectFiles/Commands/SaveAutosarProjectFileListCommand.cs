// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using GuiFoundation.Helper.Dialogs;
  using GuiFoundation.Helper.Dialogs.PersistentFile;
  using Properties;

  /// <summary>
  /// This command saves the autosarProjectFileList. It opens a file dialog if the autosarProjectFileList was not yet saved where
  /// the user may select a file to save the autosarProjectFileList in.
  /// </summary>
  internal class SaveAutosarProjectFileListCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// With no stored list path, this acts like Save As. Otherwise it writes to the stored path
    /// without a dialog.
    /// </summary>
    public override void Execute()
    {
      if (string.IsNullOrEmpty(ProjectManagerComponentAccess.ProjectManager.ActiveProject.AutosarProjectFileListPath.Value))
      {
        SaveFileDialogConfiguration fileDialogConfiguration = new SaveFileDialogConfiguration
        {
          AddExtension = true,
          DefaultExt = Resources.FileExtension_AutosarProjectFileList,
          DereferenceLinks = true,
          Filter = Resources.FileFilter_AutosarProjectFileList,
          Title = Resources.DialogTitle_SaveAutosarProjectFileList
        };

        SaveFileDialogResult fileDialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(
          PersistentFileDialogCategories.ImportExport,
          fileDialogConfiguration);

        if (fileDialogResult)
        {
          AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFileListAs(
            fileDialogResult.FileName,
            false,
            Settings.Default.AutosarProjectFileReadOnlyHandling);
        }
      }
      else
      {
        // The read-only handling setting is used here in the same way as in the Save As path.
        AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFileList(
          false,
          Settings.Default.AutosarProjectFileReadOnlyHandling);
      }
    }
  }
}
