/*
 * Compares two groupings of AUTOSAR project file items and works out which ECU configurations and
 * which files must be added or removed to turn the current grouping into the listed one. Each
 * grouping is keyed by ECU configuration name, plus a ListReader.ProjectKey entry for the project
 * root. The constructor only stores both dictionaries. AnalyseChanges must run before the four
 * result properties or HasChanges are read, since the properties stay null until then.
 */
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList
{
    internal class ChangeAnalyser
    {
        private readonly IReadOnlyDictionary<string, List<AutosarProjectFileItem>> currentAutosarProjectFileDict;
        private readonly IReadOnlyDictionary<string, List<AutosarProjectFileItem>> listAutosarProjectFileDict;

        public IReadOnlyList<string> EcuConfigurationsToAdd { get; private set; }
        public IReadOnlyList<string> EcuConfigurationsToRemove { get; private set; }
        public IReadOnlyDictionary<string, List<AutosarProjectFileItem>> AutosarProjectFilesToAdd { get; private set; }
        public IReadOnlyDictionary<string, List<AutosarProjectFileItem>> AutosarProjectFilesToRemove { get; private set; }

        /// <summary>
        /// True when any of the four results is non-empty; read before AnalyseChanges it throws,
        /// because Any receives null.
        /// </summary>
        public bool HasChanges => EcuConfigurationsToAdd.Any() || EcuConfigurationsToRemove.Any() || AutosarProjectFilesToAdd.Any() || AutosarProjectFilesToRemove.Any();


        public ChangeAnalyser(IReadOnlyDictionary<string, List<AutosarProjectFileItem>> currentAutosarProjectFileDict, IReadOnlyDictionary<string, List<AutosarProjectFileItem>> listAutosarProjectFileDict)
        {
            this.currentAutosarProjectFileDict = currentAutosarProjectFileDict;
            this.listAutosarProjectFileDict = listAutosarProjectFileDict;
        }

        public void AnalyseChanges()
        {
            List<string> ecuConfigurationsToAdd = new();
            List<string> ecuConfigurationsToRemove = new();

            Dictionary<string, List<AutosarProjectFileItem>> autosarProjectFilesToAdd = new();
            Dictionary<string, List<AutosarProjectFileItem>> autosarProjectFilesToRemove = new();


            // The project-root key is left out here, so it never appears as an ECU configuration
            // to add or remove; its files are still compared in the loop below.
            List<string> ecuConfigsInCurrentFile = currentAutosarProjectFileDict.Keys.Where(k => k != ListReader.ProjectKey).ToList();
            List<string> ecuConfigsInFileToImport = listAutosarProjectFileDict.Keys.Where(k => k != ListReader.ProjectKey).ToList();

            // Example: current keys {root, A, B} and list keys {root, B, C} give A to remove and C
            // to add.
            foreach (var e in ecuConfigsInCurrentFile)
            {
                if (!ecuConfigsInFileToImport.Contains(e))
                    ecuConfigurationsToRemove.Add(e);
            }

            foreach (var e in ecuConfigsInFileToImport)
            {
                if (!ecuConfigsInCurrentFile.Contains(e))
                    ecuConfigurationsToAdd.Add(e);
            }

            // Every key from either side is visited. GetList turns a missing side into an empty
            // list, so a configuration only in the list has all its files added, and one only in
            // the project has all its files marked for removal.
            var allEcuConfigs = currentAutosarProjectFileDict.Keys.Concat(listAutosarProjectFileDict.Keys).Distinct().ToList();
            foreach (var e in allEcuConfigs)
            {
                var currentAutosarProjectFiles = GetList(currentAutosarProjectFileDict, e);
                var listAutosarProjectFiles = GetList(listAutosarProjectFileDict, e);

                List<AutosarProjectFileItem> autosarProjectFilesOnlyInList = new();
                List<AutosarProjectFileItem> autosarProjectFilesOnlyInProject = new();

                foreach (var currentAutosarProjectFile in currentAutosarProjectFiles)
                {
                    // An item is kept only when no item on the other side matches it; a key with
                    // nothing left on one side gets no entry in that result.
                    if (!listAutosarProjectFiles.Any(lmf => lmf.Matches(currentAutosarProjectFile)))
                        autosarProjectFilesOnlyInProject.Add(currentAutosarProjectFile);
                }

                foreach (var listAutosarProjectFile in listAutosarProjectFiles)
                {
                    if (!currentAutosarProjectFiles.Any(cmf => cmf.Matches(listAutosarProjectFile)))
                        autosarProjectFilesOnlyInList.Add(listAutosarProjectFile);
                }

                if (autosarProjectFilesOnlyInList.Count > 0)
                    autosarProjectFilesToAdd.Add(e, autosarProjectFilesOnlyInList);

                if (autosarProjectFilesOnlyInProject.Count > 0)
                    autosarProjectFilesToRemove.Add(e, autosarProjectFilesOnlyInProject);
            }

            // Files of a configuration removed as a whole are dropped from the file removals, so
            // only the configuration itself is reported and removed.
            foreach (string ecu in ecuConfigurationsToRemove)
            {
                autosarProjectFilesToRemove.Remove(ecu);
            }
            
            this.EcuConfigurationsToAdd = ecuConfigurationsToAdd;
            this.EcuConfigurationsToRemove = ecuConfigurationsToRemove;
            this.AutosarProjectFilesToAdd = autosarProjectFilesToAdd;
            this.AutosarProjectFilesToRemove = autosarProjectFilesToRemove;
        }

        private static List<AutosarProjectFileItem> GetList(IReadOnlyDictionary<string, List<AutosarProjectFileItem>> dict, string key)
        {
            if (!dict.ContainsKey(key))
                return new();

            return dict[key];
        }
    }
}
