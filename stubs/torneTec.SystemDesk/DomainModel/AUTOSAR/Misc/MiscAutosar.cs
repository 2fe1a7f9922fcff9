// Stand-in for the host program's smaller AUTOSAR model namespaces (written from the component's callers).
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.StandardizationTemplate
{
    /// <summary>A blueprint policy of a package.</summary>
    public interface IBlueprintPolicy : IARObject
    {
    }

    /// <summary>A blueprint policy for a list (BLUEPRINT-POLICY-LIST).</summary>
    public interface IBlueprintPolicyList : IBlueprintPolicy
    {
    }

    /// <summary>A blueprint policy for an unmodifiable attribute (BLUEPRINT-POLICY-NOT-MODIFIABLE).</summary>
    public interface IBlueprintPolicyNotModifiable : IBlueprintPolicy
    {
    }

    /// <summary>A blueprint policy for a single attribute (BLUEPRINT-POLICY-SINGLE).</summary>
    public interface IBlueprintPolicySingle : IBlueprintPolicy
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.BuildActionManifest
{
    /// <summary>A build action manifest (BUILD-ACTION-MANIFEST).</summary>
    public interface IBuildActionManifest : IPackageableElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.Implementation
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.Xcc
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}
