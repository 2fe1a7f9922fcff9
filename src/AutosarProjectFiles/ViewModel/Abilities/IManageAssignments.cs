/*
 * Context-menu ability for a node that offers a parameterless ManageAssignments action.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  internal interface IManageAssignments : IUseViewModelContextMenu
  {
    void ManageAssignments();
  }
}
