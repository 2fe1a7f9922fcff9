// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Grid.TreeList
{
    /// <summary>
    /// Which part of a tree list view a point is over.
    /// </summary>
    public enum TreeListViewHitTest
    {
        None,
        Cell,
    }
}
