using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Too many errors occured during schema validation.
    /// </summary>
    public class SchemaValidationTooManyErrorsMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SchemaValidationTooManyErrorsMessage()
            : base((int)AutosarSerializerMessageReference.SchemaValidationTooManyErrors, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
        }
    }
}
