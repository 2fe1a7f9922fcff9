using System.IO;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.Dialog;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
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
        public void DifferencesDialogListsADifferingFileAndWritesTheSelectedOne()
        {
            var project = StartedComponent.NewProject(out string folder);
            File.WriteAllText(Path.Combine(folder, "pf.arxml"), "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' " +
                "xsi:schemaLocation='http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd'><AR-PACKAGES/></AUTOSAR>");
            string list = Path.Combine(folder, "list.xml");
            File.WriteAllText(list, "<AutosarProjectFileList Version='2.0'><Project><AutosarProjectFile>pf.arxml</AutosarProjectFile></Project></AutosarProjectFileList>");
            StartedComponent.Serializer.LoadAutosarProjectFileListFrom(list, true, false);
            string before = Settings.Default.DiffToolPreferences;
            ComparisonToolRunnerTests.CmpPreferences().WriteToSettings();
            try
            {
                var dialog = new AutosarProjectFileDifferencesDialogViewModel(project.GetAllNonDefaultAutosarProjectFiles());
                var entry = Assert.Single(dialog.Entries);
                Assert.NotEqual(Resources.ComparisonResult_Identical, entry.Result);
                Assert.False(dialog.WriteSelectionCommand.CanExecute(null));

                dialog.SelectedEntries.Add(entry);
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
