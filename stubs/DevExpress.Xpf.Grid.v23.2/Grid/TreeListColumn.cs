// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A column of a <see cref="TreeListControl"/>.
    /// </summary>
    public class TreeListColumn : ColumnBase
    {
        /// <summary>
        /// Header content.
        /// </summary>
        public object Header { get; set; }

        /// <summary>
        /// Tooltip of the header.
        /// </summary>
        public object HeaderToolTip { get; set; }

        /// <summary>
        /// Binding of the cell values to the data item.
        /// </summary>
        public BindingBase Binding { get; set; }
    }
}
