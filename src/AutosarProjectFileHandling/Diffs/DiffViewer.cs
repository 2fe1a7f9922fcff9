/*
 * Opens the configured external viewer tools on the files of an AUTOSAR project diff, either on
 * freshly written temporary files, on files from an earlier diff result, or on an explicit pair of
 * converted files. Each entry point stores the project file and its DiffConfig in fields first,
 * because OpenDiffViewerForFile later uses that config to fill in each tool's argument template.
 * Viewer tools are looked up per artifact type from preferences read once at construction.
 * Artifact types without a configured viewer are gathered across all files and reported in a
 * single NoDiffViewerException at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs
{
    /// <summary>
    /// Shows the differences of an AUTOSAR project file in the configured difference viewer tools
    /// </summary>
    internal class DiffViewer : DiffBase
    {
        #region private fields

        /// <summary>
        /// Read once when the viewer is created, so a preference change takes effect only for a new
        /// DiffViewer instance.
        /// </summary>
        private readonly DiffToolPreferences settings = DiffToolPreferences.ReadFromSettings();
        private IAutosarProjectFile autosarProjectFile;
        private DiffConfig diffConfig;

        #endregion

        public void ViewDiff(IAutosarProjectFile diffAutosarProjectFile)
        {
            autosarProjectFile = diffAutosarProjectFile;
            // Must be set before OpenDiffViewer runs, since argument replacement for every file
            // goes through this field.
            diffConfig = new DiffConfig(autosarProjectFile);

            // Temp files are written first, inside a transaction, and then every written file is
            // handed to its viewer.
            OpenDiffViewer(WriteTempFiles());
        }

        public void ViewExistingDiff(DiffResult diffResult)
        {
            autosarProjectFile = diffResult.DiffConfig.AutosarProjectFile;
            diffConfig = diffResult.DiffConfig;

            // Only files judged different or with minor differences are opened; files found
            // identical are not shown again.
            OpenDiffViewer(diffResult.Different.Concat(diffResult.MinorDifferences));
        }

        public void ViewConversionDiff(string originalPath, string leftFilePath, string rightFilePath, string leftTitle, string rightTitle)
        {
            // Only the ARXML viewer is used here, and its absence is an immediate error rather
            // than a collected warning.
            var toolConfig = GetToolConfig(ArtifactType.Arxml);
            if (toolConfig == null)
            {
                throw new DiffException(AutosarSerializerMessages.NoDiffViewerConfiguredErrorMessage(new[] { ArtifactType.Arxml }));
            }

            // Uses the static overload with the explicit original, left and right paths and titles
            // instead of the stored diffConfig, which this path never sets.
            var args = DiffConfig.ReplaceArguments(toolConfig.CommandLineArguments, originalPath, leftFilePath, rightFilePath, leftTitle, rightTitle);

            OpenDiffViewerWithArgs(toolConfig, args);
        }

        private void OpenDiffViewer(IEnumerable<DiffFile> createdFiles)
        {
            var unconfiguredArtifactTypes = new HashSet<ArtifactType>();
            // Viewers for configured types are still launched even when other files lack a viewer;
            // the exception is raised only after the loop.
            foreach (var createdFile in createdFiles)
            {
                OpenDiffViewerForFile(createdFile, unconfiguredArtifactTypes);
            }

            if (unconfiguredArtifactTypes.Any())
            {
                var message = AutosarSerializerMessages.NoDiffViewerConfiguredErrorMessage(unconfiguredArtifactTypes);
                var showError = true;
                // A missing ARXML viewer stays a modal error; if only catalog or diagram viewers
                // are missing, e.g. {Diagram}, the message is downgraded to a non-modal warning.
                if (!unconfiguredArtifactTypes.Contains(ArtifactType.Arxml))
                {
                    message.Severity = Severity.Warning;
                    showError = false;
                }

                throw new NoDiffViewerException(message, unconfiguredArtifactTypes)
                { ShowModal = showError };
            }
        }

        private void OpenDiffViewerForFile(DiffFile file, ISet<ArtifactType> unconfiguredArtifactTypes)
        {
            var viewerConfig = GetToolConfig(file.ArtifactType);
            if (viewerConfig == null)
            {
                // The set removes duplicates, so three diagram files without a viewer yield one
                // Diagram entry in the message.
                unconfiguredArtifactTypes.Add(file.ArtifactType);
                return;
            }

            var args = diffConfig.ReplaceArguments(viewerConfig.CommandLineArguments, file.FileName);

            OpenDiffViewerWithArgs(viewerConfig, args);
        }

        private void OpenDiffViewerWithArgs(IDifferenceViewerConfig viewerConfig, string args)
        {
            try
            {
                // Shell execute lets the OS resolve the path; the viewer runs on its own and is
                // not waited for.
                var startInfo = new ProcessStartInfo(viewerConfig.Path, args) { UseShellExecute = true };
                // Only the local Process handle is disposed, which does not stop the started
                // viewer.
                using var _ = Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                // Null path or arguments are replaced by empty strings so the message can still be
                // built.
                throw new DiffException(AutosarSerializerMessages.DiffViewerStartErrorMessage(ex.Message, viewerConfig.Path ?? string.Empty, args ?? string.Empty), ex);
            }
        }

        private IDifferenceViewerConfig GetToolConfig(ArtifactType artifactType)
        {
            switch (artifactType)
            {
                case ArtifactType.Arxml:
                    return settings.ArxmlViewerTool?.ViewerTool;

                case ArtifactType.Ctlg:
                    return settings.CatalogViewerTool?.ViewerTool;

                case ArtifactType.Diagram:
                    return settings.DiagramViewerTool?.ViewerTool;

                // Any artifact type other than ARXML, catalog or diagram fails here instead of
                // being collected as unconfigured.
                default:
                    throw new ArgumentOutOfRangeException(nameof(artifactType), artifactType, null);
            }
        }

        private DiffFile[] WriteTempFiles()
        {
            // commitOnDispose commits the visible transaction when the method returns, after the
            // temp files are written.
            using var _ = UserTransactionManager.CreateTransaction("WriteTempFiles(DiffViewer)", Resources.PreparingDiffTransaction, UserTransactionType.Visible, commitOnDispose: true);

            return WriteTempFiles(diffConfig);
        }
    }
}
