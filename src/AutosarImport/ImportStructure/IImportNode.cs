using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
  /// <summary>
  /// Chosen per root element when the import is applied.
  /// </summary>
  public enum ImportAction
  {
    /// <summary>
    /// The element is new to the model and is created from the file.
    /// </summary>
    Add,
    /// <summary>
    /// The existing element is kept and changed from the file's content.
    /// </summary>
    Update,
    /// <summary>
    /// The existing element is discarded and rebuilt from the file's content.
    /// </summary>
    Replace
  }

  /// <summary>
  /// Interface definition for Import structure nodes.
  /// </summary>
  public interface IImportNode : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// The node's parent.
    /// </summary>
    IImportNode Parent { get; }

    /// <summary>
    /// Gets the root node of the Autosar XML file.
    /// </summary>
    IAutosar AutosarRoot { get; }

    /// <summary>
    /// Gets the Autosar path of the node.
    /// </summary>
    string AutosarPath { get; }

    /// <summary>
    /// Gets the split key of the node.
    /// </summary>
    string SplitKey { get; }

    /// <summary>
    /// Gets the split key path of the node.
    /// </summary>
    string SplitKeyPath { get; }

    /// <summary>
    /// Index of node in parent. Used for sorting.
    /// </summary>
    uint Index { get; }

    /// <summary>
    /// AutosarRoot element name of corresponding element.
    /// </summary>
    string ElementType { get; }

    /// <summary>
    /// Name in Autosar file.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Xml element that belongs to the node.
    /// </summary>
    XElement RawElement { get; }

    /// <summary>
    /// Defines the import action in case this element is a root node.
    /// </summary>
    ImportAction Action { get; }

    /// <summary>
    /// Icon of the node.
    /// </summary>
    ImageSource ViewIcon { get; }

    /// <summary>
    /// Action icon that shows the action (add, update, replace).
    /// </summary>
    ImageSource ViewActionIcon { get; }

    /// <summary>
    /// Action icon tooltip that shows the action in words (add, update, replace).
    /// </summary>
    string ViewActionTooltip { get; }

    /// <summary>
    /// The node's name (i.e., {ElementName} {Name}).
    /// </summary>
    string ViewName { get; }

    /// <summary>
    /// Gets or sets the checkstate of the node.
    /// </summary>
    bool ViewChecked { get; set; }

    /// <summary>
    /// Gets or sets the checkstate of the node (browsable).
    /// </summary>
    bool ViewCheckedInternal { get; set; }

    /// <summary>
    /// Gets a value indicating whether the node can be checked or not.
    /// </summary>
    bool ViewCanBeChecked { get; }

    /// <summary>
    /// Gets a collection of the node's children.
    /// </summary>
    IEnumerable<IImportNode> ViewChildren { get; }

    /// <summary>
    /// Gets or sets a value indicating whether the node is expanded or not.
    /// </summary>
    bool ViewIsExpanded { get; set; }

    /// <summary>
    /// Gets the expand all command.
    /// </summary>
    ICommand ExpandAllCommand { get; }

    /// <summary>
    /// Gets the collapse all command.
    /// </summary>
    ICommand CollapseAllCommand { get; }

    /// <summary>
    /// Gets the root node for this node. Will return this node if it's a root node.
    /// </summary>
    ImportRoot GetImportRootNode();
  }
}
