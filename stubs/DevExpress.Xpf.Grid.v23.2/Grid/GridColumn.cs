// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A column of a <see cref="GridControl"/>.
    /// </summary>
    public class GridColumn : ColumnBase
    {
        /// <summary>
        /// Identifies <see cref="FieldName"/>.
        /// </summary>
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(
            nameof(FieldName),
            typeof(string),
            typeof(GridColumn),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies <see cref="Header"/>.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            nameof(Header),
            typeof(object),
            typeof(GridColumn),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies <see cref="EditSettings"/>.
        /// </summary>
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(
            nameof(EditSettings),
            typeof(BaseEditSettings),
            typeof(GridColumn),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies <see cref="Width"/>.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(
            nameof(Width),
            typeof(double),
            typeof(GridColumn),
            new PropertyMetadata(double.NaN));

        /// <summary>
        /// Name of the data item property shown in the column.
        /// </summary>
        public string FieldName
        {
            get => (string)this.GetValue(FieldNameProperty);
            set => this.SetValue(FieldNameProperty, value);
        }

        /// <summary>
        /// Header content.
        /// </summary>
        public object Header
        {
            get => this.GetValue(HeaderProperty);
            set => this.SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// Editor used for the cells of the column.
        /// </summary>
        public BaseEditSettings EditSettings
        {
            get => (BaseEditSettings)this.GetValue(EditSettingsProperty);
            set => this.SetValue(EditSettingsProperty, value);
        }

        /// <summary>
        /// Width of the column.
        /// </summary>
        public double Width
        {
            get => (double)this.GetValue(WidthProperty);
            set => this.SetValue(WidthProperty, value);
        }
    }
}
