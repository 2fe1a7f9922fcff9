// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Grid.TreeList
{
    /// <summary>
    /// Result of <see cref="TreeListView.CalcHitInfo"/>: the part, column and row under an element.
    /// </summary>
    public class TreeListViewHitInfo
    {
        internal TreeListViewHitInfo(TreeListViewHitTest hitTest, ColumnBase column, int rowHandle)
        {
            this.HitTest = hitTest;
            this.Column = column;
            this.RowHandle = rowHandle;
        }

        /// <summary>
        /// The part of the view that was hit.
        /// </summary>
        public TreeListViewHitTest HitTest { get; }

        /// <summary>
        /// The column that was hit, or null.
        /// </summary>
        public ColumnBase Column { get; }

        /// <summary>
        /// Handle of the row that was hit.
        /// </summary>
        public int RowHandle { get; }
    }
}
