namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.TreeList;

    using GuiFoundation.Controls.FilteredTreeControl.ViewModels;

    using TreeViewModels;

    /// <summary>
    /// The AutosarProjectFile tree list view.
    /// </summary>
    internal class AutosarProjectFileTreeListView : TreeListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarProjectFileTreeListView"/> class.
        /// </summary>
        public AutosarProjectFileTreeListView()
        {
            // Lightweight templates are switched off so that full row templates are used.
            this.SetValue(UseLightweightTemplatesProperty, UseLightweightTemplates.None);
            this.SetValue(ShowAutoFilterRowProperty, true);
            this.SetValue(EditorButtonShowModeProperty, EditorButtonShowMode.ShowAlways);
            // Immediate posting pushes a checkbox change to the binding as soon as it is toggled.
            this.SetValue(EnableImmediatePostingProperty, true);

            this.SetValue(BestFitAreaProperty, BestFitArea.All);
            this.SetValue(BestFitModeProperty, DevExpress.Xpf.Core.BestFitMode.Smart);

            // Child rows come from each view model's Children property, not from a flat key and
            // parent-key list.
            this.SetValue(TreeDerivationModeProperty, TreeDerivationMode.ChildNodesSelector);
            this.SetValue(ChildNodesPathProperty, nameof(ITreeElementViewModel.Children));

            this.SetValue(ImageFieldNameProperty, nameof(ITreeElementViewModel.Icon));
            this.SetValue(ShowNodeImagesProperty, true);

            this.ExpandStateBinding = new Binding(nameof(ITreeElementViewModel.IsExpanded))
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };

            // One ContextMenu instance is shared. Its items are rebuilt for each cell, both when
            // it opens and when a mouse button is released.
            this.SetValue(ContextMenuProperty, new ContextMenu());
            this.PreviewMouseUp += this.OnPreviewMouseUp;
            this.ContextMenuOpening += this.OnContextMenuOpening;
            this.ContextMenuClosing += this.OnContextMenuClosing;
        }

        /// <summary>
        /// Occurs if one preview mouse up on this object. 
        /// </summary>
        /// <param name="sender">The original sender.</param>
        /// <param name="e">The event args.</param>
        private void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse-up only opens the menu when it lands on the checkbox of a file-column cell.
            if (!this.DisplayCheckBoxMenu(e, out var placementTarget, out var autosarProjectFileColumn, out var viewModel))
            {
                return;
            }
            
            // The view model fills in the items. An empty result means this cell has no menu.
            this.ContextMenu.Items.Clear();
            viewModel.ModifyContextMenu(this.ContextMenu.Items, autosarProjectFileColumn);
            if (this.ContextMenu.Items.Count == 0)
            {
                // no context menu
                return;
            }

            // Marking the event handled here stops the CheckEdit from also treating this mouse-up
            // as a toggle.
            e.Handled = true;
            this.ContextMenu.PlacementTarget = placementTarget;
            // This handler removes itself once the menu closes, so it is attached once for every
            // menu that is opened.
            this.ContextMenu.Closed += this.ContextMenuOnClosed;
            this.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Occurs on closed of the context menu.
        /// </summary>
        /// <param name="sender">The original sender.</param>
        /// <param name="e">The event args.</param>
        private void ContextMenuOnClosed(object sender, RoutedEventArgs e)
        {
            var ctxMenu = (ContextMenu)sender;
            ctxMenu.Closed -= this.ContextMenuOnClosed;

            // Closing the editor ends the cell edit that the click on the checkbox started.
            this.CloseEditor();
        }

        /// <summary>
        /// Occurs on opening of the context menu.
        /// </summary>
        /// <param name="sender">The original sender.</param>
        /// <param name="e">The event args.</param>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (!this.DisplayCheckBoxMenu(e, out var placementTarget, out var autosarProjectFileColumn, out var viewModel))
            {
                // Setting Handled suppresses the default menu anywhere other than a file-column
                // checkbox.
                e.Handled = true;
                return;
            }

            this.ContextMenu.Items.Clear();
            viewModel.ModifyContextMenu(this.ContextMenu.Items, autosarProjectFileColumn);
            if (this.ContextMenu.Items.Count == 0)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Occurs on closing of the context menu.
        /// </summary>
        /// <param name="sender">The original sender.</param>
        /// <param name="e">The event args.</param>
        private void OnContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            // Clearing the items and the DataContext stops the shared menu from keeping the last
            // row's items and data after it closes.
            this.ContextMenu.Items.Clear();
            this.ContextMenu.DataContext = null;
        }

        /// <summary>
        /// Checks if the CheckBox context menu can be displayed, and initializes the relevant parameters if so.
        /// </summary>
        /// <param name="e">The event args.</param>
        /// <param name="placementTarget">The element over which the context menu is currently displayed.</param>
        /// <param name="autosarProjectFileColumn">The AutosarProjectFile column for which the context menu will be shown.</param>
        /// <param name="viewModel">The view model.</param>
        private bool DisplayCheckBoxMenu(
            RoutedEventArgs e,
            out UIElement placementTarget,
            out AutosarProjectFileColumn autosarProjectFileColumn,
            out SplittableViewModel viewModel)
        {
            placementTarget = null;
            autosarProjectFileColumn = null;
            viewModel = null;

            if (e.OriginalSource is not DependencyObject originalSource)
            {
                return false;
            }

            // Find CheckEdit
            DependencyObject obj = originalSource;
            // The walk goes up the visual tree from the clicked element to find the enclosing
            // CheckEdit. If none is found, the click was not on a checkbox.
            while (obj != null && obj is not CheckEdit)
            {
                obj = VisualTreeHelper.GetParent(obj);
            }

            if (obj == null)
            {
                return false;
            }

            var ce = (CheckEdit)obj;

            // The hit test uses the original source, not the CheckEdit, to find the row and column
            // under the pointer.
            TreeListViewHitInfo hitInfo = this.CalcHitInfo(originalSource);
            if (hitInfo.HitTest != TreeListViewHitTest.Cell)
            {
                return false;
            }

            // Handle event if AutosarProjectFileColumn clicked
            var column = hitInfo.Column?.Tag as AutosarProjectFileColumn;
            if (column == null)
            {
                return false;
            }

            // These row handles are rejected because they do not identify a data row.
            // GetRowElementByRowHandle is only called for handles that pass this check.
            if (hitInfo.RowHandle == -1
                || hitInfo.RowHandle == int.MinValue
                || hitInfo.RowHandle == -2147483645)
            {
                return false;
            }

            var rowData = (RowData)this.GetRowElementByRowHandle(hitInfo.RowHandle).DataContext;
            viewModel = rowData?.Row as SplittableViewModel;
            if (viewModel == null)
            {
                return false;
            }

            // The menu is placed at the CheckEdit itself rather than at the whole cell.
            placementTarget = ce;
            autosarProjectFileColumn = column;
            return true;
        }
    }
}
