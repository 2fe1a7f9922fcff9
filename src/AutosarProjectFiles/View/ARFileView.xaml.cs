/*
 * Code-behind for a WPF view that shows a file view model in a tree list control, which is enabled
 * only while a model is attached. The owner assigns FileViewModel, then calls ActivateControl and
 * DeactivateControl as the view gains or loses activation. These calls switch undo/redo navigation
 * tracking on and off for a private token and pass the focus change on to the model. Pending cell
 * edits are committed, or cancelled if the commit fails, on deactivation and when a text box loses
 * focus.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Navigation;
using System.Linq;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.View
{
    /// <summary>
    /// Interaction logic for ARFileView.xaml
    /// </summary>
    public partial class ARFileView
    {
        #region Fields

        /// <summary>
        /// Token passed to both the activate and deactivate tracking calls, so each pair refers to
        /// the same tracked object.
        /// </summary>
        private readonly object navigationTrackingObject = new();
        private FileViewModel fileViewModel;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ARFileView"/> class.
        /// </summary>
        public ARFileView()
        {
            InitializeComponent();

            // Init Tree List Control
            this.extendedTreeList1.IsEnabled = false;
            // LostFocus is a routed event, so the handler also runs for child elements and checks
            // the original source.
            LostFocus += ArFileViewControlLostFocus;
        }

        #endregion Constructors

        #region Properties

        internal FileViewModel FileViewModel
        {
            get => fileViewModel;
            set
            {
                // Assigning the same instance does nothing, so a model still in use is never
                // disposed here.
                if (fileViewModel != value)
                {
                    if (fileViewModel != null)
                    {
                        // The view owns replaced models. The tree is detached before the old model
                        // is disposed, and assigning null disposes the current model and disables
                        // the tree.
                        extendedTreeList1.ViewModel = null;
                        fileViewModel.Dispose();
                    }
                    fileViewModel = value;
                    extendedTreeList1.ViewModel = value;
                    extendedTreeList1.IsEnabled = (fileViewModel != null);
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Displays and selects the element described by navigation element
        /// </summary>
        /// <param name="nav">The <see cref="NavigationElement"/> for the element to show and select</param>
        /// <returns><c>true</c> if nav could be located and selected</returns>
        internal bool LocateByNavigationElement(NavigationElement nav)
        {
            DoAssert.IfArgumentNull(nav, nameof(nav));
            if (fileViewModel != null)
            {
                // Lookup and selection run in one user transaction. The early return still
                // disposes it, and the method returns false when there is no model or no matching
                // node.
                using (UserTransactionManager.CreateTransaction("LocateElement(ARView)", Properties.Resources.Transaction_LocateElement))
                {
                    var node = fileViewModel.LocateByNavigationElement(nav);
                    if (node != null)
                    {
                        fileViewModel.SelectElement(node);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called when the control is activated
        /// </summary>
        internal void ActivateControl()
        {
            NavigationManager.ActivateUndoRedoNavigationTracking(navigationTrackingObject);
            fileViewModel?.GotFocus();
            extendedTreeList1.Focus();
        }

        /// <summary>
        /// Called when the control is deactivated
        /// </summary>
        internal void DeactivateControl()
        {
            NavigationManager.DeactivateUndoRedoNavigationTracking(navigationTrackingObject);
            fileViewModel?.LostFocus();
            // If the commit is rejected, the row edit is cancelled so the tree does not stay in
            // edit mode after deactivation.
            if (extendedTreeList1.TreeListView.IsEditing && !extendedTreeList1.TreeListView.CommitEditing())
            {
                extendedTreeList1.TreeListView.CancelRowEdit();
            }
        }

        private void ArFileViewControlLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only a text box losing focus ends an edit here. Other focus changes leave the edit
            // open.
            if (e.OriginalSource is TextBox && extendedTreeList1.TreeListView.IsEditing && !extendedTreeList1.TreeListView.CommitEditing())
            {
                extendedTreeList1.TreeListView.CancelRowEdit();
            }
        }

        /// <summary>
        /// This method re-renders the entire ArFileView in a way that all cells are also re-rendered.
        /// </summary>
        internal void ShowTypeInfoChanged()
        {
            // The selection is saved as node content before the refresh. ToList materializes it,
            // so clearing the selection later does not empty this list.
            var selectedNodes = this.extendedTreeList1.TreeListControl.SelectedItems.OfType<ITreeNode>().ToList();
            // The monitor wraps the refresh in a begin/end data update so all cells are rebuilt in
            // one batch.
            using (new BeginEndDataUpdateMonitor(this.extendedTreeList1.TreeListControl))
            {
                this.extendedTreeList1.TreeListControl.RefreshData();
            }
            // The selection changes are grouped between BeginSelection and EndSelection.
            extendedTreeList1.TreeListControl.BeginSelection();
            extendedTreeList1.TreeListControl.UnselectAll();
            foreach (var selectedNode in selectedNodes)
            {
                var viQuery = extendedTreeList1.TreeListView.GetNodeByContent(selectedNode);
                // Nodes with no row after the refresh are skipped, so the restored selection can
                // be smaller than before.
                if (viQuery != null)
                {
                    extendedTreeList1.TreeListControl.SelectItem(viQuery);
                }
            }

            extendedTreeList1.TreeListControl.EndSelection();
        }
        #endregion Methods
    }
}
