/*
 * Represents one project-file reference as three paths: the text as written, an absolute resolved
 * path, and an upper-cased copy used for equality. One constructor starts from a project-file
 * entity and resolves relative paths against the directory of the project's own file. The other
 * starts from an XML element of a file list. It first replaces the <MasterFileDir> macro, then
 * resolves relative paths against the list file's directory. Matches compares only the upper-cased
 * copies.
 */
using System.IO;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList
{
    internal class AutosarProjectFileItem
    {
        public IAutosarProjectFile AutosarProjectFileEntity { get; }
        public string OriginalPath { get; }
        public string ResolvedPath { get; }
        public string ComparisonPath { get; }

        public AutosarProjectFileItem(IAutosarProjectFile autosarProjectFile)
        {
            AutosarProjectFileEntity = autosarProjectFile;
            OriginalPath = autosarProjectFile.Uri.Value;
            IProject project = autosarProjectFile.GetProject();

            ResolvedPath = FileTools.BuildFilePath(OriginalPath, project);

            if (!Path.IsPathRooted(ResolvedPath))
            {
                // A relative path without a leading dot gets ".\" put in front before it is made
                // absolute, so "a\b.arxml" becomes ".\a\b.arxml".
                if (!ResolvedPath.StartsWith("."))
                {
                    ResolvedPath = @".\" + ResolvedPath;
                }
                ResolvedPath = FileHelper.ConvertToAbsolutePath(Path.GetDirectoryName(project.File.Value), ResolvedPath);
            }

            ResolvedPath = FileHelper.GetFullPathAndValidate(ResolvedPath);
            // Upper-casing with the invariant culture makes later comparisons ignore letter case.
            ComparisonPath = FileHelper.GetFullPathAndValidate(ResolvedPath).ToUpperInvariant();
        }

        public AutosarProjectFileItem(XElement autosarProjectFileElement, string resolvedListPath, IProject project)
        {
            // Items built from a list element have no entity, so callers must expect a null
            // AutosarProjectFileEntity.
            AutosarProjectFileEntity = null;
            OriginalPath = autosarProjectFileElement.Value;
            // The "?? false" turns a null path into "no macro present", so the Replace call is
            // skipped.
            if (OriginalPath?.Contains(@"<MasterFileDir>") ?? false)
            {
                OriginalPath = OriginalPath.Replace("<MasterFileDir>",
                                                    ServiceProvider.TryGetService<IWorkingDirectoryManager>().AutosarProjectFileDirMacroDefinitionExpression);
            }

            ResolvedPath = FileTools.BuildFilePath(OriginalPath, project);

            if (!Path.IsPathRooted(ResolvedPath))
            {
                if (!ResolvedPath.StartsWith("."))
                {
                    ResolvedPath = @".\" + ResolvedPath;
                }
                // The base directory here is that of the list file, not of the project file as in
                // the other constructor.
                ResolvedPath = FileHelper.ConvertToAbsolutePath(Path.GetDirectoryName(resolvedListPath), ResolvedPath);
            }

            ResolvedPath = FileHelper.GetFullPathAndValidate(ResolvedPath);
            ComparisonPath = FileHelper.GetFullPathAndValidate(ResolvedPath).ToUpperInvariant();
        }

        public bool Matches(AutosarProjectFileItem other)
        {
            // Plain string equality on the upper-cased paths, so "C:\X\A.arxml" matches
            // "c:\x\a.arxml".
            return this.ComparisonPath == other.ComparisonPath;
        }
    }
}
