/*
 * Shows one import/export group as a tree node whose children are file nodes. The constructor
 * subscribes to the group's property changes and to its file collection's change notifications,
 * and Dispose removes both. Children are built on demand from the group's files and then kept
 * current step by step: an added file creates a node, a removed file disposes its node, and any
 * other change triggers a full refresh. Keyboard shortcuts, context menu entries and drag and drop
 * run inside user transactions and hand off to the view model, the serializer component, the
 * validation manager or the group's own check and delete methods.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static torneTec.SystemDesk.Components.ValidationManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;


#endregion

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;

using Resources = torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources;

internal sealed class GroupTreeNode : TreeNode
{
    #region Constructor

    /// <summary>
    /// Group is used as soon as it is assigned, so a null group throws here. The two handlers
    /// attached below hold this node from the group's events until Dispose detaches them.
    /// </summary>
    public GroupTreeNode(RootTreeNode rootTreeNode, IAutosar defaultRoot, IImportExportGroup group) : base(rootTreeNode)
    {
        DefaultAutosarRoot = defaultRoot;
        Group = group;

        Group.PropertyChanged += GroupOnPropertyChanged;
        Group.Files.CollectionChanged += FilesOnCollectionChanged;
    }

    #endregion

    #region Property

    internal IAutosar DefaultAutosarRoot { get; private set; }
    internal IImportExportGroup Group { get; private set; }

    public override bool CanRename => true;


    #endregion

    #region implement_base

    /// <summary>
    /// The null check lets Dispose run twice, because Group is cleared after the first call.
    /// Handlers are detached before the references are cleared so that the group's events stop
    /// reaching this node.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (Group != null)
        {
            Group.PropertyChanged -= GroupOnPropertyChanged;
            Group.Files.CollectionChanged -= FilesOnCollectionChanged;
        }

        DefaultAutosarRoot = null;
        Group = null;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates a new FileTreeNode for each file every time it is enumerated. Nodes are not cached
    /// here; Children holds them once loaded.
    /// </summary>
    protected override IEnumerable<ITreeNode> GetChildren()
    {
        foreach(IImportExportFile child in Group.Files)
        {
            yield return new FileTreeNode(this, DefaultAutosarRoot, child);
        }
    }

    /// <summary>
    /// Entities that are not import/export files are ignored without any message.
    /// </summary>
    protected override void AddChildElement(object entity)
    {
        IImportExportFile exportFile = entity as IImportExportFile;
        if(exportFile != null)
        {
            Children.Add(new FileTreeNode(this, DefaultAutosarRoot, exportFile));
        }
    }

    #endregion

    #region virutal

    public override void RefreshData()
    {
        base.RefreshData();
        // Raised after the base refresh so bindings read the group name again.
        OnPropertyChanged("DisplayName");
    }

    #endregion

    #region Event handlers

    private void FilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Changes that arrive before the children are loaded are ignored, because GetChildren will
        // read the current file list when loading happens.
        if (IsLoaded)
        {
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach(IImportExportFile newItem in e.NewItems)
                    {
                        var newNode = new FileTreeNode(this, DefaultAutosarRoot, newItem);
                        Children.Add(newNode);
                        // A new node connects its events only if this node is already expanded.
                        if (IsExpanded)
                        {
                            newNode.ConnectEvents();
                        }
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach(IImportExportFile oldItem in e.OldItems)
                    {
                        // A removed file with no matching node is skipped. A matching node is
                        // removed and disposed, which also releases that node's own subscriptions.
                        TreeNode oldNode = FindChild(oldItem);
                        if (oldNode != null)
                        {
                            Children.Remove(oldNode);
                            oldNode.Dispose();
                        }
                    }

                    break;

                // Replace, Move and Reset have no step-by-step handling and rebuild the node
                // through RefreshData.
                default:
                    RefreshData();
                    break;
            }
        }
    }

    private void GroupOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Only a change to the name property updates the label; other group property changes are
        // ignored.
        if (propertyChangedEventArgs.PropertyName == Group.Name.PropertyName)
        {
            OnPropertyChanged("DisplayName");
        }
    }

    #endregion

    #region Virtual property

    public override Guid Id => Group.SdId;
    public override ImageSource ImageSource => AutosarSerializerImages.ImportExportFileGroup.Source;

    public override string DisplayName
    {
        get
        {
            using var readRegisteredEventTransaction =
                UserTransactionManager.CreateTransaction("ReadDisplayName(AutosarSerializer)",
                    Resources.ReadDisplayNameTransaction, UserTransactionType.None, true);

            if(IsDisposed)
            {
                // After disposal Group is null, so a fixed marker text is returned instead of the
                // name.
                return "I am disposed!";
            }

            return Group?.Name.Value;
        }
        set
        {
            // Renaming writes the group's name inside its own user-action transaction.
            using(UserTransactionManager.CreateTransaction("RenameGroup(AutosarSerializer)",
                      Resources.RenameGroupTransaction,
                      UserTransactionType.UserAction))
            {
                Group.Name.Set(value);
            }
        }
    }

    public override object Tag => Group;

    #endregion

    #region Override virtual
    public override void PreviewKeyDown(KeyEventArgs e)
    {
        base.PreviewKeyDown(e);

        // Runs after the base handler. Shift+Delete deletes, and F2 or F7 with no modifier renames
        // or validates. Delete without Shift, or F2 with Ctrl, does nothing here.
        if ((e.Key == Key.Delete) && (Keyboard.Modifiers == ModifierKeys.Shift))
        {
            DeleteOnClick(this, e);
        }
        else
        {
            if((e.Key == Key.F2) && (Keyboard.Modifiers == ModifierKeys.None))
            {
                RenameOnClick(this, e);
            }
            else
            {
                if((e.Key == Key.F7) && (Keyboard.Modifiers == ModifierKeys.None))
                {
                    ValidateOnClick(this, e);
                }
            }
        }
    }

    public override ITreeNode LocateElement(object element, bool exactMatch)
    {
        // Compares by reference against the group, then falls back to the base search.
        if (Tag == element)
        {
            return this;
        }

        return base.LocateElement(element, exactMatch);
    }

    #endregion
    #region ContextMenu

    /// <summary>
    /// Builds the New and Add submenus, the import and export entries for all files, then Delete,
    /// Rename and Validate, with separators between these groups.
    /// </summary>
    public override void ModifyContextMenu(ItemCollection contextMenuItems)
    {
        MenuItem newMenu = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItemNew);
        MenuHelper.AddMenuItem(newMenu.Items, Resources.MenuItemFile, CreateNewFileOnClick,
            AutosarSerializerImages.NewImportExportFile);

        MenuItem addMenu = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItemAdd);
        MenuHelper.AddMenuItem(addMenu.Items, Resources.MenuItemFile, AddExistingFileOnClick,
            AutosarSerializerImages.AddImportExportFile);

        MenuHelper.AddSeparator(contextMenuItems);
        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItemImportAllFiles,
            ImportAllFileOnClick, AutosarSerializerImages.ImportImportExportFiles);

        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItemExportAllFiles,
            ExportAllFileOnClick, AutosarSerializerImages.ExportImportExportFiles);

        MenuHelper.AddSeparator(contextMenuItems);
        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItemDelete, DeleteOnClick,
            AutosarSerializerImages.Delete, Resources.Gesture_Delete);

        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItemRename, RenameOnClick, null,
            Resources.ShortcutF2);

        MenuHelper.AddSeparator(contextMenuItems);
        MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Validate, ValidateOnClick,
            AutosarSerializerImages.IconValidateBranch, Resources.Gesture_Validate);
    }

    private void CreateNewFileOnClick(object sender, RoutedEventArgs e)
    {
        // The cast assumes the owning view model is an ImportExportFileViewModel; any other type
        // throws InvalidCastException.
        ImportExportFileViewModel viewModel = (ImportExportFileViewModel)ViewModel;
        viewModel.AddNewFileOnClick(Group, null);
    }

    private void AddExistingFileOnClick(object sender, RoutedEventArgs e)
    {
        ImportExportFileViewModel viewModel = (ImportExportFileViewModel)ViewModel;
        viewModel.AddExistingFileOnClick(Group);
    }

    private void ExportAllFileOnClick(object sender, RoutedEventArgs e)
    {
        // Export and import act on the whole group through the serializer component, not per file
        // node.
        AutosarSerializerComponentAccess.AutosarSerializer.ExportConfigGroup(Group);
    }

    private void ImportAllFileOnClick(object sender, RoutedEventArgs e)
    {
        AutosarSerializerComponentAccess.AutosarSerializer.ImportConfigGroup(Group);
    }

    private void RenameOnClick(object sender, RoutedEventArgs e)
    {
        using(UserTransactionManager.CreateTransaction("RenameGroup", Resources.RenameGroupTransaction,
                  UserTransactionType.UserAction))
        {
            ViewModel.EditElement(this);
        }
    }

    internal void DeleteOnClick(object sender, RoutedEventArgs e)
    {
        // The group is checked first, then each file is checked and deleted one at a time, and the
        // group itself is deleted last.
        using(UserTransactionManager.CreateTransaction(Resources.LabelDeleteImportExportGroup,
                  Resources.DeleteImportExportGroupTransaction,
                  UserTransactionType.UserAction, true))
        {
            ElementCheckResult checkResult = Group.CheckDelete();
            if(checkResult)
            {
                // Iterates over a snapshot, because deleting a file changes Group.Files while the
                // loop is running.
                foreach(IImportExportFile importExportFile in Group.Files.ToList())
                {
                    ElementCheckResult result = importExportFile.CheckDelete();
                    if(result)
                    {
                        importExportFile.Delete();
                    }
                    else
                    {
                        // The first file that fails its check stops the whole delete. Its message
                        // is shown, and the group and the remaining files stay. Files deleted
                        // before that point are not restored by this method.
                        result.Message.Submit().Display();
                        return;
                    }
                }

                Group.Delete();
            }
            else
            {
                checkResult.Message.Submit().Display();
            }
        }
    }

    private void ValidateOnClick(object sender, RoutedEventArgs e)
    {
        // Collects each file's referenced packageable elements and packages, then the group and
        // its files, and validates them all in one user-driven run. That run happens after the
        // read transaction has closed.
        List<IBaseElement> validationObjects = new List<IBaseElement>();
        using(UserTransactionManager.CreateTransaction("Validate", Resources.ValidateTransaction))
        {
            foreach(IImportExportFile file in Group.Files)
            {
                validationObjects.AddRange(file.PackageableElementRefs);
                validationObjects.AddRange(file.ArPackageRefs);
            }

            validationObjects.Add(Group);
            validationObjects.AddRange(Group.Files);
        }

        ValidationManager.ValidateUserDriven(validationObjects);
    }
    #endregion


    #region Implement dragdrop

    public override void DragOver(DragEventArgs e)
    {
        using (UserTransactionManager.CreateTransaction("DragOver(AutosarSerializer)", "DragOver(AutosarSerializer)"))
        {
            base.DragOver(e);

            DataObjectWrapper dataObject = new DataObjectWrapper(e.Data);
            // The drop is accepted only when the drag source marker matches and a file list is
            // present. Move is offered only for a non-empty list. Either way the event is marked
            // handled, so Owner never sees it. Any other data is passed on to Owner.
            if (dataObject.Has("CF_DragSource") && (dataObject["CF_DragSource"].Equals("AUTOSARImportExportFiles")) && dataObject.Has("CF_ImportExportFiles"))
            {
                var elements = dataObject["CF_ImportExportFiles"] as IList<IImportExportFile>;
                if (elements != null && elements.Count > 0)
                {
                    e.Effects = DragDropEffects.Move;
                }

                e.Handled = true;
                return;
            }

            Owner.DragOver(e);
        }
    }

    public override void Drop(DragEventArgs e)
    {
        using (UserTransactionManager.CreateTransaction("MoveFilesToGroup", Resources.MoveFilesToGroupTransaction,
                   UserTransactionType.UserAction, true))
        {
            DataObjectWrapper dataObject = new DataObjectWrapper(e.Data);
            if (dataObject.Has("CF_DragSource") && (dataObject["CF_DragSource"].Equals("AUTOSARImportExportFiles")) &&
                dataObject.Has("CF_ImportExportFiles"))
            {
                var elements = dataObject["CF_ImportExportFiles"] as IList<IImportExportFile>;
                if (elements != null && elements.Count > 0)
                {
                    foreach (IImportExportFile importExportFile in elements)
                    {
                        // Moves each dragged file by setting its group to this one. A failed move
                        // shows its message, and the loop carries on with the remaining files.
                        ElementCheckResult result = importExportFile.Group.TrySet(Group);
                        if (!result)
                        {
                            result.Message.Submit().Display();
                        }
                    }
                }
            }
            else
            {
                Owner.Drop(e);
            }
        }

        // Set even when the drop was passed on to Owner.
        e.Handled = true;
    }
    #endregion
}
