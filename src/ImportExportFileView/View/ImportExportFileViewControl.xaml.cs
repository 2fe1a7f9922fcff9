/*
 * Hosts the tree list for the AUTOSAR import and export file view and keeps it in step with a
 * replaceable view model and with the control's activation state. Assigning ViewModel hands the
 * new model to the tree list, disposes the one it replaces, and passes focus on at once if the
 * control is already active. ActivateControl and DeactivateControl must be called in pairs: they
 * switch undo/redo navigation tracking on and off, and deactivation first commits or cancels any
 * open cell edit. ShowTypeInfoChanged redraws the rows and restores the user's selection
 * afterwards.
 */
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.View
{
    using ImportExportFileViewModel = ViewModel.ImportExportFileViewModel;

    internal partial class ImportExportFileViewControl : System.Windows.Controls.UserControl
    {
        // variables
        private readonly object navigationTrackingObject = new object();
        /// <summary>
        /// The control owns this model: the setter disposes it when another value, including null,
        /// is assigned.
        /// </summary>
        private ImportExportFileViewModel viewModel = null;
        /// <summary>
        /// Set only by ActivateControl and DeactivateControl; the ViewModel setter reads it to call
        /// GotFocus on a model assigned while the control is active.
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// AUTOSAR - import and export files view control constructor.
        /// </summary>
        public ImportExportFileViewControl()
        {
            InitializeComponent();
            this.LostFocus += OnLostFocus;
        }

        /// <summary>
        /// The view model used by the control.
        /// </summary>
        public ImportExportFileViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                if (viewModel != value)
                {
                    if (viewModel != null)
                    {
                        // The tree list is detached before the old model is disposed, so it no
                        // longer points at a disposed model.
                        this.extendedTreeList.ViewModel = null;
                        viewModel.Dispose();
                    }
                    viewModel = value;
                    this.extendedTreeList.ViewModel = value;
                    this.extendedTreeList.IsEnabled = (value != null);
                    if (viewModel != null && isActive)
                    {
                        viewModel.GotFocus();
                    }
                }
            }
        }

        /// <summary>
        /// Activates the file view control.
        /// </summary>
        internal void ActivateControl()
        {
            // The same key object is passed to DeactivateUndoRedoNavigationTracking, so activation
            // and deactivation match each other.
            ProjectManagerComponentAccess.NavigationManager.ActivateUndoRedoNavigationTracking(navigationTrackingObject);
            isActive = true;
            ViewModel?.GotFocus();
        }

        /// <summary>
        /// Deactivates the file view control.
        /// </summary>
        internal void DeactivateControl()
        {
            ProjectManagerComponentAccess.NavigationManager.DeactivateUndoRedoNavigationTracking(navigationTrackingObject);
            isActive = false;
            // If an edit is open and the commit is refused, the row edit is cancelled, so no edit
            // stays pending after the control loses its active state.
            if (this.extendedTreeList.TreeListView.IsEditing && !this.extendedTreeList.TreeListView.CommitEditing())
            {
                this.extendedTreeList.TreeListView.CancelRowEdit();
            }
            if (ViewModel != null)
            {
                ViewModel.LostFocus();
            }
        }

        /// <summary>
        /// The method is called when focus is removed from file view container.
        /// </summary>
        /// <param name="sender">Source element.</param>
        /// <param name="routedEventArgs">Parameters of routed event.</param>
        private void OnLostFocus(object sender, System.Windows.RoutedEventArgs routedEventArgs)  //Fixes ARXML-15125
        {
            // Only focus loss that comes from a TextBox cell editor while an edit is open is
            // handled; focus changes between other elements pass through untouched.
            if (routedEventArgs.OriginalSource is System.Windows.Controls.TextBox && this.extendedTreeList.TreeListView.IsEditing)
            {
                if (!this.extendedTreeList.TreeListView.CommitEditing())
                {
                    this.extendedTreeList.TreeListView.CancelRowEdit();
                }
            }
        }

        internal void ShowTypeInfoChanged()
        {
            // The selected nodes are copied before RefreshData because the refresh rebuilds the
            // rows; after it, each node is looked up again by its content.
            var selectedNodes = extendedTreeList.TreeListControl.SelectedItems.OfType<ITreeNode>().ToList();
            using (new BeginEndDataUpdateMonitor(extendedTreeList.TreeListControl))
                extendedTreeList.TreeListControl.RefreshData();
            // BeginSelection and EndSelection group the unselect and the reselect into one
            // selection change.
            extendedTreeList.TreeListControl.BeginSelection();
            extendedTreeList.TreeListControl.UnselectAll();
            foreach (var node in selectedNodes)
            {
                var rowHandle = extendedTreeList.TreeListView.GetNodeByContent(node);
                // Nodes with no matching row after the refresh are skipped, so they simply drop
                // out of the selection.
                if (rowHandle != null)
                {
                    extendedTreeList.TreeListControl.SelectItem(rowHandle);
                }
            }
            extendedTreeList.TreeListControl.EndSelection();
        }
    }
}
