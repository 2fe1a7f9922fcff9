/*
 * Presents one AUTOSAR root, either a project or an ECU configuration, as a tree node whose
 * children are ArFileTreeNode entries for the root's project files. ConnectEvents subscribes to
 * the root's icon, file-collection and preferred-file changes, to the shared Uri property and to
 * the project name, so display name, icon, child list, order and priority markers follow the
 * model. DisconnectEvents removes the same handlers. Children are built from the live project
 * files and ordered either by a custom order stored in the project for the AR view or by
 * normalized file path; moving or sorting writes that order back inside a user transaction.
 * Context menu, keyboard and drag-and-drop entry points create, add, read, write, compare and
 * validate files through the serializer, dialog and validation components.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using static torneTec.SystemDesk.Components.AutosarSerializerComponentAccess;
using static torneTec.SystemDesk.Components.BarKeeperComponentAccess;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using static torneTec.SystemDesk.Components.ValidationManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

using Services = torneTec.SystemDesk.DomainModel.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
    /// <summary>
    /// Root node of the project-file view; Id, Tag, name and icon all come from the wrapped
    /// IAutosar, and its children are expected to be ArFileTreeNode instances, since several
    /// members cast every child to that type.
    /// </summary>
    internal class FileRootTreeNode : BaseElementTreeNode
    {
        #region Constructor

        /// <summary>
        /// Only stores the root; no handlers are attached until ConnectEvents runs, so a node that
        /// is never connected does not react to model changes.
        /// </summary>
        public FileRootTreeNode(IAutosar autosar, IViewModel viewModel)
            : base(viewModel)
        {
            Autosar = autosar;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Base disposal runs first, while Autosar is still set, and the reference is dropped
        /// afterwards; from then on Project returns null, and members that read Autosar directly
        /// must not be called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Autosar = null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raised when the root's preferred project file reference changes. Each loaded file node
        /// recomputes its priority marker; before the children are loaded there are no nodes to
        /// refresh, so nothing is done.
        /// </summary>
        private void PreferredAutosarProjectFileRefOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsLoaded == true)
            {
                foreach (ArFileTreeNode treeNode in Children.OfType<ArFileTreeNode>())
                {
                    treeNode.RefreshPriorityAutosarProjectFileState();
                }
            }
        }

        /// <summary>
        /// Subscribed on the static Uri property descriptor, so it fires for a Uri change on any
        /// project file of any root; the RootAutosar comparison limits re-sorting to files that
        /// belong to this node's root.
        /// </summary>
        void UriOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IAutosarProjectFile arFile = sender as IAutosarProjectFile;
            if (arFile != null && arFile.RootAutosar == Autosar)
            {
                LoadSorting();
            }
        }

        /// <summary>
        /// Forwards to each loaded file node; when the children were never loaded no file node
        /// exists and there is nothing to clear.
        /// </summary>
        internal void ClearRxObservers()
        {
            if (IsLoaded)
            {
                foreach (ArFileTreeNode arFileTreeNode in Children.OfType<ArFileTreeNode>())
                {
                    arFileTreeNode.ClearRxObservers();
                }
            }
        }

        /// <summary>
        /// The root's icon is exposed through ImageSource, so a change of ActualWpfImage is
        /// re-raised under that property name for bindings.
        /// </summary>
        private void AutosarOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActualWpfImage")
            {
                OnPropertyChanged(() => ImageSource);
            }
        }
        /// <summary>
        /// Attached only when a project exists; DisplayName for a project root is read from
        /// Project.Name, so a rename there re-raises it.
        /// </summary>
        private void ProjectNameChanged(object o, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            OnPropertyChanged(() => DisplayName);
        }
        #endregion

        #region Public properties

        public IAutosar Autosar { get; private set; }

        /// <summary>
        /// Null once Autosar is null, for instance after disposal; otherwise the project the root
        /// belongs to.
        /// </summary>
        public IProject Project
        {
            get
            {
                if (Autosar == null)
                {
                    return null;
                }

                return Autosar.GetProject();
            }
        }

        #endregion

        #region BaseElementTreeNode Member

        /// <summary>
        /// A project root (IsAUTOSAR true) shows the project name; any other root is cast to
        /// IEcuConfiguration and shows its own name. Renaming through the tree is not supported and
        /// throws.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (Autosar.IsAUTOSAR)
                {
                    return Project.Name.Value;
                }
                else
                {
                    return ((IEcuConfiguration)Autosar).Name.Value;
                }
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The node's identity is the root's SdId, so two nodes for the same root share an Id.
        /// </summary>
        public override Guid Id
        {
            get { return Autosar.SdId; }
        }

        /// <summary>
        /// Project roots show the fixed project image; other roots are cast to IContainsIcons and
        /// show their current icon, which AutosarOnPropertyChanged keeps up to date.
        /// </summary>
        public override System.Windows.Media.ImageSource ImageSource
        {
            get
            {
                if (Autosar.IsAUTOSAR)
                {
                    return Services.DomainImages.Project.Source;
                }
                else
                {
                    return ((IContainsIcons)Autosar).ActualWpfImage.Source;
                }
            }
        }

        /// <summary>
        /// Exposes the wrapped root itself as the node's tag object.
        /// </summary>
        public override object Tag
        {
            get { return Autosar; }
        }

        #endregion

        #region TreeNode Members

        /// <summary>
        /// Each handler attached here has a matching removal in DisconnectEvents; a new
        /// subscription needs both, or the model keeps a reference to this node.
        /// </summary>
        public override void ConnectEvents()
        {
            base.ConnectEvents();
            Autosar.PropertyChanged += AutosarOnPropertyChanged;
            Autosar.PreferredAutosarProjectFileRef.PropertyChanged += PreferredAutosarProjectFileRefOnPropertyChanged;
            Autosar.AutosarProjectFiles.CollectionChanged += EntityCollectionChanged;
            // The Uri handler is static and shared by all files; UriOnPropertyChanged filters by
            // root.
            ARFileStatic.Uri.PropertyChanged += UriOnPropertyChanged;
            if (Project != null)
            {
                Project.Name.PropertyChanged += ProjectNameChanged;
            }
        }

        /// <summary>
        /// Handlers are removed before base.DisconnectEvents runs, the reverse of the order in
        /// ConnectEvents.
        /// </summary>
        public override void DisconnectEvents()
        {
            Autosar.PropertyChanged -= AutosarOnPropertyChanged;
            Autosar.PreferredAutosarProjectFileRef.PropertyChanged -= PreferredAutosarProjectFileRefOnPropertyChanged;
            Autosar.AutosarProjectFiles.CollectionChanged -= EntityCollectionChanged;
            ARFileStatic.Uri.PropertyChanged -= UriOnPropertyChanged;
            if (Project != null)
            {
                Project.Name.PropertyChanged -= ProjectNameChanged;
            }

            base.DisconnectEvents();
        }

        /// <summary>
        /// Without a project, or when the root is no longer alive, the base child list is returned.
        /// Otherwise one file node is created for each live project file; the Select is not
        /// materialized here, so the nodes are created when the caller enumerates the result.
        /// </summary>
        protected override IEnumerable<ITreeNode> GetChildren()
        {
            if (Project == null || Autosar.CheckIsAlive() == false)
            {
                return base.GetChildren();
            }

            return
                Autosar.AutosarProjectFiles.Where(arFile => arFile.CheckIsAlive()).Select(item => new ArFileTreeNode(this, item, Autosar));
        }

        /// <summary>
        /// A non-empty custom order stored for the AR view wins and is returned as the list of
        /// child element ids. Otherwise the ids follow the normalized file path, so children for
        /// B.arxml and A.arxml yield the id of the A node first. A null owner yields null.
        /// </summary>
        protected override IList<Guid> GetSorting(IBaseElement owner)
        {
            if (owner == null)
            {
                return null;
            }

            IEnumerable<ICustomSortingElement> customSortOrder = Project.GetSortingOfChildren(owner, CustomSortingElementViewIdEnum.ARView);

            if (customSortOrder != null && customSortOrder.Any())
            {
                return customSortOrder.Select(item => item.ChildElement).ToList();
            }
            else
            {
                return Children.Cast<ArFileTreeNode>().OrderBy(tn => tn.AutosarProjectFile.GetNormalizedFilePath()).Select(tn => tn.Id).ToList();
            }
        }

        protected override void SetSorting(IBaseElement owner, IList<Guid> children)
        {
            if (owner == null)
            {
                return;
            }

            // The change of the stored order is wrapped in one user transaction, so it is recorded
            // and can be undone as a single step.
            using (UserTransactionManager.CreateTransaction(
                "SetSorting(AutosarSerializer)",
                Properties.Resources.Transaction_SortElements,
                UserTransactionType.CheckpointsRelevant,
                true,
                false))
            {
                // A null or empty list clears the stored order instead of saving an empty one, so
                // GetSorting falls back to the path order.
                if (children == null || children.Count < 1)
                {
                    Project.ClearSortingOfChildren(owner, CustomSortingElementViewIdEnum.ARView);
                }
                else
                {
                    Project.SetSortingOfChildren(owner, children, CustomSortingElementViewIdEnum.ARView);
                }
            }
        }

        /// <summary>
        /// Moves a file node one place down and persists the new order through SaveSorting. A null
        /// child throws; an unloaded node or one with fewer than two children is left alone, and
        /// the default file is never moved.
        /// </summary>
        protected override void MoveDownChild(TreeNode child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            if (IsLoaded == false ||
                Children == null ||
                Children.Count < 2)
            {
                return;
            }

            // The cast assumes the child is an ArFileTreeNode; the default file keeps its
            // position.
            if (((ArFileTreeNode)child).IsDefaultFile == true)
            {
                return;
            }

            int index = Children.IndexOf(child);
            // The last child has no successor: with three children, index 2 is not below 2, so
            // nothing moves and nothing is saved.
            if (index < Children.Count - 1)
            {
                Children.Move(index, index + 1);
                SaveSorting();
            }
        }

        /// <summary>
        /// Counterpart of MoveDownChild with the same guards, but a different lower bound on the
        /// index.
        /// </summary>
        protected override void MoveUpChild(TreeNode child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            if (IsLoaded == false ||
                Children == null ||
                Children.Count < 2)
            {
                return;
            }

            if (((ArFileTreeNode)child).IsDefaultFile == true)
            {
                return;
            }

            int index = Children.IndexOf(child);
            // Only children at index 2 or higher move up, so no node is ever moved into position
            // 0: with children X, A, B, moving B puts it at index 1, while moving A from index 1
            // changes nothing.
            if (index > 1)
            {
                Children.Move(index, index - 1);
                SaveSorting();
            }
        }

        /// <summary>
        /// Reorders loaded children by normalized file path inside one transaction, then clears the
        /// stored custom order so GetSorting also returns the path order afterwards. Fewer than two
        /// children leaves the list untouched.
        /// </summary>
        public override void SortChildren()
        {
            if (IsLoaded == true && Children != null && Children.Count > 1)
            {
                using (UserTransactionManager.CreateTransaction(
                    "SortChildren(AutosarSerializer)",
                    torneTec.SystemDesk.GuiFoundation.Properties.Resources.SortTransaction,
                    UserTransactionType.CheckpointsRelevant,
                    true,
                    false))
                {
                    // ToArray materializes the sorted list before Children is cleared; a lazy
                    // query over Children would see the emptied collection.
                    ArFileTreeNode[] sortedChildren = Children.Cast<ArFileTreeNode>().OrderBy(tn => tn.AutosarProjectFile.GetNormalizedFilePath()).ToArray();

                    Children.Clear();

                    foreach (ArFileTreeNode childTreeNode in sortedChildren)
                    {
                        Children.Add(childTreeNode);
                    }

                    // Without clearing, a stored custom order would still override the path order
                    // the next time the order is loaded.
                    ClearSorting();
                }
            }
        }

        /// <summary>
        /// Adds this root's items below the base menu; the label for adding existing files depends
        /// on whether the root is an ECU configuration.
        /// </summary>
        public override void ModifyContextMenu(ItemCollection contextMenuItems)
        {
            base.ModifyContextMenu(contextMenuItems);

            // add new AutosarProjectFile
            MenuHelper.AddMenuItem(
                contextMenuItems,
                Properties.Resources.MenuItem_NewAutosarProjectFile,
                (sender, args) => this.CreateEmptyFile(),
                AutosarSerializerImages.NewAutosarProjectFile
            );

            // add existing AutosarProjectFile
            MenuHelper.AddMenuItem(
                contextMenuItems,
                Autosar is IEcuConfiguration ? Properties.Resources.MenuItem_AddExistingFileToEcuConfig : Properties.Resources.MenuItem_AddExistingFileToProject,
                this.AddExistingFile,
                AutosarSerializerImages.AddAutosarProjectFile
            );

            // read all files
            bool hasArxmlFiles = Autosar.AutosarProjectFiles.Count() > 1;
            // Read, write and compare are enabled only when the root has more than one project
            // file; a root holding a single file shows them disabled.
            MenuHelper.AddMenuItem(
                contextMenuItems,
                Properties.Resources.MenuItem_ReadAllAutosarProjectFiles,
                ReadAllFilesClick,
                AutosarSerializerImages.ReadAutosarProjectFiles
            ).IsEnabled = hasArxmlFiles;

            // write all files
            MenuHelper.AddMenuItem(
                 contextMenuItems,
                Properties.Resources.MenuItem_WriteAllAutosarProjectFiles,
                WriteAllFilesClick,
                AutosarSerializerImages.WriteAutosarProjectFiles
            ).IsEnabled = hasArxmlFiles;

            // check for differences
            MenuHelper.AddMenuItem(
                contextMenuItems,
                Properties.Resources.MenuItem_CheckForDifferences,
                this.CheckForDifferences,
                AutosarSerializerImages.ShowDifferences
            ).IsEnabled = hasArxmlFiles;

            // validate
            MenuHelper.AddSeparator(contextMenuItems);
            // The same validation is also reached with F7 through PreviewKeyDown.
            MenuHelper.AddMenuItem(
                contextMenuItems,
                Properties.Resources.MenuItem_Validate,
                Validate,
                AutosarSerializerImages.IconValidateBranch,
                Properties.Resources.Gesture_Validate
            )
            .ToolTip = Properties.Resources.ToolTip_ValidateAssignedElements;

            // manage assignments...
            MenuHelper.AddSeparator(contextMenuItems);

            MenuHelper.AddMenuItem(
                contextMenuItems,
                Properties.Resources.MenuItem_ManageAutosarProjectFileAssignments,
                this.ManageAutosarProjectFileAssignments,
                AutosarSerializerImages.ManageAutosarProjectFileAssignments
            );

            // Properties is shown in bold; ExecuteDefault and Alt+Enter open the same dialog.
            MenuHelper.AddMenuItem(
                contextMenuItems,
                Properties.Resources.MenuItem_Properties,
                Properties_Click,
                null,
                Properties.Resources.Gesture_Properties
            ).FontWeight = FontWeights.Bold;
        }

        private void ManageAutosarProjectFileAssignments(object sender, RoutedEventArgs e)
        {
            AutosarSerializerComponentAccess.AutosarSerializer.ShowAutosarProjectFileAssignmentsDialog(Autosar);
        }

        /// <summary>
        /// Only non-default files are compared, matching the selection used by read, write and
        /// validate.
        /// </summary>
        private void CheckForDifferences(object sender, RoutedEventArgs e)
        {
            AutosarSerializerComponentAccess.AutosarSerializer.ShowDifferencesDialog(Autosar.AutosarProjectFiles.Where(item => item.IsDefaultFile == false));

            e.Handled = true;
        }

        /// <summary>
        /// The default action first runs the base behaviour, then opens the properties dialog with
        /// no event arguments, which Properties_Click tolerates.
        /// </summary>
        public override void ExecuteDefault()
        {
            base.ExecuteDefault();

            Properties_Click(this, null);
        }

        /// <summary>
        /// Called for entities added to the watched collection; anything that is not a project file
        /// is ignored, and each file gets a node tied to this root.
        /// </summary>
        protected override void AddChildElement(Object entity)
        {
            IAutosarProjectFile arFile = entity as IAutosarProjectFile;

            if (arFile != null)
            {
                Children.Add(new ArFileTreeNode(this, arFile, Autosar));
            }
        }

        /// <summary>
        /// Before the children are loaded there is nothing to update, so the change is ignored.
        /// Once loaded, the base updates the child list and LoadSorting reapplies the stored or
        /// path order, so a new file does not simply stay at the end.
        /// </summary>
        protected override void EntityCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            base.EntityCollectionChanged(sender, e);

            LoadSorting();
        }

        #endregion

        #region event handling

        /// <summary>
        /// Reads every non-default file of the root in one transaction, always asking for
        /// confirmation before loading.
        /// </summary>
        internal void ReadAllFilesClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(
                "ReadAllFiles(ARView)",
                Properties.Resources.Transaction_ReadAllAutosarProjectFiles,
                UserTransactionType.CheckpointsRelevant,
                false,
                false))
            {
                // The filter is lazy and is evaluated when the serializer enumerates it inside the
                // transaction.
                IEnumerable<IAutosarProjectFile> filesToLoad = Autosar.AutosarProjectFiles.Where(item => item.IsDefaultFile == false);

                // The confirmation call "suspends" the running transaction, which for some reason
                // confuses DomainModel in such a way that arbitrary Sets() might throw exceptions.
                // A likely explanation is that certain data structures that would be updated at
                // transaction end nevertheless are immediately updated when a Set() is called.
                // Such updates need to be reverted before or as a part of a confirmation dialog.
                AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(filesToLoad, RequestConfirmation.Always);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves every non-default file of the root in one transaction, always asking for
        /// confirmation; the same file selection as reading is used.
        /// </summary>
        internal void WriteAllFilesClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(
                "WriteAllFiles(ARView)",
                Properties.Resources.Transaction_WriteAllAutosarProjectFiles,
                UserTransactionType.CheckpointsRelevant,
                false,
                false))
            {
                IEnumerable<IAutosarProjectFile> filesToSave = Autosar.AutosarProjectFiles.Where(item => item.IsDefaultFile == false);

                // The confirmation call "suspends" the running transaction, which for some reason
                // confuses DomainModel in such a way that arbitrary Sets() might throw exceptions.
                // A likely explanation is that certain data structures that would be updated at
                // transaction end nevertheless are immediately updated when a Set() is called.
                // Such updates need to be reverted before or as a part of a confirmation dialog.
                AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFiles(filesToSave, RequestConfirmation.Always);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds a new project file with a free default name in the project file directory, lets the
        /// user edit it in its dialog, and keeps it only if the dialog is confirmed; afterwards the
        /// node expands and selects the new child.
        /// </summary>
        internal void CreateEmptyFile()
        {
            using (UserTransactionManager.CreateTransaction(
                "CreateEmptyFile(AutosarSerializer)",
                Properties.Resources.Transaction_AddNewAutosarProjectFile,
                UserTransactionType.CheckpointsRelevant,
                false,
                false))
            {
                // Names tried are NewFile.arxml, then NewFile1.arxml up to NewFile1000.arxml. If
                // NewFile.arxml and NewFile1.arxml are taken, the loop stops at counter 2 with
                // NewFile2.arxml; if all 1001 names are taken, a GUID name without the directory
                // macro is used.
                int counter = 0;
                IWorkingDirectoryManager workingDirectoryManager = ServiceProvider.TryGetService<IWorkingDirectoryManager>();

                string path = workingDirectoryManager.AutosarProjectFileDirMacro.Name + "\\NewFile.arxml";
                bool isPathAvailable = ARFilePaths.IsPathAvailable(Project, path, null);

                while (isPathAvailable == false && counter < 1000)
                {
                    counter++;
                    path = String.Format(workingDirectoryManager.AutosarProjectFileDirMacro.Name + "\\NewFile{0}.arxml", counter);
                    isPathAvailable = ARFilePaths.IsPathAvailable(Project, path, null);
                }

                if (isPathAvailable == false)
                {
                    // just generate an unique name
                    path = Guid.NewGuid().ToString() + ".arxml";
                }

                // create new file
                IAutosarProjectFile newFile;
                // The dialog container starts with CommitDialog false, and every early return
                // leaves it so; a failed add, a rejected schema or Uri, or a cancelled edit dialog
                // therefore does not keep the new file. Only after the user confirms is it set to
                // true.
                using (IDialogContainer dialog = Project.OpenDialog())
                {
                    dialog.CommitDialog = false;

                    var checkResult1 = Autosar.AutosarProjectFiles.TryAddNew(out newFile, false);
                    if (!checkResult1.IsOk)
                    {
                        checkResult1.Message.Submit().Display();
                        return;
                    }

                    // The new file takes the schema version from the settings, while added
                    // existing files start with ArSchemaNone.
                    var checkResult2 = newFile.SchemaVersion.TrySet(Properties.Settings.Default.DefaultAutosarProjectFileSchemaVersion);
                    if (!checkResult2.IsOk)
                    {
                        checkResult2.Message.Submit().Display();
                        return;
                    }

                    var checkResult3 = newFile.Uri.TrySet(path);
                    if (!checkResult3.IsOk)
                    {
                        checkResult3.Message.Submit().Display();
                        return;
                    }

                    // ShowDialog returns a nullable bool, so both false and null count as a
                    // cancel.
                    if (DialogManagerComponentAccess.DialogManager.ShowDialog(newFile) != true)
                    {
                        return;
                    }
                    dialog.CommitDialog = true;
                }

                // The node is expanded first, then the new file's node is looked up; when it is
                // found it is selected, otherwise nothing is selected.
                IsExpanded = true;

                ITreeNode newChildTreeNode = this.FindChild(newFile);
                if (newChildTreeNode != null)
                {
                    ViewModel.SelectElement(newChildTreeNode);
                }
            }
        }

        /// <summary>
        /// Looks up a child by reference equality of its project file. A null entity fails the
        /// assertion; with no children the result is null.
        /// </summary>
        public override TreeNode FindChild(object entity)
        {
            DoAssert.IfArgumentNull(entity, "entity");

            if (Children != null && Children.Count > 0)
            {
                return Children.OfType<ArFileTreeNode>().FirstOrDefault(item => item.AutosarProjectFile == entity);
            }

            return null;
        }

        /// <summary>
        /// Validates the root's non-default files, passing the root as ECU configuration context,
        /// which is null for a project root. When the root has no such file, a message is shown
        /// instead. The event arguments may be null.
        /// </summary>
        internal void Validate(object sender, RoutedEventArgs e)
        {
            var elements = new List<IBaseElement>(Autosar.AutosarProjectFiles.Where(file => !file.IsDefaultFile));
            if (elements.Count == 0)
            {
                AutosarSerializerMessages.NoAutosarProjectFileMessage().Submit().Display();
            }
            else
            {
                ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(elements, Autosar as IEcuConfiguration);
            }

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// F7 without modifiers validates. With Alt held, WPF reports Key.System, so the Enter
        /// key's state is read from Keyboard to recognise Alt+Enter, which opens the properties
        /// dialog.
        /// </summary>
        public override void PreviewKeyDown(KeyEventArgs e)
        {
            base.PreviewKeyDown(e);

            if (e.Key == Key.F7 && Keyboard.Modifiers == ModifierKeys.None)
            {
                this.Validate(this, e);
            }
            if (e.Key == Key.System && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                if((Keyboard.GetKeyStates(Key.Enter) & KeyStates.Down) == KeyStates.Down)
                {
                    this.Properties_Click(this, e);
                }
            }
        }

        /// <summary>
        /// An ECU configuration root opens its own properties; a project root opens the project's
        /// properties instead.
        /// </summary>
        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            DialogManagerComponentAccess.DialogManager.ShowDialog((Autosar.IsAUTOSAR == false) ? (object)Autosar : (object)Project);
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Lets the user choose several files. Each one gets a new project file entry with schema
        /// ArSchemaNone and a Uri set through the project-file macro. An entry whose Uri is
        /// rejected shows its message and is removed again, and the remaining ones are loaded
        /// together, asking for confirmation only when issues exist. A cancelled dialog changes
        /// nothing.
        /// </summary>
        internal void AddExistingFile(Object sender, RoutedEventArgs e)
        {
            OpenFileDialogResult result = DialogManagerComponentAccess.DialogManager.ShowOpenFileDialog(
                                                           PersistentFileDialogCategories.None,
                                                           new OpenFileDialogConfiguration()
                                                           {
                                                               AddExtension = true,
                                                               DereferenceLinks = true,
                                                               Filter = Properties.Resources.FileFilter_AutosarFiles,
                                                               FilterIndex = 1,
                                                               Multiselect = true,
                                                               Title = Properties.Resources.DialogTitle_OpenAutosarFiles
                                                           });
            if (result)
            {
                using (UserTransactionManager.CreateTransaction(
                    "AddExistingFile(ARView)",
                    Properties.Resources.Transaction_AddExistingAutosarProjectFile,
                    UserTransactionType.CheckpointsRelevant,
                    false,
                    false))
                {
                    List<IAutosarProjectFile> newList = new List<IAutosarProjectFile>();
                    foreach (string file in result.FileNames)
                    {
                        // Entries are added before their Uri is checked, which is why a rejected
                        // one is removed in the same loop.
                        IAutosarProjectFile newArFile = Autosar.AutosarProjectFiles.AddNew(true);

                        newArFile.SchemaVersion.Set(ArSchemas.ArSchemaNone);

                        ElementCheckResult tryResult = newArFile.TrySetUriWithAutosarProjectFileMacro(file);
                        if (!tryResult.IsOk)
                        {
                            tryResult.Message.Submit().Display();
                            Autosar.AutosarProjectFiles.Remove(newArFile);
                        }
                        else
                        {
                            newList.Add(newArFile);
                        }
                    }

                    if (newList.Count > 0)
                    {
                        AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(newList, RequestConfirmation.IfIssuesExisting);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a file drop only when every dropped path ends in .arxml, compared without regard
        /// to case; the effect is Move only while drops are allowed. Other data leaves e.Handled
        /// unchanged.
        /// </summary>
        public override void DragOver(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (((string[])e.Data.GetData(DataFormats.FileDrop)).All(item => string.Compare(".arxml", Path.GetExtension(item), true) == 0))
                {
                    e.Effects = BarKeeperComponentAccess.BarKeeper.IsDropAllowed ? DragDropEffects.Move : DragDropEffects.None;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Repeats the checks of DragOver, since a drop can arrive without them; any failed check
        /// returns without handling the event.
        /// </summary>
        public override void Drop(DragEventArgs e)
        {
            if (!BarKeeperComponentAccess.BarKeeper.IsDropAllowed)
            {
                return;
            }

            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            String[] filePaths = (String[])e.Data.GetData(DataFormats.FileDrop);

            if (!filePaths.All(item => string.Compare(".arxml", Path.GetExtension(item), StringComparison.OrdinalIgnoreCase) == 0))
            {
                return;
            }

            // The Messagebox started by adding a file can destroy the current object!!!
            Dispatcher.CurrentDispatcher.BeginInvoke(
                new Action(() => this.AddNewAutosarProjectFiles(filePaths)),
                System.Windows.Threading.DispatcherPriority.Input);
            e.Handled = true;
        }

        /// <summary>
        /// Same per-file steps as AddExistingFile, applied to the dropped paths: entries with a
        /// rejected Uri are removed after their message, and the rest are loaded together in one
        /// transaction, with confirmation only when issues exist.
        /// </summary>
        private void AddNewAutosarProjectFiles(string[] filePaths)
        {
            using (UserTransactionManager.CreateTransaction(
                    "LoadAutosarProjectFiles(ARView)",
                    Properties.Resources.LoadAutosarProjectFilesTransaction,
                    UserTransactionType.CheckpointsRelevant,
                    false,
                    false))
            {
                List<IAutosarProjectFile> newList = new List<IAutosarProjectFile>();
                foreach (String file in filePaths)
                {
                    IAutosarProjectFile newArFile = Autosar.AutosarProjectFiles.AddNew(true);

                    newArFile.SchemaVersion.Set(ArSchemas.ArSchemaNone);

                    ElementCheckResult tryResult = newArFile.TrySetUriWithAutosarProjectFileMacro(file);
                    if (!tryResult.IsOk)
                    {
                        tryResult.Message.Submit().Display();
                        Autosar.AutosarProjectFiles.Remove(newArFile);
                    }
                    else
                    {
                        newList.Add(newArFile);
                    }
                }

                if (newList.Count > 0)
                {
                    AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(newList, RequestConfirmation.IfIssuesExisting);
                }
            }
        }
        #endregion

    }
}
