/*
 * Runs the machine's cmp through ComparisonToolRunner on two files with the same name, one in a
 * DiffConfig's TempDirectory and one in its RealDirectory, and checks the Verdict and error text
 * that the exit code produces. Config builds a project with one project file and its DiffConfig.
 * Write puts the written copy and the real file in place. CmpPreferences builds preferences that
 * DialogViewModelTests also uses. Every config is kept in configs so that Dispose, which xunit
 * calls after each test, can delete its folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.Model;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// A comparison tool set up in the diff tool preferences and run on the written copy and the
    /// real file of a project file (the machine's cmp: 0 equal, 1 different, 2 trouble), and how
    /// the tool's exit code becomes a verdict.
    /// </summary>
    [Collection(HostState.Name)]
    public class ComparisonToolRunnerTests : IDisposable
    {
        /// <summary>
        /// An absolute path, so these tests expect cmp at exactly this place.
        /// </summary>
        private const string Cmp = "/usr/bin/cmp";

        /// <summary>
        /// Filled only by Config, so that Dispose removes every folder that a test created.
        /// </summary>
        private readonly List<DiffConfig> configs = new List<DiffConfig>();

        public void Dispose()
        {
            foreach (var config in configs)
            {
                Directory.Delete(config.TempDirectory, true);
                // RealDirectory is the Cfg folder of the project file, so its parent, the whole
                // project folder, is deleted.
                Directory.Delete(Path.GetDirectoryName(config.RealDirectory), true);
            }
        }

        /// <summary>A project file $(ProjectDir)/Cfg/Main.arxml in a project folder with a space in its name.</summary>
        private DiffConfig Config(ArSchemas schema = ArSchemas.AR_00052)
        {
            var project = Project.Create(Path.Combine(Path.GetTempPath(), "diff project " + Guid.NewGuid()));
            var file = project.RootAUTOSAR.Value.AutosarProjectFiles.AddNew();
            file.Uri.Set("$(ProjectDir)/Cfg/Main.arxml");
            file.SchemaVersion.Set(schema);
            // Cfg must exist before Write can put the real file into it.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(project.File.Value), "Cfg"));
            configs.Add(new DiffConfig(file));
            return configs.Last();
        }

        /// <summary>
        /// Both files get the same name, and the DiffFile refers to the pair by that name alone.
        /// </summary>
        private static DiffFile Write(DiffConfig config, string written, string real)
        {
            File.WriteAllText(Path.Combine(config.TempDirectory, "Main.arxml"), written);
            File.WriteAllText(Path.Combine(config.RealDirectory, "Main.arxml"), real);

            return new DiffFile(config, "Main.arxml");
        }

        /// <summary>
        /// For example, "1,3" gives [1, 3] and "" gives an empty array; without RemoveEmptyEntries,
        /// int.Parse("") would throw.
        /// </summary>
        private static int[] Codes(string codes) => codes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();

        /// <summary>Diff tool preferences with the machine's cmp as the .arxml comparison tool.</summary>
        internal static DiffToolPreferences CmpPreferences()
        {
            var preferences = new DiffToolPreferences();
            var tool = preferences.AddNewDiffTool();
            // Only a tool selected as a comparison tool may fill a comparison slot;
            // DiffToolPreferencesTests shows that the assignment throws otherwise.
            tool.IsComparisonToolSelected = true;
            tool.ComparisonTool.Path = Cmp;
            // The quotes keep each substituted path, which contains a space, as one argument.
            tool.ComparisonTool.CommandLineArguments = "\"<LeftFilePath>\" \"<RightFilePath>\"";
            tool.ComparisonTool.ExitCodesIdentical = new[] { 0 };
            tool.ComparisonTool.ExitCodesDifferent = new[] { 1 };
            preferences.ArxmlComparisonTool = tool;
            return preferences;
        }

        [Fact]
        public void CmpFromThePreferencesFindsSameFilesAndFailsWhenItCannotStart()
        {
            var tool = CmpPreferences().ArxmlComparisonTool;
            IComparisonToolConfig arxmlTool = tool.ComparisonTool;
            var config = Config();
            var runner = new ComparisonToolRunner();

            var same = Write(config, "<AUTOSAR/>", "<AUTOSAR/>");
            Assert.Equal(Verdict.Same, runner.Compare(arxmlTool, same));
            Assert.Null(same.Error);

            // No file exists at this path, so the process cannot start.
            tool.ComparisonTool.Path = Path.Combine(config.RealDirectory, "no such tool");
            var notStarted = Write(config, "<AUTOSAR/>", "<AUTOSAR/>");
            Assert.Equal(Verdict.Error, runner.Compare(arxmlTool, notStarted));
            // The message is formatted with an empty detail to get the text that the error is
            // expected to begin with.
            Assert.StartsWith(string.Format(Resources.ExceptionCouldNotStartCompareTool, ""), notStarted.Error);
        }

        /// <summary>
        /// The files "a" and "b" differ, so cmp exits with 1. The lists are searched in the order
        /// error, different, minor differences, identical. The first list that holds 1 gives the
        /// verdict. If no list holds 1, TreatOtherExitCodesAs decides.
        /// </summary>
        [Theory]
        [InlineData("1", "1", "", "", "Identical", "Error")]
        [InlineData("", "1", "1", "1", "Error", "Different")]
        [InlineData("", "", "1", "1", "Error", "MinorDifferences")]
        [InlineData("", "0", "", "1", "Error", "Same")]
        [InlineData("0", "", "", "", "Error", "Error")]
        [InlineData("", "", "", "", "Identical", "Same")]
        [InlineData("", "", "", "", "MinorDifferences", "MinorDifferences")]
        [InlineData("", "", "", "", "Different", "Different")]
        public void ExitCodeOfDifferingFilesIsLookedUpErrorFirstThenByTheFallback(
            string error, string different, string minor, string identical, string others, string verdict)
        {
            // Row traces: error and different both list 1, and the result is Error. Different,
            // minor and identical all list 1, and the result is Different. Identical lists 1, and
            // the result is Same. Only 0 is listed, so the fallback Error applies.
            var tool = new DiffComparisonTool
            {
                Path = Cmp,
                CommandLineArguments = "\"<LeftFilePath>\" \"<RightFilePath>\"",
                ExitCodesError = Codes(error),
                ExitCodesDifferent = Codes(different),
                ExitCodesMinorDifferences = Codes(minor),
                ExitCodesIdentical = Codes(identical),
                TreatOtherExitCodesAs = (DiffComparisonToolExitCodeInterpretation)Enum.Parse(typeof(DiffComparisonToolExitCodeInterpretation), others),
            };
            var expected = (Verdict)Enum.Parse(typeof(Verdict), verdict);
            var file = Write(Config(), "a", "b");

            Assert.Equal(expected, new ComparisonToolRunner().Compare(tool, file));
            // Only an Error verdict leaves a message, "Exit Code 1", in file.Error; every other
            // verdict leaves it null.
            Assert.Equal(expected == Verdict.Error ? "Exit Code 1" : null, file.Error);
        }

        [Fact]
        public void PlaceholdersNameTheWrittenCopyTheRealFileAndTheirTitles()
        {
            // Placeholder pairs share a value: OriginalPath takes the first argument, LeftFilePath
            // and SdContentPath the second, RightFilePath and FileContentPath the third, and the
            // two titles the last two.
            Assert.Equal("o|l|l|r|r|lt|rt", DiffConfig.ReplaceArguments(
                "<OriginalPath>|<LeftFilePath>|<SdContentPath>|<RightFilePath>|<FileContentPath>|<LeftTitle>|<RightTitle>", "o", "l", "r", "lt", "rt"));
            // A null argument string gives an empty string.
            Assert.Equal("", DiffConfig.ReplaceArguments(null, "o", "l", "r", "lt", "rt"));

            var current = Config();
            var original = "$(ProjectDir)/Cfg/Main.arxml";
            var representation = string.Format(Resources.DiffTitle_SystemDeskRepresentation, original);
            // The left side is the written copy, titled as the SystemDesk representation of the
            // Uri. The right side is the real file, titled with the Uri itself.
            Assert.Equal(
                string.Join("|", Path.Combine(current.TempDirectory, "Main.arxml"), Path.Combine(current.RealDirectory, "Main.arxml"), representation, original),
                current.ReplaceArguments("<LeftFilePath>|<RightFilePath>|<LeftTitle>|<RightTitle>", "Main.arxml"));

            // The schema here differs from Config's default AR_00052, and the left title then
            // gains a suffix that names the schema it is converted to.
            var older = Config(ArSchemas.AR_00049);
            var suffix = string.Format(Resources.DiffTitleSuffix_AfterConversionTo, AutosarSchemaProvider.SchemaVersionToString(ArSchemas.AR_00049));
            Assert.Equal(representation + suffix, older.ReplaceArguments("<LeftTitle>", "Main.arxml"));
            // The title takes the file name that was passed in, so Main.ctlg yields
            // $(ProjectDir)/Cfg/Main.ctlg, and that file gets no conversion suffix.
            Assert.Equal(string.Format(Resources.DiffTitle_SystemDeskRepresentation, "$(ProjectDir)/Cfg/Main.ctlg"), older.ReplaceArguments("<LeftTitle>", "Main.ctlg"));
        }
    }
}
