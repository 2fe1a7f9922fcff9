// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A tree-shaped data grid made of <see cref="TreeListColumn"/>s.
    /// </summary>
    public class TreeListControl : DataControlBase
    {
        /// <summary>
        /// The columns of the tree list.
        /// </summary>
        public ObservableCollection<TreeListColumn> Columns { get; } = new ObservableCollection<TreeListColumn>();
    }
}
