using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands
{
    /// <summary>
    /// AUTOSAR - show type information
    /// </summary>
    internal class ShowTypeInformationCommand : AbstractCommand
    {
        /// <summary>
        /// Can always execute.
        /// </summary>
        /// <returns>True (can always execute).</returns>
        public override bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// Execute.
        /// </summary>
        public override void Execute()
        {
            ((AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer).ExecuteShowTypeInformationCommand();
        }
    }
}
