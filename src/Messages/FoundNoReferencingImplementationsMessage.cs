using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// No SwcImplementatations referencing the imported file found.
    /// </summary>
    public class FoundNoReferencingImplementationsMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FoundNoReferencingImplementationsMessage()
            : base((int)AutosarSerializerMessageReference.FountNoReferencingImplementations, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
        }
    }
}
