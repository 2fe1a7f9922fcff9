using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// The detailed difference check result for one AUTOSAR project file: one state for its arxml
    /// file, one for its catalog and one per diagram file.
    /// </summary>
    public interface ICheckForDifferencesResult
    {
        /// <summary>
        /// Gets the AUTOSAR project file that was checked.
        /// </summary>
        IAutosarProjectFile AutosarProjectFile { get; }

        /// <summary>
        /// Gets the state of the arxml file.
        /// </summary>
        CheckForDifferencesFileState ArxmlResult { get; }

        /// <summary>
        /// Gets the name of the arxml file.
        /// </summary>
        string ArxmlFileName { get; }

        /// <summary>
        /// Gets the state of the catalog file.
        /// </summary>
        CheckForDifferencesFileState CatalogResult { get; }

        /// <summary>
        /// Gets the name of the catalog file.
        /// </summary>
        string CatalogFileName { get; }

        /// <summary>
        /// Gets the states of the diagram files; <c>DiagramResults[i]</c> belongs to
        /// <c>DiagramFileNames[i]</c>. Empty, never null.
        /// </summary>
        CheckForDifferencesFileState[] DiagramResults { get; }

        /// <summary>
        /// Gets the names of the diagram files. Empty, never null.
        /// </summary>
        string[] DiagramFileNames { get; }
    }
}
