using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate
{
  /// <summary>
  ///   Marks a Locateable as locatable in a specific AutosarProjectFile.
  /// </summary>
  internal interface ILocateableInAutosarProjectFile
  {
    /// <summary>
    /// Finds the element in the given project file and selects it there.
    /// </summary>
    void LocateAndSelectInAutosarProjectFile(IAutosarProjectFile autosarProjectFile);
  }
}
