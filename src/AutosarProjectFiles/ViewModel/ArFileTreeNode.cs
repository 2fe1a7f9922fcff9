/*
 * Presents one AUTOSAR project file as a tree node: it shows the file's name, icon and
 * split-carrier overlay, lists the splittables that belong to the file as child nodes, builds the
 * file's context menu and handles dragging elements onto the file. ConnectEvents hooks property
 * changes of the project name, the active split carrier and the file, and wires two reactive
 * streams that gather split-assignment and split-structure events over a 700 ms window into small
 * circular buffers. Both stream handlers run on the dispatcher and either patch single child nodes
 * or refresh the whole node. The two buffers are shared: a handler that refreshes clears the other
 * stream's buffer, and a handler that finds its buffer empty does nothing, so one burst of changes
 * leads to a single refresh. DisconnectEvents ends all subscriptions; Dispose then drops the
 * buffers and model references.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.DragSources;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using static torneTec.SystemDesk.Components.ValidationManagerComponentAccess;
using torneTec.SystemDesk.ComponentFoundation;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.ReactiveExtensions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using torneTec.SystemDesk.Core.WorkingDirectory;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel;

using static torneTec.SystemDesk.Components.AutosarSerializerComponentAccess;
using Resources = torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources;

internal sealed class ArFileTreeNode : TreeNode, ISplitCarrierOwnerTreeNode
{
    public ArFileTreeNode(ITreeNode owner,
        IAutosarProjectFile autosarProjectFile, IAutosar autosar) : base(owner)
    {
        AutosarProjectFile = autosarProjectFile;
        // AutosarProjectFile must be assigned first because UpdateDisplayName reads it; Project
        // and Autosar are not used there, so they can be set afterwards.
        UpdateDisplayName();
        Project = autosar.GetProject();
        Autosar = autosar;
    }

    internal IAutosarProjectFile AutosarProjectFile { get; private set; }
    private IProject Project { get; set; }
    private IAutosar Autosar { get; set; }
    public override object Tag => AutosarProjectFile;

    /// <summary>
    /// The subscriptions are ended in DisconnectEvents, not here. After this method the buffer
    /// fields are null, so ClearRxObservers and the two Rx handlers, which dereference them, must
    /// no longer run.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        splitAssignmentChangedObservable = null;
        splitAssignmentChangedBuffer.Clear();
        splitAssignmentChangedBuffer = null;
        splitStructureChangedObservable = null;
        splitStructureChangedBuffer.Clear();
        splitStructureChangedBuffer = null;
        AutosarProjectFile = null;
        Project = null;
        Autosar = null;
    }

    /// <summary>
    /// Must be paired with DisconnectEvents. Each call creates new subscriptions and overwrites the
    /// previous subscription fields.
    /// </summary>
    public override void ConnectEvents()
    {
        base.ConnectEvents();
        Project.Name.PropertyChanged += ProjectNameOnPropertyChanged;
        Autosar.ActiveSplitCarrierRef.PropertyChanged += ActiveSplitCarrierRefOnPropertyChanged;
        AutosarProjectFile.PropertyChanged += AutosarProjectFileOnPropertyChanged;

        // Collection-change events of the assigned splittables are wrapped as an observable and
        // passed through ThrottledBufferedObservable with a 700 ms window and
        // splitAssignmentChangedBuffer, so a burst of changes reaches the handler as one list.
        splitAssignmentChangedObservable = Observable.FromEventPattern <NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
            handler => AutosarProjectFile.AssignedSplittablesChanged.CollectionChanged += handler,
            handler =>
            {
                // The remove delegate runs when the subscription is disposed, which can happen
                // after Dispose has set AutosarProjectFile to null; in that case unhooking is
                // skipped.
                if (AutosarProjectFile is not null)
                    AutosarProjectFile.AssignedSplittablesChanged.CollectionChanged -= handler;
            }).ThrottledBufferedObservable(TimeSpan.FromMilliseconds(700), splitAssignmentChangedBuffer);
        // Observed at Loaded priority on the dispatcher, so the handler runs on the UI thread and
        // can touch Children directly.
        splitAssignmentChangedSubscription = splitAssignmentChangedObservable.ObserveOnDispatcher(DispatcherPriority.Loaded).Subscribe(AutosarProjectFileOnSplitAssignmentChanged);

        splitStructureChangedObservable = Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
            handler => AutosarProjectFile.SplitStructureChanged.PropertyChanged += handler,
            handler =>
            {
                if (AutosarProjectFile is not null)
                    AutosarProjectFile.SplitStructureChanged.PropertyChanged -= handler;
            }).ThrottledBufferedObservable(TimeSpan.FromMilliseconds(700), splitStructureChangedBuffer);
        splitStructureChangedSubscription = splitStructureChangedObservable.ObserveOnDispatcher(DispatcherPriority.Loaded).Subscribe(AutosarProjectFileOnSplitStructureChanged);
    }

    /// <summary>
    /// Every reference is null-checked because Dispose nulls these fields and this method may run
    /// after it. Disposing a subscription also runs the remove delegate given in ConnectEvents.
    /// </summary>
    public override void DisconnectEvents()
    {
        if (Project is not null)
        {
            Project.Name.PropertyChanged -= ProjectNameOnPropertyChanged;
        }

        if (Autosar is not null)
        {
            Autosar.ActiveSplitCarrierRef.PropertyChanged -= ActiveSplitCarrierRefOnPropertyChanged;
        }

        if (AutosarProjectFile is not null)
        {
            AutosarProjectFile.PropertyChanged -= AutosarProjectFileOnPropertyChanged;
        }

        if (splitAssignmentChangedSubscription is not null)
        {
            splitAssignmentChangedSubscription.Dispose();
            splitAssignmentChangedSubscription = null;
        }
        if (splitStructureChangedSubscription is not null)
        {
            splitStructureChangedSubscription.Dispose();
            splitStructureChangedSubscription = null;
        }

        base.DisconnectEvents();
    }

    /// <summary>
    /// The overlay depends on whether this file is the active split carrier, so any change of that
    /// reference re-raises AdditionalImageSource.
    /// </summary>
    private void ActiveSplitCarrierRefOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(AdditionalImageSource));
    }

    // Reset caches in ReactiveExtension of ArFileTreeNode
    internal void ClearRxObservers()
    {
        // Because both Rx handlers return early on an empty buffer, clearing here makes the next
        // throttled batch a no-op unless new events refill the buffer.
        splitAssignmentChangedBuffer.Clear();
        splitStructureChangedBuffer.Clear();
    }


    private IObservable<IList<EventPattern<NotifyCollectionChangedEventArgs>>> splitAssignmentChangedObservable;
    private IObservable<IList<EventPattern<PropertyChangedEventArgs>>> splitStructureChangedObservable;

    /// <summary>
    /// Capacity two is enough for the assignment handler, which only distinguishes a single batched
    /// event from more than one.
    /// </summary>
    private CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> splitAssignmentChangedBuffer =
        new CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>>(2);

    private CircularBuffer<EventPattern<PropertyChangedEventArgs>> splitStructureChangedBuffer =
        new CircularBuffer<EventPattern<PropertyChangedEventArgs>>(2);

    private IDisposable splitAssignmentChangedSubscription;
    private IDisposable splitStructureChangedSubscription;

    /// <summary>
    /// Skips work while the node is not loaded, while a dialog is open in the active project, or
    /// when the buffer was already emptied by the structure handler or ClearRxObservers.
    /// </summary>
    private void AutosarProjectFileOnSplitAssignmentChanged(IList<EventPattern<NotifyCollectionChangedEventArgs>> eventPatterns)
    {
        if (!IsLoaded || ProjectManager.ActiveProject.IsDialogOpen() || !splitAssignmentChangedBuffer.Any())
        {
            return;
        }

        splitAssignmentChangedBuffer.Clear();
        // One event is applied incrementally to the matching carrier node. Two or more, for
        // example an Add followed by a Remove within 700 ms, trigger a full RefreshData instead.
        // The structure buffer is also cleared then, so a pending structure batch does not cause a
        // second refresh.
        bool hasSplitStructureChange = eventPatterns.Count > 1;
        if (!hasSplitStructureChange)
        {
            foreach (var eventPattern in eventPatterns)
            {
                ProcessSplitAssignmentChanged(eventPattern.EventArgs);
            }
        }
        else
        {
            splitStructureChangedBuffer.Clear();
            RefreshData();
        }
    }

    /// <summary>
    /// Same guards as the assignment handler. A structure change always refreshes the whole node.
    /// Both buffers are cleared first, so a pending assignment batch is dropped because the refresh
    /// already covers it.
    /// </summary>
    private void AutosarProjectFileOnSplitStructureChanged(IList<EventPattern<PropertyChangedEventArgs>> eventPatterns)
    {
        if (!IsLoaded || ProjectManager.ActiveProject.IsDialogOpen() || !splitStructureChangedBuffer.Any())
        {
            return;
        }

        splitStructureChangedBuffer.Clear();
        splitAssignmentChangedBuffer.Clear();
        if (eventPatterns.Count > 0)
        {
            RefreshData();
        }
    }

    /// <summary>
    /// Only Add and Remove are handled; Replace, Move and Reset throw ArgumentOutOfRangeException.
    /// Items whose IsSplitable is false are skipped. When no loaded node is found for an item, the
    /// item is ignored because of the null-conditional call.
    /// </summary>
    private void ProcessSplitAssignmentChanged(NotifyCollectionChangedEventArgs eventArgs)
    {
        if (eventArgs.Action == NotifyCollectionChangedAction.Add)
        {
            foreach (var newItem in eventArgs.NewItems.Cast<ISplittable>().Where(x => x.IsSplitable))
            {
                var owners = newItem.GetSplitCarriers();
                FindSplitCarrierTreeNode(owners)?.ProcessAddedChildElement(newItem);
            }
        }
        else if (eventArgs.Action == NotifyCollectionChangedAction.Remove)
        {
            foreach (var oldItem in eventArgs.OldItems.Cast<ISplittable>().Where(x => x.IsSplitable))
            {
                var owners = oldItem.GetSplitCarriers();
                FindSplitCarrierTreeNode(owners)?.ProcessRemovedChildElement(oldItem);
            }
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Walks down from this node by popping carriers off the stack: the top must be the carrier
    /// directly below this file node, the next one its child, and so on. Children are matched by
    /// reference on Tag. For a stack [A on top, B], it takes the child tagged A, then that node's
    /// child tagged B. An empty stack means the item sits directly under the file. The stack is
    /// consumed by the walk.
    /// </summary>
    private ISplitCarrierOwnerTreeNode FindSplitCarrierTreeNode(Stack<ISplitCarrier> owners)
    {
        if (owners.Count == 0)
            return this;

        ITreeNode current = this;
        while (owners.Count > 0 && current is not null)
        {
            // Descent stops at a node that is not loaded, since its children are not built yet.
            // The null result then tells the caller to skip the update; a missing child with the
            // matching tag also ends as null.
            if (!current.IsLoaded)
            {
                current = null;
            }
            else
            {
                var owner = owners.Pop();
                current = current.Children.FirstOrDefault(tn => tn.Tag == owner);
            }
        }
        if (current is null)
            return null; // node is not expanded
        // A node found for a carrier is expected to accept child updates; any other node type
        // throws InvalidOperationException.
        return current is ISplitCarrierOwnerTreeNode splitCarrierOwnerTreeNode
            ? splitCarrierOwnerTreeNode
            : throw new InvalidOperationException();
    }

    public override Guid Id => AutosarProjectFile.SdId;

    internal bool IsDefaultFile => AutosarProjectFile.IsDefaultFile;

    public override ImageSource ImageSource => AutosarProjectFile.ActualWpfImage.Source;

    public override bool IsAdditionalIconShown => true;

    /// <summary>
    /// The split base image is always returned, and IsAdditionalIconShown is always true. When this
    /// file is the active split carrier, the active-carrier overlay is added at the bottom right.
    /// </summary>
    public override ImageSource AdditionalImageSource
    {
        get
        {
            ImageSource baseImageSource = AutosarSerializerImages.SplitOverlayBase.Source;
            if (Autosar.ActiveSplitCarrierRef.Value == AutosarProjectFile)
                baseImageSource = baseImageSource.AddOverlay(AutosarSerializerImages.Overlay_ActiveSplitCarrier.Source, HorizontalAlignment.Right, VerticalAlignment.Bottom);
            return baseImageSource;
        }
    }

    /// <summary>
    /// After disposal a placeholder text is stored without raising PropertyChanged. Otherwise the
    /// long display name is recomputed from the file and the change is announced.
    /// </summary>
    private void UpdateDisplayName()
    {
        if (IsDisposed) { displayName = "I am disposed!"; return; }
        displayName = AutosarProjectFile.GetLongDisplayName();
        OnPropertyChanged(nameof(DisplayName));
    }

    /// <summary>
    /// The name is derived from the file only, so setting it throws; CanRename is false to match.
    /// </summary>
    public override string DisplayName { get => displayName; set => throw new InvalidOperationException(); }

    /// <summary>
    /// Bold marks the file set as the preferred project file.
    /// </summary>
    public override bool IsDisplayNameBold => Autosar.PreferredAutosarProjectFileRef.Value == AutosarProjectFile;

    public override bool CanRename => false;

    /// <summary>
    /// The default file can never be deleted. Any other file defers to the model's CheckDelete
    /// result.
    /// </summary>
    public override bool CanDelete
    {
        get
        {
            return !IsDefaultFile && AutosarProjectFile.CheckDelete().Value;
        }
    }

    /// <summary>
    /// Notifies every component implementing IImportAdmin, so that Delete runs inside an import
    /// bracket.
    /// </summary>
    private static void CallImportStarted()
    {
        ApplicationStateManager.GetInstance().DoForAllComponents((IImportAdmin comp) => comp.ImportStarted());
    }

    private static void CallImportEnded()
    {
        ApplicationStateManager.GetInstance().DoForAllComponents((IImportAdmin comp) => comp.ImportEnded());
    }

    /// <summary>
    /// ImportEnded is called in finally, so components leave import mode even when deleting throws.
    /// The DelayTargetResolve scope is closed before that, while the import bracket is still open.
    /// </summary>
    public override void Delete()
    {
        try
        {
            CallImportStarted();
            using (AutosarProjectFile.GetProject().DelayTargetResolve())
            {
                AutosarProjectFile.Delete();
            }
        }
        finally
        {
            CallImportEnded();
        }
    }


    private string displayName;


    /// <summary>
    /// Only a change of the file's Uri affects the display name.
    /// </summary>
    private void AutosarProjectFileOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == ARFileStatic.Uri.PropertyName)
        {
            UpdateDisplayName();
        }
    }


    /// <summary>
    /// The display name is recomputed when the project name changes. This happens inside a
    /// model-change-only transaction and is skipped once the node has been disposed.
    /// </summary>
    private void ProjectNameOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        if (AutosarProjectFile is not null)
        {
            using (UserTransactionManager.CreateTransaction("PropertyChanged", "PropertyChanged", UserTransactionType.ModelChangeOnly))
            {
                UpdateDisplayName();
            }
        }
    }

    /// <summary>
    /// A file that is no longer alive yields no children. Otherwise all splittables of the Autosar
    /// root are scanned and only those belonging to this file are kept, in the order GetSplittables
    /// returns them. Carriers become carrier nodes, splits become split nodes, and any other
    /// splittable is left out. The enumeration is lazy.
    /// </summary>
    protected override IEnumerable<ITreeNode> GetChildren()
    {
        if (!AutosarProjectFile.CheckIsAlive().Value)
        {
            yield break;
        }
        foreach (var splittable in Autosar.GetSplittables())
        {
            if (splittable.BelongsToAutosarProjectFile(AutosarProjectFile))
            {
                if (splittable is ISplitCarrier splitCarrier)
                {
                    yield return new SplitCarrierTreeNode(this, splitCarrier, AutosarProjectFile);
                }
                else if (splittable is ISplit split)
                {
                    yield return new SplitTreeNode(this, split, AutosarProjectFile);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same type mapping as GetChildren, so nodes added incrementally match those built by
    /// a full refresh. Entities of any other type are ignored.
    /// </summary>
    protected override void AddChildElement(object entity)
    {
        if (entity is ISplitCarrier splitCarrier)
        {
            Children.Add(new SplitCarrierTreeNode(this, splitCarrier, AutosarProjectFile));
        }
        else if (entity is ISplit split)
        {
            Children.Add(new SplitTreeNode(this, split, AutosarProjectFile));
        }
    }

    /// <summary>
    /// Reached from ProcessSplitAssignmentChanged when an added item belongs directly to this file;
    /// the current expansion state is passed to the base overload.
    /// </summary>
    public void ProcessAddedChildElement(ISplittable newItem)
    {
        AddChildElement(newItem, IsExpanded);
    }

    public void ProcessRemovedChildElement(ISplittable oldItem)
    {
        RemoveChildElement(oldItem);
    }



    /// <summary>
    /// The default file only gets the active-carrier and preferred toggles. Read, write, locate,
    /// differences, delete, validate and properties appear only for other files.
    /// </summary>
    public override void ModifyContextMenu(ItemCollection contextMenuItems)
    {
        base.ModifyContextMenu(contextMenuItems);
        if (!IsDefaultFile)
        {
            MenuHelper.AddMenuItem(contextMenuItems,
                Resources.MenuItem_ReadAutosarProjectFile,
                ReadMAutosarProjectFile, AutosarSerializerImages.ReadAutosarProjectFile);
            MenuHelper.AddMenuItem(contextMenuItems,
                Resources.MenuItem_WriteAutosarProjectFile,
                WriteAutosarProjectFile, AutosarSerializerImages.WriteAutosarProjectFile);
            MenuHelper.AddSeparator(contextMenuItems);
        }

        var menuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ActiveSplitCarrier, ToggleActiveSplitCarrier);
        menuItem.ToolTip = Resources.ToolTip_ActiveSplitCarrierFile;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        var isActiveSplitCarrier = Autosar.ActiveSplitCarrierRef.Value == AutosarProjectFile;
        menuItem.Icon = new MenuItemCheckBox(isActiveSplitCarrier);
        // For the default file, toggling off would set the active carrier back to the default
        // file, which is itself, so the item is disabled instead of offering a click that does
        // nothing.
        if (IsDefaultFile && isActiveSplitCarrier)
        {
            menuItem.IsEnabled = false;
        }

        menuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_PreferredAutosarProjectFile, TogglePreferredAutosarProjectFile);
        menuItem.ToolTip = Resources.ToolTip_PreferredAutosarProjectFile;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        var isPreferred = Autosar.PreferredAutosarProjectFileRef.Value == AutosarProjectFile;
        menuItem.Icon = new MenuItemCheckBox(isPreferred);
        menuItem.FontWeight = isPreferred ? FontWeights.Bold : FontWeights.Normal;

        if (!IsDefaultFile)
        {
            MenuHelper.AddSeparator(contextMenuItems);

            var menuItemLocate = MenuHelper.AddMenuItem(contextMenuItems,
                Resources.MenuItem_LocateInFileSystem, LocateInFileSystemOnClick);

            menuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_ShowDifferences, ShowDifferences, AutosarSerializerImages.ShowDifferences);
            menuItem.ToolTip = Resources.ToolTip_ShowDifferences;

            MenuHelper.AddSeparator(contextMenuItems);

            var menuItemDelete = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_DeleteFromProject, RemoveFromProjectClick,
                AutosarSerializerImages.Delete, Resources.Gesture_Delete);
            // Delete stays visible but is enabled only when CanDelete allows it.
            menuItemDelete.IsEnabled = CanDelete;

            MenuHelper.AddSeparator(contextMenuItems);

            menuItem = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Validate, ValidateClick, AutosarSerializerImages.IconValidateBranch, Resources.Gesture_Validate);
            menuItem.ToolTip = Resources.ToolTip_ValidateAssignedElements;

            MenuHelper.AddSeparator(contextMenuItems);

            var menuItemProperties = MenuHelper.AddMenuItem(contextMenuItems, Resources.MenuItem_Properties, PropertiesOnClick, null, Resources.Gesture_Properties);
            menuItemProperties.FontWeight = FontWeights.Bold;
        }
    }

    /// <summary>
    /// The active carrier reference is never left empty: turning it off for this file falls back to
    /// the default project file.
    /// </summary>
    private void ToggleActiveSplitCarrier(object sender, RoutedEventArgs e)
    {
        using (UserTransactionManager.CreateTransaction("ToggleActiveSplitCarrier(AutosarSerializer)",
            Resources.Transaction_ToggleAutosarProjectFileActiveSplitCarrier,
            UserTransactionType.ModelChangeSynchronizeModelAndViewInDockedWindow))
        {
            if (Autosar.ActiveSplitCarrierRef.Value == AutosarProjectFile)
            {
                Autosar.ActiveSplitCarrierRef.Set(Autosar.DefaultAutosarProjectFile.Value);
            }
            else
            {
                Autosar.ActiveSplitCarrierRef.Set(AutosarProjectFile);
            }
        }
    }

    /// <summary>
    /// Unlike the active carrier, the preferred reference is cleared when toggled off, so no file
    /// may be preferred at all.
    /// </summary>
    private void TogglePreferredAutosarProjectFile(object sender, RoutedEventArgs e)
    {
        using (UserTransactionManager.CreateTransaction("TogglePriorityAutosarProjectFile(AutosarSerializer)",
            Resources.Transaction_TogglePriorityAutosarProjectFile,
            UserTransactionType.ModelChangeSynchronizeModelAndViewInDockedWindow))
        {
            if (Autosar.PreferredAutosarProjectFileRef.Value == AutosarProjectFile)
            {
                Autosar.PreferredAutosarProjectFileRef.Clear();
            }
            else
            {
                Autosar.PreferredAutosarProjectFileRef.Set(AutosarProjectFile);
            }
        }
    }

    /// <summary>
    /// Only re-raises IsDisplayNameBold so the bold state is read again.
    /// </summary>
    internal void RefreshPriorityAutosarProjectFileState()
    {
        OnPropertyChanged(nameof(IsDisplayNameBold));
    }

    private void ShowDifferences(object sender, RoutedEventArgs routedEventArgs)
    {
        AutosarSerializer.ShowDifferences(AutosarProjectFile);
    }

    /// <summary>
    /// The file's Uri is resolved against the project's directory and name through the
    /// working-directory service, then made absolute. A missing file gives a message; otherwise
    /// Explorer opens with the file selected. Any exception along the way is reported as a generic
    /// error message.
    /// </summary>
    private void LocateInFileSystemOnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            var workingDirectoryManager = ServiceProvider.TryGetService<IWorkingDirectoryManager>();
            var fileName = workingDirectoryManager.ResolveWorkingDirectory(AutosarProjectFile.Uri.Value,
                                                                           Path.GetDirectoryName(AutosarProjectFile.GetProject().File.Value),
                                                                           AutosarProjectFile.GetProject().Name.Value, "", "", "", "", "");
            fileName = Path.GetFullPath(fileName);
            if (!File.Exists(fileName)) // file doesn't exist
            {
                AutosarSerializerMessages.FileDoesNotExistMessage(fileName).Submit().Display();
            }
            else
            {
                var startInfo = new ProcessStartInfo(@"explorer.exe")
                {
                    Arguments = "/select,\"" + fileName + "\"",
                    UseShellExecute = true
                };
                System.Diagnostics.Process.Start(startInfo);
            }
        }
        catch (Exception ex)
        {
            AutosarSerializerMessages.GenericErrorMessage(ex.Message).Submit().Display();
        }
    }

    /// <summary>
    /// A confirmation is asked only when splittables are still assigned to the file. Answering
    /// anything but Yes keeps the file. The default file is never deleted, whatever the path, and
    /// the deletion runs inside one user transaction.
    /// </summary>
    private void RemoveFromProjectClick(object sender, RoutedEventArgs e)
    {
        if (e != null)
            e.Handled = true;
        using (UserTransactionManager.CreateTransaction("RemoveFileFromProject",
            Resources.Transaction_RemoveFileFromProject,
            UserTransactionType.ModelChangeSynchronizeModelAndViewInDockedWindow))
        {
            var splittables = AutosarProjectFile.GetSplittables();
            if (splittables.Any())
            {
                if (AutosarSerializerMessages.RemoveArFileMessage()
                        .Submit()
                        .Display()
                        .DialogResult == DialogResultCode.Yes)
                {
                    if (!IsDefaultFile)
                        Delete();
                }
            }
            else
            {
                if (!IsDefaultFile)
                    Delete();
            }
        }
    }

    /// <summary>
    /// Also reached through ExecuteDefault, for example by Alt+Enter. The default file has no
    /// properties dialog.
    /// </summary>
    private void PropertiesOnClick(object sender, RoutedEventArgs e)
    {
        if (IsDefaultFile)
        {
            return;
        }
        DialogManager.ShowDialog(AutosarProjectFile);
    }

    /// <summary>
    /// Saves only this file; confirmation is requested only when issues exist.
    /// </summary>
    private void WriteAutosarProjectFile(object sender, RoutedEventArgs e)
    {
        AutosarSerializer.SaveAutosarProjectFiles(new List<IAutosarProjectFile> { AutosarProjectFile }, RequestConfirmation.IfIssuesExisting);
    }

    private void ReadMAutosarProjectFile(object sender, RoutedEventArgs e)
    {
        AutosarSerializer.LoadAutosarProjectFiles(new List<IAutosarProjectFile> { AutosarProjectFile }, RequestConfirmation.IfIssuesExisting);
    }

    /// <summary>
    /// Effects are changed only when every check passes; otherwise they stay as the base call left
    /// them. Holding Alt asks for a link, which adds a split, instead of a move. Data carrying a
    /// source project file is checked as a move or link between two files of the same Autosar root.
    /// Any other data must come from a known drag source and carry no splittable references.
    /// </summary>
    public override void DragOver(DragEventArgs e)
    {
        base.DragOver(e);

        var isRemoveReference = e.KeyStates.HasFlag(DragDropKeyStates.AltKey);
        var dataObject = e.Data;

        var domainElements = dataObject.GetDomainElements() ?? [];
        var splittableReferences = dataObject.GetSplittableReferences() ?? [];
        // With neither elements nor references, there is nothing to drop.
        if (domainElements.Length == 0 && splittableReferences.Length == 0) return;

        if (dataObject.GetDataPresent("CF_SourceFile_APF"))
        {
            var thisArProjectFile = AutosarProjectFile;
            var sourceArProjectFile = dataObject.GetData("CF_SourceFile_APF") as IAutosarProjectFile;
            // Dragging onto the source file itself, or onto a file of a different Autosar root, is
            // refused.
            if (sourceArProjectFile is null || sourceArProjectFile == thisArProjectFile || thisArProjectFile.RootAutosar != sourceArProjectFile.RootAutosar)
                return;
            if (!isRemoveReference)
            {
                // Elements that are not splittable are skipped by OfType. Each remaining element
                // and reference must allow moving from the source file to this one, or the whole
                // drag is refused.
                foreach (var item in domainElements.OfType<ISplittable>())
                {
                    if (!item.CanMoveToAutosarProjectFile(sourceArProjectFile, thisArProjectFile))
                        return;
                }

                foreach (var autosarReference in splittableReferences)
                {
                    if (!autosarReference.CanMoveToAutosarProjectFile(sourceArProjectFile, thisArProjectFile))
                        return;
                }

                e.Effects = DragDropEffects.Move;
            }
            else
            {
                // Unlike OfType in the move branch, every dragged element is checked here, so an
                // element that is not a split carrier rejects the drop instead of being skipped.
                foreach (var item in domainElements)
                {
                    if ((item is not ISplitCarrier splitCarrier) || !splitCarrier.CanAddSplitToAutosarProjectFile(thisArProjectFile))
                        return;
                }

                foreach (var autosarReference in splittableReferences)
                {
                    if (!autosarReference.CanAddSplitToAutosarProjectFile(thisArProjectFile))
                        return;
                }

                // new Autosar reference, therefore link
                e.Effects = DragDropEffects.Link;
            }
        }
        else
        {
            // Without a registered drag source the drop is refused. Because the empty case
            // returned above, and references are refused next, domainElements is never empty when
            // All is evaluated, so All cannot pass on an empty set.
            var sourceId = dataObject.GetDataPresent("CF_DragSource") ? dataObject.GetData("CF_DragSource") as string : null;
            var dragSource = DragSource.TryGet(sourceId);
            if (dragSource == null) return;

            if (splittableReferences.Length != 0) return;

            if (!isRemoveReference)
            {
                if (domainElements.All(item => item is ISplittable aDomainElement &&
                                               aDomainElement.CanMoveToThisAutosarProjectFileOnly(AutosarProjectFile) &&
                                               dragSource.CanMove(aDomainElement)))
                {
                    // move element
                    e.Effects = DragDropEffects.Move;
                }
            }
            else
            {
                if (domainElements.All(item => item is ISplitCarrier aDomainElement && aDomainElement.CanAddSplitToAutosarProjectFile(AutosarProjectFile) && dragSource.CanSplit(aDomainElement)))
                {
                    // new reference to a split carrier
                    e.Effects = DragDropEffects.Link;
                }
            }
        }
    }

    /// <summary>
    /// The whole drop runs in one user transaction. Each branch suspends view updates and resumes
    /// them with a refresh in finally, so the tree is rebuilt once even if a move throws. The
    /// conditions mirror DragOver but are evaluated again here.
    /// </summary>
    public override void Drop(DragEventArgs e)
    {
        using (UserTransactionManager.CreateTransaction("AddOrMoveToArFile(ARView)",
                   Resources.Transaction_AssignToAutosarProjectFile, UserTransactionType.ModelChangeSynchronizeModelAndViewInDockedWindow))
        {
            var isRemoveReference = e.KeyStates.HasFlag(DragDropKeyStates.AltKey);
            var domainElements = e.Data.GetDomainElements() ?? [];
            var splittableReferences = e.Data.GetSplittableReferences() ?? [];
            if (domainElements.Length == 0 && splittableReferences.Length == 0)
                return;

            if (e.Data.GetDataPresent("CF_SourceFile_APF"))
            {
                var arProjectFile = e.Data.GetData("CF_SourceFile_APF") as IAutosarProjectFile;
                var thisArProjectFile = AutosarProjectFile;
                // If the source file check fails, nothing is changed, but the event is still
                // marked handled below.
                if (arProjectFile != null && thisArProjectFile != arProjectFile && thisArProjectFile.RootAutosar == arProjectFile.RootAutosar)
                {
                    ViewModel.SuspendUpdate();
                    try
                    {
                        if (!isRemoveReference)
                        {
                            foreach (var item in domainElements.OfType<ISplittable>())
                            {
                                item.MoveToAutosarProjectFile(arProjectFile, thisArProjectFile);
                            }

                            foreach (var sourceSplittableReference in splittableReferences)
                            {
                                sourceSplittableReference.MoveToAutosarProjectFile(arProjectFile, thisArProjectFile);
                            }
                        }
                        else
                        {
                            // In the link case only split carriers among the dropped elements get
                            // a split in this file; other elements are skipped.
                            foreach (var item in domainElements.OfType<ISplitCarrier>())
                            {
                                item.AddSplitToAutosarProjectFile(thisArProjectFile);
                            }

                            foreach (var sourceSplittableReference in splittableReferences)
                            {
                                sourceSplittableReference.AddSplitToAutosarProjectFile(thisArProjectFile);
                            }
                        }
                    }
                    finally
                    {
                        ViewModel.ResumeUpdate(refresh: true);
                    }
                }
                e.Handled = true;
                DragDrop.DoDragDrop((DependencyObject)e.Source, "", DragDropEffects.None);
            }
            else
            {
                var sourceId = e.Data.GetDataPresent("CF_DragSource") ? e.Data.GetData("CF_DragSource") as string : null;
                var dragSource = DragSource.TryGet(sourceId);
                if (dragSource == null) return;

                if (splittableReferences.Length != 0)
                    return;

                if (!isRemoveReference)
                {
                    // The whole drop is aborted before any change if the drag source refuses even
                    // one splittable, so elements are never moved partially for this reason.
                    if (domainElements.OfType<ISplittable>().Any(item => !dragSource.CanMove(item)))
                    {
                        return;
                    }

                    ViewModel.SuspendUpdate();
                    try
                    {
                        foreach (var item in domainElements.OfType<ISplittable>())
                        {
                            item.MoveToThisAutosarProjectFileOnly(AutosarProjectFile);
                        }
                    }
                    finally
                    {
                        ViewModel.ResumeUpdate(refresh: true);
                    }
                }
                else
                {
                    // As in the move branch, one refused carrier cancels the entire link operation
                    // before any model change.
                    if (domainElements.OfType<ISplitCarrier>().Any(item => !dragSource.CanSplit(item)))
                    {
                        return;
                    }

                    ViewModel.SuspendUpdate();
                    try
                    {
                        foreach (var item in domainElements.OfType<ISplitCarrier>())
                        {
                            item.AddSplitToAutosarProjectFile(AutosarProjectFile);
                        }
                    }
                    finally
                    {
                        ViewModel.ResumeUpdate(refresh: true);
                    }
                }
                e.Handled = true;
                DragDrop.DoDragDrop((DependencyObject)e.Source, "", DragDropEffects.None);
            }
        }
    }

    /// <summary>
    /// Validates only this file. The root is passed as an ECU configuration, and the as-cast yields
    /// null when the root is not one.
    /// </summary>
    private void ValidateClick(object sender, RoutedEventArgs e)
    {
        var elements = new List<IBaseElement> { AutosarProjectFile };
        ValidationManager.ValidateUserDriven(elements, AutosarProjectFile.RootAutosar as IEcuConfiguration);

        if (e != null)
            e.Handled = true;
    }
    /// <summary>
    /// In WPF, Alt+Enter arrives as Key.System, so the Return key state is read from the keyboard
    /// to detect it; it then opens the properties. F7 without modifiers validates, only for files
    /// other than the default, matching the context menu.
    /// </summary>
    public override void PreviewKeyDown(KeyEventArgs e)
    {
        base.PreviewKeyDown(e);
        if (e.Key == Key.System && (Keyboard.Modifiers == ModifierKeys.Alt) &&
            ((Keyboard.GetKeyStates(Key.Return) & KeyStates.Down) == KeyStates.Down))
        {
            e.Handled = true;
            ExecuteDefault();
        }
        else if (e.Key == Key.F7 && (Keyboard.Modifiers == ModifierKeys.None) && !IsDefaultFile)
        {
            ValidateClick(this, e);
        }
    }

    /// <summary>
    /// After the base refresh, the name is recomputed and the bold state and overlay are re-raised,
    /// since both depend on references held by the Autosar root.
    /// </summary>
    public override void RefreshData()
    {
        base.RefreshData();
        UpdateDisplayName();
        OnPropertyChanged(nameof(IsDisplayNameBold));
        OnPropertyChanged(nameof(AdditionalImageSource));
    }

    /// <summary>
    /// The default action opens the properties dialog, which does nothing for the default file.
    /// </summary>
    public override void ExecuteDefault()
    {
        base.ExecuteDefault();
        PropertiesOnClick(this, null);
    }
}
