// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Data context of a row element; <see cref="Row"/> is the data item shown.
    /// </summary>
    public class RowData : DependencyObject
    {
        /// <summary>
        /// Identifies <see cref="Row"/>.
        /// </summary>
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register(
            nameof(Row),
            typeof(object),
            typeof(RowData),
            new PropertyMetadata(null));

        /// <summary>
        /// The data item of the row.
        /// </summary>
        public object Row
        {
            get => this.GetValue(RowProperty);
            set => this.SetValue(RowProperty, value);
        }
    }
}
