using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Could not identify the schema version of XML file.
    /// </summary>
    public class CouldNotDetermineFileVersionMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="filePath">The path of the file that could not be identified.</param>
        public CouldNotDetermineFileVersionMessage(string filePath)
            : base((int)AutosarSerializerMessageReference.CouldNotDetermineFileVersion, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Error)
        {
            // The dialog offers only OK, since this error gives the user nothing to choose.
            DialogFormat = DialogFormat.OK;
            AddParameter(filePath, MessageForwarder.EncodeParameterLinkInfo(LinkType.File, filePath));
        }
    }
}
