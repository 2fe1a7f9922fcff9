// Stand-in for the host program's interaction services (torneTec.SystemDesk.Core.Services) and
// installation set lookup (torneTec.SystemDesk.Core.InstallationSets), written from the
// component's callers. No dialog can be shown here: a question whose answer would need the user
// gets the answer of a user who cancels, unless the host sets another one; in batch mode the
// default button answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace torneTec.SystemDesk.Core.Services
{
    /// <summary>File operations that may need the user's consent.</summary>
    public interface IFileManagementService
    {
        /// <summary>
        /// Whether <paramref name="filePath"/> may be written: true if it does not exist, else the
        /// user's answer to the overwrite question with the given buttons.
        /// </summary>
        bool CheckOverwriteFile(string filePath, DialogResultCode buttons);
    }

    /// <summary>Questions to the user.</summary>
    public interface IMessageInteractionService
    {
        /// <summary>Asks whether the existing <paramref name="filePath"/> may be overwritten.</summary>
        bool AskOverwriteFile(string filePath, DialogResultCode defaultButton);
    }

    /// <summary>The host's output window.</summary>
    public interface IOutputWindowService
    {
        void WriteLine(string text);
    }

    /// <summary>The stand-in host's file management: existing files are overwritten only if <see cref="AllowOverwrite"/> says so.</summary>
    public class FileManagementService : IFileManagementService
    {
        /// <summary>The answer given to an overwrite question (false: the user cancels).</summary>
        public bool AllowOverwrite { get; set; }

        public bool CheckOverwriteFile(string filePath, DialogResultCode buttons)
        {
            return !File.Exists(filePath) || AllowOverwrite;
        }
    }

    /// <summary>The stand-in host's questions: answered by <see cref="AllowOverwrite"/>.</summary>
    public class MessageInteractionService : IMessageInteractionService
    {
        /// <summary>The answer given to an overwrite question (false: the user cancels).</summary>
        public bool AllowOverwrite { get; set; }

        public bool AskOverwriteFile(string filePath, DialogResultCode defaultButton)
        {
            // In batch mode no one is asked: the default button answers.
            return AllowOverwrite || (ServiceProvider.TryGetService<Special.ICommandLineManager>()?.BatchMode == true && defaultButton == DialogResultCode.Yes);
        }
    }

    /// <summary>The stand-in host's output window: keeps the lines and writes them to the console.</summary>
    public class OutputWindowService : IOutputWindowService
    {
        public List<string> Lines { get; } = new List<string>();

        public void WriteLine(string text)
        {
            Lines.Add(text);
            Console.WriteLine(text);
        }
    }
}

namespace torneTec.SystemDesk.Core.InstallationSets
{
    /// <summary>What installation set to look for: its name and a version range.</summary>
    public class InstallationSetSearchOptions
    {
        public InstallationSetSearchOptions(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public Version MinVersion { get; set; }

        public Version MaxVersion { get; set; }
    }

    /// <summary>Finds installed products.</summary>
    public interface IInstallationSetManager
    {
        /// <summary>The root folder of an installation set that matches <paramref name="options"/>.</summary>
        bool TryGetRootDirectory(InstallationSetSearchOptions options, out string rootDirectory);
    }

    /// <summary>The stand-in host's installation sets: those the host added.</summary>
    public class InstallationSetManager : IInstallationSetManager
    {
        private readonly List<(string Name, Version Version, string RootDirectory)> installationSets =
            new List<(string Name, Version Version, string RootDirectory)>();

        /// <summary>Makes an installation set known.</summary>
        public void Add(string name, Version version, string rootDirectory)
        {
            installationSets.Add((name, version, rootDirectory));
        }

        public bool TryGetRootDirectory(InstallationSetSearchOptions options, out string rootDirectory)
        {
            var match = installationSets
                .Where(s => string.Equals(s.Name, options?.Name, StringComparison.OrdinalIgnoreCase))
                .Where(s => options.MinVersion == null || Normalize(s.Version, options.MinVersion) >= options.MinVersion)
                .Where(s => options.MaxVersion == null || Normalize(s.Version, options.MaxVersion) <= options.MaxVersion)
                .OrderByDescending(s => s.Version)
                .FirstOrDefault();
            rootDirectory = match.RootDirectory;
            return match.RootDirectory != null;
        }

        /// <summary>The version cut to as many parts as <paramref name="bound"/> has, so that 1.2.3 lies within 1.2 to 1.2.</summary>
        private static Version Normalize(Version version, Version bound)
        {
            if (version == null)
                return new Version(0, 0);
            return bound.Build < 0 ? new Version(version.Major, version.Minor) : version;
        }
    }
}
