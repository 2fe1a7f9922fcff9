// Stand-in for the host program's GUI foundation (menu control), written from the component's callers.
// The component imports this namespace without calling anything from it; the one type below
// keeps the namespace in the assembly.
using System.Windows.Controls;

namespace torneTec.SystemDesk.GuiFoundation.Controls.MenuControl
{
    /// <summary>
    /// A context menu whose items a view model fills.
    /// </summary>
    public class ViewModelContextMenu : ContextMenu
    {
    }
}
