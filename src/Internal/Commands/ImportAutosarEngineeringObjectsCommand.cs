using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands
{
    /// <summary>
    /// AUTOSAR - import AUTOSAR engineering objects command.
    /// </summary>
    internal class ImportAutosarEngineeringObjectsCommand : AbstractCommand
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
        public ImportAutosarEngineeringObjectsCommand(IAutosarSerializer autosarSerializer)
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
        /// Perform selection of multiple files to import and do import.
        /// </summary>
        public override void Execute()
        {
            // Unlike ImportAutosarCommand, this does not check canExecute or a null serializer
            // before calling it.
            this.autosarSerializer.ImportCatalog();                                    
        }
    }
}
