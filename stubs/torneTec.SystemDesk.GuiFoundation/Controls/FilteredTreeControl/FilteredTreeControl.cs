// Stand-in for the host program's GUI foundation (filtered tree control), written from the component's callers.
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    /// <summary>
    /// How elements of a filtered tree can be selected.
    /// </summary>
    public enum SelectionMode
    {
        SingleSelection,
        Multiple,
        MultipleElements,
        MultipleWithCheckBoxes,
        AutoSelectChildrenBySelectParent
    }

    /// <summary>
    /// A tree with a filter box that shows a <see cref="BasicFilteredTreeViewModel"/>; without an
    /// explicit view model it shows its data context.
    /// </summary>
    public class FilteredTreeControl : UserControl
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register(nameof(ViewModel), typeof(BasicFilteredTreeViewModel), typeof(FilteredTreeControl), new PropertyMetadata(null));

        /// <summary>The shown view model; falls back to the data context.</summary>
        public BasicFilteredTreeViewModel ViewModel
        {
            get => (BasicFilteredTreeViewModel)GetValue(ViewModelProperty) ?? DataContext as BasicFilteredTreeViewModel;
            set => SetValue(ViewModelProperty, value);
        }
    }
}
