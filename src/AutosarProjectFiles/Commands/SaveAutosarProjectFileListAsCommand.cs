// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using GuiFoundation.Helper.Dialogs;
  using GuiFoundation.Helper.Dialogs.PersistentFile;
  using Properties;

  /// <summary>
  /// AutosarProjectFileList::SaveAS command.
  /// </summary>
  internal class SaveAutosarProjectFileListAsCommand : AutosarProjectFileBaseCommand
  {
    /// <summary>
    /// Always asks for a target path, unlike the plain save command, which uses the stored list
    /// path when one is set.
    /// </summary>
    public override void Execute()
    {
      SaveFileDialogConfiguration fileDialogConfiguration = new SaveFileDialogConfiguration
      {
        AddExtension = true,
        DefaultExt = Resources.FileExtension_AutosarProjectFileList,
        DereferenceLinks = true,
        Filter = Resources.FileFilter_AutosarProjectFileList,
        Title = Resources.DialogTitle_SaveAutosarProjectFileList
      };

      // The dialog uses the import/export category for its remembered folder.
      SaveFileDialogResult fileDialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(
        PersistentFileDialogCategories.ImportExport,
        fileDialogConfiguration);

      // Saves only when the user confirmed a file name; the read-only handling setting is read at
      // call time and passed along with false.
      if (fileDialogResult)
      {
        AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFileListAs(
          fileDialogResult.FileName,
          false,
          Settings.Default.AutosarProjectFileReadOnlyHandling);
      }
    }
  }
}
