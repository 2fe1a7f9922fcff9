// Run-time stand-in for WPF's PresentationFramework, which Mono does not have. It holds empty
// shells of the WPF types that the component's classes derive from or keep in fields, so that
// those classes load and their non-GUI logic runs under Mono (the example host and the tests).
// Nothing here draws or does anything: WPF windows can't be shown on these machines. The component
// is compiled against the real WPF reference assemblies, never against this.
namespace System.Windows
{
    public class Window
    {
    }

    /// <summary>No application runs here: there is no current one.</summary>
    public class Application
    {
        public static Application Current => null;

        public Window MainWindow { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class UserControl
    {
    }

    public class ItemCollection
    {
    }
}
