// Stand-in for the host program's diagram model namespace (written from the component's callers).
namespace torneTec.SystemDesk.DomainModel.Diagram
{
    /// <summary>The kinds of graphical diagrams of a composition.</summary>
    internal enum DiagramKind
    {
        Composition,
        ServiceConnection,
    }
}
