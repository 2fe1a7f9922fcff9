using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Master file wrote successfully
    /// </summary>
    public class WritingMasterFilesFinishedSuccessfullyMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WritingMasterFilesFinishedSuccessfullyMessage()
            : base((int)AutosarSerializerMessageReference.WritingMasterFilesFinishedSuccessfully, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
        }
    }
}
