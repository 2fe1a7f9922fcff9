// Stand-in for the host program's GUI foundation (tree list control), written from the component's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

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
    }

    /// <summary>
    /// The grid part of <see cref="ExtendedTreeList"/>: items and selection.
    /// </summary>
    public class TreeListGridControl : ContentControl
    {
        private readonly List<object> selectedItems = new List<object>();
        private int dataUpdateCount;
        private int selectionCount;

        /// <summary>The top level items.</summary>
        public IEnumerable ItemsSource { get; set; }

        /// <summary>The selected items.</summary>
        public IList SelectedItems => selectedItems;

        public bool IsDataUpdating => dataUpdateCount > 0;

        public bool IsSelectionUpdating => selectionCount > 0;

        public void BeginDataUpdate() => dataUpdateCount++;

        public void EndDataUpdate() => dataUpdateCount = Math.Max(0, dataUpdateCount - 1);

        public void RefreshData()
        {
        }

        public void BeginSelection() => selectionCount++;

        public void EndSelection() => selectionCount = Math.Max(0, selectionCount - 1);

        public void UnselectAll() => selectedItems.Clear();

        /// <summary>Selects the item a row node stands for.</summary>
        public void SelectItem(TreeListRowNode node)
        {
            if (node != null && !selectedItems.Contains(node.Content))
            {
                selectedItems.Add(node.Content);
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
