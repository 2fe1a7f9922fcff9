/*
 * Command that forwards import of every file to the registered view model. It is enabled only
 * while that view model is set, not disposed, and its project holds at least one import/export
 * file.
 */
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands
{
    /// <summary>
    /// Command does import of all AUTOSAR files.
    /// </summary>
    internal class ImportAllAutosarFilesCommand : AutosarFileBaseCommand
    {
        #region Overrides
        public override void Execute()
        {
            AutosarFileViewModel.ImportAllFilesOnClick();
        }

        public override bool CanExecute()
        {
            return base.CanExecute() && AutosarFileViewModel.Project.ImportExportFiles.Any();
        }

        #endregion
    }
}
