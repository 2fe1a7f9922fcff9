// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A data grid made of <see cref="GridColumn"/>s.
    /// </summary>
    public class GridControl : DataControlBase
    {
        /// <summary>
        /// The columns of the grid.
        /// </summary>
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
    }
}
