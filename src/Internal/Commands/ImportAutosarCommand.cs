using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands
{
    /// <summary>
    /// AUTOSAR - import AUTOSAR file.
    /// </summary>
    internal class ImportAutosarCommand : AbstractCommand
    {
        // variables
        private readonly IAutosarSerializer autosarSerializer;
        /// <summary>
        /// The command stays disabled until SetCanExecute is called with true.
        /// </summary>
        private bool canExecute = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="autosarSerializer">Reference to the parenting AUTOSAR serializer component.</param>
        public ImportAutosarCommand(IAutosarSerializer autosarSerializer)
        {
            this.autosarSerializer = autosarSerializer;            
        }

        /// <summary>
        /// Internal Method to set can execute.
        /// </summary>
        /// <param name="canExecuteImport">True in case execution allowed.</param>
        internal void SetCanExecute(bool canExecuteImport)
        {           
            this.canExecute = canExecuteImport;
        }

        /// <summary>
        /// Can execute.
        /// </summary>
        /// <returns>True if executable, otherwise false.</returns>
        public override bool CanExecute()
        {
            return this.canExecute;
        }

        /// <summary>
        /// Perform selection of a single file to import and do import.
        /// </summary>
        public override void Execute()
        {
            // The flag is checked again here, so a direct call while disabled does nothing.
            if (canExecute == false)
            {
                return;
            }

            if (autosarSerializer == null)
            {
                return;
            }

            // The project node is expanded only after the import call returns.
            autosarSerializer.ImportElementsUserDriven();
            ARViewComponentAccess.ARView.ExpandProjectNode();
        }
    }
}
