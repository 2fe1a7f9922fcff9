using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Importing SwcImplementatations referencing the imported file.
    /// </summary>
    public class ImportingReferencingImplementationsMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportingReferencingImplementationsMessage()
            : base((int)AutosarSerializerMessageReference.ImportingReferencingImplementations, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
        }
    }
}
