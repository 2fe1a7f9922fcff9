// Stand-in for the host program's GUI foundation (filtered tree view models), written from the component's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels
{
    /// <summary>
    /// An element of a filtered tree.
    /// </summary>
    public interface ITreeElementViewModel : INotifyPropertyChanged
    {
        string DisplayName { get; }

        ImageSource Icon { get; }

        /// <summary>Check state; null when only some children are selected.</summary>
        bool? IsSelected { get; set; }

        bool IsExpanded { get; set; }

        ObservableCollection<ITreeElementViewModel> Children { get; }
    }

    /// <summary>
    /// An observable collection that can keep its items sorted by display name on insert.
    /// </summary>
    public class SortedObservableCollection<T> : ObservableCollection<T>
    {
        private readonly IComparer<T> comparer;

        public SortedObservableCollection()
            : this(null)
        {
        }

        public SortedObservableCollection(IComparer<T> comparer)
        {
            this.comparer = comparer ?? Comparer<T>.Create((a, b) => string.Compare(NameOf(a), NameOf(b), StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>Whether inserted items go to their sorted place (default) or where they are put.</summary>
        public bool DoSortedInsert { get; set; } = true;

        protected override void InsertItem(int index, T item)
        {
            if (DoSortedInsert)
            {
                index = 0;
                while (index < Count && comparer.Compare(this[index], item) <= 0)
                {
                    index++;
                }
            }

            base.InsertItem(index, item);
        }

        private static string NameOf(T item) => item is ITreeElementViewModel element ? element.DisplayName : item?.ToString();
    }

    /// <summary>
    /// Base element of a filtered tree.
    /// </summary>
    public class TreeElementViewModel : ITreeElementViewModel
    {
        private string displayName;
        private ImageSource icon;
        private bool? isSelected = false;
        private bool isExpanded;

        public TreeElementViewModel()
        {
            Children = new SortedObservableCollection<ITreeElementViewModel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual string DisplayName
        {
            get => displayName;
            protected set
            {
                displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        public virtual ImageSource Icon
        {
            get => icon;
            protected set
            {
                icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>Check state; setting it passes a definite state on to the children.</summary>
        public bool? IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public ObservableCollection<ITreeElementViewModel> Children { get; }

        /// <summary>The object the category filter of this element works on.</summary>
        public virtual object GetCategoryFilterContext()
        {
            return null;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Filtered tree element that shows a domain element.
    /// </summary>
    public class BaseElementTreeElementViewModel : TreeElementViewModel
    {
        public BaseElementTreeElementViewModel(IBaseElement element)
        {
            Element = element;
            DisplayName = element is IReferrable referrable ? referrable.ShortName.Value : element?.ToString();
        }

        /// <summary>The shown element.</summary>
        public IBaseElement Element { get; }

        public override object GetCategoryFilterContext() => Element;
    }

    /// <summary>
    /// Filtered tree element that shows a referrable element.
    /// </summary>
    public class ReferrableTreeElementViewModel : BaseElementTreeElementViewModel
    {
        public ReferrableTreeElementViewModel(IReferrable element)
            : base(element)
        {
        }
    }

    /// <summary>
    /// View model of a filtered tree: the top level elements, the selection and the options.
    /// </summary>
    public class BasicFilteredTreeViewModel : INotifyPropertyChanged
    {
        private SelectionMode selectionMode = SelectionMode.SingleSelection;
        private bool showFilter = true;
        private bool isExpanded;
        private ITreeElementViewModel focusedElement;

        public BasicFilteredTreeViewModel()
        {
            Elements = new SortedObservableCollection<ITreeElementViewModel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The top level elements.</summary>
        public ObservableCollection<ITreeElementViewModel> Elements { get; }

        /// <summary>The selected elements, top level and below.</summary>
        public IList<ITreeElementViewModel> SelectedTreeElements => All(Elements).Where(element => element.IsSelected == true).ToList();

        public ITreeElementViewModel FocusedElement
        {
            get => focusedElement;
            set
            {
                focusedElement = value;
                OnPropertyChanged(nameof(FocusedElement));
            }
        }

        public SelectionMode SelectionMode
        {
            get => selectionMode;
            set
            {
                selectionMode = value;
                OnPropertyChanged(nameof(SelectionMode));
            }
        }

        public bool ShowFilter
        {
            get => showFilter;
            set
            {
                showFilter = value;
                OnPropertyChanged(nameof(ShowFilter));
            }
        }

        /// <summary>Whether the elements are shown expanded.</summary>
        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                isExpanded = value;
                foreach (ITreeElementViewModel element in All(Elements))
                {
                    element.IsExpanded = value;
                }

                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static IEnumerable<ITreeElementViewModel> All(IEnumerable<ITreeElementViewModel> elements)
        {
            foreach (ITreeElementViewModel element in elements)
            {
                yield return element;
                foreach (ITreeElementViewModel child in All(element.Children))
                {
                    yield return child;
                }
            }
        }
    }

    /// <summary>
    /// Filtered tree view model that builds its tree from domain elements.
    /// </summary>
    public class FilteredTreeViewModel : BasicFilteredTreeViewModel
    {
        /// <summary>
        /// Builds the tree of the given elements: each element goes below the element that owns
        /// it when that owner is shown too, otherwise to the top level.
        /// </summary>
        public void CreateTreeByOwner(List<IBaseElement> elements)
        {
            Elements.Clear();
            var nodes = new Dictionary<IBaseElement, ITreeElementViewModel>();
            foreach (IBaseElement element in elements ?? new List<IBaseElement>())
            {
                if (element != null && !nodes.ContainsKey(element))
                {
                    nodes[element] = element is IReferrable referrable
                        ? new ReferrableTreeElementViewModel(referrable)
                        : new BaseElementTreeElementViewModel(element);
                }
            }

            foreach (KeyValuePair<IBaseElement, ITreeElementViewModel> entry in nodes)
            {
                IBaseElement owner = entry.Key.Owner;
                while (owner != null && !nodes.ContainsKey(owner))
                {
                    owner = owner.Owner;
                }

                if (owner != null)
                {
                    nodes[owner].Children.Add(entry.Value);
                }
                else
                {
                    Elements.Add(entry.Value);
                }

                entry.Value.IsExpanded = IsExpanded;
            }
        }
    }

    /// <summary>
    /// Answer of a selection dialog; true when the user confirmed.
    /// </summary>
    public class SelectionDialogResult
    {
        private readonly IList<IBaseElement> selectedElements;

        public SelectionDialogResult(bool confirmed, IEnumerable<IBaseElement> selectedElements)
        {
            Confirmed = confirmed;
            this.selectedElements = (selectedElements ?? Enumerable.Empty<IBaseElement>()).ToList();
        }

        /// <summary>An answer of a user who cancelled.</summary>
        public static SelectionDialogResult Cancelled => new SelectionDialogResult(false, null);

        public bool Confirmed { get; }

        /// <summary>The elements the user chose.</summary>
        public IEnumerable<IBaseElement> GetSelectedElements() => selectedElements;

        public static implicit operator bool(SelectionDialogResult result) => result != null && result.Confirmed;
    }
}
