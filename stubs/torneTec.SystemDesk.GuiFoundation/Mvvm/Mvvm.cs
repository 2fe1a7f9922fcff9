// Stand-in for the host program's GUI foundation (MVVM helpers), written from the component's callers.
// The component imports this namespace without calling anything from it; the one type below
// keeps the namespace in the assembly.
namespace torneTec.SystemDesk.GuiFoundation.Mvvm
{
    /// <summary>
    /// A view model that can ask its view to close.
    /// </summary>
    public interface IRequestClose
    {
    }
}
