using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands
{
    /// <summary>
    /// AUTOSAR - import AUTOSAR templates command.
    /// </summary>
    internal class ImportAutosarTemplatesCommand : AbstractCommand
    {
        // variables        
        private bool canExecute;

        /// <summary>
        /// Internal method to set can execute.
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
            // Nothing runs while the command is disabled. The cast assumes the serializer is an
            // AutosarSerializerPart and throws otherwise.
            if (this.canExecute)
            {
                ((AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer).ImportAutosarTemplates();
                ARViewComponentAccess.ARView.ExpandProjectNode();
            }
        }
    }
}
