using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.Tools;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using System;
using System.Collections.Generic;
using System.IO;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
    /// <summary>
    /// Support class to deal with AUTOSAR project files being read (defines output).
    /// </summary>
    internal class ReadAutosarProjectFile : ProcessedAutosarProjectFile
    {
        /// <summary>
        /// Gets the file stream opened for the arxml file.
        /// </summary>
        public ImportFileStream FileStream { get; private set; }

        /// <summary>
        /// Information about any conversion that may have taken place during import.
        /// </summary>
        private SchemaConverterOutput? converterOutput;

        /// <summary>
        /// Information about any cleaning that took place during import of machine design descriptions
        /// (after schema conversion).
        /// </summary>
        private SchemaConverterOutput? cleanerOutput;

        /// <summary>
        /// Gets the recognized AUTOSAR schema version of this AUTOSAR project file.
        /// </summary>
        public ArSchemas DetectedAutosarVersion { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadAutosarProjectFile"/> class.
        /// </summary>
        /// <param name="entity">The AUTOSAR project file to associate.</param>
        /// <param name="errorContext">The error context to use.</param>
        public ReadAutosarProjectFile(IAutosarProjectFile entity, AutosarSerializerPart.ErrorContext errorContext)
            : base(entity, errorContext)
        {
            // ArSchemaNone marks "not yet recognized" until RecognizeSchemaAndValidate succeeds.
            DetectedAutosarVersion = ArSchemas.ArSchemaNone;
        }

        /// <summary>
        /// Opens the arxml file of this instance.
        /// </summary>
        /// <returns>The open file stream, which also is stored in the <see cref="FileStream"/> property.</returns>
        /// <remarks>Call <see cref="CloseFileStream"/> after done with working with the file stream.</remarks>
        public ImportFileStream OpenFileStream()
        {
            // Overwrites FileStream without closing an earlier stream, so call CloseFileStream
            // first when reopening. Requires a resolved path.
            FileStream = FileTools.CreateImportFileStream(ResolvedFilePath, UnresolvedFilePath);
            return FileStream;
        }

        /// <summary>
        /// Closes the opened file stream unless it has already been closed.
        /// </summary>
        public void CloseFileStream()
        {
            if (FileStream != null)
            {
                FileTools.CloseFileStreamSafely(FileStream);
                // Clearing the reference makes repeated calls harmless and lets later code tell
                // that no stream is open.
                FileStream = null;
            }
        }

        /// <summary>
        /// Recognizes the AUTOSAR schema version in use and tries to validate the file against it
        /// while adding context to any messages (updates <see cref="DetectedAutosarVersion"/>).
        /// </summary>
        /// <returns><see langword="false"/> on any errors.</returns>
        public bool RecognizeSchemaAndValidate()
        {
            ArSchemas detectedSchema;
            // Uses the currently open FileStream, so OpenFileStream must be called first.
            if (!AutosarProjectFileReader.RecognizeSchemaAndValidate(FileStream, ErrorContext, true, out detectedSchema))
            {
                return false;
            }

            // The detected version is kept only on success; on failure it stays at its previous
            // value.
            DetectedAutosarVersion = detectedSchema;
            return true;
        }

        /// <summary>
        /// Converts the file to the current latest AUTOSAR schema of this AR Serializer version.
        /// Stores the output in the <see cref="FileStream"/> member of type
        /// <see cref="ImportFileStream"/> (AUTOSAR).
        /// </summary>
        /// <returns><see langword="false"/> if any errors occurred.</returns>
        public bool ConvertToTargetAutosarSchema()
        {
            // Each conversion gets its own fresh temp directory, so concurrent or repeated
            // conversions do not overwrite each other's output.
            string tempDirectory = ReadWriteDirectories.CreateNew();
            string destFile = Path.Combine(tempDirectory, Path.GetFileName(ResolvedFilePath));

            // Close file until conversion is performed such that the file can be changed during conversion.
            CloseFileStream();

            // Conversion from older to newer versions
            AutosarSchemaConverter.ConvertFile(ResolvedFilePath, destFile, DetectedAutosarVersion, AutosarCapability.GetDefaultSchemaVersion(), ErrorContext, out converterOutput, true, false);

            // Conversion from newer to supported AS445; returns false on errors
            bool converterSuccess = AutosarSchemaConverter.CleanRemovedElements(destFile, destFile, UnresolvedFilePath, ErrorContext, out cleanerOutput, false, false);

            // Reopen file from converted location.
            FileStream = FileTools.CreateImportFileStream(destFile, UnresolvedFilePath);
            // The stream now reads the converted temp copy, while messages keep pointing at the
            // user's file.
            FileStream.OriginalPath = ResolvedFilePath; // To get correct paths in messages.

            // Only the cleaner's result decides success; the first conversion step reports through
            // the error context and converterOutput instead.
            return converterSuccess;
        }

        /// <summary>
        /// Determines whether there were any issues with the AUTOSAR project file during reading.
        /// </summary>
        /// <remarks>Results are stored in the <see cref="ProcessedAutosarProjectFile.Issues"/> property.</remarks>
        public override void CheckForIssues()
        {
            Issues = new List<Issue>();
            // A project file with no stored version (ArSchemaNone) is not reported as a mismatch.
            if ((DetectedAutosarVersion != Entity.SchemaVersion.Value) && (Entity.SchemaVersion.Value != ArSchemas.ArSchemaNone))
            {
                Issues.Add(new Issue(IssueSeverity.Info, string.Format(Resources.MessageReadAutosarProjectFileDifferentSchemaVersion, AutosarSchemaProvider.SchemaVersionToString(Entity.SchemaVersion.Value),
                    AutosarSchemaProvider.SchemaVersionToString(DetectedAutosarVersion))));
            }
            // Both outputs may be null when no conversion ran; null counts as no changes.
            if ((converterOutput?.PerformedNonBreakingChanges??false) || (cleanerOutput?.PerformedNonBreakingChanges??false))
            {
                Issues.Add(new Issue(IssueSeverity.Info, Resources.MessageWriteAutosarProjectFileNonBreakingChanges));
                CanShowDiff = true;
            }
            if ((converterOutput != null) && converterOutput.PerformedBreakingChanges)
            {
                Issues.Add(new Issue(IssueSeverity.Warning, Resources.MessageReadAutosarProjectFileBreakingChanges));
                CanShowDiff = true;
            }
            if ((cleanerOutput != null) && cleanerOutput.PerformedBreakingChanges)
            {
                Issues.Add(new Issue(IssueSeverity.Warning, Resources.MessageReadAutosarProjectFileBreakingChangesInCleaner));
                CanShowDiff = true;
            }

            // Now check further information about the file
            bool canBeUsedAsEcuConfigurationFile;
            string fileVersion, platform, targetType, sdVersion;
            // Reads from FileStream, so after a conversion this inspects the converted copy, and a
            // stream must still be open here.
            XmlTools.GetEcuConfigurationFileInformation(FileStream, out canBeUsedAsEcuConfigurationFile, out fileVersion, out platform, out targetType, out sdVersion);

            if (canBeUsedAsEcuConfigurationFile && (sdVersion != null))
            {
                // Only the first two dot-separated parts are compared, e.g. sdVersion "9.0.1"
                // becomes "9.0" and matches a technical version "9.0".
                string technicalVersion = ServiceProvider.TryGetService<IEnvironmentManager>().ShortTechnicalVersion; //e.g. "9.0"
                string[] parts = sdVersion.Split( new char[] { '.' } );
                // A version with no dot, e.g. "9", is skipped without any warning.
                if (parts.Length >= 2)
                {
                    string sdVersionStr = parts[0] + "." + parts[1];
                    if (sdVersionStr != technicalVersion)
                    {
                        Issues.Add(new Issue(IssueSeverity.Warning, string.Format(Resources.MessageReadAutosarProjectFileEcuConfigCreatedByDifferentSdVersion, sdVersionStr)));
                    }
                }
            }
        }

        /// <summary>
        /// Submits the same conversion outcomes that CheckForIssues turns into issues, as log
        /// messages rather than UI issues.
        /// </summary>
        public void SubmitConversionMessages()
        {
            if ((converterOutput?.PerformedNonBreakingChanges??false) || (cleanerOutput?.PerformedNonBreakingChanges??false))
            {
                AutosarSerializerMessages.ConvertedDataToEquivalentRepresentationMessage().Submit();
            }
            if (converterOutput != null)
            {
                foreach (RawMessage m in converterOutput.BreakingChangeMessages) m.Submit();
            }
            if (cleanerOutput != null)
            {
                foreach (RawMessage m in cleanerOutput.BreakingChangeMessages) m.Submit();
            }
        }

        /// <summary>
        /// Shows a diff between the input AUTOSAR project file created by SystemDesk and the output of the conversion.
        /// </summary>
        /// <exception cref="Tools.MiscTools.MessageBasedException">Thrown on expected problems during diff view construction.</exception>
        public override void ShowDiff()
        {
            // We cannot compare an AUTOSAR project file read from SystemDesk (left) with the conversion output (right)
            // because this would cause major differences because of the included AUTOSAR data which gets exported again
            // in a different way.
            //
            // Instead we can only compare the *input* to the read AUTOSAR project file with its converted output.
            string afterConversionMessage = string.Format(Resources.DiffTitleSuffix_AfterConversionTo, AutosarSchemaProvider.SchemaVersionToString(AutosarCapability.GetDefaultSchemaVersion()));
            // Left side is the original file on disk; right side is the converted temp copy held
            // by FileStream, which must still be open.
            string readMessage = Resources.DiffTitleSuffix_Read;
            
            // Below, "t1" denotes the stage before and "t2" the stage after importing:
            //
            // AUTOSAR t1 on disk -> import -> SystemDesk internal (t1) -> export -> AUTOSAR t2 on disk
            //
            // However, here, what we have to compare is
            // 
            // Schema vx on disk (t1) -> convert and clean -> Schema v(x+1) on disk (t2; after conversion to higher version)
            //
            // Now, to convert into a higher schema version we would have to read the schema file into memory and let the
            // metamodel resolve the differences. However, this is slow and seems to be out of scope here and thus
            // conversion is done on a top-level XML-basis where all elements are copied 1:1 and elements that have to be
            // cleaned are removed (in the case we need to convert down a schema version).

            // By diffing the AUTOSAR project file on disk before and after the import and conversion, no differences
            // should appear except for an updated version tag in the root element of the project file.
            ShowDiff(ResolvedFilePath, FileStream!.Name, ResolvedFilePath, ResolvedFilePath +
                afterConversionMessage + readMessage);
        }

        /// <summary>
        /// For read files the UI shows the version found in the file, not the one stored on the
        /// entity.
        /// </summary>
        public override ArSchemas GetDisplayedArSchemaVersion()
        {
            return DetectedAutosarVersion;
        }
    }
}
