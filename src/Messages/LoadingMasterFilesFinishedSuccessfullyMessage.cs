using System.Globalization;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// Loading master finished successfully
    /// </summary>
    public class LoadingMasterFilesFinishedSuccessfullyMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="newElements">The total of new elements updated.</param>
        /// <param name="updatedElements">The total of updated elements.</param>
        /// <param name="movedElements">The total of moved elements.</param>
        /// <param name="deletedElements">The total of deleted elements.</param>
        public LoadingMasterFilesFinishedSuccessfullyMessage(int newElements, int updatedElements, int movedElements, int deletedElements)
            : base((int)AutosarSerializerMessageReference.LoadingMasterFilesFinishedSuccessfully, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Info)
        {
            // Counts are formatted with the invariant culture so the numbers look the same
            // whatever the user's locale.
            AddParameter(newElements.ToString(CultureInfo.InvariantCulture));
            AddParameter(updatedElements.ToString(CultureInfo.InvariantCulture));
            // Parameter order is new, updated, moved, deleted; swapping two arguments at the call
            // site would silently mislabel the totals.
            AddParameter(movedElements.ToString(CultureInfo.InvariantCulture));
            AddParameter(deletedElements.ToString(CultureInfo.InvariantCulture));
        }
    }
}
