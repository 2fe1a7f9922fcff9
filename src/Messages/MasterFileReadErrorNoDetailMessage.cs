using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// An unspecified error occurred while reading a master file
    /// </summary>
    public class MasterFileReadErrorNoDetailMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MasterFileReadErrorNoDetailMessage()
            : base((int)AutosarSerializerMessageReference.MasterFileReadErrorNoDetail, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Warning)
        {
        }
    }
}
