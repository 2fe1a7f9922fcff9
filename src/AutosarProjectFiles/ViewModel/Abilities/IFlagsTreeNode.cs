using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  /// <summary>
  /// A node that shows and changes the split carrier flags of its element.
  /// </summary>
  internal interface IFlagsTreeNode : IUseViewModelContextMenu
  {
    /// <summary>
    /// Whether this project file is the active carrier of the element.
    /// </summary>
    bool IsActiveSplitCarrier { get; set; }
    /// <summary>
    /// Whether this project file is the main carrier of the element.
    /// </summary>
    bool IsMainSplitCarrier { get; set; }

    /// <summary>
    ///   Gets the other AutosarProjectFile which overrules this Splittable as ActiveSplitCarrier.
    /// </summary>
    IAutosarProjectFile DifferentActiveSplitCarrier { get; }

    /// <summary>
    ///   Gets the other AutosarProjectFile which overrules this Splittable as MainSplitCarrier.
    /// </summary>
    IAutosarProjectFile DifferentMainSplitCarrier { get; }
  }
}
