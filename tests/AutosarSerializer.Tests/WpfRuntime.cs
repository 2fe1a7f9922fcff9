using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// Loads the run-time WindowsBase stand-in (stubs/WpfRuntime) before any test runs, so that the
    /// references to WindowsBase bind to it and not to Mono's, which lacks the dispatcher calls.
    /// </summary>
    internal static class WpfRuntime
    {
        [ModuleInitializer]
        internal static void LoadWindowsBase() =>
            Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(WpfRuntime).Assembly.Location), "WindowsBase.dll"));
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks a module initializer (the attribute is not part of .NET Framework 4.8).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
