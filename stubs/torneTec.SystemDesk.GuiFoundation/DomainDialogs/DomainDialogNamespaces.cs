// Stand-in for the host program's domain dialogs (selection dialog parts), written from the component's callers.
// The component imports the namespaces below without calling anything from them; one small type
// in each keeps the namespace in the assembly.
namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Core.DynamicSelections
{
    /// <summary>
    /// A selection whose candidates are computed when the dialog opens.
    /// </summary>
    public interface IDynamicSelection
    {
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Presentation.SelectionDialogModel
{
    /// <summary>
    /// Marks a view model as the model of a selection dialog.
    /// </summary>
    public interface ISelectionDialogModel
    {
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Presentation.TypeWidgets
{
    /// <summary>
    /// A widget that edits a value of one type in a dialog.
    /// </summary>
    public interface ITypeWidget
    {
    }
}
