/*
 * Lazily yields a node's parent, grandparent and so on until a null Parent is reached, never
 * including the node itself.
 */
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
    internal static class ImportNodeExtension
    {
        public static IEnumerable<IImportNode> GetAncestors(this IImportNode node)
        {
            IImportNode parent = node.Parent;
            while (parent != null)
            {
                yield return parent;
                parent = parent.Parent;
            }
        }

    }
}
