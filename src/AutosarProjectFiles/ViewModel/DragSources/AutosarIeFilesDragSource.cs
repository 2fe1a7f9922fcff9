/*
 * Move and split rules for drags tagged with the import/export files identifier.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.DragSources
{
    internal class AutosarIeFilesDragSource : DragSource
    {
        public override string Identifier => "AUTOSARImportExportFiles";

        public override bool CanMove(ISplittable item)
        {
            // Packages are refused before IsSplitable is read, so even a splittable package cannot
            // be moved.
            return !(item is DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IARPackage) && item.IsSplitable;
        }

        public override bool CanSplit(ISplitCarrier item)
        {
            return item.IsSplitable;
        }
    }
}
