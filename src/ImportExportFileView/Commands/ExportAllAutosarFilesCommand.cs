/*
 * Command that forwards export of every file to the registered view model. It is enabled only
 * while that view model is set, not disposed, and its project holds at least one import/export
 * file.
 */
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands
{
    /// <summary>
    /// Command does export of all AUTOSAR files.
    /// </summary>
    internal class ExportAllAutosarFilesCommand : AutosarFileBaseCommand
    {
        #region Overrides
        public override void Execute()
        {
            AutosarFileViewModel.ExportAllFilesOnClick();
        }

        public override bool CanExecute()
        {
            return base.CanExecute() && AutosarFileViewModel.Project.ImportExportFiles.Any();
        }
        #endregion
    }
}
