using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  /// <summary>
  ///   Represents a node in the AutosarProjectFile viewmodel representing a server side Autosar
  ///   element.
  /// </summary>
  internal interface IMoveToTreeNode : IUseViewModelContextMenu
  {
    /// <summary>
    /// Check this for each target before offering or running the move.
    /// </summary>
    ElementCheckResult CanMoveToAutosarProjectFile(IAutosarProjectFile target);
    /// <summary>
    /// Only call with a target that CanMoveToAutosarProjectFile has allowed.
    /// </summary>
    void MoveToAutosarProjectFile(IAutosarProjectFile target);
    /// <summary>
    /// Used to find and select the element in the target file after the move.
    /// </summary>
    ILocateableInAutosarProjectFile GetLocateable();
  }
}
