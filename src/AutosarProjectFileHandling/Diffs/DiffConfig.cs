/*
 * Resolves one project file's URI to its real directory and file name, and creates a new temp
 * directory for the comparison copy. It also fills tool command-line templates with these paths.
 * In that template the left side is the temp copy and the right side is the real file. When the
 * schema version differs from the default, the left title also names that version.
 */
using System;
using System.IO;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffConfig
{
    public IAutosarProjectFile AutosarProjectFile { get; }

    public string UnresolvedPath { get; }

    public string RealDirectory { get; }

    public string FileName { get; }

    public string TempDirectory { get; }

    public string TempFilePath { get; }

    public string UnresolvedDirectory { get; }

    public DiffConfig(IAutosarProjectFile autosarProjectFile)
    {
        AutosarProjectFile = autosarProjectFile;
        UnresolvedPath = AutosarProjectFile.Uri.Value;
        // A path that can't be built is raised as a DiffException that carries the underlying
        // message.
        if (
            !FileTools.TryBuildFilePath(
                UnresolvedPath,
                autosarProjectFile.GetProject(),
                out var filePath,
                out var ex)
            )
        {
            throw new DiffException(
                AutosarSerializerMessages.GenericErrorMessage(ex.Message), ex);
        }
        RealDirectory = Path.GetDirectoryName(filePath);
        FileName = Path.GetFileName(filePath);

        // Each config gets its own new temp directory, and the temp copy's path uses the real file
        // name.
        TempDirectory = DiffDirectories.CreateNew();
        TempFilePath = Path.Combine(TempDirectory, FileName);

        // UnresolvedPath = example/path/to/somewhere/Cfg/someOtherName.arxml
        // UnresolvedDirectory = example/path/to/somewhere/Cfg/
        if (UnresolvedPath.EndsWith(FileName))
        {
            UnresolvedDirectory = UnresolvedPath.Substring(0, UnresolvedPath.LastIndexOf(FileName, StringComparison.Ordinal));
        }
        else
        {
            // When the URI doesn't end with the resolved name, the real directory plus a separator
            // is used instead, so appending a file name still gives a path.
            UnresolvedDirectory = RealDirectory + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// fileName may differ from FileName, since one config serves all files of its collection; e.g.
    /// with temp dir T and real dir R, "x.diagram" gives left T\x.diagram and right R\x.diagram.
    /// </summary>
    public string ReplaceArguments(string commandLineArguments, string fileName)
    {
        var originalPath = UnresolvedDirectory + fileName;
        var leftFilePath = Path.Combine(TempDirectory, fileName);
        var rightFilePath = Path.Combine(RealDirectory, fileName);
        var leftTitle = string.Format(Resources.DiffTitle_SystemDeskRepresentation, originalPath) + GetConversionTitleSuffix(fileName);
        var rightTitle = originalPath;

        return ReplaceArguments(
            commandLineArguments, originalPath, leftFilePath, rightFilePath, leftTitle, rightTitle);
    }

    /// <summary>
    /// A null template gives an empty string. &lt;SdContentPath&gt; and &lt;FileContentPath&gt; are
    /// aliases for the left and right paths. Replacement is ordinal and case-sensitive, and
    /// placeholders not in args change nothing.
    /// </summary>
    public static string ReplaceArguments(string args, string originalPath, string leftFilePath, string rightFilePath, string leftTitle, string rightTitle)
    {
        if (args == null)
        {
            return string.Empty;
        }
        args = args.Replace("<OriginalPath>", originalPath);
        args = args.Replace("<LeftFilePath>", leftFilePath);
        args = args.Replace("<SdContentPath>", leftFilePath);
        args = args.Replace("<RightFilePath>", rightFilePath);
        args = args.Replace("<FileContentPath>", rightFilePath);
        args = args.Replace("<LeftTitle>", leftTitle);
        args = args.Replace("<RightTitle>", rightTitle);
        return args;
    }

    /// <summary>
    /// No suffix for the default schema version or for .ctlg and .diagram files; otherwise the
    /// suffix names the project file's schema version.
    /// </summary>
    private string GetConversionTitleSuffix(string fileName)
    {
        if (AutosarProjectFile.SchemaVersion.Value == AutosarCapability.GetDefaultSchemaVersion())
        {
            return string.Empty;
        }

        if (
            fileName.EndsWith(".ctlg") ||
            fileName.EndsWith(".diagram"))
        {
            return string.Empty;
        }

        return string.Format(
            Resources.DiffTitleSuffix_AfterConversionTo,
            AutosarSchemaProvider.SchemaVersionToString(AutosarProjectFile.SchemaVersion.Value));
    }
}
