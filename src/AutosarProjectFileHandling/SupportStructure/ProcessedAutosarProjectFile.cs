using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.IO;

#nullable enable

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
    /// <summary>
    /// Common support class for <see cref="WrittenAutosarProjectFile"/> and <see cref="ReadAutosarProjectFile"/> that
    /// encapsulates common functionality like resolving the macros in the file path and displaying diffs of the conversion
    /// result.
    /// </summary>
    internal abstract class ProcessedAutosarProjectFile
    {
        /// <summary>
        /// The file path with macros resolved once <see cref="PathIsResolved"/> is <see langword="true"/>.
        /// </summary>
        private string resolvedPath;

        /// <summary>
        /// Determines whether there are any issues with the processed AUTOSAR project file and populates <see cref="Issues"/>
        /// accordingly.
        /// </summary>
        public abstract void CheckForIssues();

        /// <summary>
        /// Shows a diff between the input AUTOSAR project file created by SystemDesk and the output of the conversion.
        /// </summary>
        public abstract void ShowDiff();

        /// <summary>
        /// Gets the AUTOSAR schema version of the current file to be displayed in the UI.
        /// </summary>
        public abstract ArSchemas GetDisplayedArSchemaVersion();

        /// <summary>
        /// Gets the associated AUTOSAR project file if in the component model.
        /// </summary>
        public IAutosarProjectFile Entity { get; }

        /// <summary>
        /// Gets the file path of the AUTOSAR project file.
        /// </summary>
        public string UnresolvedFilePath
        {
            get { return Entity.Uri.Value; }
        }

        /// <summary>
        /// Gets whether the macros in the file path for the file are fully resolved.
        /// </summary>
        public bool PathIsResolved { get; private set; }

        /// <summary>
        /// Gets the file path of the AUTOSAR project file with macros resolved when <see cref="PathIsResolved"/> is
        /// <see langword="true"/>.
        /// </summary>
        public string ResolvedFilePath
        {
            get
            {
                // Reading before ResolvePath has succeeded throws, so callers must check
                // PathIsResolved or call ResolvePath first.
                if (!PathIsResolved) throw new InvalidOperationException("The path has not been resolved.");
                return resolvedPath;
            }

            private set { resolvedPath = value; }
        }

        /// <summary>
        /// Directory of the resolved path; it throws like ResolvedFilePath when the path is not
        /// resolved yet.
        /// </summary>
        public string ResolvedDirectory
        {
            get
            {
                return Path.GetDirectoryName(ResolvedFilePath);
            }
        }

        /// <summary>
        /// Gets the issues that the current AUTOSAR project file has/had during conversion.
        /// </summary>
        public List<Issue> Issues { get; protected set; }

        /// <summary>
        /// Gets the automatically populated error context to track & submit messages.
        /// </summary>
        protected AutosarSerializerPart.ErrorContext ErrorContext { get; }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="entity">The associated AUTOSAR project file of the component model.</param>
        /// <param name="errorContext">The error context to track & submit errors.</param>
        protected ProcessedAutosarProjectFile(IAutosarProjectFile entity, AutosarSerializerPart.ErrorContext errorContext)
        {
            Entity = entity;
            ErrorContext = errorContext;

            // Every instance starts unresolved, so ResolvedFilePath is unusable until ResolvePath
            // returns true.
            PathIsResolved = false;
        }

        /// <summary>
        /// Tries to resolve the macros in the file path.
        /// </summary>
        /// <returns><see langword="true"/> if there are no more macros left in the file path, else <see langword="false"/>.</returns>
        public bool ResolvePath()
        {
            string resolvedPath;
            Exception ex;
            if (FileTools.TryBuildFilePathAndCheck(UnresolvedFilePath, Entity.GetProject(),
                out resolvedPath, out ex))
            {
                // A relative result is made absolute here, so ResolvedFilePath is always rooted
                // after a successful resolve.
                if (!Path.IsPathRooted(resolvedPath))
                {
                    resolvedPath = FileHelper.GetFullPathAndValidate(resolvedPath); //fail if illegal complete path (allows relative path instead of rooted though)
                }

                ResolvedFilePath = resolvedPath;
                PathIsResolved = true;
            }
            else
            {
                // On failure the error is both submitted and displayed, and the previous resolved
                // value stays in the field but is hidden by PathIsResolved being false.
                ErrorContext.SubmitErrorMessage(AutosarSerializerMessages.MacroResolveErrorMessage(UnresolvedFilePath, ex.Message)).Display(true);
                PathIsResolved = false;
            }

            // Callers can call this again; each call re-evaluates the macros and overwrites the
            // resolved state.
            return PathIsResolved;
        }

        /// <summary>
        /// Gets or sets whether <see cref="ShowDiff()"/> can be called on the current AUTOSAR project file.
        /// </summary>
        public bool CanShowDiff { get; protected set; }

        /// <summary>
        /// Opens a diff user interface for the file processed and converted.
        /// </summary>
        /// <param name="leftFile">The file to put on the diff's left side</param>
        /// <param name="rightFile">The file to put on the diff's right side</param>
        /// <param name="leftTitle">The localized title to show for the left file</param>
        /// <param name="rightTitle">The localized title to show for the right file</param>
        /// <exception cref="Tools.MiscTools.MessageBasedException">Thrown on expected problems during diff view construction.</exception>
        protected void ShowDiff(string leftFile, string rightFile, string leftTitle, string rightTitle)
        {
            try
            {
                AutosarProjectFileHandling.Diffs.DiffViewer viewer = new Diffs.DiffViewer();
                // The unresolved path is passed as the identity of the file so the viewer shows
                // the path the user knows, with macros intact.
                viewer.ViewConversionDiff(UnresolvedFilePath, leftFile, rightFile, leftTitle, rightTitle);
            }
            catch(Diffs.DiffException ex)
            {
                // Expected diff failures become messages instead of propagating; other exceptions
                // still propagate.
                ex.SubmitOrDisplayMessage();
            }
        }
    }
}
