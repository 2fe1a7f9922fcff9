// Stand-in for the host program's GUI foundation (navigation history elements), written from the component's callers.
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.GuiFoundation.Navigation
{
    /// <summary>
    /// An entry of the navigation history: the element that was shown.
    /// </summary>
    public class NavigationElement
    {
        public NavigationElement(object element)
        {
            Element = element;
        }

        /// <summary>The element to navigate back to.</summary>
        public object Element { get; }
    }

    /// <summary>
    /// Navigation entry made from a tree node; it remembers the node and the element it shows.
    /// </summary>
    public class TreeNodeNavigationElement : NavigationElement
    {
        public TreeNodeNavigationElement(ITreeNode treeNode)
            : base(treeNode?.Tag)
        {
            TreeNode = treeNode;
        }

        /// <summary>The node that was selected.</summary>
        public ITreeNode TreeNode { get; }
    }
}
