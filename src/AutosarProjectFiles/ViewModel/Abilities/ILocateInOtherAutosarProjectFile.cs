/*
 * Context-menu ability for a node that can list the other AutosarProjectFiles through
 * GetOtherAutosarProjectFiles and be located in one of them by passing that file to
 * LocateInOtherAutosarProjectFile.
 */
using System.Collections.Generic;

using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  internal interface ILocateInOtherAutosarProjectFile : IUseViewModelContextMenu
  {
    IEnumerable<IAutosarProjectFile> GetOtherAutosarProjectFiles();
    void LocateInOtherAutosarProjectFile(IAutosarProjectFile autosarProjectFile);
  }
}
