/*
 * Drag rules for the project manager identifier: moving and splitting are both allowed exactly
 * when the item's IsSplitable flag is set, whatever its type.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.DragSources
{
    internal class ProjectManagerDragSource : DragSource
    {
        public override string Identifier => "ProjectManager";

        public override bool CanMove(ISplittable item)
        {
            return item.IsSplitable;
        }

        public override bool CanSplit(ISplitCarrier item)
        {
            return item.IsSplitable;
        }
    }
}
