using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Element not found in file
    /// </summary>
    public class ElementNotFoundInFileMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elementPath">The path of the element.</param>
        /// <param name="elementType">The type of the element.</param>
        /// <param name="filePath">The path to the file.</param>
        public ElementNotFoundInFileMessage(string elementPath, string elementType, string filePath)
            : base((int)AutosarSerializerMessageReference.ElementNotFoundInFile, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Warning)
        {
            // Element path and type are plain text; only the file path below is encoded as a link.
            AddParameter(elementPath);
            AddParameter(elementType);
            // The file path is encoded as a file link so the message can open the file being
            // searched.
            AddParameter(filePath, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, filePath));
        }
    }
}
