/*
 * Drag rules for the module configuration editor identifier: any item that reports itself
 * splittable may be both moved and split, whatever its type.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.DragSources
{
    internal class ModuleConfigurationEditorDragSource : DragSource
    {
        public override string Identifier => "ModuleConfigurationEditor";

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
