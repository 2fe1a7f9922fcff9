using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;
using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands
{
    /// <summary>
    /// Commands do nothing useful until Register has been called, and CanExecute stays false until
    /// then and after Unregister.
    /// </summary>
    internal abstract class AutosarFileBaseCommand :AbstractCommand
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns true, if command can be executed on ViewModel.
        /// </summary>
        /// <returns>True, if command can be executed</returns>
        public override bool CanExecute()
        {
            // Also false once the view model is disposed, so a command kept by a toolbar can no
            // longer reach a disposed model.
            return AutosarFileViewModel != null && !AutosarFileViewModel.IsDisposed;
        }

        /// <summary>
        /// Registers this command to the viewmodell
        /// </summary>
        public virtual void Register( ImportExportFileViewModel autosarFileViewModel)
        {
            AutosarFileViewModel = autosarFileViewModel;
        }

        /// <summary>
        /// Call this when the view model goes away so the command releases its reference to it.
        /// </summary>
        public virtual void Unregister()
        {
            AutosarFileViewModel = null;
        }
        #endregion

        #region Properties

        protected ImportExportFileViewModel AutosarFileViewModel { get; private set; }

        #endregion
    }
}
