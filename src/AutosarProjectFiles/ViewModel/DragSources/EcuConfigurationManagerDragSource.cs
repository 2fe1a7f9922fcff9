/*
 * Limits drags from the ECU configuration manager to four element kinds: module configuration
 * values, composition component types, component prototypes and port prototypes. CanMove and
 * CanSplit apply the same type test. Unlike the other three sources, neither reads IsSplitable, so
 * an item of one of these kinds passes even if it does not report itself splittable.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.DragSources
{
    internal class EcuConfigurationManagerDragSource : DragSource
    {
        public override string Identifier => "ECUConfigurationManager";

        public override bool CanMove(ISplittable item)
        {
            return item is DomainModel.AUTOSAR.ECUCDescriptionTemplate.IEcucModuleConfigurationValues
                   || item is DomainModel.AUTOSAR.SWComponentTemplate.Composition.ICompositionSwComponentType
                   || item is DomainModel.AUTOSAR.SWComponentTemplate.Composition.ISwComponentPrototype
                   || item is DomainModel.AUTOSAR.SWComponentTemplate.Components.IPortPrototype;
        }

        public override bool CanSplit(ISplitCarrier item)
        {
            return item is DomainModel.AUTOSAR.ECUCDescriptionTemplate.IEcucModuleConfigurationValues
                   || item is DomainModel.AUTOSAR.SWComponentTemplate.Composition.ICompositionSwComponentType
                   || item is DomainModel.AUTOSAR.SWComponentTemplate.Composition.ISwComponentPrototype
                   || item is DomainModel.AUTOSAR.SWComponentTemplate.Components.IPortPrototype;
        }
    }
}
