// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using GuiFoundation.Helper.Dialogs;
  using GuiFoundation.Helper.Dialogs.PersistentFile;
  using Properties;

  /// <summary>
  /// This command loads a autosarProjectFileList from an user specified file. It opens a file dialog where
  /// the user may select a file with a list of autosarProjectFiles to load.
  /// </summary>
  internal class LoadAutosarProjectFileListFromCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// Unlike LoadAutosarProjectFileListCommand, this command always asks for a file, even when a
    /// list path is already stored.
    /// </summary>
    public override void Execute()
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

      // When the dialog is cancelled, nothing is loaded.
      if (fileDialogResult)
      {
        AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFileListFrom(
          fileDialogResult.FileName,
          false,
          Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn);
      }
    }
  }
}
