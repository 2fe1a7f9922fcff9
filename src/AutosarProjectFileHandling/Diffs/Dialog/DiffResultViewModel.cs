/*
 * Turns one DiffResult into the two strings a row shows: a file label and a summary of the
 * comparison. The summary is built once in the constructor, so a new check needs new view models.
 * The label is recomputed on every read and resolves the file's Uri to a physical file name where
 * it can.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.WorkingDirectory;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.Dialog;

internal class DiffResultViewModel
{
    public DiffResultViewModel(DiffResult diffResult)
    {
        DiffResult = diffResult;
        Result = CreateResultString();
    }

    public DiffResult DiffResult { get; }

    /// <summary>
    /// Resolves the Uri against the owning project's working directory. On success it returns the
    /// resolved file name followed by the raw Uri in parentheses, e.g. "a.arxml (U)" for Uri U. If
    /// the Uri is empty or any step throws, only the Uri is returned.
    /// </summary>
    public string AutosarProjectFilePath
    {
        get
        {
            var autosarProjectFilePath = DiffResult.AutosarProjectFile.Uri.Value;
            var physicalAutosarProjectFilePath = string.Empty;
            if (!string.IsNullOrEmpty(autosarProjectFilePath))
            {
                try
                {
                    var project = DiffResult.AutosarProjectFile.GetProject();
                    // Any exception from the lookup, resolution or validation is caught below and
                    // leaves the name empty, so the label falls back to the Uri.
                    var resolveWorkingDirectory =
                        ServiceProvider.TryGetService<IWorkingDirectoryManager>()
                                       .ResolveWorkingDirectory(autosarProjectFilePath,
                                                                Path.GetDirectoryName(project?.File.Value),
                                                                project?.Name.Value,
                                                                "",
                                                                "",
                                                                "",
                                                                "",
                                                                ""
                                       );

                    FileHelper.ValidatePath(resolveWorkingDirectory);

                    // Only the file name of the resolved path is kept; its directory is dropped.
                    physicalAutosarProjectFilePath = new FileInfo(resolveWorkingDirectory).Name;
                }
                catch
                {
                    physicalAutosarProjectFilePath = string.Empty;
                }
            }

            if (!string.IsNullOrEmpty(physicalAutosarProjectFilePath))
            {
                return physicalAutosarProjectFilePath + " (" + autosarProjectFilePath + ")";
            }

            return autosarProjectFilePath;
        }
    }

    public string Result { get; }

    private string CreateResultString()
    {
        // Counts as identical only when Error, Missing, Different and MinorDifferences are all
        // empty. Same is not consulted here.
        if (DiffResult.Error.Length == 0 && DiffResult.Missing.Length == 0 && DiffResult.Different.Length == 0 &&
            DiffResult.MinorDifferences.Length == 0)
        {
            return Properties.Resources.ComparisonResult_Identical;
        }

        var partialResults = new List<string>();
        // Fixes the summary order: all Arxml parts first, then Ctlg, then Diagram. Entries of any
        // other artifact type are not reported.
        var artifactTypes = new[] { ArtifactType.Arxml, ArtifactType.Ctlg, ArtifactType.Diagram };

        foreach (var artifactType in artifactTypes)
        {
            // Each error gets its own part with its message, whereas every other category adds at
            // most one part per artifact type.
            foreach (var error in DiffResult.Error.Where(e => e.ArtifactType == artifactType))
            {
                partialResults.Add(
                    string.Format(Properties.Resources.ComparisonResult_Error,
                                  artifactType.GetDisplayString(),
                                  error.Error
                    )
                );
            }

            if (DiffResult.Missing.Any(e => e.ArtifactType == artifactType))
            {
                partialResults.Add(
                    string.Format(Properties.Resources.ComparisonResult_Missing, artifactType.GetDisplayString()));
            }

            if (DiffResult.Different.Any(e => e.ArtifactType == artifactType))
            {
                partialResults.Add(
                    string.Format(Properties.Resources.ComparisonResult_Different, artifactType.GetDisplayString()));
            }

            if (DiffResult.MinorDifferences.Any(e => e.ArtifactType == artifactType))
            {
                partialResults.Add(string.Format(Properties.Resources.ComparisonResult_MinorDifferences,
                                                 artifactType.GetDisplayString()
                                   )
                );
            }

            // A type can appear both as different and as identical if it has entries in both
            // lists. For example, Arxml in Different and Ctlg in Same produce the Arxml different
            // text, then the Ctlg identical text, joined by a comma.
            if (DiffResult.Same.Any(e => e.ArtifactType == artifactType))
            {
                partialResults.Add(
                    string.Format(Properties.Resources.ComparisonResult_Identical2, artifactType.GetDisplayString()));
            }
        }

        return string.Join(", ", partialResults);
    }
}
