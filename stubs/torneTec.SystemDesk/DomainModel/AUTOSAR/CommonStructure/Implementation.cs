// Stand-in for the host program's AUTOSAR implementation classes (written from the component's callers).
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation
{
    /// <summary>An implementation of a component or module (SWC-IMPLEMENTATION, BSW-IMPLEMENTATION).</summary>
    public interface IImplementation : IPackageableElement
    {
        /// <summary>The code descriptors (CODE-DESCRIPTORS).</summary>
        EntityList<ICode> CodeDescriptors { get; }

        EntityList<IDependencyOnArtifact> RequiredArtifacts { get; }

        EntityList<IDependencyOnArtifact> GeneratedArtifacts { get; }

        EntityList<IDependencyOnArtifact> RequiredGeneratorTools { get; }
    }

    /// <summary>A code descriptor of an implementation.</summary>
    public interface ICode : IIdentifiable
    {
        /// <summary>The engineering objects (ARTIFACT-DESCRIPTORS).</summary>
        EntityList<IAutosarEngineeringObject> ArtifactDescriptors { get; }
    }

    /// <summary>A dependency of an implementation on an artifact.</summary>
    public interface IDependencyOnArtifact : IIdentifiable
    {
        EntityProperty<IAutosarEngineeringObject> ArtifactDescriptor { get; }
    }

    /// <summary>An AUTOSAR engineering object: a file described by label, category, domain and revision.</summary>
    public interface IAutosarEngineeringObject : IARObject
    {
        EntityProperty<string> ShortLabel { get; }

        EntityProperty<string> Category { get; }

        EntityProperty<string> Domain { get; }

        /// <summary>The URIs of the object's files.</summary>
        EntityList<string> EngineeringObjectFileUris { get; }

        /// <summary>The revision labels.</summary>
        EntityList<string> RevisionLabels { get; }

        /// <summary>The first revision label (null if none).</summary>
        string GetRevisionLabel();
    }
}
