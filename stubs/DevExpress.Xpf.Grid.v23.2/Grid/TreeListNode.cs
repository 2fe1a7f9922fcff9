// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A node of a tree list view, wrapping one data item.
    /// </summary>
    public class TreeListNode
    {
        /// <summary>
        /// Creates a node for a data item.
        /// </summary>
        public TreeListNode(object content)
        {
            this.Content = content;
        }

        /// <summary>
        /// The data item of the node.
        /// </summary>
        public object Content { get; }
    }
}
