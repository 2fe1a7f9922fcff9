using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Resources;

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
