/*
 * Drives the preferences page view model and the project file differences dialog view model
 * directly, with no window involved. The tests check what these view models write to
 * Settings.Default and the entries and commands they expose. Both tests change shared settings.
 * They save them first and restore them in finally.
 */
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.Dialog;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ViewModel;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// What the dialogs and the preferences page do through their view models, where these run
    /// without a window.
    /// </summary>
    [Collection(HostState.Name)]
    public class DialogViewModelTests
    {
        [Fact]
        public void PreferencesPutANewToolIntoAFileTypeSlotAndApplyItWithTheDefaultSchemaVersion()
        {
            string savedTools = Settings.Default.DiffToolPreferences;
            ArSchemas savedVersion = Settings.Default.DefaultAutosarProjectFileSchemaVersion;
            try
            {
                var page = new PreferenceViewModel(new DiffToolPreferences());
                // The new tool becomes page.Tool, which the following lines configure.
                page.NewToolConfigurationCommand.Execute(null);
                page.Tool.ComparisonToolExecutablePath = "/usr/bin/cmp";
                // A tool is not offered for a file-type slot until it is selected as a comparison
                // tool.
                Assert.DoesNotContain(page.Tool, page.FileTypeComparisonToolItems);
                page.Tool.IsComparisonToolSelected = true;
                // The tool is taken from the item list, which proves that it is offered now.
                page.CatalogComparisonTool = page.FileTypeComparisonToolItems.Single(tool => tool == page.Tool);
                page.DefaultSchemaVersion = page.DefaultSchemaVersionItems.Last();

                // Apply writes to Settings.Default, which is why the asserts read the preferences
                // back from the settings.
                page.Apply();

                Assert.Equal("/usr/bin/cmp", DiffToolPreferences.ReadFromSettings().CatalogComparisonTool.ComparisonTool.Path);
                // The items are strings, so the stored enum value is formatted the same way before
                // comparing.
                Assert.Equal(page.DefaultSchemaVersionItems.Last(),
                             AutosarSchemaProvider.SchemaVersionToString(Settings.Default.DefaultAutosarProjectFileSchemaVersion));
            }
            finally
            {
                Settings.Default.DiffToolPreferences = savedTools;
                Settings.Default.DefaultAutosarProjectFileSchemaVersion = savedVersion;
            }
        }

        [Fact]
        public void DifferencesDialogListsADifferingFileAndWritesTheSelectedOne()
        {
            var project = StartedComponent.NewProject(out string folder);
            // A minimal file on disk, which the test expects to differ from the form the project
            // writes for it.
            File.WriteAllText(Path.Combine(folder, "pf.arxml"), "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' " +
                "xsi:schemaLocation='http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd'><AR-PACKAGES/></AUTOSAR>");
            string list = Path.Combine(folder, "list.xml");
            File.WriteAllText(list, "<AutosarProjectFileList Version='2.0'><Project><AutosarProjectFile>pf.arxml</AutosarProjectFile></Project></AutosarProjectFileList>");
            // The list makes pf.arxml one of the project's project files.
            StartedComponent.Serializer.LoadAutosarProjectFileListFrom(list, true, false);
            string before = Settings.Default.DiffToolPreferences;
            // The dialog compares with whatever tool the settings name, so cmp is written there
            // before the dialog is built.
            ComparisonToolRunnerTests.CmpPreferences().WriteToSettings();
            try
            {
                var dialog = new AutosarProjectFileDifferencesDialogViewModel(project.GetAllNonDefaultAutosarProjectFiles());
                var entry = Assert.Single(dialog.Entries);
                Assert.NotEqual(Resources.ComparisonResult_Identical, entry.Result);
                // Nothing is selected yet, so writing the selection is disabled.
                Assert.False(dialog.WriteSelectionCommand.CanExecute(null));

                dialog.SelectedEntries.Add(entry);
                // After writing, the test expects the dialog to list the file again as identical,
                // leaving nothing for WriteDifferentCommand.
                dialog.WriteSelectionCommand.Execute(null);

                Assert.Equal(Resources.ComparisonResult_Identical, Assert.Single(dialog.Entries).Result);
                Assert.False(dialog.WriteDifferentCommand.CanExecute(null));
            }
            finally
            {
                Settings.Default.DiffToolPreferences = before;
            }
        }
    }
}
