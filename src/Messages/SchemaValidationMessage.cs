using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Schema validation for file closed successfully.
    /// </summary>
    public class SchemaValidationMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filePath">The path to the file.</param>
        /// <param name="schemaVersion">The validated schema version.</param>
        public SchemaValidationMessage(string filePath, string schemaVersion)
            : base((int)AutosarSerializerMessageReference.SchemaValidation, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
            // The file comes first and carries a link; the validated schema version follows as
            // plain text.
            AddParameter(filePath, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, filePath));
            AddParameter(schemaVersion);
        }
    }
}
