// Stand-in for the host program's working directory macros (torneTec.SystemDesk.Core.WorkingDirectory),
// written from the component's callers. Paths may hold macros such as $(ProjectDir); they are
// expanded against the values the caller gives.
using System;
using System.IO;

namespace torneTec.SystemDesk.Core.WorkingDirectory
{
    /// <summary>A working directory macro: the name written in paths and what it stands for.</summary>
    public class WorkingDirectoryMacro
    {
        public WorkingDirectoryMacro(string name, string definition)
        {
            Name = name;
            Definition = definition;
        }

        /// <summary>The macro as written in paths, e.g. "$(AutosarProjectFileDir)".</summary>
        public string Name { get; }

        /// <summary>What the macro stands for; it may use other macros.</summary>
        public string Definition { get; set; }
    }

    /// <summary>Expands and builds paths with working directory macros.</summary>
    public interface IWorkingDirectoryManager
    {
        /// <summary>The macro of the folder of AUTOSAR project files.</summary>
        WorkingDirectoryMacro AutosarProjectFileDirMacro { get; }

        /// <summary>The expression to write in a path for the folder of AUTOSAR project files.</summary>
        string AutosarProjectFileDirMacroDefinitionExpression { get; }

        /// <summary>The expression to write in a path for the folder of AUTOSAR import/export files.</summary>
        string AutosarImportExportFileDirMacroDefinitionExpression { get; }

        /// <summary>
        /// <paramref name="path"/> with its macros expanded: $(ProjectDir) and $(ProjectName) by the
        /// given values, the folder macros by their definitions; further values stand for
        /// $(Value1)…$(Value5).
        /// </summary>
        string ResolveWorkingDirectory(string path, string projectDir, string projectName, params string[] furtherValues);

        /// <summary>
        /// <paramref name="path"/> with a leading <paramref name="projectDir"/> replaced by the
        /// $(ProjectDir) macro (unchanged if it does not start with it).
        /// </summary>
        string ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(string path, string projectDir, string projectName);
    }

    /// <summary>The stand-in host's working directory manager.</summary>
    public class WorkingDirectoryManager : IWorkingDirectoryManager
    {
        public const string ProjectDirMacro = "$(ProjectDir)";
        public const string ProjectNameMacro = "$(ProjectName)";

        private static readonly StringComparison PathComparison =
            Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        public WorkingDirectoryMacro AutosarProjectFileDirMacro { get; } =
            new WorkingDirectoryMacro("$(AutosarProjectFileDir)", ProjectDirMacro);

        public WorkingDirectoryMacro AutosarImportExportFileDirMacro { get; } =
            new WorkingDirectoryMacro("$(AutosarImportExportFileDir)", ProjectDirMacro);

        public string AutosarProjectFileDirMacroDefinitionExpression => AutosarProjectFileDirMacro.Name;

        public string AutosarImportExportFileDirMacroDefinitionExpression => AutosarImportExportFileDirMacro.Name;

        public string ResolveWorkingDirectory(string path, string projectDir, string projectName, params string[] furtherValues)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            string result = path
                .Replace(AutosarProjectFileDirMacro.Name, AutosarProjectFileDirMacro.Definition)
                .Replace(AutosarImportExportFileDirMacro.Name, AutosarImportExportFileDirMacro.Definition)
                .Replace(ProjectDirMacro, projectDir ?? string.Empty)
                .Replace(ProjectNameMacro, projectName ?? string.Empty);
            for (int i = 0; furtherValues != null && i < furtherValues.Length; i++)
                result = result.Replace($"$(Value{i + 1})", furtherValues[i] ?? string.Empty);
            if (Path.DirectorySeparatorChar != '\\')
                result = result.Replace('\\', Path.DirectorySeparatorChar);
            return Environment.ExpandEnvironmentVariables(result);
        }

        public string ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(string path, string projectDir, string projectName)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(projectDir))
                return path;
            string dir = projectDir.TrimEnd('\\', '/');
            if (!path.StartsWith(dir, PathComparison))
                return path;
            if (path.Length == dir.Length)
                return ProjectDirMacro;
            char next = path[dir.Length];
            return next == '\\' || next == '/' ? ProjectDirMacro + path.Substring(dir.Length) : path;
        }
    }
}
