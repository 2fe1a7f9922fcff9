/*
 * Static helpers that act on several ImportRoot trees at once: finding duplicate split-key paths,
 * checking or unchecking whole files, and converting between the nodes' check state and a set of
 * selected indexes. RebuildSelectedIndexes reads the check boxes into the index set, whereas
 * PrepareImportNodes writes the index set back into the check boxes. Duplicate detection can use
 * either the check boxes or an index set as its selection rule, so it works both for the dialog
 * and for a selection without a dialog.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Helper;
using torneTec.SystemDesk.DomainModel.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
    /// <summary>
    /// Helper class with static methods for <see cref="ImportRoot"/> and <see cref="ImportPackage"/>  
    /// </summary>
    internal static class ImportStructureHelper
    {
        /// <summary>
        /// Collects the duplicate split keys (short name and short label) of the currently checked nodes of the given <see cref="ImportRoot"/> nodes.
        /// </summary>
        public static IEnumerable<string> GetDuplicateSplitKeysForDialog(bool onlyFirstHit, IEnumerable<ImportRoot> importRoots)
        {
            return GetDuplicateSplitKeys(onlyFirstHit, importRoots, n => n.ViewChecked);
        }

        /// <summary>
        /// Same search as for the dialog, but a node counts as selected when its index is in the
        /// given set instead of when its check box is set.
        /// </summary>
        public static IEnumerable<string> GetDuplicateSplitKeysForSelectedIndexes(bool onlyFirstHit, IEnumerable<ImportRoot> importRoots, ISet<uint> selectedIndexes)
        {
            return GetDuplicateSplitKeys(onlyFirstHit, importRoots, n => selectedIndexes.Contains(n.Index));
        }

        private static IEnumerable<string> GetDuplicateSplitKeys(bool onlyFirstHit, IEnumerable<ImportRoot> importRoots, System.Func<IImportNode, bool> isSelected)
        {
            // group the importRoots by architecture (importRoots that are new ecu configuration files each get a key of their own)
            var architectureKeyDictionary = new Dictionary<object, List<ImportRoot>>();
            foreach (var importRoot in importRoots)
            {
                // New ECU configuration files each get a unique key and are never compared with
                // other files; all other roots are grouped by the target AUTOSAR root they share.
                if (importRoot.IsNewEcuConfiguration())
                    architectureKeyDictionary.Add(new object(), importRoot);
                else
                    architectureKeyDictionary.Add(importRoot.AutosarRoot, importRoot);
            }

            // iterate every architecture and check child objects
            var resultList = new HashSet<string>();
            foreach (var architecture in architectureKeyDictionary.Values)
            {
                // Split-key paths of the selected elements seen so far in this group, across all
                // its files.
                var foundDictionary = new HashSet<string>();
                var wasAddedToResultList = new HashSet<string>();
                foreach (var importRoot in architecture)
                {
                    // iterate all checked elements
                    foreach (var element in importRoot.ImportNodes.OfType<ImportElement>().Where(isSelected))
                    {
                        // Add returns false for a path already seen, so the second element with
                        // path "/Pkg/E" marks "/Pkg/E" as a duplicate.
                        if (!foundDictionary.Add(element.SplitKeyPath))
                        {
                            wasAddedToResultList.Add(element.SplitKeyPath);
                            resultList.Add(element.SplitKeyPath);
                            // With onlyFirstHit the set holds just the first duplicate found.
                            if (onlyFirstHit)
                            {
                                return wasAddedToResultList;
                            }
                        }
                    }
                    // iterate all checked packages
                    foreach (var package in importRoot.ImportNodes.OfType<ImportPackage>().Where(isSelected))
                    {
                        // Package paths are not added to the seen set; a package is reported only
                        // when its path equals an element path already seen in this group.
                        if (foundDictionary.Contains(package.SplitKeyPath))
                        {
                            wasAddedToResultList.Add(package.SplitKeyPath);
                            resultList.Add(package.SplitKeyPath);
                            if (onlyFirstHit)
                            {
                                return wasAddedToResultList;
                            }
                        }
                    }
                }
            }
            // Duplicates of all groups together, each path once.
            return resultList;
        }

        /// <summary>
        /// Appends a non-empty short label of the element's variation point after a comma, e.g.
        /// "Pkg" with label "A" gives "Pkg,A"; without a label the short name is returned
        /// unchanged.
        /// </summary>
        public static string GetSplitKey(string shortName, XElement element)
        {
            string returnName = shortName;
            var shortLabel = element.Elements().FirstOrDefault(e => e.Name.LocalName == "VARIATION-POINT")?.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-LABEL");
            if (shortLabel != null && !string.IsNullOrEmpty(shortLabel.Value))
            {
                returnName += "," + shortLabel.Value;
            }

            return returnName;
        }

        public static void SetViewCheckedOnAll(bool checkedState, IEnumerable<ImportRoot> importRoots)
        {
            foreach (ImportRoot importRoot in importRoots)
            {
                importRoot.ViewChecked = checkedState;
            }
        }

        /// <summary>
        /// Clears the set first, so afterwards it holds exactly the indexes of the nodes currently
        /// checked in all given files.
        /// </summary>
        public static void RebuildSelectedIndexes(ISet<uint> selectedIndexes, IEnumerable<ImportRoot> importRoots)
        {
            selectedIndexes.Clear();
            foreach (ImportRoot importRoot in importRoots)
            {
                foreach (var importNode in importRoot.ImportNodes)
                {
                    if (importNode.ViewCheckedInternal)
                    {
                        selectedIndexes.Add(importNode.Index);
                    }
                }
            }
        }

        public static void PrepareImportNodes(ISet<uint> selectedIndexes, IEnumerable<ImportRoot> importRoots)
        {
            foreach (ImportRoot importRoot in importRoots)
            {
                foreach (var importNode in importRoot.ImportNodes)
                {
                    // Only sets check marks; nodes already checked but absent from the set stay
                    // checked.
                    if (selectedIndexes.Contains(importNode.Index))
                    {
                        importNode.ViewCheckedInternal = true;
                    }
                }
            }

            // expand all nodes:
            foreach (ImportRoot importRoot in importRoots)
            {
                // Expands each file's root node so the checked nodes are visible.
                importRoot.ViewIsExpanded = true;
            }
        }

        /// <summary>
        /// Counts checked nodes of every file whose action is Replace.
        /// </summary>
        public static uint GetElementReplaceCount(IEnumerable<ImportRoot> importRoots)
        {
            uint counter = 0;

            foreach (ImportRoot importRoot in importRoots)
            {
                foreach (var importNode in importRoot.ImportNodes)
                {
                    if (importNode.ViewCheckedInternal && importNode.Action == ImportAction.Replace)
                    {
                        counter++;
                    }
                }
            }

            return counter;
        }

        public static void ShowDuplicateSplitKeys(IEnumerable<ImportRoot> importRoots)
        {
            // Collects every duplicate, not just the first, and shows them sorted.
            var duplicateSplitKeysList = GetDuplicateSplitKeysForDialog(onlyFirstHit: false, importRoots).ToList();
            duplicateSplitKeysList.Sort();
            var message = GetDuplicateSplitKeysMessage(duplicateSplitKeysList);
            message.Submit().Display();
        }

        public static RawMessage GetDuplicateSplitKeysMessage(IEnumerable<string> duplicateSplitKeys)
        {
            // One duplicate path per line of the message.
            return AutosarSerializerMessages.GenericInfoMessage(string.Join(System.Environment.NewLine, duplicateSplitKeys));
        }
    }
}
