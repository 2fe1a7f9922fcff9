/*
 * Context-menu ability for a node that can be located in the project manager.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  internal interface ILocateInProjectManager : IUseViewModelContextMenu
  {
    void LocateInProjectManager();
  }
}
