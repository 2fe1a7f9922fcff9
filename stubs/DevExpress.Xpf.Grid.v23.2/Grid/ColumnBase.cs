// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Common part of grid and tree list columns.
    /// </summary>
    public abstract class ColumnBase : FrameworkContentElement
    {
        /// <summary>
        /// Identifies <see cref="ReadOnly"/>.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register(
            nameof(ReadOnly),
            typeof(bool),
            typeof(ColumnBase),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies <see cref="CellTemplate"/>.
        /// </summary>
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register(
            nameof(CellTemplate),
            typeof(DataTemplate),
            typeof(ColumnBase),
            new PropertyMetadata(null));

        /// <summary>
        /// Whether the cells of the column can be edited.
        /// </summary>
        public bool ReadOnly
        {
            get => (bool)this.GetValue(ReadOnlyProperty);
            set => this.SetValue(ReadOnlyProperty, value);
        }

        /// <summary>
        /// Template for the cells of the column.
        /// </summary>
        public DataTemplate CellTemplate
        {
            get => (DataTemplate)this.GetValue(CellTemplateProperty);
            set => this.SetValue(CellTemplateProperty, value);
        }
    }
}
