/*
 * Command that asks the registered view model to create a new file, passing null for both
 * arguments.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands
{
    internal class NewAutosarFileCommand : AutosarFileBaseCommand
    {
        #region Overrides

        public override void Execute()
        {
            AutosarFileViewModel.AddNewFileOnClick(null, null);
        }
        #endregion
    }
}
