/*
 * Command that asks the registered view model to add an existing file, passing null; Execute
 * relies on Register having supplied that view model.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands
{
    internal class AddAutosarFileCommand : AutosarFileBaseCommand
    {
        #region Overrides

        public override void Execute()
        {
            AutosarFileViewModel.AddExistingFileOnClick(null);
        }
        #endregion
    }
}
