using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Preparing the ports update message
    /// </summary>
    public class PreparingPortUpdateMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="portOwnerPath">The path of the ports owner.</param>
        /// <param name="filePath">The path of the file.</param>
        public PreparingPortUpdateMessage(string portOwnerPath, string filePath)
            : base((int)AutosarSerializerMessageReference.PreparingPortUpdate, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
            // The owner path is plain text; the file path below is encoded as a file link.
            AddParameter(portOwnerPath);
            AddParameter(filePath, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, filePath));
        }
    }
}
