using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Error when reading a master file
    /// </summary>
    public class MasterFileReadErrorMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="errorMessage">The error message text.</param>
        public MasterFileReadErrorMessage(string errorMessage)
            : base((int)AutosarSerializerMessageReference.MasterFileReadError, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Warning)
        {
            // The error text is the only parameter; no file link is attached, so the message
            // cannot point to a specific file.
            AddParameter(errorMessage);
        }
    }
}
