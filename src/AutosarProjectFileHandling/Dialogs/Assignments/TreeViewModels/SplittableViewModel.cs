/*
 * Forms the base node of the assignments tree, whose grid cells are dynamic properties read
 * through DynamicObject. Each cell name is a column's PropertyPrefix plus "IsAssigned",
 * "SplitIcon" or "CanEdit". TryGetMember splits the name back into column and suffix, then asks
 * the subclass for the value. Create picks the node type for a splittable, and children are built
 * lazily on the first read of Children. Change notifications go to the owners, to the loaded
 * descendants, or to the whole tree from its root. They are skipped for any node with a collapsed
 * ancestor. Dispose tears down loaded children recursively and drops the links to the owner and
 * the main view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Windows.Controls;
using System.Windows.Media;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels
{
    internal abstract class SplittableViewModel : DynamicObject, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// These three suffixes are appended to each column prefix to form the dynamic property
        /// names.
        /// </summary>
        public const string IsAssignedProperty = "IsAssigned";
        public const string SplitIconProperty = "SplitIcon";
        public const string CanEditProperty = "CanEdit";

        private ObservableCollection<SplittableViewModel> children;

        /// <summary>
        /// The order here sets the order of names per column in GetDynamicMemberNames.
        /// </summary>
        private readonly string[] allProperties = new string[3] {
                                                                         IsAssignedProperty,
                                                                         SplitIconProperty,
                                                                         CanEditProperty
                                                                 };

        private bool isExpanded;
        public abstract string DisplayName { get; }
        public abstract ImageSource Icon { get; }

        public abstract string ToolTip { get; }
        public SplittableViewModel Owner { get; private set; }

        protected IAssignmentsViewModel MainViewModel { get; private set; }

        protected SplittableViewModel(SplittableViewModel owner, IAssignmentsViewModel mainViewModel)
        {
            Owner = owner;
            MainViewModel = mainViewModel;
        }

        public static SplittableViewModel Create(ISplittable splittable, SplittableViewModel owner, IAssignmentsViewModel mainViewModel)
        {
            // Split carriers are checked before splits.
            if (splittable is ISplitCarrier splitCarrier)
            {
                return new SplitCarrierViewModel(splitCarrier, owner, mainViewModel);
            }

            if (splittable is ISplit split)
            {
                return new SplitViewModel(split, owner, mainViewModel);
            }

            // A splittable that is neither a carrier nor a split raises
            // ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException(nameof(ISplittable));
        }

        protected abstract IEnumerable<SplittableViewModel> GetChildren();

        public ObservableCollection<SplittableViewModel> Children
        {
            get
            {
                // GetChildren runs only once, on first access. Later changes to the underlying
                // children are not picked up by this collection.
                if (children == null)
                {
                    children = new ObservableCollection<SplittableViewModel>();
                    foreach (SplittableViewModel child in GetChildren())
                    {
                        children.Add(child);
                    }
                }

                return children;
            }
        }

        /// <summary>
        /// Stays false until Children has been read once.
        /// </summary>
        protected bool IsLoaded => children != null;

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public override System.Collections.Generic.IEnumerable<string> GetDynamicMemberNames()
        {
            // With columns whose prefixes are "P1" and "P2", this yields six names, from
            // P1IsAssigned, P1SplitIcon and P1CanEdit through P2CanEdit.
            foreach (AutosarProjectFileColumn column in MainViewModel.AutosarProjectFileColumns)
            {
                foreach (string x in allProperties)
                {
                    yield return column.PropertyPrefix + x;
                }
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (IsProperty(binder, IsAssignedProperty, out AutosarProjectFileColumn column))
            {
                result = GetIsAssigned(column);
                return true;
            }

            if (IsProperty(binder, SplitIconProperty, out column))
            {
                result = GetSplitIcon(column);
                return true;
            }

            if (IsProperty(binder, CanEditProperty, out column))
            {
                result = GetCanEdit(column);
                return true;
            }

            // Returning false tells the dynamic binder the member does not exist.
            result = null;
            return false;
        }

        private bool IsProperty(GetMemberBinder binder, string property, out AutosarProjectFileColumn column)
        {
            column = null;
            var name = binder.Name;
            // For the name "P1SplitIcon" and the suffix "SplitIcon", the last nine characters
            // match, so the prefix "P1" is looked up among the columns; an unknown prefix yields
            // false and a null column.
            return name.EndsWith(property) && MainViewModel.AutosarProjectFileColumns.TryGetValue(name.Substring(0, name.Length - property.Length), out column);
        }

        protected abstract bool GetIsAssigned(AutosarProjectFileColumn column);

        protected abstract ImageSource GetSplitIcon(AutosarProjectFileColumn column);

        private bool GetCanEdit(AutosarProjectFileColumn column)
        {
            // Columns that stand for several files are read-only.
            return column.IsMultiple == false;
        }

        public abstract bool IsThis(object obj);

        public void ModifyContextMenu(ItemCollection contextMenuItems, AutosarProjectFileColumn column)
        {
            // Multiple-file columns get no context menu entries at all.
            if(column.IsMultiple) return;
            ModifyContextMenuInternal(contextMenuItems, column);
        }

        protected abstract void ModifyContextMenuInternal(ItemCollection contextMenuItems, AutosarProjectFileColumn column);

        protected virtual void AllPropertiesChanged()
        {
            // A node under a collapsed ancestor raises no notifications; a root has no owner, so
            // it always notifies.
            if (IsAnyOwnerNotExpanded())
            {
                return;
            }

            foreach (string dynamicMemberName in GetDynamicMemberNames())
            {
                OnPropertyChanged(dynamicMemberName);
            }
        }

        private bool IsAnyOwnerNotExpanded()
        {
            // Walks from the direct owner up to the root, so a collapsed node still notifies for
            // itself.
            for(SplittableViewModel owner = this.Owner; owner != null; owner = owner.Owner)
            {
                if (!owner.IsExpanded)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the ancestors are notified, not this node.
        /// </summary>
        protected void PropagatePropertyChangedUp()
        {
            SplittableViewModel owner = this.Owner;
            while (owner != null)
            {
                owner.AllPropertiesChanged();
                owner = owner.Owner;
            }
        }

        protected void PropagatePropertyChangedFromTopDown()
        {
            // Climbs to the root so the whole loaded tree gets refreshed, not just this branch.
            SplittableViewModel owner = this;
            while (owner.Owner != null)
            {
                owner = owner.Owner;
            }

            owner.AllPropertiesChanged();
            owner.PropagatePropertyChangedDown();
        }

        protected void PropagatePropertyChangedDown()
        {
            // Children that were never loaded get no notification; their cells are read fresh when
            // they are first created.
            if (children == null)
            {
                return;
            }

            // Depth-first: each child notifies before its own descendants are visited.
            foreach (SplittableViewModel splittableViewModel in children)
            {
                splittableViewModel.AllPropertiesChanged();
                splittableViewModel.PropagatePropertyChangedDown();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Dispose()
        {
            if (children != null)
            {
                // Only loaded children are disposed, since unloaded ones were never created.
                foreach (SplittableViewModel child in children)
                {
                    child.Dispose();
                }
            }

            // Clearing these links makes any later property read or menu call on this node fail,
            // so nodes must not be used after Dispose.
            Owner = null;
            MainViewModel = null;
            children = null;
        }
    }
}
