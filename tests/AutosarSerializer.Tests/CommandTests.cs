/*
 * Checks that view commands stay disabled while no view model is registered, even with an active
 * project in place, and that the ECU synchronization toggle reflects and stores its setting
 * through a BarCheckItem. The first test publishes a throwaway project as the active project. The
 * second test changes a shared setting. Each test saves the value it changes and restores it in
 * finally. The HostState collection keeps these tests from running in parallel with other tests
 * that use the same host state.
 */
using System;
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.DomainModel.Model;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// What the view commands' CanExecute rests on where no view model can be built here (the
    /// view models need WPF): without a registered view model no view command runs, and the ECU
    /// synchronization toggle follows its setting.
    /// </summary>
    [Collection(HostState.Name)]
    public class CommandTests
    {
        [Fact]
        public void ViewCommandsWaitForTheirViewModelWhateverElseHolds()
        {
            // The Guid in the folder name keeps projects from separate runs apart.
            var project = Project.Create(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "commands " + Guid.NewGuid()));
            // A project file with a Uri and an import/export file give each panel's command
            // something to act on.
            project.RootAUTOSAR.Value.AutosarProjectFiles.AddNew().Uri.Set("$(ProjectDir)/Main.arxml");
            project.ImportExportFiles.AddNew();
            var before = ComponentRegistry.TryGet<IProjectManager>();
            ComponentRegistry.Publish<IProjectManager>(new HostProjectManager { ActiveProject = project });
            try
            {
                // One command of each panel's base, whose own condition holds here.
                var commands = new AbstractCommand[] { new CheckForDifferencesCommand(), new ImportAllAutosarFilesCommand() };

                // The command's type name is the assertion message, so a failure names the command
                // that was enabled.
                Assert.All(commands, command => Assert.False(command.CanExecute(), command.GetType().Name));
                // No bar item is passed, and the test still expects the toggle to be executable.
                Assert.True(new SynchronizeEcuConfigurationsCommand(null).CanExecute());
            }
            finally
            {
                ComponentRegistry.Publish(before);
                // Project.Create was given a folder path, so the project file's directory is that
                // folder and is removed with everything in it.
                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(project.File.Value), true);
            }
        }

        [Fact]
        public void EcuSynchronizationToggleShowsAndStoresItsSetting()
        {
            // Settings.Default is shared by the whole process, so the value is saved here and
            // restored in finally.
            var saved = Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn;
            try
            {
                Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn = true;
                var item = new BarCheckItem();
                var command = new SynchronizeEcuConfigurationsCommand(item);
                // Constructing the command copies the current setting into the item's check state.
                Assert.True(item.IsChecked);

                item.IsChecked = false;
                // Execute stores the item's state: the item was unchecked just before, so the
                // setting becomes false.
                command.Execute();
                Assert.False(Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn);

                Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn = true;
                // UpdateCheckState reads the setting back, and the asserts expect both the item
                // and the command to show true again.
                command.UpdateCheckState();
                Assert.True(item.IsChecked);
                Assert.True(command.IsChecked);
            }
            finally
            {
                Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn = saved;
            }
        }
    }
}
