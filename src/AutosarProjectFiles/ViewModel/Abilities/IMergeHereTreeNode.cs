using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  /// <summary>
  ///   Represents a node in the AutosarProjectFile viewmodel representing a server side Autosar
  ///   element.
  /// </summary>
  internal interface IMergeHereTreeNode : IUseViewModelContextMenu
  {
    /// <summary>
    /// Check this first; the result tells whether MergeHere may run and why not.
    /// </summary>
    ElementCheckResult CanMergeHere();

    /// <summary>
    /// Only call after CanMergeHere has allowed it.
    /// </summary>
    void MergeHere();
  }
}
