using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Unsupported import schema version
    /// </summary>
    public class UnsupportedImportSchemaVersionMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filePath">Path to file.</param>
        /// <param name="schemaFound">The schema that was found.</param>
        public UnsupportedImportSchemaVersionMessage(string filePath, string schemaFound)
            : base((int)AutosarSerializerMessageReference.UnsupportedImportSchemaVersion, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Warning)
        {
            // The file path is passed twice: once as display text and once encoded as a file link,
            // so the message can offer to open the file.
            AddParameter(filePath, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, filePath));
            // Parameter order must match the placeholders of the message text: file first, then
            // the schema version found.
            AddParameter(schemaFound);
        }
    }
}
