// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Common part of <see cref="GridControl"/> and <see cref="TreeListControl"/>: data, view and selection.
    /// </summary>
    public abstract class DataControlBase : Control
    {
        /// <summary>
        /// Identifies <see cref="ItemsSource"/>.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource),
            typeof(object),
            typeof(DataControlBase),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies <see cref="View"/>.
        /// </summary>
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            nameof(View),
            typeof(DataViewBase),
            typeof(DataControlBase),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies <see cref="SelectedItem"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem),
            typeof(object),
            typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the selection mode, a <see cref="MultiSelectMode"/>.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode",
            typeof(MultiSelectMode),
            typeof(DataControlBase),
            new PropertyMetadata(MultiSelectMode.None));

        /// <summary>
        /// The data items shown.
        /// </summary>
        public object ItemsSource
        {
            get => this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// The view that presents the data.
        /// </summary>
        public DataViewBase View
        {
            get => (DataViewBase)this.GetValue(ViewProperty);
            set => this.SetValue(ViewProperty, value);
        }

        /// <summary>
        /// The focused data item.
        /// </summary>
        public object SelectedItem
        {
            get => this.GetValue(SelectedItemProperty);
            set => this.SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Starts a batch of data changes.
        /// </summary>
        public void BeginDataUpdate()
        {
        }

        /// <summary>
        /// Ends a batch of data changes started by <see cref="BeginDataUpdate"/>.
        /// </summary>
        public void EndDataUpdate()
        {
        }
    }
}
