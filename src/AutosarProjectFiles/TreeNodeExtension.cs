/*
 * Finds the nearest node of type T by walking up the Owner chain, starting with the given node
 * itself. It returns null when no node in the chain matches or when the node is null.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal static class TreeNodeExtension
{
    public static T GetOwner<T>(this ITreeNode node)
        where T : class, ITreeNode
    {
        while (node is not null)
        {
            if (node is T owner)
            {
                return owner;
            }

            node = node.Owner;
        }

        return null;
    }
}
