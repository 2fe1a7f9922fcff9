/*
 * Creates DiffTool entries for a fixed set of known external programs from a single executable
 * path. The path comes either from a file dialog or from Initialize, which locates the AUTOSAR
 * Compare installation matching the host's major.minor version. The path must end with the
 * expected executable name. A new entry is added to the preferences, role templates are cloned
 * into it with paths derived from that executable, and the entry is renamed from the file's
 * version resource. Initialize then assigns the found entry to the ARXML comparison and viewer
 * slots.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ToolSupport
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Security;
    using System.Windows;
    using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
    using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
    using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
    using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Helper;
    using torneTec.SystemDesk.Core.InstallationSets;
    using torneTec.SystemDesk.Core.Special;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

    /// <summary>
    /// A small helper class that tries to guess the paths or to find the diff tools
    /// and add their configuration to the preferences. Works only for known tools.
    /// </summary>
    internal class AutoSetup
    {
        /// <summary>
        /// All the tools that are known and for which guesses will be made.
        /// </summary>
        private static readonly Dictionary<SupportedToolType, SupportedTool> SupportedTools = new()
        {
            [SupportedToolType.AutosarCompare] = new SupportedTool
            {
                FriendlyName = "torneTec AUTOSAR Compare",
                ExecutableName = "torneTecAutosarCompare.exe",
                ComparisonTool = new DiffComparisonTool
                {
                    CommandLineArguments = "\"<LeftFilePath>\" \"<RightFilePath>\"",
                    ExitCodesIdentical = new[]
                    {
                        0,
                    },
                    ExitCodesMinorDifferences = new[]
                    {
                        101,
                    },
                    ExitCodesDifferent = new[]
                    {
                        100,
                    },
                    TreatOtherExitCodesAs = DiffComparisonToolExitCodeInterpretation.Error,
                    MaximumParallelInstances = 5,
                    HideConsoleWindow = true,
                    ShowOutput = true,
                },
                GetComparisonToolPath = path => System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(path) ?? "",
                    "torneTecAutosarCompare.Console.exe"),
                DifferenceViewer = new DiffViewerTool
                {
                    CommandLineArguments = "\"<LeftFilePath>\" \"<RightFilePath>\" /LeftFileReadOnly /LeftTitle=\"<LeftTitle>\" /RightTitle=\"<RightTitle>\"",
                },
                GetDifferenceViewerPath = path => path,
            },
            [SupportedToolType.BeyondCompare] = new SupportedTool
            {
                FriendlyName = "Beyond Compare",
                ExecutableName = "BCompare.exe",
                ComparisonTool = new DiffComparisonTool
                {
                    CommandLineArguments = "\"<LeftFilePath>\" \"<RightFilePath>\" /quickcompare",
                    ExitCodesIdentical = new[]
                    {
                        1, 
                        2,
                    },
                    ExitCodesMinorDifferences = new[]
                    {
                        12,
                    },
                    ExitCodesDifferent = new[]
                    {
                        11, 
                        13,
                    },
                    TreatOtherExitCodesAs = DiffComparisonToolExitCodeInterpretation.Error,
                },
                GetComparisonToolPath = path => System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(path) ?? "",
                    "BComp.exe"),
                DifferenceViewer = new DiffViewerTool
                {
                    CommandLineArguments = "\"<LeftFilePath>\" \"<RightFilePath>\" /leftreadonly /lefttitle=\"<LeftTitle>\" /righttitle=\"<RightTitle>\"",
                },
                GetDifferenceViewerPath = path => System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(path) ?? "",
                    "BComp.exe"),
            },
            [SupportedToolType.WinMerge] = new SupportedTool
            {
                FriendlyName = "WinMerge",
                ExecutableName = "WinMergeU.exe",
                 
                // WinMerge is unsuitable as a comparison tool because it lacks a command line option to close
                // after comparison
                DifferenceViewer = new DiffViewerTool
                {
                    CommandLineArguments = "/u /s /wl /dl \"<LeftTitle>\" /dr \"<RightTitle>\" \"<LeftFilePath>\" \"<RightFilePath>\"",
                },
                GetDifferenceViewerPath = path => path,
            },
        };

        /// <summary>
        /// Returns true with the new entry only when a file was chosen and accepted. Cancelling, or
        /// choosing a wrongly named file, returns false with null. Only the name-mismatch exception
        /// is handled here; any other exception propagates to the caller.
        /// </summary>
        public static bool AddSupportedTool(DiffToolPreferences preferences, SupportedToolType supportedToolType, out DiffTool? addedTool)
        {
            // The dictionary indexer throws KeyNotFoundException for a type that has no entry in
            // SupportedTools.
            var supportedTool = SupportedTools[supportedToolType];

            // FileFilter gives one filter whose pattern is the exact executable name, e.g. "Beyond
            // Compare|BCompare.exe", so the dialog lists only files with that name.
            var openFileDialogConfiguration = new OpenFileDialogConfiguration
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DereferenceLinks = true,
                Multiselect = false,
                Filter = supportedTool.FileFilter,
                Title = string.Format(
                    Resources.DialogTitle_SelectExecutable,
                    supportedTool.ExecutableName),
            };

            var dialogResult = DialogManager.ShowOpenFileDialog(
                PersistentFileDialogCategories.None,
                openFileDialogConfiguration, 
                owner: null);

            // FileName is read only when the dialog result converts to true.
            if (dialogResult)
            {
                try
                {
                    addedTool = AddSupportedTool(preferences, supportedToolType, dialogResult.FileName);
                    return true;
                }
                catch (ArgumentOutOfRangeException e) when (e.ParamName == "path")
                {
                    // Reached only through the ParamName "path" filter, which matches the
                    // exception thrown by the path overload's name check.
                    AutosarSerializerMessages.GenericErrorMessage(string.Format(
                        Resources.ErrorMessageOnlyExecutablesNamedXAreSupported,
                        supportedTool.ExecutableName)).Submit().Display();

                    addedTool = null;
                    return false;
                }
            }

            addedTool = null;
            return false;
        }

        /// <summary>
        /// The name check compares upper-cased strings, so "C:\Tools\bcompare.EXE" matches
        /// "BCompare.exe"; only the end of the path is tested.
        /// </summary>
        public static DiffTool AddSupportedTool(DiffToolPreferences preferences, SupportedToolType supportedToolType, string path)
        {
            var supportedTool = SupportedTools[supportedToolType];
            if (!path.ToUpperInvariant().EndsWith(supportedTool.ExecutableName.ToUpperInvariant()))
            {
                throw new ArgumentOutOfRangeException("path", path, string.Format(
                    Resources.ErrorMessageOnlyExecutablesNamedXAreSupported,
                    supportedTool.ExecutableName));
            }

            // The entry is added with a placeholder name such as "New Tool", which is replaced at
            // the end of this method.
            var addedTool = preferences.AddNewDiffTool();
            if (supportedTool.ComparisonTool != null)
            {
                // Setting the flag to true does not touch the parent's slots. In the shown table,
                // every tool with a ComparisonTool template also sets GetComparisonToolPath, so
                // the call below has a function to run.
                addedTool.IsComparisonToolSelected = true;
                addedTool.SetComparisonToolFromTemplate(supportedTool.ComparisonTool);
                // The derived path is set on the clone. For Beyond Compare, "C:\BC\BCompare.exe"
                // becomes "C:\BC\BComp.exe"; AUTOSAR Compare points to the console executable in
                // the same folder.
                addedTool.ComparisonTool.Path = supportedTool.GetComparisonToolPath(path);
            }

            if (supportedTool.DifferenceViewer != null)
            {
                // WinMerge has only a viewer template, so it receives this role alone, with its
                // path unchanged.
                addedTool.IsViewerToolSelected = true;
                addedTool.SetViewerToolFromTemplate(supportedTool.DifferenceViewer);
                addedTool.ViewerTool.Path = supportedTool.GetDifferenceViewerPath(path);
            }

            // The name goes through MakeNameUnique and then the Name setter, so it is checked
            // against the entry's siblings and the reserved names.
            var friendlyName = GetNameFromExe(path);
            if (friendlyName != null)
            {
                addedTool.Name = preferences.MakeNameUnique(friendlyName);
            }

            return addedTool;
        }

        /// <summary>
        /// Searches torneTec installation for known tools and adds the ones it finds to the preferences.
        /// </summary>
        /// <remarks>
        /// This must not throw.
        /// </remarks>
        public static void Initialize(DiffToolPreferences preferences)
        {
            // Every failure inside this block is logged and swallowed. ReadFromSettings relies on
            // this, because it calls Initialize before writing the defaults.
            try
            {
                // For a host build of 7.3.x this searches only for installation set 7.3, because
                // the minimum and maximum version are equal. If the service is missing, the null
                // access is caught by the handler below.
                var buildVersion = ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersion;
                var sipMajor = new Version(buildVersion.Major, buildVersion.Minor);
                var isSearchOptions = new InstallationSetSearchOptions("torneTecAutosarCompare")
                {
                    MinVersion = sipMajor, MaxVersion = sipMajor,
                };
                
                // No matching installation set leaves the preferences empty without any message.
                if (!(ServiceProvider.TryGetService<IInstallationSetManager>()
                    .TryGetRootDirectory(isSearchOptions, out var isRootPath)))
                {
                    return;
                }

                var isRootDirectory = new DirectoryInfo(isRootPath);
                if (!isRootDirectory.Exists)
                {
                    return;
                }

                // Expects the viewer executable at Bin\torneTecAutosarCompare.exe under the
                // installation root; the same name passes the check in AddSupportedTool.
                var autosarCompareExecutablePath = System.IO.Path.Combine(
                    isRootDirectory.FullName,
                    "Bin",
                    "torneTecAutosarCompare.exe");

                FileHelper.ValidatePath(autosarCompareExecutablePath);
                var autosarCompareExecutable = new FileInfo(autosarCompareExecutablePath);
                if (!autosarCompareExecutable.Exists)
                {
                    return;
                }

                // This type has both templates, so the new entry holds both roles and the two slot
                // assignments pass their role checks.
                var autosarCompareTool = AddSupportedTool(preferences, SupportedToolType.AutosarCompare, autosarCompareExecutable.FullName);
                preferences.ArxmlComparisonTool = autosarCompareTool;
                preferences.ArxmlViewerTool = autosarCompareTool;
            }
            catch (Exception e)
            {
                // Only logged, not shown, so a failed search does not interrupt loading the
                // preferences.
                AutosarSerializerMessages.OnlyLogMessage($"Initialization of AUTOSAR Project Files tool preferences failed: {e}").Submit();
            }
        }

        /// <summary>
        /// With ProductName "P" and ProductVersion "V" the result is "P V". Without a product name,
        /// or when the version info cannot be read, the file name without extension is used, e.g.
        /// "WinMergeU".
        /// </summary>
        private static string? GetNameFromExe(string path)
        {
            var info = TryGetVersionInfo(path);
            if (string.IsNullOrWhiteSpace(info?.ProductName))
            {
                return System.IO.Path.GetFileNameWithoutExtension(path);
            }

            // Here info is non-null, because IsNullOrWhiteSpace returns true for a null
            // ProductName, which also covers a null info.
            var result = info.ProductName;
            if (!string.IsNullOrWhiteSpace(info.ProductVersion))
            {
#pragma warning disable S3220
                result += " " + info.ProductVersion;
#pragma warning restore S3220
            }

            return result;
        }

        /// <summary>
        /// Only a missing file or a security failure yields null; any other exception from
        /// GetVersionInfo propagates.
        /// </summary>
        private static FileVersionInfo? TryGetVersionInfo(string path)
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(path);
            }
            catch (SecurityException)
            {
                return null;
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// A definition of a tool that is known and for which
        /// the config entry can be guessed.
        /// </summary>
        private class SupportedTool
        {
            /// <summary>
            /// Used only as the label of the dialog filter; the entry's name comes from the
            /// executable's version info.
            /// </summary>
            public string FriendlyName { get; set; }

            public string ExecutableName { get; set; }

            public string FileFilter => this.FriendlyName + "|" + this.ExecutableName;

            /// <summary>
            /// Null means the tool is not offered for that role, and the matching path function is
            /// then not called; when set, the path function must be set too.
            /// </summary>
            public DiffComparisonTool? ComparisonTool { get; set; }

            /// <summary>
            /// Maps the executable the user selected to the program that is actually launched for
            /// this role.
            /// </summary>
            public Func<string, string>? GetComparisonToolPath { get; set; }

            public DiffViewerTool? DifferenceViewer { get; set; }

            public Func<string, string>? GetDifferenceViewerPath { get; set; }
        }
    }
}
