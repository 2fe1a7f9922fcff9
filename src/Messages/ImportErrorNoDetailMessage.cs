using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// An unspecified error occurred during import
    /// </summary>
    public class ImportErrorNoDetailMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportErrorNoDetailMessage()
            : base((int)AutosarSerializerMessageReference.ImportErrorNoDetail, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Warning)
        {
        }
    }
}
