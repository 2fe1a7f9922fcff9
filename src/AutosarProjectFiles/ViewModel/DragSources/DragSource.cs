/*
 * Maps a drag-source identifier string to a rule object that answers whether a dragged item may be
 * moved or split. Lookup walks a fixed static list holding one instance of each of the four
 * concrete sources.
 */
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.DragSources
{
    internal abstract class DragSource
    {
        private static DragSource[] dragSources =
        [
            new ProjectManagerDragSource(),
            new AutosarIeFilesDragSource(),
            new EcuConfigurationManagerDragSource(),
            new ModuleConfigurationEditorDragSource()
        ];

        public abstract string Identifier { get; }

        public abstract bool CanMove(ISplittable item);

        public abstract bool CanSplit(ISplitCarrier item);

        public static DragSource TryGet(string identifier)
        {
            // An identifier that matches no source yields null, so callers must check the result
            // before use.
            return dragSources.FirstOrDefault(o => o.Identifier == identifier);
        }
    }
}
