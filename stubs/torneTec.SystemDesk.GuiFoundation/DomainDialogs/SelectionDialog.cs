// Stand-in for the host program's domain dialogs (element selection dialog), written from the component's callers.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    /// <summary>
    /// Settings of a selection dialog.
    /// </summary>
    public class SelectionDialogConfiguration
    {
        public string DialogTitle { get; set; }

        public double DialogMinHeight { get; set; }

        public double DialogMinWidth { get; set; }

        public bool ShowPropertyView { get; set; } = true;
    }

    /// <summary>
    /// Base of the view models of selection dialogs whose tree the subclass builds.
    /// </summary>
    public abstract class CustomSelectionViewModel
    {
        protected CustomSelectionViewModel()
        {
            FilteredTreeViewModel = new FilteredTreeViewModel();
        }

        /// <summary>The tree the user selects from.</summary>
        public FilteredTreeViewModel FilteredTreeViewModel { get; }

        public double DialogWidth { get; set; } = double.NaN;

        public double DialogHeight { get; set; } = double.NaN;

        public bool ShowPropertyView { get; set; } = true;

        /// <summary>The selected elements of type <typeparamref name="T"/>.</summary>
        public IEnumerable<T> GetSelectedElements<T>()
        {
            return FilteredTreeViewModel.SelectedTreeElements
                .OfType<BaseElementTreeElementViewModel>()
                .Select(element => element.Element)
                .OfType<T>();
        }

        /// <summary>Fills <see cref="FilteredTreeViewModel"/>.</summary>
        protected virtual void CreateTree(IBaseElement owner)
        {
        }

        protected virtual bool CanHitOkButton()
        {
            return FilteredTreeViewModel.SelectedTreeElements.Count > 0;
        }

        /// <summary>Keeps the elements that lie below the owner; all of them when there is no owner.</summary>
        protected IEnumerable<IBaseElement> RemoveNonChildElements(IEnumerable<IBaseElement> elements, IBaseElement owner)
        {
            foreach (IBaseElement element in elements ?? Enumerable.Empty<IBaseElement>())
            {
                if (owner == null || IsBelow(element, owner))
                {
                    yield return element;
                }
            }
        }

        private static bool IsBelow(IBaseElement element, IBaseElement owner)
        {
            for (IBaseElement current = element?.Owner; current != null; current = current.Owner)
            {
                if (ReferenceEquals(current, owner))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// The selection dialog of the dialog manager. No window can be shown here, so the dialog is
    /// answered as closed by a user who cancels.
    /// </summary>
    public static class SelectionDialogExtensions
    {
        public static SelectionDialogResult ShowSelectionDialog(this IDialogManager dialogManager, CustomSelectionViewModel viewModel, SelectionDialogConfiguration configuration = null)
        {
            return SelectionDialogResult.Cancelled;
        }
    }
}
