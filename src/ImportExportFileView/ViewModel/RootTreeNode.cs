/*
 * Builds the top node of the import/export file tree for one project; its children are the
 * ungrouped files first, followed by every group. Two circular buffers hold collection-changed
 * events for packages and for elements. Their handlers refresh the tree only when the buffer has
 * entries, the node is loaded and the active project has no dialog open, and they empty the buffer
 * first. The node also supplies the context menu for creating, adding, importing and exporting
 * files. It handles drag and drop as well: dragged import/export files are taken out of their
 * group, and dropped file paths are added as existing files. Menu clicks and drops are forwarded
 * to the owning ImportExportFileViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel
{
    /// <summary>
    /// Root node for Project tree
    /// </summary>
    internal sealed partial class RootTreeNode : BaseElementTreeNode
    {
        #region Fields

        /// <summary>
        /// The handler only tests whether this buffer holds anything, so a capacity of two is
        /// enough to record that some package change arrived since the last refresh.
        /// </summary>
        private GuiFoundation.Helper.ReactiveExtensions.CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> packagesBuffer = new(2);
        /// <summary>
        /// Same role as packagesBuffer, for changes to the element collection.
        /// </summary>
        private GuiFoundation.Helper.ReactiveExtensions.CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> elementsBuffer = new(2);
        private IObservable<IList<EventPattern<NotifyCollectionChangedEventArgs>>> packagesChangedObservable;
        private IObservable<IList<EventPattern<NotifyCollectionChangedEventArgs>>> elementsChangedObservable;
        private IDisposable packagesChangedSubscription;
        private IDisposable elementsChangedSubscription;

        #endregion

        #region Properties

        /// <summary>
        /// Source of the children, Id and Tag. It is set to null at the end of Dispose, after which
        /// GetChildren yields nothing.
        /// </summary>
        private IProject Project { get; set; }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Creates a new RootNode
        /// </summary>
        /// <param name="project">Data model</param>
        /// <param name="viewModel">viewModel</param>
        public RootTreeNode(IProject project, GuiFoundation.Controls.TreeListControl.ViewModel viewModel)
            : base(viewModel)
        {
            Project = project;
            ConnectEvents();
        }

        #endregion

        #region Rx Reaction to changed ImportExportFile collection

        /// <summary>
        /// Reaction on changes of "Group" property
        /// </summary>
        private void GroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only import/export files count, and only when the changed property name equals that
            // file's Group property name; other property changes leave the tree as it is.
            var importExportFile = sender as IImportExportFile;
            if (importExportFile != null &&
                e.PropertyName == importExportFile.Group.PropertyName)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Reaction on change of elements collection
        /// </summary>
        /// <param name="eventPatterns">Event pattern.</param>
        private void ElementsCollectionChanged(IList<EventPattern<NotifyCollectionChangedEventArgs>> eventPatterns)
        {
            // The passed list is not used; whether to refresh depends only on what elementsBuffer
            // holds.
            ElementsCollectionChanged(elementsBuffer);
        }

        /// <summary>
        /// Reaction on change of packages collection
        /// </summary>
        /// <param name="eventPatterns">Event pattern.</param>
        private void ArPackagesCollectionChanged(IList<EventPattern<NotifyCollectionChangedEventArgs>> eventPatterns)
        {
            // The passed list is not used; whether to refresh depends only on what packagesBuffer
            // holds.
            ArPackagesCollectionChanged(packagesBuffer);
        }

        private void ArPackagesCollectionChanged(GuiFoundation.Helper.ReactiveExtensions.CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> buffer)
        {
            // Returning here leaves the buffered entries in place, so a later call made once the
            // node is loaded can still refresh.
            if (!IsLoaded)
            {
                return;
            }

            // A refresh also waits while no project is active or the active project has a dialog
            // open; the entries stay buffered until then.
            var project = ProjectManagerComponentAccess.ProjectManager.ActiveProject;
            if (project is null || project.IsDialogOpen())
            {
                return;
            }

            // Clearing before RefreshData means a single refresh uses up every change buffered so
            // far.
            if (buffer.Any())
            {
                // Refresh only if packages have changed.
                buffer.Clear();
                RefreshData();
            }
        }

        /// <summary>
        /// Same gating as the package handler: loaded node, active project without an open dialog,
        /// non-empty buffer.
        /// </summary>
        private void ElementsCollectionChanged(GuiFoundation.Helper.ReactiveExtensions.CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> buffer)
        {
            if (!IsLoaded)
            {
                return;
            }

            var project = ProjectManagerComponentAccess.ProjectManager.ActiveProject;
            if (project is null || project.IsDialogOpen())
            {
                return;
            }

            if (buffer.Any())
            {
                // Refresh files only if elements have changed.
                buffer.Clear();
                RefreshData();
            }
        }

        /// <summary>
        /// Drops pending package and element changes and, if the children are loaded, tells each
        /// direct FileTreeNode child to drop its own; group nodes are not visited here.
        /// </summary>
        internal void ClearRxObservers()
        {
            packagesBuffer.Clear();
            elementsBuffer.Clear();
            if (IsLoaded)
            {
                foreach (var fileTreeNode in Children.OfType<FileTreeNode>())
                {
                    fileTreeNode.ClearRxObservers();
                }
            }
        }

        #endregion

        /// <summary>
        /// Dispose model data that are constructed in this node.
        /// </summary>
        /// <param name="disposing">true, if we are disposing and not finalizing. Dispose managed objects only in this case</param>
        protected override void Dispose(bool disposing)
        {
            // Reactive state is released first, and Project is set to null only after base.Dispose
            // has run.
            elementsChangedObservable = null;
            packagesChangedObservable = null;
            packagesBuffer.Clear();
            packagesBuffer = null;
            elementsBuffer.Clear();
            elementsBuffer = null;

            base.Dispose(disposing);

            Project = null;
        }

        #region BaseElementTreeNode

        /// <summary>
        /// Get child nodes
        /// </summary>
        protected override IEnumerable<ITreeNode> GetChildren()
        {
            // Without a project, for example after Dispose, the node has no children.
            if (Project is not null)
            {
                // Only files with no group are listed directly under the root; grouped files are
                // not listed here, and all groups come after the ungrouped files.
                foreach (var file in Project.ImportExportFiles
                    .Where(file => file.Group.Value is null))
                {
                    yield return new FileTreeNode(this, Project.RootAUTOSAR.Value, file);
                }

                foreach (var group in Project.ImportExportGroups)
                {
                    yield return new GroupTreeNode(this, Project.RootAUTOSAR.Value, group);
                }
            }
        }

        /// <summary>
        /// Keeps the order used by GetChildren: an ungrouped file goes in front of the first group
        /// node, and a new group is appended at the end. Files that belong to a group, and any
        /// other entity, are ignored.
        /// </summary>
        protected override void AddChildElement(object entity)
        {
            var importExportFile = entity as IImportExportFile;
            var importExportGroup = entity as IImportExportGroup;
            if (importExportFile is not null &&
                importExportFile.Group.Value is null)
            {
                // Example: with children [F1, G1, G2], G1 is found at index 1, so adding F2 gives
                // [F1, F2, G1, G2]. With no group present, the file is appended.
                var groupNode = Children.FirstOrDefault(treeNode => treeNode is GroupTreeNode);
                if (groupNode is not null)
                {
                    var index = Children.IndexOf(groupNode);
                    Children.Insert(index, new FileTreeNode(this, Project.RootAUTOSAR.Value, importExportFile));
                }
                else
                {
                    Children.Add(new FileTreeNode(this, Project.RootAUTOSAR.Value, importExportFile));
                }
            }
            else if (importExportGroup is not null)
            {
                Children.Add(new GroupTreeNode(this, Project.RootAUTOSAR.Value, importExportGroup));
            }
        }

        /// <summary>
        /// Get the Id of this instance from the AUTOSAR data model.
        /// </summary>
        /// <remarks>
        /// The ID does not change between two data refreshes.
        /// </remarks>
        public override Guid Id => Project.SdId;

        /// <summary>
        /// Get image related to this instance shown in the gui tree.
        /// </summary>
        public override ImageSource ImageSource => AutosarSerializerImages.AUTOSARIeFiles.Source;

        /// <summary>
        /// Get or set the displayed label in the gui tree.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Properties.Resources.ControlBarTitleARFilesExplorer;
            }

            set
            {
                // The root label always comes from the resources, so renaming the root is
                // rejected.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the entity object of the node.
        /// </summary>
        public override object Tag => Project;

        /// <summary>
        /// Modify context menu of this node
        /// </summary>
        /// <param name="contextMenuItems">Context menu items.</param>
        public override void ModifyContextMenu(ItemCollection contextMenuItems)
        {
            // Builds the New submenu (File, Group) and the Add submenu (File), then, after a
            // separator, the import-all and export-all items.
            var menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemNew);
            menuItem.Items.AddMenuItem(Properties.Resources.MenuItemFile, CreateNewFileOnClick, AutosarSerializerImages.NewImportExportFile);
            menuItem.Items.AddMenuItem(Properties.Resources.MenuItemGroup, CreateNewGroupOnClick, AutosarSerializerImages.NewImportExportFileGroup);

            menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemAdd);
            menuItem.Items.AddMenuItem(Properties.Resources.MenuItemFile, AddExistingFileOnClick, AutosarSerializerImages.AddImportExportFile);
            contextMenuItems.AddSeparator();
            var tmp = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemImportAllFilesAndGroups, ImportAllFilesOnClick,
                AutosarSerializerImages.ImportImportExportFiles);
            // Import all and export all are disabled when the project has no import/export files,
            // which is the same test the matching commands use in CanExecute.
            tmp.IsEnabled = ((ImportExportFileViewModel)ViewModel).Project.ImportExportFiles.Any();

            tmp = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemExportAllFilesAndGroups, ExportAllFilesOnClick, AutosarSerializerImages.ExportImportExportFiles);
            tmp.IsEnabled = ((ImportExportFileViewModel)ViewModel).Project.ImportExportFiles.Any();
        }

        /// <summary>
        /// These click handlers cast ViewModel to ImportExportFileViewModel and forward the click,
        /// passing the same null arguments that the commands pass.
        /// </summary>
        private void ImportAllFilesOnClick(object sender, RoutedEventArgs e)
        {
            ((ImportExportFileViewModel)ViewModel).ImportAllFilesOnClick();
        }

        private void ExportAllFilesOnClick(object sender, RoutedEventArgs e)
        {
            ((ImportExportFileViewModel)ViewModel).ExportAllFilesOnClick();
        }

        private void CreateNewGroupOnClick(object sender, RoutedEventArgs e)
        {
            ((ImportExportFileViewModel)ViewModel).AddNewGroupOnClick();
        }

        private void AddExistingFileOnClick(object sender, RoutedEventArgs e)
        {
            ((ImportExportFileViewModel)ViewModel).AddExistingFileOnClick(null);
        }

        private void CreateNewFileOnClick(object sender, RoutedEventArgs e)
        {
            ((ImportExportFileViewModel)ViewModel).AddNewFileOnClick(null, null);
        }

        /// <summary>
        /// Tests whether dragging of ImportExportFiles causes changes in the model, if model changing is forbidden.
        /// </summary>
        /// <param name="e">DragEventArgs.</param>
        public override void DragOver(DragEventArgs e)
        {
            // When the view model forbids drag and drop, the effect is set to None and the event
            // is marked handled, so nothing else reacts.
            if (!((ImportExportFileViewModel)ViewModel).CanDoDragAndDrop())
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            // The checks run inside a user transaction. base.DragOver runs first, and the Move
            // effect set below can override what it chose.
            using (UserTransactionManager.CreateTransaction(
                       "DragOver(AutosarSerializer)",
                       "DragOver(AutosarSerializer)"))
            {
                base.DragOver(e);
                var data = new DataObjectWrapper(e.Data);
                // Two payloads are accepted: a list of import/export files whose drag source is
                // tagged as this view, and a standard file drop. An empty or wrongly typed list
                // keeps the effect chosen by base.DragOver, but the event is still marked handled.
                if (data.Has("CF_DragSource") && data["CF_DragSource"].Equals("AUTOSARImportExportFiles") &&
                    data.Has("CF_ImportExportFiles"))
                {
                    var importExportFiles = data["CF_ImportExportFiles"] as IList<IImportExportFile>;
                    if (importExportFiles is not null && importExportFiles.Count > 0)
                    {
                        e.Effects = DragDropEffects.Move;
                    }

                    e.Handled = true;
                }
                else if (data.Has(DataFormats.FileDrop))
                {
                    // A file drop whose data is not a string array is still marked handled, just
                    // without the Move effect.
                    if (data[DataFormats.FileDrop] is string[])
                    {
                        e.Effects = DragDropEffects.Move;
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Removes ImportExportFile from group.
        /// </summary>
        /// <param name="e">DragEventArgs.</param>
        public override void Drop(DragEventArgs e)
        {
            // Same gate as DragOver: when drag and drop is forbidden, nothing is changed.
            if (!((ImportExportFileViewModel)ViewModel).CanDoDragAndDrop())
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            // All group changes from one drop share a single modifying transaction.
            using (UserTransactionManager.CreateTransaction(
                       "SetImportExportFileGroup",
                       Properties.Resources.SetImportExportFileGroupTransaction,
                       UserTransactionType.Modifying,
                       false,
                       false))
            {
                var data = new DataObjectWrapper(e.Data);
                if (data.Has("CF_DragSource") && data["CF_DragSource"].Equals("AUTOSARImportExportFiles") &&
                    data.Has("CF_ImportExportFiles"))
                {
                    var importExportFiles = data["CF_ImportExportFiles"] as IList<IImportExportFile>;
                    if (importExportFiles is not null && importExportFiles.Count > 0)
                    {
                        foreach (var importExportFile in importExportFiles)
                        {
                            // Dropping on the root sets each file's group to null, which makes it
                            // ungrouped. A failed set displays its message, and the loop continues
                            // with the next file.
                            var result = importExportFile.Group.TrySet(null);
                            if (!result)
                                result.Message.Submit().Display();
                        }
                    }
                }
                else if (data.Has(DataFormats.FileDrop))
                {
                    var dropped = data[DataFormats.FileDrop];
                    if (dropped is string[] files)
                    {
                        // Adding the files is queued on the current dispatcher at Input priority,
                        // so it runs after this handler returns and its transaction has been
                        // disposed.
                        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Input,
                            new Action(() => ((ImportExportFileViewModel)ViewModel).AddExistingFiles(files, null)));
                    }
                }
            }

            // Every payload that gets past the gate is marked handled here, including payloads
            // that were not recognised.
            e.Handled = true;
        }

        #endregion
    }
}
