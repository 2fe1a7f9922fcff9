/*
 * Turns a DiffResult into per-artifact states for one AUTOSAR project file. The constructor walks
 * the Same, Missing, Different and MinorDifferences groups and files each entry by its artifact
 * type. Arxml and catalog get a single state and file name each. Diagrams are collected in
 * parallel lists, so DiagramResults[i] belongs to DiagramFileNames[i]. Seal then freezes those
 * lists into arrays, and it must run after extraction because it nulls the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// Represents the difference check result for one AUTOSAR project file (arxml, ctlg, diagrams).
    /// </summary>
    internal class CheckForDifferencesResult : ICheckForDifferencesResult
    {
        public IAutosarProjectFile AutosarProjectFile { get; }

        public CheckForDifferencesFileState ArxmlResult { get; set; }
        public string ArxmlFileName { get; set; }

        public CheckForDifferencesFileState CatalogResult { get; set; }
        public string CatalogFileName { get; set; }

        public CheckForDifferencesFileState[] DiagramResults { get; private set; }
        public string[] DiagramFileNames { get; private set; }
        /// <summary>
        /// Temporary buffers that only ExtractResults fills; Seal sets them to null, so they are
        /// null once construction finishes.
        /// </summary>
        private List<CheckForDifferencesFileState> DiagramResultsList { get; set; } =
            new List<CheckForDifferencesFileState>();

        private List<string> DiagramFileNamesList { get; set; } = new List<string>();

        public CheckForDifferencesResult(IAutosarProjectFile autosarProjectFile, DiffResult diffResult)
        {
            AutosarProjectFile = autosarProjectFile;

            ExtractResults(diffResult);
            // Must follow ExtractResults; afterwards the diagram arrays are fixed and the lists
            // are gone.
            Seal();
        }

        private void ExtractResults(DiffResult diffResult)
        {
            // Groups are processed in this order, so an arxml or ctlg entry listed in several
            // groups keeps the last state. For example, one listed in both Same and Different ends
            // as Different.
            ExtractResults(diffResult.Same, CheckForDifferencesFileState.Same);
            ExtractResults(diffResult.Missing, CheckForDifferencesFileState.MissingInFileSystem);
            ExtractResults(diffResult.Different, CheckForDifferencesFileState.Different);
            ExtractResults(diffResult.MinorDifferences, CheckForDifferencesFileState.MinorDifferences);
        }

        private void ExtractResults(IEnumerable<DiffFile> diffFiles, CheckForDifferencesFileState state)
        {
            foreach (var resultFile in diffFiles)
            {
                switch (resultFile.ArtifactType)
                {
                    case ArtifactType.Arxml:
                        // Overwrites any earlier value; with no arxml entry the state stays at the
                        // enum default and the file name stays null.
                        ArxmlResult = state;
                        ArxmlFileName = resultFile.FileName;
                        break;
                    case ArtifactType.Ctlg:
                        CatalogResult = state;
                        CatalogFileName = resultFile.FileName;
                        break;
                    case ArtifactType.Diagram:
                        // State and name are added in the same step so both lists keep matching
                        // indices.
                        DiagramResultsList.Add(state);
                        DiagramFileNamesList.Add(resultFile.FileName);
                        break;
                    default:
                        // Any other artifact type aborts construction of the result.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private void Seal()
        {
            DiagramResults = DiagramResultsList.ToArray();
            // After this, another ExtractResults call would fail on the null list, so extraction
            // happens only once, in the constructor.
            DiagramResultsList = null;
            DiagramFileNames = DiagramFileNamesList.ToArray();
            DiagramFileNamesList = null;
        }
    }
}
