using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Linq;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
    /// <summary>
    /// Leaf node of the import tree for one XML element; its paths are built from the ancestor
    /// chain on every read.
    /// </summary>
    public class ImportElement : AbstractImportNode, IImportNode
    {
        #region Properties

        /// <summary>
        /// Parent must be set, as every path and root lookup goes through it.
        /// </summary>
        public IAutosar AutosarRoot => Parent.AutosarRoot;

        /// <summary>
        /// Full AUTOSAR path within the current XML file, e.g. "/AUTOSAR/P_Topfolder/P_Subfolder/Sender"
        /// </summary>
        public string AutosarPath
        {
            get
            {
                return Parent.AutosarPath + "/" + this.Name;
            }
        }

        /// <summary>
        /// Local key for using as indexer for a dictionary
        /// </summary>
        public string SplitKey { get; private set; }

        /// <summary>
        /// Full split key path within the XML file from beginning, e.g. "/this/is/a/nice/path"
        /// </summary>
        public string SplitKeyPath
        {
            get
            {
                return Parent.SplitKeyPath + "/" + this.SplitKey;
            }
        }

        public IImportNode Parent { get; private set; }

        /// <summary>
        /// Position indicator within all import lists.
        /// </summary>
        public uint Index { get; private set; }

        /// <summary>
        /// Name of the element as in the ECU configuration
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Type of the element, e.g. "AUTOSAR".
        /// </summary>
        public string ElementType { get; private set; }

        /// <summary>
        /// Determines the necessary action for wrapping the element into the ECU configuration, when the import should be performed.
        /// </summary>
        public ImportAction Action
        {
            get { return GetImportAction(this); }
        }

        /// <summary>
        /// Indicates if this element type is allowed for the current import specification. Used for
        /// type restricted views. Not restricted nodes always return true.
        /// </summary>
        public bool IsAllowedElementType
        {
            get { return GetImportRootNode().AllowedElementTypes.Contains(ElementType); }
        }

        #endregion

        #region Constructor and Init

        public ImportElement(XElement elementElement, ImportPackage parent, ref uint nextIndex)
        {
            ExpandAllCommand = new ExpandOrCollapseAllCommand(this, true);
            CollapseAllCommand = new ExpandOrCollapseAllCommand(this, false);

            Parent = parent;
            // Each element takes the next value of the shared counter, so indexes increase in tree
            // order and stay unique within one build pass.
            Index = nextIndex++;
            ReadFromXElement(elementElement);
        }

        void ReadFromXElement(XElement elementElement)
        {
            RawElement = elementElement;

            // Start of the element
            var shortName = elementElement.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-NAME");
            // Elements without SHORT-NAME get a fixed placeholder name, so several of them can
            // share one name.
            Name = shortName?.Value ?? "SHORT_NAME_UNAVAILABLE";
            // The split key is derived from the name and the XML element; ViewName and
            // SplitKeyPath use it instead of Name.
            SplitKey = ImportStructureHelper.GetSplitKey(Name, elementElement);

            ElementType = elementElement.Name.LocalName;
        }

        #endregion

        public override string ToString()
        {
            return ElementType + ": " + AutosarPath;
        }

        /// <summary>
        /// View icon from resource dictionary. Some standard icons are used, others are taken
        /// from the application image resource.
        /// </summary>
        public ImageSource ViewIcon
        {
            get
            {
                var camelCaseName = MiscTools.GetCamelCaseName(ElementType);
                var image = DomainImages.GetImage(camelCaseName) ?? DomainImages.GenericArElement;
                return image.Source;
            }
        }

        /// <summary>
        /// View icon for import action, or an null reference, if no action icon should be shown.
        /// </summary>
        public ImageSource ViewActionIcon
        {
            get
            {
                // Unchecked elements show no icon; Add also shows none.
                if (!ViewCheckedInternal)
                {
                    return null;
                }

                switch (Action)
                {
                    case ImportAction.Update:
                        return AutosarSerializerImages.UpdateElement.Source;
                    case ImportAction.Replace:
                        return AutosarSerializerImages.ReplaceType.Source;
                    default:
                        return null;
                }
            }
        }

        public string ViewActionTooltip
        {
            get
            {
                switch (Action)
                {
                    case ImportAction.Update:
                        return Properties.Resources.ToolTipImportActionUpdate;
                    case ImportAction.Replace:
                        return Properties.Resources.ToolTipImportActionReplace;
                    case ImportAction.Add:
                        return Properties.Resources.ToolTipImportActionAdd;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Name for display within a view. For uniqueness reasons, the name is not equal to the element name
        /// </summary>
        public string ViewName { get { return SplitKey; } }

        public bool ViewChecked
        {
            get { return ViewCheckedInternal; }
            set
            {
                // Checking marks every ancestor up to the root, so no checked element sits under
                // an unchecked package; unchecking leaves ancestors as they are.
                ViewCheckedInternal = value;

                // Go up the element tree as far as possible to check all levels
                if (value)
                {
                    IImportNode node = Parent;
                    while (node != null)
                    {
                        node.ViewCheckedInternal = true;
                        node = node.Parent;
                    }
                }

                // The root is notified on both check and uncheck, which triggers the dialog's
                // duplicate path warning update.
                GetImportRootNode().OnSelectionChanged(this);
            }
        }

        public bool ViewCanBeChecked
        {
            // Without a type restriction on the root every element is checkable.
            get { return !GetImportRootNode().ElementTypeRestriction || IsAllowedElementType; }
        }

        public IEnumerable<IImportNode> ViewChildren
        {
            get { yield break; }
        }

        public ImportRoot GetImportRootNode()
        {
            IImportNode node = Parent;
            // Assumes an ImportRoot ancestor exists; a chain without one ends in a null Parent and
            // throws.
            while (!(node is ImportRoot))
            {
                node = node.Parent;
            }

            return (ImportRoot)node;
        }
    }
}
