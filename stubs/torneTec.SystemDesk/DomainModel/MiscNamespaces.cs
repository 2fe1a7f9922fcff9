// Stand-in for the host program's smaller domain namespaces (written from the component's callers).
using System;

namespace torneTec.SystemDesk.DomainModel.InterfaceLayer.Exceptions
{
    /// <summary>A string value is longer than the model allows.</summary>
    public class StringTooLongException : Exception
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.Tools
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.Helper
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.DomainTaggedValue
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Collections
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Services
{
    /// <summary>Placeholder of the namespace (no type of it is used by the component).</summary>
    internal static class NamespaceMarker
    {
    }
}
