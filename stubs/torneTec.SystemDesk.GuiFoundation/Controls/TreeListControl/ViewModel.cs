// Stand-in for the host program's GUI foundation (tree list view model), written from the component's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Navigation;

namespace torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl
{
    /// <summary>
    /// A view model shown by a tree list.
    /// </summary>
    public interface IViewModel : IDisposable
    {
    }

    /// <summary>
    /// Base view model of a tree list: the top level nodes, the selection and the hooks for focus,
    /// context menu, keys and drag and drop.
    /// </summary>
    public abstract class ViewModel : IViewModel, INotifyPropertyChanged
    {
        private int suspendCount;

        protected ViewModel()
        {
            Elements = new ObservableCollection<TreeNode>();
            SelectedElementsInternal = new List<ITreeNode>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when the selection changes.</summary>
        public event EventHandler SelectionChanged;

        /// <summary>The top level nodes.</summary>
        public ObservableCollection<TreeNode> Elements { get; }

        /// <summary>The selected nodes.</summary>
        public IList<ITreeNode> SelectedElements => SelectedElementsInternal.AsReadOnly();

        /// <summary>The selected nodes, for subclasses.</summary>
        protected List<ITreeNode> SelectedElementsInternal { get; }

        /// <summary>Deepest level shown; 0 means unlimited.</summary>
        public int MaxLevel { get; set; }

        public bool IsDisposed { get; private set; }

        public virtual bool CanSort => false;

        /// <summary>Reloads the data of all top level nodes.</summary>
        public virtual void Refresh()
        {
            foreach (TreeNode node in Elements.ToList())
            {
                node.RefreshData();
            }
        }

        public virtual void GotFocus()
        {
        }

        public virtual void LostFocus()
        {
        }

        public virtual void ModifyContextMenu(ItemCollection contextMenuItems)
        {
            if (SelectedElementsInternal.Count == 1 && SelectedElementsInternal[0] is TreeNode node)
            {
                node.ModifyContextMenu(contextMenuItems);
            }
        }

        public virtual void PreviewKeyDown(KeyEventArgs e)
        {
            if (SelectedElementsInternal.Count == 1 && SelectedElementsInternal[0] is TreeNode node)
            {
                node.PreviewKeyDown(e);
            }
        }

        public virtual DragDropEffects GetDragAction()
        {
            return DragDropEffects.None;
        }

        public virtual DataObject GetDataObject()
        {
            return new DataObject();
        }

        public virtual void DragOver(DragEventArgs e)
        {
        }

        public virtual void Drop(DragEventArgs e)
        {
        }

        /// <summary>Makes the node the only selected one.</summary>
        public void SelectElement(ITreeNode node)
        {
            SelectedElementsInternal.Clear();
            if (node != null)
            {
                SelectedElementsInternal.Add(node);
            }

            OnSelectionChanged();
        }

        /// <summary>Replaces the selection.</summary>
        public void SelectElements(IEnumerable<ITreeNode> nodes)
        {
            SelectedElementsInternal.Clear();
            SelectedElementsInternal.AddRange(nodes ?? Enumerable.Empty<ITreeNode>());
            OnSelectionChanged();
        }

        /// <summary>Starts editing the node's display name.</summary>
        public void EditElement(ITreeNode node)
        {
            if (node is TreeNode treeNode && treeNode.CanRename)
            {
                treeNode.IsEditing = true;
            }
        }

        /// <summary>Searches the top level nodes for the element the navigation element names.</summary>
        public ITreeNode LocateByNavigationElement(NavigationElement navigationElement)
        {
            if (navigationElement == null)
            {
                return null;
            }

            if (navigationElement is TreeNodeNavigationElement treeNodeElement && treeNodeElement.TreeNode != null && !treeNodeElement.TreeNode.IsDisposed)
            {
                return treeNodeElement.TreeNode;
            }

            foreach (TreeNode node in Elements)
            {
                ITreeNode found = node.LocateElement(navigationElement.Element, true);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public void SuspendUpdate()
        {
            suspendCount++;
        }

        public void ResumeUpdate(bool refresh = false)
        {
            if (suspendCount > 0)
            {
                suspendCount--;
            }

            if (suspendCount == 0 && refresh)
            {
                Refresh();
            }
        }

        /// <summary>Moves each selected node one place up among its siblings.</summary>
        public void MoveUpSelection()
        {
            foreach (TreeNode node in SelectedElementsInternal.OfType<TreeNode>().ToList())
            {
                (node.Owner as TreeNode)?.MoveUp(node);
            }
        }

        /// <summary>Moves each selected node one place down among its siblings.</summary>
        public void MoveDownSelection()
        {
            foreach (TreeNode node in SelectedElementsInternal.OfType<TreeNode>().Reverse().ToList())
            {
                (node.Owner as TreeNode)?.MoveDown(node);
            }
        }

        /// <summary>Sorts the children of the selected nodes.</summary>
        public void Sort()
        {
            foreach (TreeNode node in SelectedElementsInternal.OfType<TreeNode>().ToList())
            {
                node.SortChildren();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                foreach (TreeNode node in Elements.ToList())
                {
                    node.Dispose();
                }

                Elements.Clear();
                SelectedElementsInternal.Clear();
            }

            IsDisposed = true;
        }

        protected void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
