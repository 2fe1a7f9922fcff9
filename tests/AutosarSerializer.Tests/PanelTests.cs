using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The two panels' trees, built as the part builds them when a project opens, follow the
    /// project: IE files and groups come and go at the root, a new file's node follows its path,
    /// a file put into a group leaves it, and a new AUTOSAR project file reaches its root.
    /// </summary>
    [Collection(HostState.Name)]
    public class PanelTests
    {
        [Fact]
        public void TreesFollowTheProjectsFilesAndGroups()
        {
            var project = StartedComponent.NewProject(out _);
            using var ieFileViewModel = new ImportExportFileViewModel(project);
            var root = new RootTreeNode(project, ieFileViewModel);
            ieFileViewModel.Elements.Add(root);
            root.IsExpanded = true;

            var file = project.ImportExportFiles.AddNew();
            var group = project.ImportExportGroups.AddNew();
            Assert.Equal(new object[] { file, group }, root.Children.Select(node => node.Tag));
            var changed = new List<string>();
            ((INotifyPropertyChanged)root.FindChild(file)).PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            file.Path.Set("a.arxml");
            Assert.Contains("DisplayName", changed);
            file.Group.Set(group);
            Assert.Equal(new object[] { group }, root.Children.Select(node => node.Tag));
            project.ImportExportGroups.Remove(group);
            Assert.Empty(root.Children);

            var fileViewModel = new FileViewModel(project);
            var fileRoot = (FileRootTreeNode)fileViewModel.Elements[0];
            fileRoot.IsExpanded = true;
            var autosarProjectFile = project.RootAUTOSAR.Value.AutosarProjectFiles.AddNew();
            Assert.NotNull(fileRoot.FindChild(autosarProjectFile));
        }
    }
}
