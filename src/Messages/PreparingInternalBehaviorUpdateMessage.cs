using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Preparing to update the internal behaviors.
    /// </summary>
    public class PreparingInternalBehaviorUpdateMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ibOwnerPath">The path of the internal behaviors owner.</param>
        /// <param name="filePath">The path of the file.</param>
        public PreparingInternalBehaviorUpdateMessage(string ibOwnerPath, string filePath)
            : base((int)AutosarSerializerMessageReference.PreparingInternalBehaviorUpdate, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
            // The owner path comes first and the file second, matching the placeholder order of
            // the message text.
            AddParameter(ibOwnerPath);
            AddParameter(filePath, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, filePath));
        }
    }
}
