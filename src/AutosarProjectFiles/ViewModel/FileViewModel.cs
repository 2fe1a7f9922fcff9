/*
 * Presents a project's AUTOSAR roots as a tree of file nodes and turns the user's selection into
 * commands, context menus, keyboard shortcuts and drag data. The constructor adds the project's
 * main root node first, then one root node per ECU configuration, and keeps those ECU nodes in
 * step with the static ECU configuration collection through its change handler and Refresh. Focus
 * decides whether the selection handler is attached: GotFocus attaches it and LostFocus detaches
 * it and disables the move and sort commands. Bulk edits such as split, move, merge and flag
 * toggles run inside a user transaction, and split, move and merge also suspend tree updates while
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate;
using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Helper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.MenuControl;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Navigation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
    /// <summary>
    /// Tree view model whose top-level Elements are FileRootTreeNode instances, with the project's
    /// main root first and ECU configuration roots after it.
    /// </summary>
    internal sealed class FileViewModel : ArViewModel
    {
        #region Consts

        #endregion

        #region Events

        #endregion

        #region Fields

        #endregion

        #region Properties

        /// <summary>
        /// Set by the constructor and cleared on dispose, so members that read it must not run
        /// after disposal.
        /// </summary>
        internal IProject Project { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: the main root goes in at index zero, and the ECU roots follow it,
        /// which is the offset RefreshEcuConfigurationNodes relies on when it inserts.
        /// </summary>
        public FileViewModel(IProject project)
        {
            Project = project;
            AddNode(project.RootAUTOSAR.Value);
            ReloadEcuConfigurationNodes();

            // Subscribes to the static collection. The matching unsubscribe in Dispose keeps this
            // handler from running on a disposed instance.
            ProjectStatic.EcuConfigurations.CollectionChanged += EcuConfigurationsOnCollectionChanged;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override bool CanSort => true;

        /// <summary>
        /// Runs the base refresh first and then reconciles the ECU configuration root nodes against
        /// the project, without rebuilding the nodes that already match.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshEcuConfigurationNodes();
        }

        /// <summary>
        /// Wraps an AUTOSAR root in a new FileRootTreeNode, appends it to the end of Elements and
        /// connects its events only once it is in the tree.
        /// </summary>
        private void AddNode(IAutosar autosarRoot)
        {
            FileRootTreeNode root = new FileRootTreeNode(autosarRoot, this);
            Elements.Add(root);
            root.ConnectEvents();
        }

        /// <summary>
        /// Detaches the node from Elements and then disposes it. Every removal path in this class
        /// goes through here, or repeats these two steps.
        /// </summary>
        private void RemoveNode(TreeNode node)
        {
            Elements.Remove(node);
            node.Dispose();
        }

        /// <summary>
        /// Add and Remove are handled one item at a time. Every other action, such as Replace, Move
        /// or Reset, rebuilds all ECU nodes, because the handler cannot map those items to nodes
        /// one by one.
        /// </summary>
        private void EcuConfigurationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newItem in notifyCollectionChangedEventArgs.NewItems)
                {
                    // Each new item is appended at the end of Elements, after any existing ECU
                    // nodes, whatever its index in the source collection.
                    AddNode((IAutosar)newItem);
                }
            }
            else if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var oldItem in notifyCollectionChangedEventArgs.OldItems)
                {
                    // The node is matched by comparing its Tag with the removed item. A removed
                    // item with no matching node is ignored.
                    TreeNode node = Elements.Cast<TreeNode>().FirstOrDefault(n => n.Tag == oldItem);
                    if (node != null)
                    {
                        RemoveNode(node);
                    }
                }
            }
            else
            {
                // Reload on all other changes
                ReloadEcuConfigurationNodes();
            }
        }

        /// <summary>
        /// Drops every top-level node whose Tag is an ECU configuration, then appends one node per
        /// project ECU configuration in project order. The main root survives because its Tag is
        /// not an ECU configuration.
        /// </summary>
        private void ReloadEcuConfigurationNodes()
        {
            // Works on a snapshot, because RemoveNode changes Elements while the loop runs.
            foreach (TreeNode element in Elements.ToList())
            {
                if (element.Tag is IEcuConfiguration)
                {
                    RemoveNode(element);
                }
            }

            foreach (var ecu in Project.EcuConfigurations)
            {
                AddNode(ecu);
            }
        }

        /// <summary>
        /// Reconciles ECU root nodes by Id instead of recreating them all, so matching nodes keep
        /// their state. It does nothing when Elements or the project's ECU configurations are
        /// missing.
        /// </summary>
        internal void RefreshEcuConfigurationNodes()
        {
            if (Elements == null)
            {
                return;
            }

            if (Project?.EcuConfigurations != null)
            {
                // These nodes are temporary and are built only to get each configuration's Id.
                // Each one is disposed in the loop below.
                var ecuConfigurationNodes = Project.EcuConfigurations.Select(item => new FileRootTreeNode(item, this)).ToList();
                // Lookup of the ECU nodes already in the tree, keyed by Id. ToDictionary throws if
                // two existing nodes share an Id.
                var rootNodesAboveSeparator = Elements
                    .OfType<FileRootTreeNode>()
                    .Where(node => node.Autosar is IEcuConfiguration)
                    .ToDictionary(k => k.Id, v => v);

                foreach (FileRootTreeNode ecuConfigurationNode in ecuConfigurationNodes)
                {
                    // For example, the project has configurations [A, B, C] and the tree holds
                    // root, A and C. B is missing from the lookup, so a node for it goes in at
                    // IndexOf(B) + 1 = 2, just after A. A and C are only removed from the lookup.
                    if (!rootNodesAboveSeparator.ContainsKey(ecuConfigurationNode.Id))
                    {
                        // Add
                        FileRootTreeNode n = new FileRootTreeNode(ecuConfigurationNode.Autosar, this);
                        // The offset of one leaves room for the main root node at index zero. A
                        // fresh node is created here because the temporary node is disposed below.
                        Elements.Insert(Project.EcuConfigurations.IndexOf((IEcuConfiguration)ecuConfigurationNode.Autosar) + 1, n);
                        n.ConnectEvents();
                    }
                    else
                    {
                        // Remove from lookup
                        rootNodesAboveSeparator.Remove(ecuConfigurationNode.Id);
                    }

                    // The temporary node is disposed whether or not a tree node was created for
                    // its configuration.
                    ecuConfigurationNode.Dispose();
                }

                // Any node left in the lookup belongs to a configuration the project no longer
                // has, so it is disposed and taken out of the tree.
                foreach (var remainingNode in rootNodesAboveSeparator.Values)
                {
                    remainingNode.Dispose();
                    Elements.Remove(remainingNode);
                }

                // Cleanup
                ecuConfigurationNodes.Clear();
                rootNodesAboveSeparator.Clear();
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // The base dispose runs first. The managed cleanup that follows runs only on an
            // explicit dispose.
            base.Dispose(disposing);
            if (disposing)
            {
                ProjectStatic.EcuConfigurations.CollectionChanged -= EcuConfigurationsOnCollectionChanged;

                // LostFocus disables the serializer commands and detaches the selection handler,
                // so nothing here still points at this instance.
                LostFocus();
                Project = null;
            }
        }

        /// <inheritdoc />
        public override void GotFocus()
        {
            base.GotFocus();
            // Removing before adding keeps the handler attached once, even when GotFocus is called
            // several times without a LostFocus in between.
            SelectionChanged -= FileViewModelSelectionChanged;
            SelectionChanged += FileViewModelSelectionChanged;
            OnSelectionChanged();
        }

        /// <inheritdoc />
        public override void LostFocus()
        {
            base.LostFocus();
            // The move and sort commands belong to the shared serializer part, so they are
            // switched off whenever this view loses focus.
            DisableCommands();
            SelectionChanged -= FileViewModelSelectionChanged;
        }

        private void DisableCommands()
        {
            // The component access is cast to the concrete part type to reach its command objects.
            var serializer = (AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer;
            serializer.MoveUpCommand.SetCanExecute(false);
            serializer.MoveDownCommand.SetCanExecute(false);
            serializer.SortCommand.SetCanExecute(false);
        }

        /// <summary>
        /// Sets the shared command states from the current selection. It is called only after the
        /// empty-selection case has been handled.
        /// </summary>
        private void RefreshCommands()
        {
            var serializer = (AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer;

            // Move up and move down need every selected node to be a file node that is not the
            // default file. One root node or one default file in the selection disables both.
            if (SelectedElementsInternal.All(tn => tn is ArFileTreeNode { IsDefaultFile: false }))
            {
                serializer.MoveUpCommand.SetCanExecute(true);
                serializer.MoveDownCommand.SetCanExecute(true);
            }
            else
            {
                serializer.MoveUpCommand.SetCanExecute(false);
                serializer.MoveDownCommand.SetCanExecute(false);
            }

            // Sorting is offered only for exactly one selected root node.
            if (SelectedElementsInternal.Count == 1 && SelectedElementsInternal[0] is FileRootTreeNode)
            {
                serializer.SortCommand.SetCanExecute(true);
            }
            else
            {
                serializer.SortCommand.SetCanExecute(false);
            }
        }

        /// <summary>
        /// Publishes the selected tags as the global selection, records a navigation step and
        /// updates the commands. An empty selection clears the global selection and disables the
        /// commands.
        /// </summary>
        private void FileViewModelSelectionChanged(object sender, EventArgs e)
        {
            if (SelectedElementsInternal == null || SelectedElementsInternal.Count < 1)
            {
                ProjectManager.GloballySelectedObjects = null;

                DisableCommands();
                return;
            }

            // Leaves out disposed nodes and nodes with no Tag. The query is deferred, so it runs
            // again for Any, Select and FirstOrDefault below.
            var availableSelection = SelectedElementsInternal.Where(item => !item.IsDisposed && item.Tag != null);

            // When every selected node is filtered out, the global selection becomes null rather
            // than an empty array.
            ProjectManager.GloballySelectedObjects = availableSelection.Any() ? availableSelection.Select(node => node.Tag).ToArray() : null;

            var firstOrDefault = availableSelection.FirstOrDefault();
            if (firstOrDefault != null)
            {
                // Only the first usable node is recorded, together with the callback that later
                // navigates back to it.
                NavigationManager.AddToNavigationHistory(new TreeNodeNavigationElement(firstOrDefault), NavigateToElement);
            }

            RefreshCommands();
        }

        /// <summary>
        /// Navigation callback. A null element throws, and an element that is not a
        /// NavigationElement returns false without trying to locate it.
        /// </summary>
        private bool NavigateToElement(object element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element is NavigationElement navigationElement && ((AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer).LocateAutosarProjectFileByNavigationElement(navigationElement);
        }

        /// <inheritdoc />
        public override void ModifyContextMenu(ItemCollection contextMenuItems)
        {
            // Builds the menu in two stages: entries for a multi-node selection of roots or of
            // files, then the ability entries the nodes provide through their interfaces.
            base.ModifyContextMenu(contextMenuItems);

            // The multi-selection stage is decided by the first node's type. If the first node is
            // a root, the entries appear only when all nodes are roots; a mixed selection adds
            // nothing here.
            if (SelectedElementsInternal.Count > 1)
            {
                if (SelectedElementsInternal[0] is FileRootTreeNode)
                {
                    if (SelectedElementsInternal.All(x => x is FileRootTreeNode))
                    {
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ReadAllAutosarProjectFiles, ReadRootSelection, AutosarSerializerImages.ReadAutosarProjectFiles);
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_WriteAllAutosarProjectFiles, WriteRootSelection, AutosarSerializerImages.WriteAutosarProjectFiles);
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_CheckForDifferences, CheckForDifferences, AutosarSerializerImages.ShowDifferences);

                        MenuHelper.AddSeparator(contextMenuItems);

                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Validate, ValidateClick, AutosarSerializerImages.IconValidateBranch, Resources.Gesture_Validate).ToolTip = Resources.ToolTip_ValidateAssignedElements;

                    }
                }
                else if (SelectedElementsInternal[0] is ArFileTreeNode)
                {
                    // Read, write, differences, delete and validate need every selected file to be
                    // a non-default file.
                    if (SelectedElementsInternal.All(x => x is ArFileTreeNode { IsDefaultFile: false }))
                    {
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ReadAutosarProjectFiles, ReadAutosarProjectFileSelection, AutosarSerializerImages.ReadAutosarProjectFiles);
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_WriteAutosarProjectFiles, WriteAutosarProjectFileSelection, AutosarSerializerImages.WriteAutosarProjectFiles);
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_CheckForDifferences, CheckForDifferences, AutosarSerializerImages.ShowDifferences);

                        MenuHelper.AddSeparator(contextMenuItems);

                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_DeleteFromProject, DeleteArFileFromProject, AutosarSerializerImages.Delete, Resources.Gesture_Delete);

                        MenuHelper.AddSeparator(contextMenuItems);

                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Validate, ValidateClick, AutosarSerializerImages.IconValidateBranch, Resources.Gesture_Validate).ToolTip = Resources.ToolTip_ValidateAssignedElements;

                        MenuHelper.AddSeparator(contextMenuItems);
                    }

                    // Managing assignments is offered for any multi-selection that starts with a
                    // file node, default files included. Only the file nodes in the selection are
                    // passed on.
                    MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ManageAutosarProjectFileAssignments, (sender, e) =>
                    {
                        ManageAutosarProjectFileAssignments(SelectedElementsInternal.OfType<ArFileTreeNode>().Select(o => o.AutosarProjectFile));
                    }, AutosarSerializerImages.ManageAutosarProjectFileAssignments);

                    if (SelectedElementsInternal.All(x => x is ArFileTreeNode { IsDefaultFile: false }))
                    {
                        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Properties, MultiPropertiesClick);
                    }
                }
            }

            // Every selected node has to opt in to the ability menu. All is also true for an empty
            // selection, in which case the arrays below are empty and no entries are added.
            if (SelectedElementsInternal.All(e => e is IUseViewModelContextMenu))
            {
                IFlagsTreeNode[] flagsTreeNodes = SelectedElementsInternal.OfType<IFlagsTreeNode>().ToArray();
                IMergeHereTreeNode[] mergeHereTreeNodes = SelectedElementsInternal.OfType<IMergeHereTreeNode>().ToArray();
                IMoveToTreeNode[] moveToTreeNodes = SelectedElementsInternal.OfType<IMoveToTreeNode>().ToArray();
                ISplitToTreeNode[] splitToTreeNodes = SelectedElementsInternal.OfType<ISplitToTreeNode>().ToArray();

                // Only the first node implementing each of these three interfaces is used.
                ILocateInOtherAutosarProjectFile locateInAutosarProjectFileTreeNode = SelectedElementsInternal.OfType<ILocateInOtherAutosarProjectFile>().FirstOrDefault();
                ILocateInProjectManager locateInProjectManagerTreeNode = SelectedElementsInternal.OfType<ILocateInProjectManager>().FirstOrDefault();
                IManageAssignments manageAssignmentsTreeNode = SelectedElementsInternal.OfType<IManageAssignments>().FirstOrDefault();

                // The Locate submenu is built only for a single selection, since its actions
                // target one node.
                if (SelectedElementsInternal.Count == 1)
                {
                    MenuItem locateMenuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Locate);

                    if (locateInProjectManagerTreeNode != null)
                    {
                        MenuHelper.AddMenuItem(locateMenuItem.Items, Resources.MenuItemLocateInProjectManager, (sender, e) => { locateInProjectManagerTreeNode.LocateInProjectManager(); }, DomainImages.Project);
                    }

                    if (locateInAutosarProjectFileTreeNode != null)
                    {
                        // Other files are listed by their short-name sort key. Each menu item
                        // captures its own file for the click handler.
                        foreach (IAutosarProjectFile autosarProjectFile in locateInAutosarProjectFileTreeNode
                                     .GetOtherAutosarProjectFiles()
                                     .OrderBy(mf => mf.GetShortDisplayNameSortKey()))
                        {
                            MenuItem menuItem = MenuHelper.AddMenuItem(locateMenuItem.Items, string.Format(Resources.MenuItem_LocateElementInAutosarProjectFile, autosarProjectFile.GetShortDisplayName().EscapeForWpfLabel()), (sender, e) => { locateInAutosarProjectFileTreeNode.LocateInOtherAutosarProjectFile(autosarProjectFile); }, AutosarSerializerImages.AutosarProjectFiles);
                            menuItem.ToolTip = autosarProjectFile.Uri.Value;
                        }
                    }

                    // The submenu is still shown when it has no targets, but disabled.
                    locateMenuItem.IsEnabled = locateMenuItem.Items.Count > 0;

                    MenuHelper.AddSeparator(contextMenuItems);
                }

                if (flagsTreeNodes.Length > 0)
                {
                    int total = flagsTreeNodes.Length;

                    // Main Split Carrier
                    int mainCount = flagsTreeNodes.Count(o => o.IsMainSplitCarrier);

                    // The click sets the flag on every node, to true unless all nodes already have
                    // it. For example, with 3 nodes and 1 main carrier, the click sets all 3 to
                    // true.
                    MenuItem mascarMenuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_MainSplitCarrier, (sender, e) => ToggleMainSplitCarrier(flagsTreeNodes, mainCount != total));
                    mascarMenuItem.ToolTip = GetMainSplitCarrierMenuItemToolTip(flagsTreeNodes);
                    mascarMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

                    // When every node is already a main carrier, the item is checked and disabled,
                    // so this menu offers no way to clear the flag. A mixed selection shows the
                    // indeterminate null checkbox state.
                    if (mainCount == total)
                    {
                        mascarMenuItem.Icon = new MenuItemCheckBox(true);
                        mascarMenuItem.IsEnabled = false;
                    }
                    else if (mainCount == 0)
                    {
                        mascarMenuItem.Icon = new MenuItemCheckBox(false);
                    }
                    else
                    {
                        mascarMenuItem.Icon = new MenuItemCheckBox(null);
                    }

                    // Active Split Carrier
                    int activeCount = flagsTreeNodes.Count(o => o.IsActiveSplitCarrier);

                    // Unlike the main carrier item, this one stays enabled when it is fully
                    // checked. With all 3 of 3 nodes active, a click sets all of them to false.
                    MenuItem ascarMenuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ActiveSplitCarrier, (sender, e) => ToggleActiveSplitCarrier(flagsTreeNodes, activeCount != total));
                    ascarMenuItem.ToolTip = GetActiveSplitCarrierMenuItemToolTip(flagsTreeNodes);
                    ascarMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

                    if (activeCount == total)
                    {
                        ascarMenuItem.Icon = new MenuItemCheckBox(true);
                    }
                    else if (activeCount == 0)
                    {
                        ascarMenuItem.Icon = new MenuItemCheckBox(false);
                    }
                    else
                    {
                        ascarMenuItem.Icon = new MenuItemCheckBox(null);
                    }

                    MenuHelper.AddSeparator(contextMenuItems);
                }

                // Split and Move list only the files that every selected node accepts, so one node
                // that refuses a file removes that file for the whole selection.
                if (splitToTreeNodes.Length > 0)
                {
                    MenuItem splitToMenuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_SplitTo);
                    splitToMenuItem.ToolTip = Resources.ToolTip_SplitTo;
                    splitToMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

                    IEnumerable<IAutosarProjectFile> files = Project.GetAllAutosarProjectFiles()
                        .Where(mf => splitToTreeNodes.All(tn => tn.CanSplitToAutosarProjectFile(mf)))
                        .OrderBy(mf => mf.GetShortDisplayNameSortKey());
                    foreach (IAutosarProjectFile autosarProjectFile in files)
                    {
                        // The file's icon comes from casting it to IContainsIcons, and that cast
                        // throws if a file does not implement the interface.
                        MenuItem menuItem = MenuHelper.AddMenuItem(splitToMenuItem.Items, autosarProjectFile.GetShortDisplayName().EscapeForWpfLabel(), (sender, e) => SplitTo(splitToTreeNodes, autosarProjectFile), ((IContainsIcons)autosarProjectFile).ActualWpfImage);
                        menuItem.ToolTip = autosarProjectFile.Uri.Value;
                    }

                    // Disabled rather than hidden when no file is accepted, and the tooltip stays
                    // visible through ShowOnDisabledProperty.
                    splitToMenuItem.IsEnabled = splitToMenuItem.Items.Count > 0;
                }

                if (moveToTreeNodes.Length > 0)
                {
                    MenuItem moveToMenuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_MoveTo);
                    moveToMenuItem.ToolTip = Resources.ToolTip_MoveTo;
                    moveToMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

                    IEnumerable<IAutosarProjectFile> files = Project.GetAllAutosarProjectFiles()
                        .Where(mf => moveToTreeNodes.All(tn => tn.CanMoveToAutosarProjectFile(mf)))
                        .OrderBy(mf => mf.GetShortDisplayNameSortKey());
                    foreach (IAutosarProjectFile autosarProjectFile in files)
                    {
                        MenuItem menuItem = MenuHelper.AddMenuItem(moveToMenuItem.Items, autosarProjectFile.GetShortDisplayName().EscapeForWpfLabel(), (sender, e) => MoveTo(moveToTreeNodes, autosarProjectFile), ((IContainsIcons)autosarProjectFile).ActualWpfImage);
                        menuItem.ToolTip = autosarProjectFile.Uri.Value;
                    }

                    moveToMenuItem.IsEnabled = moveToMenuItem.Items.Count > 0;
                }

                if (mergeHereTreeNodes.Length > 0)
                {
                    MenuItem mergeHereMenuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_MergeHere, (sender, e) => MergeHere(mergeHereTreeNodes));
                    mergeHereMenuItem.ToolTip = Resources.ToolTip_MergeHere;
                    mergeHereMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

                    // The item is enabled if at least one node can merge. MergeHere then checks
                    // each node again and skips those that cannot.
                    mergeHereMenuItem.IsEnabled = mergeHereTreeNodes.Any(tn => tn.CanMergeHere());
                }

                if (manageAssignmentsTreeNode != null)
                {
                    MenuHelper.AddSeparator(contextMenuItems);

                    MenuItem item = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ManageAutosarProjectFileAssignments, (sender, e) => { manageAssignmentsTreeNode.ManageAssignments(); }, AutosarSerializerImages.ManageAutosarProjectFileAssignments);
                    // The assignments entry is shown in bold so it stands out in the menu.
                    item.FontWeight = FontWeights.Bold;
                }
            }
        }

        /// <summary>
        /// Starts from the fixed main carrier tooltip. When some node is not a main carrier and at
        /// least one node reports a different carrier file, it adds a line naming that file, or the
        /// multiple-files text when UniqueOrDefault returns null.
        /// </summary>
        private static string GetMainSplitCarrierMenuItemToolTip(IFlagsTreeNode[] flagsTreeNodes)
        {
            string preventiveToolTip = Resources.ToolTip_MainSplitCarrier;

            if (flagsTreeNodes.Any(o => !o.IsMainSplitCarrier))
            {
                IEnumerable<IAutosarProjectFile> different = flagsTreeNodes.Select(o => o.DifferentMainSplitCarrier).Where(o => o != null);
                if (different.Any())
                {
                    IAutosarProjectFile current = different.UniqueOrDefault();
                    preventiveToolTip += Environment.NewLine + string.Format(Resources.ToolTip_CurrentlyX, current?.GetShortDisplayName() ?? Resources.ToolTip_CurrentlyX_Multiple);
                }
            }

            return preventiveToolTip;
        }

        /// <summary>
        /// Same rule as the main carrier tooltip, but applied to the active carrier flag and its
        /// reported different file.
        /// </summary>
        private static string GetActiveSplitCarrierMenuItemToolTip(IFlagsTreeNode[] flagsTreeNodes)
        {
            string preventiveToolTip = Resources.ToolTip_ActiveSplitCarrier;

            if (flagsTreeNodes.Any(o => !o.IsActiveSplitCarrier))
            {
                IEnumerable<IAutosarProjectFile> different = flagsTreeNodes.Select(o => o.DifferentActiveSplitCarrier).Where(o => o != null);
                if (different.Any())
                {
                    IAutosarProjectFile current = different.UniqueOrDefault();
                    preventiveToolTip += Environment.NewLine + string.Format(Resources.ToolTip_CurrentlyX, current?.GetShortDisplayName() ?? Resources.ToolTip_CurrentlyX_Multiple);
                }
            }

            return preventiveToolTip;
        }

        /// <summary>
        /// Passes all files to the dialog and takes the root from the first one. An empty sequence
        /// opens nothing.
        /// </summary>
        private void ManageAutosarProjectFileAssignments(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            IAutosarProjectFile[] files = autosarProjectFiles.ToArray();
            if (files.Length > 0)
            {
                AutosarSerializerComponentAccess.AutosarSerializer.ShowAutosarProjectFileAssignmentsDialog(files[0].RootAutosar, files);
            }
        }

        /// <summary>
        /// The root comes from the first assigned file, and First throws if the splittable has no
        /// file references.
        /// </summary>
        internal void ManageAutosarProjectFileAssignments(ISplittable splittable, IAutosarProjectFile autosarProjectFile)
        {
            AutosarSerializerComponentAccess.AutosarSerializer.ShowAutosarProjectFileAssignmentsDialog(splittable.GetAutosarProjectFileRefs().First().RootAutosar, new SplittableInAutosarProjectFile(splittable, autosarProjectFile), null);
        }

        /// <summary>
        /// Same as the splittable overload, but for a reference. First throws if the reference has
        /// no file references.
        /// </summary>
        internal void ManageAutosarProjectFileAssignments(SplittableAutosarReferenceId reference, IAutosarProjectFile autosarProjectFile)
        {
            AutosarSerializerComponentAccess.AutosarSerializer.ShowAutosarProjectFileAssignmentsDialog(reference.GetAutosarProjectFileRefs().First().RootAutosar, new SplittableRefInAutosarProjectFile(reference, autosarProjectFile), null);
        }

        private void ToggleActiveSplitCarrier(IEnumerable<IFlagsTreeNode> treeNodes, bool toState)
        {
            // The using declaration keeps the transaction open until the method returns, so all
            // flag changes fall in one transaction.
            using var transaction = UserTransactionManager.CreateTransaction("ToggleActiveSplitCarrier(AutosarSerializer)", Resources.Transaction_ToggleAutosarProjectFileActiveSplitCarrier);
            foreach (IFlagsTreeNode treeNode in treeNodes)
            {
                treeNode.IsActiveSplitCarrier = toState;
            }
        }

        private void ToggleMainSplitCarrier(IEnumerable<IFlagsTreeNode> treeNodes, bool toState)
        {
            using var transaction = UserTransactionManager.CreateTransaction("ToggleMainSplitCarrier(AutosarSerializer)", Resources.Transaction_ToggleMainSplitCarrier);
            foreach (IFlagsTreeNode treeNode in treeNodes)
            {
                treeNode.IsMainSplitCarrier = toState;
            }
        }

        /// <summary>
        /// Assigns each node to the target file inside one transaction. Afterwards it locates and
        /// selects only the first result that can be located.
        /// </summary>
        private void SplitTo(IEnumerable<ISplitToTreeNode> treeNodes, IAutosarProjectFile target)
        {
            ILocateableInAutosarProjectFile locateableInAutosarProjectFileResult = null;

            using (UserTransactionManager.CreateTransaction("SplitTo(AutosarSerializer)", Resources.Transaction_AssignToAutosarProjectFile))
            {
                // Tree updates are suspended during the batch and resumed in the finally block, so
                // a failing node still leaves updates running again.
                SuspendUpdate();

                try
                {
                    foreach (ISplitToTreeNode treeNode in treeNodes)
                    {
                        treeNode.SplitToAutosarProjectFile(target);
                        // The ?? keeps the first non-null locateable and ignores the ones after
                        // it.
                        locateableInAutosarProjectFileResult = locateableInAutosarProjectFileResult ?? treeNode.GetLocateable();
                    }
                }
                finally
                {
                    ResumeUpdate(true);
                }
            }

            // Only select one
            if (locateableInAutosarProjectFileResult != null)
            {
                // Selection happens after the transaction has been disposed and updates have
                // resumed, so it works on the rebuilt tree.
                locateableInAutosarProjectFileResult.LocateAndSelectInAutosarProjectFile(target);
            }
        }

        /// <summary>
        /// Same flow as SplitTo, but each node is moved to the target file.
        /// </summary>
        private void MoveTo(IEnumerable<IMoveToTreeNode> treeNodes, IAutosarProjectFile target)
        {
            ILocateableInAutosarProjectFile locateableInAutosarProjectFileResult = null;

            using (UserTransactionManager.CreateTransaction("MoveTo(AutosarSerializer)", Resources.Transaction_AssignToAutosarProjectFile))
            {
                SuspendUpdate();

                try
                {
                    foreach (IMoveToTreeNode treeNode in treeNodes)
                    {
                        treeNode.MoveToAutosarProjectFile(target);
                        locateableInAutosarProjectFileResult = locateableInAutosarProjectFileResult ?? treeNode.GetLocateable();
                    }
                }
                finally
                {
                    ResumeUpdate(true);
                }
            }

            // Only select one
            if (locateableInAutosarProjectFileResult != null)
            {
                locateableInAutosarProjectFileResult.LocateAndSelectInAutosarProjectFile(target);
            }
        }

        /// <summary>
        /// Merges the eligible nodes in one transaction with tree updates suspended, and selects
        /// nothing afterwards.
        /// </summary>
        private void MergeHere(IEnumerable<IMergeHereTreeNode> treeNodes)
        {
            using (UserTransactionManager.CreateTransaction("MergeHere(AutosarSerializer)", Resources.Transaction_AssignToAutosarProjectFile))
            {
                SuspendUpdate();

                try
                {
                    foreach (IMergeHereTreeNode treeNode in treeNodes)
                    {
                        // Needed because the menu item is enabled when any node can merge, not
                        // only when all can.
                        if (treeNode.CanMergeHere())
                        {
                            treeNode.MergeHere();
                        }
                    }
                }
                finally
                {
                    ResumeUpdate(true);
                }
            }
        }

        private void MultiPropertiesClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // Default files are filtered out here, even though the menu that calls this only
            // appears when no default file is selected.
            AutosarSerializerComponentAccess.AutosarSerializer.ShowMultiAutosarProjectFileProperties(SelectedElementsInternal.OfType<ArFileTreeNode>().Select(tn => tn.AutosarProjectFile).Where(f => !f.IsDefaultFile));
        }

        /// <summary>
        /// Collects files from either an all-root selection or an all-non-default-file selection.
        /// Any other selection opens the dialog with an empty list.
        /// </summary>
        private void CheckForDifferences(object sender, RoutedEventArgs e)
        {
            List<IAutosarProjectFile> arFiles = new List<IAutosarProjectFile>();
            if (SelectedElementsInternal.All(x => x is FileRootTreeNode))
            {
                foreach (FileRootTreeNode fileRootTreeNode in SelectedElementsInternal.Cast<FileRootTreeNode>())
                {
                    // The root branch adds every file of each selected root and does not filter
                    // out default files.
                    arFiles.AddRange(fileRootTreeNode.Autosar.AutosarProjectFiles);
                }
            }
            else if (SelectedElementsInternal.All(x => x is ArFileTreeNode { IsDefaultFile: false }))
            {
                foreach (ArFileTreeNode fileRootTreeNode in SelectedElementsInternal.Cast<ArFileTreeNode>())
                {
                    arFiles.Add(fileRootTreeNode.AutosarProjectFile);
                }
            }

            AutosarSerializerComponentAccess.AutosarSerializer.ShowDifferencesDialog(arFiles);
        }

        /// <summary>
        /// Saves every non-default file under the selected roots, asking for confirmation each
        /// time. A null event argument is allowed.
        /// </summary>
        private void WriteRootSelection(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction("WriteRootSelection(ARView)", Resources.Transaction_WriteAllAutosarProjectFiles, UserTransactionType.Default, false, false))
            {
                // get all selected arFiles from the root nodes
                List<IAutosarProjectFile> arFiles = SelectedElementsInternal
                    .OfType<FileRootTreeNode>()
                    .Select(n => n.Autosar)
                    .SelectMany(ar => ar.AutosarProjectFiles)
                    .Where(mf => !mf.IsDefaultFile)
                    .ToList();

                AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFiles(arFiles, RequestConfirmation.Always);
                if (e != null)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Loads every non-default file under the selected roots, asking for confirmation each
        /// time.
        /// </summary>
        private void ReadRootSelection(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction("ReadRootSelection(ARView)", Resources.Transaction_ReadAllAutosarProjectFiles, UserTransactionType.Default, false, false))
            {
                // get all selected arFiles from the root nodes
                List<IAutosarProjectFile> arFiles = SelectedElementsInternal.OfType<FileRootTreeNode>()
                    .Select(n => n.Autosar)
                    .SelectMany(ar => ar.AutosarProjectFiles)
                    .Where(mf => !mf.IsDefaultFile)
                    .ToList();

                AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(arFiles, RequestConfirmation.Always);
                if (e != null)
                {
                    e.Handled = true;
                }
            }
        }

        /// <inheritdoc />
        public override void PreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Shift+Delete deletes when every selected node is a non-default file. F7 with no
            // modifiers validates only when more than one node is selected. The base handler runs
            // in both cases.
            if (e.Key == System.Windows.Input.Key.Delete && System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Shift && SelectedElementsInternal.All(tn => tn is ArFileTreeNode { IsDefaultFile: false }))
            {
                DeleteArFileFromProject(this, e);
            }
            else if (e.Key == System.Windows.Input.Key.F7 && System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.None && SelectedElementsInternal.Count > 1)
            {
                ValidateClick(this, e);
            }

            base.PreviewKeyDown(e);
        }

        /// <summary>
        /// Marks the event handled first, then deletes the selected non-default files inside one
        /// transaction.
        /// </summary>
        private void DeleteArFileFromProject(object sender, RoutedEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }

            using (UserTransactionManager.CreateTransaction("RemoveFileFromProject(ARView)", Resources.Transaction_RemoveFileFromProject))
            {
                // Confirmation is skipped only when exactly one file node is selected and it holds
                // no splittables. Two empty files, or one file that holds content, both bring up
                // the prompt.
                if (SelectedElementsInternal.OfType<ArFileTreeNode>().Count() != 1 || SelectedElementsInternal.OfType<ArFileTreeNode>().First().AutosarProjectFile.GetSplittables().Any())
                {
                    if (Messages.AutosarSerializerMessages.RemoveArFileMessage().Submit().Display().DialogResult == DialogResultCode.Yes)
                    {
                        // The list is materialized before any Delete call, so the loop runs over a
                        // fixed set of nodes.
                        foreach (ArFileTreeNode item in SelectedElementsInternal.OfType<ArFileTreeNode>().Where(item => !item.IsDefaultFile).ToList())
                        {
                            item.Delete();
                        }
                    }
                }
                else
                {
                    foreach (ArFileTreeNode item in SelectedElementsInternal.OfType<ArFileTreeNode>().Where(item => !item.IsDefaultFile).ToList())
                    {
                        item.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Saves only the selected non-default files, without asking, unlike the root-level write.
        /// </summary>
        private void WriteAutosarProjectFileSelection(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction("WriteAutosarProjectFileSelection(ARView)", Resources.Transaction_WriteAutosarProjectFiles, UserTransactionType.Default, false, false))
            {
                List<IAutosarProjectFile> arFiles = SelectedElementsInternal.OfType<ArFileTreeNode>().Where(item => !item.IsDefaultFile).Select(item => item.AutosarProjectFile).ToList();

                AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFiles(arFiles, RequestConfirmation.Never);
                if (e != null)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Loads only the selected non-default files, without asking.
        /// </summary>
        private void ReadAutosarProjectFileSelection(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction("ReadAutosarProjectFileSelection(ARView)", Resources.Transaction_ReadAutosarProjectFiles, UserTransactionType.Default, false, false))
            {
                List<IAutosarProjectFile> arFiles = SelectedElementsInternal.OfType<ArFileTreeNode>().Where(item => !item.IsDefaultFile).Select(item => item.AutosarProjectFile).ToList();

                AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(arFiles, RequestConfirmation.Never);
                if (e != null)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Combines the non-default files that are selected directly with those under the selected
        /// roots. If there are none, it shows a message instead of starting validation.
        /// </summary>
        internal void ValidateClick(object sender, RoutedEventArgs e)
        {
            // Gather elements
            List<IBaseElement> elements = new List<IBaseElement>();
            // A file that is both selected and under a selected root is added twice.
            elements.AddRange(SelectedElementsInternal.OfType<ArFileTreeNode>().Select(item => item.AutosarProjectFile).Where(file => !file.IsDefaultFile));
            elements.AddRange(SelectedElementsInternal.OfType<FileRootTreeNode>().Select(n => n.Autosar).SelectMany(ar => ar.AutosarProjectFiles).Where(file => !file.IsDefaultFile));

            if (elements.Count == 0)
            {
                Messages.AutosarSerializerMessages.NoAutosarProjectFileMessage().Submit().Display();
            }
            else
            {
                ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(elements, null);
            }

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Does nothing when the file's root is not in the tree or the file has no node. Finding
        /// the node still expands the root.
        /// </summary>
        public void LocateAndSelectAutosarProjectFile(IAutosarProjectFile autosarProjectFile)
        {
            ArFileTreeNode arFileTreeNode = FindAutosarProjectFileTreeNode(autosarProjectFile);
            if (arFileTreeNode != null)
            {
                SelectElement(arFileTreeNode);
            }
        }

        public void LocateAndSelectElementInAutosarProjectFile(SplittableAutosarReferenceId reference, IAutosarProjectFile autosarProjectFile)
        {
            // First locates the reference's owning split carrier inside the file, which also
            // expands that path.
            LocateAndSelectElementInAutosarProjectFile(new SplittableInAutosarProjectFile(reference.OwnerSplitCarrier, autosarProjectFile), out ITreeNode @parent);
            if (@parent == null)
            {
                return;
            }

            @parent.IsExpanded = true;
            // The carrier is expanded, and then the child whose Tag equals the reference is
            // selected if one exists.
            ITreeNode target = @parent.Children.FirstOrDefault(c => reference.Equals(c.Tag));

            if (target != null)
            {
                SelectElement(target);
            }
        }

        /// <summary>
        /// Expands the file node, then asks it to locate the splittable. The out value stays null
        /// when either step fails, and the caller uses that to stop.
        /// </summary>
        public void LocateAndSelectElementInAutosarProjectFile(SplittableInAutosarProjectFile element, out ITreeNode target)
        {
            target = null;

            ISplittable splittable = element.Splittable;
            IAutosarProjectFile autosarProjectFile = element.AutosarProjectFile;

            ArFileTreeNode arFileTreeNode = FindAutosarProjectFileTreeNode(autosarProjectFile);
            if (arFileTreeNode == null)
            {
                return;
            }

            arFileTreeNode.IsExpanded = true;

            target = arFileTreeNode.LocateElement(splittable, false);
            if (target == null)
            {
                return;
            }

            SelectElement(target);
        }

        /// <summary>
        /// Finds the root by the file's RootAutosar and then the file node by reference. The root
        /// is expanded even when no file node matches.
        /// </summary>
        private ArFileTreeNode FindAutosarProjectFileTreeNode(IAutosarProjectFile autosarProjectFile)
        {
            FileRootTreeNode rootTreeNode = Elements.OfType<FileRootTreeNode>().FirstOrDefault(o => o.Autosar == autosarProjectFile.RootAutosar);
            if (rootTreeNode == null)
            {
                return null;
            }

            rootTreeNode.IsExpanded = true;
            return rootTreeNode.Children.OfType<ArFileTreeNode>().FirstOrDefault(o => o.AutosarProjectFile == autosarProjectFile);
        }

        /// <inheritdoc />
        public override DragDropEffects GetDragAction()
        {
            // Adds Move when every selected node is a split carrier, split or reference node, and
            // adds Link as well when none of them is a split node.
            DragDropEffects dropAction = base.GetDragAction();

            if (SelectedElementsInternal.Count > 0
                && 
                SelectedElementsInternal.All(e => e is SplitCarrierTreeNode or SplitTreeNode or SplittableAutosarReferenceTreeNode))
            {
                // Move is allowed
                dropAction |= DragDropEffects.Move;

                if (!SelectedElementsInternal.Any(e => e is SplitTreeNode))
                {
                    // Link is allowed except for splits
                    dropAction |= DragDropEffects.Link;
                }
            }

            return dropAction;
        }

        /// <inheritdoc />
        public override System.Windows.DataObject GetDataObject()
        {
            DataObject dataObject = base.GetDataObject();

            if (SelectedElementsInternal.Count > 0
                && 
                SelectedElementsInternal.All(e => e is SplitCarrierTreeNode or SplitTreeNode or SplittableAutosarReferenceTreeNode))
            {
                // Move from source
                ITreeNode sourceNode = SelectedElementsInternal[0];
                // Walks up the Owner chain to the nearest file node, which is the node itself when
                // it already is one.
                while (sourceNode is not ArFileTreeNode && sourceNode != null)
                {
                    sourceNode = sourceNode.Owner;
                }

                // Records the source file and a drag source marker, so a drop target can see where
                // the drag started.
                dataObject.SetData("CF_SourceFile_APF", ((ArFileTreeNode)sourceNode).AutosarProjectFile);
                dataObject.SetData("CF_DragSource", "AutosarProjectFiles");

                // Wrap and set
                DragDropHelper.SetDomainElements(dataObject, SelectedElementsInternal.Where(e => e.Tag is IBaseElement).Select(e => (IBaseElement)e.Tag));
                // Domain elements and references are both taken from the node tags, each keeping
                // only the tags of its own type.
                ReferenceDragDropHelper.SetSplittableReferences(dataObject, SelectedElementsInternal.Where(e => e.Tag is SplittableAutosarReferenceId).Select(e => (SplittableAutosarReferenceId)e.Tag));
            }

            return dataObject;
        }

        /// <inheritdoc />
        public override void DragOver(DragEventArgs e)
        {
            // Drag-over handling always goes to the first top-level node, the main root, whatever
            // node the pointer is over.
            Elements[0].DragOver(e);
        }
        
        /// <inheritdoc />
        public override void Drop(DragEventArgs e)
        {
            // Drops also go to the first top-level node, the same way as drag-over.
            Elements[0].Drop(e);
        }

        #endregion
    }
}
