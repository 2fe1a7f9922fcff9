// Stand-in for the host program's GUI foundation (tree list control), written from the component's callers:
// it draws no rows; its plain WPF events hand the selection, context menu, keys, double-click and drag and
// drop to the shown view model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl
{
    /// <summary>
    /// The tree list control that shows a <see cref="ViewModel"/>.
    /// </summary>
    public class ExtendedTreeList : UserControl
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register(nameof(ViewModel), typeof(ViewModel), typeof(ExtendedTreeList), new PropertyMetadata(null, OnViewModelChanged));

        public ExtendedTreeList()
        {
            TreeListControl = new TreeListGridControl();
            TreeListView = new TreeListGridView(TreeListControl);
            Content = TreeListControl;
            AllowDrop = true;
            TreeListControl.SelectionChanged += (sender, e) => ViewModel?.SelectElements(TreeListControl.SelectedItems.OfType<ITreeNode>());
            ContextMenuOpening += OnContextMenuOpening;
            PreviewKeyDown += (sender, e) => ViewModel?.PreviewKeyDown(e);
            MouseDoubleClick += (sender, e) => (ViewModel?.SelectedElements.FirstOrDefault() as TreeNode)?.ExecuteDefault();
            PreviewMouseMove += OnPreviewMouseMove;
            DragOver += (sender, e) => ViewModel?.DragOver(e);
            Drop += (sender, e) => ViewModel?.Drop(e);
        }

        /// <summary>The shown view model.</summary>
        public ViewModel ViewModel
        {
            get => (ViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>The grid part of the tree list.</summary>
        public TreeListGridControl TreeListControl { get; }

        /// <summary>The view part of the tree list.</summary>
        public TreeListGridView TreeListView { get; }

        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var list = (ExtendedTreeList)d;
            list.TreeListControl.ItemsSource = (e.NewValue as ViewModel)?.Elements;
        }

        /// <summary>Fills a new context menu through the view model; an empty one is not opened.</summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ContextMenu = new ContextMenu();
            ViewModel?.ModifyContextMenu(ContextMenu.Items);
            e.Handled = ContextMenu.Items.Count == 0;
        }

        /// <summary>Drags the selection with the view model's data and effects while the left button is held.</summary>
        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || ViewModel == null)
            {
                return;
            }

            DragDropEffects effects = ViewModel.GetDragAction();
            if (effects != DragDropEffects.None)
            {
                DragDrop.DoDragDrop(this, ViewModel.GetDataObject(), effects);
            }
        }
    }

    /// <summary>
    /// The grid part of <see cref="ExtendedTreeList"/>: items and selection.
    /// </summary>
    public class TreeListGridControl : ContentControl
    {
        private readonly List<object> selectedItems = new List<object>();
        private int selectionCount;

        /// <summary>Raised when the selection has changed (once, at the end of a bracketed selection).</summary>
        public event EventHandler SelectionChanged;

        /// <summary>The top level items.</summary>
        public IEnumerable ItemsSource { get; set; }

        /// <summary>The selected items.</summary>
        public IList SelectedItems => selectedItems;

        public bool IsSelectionUpdating => selectionCount > 0;

        public void BeginDataUpdate()
        {
        }

        public void EndDataUpdate()
        {
        }

        public void RefreshData()
        {
        }

        public void BeginSelection() => selectionCount++;

        public void EndSelection()
        {
            selectionCount = Math.Max(0, selectionCount - 1);
            OnSelectionChanged();
        }

        public void UnselectAll()
        {
            selectedItems.Clear();
            OnSelectionChanged();
        }

        /// <summary>Selects the item a row node stands for.</summary>
        public void SelectItem(TreeListRowNode node)
        {
            if (node != null && !selectedItems.Contains(node.Content))
            {
                selectedItems.Add(node.Content);
                OnSelectionChanged();
            }
        }

        private void OnSelectionChanged()
        {
            if (!IsSelectionUpdating)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The view part of <see cref="ExtendedTreeList"/>: editing and row lookup.
    /// </summary>
    public class TreeListGridView
    {
        private readonly TreeListGridControl control;

        public TreeListGridView(TreeListGridControl control)
        {
            this.control = control;
        }

        public bool IsEditing { get; private set; }

        public bool CommitEditing()
        {
            IsEditing = false;
            return true;
        }

        public void CancelRowEdit()
        {
            IsEditing = false;
        }

        /// <summary>Finds the row of the given node among the items and their loaded children.</summary>
        public TreeListRowNode GetNodeByContent(object content)
        {
            return Find(control.ItemsSource, content) ? new TreeListRowNode(content) : null;
        }

        private static bool Find(IEnumerable items, object content)
        {
            if (items == null)
            {
                return false;
            }

            foreach (object item in items)
            {
                if (Equals(item, content))
                {
                    return true;
                }

                if (item is TreeNode { IsLoaded: true } node && Find(node.Children, content))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// A row of the tree list.
    /// </summary>
    public class TreeListRowNode
    {
        public TreeListRowNode(object content)
        {
            Content = content;
        }

        public object Content { get; }
    }

    /// <summary>
    /// Brackets a data update of the grid: begins it when created and ends it when disposed.
    /// </summary>
    public sealed class BeginEndDataUpdateMonitor : IDisposable
    {
        private TreeListGridControl control;

        public BeginEndDataUpdateMonitor(TreeListGridControl control)
        {
            this.control = control;
            control?.BeginDataUpdate();
        }

        public void Dispose()
        {
            control?.EndDataUpdate();
            control = null;
        }
    }

    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class DoAssert
    {
        public static void IfArgumentNull(object argument, string name)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
