using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands
{
    /// <summary>
    /// AUTOSAR - export AUTOSAR engineering objects command.
    /// </summary>
    internal class ExportAutosarEngineeringObjectsCommand : AbstractCommand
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
        public ExportAutosarEngineeringObjectsCommand(IAutosarSerializer autosarSerializer)
        {
            this.autosarSerializer = autosarSerializer;            
        }

        /// <summary>
        /// Internal Method to set can execute.
        /// </summary>
        /// <param name="canExecuteExport">True in case execution allowed.</param>
        internal void SetCanExecute(bool canExecuteExport)
        {           
            this.canExecute = canExecuteExport;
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
        /// Perform selection of multiple files to be exported as a catalog and perform export.
        /// </summary>
        public override void Execute()
        {
            // Unlike ImportAutosarCommand, this does not check canExecute or a null serializer
            // before calling it.
            this.autosarSerializer.ExportCatalog();                                    
        }
    }
}
