using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Element was moved from one master file to another 
    /// </summary>
    public class MasterFileMoveMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elementPath">The full path name of the moved element.</param>
        /// <param name="masterFileFrom">The path to the master file the element was moved out of.</param>
        /// <param name="masterFileTo">The path to the master file the element was moved to.</param>
        public MasterFileMoveMessage(string elementPath, string masterFileFrom, string masterFileTo)
            : base((int)AutosarSerializerMessageReference.MasterFileMove, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
            // The element path is plain text, while both master file paths below carry a file
            // link.
            AddParameter(elementPath);
            // The order matters: the source master file comes before the target, matching the
            // message text placeholders.
            AddParameter(masterFileFrom, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, masterFileFrom));
            AddParameter(masterFileTo, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, masterFileTo));
        }
    }
}
