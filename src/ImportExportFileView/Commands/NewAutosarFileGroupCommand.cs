/*
 * Command that asks the registered view model to create a new file group when it is executed.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands
{
    internal class NewAutosarFileGroupCommand : AutosarFileBaseCommand
    {

        #region Overrides

        public override void Execute()
        {
            AutosarFileViewModel.AddNewGroupOnClick();
        }
        #endregion
    }
}
