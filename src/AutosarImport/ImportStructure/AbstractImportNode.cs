/*
 * Shared base for the nodes of the import selection tree. It raises property-change notifications
 * for bound views, stores the expand and collapse commands and the raw XML element that subclasses
 * assign, and keeps each node's checked and expanded view state. A request to check a node is
 * refused when the node, seen through its IImportNode interface, reports that it cannot be
 * checked. Each change to the checked state also announces a new action icon. The static
 * GetImportAction methods decide whether importing a node adds, updates or replaces an element in
 * the existing AUTOSAR model.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{

    /// <summary>
    /// This class provides basic node management for the use with a WPF-easycheck based data tree
    /// </summary>
    public abstract class AbstractImportNode : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name only when a handler is attached, so on a node
        /// bound to no view the call does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        ICommand expandAllCommand;

        ICommand collapseAllCommand;

        public ICommand ExpandAllCommand
        {
            get
            {
                return expandAllCommand;
            }
            protected set
            {
                expandAllCommand = value;
            }
        }

        public ICommand CollapseAllCommand
        {
            get
            {
                return collapseAllCommand;
            }
            protected set
            {
                collapseAllCommand = value;
            }
        }

        public XElement RawElement { get; protected set; }

        private bool viewCheckedInternal;
        /// <summary>
        /// Raw checked flag without the upward propagation that ImportElement.ViewChecked adds;
        /// checking is ignored when ViewCanBeChecked is false, unchecking always applies, and the
        /// cast means a subclass that does not implement IImportNode throws here.
        /// </summary>
        public bool ViewCheckedInternal
        {
            get { return viewCheckedInternal; }
            set
            {
                if (!((IImportNode)this).ViewCanBeChecked && value)
                {
                    return;
                }

                viewCheckedInternal = value;
                // Notifications use the interface property names, because views bind to
                // ViewChecked and ViewActionIcon rather than to this internal property.
                OnPropertyChanged(nameof(IImportNode.ViewChecked));
                OnPropertyChanged(nameof(IImportNode.ViewActionIcon));
            }
        }

        bool viewIsExpanded;

        public bool ViewIsExpanded
        {
            get { return viewIsExpanded; }
            set
            {
                viewIsExpanded = value;
                OnPropertyChanged(nameof(IImportNode.ViewIsExpanded));
            }
        }

        /// <summary>
        /// A new ECU configuration always yields Add. Otherwise the element at splitKeyPath is
        /// looked up in the existing model: a match whose runtime type fits the XML type name gives
        /// Update, a match of another type gives Replace, and no match gives Add.
        /// </summary>
        internal static ImportAction GetImportAction(string splitKeyPath, string elementType, IAutosar autosarRoot,
            bool isNewEcuConfiguration)
        {
            if (isNewEcuConfiguration)
            {
                return ImportAction.Add;
            }

            object existingElement;
            if (MiscTools.TryGetExistingElementBySplitKeyPath(splitKeyPath, out existingElement, autosarRoot))
            {
                if (XmlTools.XmlTypeStringToType(elementType).IsInstanceOfType(existingElement))
                {
                    return ImportAction.Update;
                }

                return ImportAction.Replace;
            }

            return ImportAction.Add;
        }

        /// <summary>
        /// Overload that takes path, type and root from the node; it walks up to the import root on
        /// every call, and ImportElement.Action calls it on every read, so nothing is cached.
        /// </summary>
        internal static ImportAction GetImportAction(IImportNode node)
        {
            return GetImportAction(node.SplitKeyPath, node.ElementType, node.AutosarRoot,
                node.GetImportRootNode().IsNewEcuConfiguration());
        }
    }
}
