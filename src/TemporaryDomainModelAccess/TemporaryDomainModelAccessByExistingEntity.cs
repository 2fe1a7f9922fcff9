/*
 * Wraps an entity that already exists in the model, exposing it through the same temporary-access
 * interface as imported data; the AUTOSAR root is taken from the entity, and Dispose does nothing.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.AutosarSerializer.TemporaryDomainModelAccess
{
    internal class TemporaryDomainModelAccessByExistingEntity<T> : ITemporaryDomainModelAccess<T> where T : IPackageableElement
    {
        public TemporaryDomainModelAccessByExistingEntity(T existingEntity)
        {
            Element = existingEntity;
            AutosarElement = existingEntity.RootAutosar;
        }

        public IAutosar AutosarElement { get; }

        public T Element { get; }

        public void Dispose()
        {
        }
    }
}
