using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Ask the user if he wants to replace the given number of elements.
    /// </summary>
    public class AskElementReplaceMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="replaceCount">The number of elements to be deleted.</param>
        public AskElementReplaceMessage(string replaceCount)
            : base((int)AutosarSerializerMessageReference.AskElementReplace, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Question)
        {
            // Severity is Question and the dialog offers Yes, No and Cancel, so the caller must
            // handle all three answers.
            DialogFormat = DialogFormat.YesNoCancel;
            // The count is passed as a string and added unchanged, so the caller does the
            // formatting.
            AddParameter(replaceCount);
        }
    }
}
