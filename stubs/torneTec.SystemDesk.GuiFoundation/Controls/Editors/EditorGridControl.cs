// Stand-in for the host program's GUI foundation (editor grid), written from the component's callers.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Editors
{
    /// <summary>
    /// A grid that lists the items of its source in a view.
    /// </summary>
    public class EditorGridControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(EditorGridControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register(nameof(View), typeof(object), typeof(EditorGridControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(EditorGridControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(EditorGridControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(nameof(SelectionMode), typeof(MultiSelectMode), typeof(EditorGridControl), new PropertyMetadata(MultiSelectMode.None));

        public static readonly DependencyProperty EnableSmartColumnsGenerationProperty =
            DependencyProperty.Register(nameof(EnableSmartColumnsGeneration), typeof(bool), typeof(EditorGridControl), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowLoadingPanelProperty =
            DependencyProperty.Register(nameof(ShowLoadingPanel), typeof(bool), typeof(EditorGridControl), new PropertyMetadata(false));

        /// <summary>The rows.</summary>
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>The view that lays out the rows (a table view, say).</summary>
        public object View
        {
            get => GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        /// <summary>The row under focus; null when none.</summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>The selected rows: holds the list it is bound to as given (no rows are drawn here, so none are selected into it).</summary>
        public IList SelectedItems
        {
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        /// <summary>Whether more than one row can be selected.</summary>
        public MultiSelectMode SelectionMode
        {
            get => (MultiSelectMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        /// <summary>The columns, each showing one field of the rows.</summary>
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public bool EnableSmartColumnsGeneration
        {
            get => (bool)GetValue(EnableSmartColumnsGenerationProperty);
            set => SetValue(EnableSmartColumnsGenerationProperty, value);
        }

        public bool ShowLoadingPanel
        {
            get => (bool)GetValue(ShowLoadingPanelProperty);
            set => SetValue(ShowLoadingPanelProperty, value);
        }
    }
}
