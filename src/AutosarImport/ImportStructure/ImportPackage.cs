/*
 * Builds one node of the import preview tree from an AR-PACKAGE XML element, recursing into its
 * ELEMENTS children as ImportElement nodes and its AR-PACKAGES children as nested ImportPackage
 * nodes. A shared counter passed by reference numbers nodes in creation order, so each package
 * takes its index before any of its contents. Path and split-key strings are built by walking up
 * the Parent chain to the ImportRoot. The view properties drive the tree's check boxes: checking a
 * package also checks all its ancestors and its whole subtree, then raises the root's
 * SelectionChanged.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.Xcc;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Collections;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.Core.Enumerations;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using Autosar = torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.Core;
using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
    public class ImportPackage : AbstractImportNode, IImportNode
    {
        public IAutosar AutosarRoot
        {
            get
            {
                return this.Parent.AutosarRoot;
            }
        }

        /// <summary>
        /// Concatenates the parent's path, so a top-level package "Pkg" under the root ("/") yields
        /// "/Pkg" and its sub-package "Sub" yields "/Pkg/Sub"; no separator is added under the root
        /// because the root path already ends in "/".
        /// </summary>
        public string AutosarPath
        {
            get
            {
                if (this.Parent is ImportRoot)
                {
                    return this.Parent.AutosarPath + this.Name;
                }
                else
                {
                    return this.Parent.AutosarPath + "/" + this.Name;
                }

            }
        }
        public string SplitKey { get; private set; }
        /// <summary>
        /// Same scheme as AutosarPath but with split keys, e.g. "/Pkg,A/Sub" when the top package
        /// carries the short label "A"; duplicate detection in ImportStructureHelper compares these
        /// strings.
        /// </summary>
        public string SplitKeyPath
        {
            get
            {
                if (this.Parent is ImportRoot)
                {
                    return this.Parent.SplitKeyPath + this.SplitKey;
                }
                else
                {
                    return this.Parent.SplitKeyPath + "/" + this.SplitKey;
                }

            }
        }

        public string ElementType
        {
            get { return "AR-PACKAGE"; }
        }
        public IImportNode Parent { get; private set; }
        public uint Index { get; private set; }
        public string Name { get; private set; }
        public ImportAction Action
        {
            get { return AbstractImportNode.GetImportAction(this); }
        }

        /// <summary>
        /// True when a direct element has an allowed type or any nested package contains one at any
        /// depth; an empty package yields false.
        /// </summary>
        public bool ContainsAllowedElementType
        {
            get
            {
                if (this.ContainedElements.Any(e => e.IsAllowedElementType))
                {
                    return true;
                }

                return this.ContainedPackages.Any(p => p.ContainsAllowedElementType);
            }
        }
        public List<ImportPackage> ContainedPackages { get; private set; }
        public List<ImportElement> ContainedElements { get; private set; }

        /// <summary>
        /// The index is taken before reading the XML, so the package's number is lower than those
        /// of the elements and sub-packages created while reading it.
        /// </summary>
        public ImportPackage(XElement packageElement, IImportNode parent, ref uint nextIndex)
        {
            this.ExpandAllCommand = new ExpandOrCollapseAllCommand(this, expand: true);
            this.CollapseAllCommand = new ExpandOrCollapseAllCommand(this, expand: false);
            this.ContainedPackages = new List<ImportPackage>();
            this.ContainedElements = new List<ImportElement>();
            this.Parent = parent;
            this.Index = nextIndex++;
            ReadFromXElement(packageElement, ref nextIndex);
        }

        private void ReadFromXElement(XElement packageElement, ref uint nextIndex)
        {
            this.RawElement = packageElement;

            // Read the Name of the Package
            XElement shortNameElement = packageElement.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-NAME");
            // Packages without a SHORT-NAME still get a placeholder name, so path and split-key
            // strings can always be built.
            if (shortNameElement != null)
            {
                Name = shortNameElement.Value;
            }
            else
            {
                Name = "SHORT_NAME_UNAVAILABLE";
            }

            // Must run after Name is set, because the split key starts from the short name.
            SplitKey = ImportStructure.ImportStructureHelper.GetSplitKey(Name, packageElement);

            // Read all Elements
            XElement elementsElement = packageElement.Elements().FirstOrDefault(e => e.Name.LocalName == "ELEMENTS");
            if (elementsElement != null)
            {
                // Every child of ELEMENTS becomes an ImportElement whatever its tag; each receives
                // the shared counter so numbering continues through the elements before the
                // sub-packages.
                foreach (XElement elementElement in elementsElement.Elements())
                {
                    ImportElement childElement = new ImportElement(elementElement, this, ref nextIndex);
                    this.ContainedElements.Add(childElement);
                }
            }

            // Read all Subpackages
            XElement subpackagesElement = packageElement.Elements().FirstOrDefault(e => e.Name.LocalName == "AR-PACKAGES");
            if (subpackagesElement != null)
            {
                // Only AR-PACKAGE children are turned into nodes; other children of AR-PACKAGES
                // are ignored.
                foreach (XElement subpackageElement in subpackagesElement.Elements().Where(e => e.Name.LocalName == "AR-PACKAGE"))
                {
                    ImportPackage childPackageElement = new ImportPackage(subpackageElement, this, ref nextIndex);
                    this.ContainedPackages.Add(childPackageElement);
                }
            }
        }

        public override string ToString()
        {
            return ElementType + ": " + AutosarPath;
        }


        public ImageSource ViewIcon
        {
            get { return DomainImages.ARPackage.Source; }
        }

        /// <summary>
        /// The replace icon appears only while the package is checked, whereas the tooltip below
        /// depends on the action alone.
        /// </summary>
        public ImageSource ViewActionIcon
        {
            get
            {
                if (!ViewCheckedInternal)
                {
                    return null;
                }

                if (Action == ImportAction.Replace)
                {
                    return AutosarSerializerImages.ReplaceType.Source;
                }
                return null;
            }
        }

        public string ViewActionTooltip
        {
            get
            {
                if (Action == ImportAction.Replace)
                {
                    return Properties.Resources.ToolTipImportActionReplace;
                }
                return null;
            }
        }

        public string ViewName
        {
            // The tree shows the split key, so a short label is visible next to the name, e.g.
            // "Pkg,A".
            get { return SplitKey; }
        }

        public bool ViewChecked
        {
            get { return ViewCheckedInternal; }
            set
            {
                WaitCursorMonitor waitCursorMonitor = new WaitCursorMonitor(WaitMode.AppIdle);
                // The transaction description is chosen from the state before the change, so
                // checking an unchecked node is recorded as a checking transaction.
                using var transaction = UserTransactionManager.CreateTransaction("CheckOrUncheck(AutosarSerializer)", this.ViewCheckedInternal ? Properties.Resources.UncheckingTransaction : Properties.Resources.CheckingTransaction);
                ViewCheckedInternal = value;
                // Only checking propagates upward; unchecking leaves the parents checked even if
                // no other child stays checked.
                if (value)  // check all parents
                {
                    // The walk stops when Parent is null, which the ImportRoot returns, so the
                    // root is also checked.
                    IImportNode viewNode = Parent; // traverse up the tree
                    while (viewNode != null)
                    {
                        viewNode.ViewCheckedInternal = true;
                        viewNode = viewNode.Parent;
                    }
                }

                // Children are set through ViewCheckedInternal rather than ViewChecked, so no
                // nested transactions or events are raised for them.
                this.SetCheckedOfAllChildren(value);
                GetImportRootNode().OnSelectionChanged(this);
            }
        }

        public bool ViewCanBeChecked
        {
            // Without an element type restriction every package is checkable; with one, only
            // packages whose subtree contains an allowed element type.
            get { return !GetImportRootNode().ElementTypeRestriction || ContainsAllowedElementType; }
        }

        public IEnumerable<IImportNode> ViewChildren
        {
            // Elements are listed before sub-packages, the same order in which their indexes were
            // assigned.
            get { return ContainedElements.Concat<IImportNode>(ContainedPackages); }
        }

        /// <summary>
        /// Recurses through the whole subtree, setting each package and element directly.
        /// </summary>
        public void SetCheckedOfAllChildren(bool viewChecked)
        {
            foreach (ImportElement element in ContainedElements)
            {
                element.ViewCheckedInternal = viewChecked;
            }

            foreach (ImportPackage package in ContainedPackages)
            {
                package.ViewCheckedInternal = viewChecked;
                package.SetCheckedOfAllChildren(viewChecked);
            }
        }

        /// <summary>
        /// Walks up from the parent until an ImportRoot is reached; this relies on every chain of
        /// parents ending in an ImportRoot.
        /// </summary>
        public ImportRoot GetImportRootNode()
        {
            IImportNode node = this.Parent;

            while (!(node is ImportRoot))
            {
                node = node.Parent;
            }

            return ((ImportRoot)node);
        }
    }
}
