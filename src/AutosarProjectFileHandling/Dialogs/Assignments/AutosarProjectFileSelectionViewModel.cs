namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    using System.Collections.Generic;
    using System.Linq;

    using DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;

    using DomainModel.AUTOSAR.AutosarTopLevelStructure;
    using DomainModel.EntityFoundation;
    using DomainModel.EntityFoundation.Core;

    using GuiFoundation.Controls.FilteredTreeControl;
    using GuiFoundation.Controls.FilteredTreeControl.ViewModels;
    using GuiFoundation.Helper.Dialogs;

    using Properties;

    /// <summary>
    /// View model for the AutosarProjectFile selection dialog.
    /// </summary>
    internal sealed class AutosarProjectFileSelectionViewModel : CustomSelectionViewModel
    {
        /// <summary>
        /// Displays the AutosarProjectFile selection dialog.
        /// </summary>
        /// <param name="root">The selection root element.</param>
        /// <param name="preSelectedAutosarProjectFiles">The currently selected mounting files.</param>
        /// <param name="selectedAutosarProjectFiles">Gets the elements which have been selected by the user following a successful Show() call.</param>
        /// <returns>True, if show dialog was successful; otherwise false.</returns>
        public static bool Show(
            IAutosar root,
            IEnumerable<IAutosarProjectFile> preSelectedAutosarProjectFiles,
            out IEnumerable<IAutosarProjectFile> selectedAutosarProjectFiles)
        {
            // The pre-selected files are copied into an array here, so the caller's sequence is
            // enumerated only once.
            var dialogVm = new AutosarProjectFileSelectionViewModel(root, preSelectedAutosarProjectFiles);

            var configuration = new SelectionDialogConfiguration
            {
                DialogTitle = Resources.DialogTitle_SelectAutosarProjectFilesToDisplay,
                ShowPropertyView = false,
            };

            // The out value is null whenever the dialog is cancelled, so callers must check the
            // returned bool before using it.
            if (DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(dialogVm, configuration))
            {
                selectedAutosarProjectFiles = dialogVm.GetSelectedElements<IAutosarProjectFile>();
                return true;
            }

            selectedAutosarProjectFiles = null;
            return false;
        }

        /// <summary>
        /// Gets the selection root element.
        /// </summary>
        private IAutosar Root { get; }

        /// <summary>
        /// Gets the pre-selected AutosarProjectFile.
        /// </summary>
        private IAutosarProjectFile[] PreSelected { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarProjectFileSelectionViewModel"/> class.
        /// </summary>
        /// <param name="root">The selection root element.</param>
        /// <param name="preSelected">The currently selected mounting files. </param>
        private AutosarProjectFileSelectionViewModel(IAutosar root, IEnumerable<IAutosarProjectFile> preSelected)
        {
            this.Root = root;
            this.PreSelected = preSelected.ToArray();

            // The ordering of Elements is left as added so the path order from CreateTree is
            // preserved.
            this.FilteredTreeViewModel.SelectionMode = SelectionMode.AutoSelectChildrenBySelectParent;
            ((SortedObservableCollection<ITreeElementViewModel>)this.FilteredTreeViewModel.Elements).DoSortedInsert = false; // don't sort, because we need to preserve the order of the elements
        }

        /// <inheritdoc />
        protected override void CreateTree(IBaseElement _)
        {
            // Files are shown sorted by normalized path, so the order does not depend on the
            // model's own collection order.
            foreach (IAutosarProjectFile mountingFile in this.Root.AutosarProjectFiles.OrderBy(
                mf => mf.GetNormalizedFilePath()))
            {
                // Each file starts out checked when it is in PreSelected. Contains compares
                // against the array taken in the constructor.
                var model = new AutosarProjectFileTreeElementViewModel(mountingFile)
                {
                    IsSelected = this.PreSelected.Contains(mountingFile),
                };

                this.FilteredTreeViewModel.Elements.Add(model);
            }
        }

        /// <inheritdoc />
        protected override bool CanHitOkButton()
        {
            // GetSelectedElements is enumerated again each time this check runs.
            var selectedCnt = this.GetSelectedElements<IAutosarProjectFile>().Count();
            // OK is disabled when no files are selected. Any non-empty selection enables OK.
            // For example, with 5 tree elements, selecting 0 files disables OK.
            return selectedCnt > 0;
        }

        /// <summary>
        /// Practical class for GUI representation of a AutosarProjectFile object.
        /// </summary>
        private class AutosarProjectFileTreeElementViewModel : BaseElementTreeElementViewModel
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="AutosarProjectFileTreeElementViewModel"/> class.
            /// </summary>
            /// <param name="element">The AutosarProjectFile element.</param>
            public AutosarProjectFileTreeElementViewModel(IAutosarProjectFile element)
                : base(element)
            {
                this.DisplayName = element.GetShortDisplayName();
            }

            /// <summary>
            /// Gets the display name of this element.
            /// </summary>
            public sealed override string DisplayName { get; protected set; }
        }
    }
}
