// Stand-in for the host program's diagram model namespace (written from the component's callers).
namespace torneTec.SystemDesk.DomainModel.Diagram
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}
