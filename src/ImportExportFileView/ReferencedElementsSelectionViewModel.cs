using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView
{
    /// <summary>
    /// View model for referenced elements selection.
    /// </summary>
    internal class ReferencedElementsSelectionViewModel : CustomSelectionViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReferencedElementsSelectionViewModel(IEnumerable<IBaseElement> displayedElements)
        {
            // The elements are kept as given and enumerated only when CreateTree runs.
            this.displayedElements = displayedElements;
            this.FilteredTreeViewModel.SelectionMode = SelectionMode.Multiple;
            this.FilteredTreeViewModel.IsExpanded = true;
        }

        /// <summary>
        /// Initializes the selection tree.
        /// </summary>
        /// <remarks>Ensures that the tree of the given element owner can be found.</remarks>
        /// <param name="owner">The owner object for the base elements.</param>
        protected override void CreateTree(IBaseElement owner)
        {
            // Only elements under the given owner are shown, so that the owner's tree can be
            // built.
            var elementsToDisplay = this.RemoveNonChildElements(this.displayedElements, owner);
            this.FilteredTreeViewModel.CreateTreeByOwner(elementsToDisplay.ToList());

            // An existing selection takes focus first; otherwise focus goes to the first element,
            // or to null when the tree is empty.
            if (this.FilteredTreeViewModel.SelectedTreeElements != null && this.FilteredTreeViewModel.SelectedTreeElements.Count > 0)
            {
                this.FilteredTreeViewModel.FocusedElement = this.FilteredTreeViewModel.SelectedTreeElements.FirstOrDefault();
            }
            else
            {
                this.FilteredTreeViewModel.FocusedElement = this.FilteredTreeViewModel.Elements.FirstOrDefault();
            }
        }

        private readonly IEnumerable<IBaseElement> displayedElements;
    }
}
