// Stand-in for the host program's GUI foundation (tree list nodes), written from the component's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl
{
    /// <summary>
    /// A node of the tree list.
    /// </summary>
    public interface ITreeNode
    {
        ITreeNode Owner { get; }

        ObservableCollection<ITreeNode> Children { get; }

        bool IsExpanded { get; set; }

        bool IsLoaded { get; }

        bool IsDisposed { get; }

        object Tag { get; }

        Guid Id { get; }

        void DragOver(DragEventArgs e);

        void Drop(DragEventArgs e);
    }

    /// <summary>
    /// Base class of the tree list nodes: owner, lazily loaded children, display data and the
    /// interaction hooks that subclasses override.
    /// </summary>
    public abstract class TreeNode : ITreeNode, INotifyPropertyChanged, IDisposable
    {
        private readonly ViewModel viewModel;
        private ObservableCollection<ITreeNode> children;
        private string displayName;
        private bool isExpanded;
        private bool hasBeenExpanded;
        private bool isEditing;

        /// <summary>Creates a top level node of the given view model.</summary>
        protected TreeNode(IViewModel viewModel)
        {
            this.viewModel = viewModel as ViewModel;
        }

        /// <summary>Creates a child node of the given owner.</summary>
        protected TreeNode(ITreeNode owner)
        {
            Owner = owner;
            if (owner is TreeNode ownerNode)
            {
                viewModel = ownerNode.ViewModel;
                Level = ownerNode.Level + 1;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ITreeNode Owner { get; }

        /// <summary>The view model the node belongs to.</summary>
        public ViewModel ViewModel => viewModel;

        /// <summary>Depth of the node; top level nodes have level 0.</summary>
        public int Level { get; }

        /// <summary>The children; reading them loads them.</summary>
        public ObservableCollection<ITreeNode> Children
        {
            get
            {
                if (children == null)
                {
                    children = new ObservableCollection<ITreeNode>();
                    if (!IsDisposed)
                    {
                        IsLoaded = true;
                        LoadChildren();
                    }
                }

                return children;
            }
        }

        public bool IsLoaded { get; private set; }

        public bool IsDisposed { get; private set; }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    if (value && hasBeenExpanded)
                    {
                        ReloadChildren();
                    }
                    else if (value)
                    {
                        _ = Children;
                        hasBeenExpanded = true;
                    }

                    OnPropertyChanged(nameof(IsExpanded));
                }
            }
        }

        public bool IsEditing
        {
            get => isEditing;
            set
            {
                isEditing = value;
                OnPropertyChanged(nameof(IsEditing));
            }
        }

        public virtual Guid Id => Guid.Empty;

        public virtual object Tag => null;

        public virtual string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        public virtual ImageSource ImageSource => null;

        public virtual ImageSource AdditionalImageSource => null;

        public virtual bool IsAdditionalIconShown => false;

        public virtual string IconToolTip => null;

        public virtual string AdditionalIconToolTip => null;

        public virtual bool IsDisplayNameBold => false;

        public virtual bool CanRename => false;

        public virtual bool CanDelete => false;

        public virtual void ConnectEvents()
        {
        }

        public virtual void DisconnectEvents()
        {
        }

        /// <summary>Reloads the children of a loaded node.</summary>
        public virtual void RefreshData()
        {
            if (IsLoaded && children != null)
            {
                ReloadChildren();
            }

            OnPropertyChanged(nameof(DisplayName));
        }

        public virtual void ExecuteDefault()
        {
        }

        public virtual void Delete()
        {
        }

        public virtual void ModifyContextMenu(ItemCollection contextMenuItems)
        {
        }

        public virtual void PreviewKeyDown(KeyEventArgs e)
        {
        }

        public virtual void DragOver(DragEventArgs e)
        {
        }

        public virtual void Drop(DragEventArgs e)
        {
        }

        public virtual void SortChildren()
        {
        }

        /// <summary>Finds the direct child whose tag is the given entity.</summary>
        public virtual TreeNode FindChild(object entity)
        {
            return Children.OfType<TreeNode>().FirstOrDefault(child => Equals(child.Tag, entity));
        }

        /// <summary>Searches this node and its descendants for the node whose tag is the element.</summary>
        public virtual ITreeNode LocateElement(object element, bool exactMatch)
        {
            if (Equals(Tag, element))
            {
                return this;
            }

            foreach (TreeNode child in Children.OfType<TreeNode>())
            {
                ITreeNode found = child.LocateElement(element, exactMatch);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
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
                DisconnectEvents();
                if (children != null)
                {
                    foreach (IDisposable child in children.OfType<IDisposable>().ToList())
                    {
                        child.Dispose();
                    }

                    children.Clear();
                }
            }

            IsDisposed = true;
        }

        /// <summary>Disposes the loaded children and loads them anew.</summary>
        private void ReloadChildren()
        {
            foreach (IDisposable child in children.OfType<IDisposable>().ToList())
            {
                child.Dispose();
            }

            children.Clear();
            LoadChildren();
        }

        /// <summary>Adds the created child nodes and connects their events, as the host does for the nodes it loads.</summary>
        private void LoadChildren()
        {
            foreach (ITreeNode child in GetChildren() ?? Enumerable.Empty<ITreeNode>())
            {
                children.Add(child);
                (child as TreeNode)?.ConnectEvents();
            }
        }

        /// <summary>Creates the child nodes; the base has none.</summary>
        protected virtual IEnumerable<ITreeNode> GetChildren()
        {
            return Enumerable.Empty<ITreeNode>();
        }

        protected virtual void AddChildElement(object entity)
        {
        }

        /// <summary>
        /// Adds the node of a new entity to loaded children; with <paramref name="loadChildren"/>
        /// the new node's own children are loaded at once.
        /// </summary>
        protected void AddChildElement(object entity, bool loadChildren)
        {
            if (!IsLoaded)
            {
                return;
            }

            AddChildElement(entity);
            if (loadChildren && AddedChild(entity) is TreeNode added)
            {
                _ = added.Children;
            }
        }

        /// <summary>The child that <see cref="AddChildElement(object)"/> added last for the entity, if any.</summary>
        private TreeNode AddedChild(object entity) => children.OfType<TreeNode>().LastOrDefault(node => Equals(node.Tag, entity));

        /// <summary>Removes and disposes the child whose tag is the entity.</summary>
        protected virtual void RemoveChildElement(object entity)
        {
            if (!IsLoaded)
            {
                return;
            }

            TreeNode child = children.OfType<TreeNode>().FirstOrDefault(node => Equals(node.Tag, entity));
            if (child != null)
            {
                children.Remove(child);
                child.Dispose();
            }
        }

        protected virtual void MoveUpChild(TreeNode child)
        {
            int index = Children.IndexOf(child);
            if (index > 0)
            {
                Children.Move(index, index - 1);
            }
        }

        protected virtual void MoveDownChild(TreeNode child)
        {
            int index = Children.IndexOf(child);
            if (index >= 0 && index < Children.Count - 1)
            {
                Children.Move(index, index + 1);
            }
        }

        /// <summary>
        /// Keeps loaded children in step with the entity collection they show; the node added for a new entity
        /// of an expanded node has its events connected.
        /// </summary>
        protected virtual void EntityCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    RemoveChildElement(item);
                }
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    AddChildElement(item);
                    if (IsExpanded && AddedChild(item) is TreeNode added)
                    {
                        added.ConnectEvents();
                    }
                }
            }
        }

        internal void MoveUp(TreeNode child) => MoveUpChild(child);

        internal void MoveDown(TreeNode child) => MoveDownChild(child);

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(PropertyNames.Of(property));
        }
    }

    /// <summary>
    /// Tree node that shows a domain element; keeps a custom order of its children.
    /// </summary>
    public abstract class BaseElementTreeNode : TreeNode
    {
        protected BaseElementTreeNode(IViewModel viewModel)
            : base(viewModel)
        {
        }

        protected BaseElementTreeNode(ITreeNode owner)
            : base(owner)
        {
        }

        /// <summary>The stored order of the children of the owner; null when there is none.</summary>
        protected virtual IList<Guid> GetSorting(DomainModel.EntityFoundation.Core.IBaseElement owner)
        {
            return null;
        }

        protected virtual void SetSorting(DomainModel.EntityFoundation.Core.IBaseElement owner, IList<Guid> children)
        {
        }

        /// <summary>Orders the loaded children by the stored sorting.</summary>
        protected void LoadSorting()
        {
            if (!IsLoaded)
            {
                return;
            }

            IList<Guid> order = GetSorting(Tag as DomainModel.EntityFoundation.Core.IBaseElement);
            if (order == null)
            {
                return;
            }

            List<ITreeNode> sorted = Children
                .OrderBy(child => order.IndexOf(child.Id) < 0 ? int.MaxValue : order.IndexOf(child.Id))
                .ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int current = Children.IndexOf(sorted[i]);
                if (current != i)
                {
                    Children.Move(current, i);
                }
            }
        }

        /// <summary>Stores the current order of the children.</summary>
        protected void SaveSorting()
        {
            SetSorting(Tag as DomainModel.EntityFoundation.Core.IBaseElement, Children.Select(child => child.Id).ToList());
        }

        /// <summary>Removes the stored order.</summary>
        protected void ClearSorting()
        {
            SetSorting(Tag as DomainModel.EntityFoundation.Core.IBaseElement, null);
        }
    }

    /// <summary>
    /// Tree node that shows a referrable entity.
    /// </summary>
    public abstract class ReferrableTreeNode<T> : BaseElementTreeNode
        where T : class, DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable
    {
        protected ReferrableTreeNode(ViewModel viewModel, T entity)
            : base(viewModel)
        {
            Entity = entity;
        }

        protected ReferrableTreeNode(TreeNode owner, T entity)
            : base(owner)
        {
            Entity = entity;
        }

        /// <summary>The shown entity.</summary>
        public T Entity { get; private set; }

        public override object Tag => Entity;

        public override Guid Id => Entity?.SdId ?? Guid.Empty;

        /// <summary>The short name of the entity; setting it renames the entity when the name is valid.</summary>
        public override string DisplayName
        {
            get => Entity?.ShortName.Value;
            set
            {
                if (Entity != null && Entity.ShortName.CheckSet(value).IsOk)
                {
                    Entity.ShortName.Set(value);
                    OnPropertyChanged(nameof(DisplayName));
                }
            }
        }

        public override bool CanRename => true;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Entity = null;
        }
    }

    /// <summary>
    /// Reads property names from expressions.
    /// </summary>
    internal static class PropertyNames
    {
        public static string Of<T>(Expression<Func<T>> property)
        {
            System.Linq.Expressions.Expression body = property.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            return (body as MemberExpression)?.Member.Name;
        }
    }
}
