/*
 * Exercises DiffToolPreferences and AutoSetup without starting any tool. The tests cover naming of
 * new and renamed tools and the rule that a slot holds only a tool selected for that role. They
 * also cover the range of MaximumParallelInstances, the Beyond Compare and WinMerge templates, the
 * round trip through Settings.Default, and the one-time setup from installation sets on first
 * read. Tests that change Settings.Default or the registered IInstallationSetManager restore them
 * in finally.
 */
using System;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ToolSupport;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.InstallationSets;
using torneTec.SystemDesk.Core.Special;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The diff tool preferences: tool names, which tool may fill which slot, templates of the
    /// supported tools, and how the preferences are kept in and first set up from the settings.
    /// </summary>
    [Collection(HostState.Name)]
    public class DiffToolPreferencesTests
    {
        [Fact]
        public void NewToolsGetFreeNamesAndRenamingRefusesTakenOrReservedNames()
        {
            var preferences = new DiffToolPreferences();
            var first = preferences.AddNewDiffTool();
            var second = preferences.AddNewDiffTool();
            var third = preferences.AddNewDiffTool();

            // The first new tool gets the base name, and later ones get " (n)" counting from 2.
            Assert.Equal(new[] { "New Tool", "New Tool (2)", "New Tool (3)" }, preferences.DiffTools.Select(t => t.Name));
            // A name that no tool uses comes back unchanged.
            Assert.Equal("Free", preferences.MakeNameUnique("Free"));

            // Setting a tool's own current name is allowed.
            second.Name = "New Tool (2)";
            // This name differs from "New Tool" only in case, and it is accepted.
            third.Name = "new tool";
            Assert.Equal("new tool", third.Name);
            // A name used by another tool, a blank name and the two reserved names must each
            // throw.
            foreach (var taken in new[] { "New Tool", " ", PreferencesResources.ToolName_None, PreferencesResources.ToolName_BinaryComparison })
            {
                Assert.ThrowsAny<Exception>(() => second.Name = taken);
            }

            // A rejected name leaves the previous name in place.
            Assert.Equal("New Tool (2)", second.Name);
            Assert.Equal("New Tool", first.Name);
        }

        [Fact]
        public void SlotsTakeOnlySelectedToolsAndLoseThemOnDeselectOrDelete()
        {
            var preferences = new DiffToolPreferences();
            var tool = preferences.AddNewDiffTool();
            var other = preferences.AddNewDiffTool();

            // Neither role is selected yet, so both slot assignments throw.
            Assert.ThrowsAny<Exception>(() => preferences.ArxmlComparisonTool = tool);
            Assert.ThrowsAny<Exception>(() => preferences.ArxmlViewerTool = tool);

            tool.IsComparisonToolSelected = true;
            tool.IsViewerToolSelected = true;
            other.IsComparisonToolSelected = true;
            // One tool may fill several slots at once.
            preferences.ArxmlComparisonTool = tool;
            preferences.CatalogComparisonTool = tool;
            preferences.DiagramComparisonTool = other;
            preferences.ArxmlViewerTool = tool;

            // Deselecting the comparison role clears every comparison slot holding this tool but
            // leaves its viewer slot.
            tool.IsComparisonToolSelected = false;
            Assert.Null(preferences.ArxmlComparisonTool);
            Assert.Null(preferences.CatalogComparisonTool);
            Assert.Same(other, preferences.DiagramComparisonTool);
            Assert.Same(tool, preferences.ArxmlViewerTool);

            // Deleting the tool clears the viewer slot it still held and removes it from the list.
            preferences.DeleteDiffTool(tool);
            Assert.Null(preferences.ArxmlViewerTool);
            Assert.Equal(new[] { other }, preferences.DiffTools);
        }

        /// <summary>
        /// Zero is rejected and 100 is accepted; after a rejection the test expects the value 1.
        /// </summary>
        [Theory]
        [InlineData(0u, false)]
        [InlineData(100u, true)]
        public void ParallelInstancesStayWithinOneToHundred(uint value, bool accepted)
        {
            var tool = new DiffComparisonTool();

            var error = Record.Exception(() => tool.MaximumParallelInstances = value);

            Assert.Equal(accepted, error == null);
            Assert.Equal(accepted ? value : 1u, tool.MaximumParallelInstances);
        }

        [Fact]
        public void BeyondCompareIsKnownByItsFileNameAndGetsCopiesOfItsTemplates()
        {
            var preferences = new DiffToolPreferences();
            var dir = Path.Combine(Path.GetTempPath(), "no such dir " + Guid.NewGuid());

            // The path need not exist, and the tool's name is the file name without its extension.
            var tool = AutoSetup.AddSupportedTool(preferences, SupportedToolType.BeyondCompare, Path.Combine(dir, "bcompare.EXE"));
            // This changes the first tool's array, so that the asserts on the second tool show it
            // received its own copy.
            tool.ComparisonTool.ExitCodesIdentical[0] = 99;
            var again = AutoSetup.AddSupportedTool(preferences, SupportedToolType.BeyondCompare, Path.Combine(dir, "BCompare.exe"));

            // The names keep the case of the picked file names, and the two are treated as
            // distinct.
            Assert.Equal(new[] { "bcompare", "BCompare" }, preferences.DiffTools.Select(t => t.Name));
            Assert.True(again.IsComparisonToolSelected && again.IsViewerToolSelected);
            // Both commands point at BComp.exe in the picked folder, not at the picked file.
            Assert.Equal(Path.Combine(dir, "BComp.exe"), again.ComparisonTool.Path);
            Assert.Equal(Path.Combine(dir, "BComp.exe"), again.ViewerTool.Path);
            // The 99 written into the first tool's array does not appear here.
            Assert.Equal(new[] { 1, 2 }, again.ComparisonTool.ExitCodesIdentical);
            Assert.Equal(new[] { 11, 13 }, again.ComparisonTool.ExitCodesDifferent);
            Assert.Contains("/quickcompare", again.ComparisonTool.CommandLineArguments);

            // A file name not recognized for the tool type throws on the path argument and adds no
            // tool, so the count stays 2.
            var error = Assert.Throws<ArgumentOutOfRangeException>(() =>
                AutoSetup.AddSupportedTool(preferences, SupportedToolType.BeyondCompare, Path.Combine(dir, "BCompare.exe.bak")));
            Assert.Equal("path", error.ParamName);
            Assert.Equal(2, preferences.DiffTools.Count);
        }

        [Fact]
        public void WinMergeIsAViewerOnlyAndKeepsThePickedPath()
        {
            var preferences = new DiffToolPreferences();
            var path = Path.Combine(Path.GetTempPath(), "no such dir " + Guid.NewGuid(), "WinMergeU.exe");

            // WinMerge fills only the viewer role and uses the picked path as it is.
            var tool = AutoSetup.AddSupportedTool(preferences, SupportedToolType.WinMerge, path);

            Assert.Equal("WinMergeU", tool.Name);
            Assert.False(tool.IsComparisonToolSelected);
            Assert.Null(tool.ComparisonTool.Path);
            Assert.True(tool.IsViewerToolSelected);
            Assert.Equal(path, tool.ViewerTool.Path);
            Assert.StartsWith("/u /s", tool.ViewerTool.CommandLineArguments);
        }

        [Fact]
        public void SettingsKeepToolsSharedBetweenListAndSlots()
        {
            var saved = Settings.Default.DiffToolPreferences;
            try
            {
                var preferences = new DiffToolPreferences();
                var tool = preferences.AddNewDiffTool();
                tool.IsComparisonToolSelected = true;
                tool.IsViewerToolSelected = true;
                tool.ComparisonTool.Path = "/usr/bin/cmp";
                tool.ComparisonTool.ExitCodesDifferent = new[] { 1, 3 };
                tool.ComparisonTool.TreatOtherExitCodesAs = DiffComparisonToolExitCodeInterpretation.MinorDifferences;
                tool.ComparisonTool.MaximumParallelInstances = 5;
                preferences.ArxmlComparisonTool = tool;
                preferences.CatalogViewerTool = tool;
                // WriteToSettings stores the preferences, and ReadFromSettings builds new objects
                // from them.
                preferences.WriteToSettings();

                var read = DiffToolPreferences.ReadFromSettings();

                var readTool = Assert.Single(read.DiffTools);
                Assert.Equal("New Tool", readTool.Name);
                // After reading, the list entry and both slots are one instance, not separate
                // copies.
                Assert.Same(readTool, read.ArxmlComparisonTool);
                Assert.Same(readTool, read.CatalogViewerTool);
                Assert.Null(read.DiagramComparisonTool);
                Assert.Equal("/usr/bin/cmp", readTool.ComparisonTool.Path);
                Assert.Equal(new[] { 1, 3 }, readTool.ComparisonTool.ExitCodesDifferent);
                Assert.Equal(DiffComparisonToolExitCodeInterpretation.MinorDifferences, readTool.ComparisonTool.TreatOtherExitCodesAs);
                Assert.Equal(5u, readTool.ComparisonTool.MaximumParallelInstances);

                // Deselecting on the read object still clears the slot, so the slot rules hold
                // after a round trip.
                readTool.IsComparisonToolSelected = false;
                Assert.Null(read.ArxmlComparisonTool);
            }
            finally
            {
                Settings.Default.DiffToolPreferences = saved;
            }
        }

        [Fact]
        public void FirstReadSetsUpTheInstalledCompareToolOnceAndStoresIt()
        {
            var saved = Settings.Default.DiffToolPreferences;
            var root = Path.Combine(Path.GetTempPath(), "compare install " + Guid.NewGuid());
            // Only the viewer executable is created; the Console executable that the comparison
            // path names is never written.
            var exe = Path.Combine(root, "Bin", "torneTecAutosarCompare.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            File.WriteAllText(exe, "");
            var build = ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersion;
            var installations = new InstallationSetManager();
            // One installation at a newer minor version and one at the build's major and minor
            // version. The asserts expect the one at root, whose Bin holds the executable.
            installations.Add("torneTecAutosarCompare", new Version(build.Major, build.Minor + 1, 0), root + " newer");
            installations.Add("torneTecAutosarCompare", new Version(build.Major, build.Minor, 7), root);
            ServiceProvider.Register<IInstallationSetManager>(installations);
            try
            {
                // An empty value makes the next read a first read.
                Settings.Default.DiffToolPreferences = "";

                var first = DiffToolPreferences.ReadFromSettings();
                // The second read has no installations to find, so its tool must come from what
                // the first read stored.
                ServiceProvider.Register<IInstallationSetManager>(new InstallationSetManager());
                var second = DiffToolPreferences.ReadFromSettings();

                foreach (var preferences in new[] { first, second })
                {
                    // Each read expects a single tool that fills both .arxml slots and none of the
                    // catalog slots.
                    var tool = Assert.Single(preferences.DiffTools);
                    Assert.Same(tool, preferences.ArxmlComparisonTool);
                    Assert.Same(tool, preferences.ArxmlViewerTool);
                    Assert.Null(preferences.CatalogComparisonTool);
                    Assert.Equal(Path.Combine(root, "Bin", "torneTecAutosarCompare.Console.exe"), tool.ComparisonTool.Path);
                    Assert.Equal(exe, tool.ViewerTool.Path);
                    Assert.Equal(new[] { 0 }, tool.ComparisonTool.ExitCodesIdentical);
                    Assert.Equal(new[] { 101 }, tool.ComparisonTool.ExitCodesMinorDifferences);
                    Assert.Equal(new[] { 100 }, tool.ComparisonTool.ExitCodesDifferent);
                }

                // Cleared again with an empty installation manager, the first read finds nothing
                // to set up.
                Settings.Default.DiffToolPreferences = "";
                Assert.Empty(DiffToolPreferences.ReadFromSettings().DiffTools);
            }
            finally
            {
                // Registering null removes the installation manager that this test added.
                ServiceProvider.Register<IInstallationSetManager>(null);
                Settings.Default.DiffToolPreferences = saved;
                Directory.Delete(root, true);
            }
        }
    }
}
