// Run-time stand-in for WPF's PresentationCore, which Mono does not have: empty shells of the WPF
// types that the component's classes and the GUI stand-ins keep in fields or derive from, so that
// those classes load under Mono (see ../PresentationFramework/Shells.cs).
namespace System.Windows
{
    public class UIElement
    {
        public bool IsEnabled { get; set; }
    }

    public enum Visibility
    {
        Visible,
        Collapsed = 2,
    }

    [Flags]
    public enum DragDropEffects
    {
        None = 0,
        Move = 2,
        Link = 4,
    }

    public class DataObject
    {
    }

    public class DragEventArgs
    {
    }
}

namespace System.Windows.Input
{
    public class KeyEventArgs
    {
    }
}

namespace System.Windows.Media
{
    public class ImageSource
    {
    }
}
