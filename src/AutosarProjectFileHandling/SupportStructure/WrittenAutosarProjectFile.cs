using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#nullable enable

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
    /// <summary>
    /// Support class to deal with AUTOSAR project files being written (defines both input and output).
    /// </summary>
    internal class WrittenAutosarProjectFile : ProcessedAutosarProjectFile
    {
        /// <summary>
        /// Gets the target AUTOSAR schema version to be written.
        /// </summary>
        public ArSchemas TargetSchemaVersion => Entity.SchemaVersion.Value;

        /// <summary>
        /// Gets the temporary directory used for processing the AUTOSAR project file temporarily.
        /// </summary>
        public string TempDirectory { get; private set; }

        /// <summary>
        /// Gets the temporary file used for processing the AUTOSAR project file temporarily.
        /// </summary>
        public string TempFilePath { get; private set; }

        /// <summary>
        /// Information about any conversion that took place during writing AUTOSAR project files.
        /// </summary>
        private SchemaConverterOutput? converterOutput;

        /// <summary>
        /// Once the file has been written, the original file before conversion or copying to the TempDirectory.
        /// </summary>
        private string? preConversionFile;

        /// <summary>
        /// Once the file has been written, the file at the final target path that was written.
        /// </summary>
        private string? postConversionFile;

        /// <summary>
        /// Determines whether any diagram file paths are duplicated, either in the same AUTOSAR project file or between
        /// two AUTOSAR project files.
        /// </summary>
        private bool duplicateDiagramFilePaths;

        /// <summary>
        /// Initializes a new instance of the <see cref="WrittenAutosarProjectFile"/> class & populates the contained 
        /// <see cref="IAutosarProjectFile"/>.
        /// </summary>
        /// <param name="entity">The node in the component model corresponding to the written AUTOSAR project file.</param>
        /// <param name="errorContext">The error context to use and add to messages to make them traceable.</param>
        public WrittenAutosarProjectFile(IAutosarProjectFile entity, AutosarSerializerPart.ErrorContext errorContext) : base(entity, errorContext)
        {
        }

        /// <summary>
        /// Checks the target AUTOSAR schema version of this file against the list of supported schema versions
        /// and outputs an error message if unsupported. This check is required to apply before performing further
        /// AUTOSAR serialization as latter assume supported versions only.
        /// </summary>
        /// <returns>False if unsupported version, else true.</returns>
        public bool IsTargetSchemaVersionValid()
        {
            // Must run before any further serialization, which assumes a supported version.
            if (!AutosarCapability.GetSupportedAutosarProjectFileSchemas().Contains(TargetSchemaVersion))
            {
                ErrorContext.SubmitErrorMessage(AutosarSerializerMessages.UnsupportedAutosarProjectFileSchemaVersionForWritingMessage(
                AutosarSchemaProvider.SchemaVersionToString(TargetSchemaVersion), Entity)).Display(true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a temporary directory for this particular AUTOSAR project file.
        /// </summary>
        /// <returns>The temporary directory created.</returns>
        public string CreateTempDirectory()
        {
            // Sets both TempDirectory and TempFilePath; Finish relies on TempDirectory, so this
            // must be called first. Requires a resolved path.
            TempDirectory = ReadWriteDirectories.CreateNew();
            TempFilePath = Path.Combine(TempDirectory, Path.GetFileName(ResolvedFilePath));
            return TempDirectory;
        }

        /// <summary>
        /// Stores information about any conversion that may have taken place during export to allow custom
        /// messages when submitting the output message as well as the <see cref="ShowDiff()"/> function to work.
        /// </summary>
        /// <param name="newConverterOutput">The new converter output after conversion has been performed.</param>
        public void SetConverterOutput(SchemaConverterOutput newConverterOutput)
        {
            converterOutput = newConverterOutput;
        }

        /// <summary>
        /// Determines whether there were any issues with the AUTOSAR project file during writing.
        /// </summary>
        /// <remarks>Results are stored in the <see cref="ProcessedAutosarProjectFile.Issues"/> property.</remarks>
        public override void CheckForIssues()
        {
            Issues = new List<Issue>();

            // It is common for files to already exist; we need to inspect them such that 
            // the user can see when the schema version has changed.
            if (File.Exists(ResolvedFilePath))
            {
                try
                {
                    // Read access with read sharing lets the check run while other readers hold
                    // the file.
                    using (FileStream schemaCheckFileStream = new FileStream(ResolvedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) // using stream to avoid exceptions
                    {
                        ArSchemas readAutosarVersion = AutosarSchemaProvider.RecognizeSchema(schemaCheckFileStream, false, true);
                        if ((readAutosarVersion != ArSchemas.ArSchemaNone) && (readAutosarVersion != TargetSchemaVersion))
                        {
                            Issues.Add(new Issue(IssueSeverity.Info, string.Format(Resources.MessageWriteAutosarProjectFileDifferentSchemaVersion, AutosarSchemaProvider.SchemaVersionToString(readAutosarVersion))));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed check is only logged and adds no issue, so writing can go on.
                    AutosarSerializerMessages.OnlyLogMessage($"Failed to check existing schema version of the following file: {ResolvedFilePath}. {ex}").Submit();
                }
            }

            // Conversion, e.g. due to the use of a previous schema format
            if (converterOutput != null)
            {
                if (converterOutput.PerformedNonBreakingChanges)
                {
                    Issues.Add(new Issue(IssueSeverity.Info, Resources.MessageWriteAutosarProjectFileNonBreakingChanges));
                    CanShowDiff = true;
                }
                if (converterOutput.PerformedBreakingChanges)
                {
                    Issues.Add(new Issue(IssueSeverity.Warning, Resources.MessageWriteAutosarProjectFileBreakingChanges));
                    CanShowDiff = true;
                }
            }

            // Duplicate diagram file paths, in the same and other AUTOSAR project files
            var diagramPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Keeps each duplicate path to a single warning, e.g. three copies of one path give
            // one issue, not two.
            var flaggedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (FileInfo diagramFileInfo in GetDiagramFileInfos(Entity))
            {
                // Add returns false for a path already seen; that is the second or later
                // occurrence.
                if (!diagramPaths.Add(diagramFileInfo.FullName) && flaggedPaths.Add(diagramFileInfo.FullName))
                {
                    Issues.Add(new Issue(IssueSeverity.Warning,
                        string.Format(Resources.MessageWriteAutosarProjectFileDuplicateDiagramFilePathInSameFile, diagramFileInfo.Name)));
                    duplicateDiagramFilePaths = true;
                }
            }
            // When this file has no diagrams, there is nothing to compare, so other project files
            // are not scanned.
            if (diagramPaths.Count > 0)
            {
                // Reset so that a path already flagged within this file can be flagged again for
                // another file.
                flaggedPaths.Clear();
                foreach (IAutosarProjectFile otherAutosarProjectFile in
                    Entity.GetProject().GetAllNonDefaultAutosarProjectFiles().Where(mf => mf != Entity))
                {
                    foreach (FileInfo diagramFileInfo in GetDiagramFileInfos(otherAutosarProjectFile))
                    {
                        // Each shared path is flagged once across all other files, naming the
                        // first other file found.
                        if (diagramPaths.Contains(diagramFileInfo.FullName) && flaggedPaths.Add(diagramFileInfo.FullName))
                        {
                            Issues.Add(new Issue(IssueSeverity.Warning,
                                string.Format(Resources.MessageWriteAutosarProjectFileDuplicateDiagramFilePathInOtherFile, otherAutosarProjectFile.GetShortDisplayName(), diagramFileInfo.Name)));
                            duplicateDiagramFilePaths = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Yields nothing when the path of the given file cannot be resolved, so unresolvable files
        /// never cause duplicate warnings.
        /// </summary>
        private static IEnumerable<FileInfo> GetDiagramFileInfos(IAutosarProjectFile autosarProjectFile)
        {
            string diagramsFolder;
            Exception ex;
            if (!FileTools.TryBuildFilePathAndCheck(autosarProjectFile.Uri.Value, autosarProjectFile.GetProject(), out diagramsFolder, out ex))
            {
                // Directly yield break since this occurs multiple times.
                yield break;
            }
            if (!Path.IsPathRooted(diagramsFolder))
            {
                // Same normalization as ResolvePath, so paths compare consistently across project
                // files.
                diagramsFolder = FileHelper.GetFullPathAndValidate(diagramsFolder); //fail if illegal complete path (allows relative path instead of rooted though)
            }
            DiagramExporter diagramExporter = new DiagramExporter(diagramsFolder);
            foreach (var compoSwc in autosarProjectFile.GetMainSplitCompositionSwcs())
            {
                foreach (var fileInfo in diagramExporter.GetDiagramFileInfos(compoSwc))
                {
                    yield return fileInfo;
                }
            }
        }

        /// <summary>
        /// Prepares copies by creating a copy that we can use to show the diff later in memory.
        /// </summary>
        /// <param name="targetFilePath">The target output file path.</param>
        public void PrepareCopyForDiff(string targetFilePath)
        {
            // The copy is taken before the target is overwritten and lives in its own temp
            // directory, so the diff can show the earlier content.
            string tempDir = ReadWriteDirectories.CreateNew();
            postConversionFile = targetFilePath;
            preConversionFile = Path.Combine(tempDir, Path.GetFileName(targetFilePath));
            // Requires targetFilePath to exist; overwrite is allowed in case the name is already
            // present in the temp directory.
            File.Copy(targetFilePath, preConversionFile, true);
        }

        /// <summary>
        /// Shows a diff between the input AUTOSAR project file created by SystemDesk and the output of the conversion.
        /// </summary>
        /// <exception cref="Tools.MiscTools.MessageBasedException">Thrown on expected problems during diff view construction.</exception>
        public override void ShowDiff()
        {
            string dSR_Message = string.Format(Resources.DiffTitle_SystemDeskRepresentation, UnresolvedFilePath);
            string afterConversionMessage = string.Format(Resources.DiffTitleSuffix_AfterConversionTo, AutosarSchemaProvider.SchemaVersionToString(TargetSchemaVersion));
            string writtenMessage = Resources.DiffTitleSuffix_Written;
            // Both files are set only by PrepareCopyForDiff; calling this earlier passes null
            // paths.
            ShowDiff(preConversionFile!, postConversionFile!,
                dSR_Message, dSR_Message + afterConversionMessage + writtenMessage);
        }

        /// <summary>
        /// For written files the UI shows the schema version being written, not the one found on
        /// disk.
        /// </summary>
        public override ArSchemas GetDisplayedArSchemaVersion()
        {
            return TargetSchemaVersion;
        }

        /// <summary>
        /// Finishes writing the file.
        /// </summary>
        public void Finish()
        {
            // Every file in the temp directory is copied, including split files and diagrams, not
            // only the main file.
            List<string> filesWritten = new List<string>();

            // Collect a list of all files ever written
            foreach (FileInfo fileInfo in new DirectoryInfo(TempDirectory).EnumerateFiles())
            {
                filesWritten.Add(fileInfo.Name);
            }

            // The first one which is not split is our main AUTOSAR project file except if split mode is off in which
            // case there is no split done at all.
            string mainFilePath = Path.GetFileName(ResolvedFilePath);
            // The main file is excluded from the list of extra files in the message; every message
            // below is grouped under this message as context.
            using (MiscTools.UseAsContext(AutosarSerializerMessages.WritingAutosarProjectFileMessage(Entity, ResolvedFilePath, filesWritten.Except(new string[] { mainFilePath }).ToArray(), TargetSchemaVersion).Submit()))
            {
                foreach (string writtenFile in filesWritten)
                {
                    // Existing files in the target directory are overwritten.
                    File.Copy(Path.Combine(TempDirectory, writtenFile), Path.Combine(ResolvedDirectory, writtenFile), true);
                }
                if (converterOutput != null)
                {
                    if (converterOutput.PerformedNonBreakingChanges)
                        AutosarSerializerMessages.ConvertedDataToEquivalentRepresentationMessage().Submit();

                    foreach (RawMessage m in converterOutput.BreakingChangeMessages)
                        m.Submit();
                }
                if (duplicateDiagramFilePaths)
                {
                    AutosarSerializerMessages.AutosarProjectFileDuplicateDiagramFilePathWarningMessage().Submit();
                }
            }

        }
    }
}
