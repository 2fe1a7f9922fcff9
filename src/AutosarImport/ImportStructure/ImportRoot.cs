/*
 * Represents one imported AUTOSAR XML file as the root of the preview tree: it loads the XML
 * document, detects ECU configuration files, builds the top-level ImportPackage nodes and then
 * flattens all nodes into ImportNodes. The constructor must read the stream before building that
 * list, because the list is collected from the finished tree. Later callers map saved element
 * selections to node indexes with GetSelectedIndexes and then run ImportSelectedElements, which
 * passes the raw XML and the selected indexes to the target AUTOSAR model and records what was
 * added, updated and replaced in a ChangedElementsContainer.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Helper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.Xcc;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Collections;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Services;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.Core.Enumerations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Xml.Linq;
using Autosar = torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
    public class ImportRoot : AbstractImportNode, IImportNode
    {
        /// <summary>
        /// Kept for ReadFromStream, which loads the whole document from it during construction.
        /// </summary>
        private readonly FileStream fileStream;

        public IAutosar AutosarRoot { get; private set; }
        public bool IsEcuConfigurationFile { get; private set; }
        public bool ElementTypeRestriction { get; }
        public string[] AllowedElementTypes { get; }

        public string AutosarPath
        {
            get { return "/"; }
        }
        public string SplitKey
        {
            get { return "/"; }
        }
        public string SplitKeyPath
        {
            get { return SplitKey; }
        }

        public string ElementType
        {
            get { return "AUTOSAR"; }
        }
        /// <summary>
        /// Null ends every upward walk over Parent, such as the one in ImportPackage.ViewChecked.
        /// </summary>
        public IImportNode Parent
        {
            get { return null; }
        }
        public uint Index { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// The root node itself is always treated as an update.
        /// </summary>
        public ImportAction Action
        {
            get { return ImportAction.Update; }
        }
        public XDocument RawDocument { get; private set; }
        public string FilePath { get; private set; }
        public string OriginalPath { get; private set; }
        public string UnresolvedPath { get; private set; }
        public List<ImportPackage> ContainedPackages { get; private set; }
        public List<IImportNode> ImportNodes { get; private set; }
        /// <summary>
        /// Only exists while BuildNodeList runs, to reject a node that would be listed twice; it is
        /// null afterwards.
        /// </summary>
        private ISet<IImportNode> ImportNodeSet { get; set; }
        public IAutosarProjectFile AutosarProjectFile { get; set; }
        public ChangedElementsContainer ChangedElements { get; private set; }

        /// <summary>
        /// Raised by this root and by its packages after a check box change, with the changed node
        /// as sender.
        /// </summary>
        internal void OnSelectionChanged(object sender)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, new EventArgs());
            }
        }
        public event EventHandler SelectionChanged;

        public bool ContainsAllowedElementType
        {
            get
            {
                return ContainedPackages.Any(p => p.ContainsAllowedElementType);
            }
        }

        /// <summary>
        /// The root takes the next index before its packages, so it has the lowest index of the
        /// file.
        /// </summary>
        public ImportRoot(ImportFileStream fileStream, ref uint nextIndex, IAutosar autosarRoot, bool elementTypeRestriction, string[] allowedElementTypes)
        {
            this.ExpandAllCommand = new ExpandOrCollapseAllCommand(this, expand: true);
            this.CollapseAllCommand = new ExpandOrCollapseAllCommand(this, expand: false); ;
            this.AutosarProjectFile = null;
            this.ContainedPackages = new List<ImportPackage>();
            this.Name = fileStream.UnresolvedPath;
            this.OriginalPath = fileStream.OriginalPath;
            this.UnresolvedPath = fileStream.UnresolvedPath;
            this.FilePath = fileStream.Name;
            this.Index = nextIndex++;
            this.fileStream = fileStream;
            this.AutosarRoot = autosarRoot;
            this.ElementTypeRestriction = elementTypeRestriction;
            this.AllowedElementTypes = allowedElementTypes;
            ReadFromStream(ref nextIndex);
            BuildNodeList();
        }

        /// <summary>
        /// Lazily maps saved selections to node indexes: selections for another file are skipped,
        /// exact paths are looked up, wildcard paths are matched with a regular expression, and
        /// each matched node's ancestors are added.
        /// </summary>
        public IEnumerable<uint> GetSelectedIndexes(IEnumerable<ElementSelection> elementSelectionList)
        {
            // A selection applies when it names no file, the same original path, a path with the
            // same file name, or the unresolved path.
            IEnumerable<ElementSelection> matchingSelection = elementSelectionList.Where(selection => selection.FileName == null || selection.FileName == this.OriginalPath || Path.GetFileName(selection.FileName) == Path.GetFileName(this.OriginalPath) || selection.FileName == this.UnresolvedPath);

            Dictionary<string, IList<IImportNode>> pathMapping = new Dictionary<string, IList<IImportNode>>();

            foreach (IImportNode importNode in this.ImportNodes)
            {
                pathMapping.Add(importNode.AutosarPath, importNode);
            }

            ISet<IImportNode> selectedNodes = new HashSet<IImportNode>();
            foreach (ElementSelection elementSelection in matchingSelection)
            {
                if (elementSelection.HasWildcard)
                {
                    // Use regular expression to create a matching pattern; escape all regex operators except '?' and '*'; '?' gets replaced by '.' and '*' by '.*'
                    string pattern = "^" + Regex.Escape(elementSelection.AutosarPath).Replace("\\?", ".").Replace("\\*", ".*") + "$";

                    Regex regex;
                    // A pattern the Regex class rejects drops only this selection; the remaining
                    // selections are still processed.
                    try
                    {
                        regex = new Regex(pattern);
                    }
                    catch (ArgumentException)
                    {
                        // The given pattern string was invalid, so we skip the selection.
                        continue;
                    }

                    // Find pattern matches and add
                    foreach (IImportNode importNode in this.ImportNodes)
                    {
                        if (regex.IsMatch(importNode.AutosarPath))
                        {
                            selectedNodes.Add(importNode);
                        }
                    }
                }
                else
                {
                    // Find exact matches and add
                    if (pathMapping.TryGetValue(elementSelection.AutosarPath, out IList<IImportNode> nodesForPath))
                    {
                        foreach (IImportNode importNode in nodesForPath)
                        {
                            selectedNodes.Add(importNode);
                        }
                    }
                }
            }

            // Iterate over selection to also get the ancestors of the nodes
            foreach (IImportNode selectedNode in selectedNodes)
            {
                // Results are not deduplicated: an index can be yielded more than once when
                // selected nodes share ancestors or an ancestor is itself selected.
                yield return selectedNode.Index;

                foreach (IImportNode ancestorNode in selectedNode.GetAncestors())
                {
                    yield return ancestorNode.Index;
                }
            }
        }

        /// <summary>
        /// An ECU configuration file counts as new only while the target root reports IsAUTOSAR,
        /// i.e. it is not yet bound to a specific ECU configuration.
        /// </summary>
        public bool IsNewEcuConfiguration()
        {
            return this.IsEcuConfigurationFile && this.AutosarRoot.IsAUTOSAR;
        }

        public void ImportSelectedElements(HashSet<uint> selectedIndexes, ref uint index)
        {
            // Without an assigned project file a new ECU configuration is created in the project,
            // and the import then targets it instead of the original root.
            if (IsNewEcuConfiguration() && this.AutosarProjectFile is null)
            {
                this.AutosarRoot = this.AutosarRoot.GetProject().EcuConfigurations.AddNew();
            }

            // A fresh container per call, so results of an earlier import of this file are not
            // mixed in.
            this.ChangedElements = new ChangedElementsContainer();
            uint replacedElementCount = 0;
            try
            {
                // The index counter advances while the XML is imported, so after a failure index -
                // 1 is the last index taken.
                this.AutosarRoot.ImportFromXml(this.RawElement, ref index, selectedIndexes, this.ChangedElements.AddedElements, this.ChangedElements.UpdatedElements, out replacedElementCount);
            }
            catch (Exception e)
            {
                // For example, if the failure leaves index at 18, the node with index 17 is
                // reported; if no node has that index the path is given as "unknown".
                var elementIndex = index - 1;
                string elementInfo = this.ImportNodes.FirstOrDefault(n => n.Index == elementIndex)?.AutosarPath ?? "unknown";
                throw new ExceptionWithElementInformationException(this.OriginalPath, elementInfo, e);
            }
            this.ChangedElements.SetReplacedElementCount(replacedElementCount);
            this.ChangedElements.ClearDeletedElements();

            // Moves the counter past this file's nodes whatever ImportFromXml left in it, e.g.
            // nodes 10 to 25 give 26 for the next file.
            index = this.ImportNodes.Max(node => node.Index) + 1;
        }

        private void ReadFromStream(ref uint nextIndex)
        {
            // Rebuilt here so that reading always starts from an empty package list.
            this.ContainedPackages = new List<ImportPackage>();

            XDocument doc = XDocument.Load(this.fileStream);

            this.RawElement = doc.Root;
            this.RawDocument = doc;

            // Besides the ECU configuration flag, the entity name, system and ECU references are
            // only used to extend the display name.
            XmlTools.GetEcuConfigurationFileInformation(doc, out var isEcuConfigurationFile, out var doipEntityName, out var systemObject, out var ecuObject, out var privateDataObject);
            this.IsEcuConfigurationFile = isEcuConfigurationFile;
            // Additional name information for ECU configuration files
            if (this.IsEcuConfigurationFile)
            {
                // Only the last path segment of the references is shown, e.g. "/Systems/Sys1"
                // becomes "Sys1"; with no '/' LastIndexOf gives -1 and the whole string is kept.
                this.Name += string.Format(" (ECU configuration: {0}, System: {1}, ECU: {2})", doipEntityName ?? "<No Name>", systemObject != null ? systemObject.Substring(systemObject.LastIndexOf('/') + 1).Trim() : "<No System>", ecuObject != null ? ecuObject.Substring(ecuObject.LastIndexOf('/') + 1).Trim() : "<No ECU>");
            }

            // Only AR-PACKAGE children of the document's AR-PACKAGES become nodes; each consumes
            // indexes from the shared counter.
            XElement subpackagesElement = doc.Root.Elements().FirstOrDefault((XElement e) => e.Name.LocalName == "AR-PACKAGES");
            if (subpackagesElement != null)
            {
                foreach (var subpackageElement in subpackagesElement.Elements().Where((XElement e) => e.Name.LocalName == "AR-PACKAGE"))
                {
                    ImportPackage childPackageElement = new ImportPackage(subpackageElement, this, ref nextIndex);
                    this.ContainedPackages.Add(childPackageElement);
                }
            }
        }

        /// <summary>
        /// Flattens the tree depth first: the root, then for each package the package, its elements
        /// and its sub-packages, the same order the constructors used for numbering.
        /// </summary>
        private void BuildNodeList()
        {
            this.ImportNodeSet = new HashSet<IImportNode>();
            this.ImportNodes = new List<IImportNode>();
            this.AddToNodeList(this);

            foreach (var package in this.ContainedPackages)
            {
                this.AddImportNodesRecursively(package);
            }

            // After the build the set is dropped, so AddToNodeList must not be called outside this
            // method.
            this.ImportNodeSet = null;
        }

        private void AddImportNodesRecursively(ImportPackage package)
        {
            this.AddToNodeList(package);
            foreach (ImportElement element in package.ContainedElements)
            {
                this.AddToNodeList(element);
            }

            foreach (ImportPackage subPackage in package.ContainedPackages)
            {
                this.AddImportNodesRecursively(subPackage);
            }
        }

        /// <summary>
        /// Throws when the same node object is reached twice, which keeps ImportNodes free of
        /// duplicates.
        /// </summary>
        private void AddToNodeList(IImportNode node)
        {
            if (!this.ImportNodeSet.Contains(node))
            {
                this.ImportNodes.Add(node);
                this.ImportNodeSet.Add(node);
            }
            else
            {
                throw new Exception("ImportRoot.AddToNodeList: Tried to add the same element to ImportNodes twice.");
            }
        }

        public override string ToString()
        {
            return ElementType + ": " + AutosarPath;
        }

        /// <summary>
        /// Only clears references; the node lists and the raw document stay in place.
        /// </summary>
        public void Dispose()
        {
            this.AutosarProjectFile = null;
            this.ChangedElements = null;
            this.AutosarRoot = null;
        }

        public ImageSource ViewIcon
        {
            get { return DomainImages.ARFile.Source; }
        }

        public ImageSource ViewActionIcon
        {
            get { return null; }
        }

        public string ViewActionTooltip
        {
            get { return null; }
        }

        public string ViewName
        {
            get { return Name; }
        }

        public bool ViewChecked
        {
            get { return ViewCheckedInternal; }
            set
            {
                WaitCursorMonitor waitCursorMonitor = new WaitCursorMonitor(WaitMode.AppIdle);
                using var transaction = UserTransactionManager.CreateTransaction("CheckOrUncheck(AutosarSerializer)", this.ViewCheckedInternal ? Properties.Resources.UncheckingTransaction : Properties.Resources.CheckingTransaction);
                // Unlike a package, the root has no parents to check.
                ViewCheckedInternal = value;
                // ImportNodes contains the root itself and every node of the file, so one flat
                // loop covers the whole tree.
                this.SetCheckedOfAllChildren(value);
                OnSelectionChanged(this);
            }
        }

        public bool ViewCanBeChecked
        {
            get { return !ElementTypeRestriction || ContainsAllowedElementType; }
        }

        public IEnumerable<IImportNode> ViewChildren
        {
            get { return ContainedPackages; }
        }

        public void SetCheckedOfAllChildren(bool viewChecked)
        {
            foreach (IImportNode importNode in ImportNodes)
            {
                importNode.ViewCheckedInternal = viewChecked;
            }
        }

        public ImportRoot GetImportRootNode()
        {
            return this;
        }

        /// <summary>
        /// Collects the model objects reported by one import call and the count of replaced
        /// elements.
        /// </summary>
        public class ChangedElementsContainer : IChangedElementsContainer
        {
            public List<IARObject> AddedElements { get; private set; }
            public List<IARObject> UpdatedElements { get; private set; }
            public uint ReplacedElementCount { get; private set; }
            /// <summary>
            /// Evaluated lazily over the lists held at enumeration time, added elements first.
            /// </summary>
            public IEnumerable<IARObject> AllElements
            {
                get
                {
                    return this.AddedElements.Concat(this.UpdatedElements);
                }
            }

            public ChangedElementsContainer()
            {
                this.AddedElements = new List<IARObject>();
                this.UpdatedElements = new List<IARObject>();
            }

            public void SetReplacedElementCount(uint replacedElementCount)
            {
                this.ReplacedElementCount = replacedElementCount;
            }

            /// <summary>
            /// Assigns new filtered lists, so a list obtained from AddedElements or UpdatedElements
            /// before this call still holds the deleted elements.
            /// </summary>
            public void ClearDeletedElements()
            {
                this.AddedElements = this.AddedElements.Where(element => !element.IsDeleted).ToList();
                this.UpdatedElements = this.UpdatedElements.Where(element => !element.IsDeleted).ToList();
            }
        }
    }
}
