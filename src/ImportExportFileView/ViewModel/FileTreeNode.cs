/*
 * Shows one import-export file as a tree node. Its children are the packages of the file's AUTOSAR
 * root that the file holds directly or only through contained elements. ConnectEvents hooks the
 * project name, the file's properties and both reference collections. Collection changes are
 * throttled, moved to the dispatcher and passed to RefsOnCollectionChanged, which calls
 * RefreshData to rebuild the children inside a FileContentCache scope. DisplayName combines the
 * resolved file name, the stored path and, for ECU configurations, the root name. Menu entries,
 * shortcuts and drag and drop all act on File, mostly inside user transactions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using static torneTec.SystemDesk.Components.AutosarSerializerComponentAccess;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using static torneTec.SystemDesk.Components.ValidationManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.ReactiveExtensions;
using ITreeNode = torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl.ITreeNode;
using Path = System.IO.Path;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;

internal sealed class FileTreeNode : TreeNode
{
  /// <summary>
  /// Project captured in ConnectEvents, so DisconnectEvents unhooks the name handler from the same
  /// instance it was added to.
  /// </summary>
  private IProject project;
  /// <summary>
  /// Throttled stream of ArPackageRefs changes; kept as a field so Dispose can release it.
  /// </summary>
  private IObservable<IList<EventPattern<NotifyCollectionChangedEventArgs>>> arPackageRefsObservable;
  /// <summary>
  /// Live subscription delivering ArPackageRefs batches to RefsOnCollectionChanged; disposed and
  /// nulled in DisconnectEvents.
  /// </summary>
  private IDisposable arPackageRefsSubscription;
  private IObservable<IList<EventPattern<NotifyCollectionChangedEventArgs>>> packageableElementRefsObservable;
  private IDisposable packageableElementRefsSubscription;

  /// <summary>
  /// Buffer with capacity 2 handed to ThrottledBufferedObservable. RefsOnCollectionChanged treats a
  /// non-empty buffer as the sign that a refresh is still due and empties it once it has acted.
  /// </summary>
  private CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> arPackageRefsBuffer =
    new CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>>(2);

  /// <summary>
  /// Counterpart of arPackageRefsBuffer for PackageableElementRefs. It is checked together with
  /// arPackageRefsBuffer, so pending changes in either one allow a refresh.
  /// </summary>
  private CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>> packageableElementRefsBuffer =
    new CircularBuffer<EventPattern<NotifyCollectionChangedEventArgs>>(2);


  /// <summary>
  /// Stores the fallback root and the file only; event hooks are not set up until ConnectEvents is
  /// called.
  /// </summary>
  public FileTreeNode(TreeNode parentTreeNode, IAutosar defaultRoot, IImportExportFile file)
    : base(parentTreeNode)
  {
    DefaultAutosarRoot = defaultRoot;
    File = file;
  }


  /// <summary>
  /// Prefers the root the file reports as associated and falls back to the default root given at
  /// construction when that is null.
  /// </summary>
  internal IAutosar AssociatedAutosarRoot => File.GetAssociatedAutosar() ?? DefaultAutosarRoot;


  internal IAutosar DefaultAutosarRoot { get; private set; }


  internal IImportExportFile File { get; private set; }


  /// <summary>
  /// Both reference collections are wrapped with Observable.FromEventPattern, so the
  /// CollectionChanged handler is only attached while a subscription exists. ObserveOnDispatcher
  /// with Loaded priority makes RefsOnCollectionChanged, and therefore RefreshData, run on the
  /// dispatcher thread.
  /// </summary>
  public override void ConnectEvents()
  {
    base.ConnectEvents();
    project = File.GetProject();
    project.Name.PropertyChanged += ProjectNameChanged;
    File.PropertyChanged += FileOnPropertyChanged;
    arPackageRefsObservable = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>
      (
       handler => File.ArPackageRefs.CollectionChanged += handler,
       handler =>
       {
         // Dispose sets File to null, so removing the handler after disposal must not dereference
         // it.
         if (File != null)
         {
           File.ArPackageRefs.CollectionChanged -= handler;
         }
       }).ThrottledBufferedObservable(TimeSpan.FromMilliseconds(700), arPackageRefsBuffer);
    arPackageRefsSubscription =
      arPackageRefsObservable.ObserveOnDispatcher(DispatcherPriority.Loaded).Subscribe(RefsOnCollectionChanged);
    packageableElementRefsObservable = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>
      (
       handler => File.PackageableElementRefs.CollectionChanged += handler,
       handler =>
       {
         if (File != null)
         {
           File.PackageableElementRefs.CollectionChanged -= handler;
         }
       }).ThrottledBufferedObservable(TimeSpan.FromMilliseconds(700), packageableElementRefsBuffer);
    packageableElementRefsSubscription =
      packageableElementRefsObservable.ObserveOnDispatcher(DispatcherPriority.Loaded).Subscribe(RefsOnCollectionChanged);
  }


  /// <summary>
  /// Undoes ConnectEvents. The project may be null if ConnectEvents never ran, hence the check; the
  /// subscriptions are disposed and nulled so a later ConnectEvents starts fresh.
  /// </summary>
  public override void DisconnectEvents()
  {
    base.DisconnectEvents();
    if (project != null)
    {
      project.Name.PropertyChanged -= ProjectNameChanged;
    }

    File.PropertyChanged -= FileOnPropertyChanged;
    arPackageRefsSubscription?.Dispose();
    arPackageRefsSubscription = null;
    packageableElementRefsSubscription?.Dispose();
    packageableElementRefsSubscription = null;
  }


  /// <summary>
  /// Emptying both buffers makes the next throttled batch return early in RefsOnCollectionChanged,
  /// so changes already collected will not trigger a refresh.
  /// </summary>
  internal void ClearRxObservers()
  {
    arPackageRefsBuffer.Clear();
    packageableElementRefsBuffer.Clear();
  }


  /// <summary>
  /// Releases the observables and buffers and clears File, the default root and the project, after
  /// the base cleanup has run.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    base.Dispose(disposing);
    arPackageRefsObservable = null;
    arPackageRefsBuffer.Clear();
    arPackageRefsBuffer = null;
    packageableElementRefsObservable = null;
    packageableElementRefsBuffer.Clear();
    packageableElementRefsBuffer = null;
    DefaultAutosarRoot = null;
    File = null;
    project = null;
  }


  /// <summary>
  /// Walks every package of the associated root. A package the file contains directly becomes a
  /// Real child, and a package that only holds elements of the file becomes a Virtual child.
  /// Packages matching neither are skipped, and nothing is yielded when File is null.
  /// </summary>
  protected override IEnumerable<ITreeNode> GetChildren()
  {
    if (File != null)
    {
      foreach (var package in AssociatedAutosarRoot.ArPackages)
      {
        if (File.Contains(package))
        {
          yield return new PackageTreeNode(this, package, File, TreeNodeDisplayReason.Real);
        }
        else if (package.ContainsFileElements(File))
        {
          yield return new PackageTreeNode(this, package, File, TreeNodeDisplayReason.Virtual);
        }
      }
    }
  }


  /// <summary>
  /// Accepts only a tuple of an entity and its display reason whose first item is an IARPackage;
  /// any other entity is ignored.
  /// </summary>
  protected override void AddChildElement(object entity)
  {
    if (entity is ValueTuple<object, TreeNodeDisplayReason> tuple)
    {
      if (tuple.Item1 is IARPackage package)
      {
        Children.Add(new PackageTreeNode(this, package, File, tuple.Item2));
      }
    }
  }


  /// <summary>
  /// Skips work when the node is not loaded, or when a positive MaxLevel has been reached. For
  /// example, with MaxLevel 2 a node at Level 2 stops here, while MaxLevel 0 never limits depth.
  /// The base refresh runs inside a FileContentCache scope for File, and DisplayName is raised
  /// afterwards because the path or root may have changed.
  /// </summary>
  public override void RefreshData()
  {
    if (!IsLoaded)
    {
      return;
    }

    if (ViewModel.MaxLevel > 0 && Level >= ViewModel.MaxLevel)
    {
      return;
    }

    using (new FileContentCache(File))
    {
      base.RefreshData();
    }

    OnPropertyChanged(nameof(DisplayName));
  }


  public override Guid Id => File.SdId;


  public override ImageSource ImageSource => AutosarSerializerImages.ImportExportFile.Source;


  /// <summary>
  /// Returns an empty string for a missing or no longer alive file. Otherwise it reads under a
  /// read-only, non-undoable transaction. For example, with path "..\a.arxml" resolving to file
  /// a.arxml and an ECU configuration root named Ecu1, the result is "a.arxml (..\a.arxml) [Ecu1]".
  /// If resolving or validating the path throws, only "..\a.arxml [Ecu1]" is shown.
  /// </summary>
  public override string DisplayName
  {
    get
    {
      if (File == null || !File.CheckIsAlive())
      {
        return string.Empty;
      }

      using (UserTransactionManager.CreateTransaction("ReadDisplayName",
               Properties.Resources.ReadDisplayNameTransaction, UserTransactionType.ReadOnly, canUndo: false,
               executeNow: false))
      {
        if (IsDisposed)
        {
          return "I am disposed!";
        }

        // Display EcuConfiguration name
        var traceReport = string.Empty;
        if (AssociatedAutosarRoot is IEcuConfiguration asrEcuExtract)
        {
          traceReport = " [" + asrEcuExtract.Name.Value + "]";
        }

        var path = File?.Path.Value ?? string.Empty;
        var displayName = string.Empty;
        if (!string.IsNullOrEmpty(path))
        {
          try
          {
            var project = File?.GetProject();
            // The stored path is resolved against the directory of the project file and the
            // project name, the same way LocateInFileSystemOnClick does.
            var resolvedPath = ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(path,
              Path.GetDirectoryName(project?.File.Value), project?.Name.Value);
            FileHelper.ValidatePath(resolvedPath);
            displayName = new System.IO.FileInfo(resolvedPath).Name;
          }
          catch
          {
            displayName = string.Empty;
          }
        }

        return string.IsNullOrEmpty(displayName) ? path + traceReport : $"{displayName} ({path}){traceReport}";
      }
    }
    // The name is derived from the file and root, so it cannot be assigned.
    set => throw new NotSupportedException();
  }


  public override object Tag => File;


  public override void PreviewKeyDown(KeyEventArgs e)
  {
    base.PreviewKeyDown(e);
    // With Alt held, WPF reports Key.System instead of the real key, so the Enter key state is
    // queried directly to detect Alt+Enter. Shift+Delete deletes the file and plain F7 validates
    // it.
    if (e.Key == Key.System && Keyboard.Modifiers == ModifierKeys.Alt)
    {
      if ((Keyboard.GetKeyStates(Key.Enter) & KeyStates.Down) == KeyStates.Down)
      {
        PropertiesOnClick(this, e);
      }
    }
    else if (e.Key == Key.Delete && Keyboard.Modifiers == ModifierKeys.Shift)
    {
      DeleteOnClick(this, e);
    }
    else if (e.Key == Key.F7 && Keyboard.Modifiers == ModifierKeys.None)
    {
      ValidateOnClick(this, e);
    }
  }


  /// <summary>
  /// Default action, such as activating the node, opens the file's properties dialog like Alt+Enter
  /// does.
  /// </summary>
  public override void ExecuteDefault() => PropertiesOnClick(this, new RoutedEventArgs());


  public override ITreeNode LocateElement(object element, bool exactMatch)
  {
    // Matches by reference against File, which Tag returns, before searching the children.
    if (ReferenceEquals(Tag, element))
    {
      return this;
    }

    return base.LocateElement(element, exactMatch);
  }


  /// <summary>
  /// Only a change of the file's Path property alters DisplayName; other properties are ignored.
  /// </summary>
  private void FileOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
  {
    if (File != null)
    {
      if (propertyChangedEventArgs.PropertyName == File.Path.PropertyName)
      {
        OnPropertyChanged(nameof(DisplayName));
      }
    }
  }


  private void ProjectNameChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
  {
    if (File != null)
    {
      OnPropertyChanged(nameof(DisplayName));
    }
  }


  /// <summary>
  /// Receives throttled batches from either reference stream. Nothing happens while the node is
  /// unloaded or the active project has a dialog open, and the buffers stay filled in that case so
  /// a later batch can still refresh. Both buffers are cleared before refreshing, so one refresh
  /// covers pending changes from both collections.
  /// </summary>
  private void RefsOnCollectionChanged(IList<EventPattern<NotifyCollectionChangedEventArgs>> eventPatterns)
  {
    if (!IsLoaded || ProjectManager.ActiveProject.IsDialogOpen())
    {
      return;
    }

    if (!arPackageRefsBuffer.Any() && !packageableElementRefsBuffer.Any())
    {
      return;
    }

    arPackageRefsBuffer.Clear();
    packageableElementRefsBuffer.Clear();

    if (eventPatterns.Count > 0)
    {
      RefreshData();
    }
  }


  /// <summary>
  /// The menu entries are appended after the base entries, grouped by separators. Delete, Validate
  /// and Properties show gesture texts that match the shortcuts handled in PreviewKeyDown.
  /// </summary>
  public override void ModifyContextMenu(ItemCollection contextMenuItems)
  {
    base.ModifyContextMenu(contextMenuItems);
    // Add specific menu entries with their icons and gestures

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItemAddReferencedElements,
                                 AddReferencedElementsOnClick);

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItemCopyAssignmentsToNewFile,
                                 CopyAssignmentsToNewFileOnClick);

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItemLocateInFileSystem,
                                 LocateInFileSystemOnClick);

    contextMenuItems.AddSeparator();

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItemImportFromFile,
                                 ImportFromFileOnClick, AutosarSerializerImages.ImportImportExportFile);

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItemExportToFile,
                                 ExportToFileOnClick, AutosarSerializerImages.ExportImportExportFile);

    contextMenuItems.AddSeparator();

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItem_DeleteFromProject,
                                 DeleteOnClick, AutosarSerializerImages.Delete,
                                 Components.AutosarSerializer.Properties.Resources.Gesture_Delete);

    contextMenuItems.AddSeparator();

    contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItem_Validate,
                                 ValidateOnClick, AutosarSerializerImages.IconValidateBranch,
                                 Components.AutosarSerializer.Properties.Resources.Gesture_Validate);

    contextMenuItems.AddSeparator();

    var item = contextMenuItems.AddMenuItem(Components.AutosarSerializer.Properties.Resources.MenuItemProperties,
                                            PropertiesOnClick, null, Components.AutosarSerializer.Properties
                                                                               .Resources.Gesture_Properties);

    // Bold marks Properties as the default action, matching ExecuteDefault.
    item.FontWeight = FontWeights.Bold;
  }


  /// <summary>
  /// Resolves the stored path like DisplayName does, makes it absolute, and opens Explorer with the
  /// file selected. The path is wrapped in quotes so spaces survive the /select argument. A missing
  /// file or any exception is reported as a message instead of being thrown.
  /// </summary>
  private void LocateInFileSystemOnClick(object sender, RoutedEventArgs e)
  {
    try
    {
      var path = ServiceProvider.TryGetService<IWorkingDirectoryManager>()
                                .ResolveWorkingDirectory(File.Path.Value, Path.GetDirectoryName(File.GetProject().File
                                                           .Value), File.GetProject().Name.Value);
      path = Path.GetFullPath(path);
      if (!System.IO.File.Exists(path))
      {
        AutosarSerializerMessages.FileDoesNotExistMessage(path).Submit().Display();
        return;
      }

      var psi_arg = new System.Diagnostics.ProcessStartInfo("explorer.exe");
      psi_arg.Arguments = "/select,\"" + path + "\"";
      psi_arg.UseShellExecute = true;
      System.Diagnostics.Process.Start(psi_arg);
    }
    catch (Exception ex)
    {
      AutosarSerializerMessages.GenericErrorMessage(ex.Message).Submit().Display();
    }
  }


  private void ImportFromFileOnClick(object sender, RoutedEventArgs e) =>
    AutosarSerializerComponentAccess.AutosarSerializer.ImportConfigFile(File);


  private void ExportToFileOnClick(object sender, RoutedEventArgs e) =>
    AutosarSerializerComponentAccess.AutosarSerializer.ExportConfigFile(File);


  /// <summary>
  /// CheckDelete's result is tested as a boolean; when deletion is refused, its message is shown
  /// and the file stays.
  /// </summary>
  private void DeleteOnClick(object sender, RoutedEventArgs e)
  {
    using (UserTransactionManager.CreateTransaction("DeleteImportExportFile",
                                                    Properties.Resources.DeleteImportExportFileTransaction))
    {
      var checkResult = File.CheckDelete();
      if (checkResult)
      {
        File.Delete();
      }
      else
      {
        checkResult.Message.Submit().Display();
      }
    }
  }


  /// <summary>
  /// The references and the file itself are gathered under a read-only transaction. Validation then
  /// runs after that transaction has closed.
  /// </summary>
  private void ValidateOnClick(object sender, RoutedEventArgs e)
  {
    var validationElements = new List<IBaseElement>();
    using (var transaction = UserTransactionManager.CreateTransaction("Validate(AutosarSerializer)",
                                                                      Properties.Resources.ValidateTransaction,
                                                                      UserTransactionType.ReadOnly, false, false))
    {
      validationElements.AddRange(File.PackageableElementRefs);
      validationElements.AddRange(File.ArPackageRefs);
      validationElements.Add(File);
    }

    ValidationManager.ValidateUserDriven(validationElements);
  }


  /// <summary>
  /// First collects every packageable element of the file, including all descendants of referenced
  /// packages, and searches their references in a read-only transaction. If anything is found, a
  /// selection dialog lets the user pick elements to add in a second, non-undoable transaction;
  /// otherwise an information message is shown.
  /// </summary>
  private void AddReferencedElementsOnClick(object sender, RoutedEventArgs e)
  {
    IList<IPackageableElement> referencedElements;
    using (var transaction =
           UserTransactionManager.CreateTransaction("SearchReferencedElements",
                                                    Properties.Resources.SearchReferencedElementsTransaction,
                                                    UserTransactionType.ReadOnly, true, false))
    {
      var elementsToSearch = new List<IPackageableElement>();
      elementsToSearch.AddRange(File.PackageableElementRefs);
      foreach (var package in File.ArPackageRefs)
      {
        elementsToSearch.AddRange(package.GetDescendants().OfType<IPackageableElement>());
      }

      var refSearcher = new ReferenceSearcher(elementsToSearch, false, true);
      referencedElements = refSearcher.GetReferencedElements();
    }

    if (referencedElements.Count > 0)
    {
      using (var transaction =
             UserTransactionManager.CreateTransaction("AddReferencedElements(AutosarSerializer)",
                                                      Properties.Resources.AddReferencedElementsTransaction,
                                                      canUndo: false))
      {
        var content = new ReferencedElementsSelectionViewModel(referencedElements);
        if (DialogManager.ShowSelectionDialog(content) is var result && result)
        {
          // View updates are suspended while adding several elements, and resumed in finally so
          // the tree recovers even if an Add throws.
          ViewModel.SuspendUpdate();
          try
          {
            foreach (var element in result.GetSelectedElements().OfType<IPackageableElement>())
            {
              File.Add(element);
            }
          }
          finally
          {
            ViewModel.ResumeUpdate(true);
          }
        }
      }
    }
    else
    {
      AutosarSerializerMessages.NoReferencedElementsMessage().Submit().Display();
    }
  }


  private void CopyAssignmentsToNewFileOnClick(object sender, RoutedEventArgs e) =>
    ((ImportExportFileViewModel) ViewModel).CopyAssignmentsToNewFileOnClick(sender, e, File);


  private void PropertiesOnClick(object sender, RoutedEventArgs e) => DialogManager.ShowDialog(File);

  #region Drag And Drop feature

  /// <summary>
  /// Runs in a read-only transaction. A drag from another import-export file carrying the source
  /// file is accepted as Move. A drag from the project manager or ECU configuration manager, or a
  /// drag of only packageable elements from project files, is accepted only if every item is a
  /// package or packageable element the file can add. All other drags are passed to Owner.
  /// </summary>
  public override void DragOver(DragEventArgs e)
  {
    using (UserTransactionManager.CreateTransaction("DragOver(AutosarSerializer)", "DragOver(AutosarSerializer)",
                                                    UserTransactionType.ReadOnly, false, false))
    {
      base.DragOver(e);

      var dragSource = new DataObjectWrapper(e.Data);
      var dragSourceElement = DragDropHelper.GetDomainElements(e.Data);

      if (dragSource.Has("CF_DragSource") && dragSource["CF_DragSource"].Equals("AUTOSARImportExportFiles") &&
          // from drop source we perform "move" only, only import-export-file references are required
          dragSource.Has("CF_SourceFile_IEF") && dragSourceElement != null)
      {
        e.Effects = DragDropEffects.Move;
        e.Handled = true;
      }
        // Element from a File returning IPackageableElement or IARPackage will be Move
      else if (dragSource.Has("CF_DragSource") && !dragSource["CF_DragSource"].Equals("AUTOSARImportExportFiles") &&
               dragSourceElement != null)
      {
        if (DragSourceIsProjectManOrEcuConfigMan(dragSource) || DragSourceIsFileExAndOnlyPackageableElements(
              dragSource, dragSourceElement))
        {
          if (dragSourceElement.All(item => item is IPackageableElement or IARPackage) &&
              dragSourceElement.OfType<IPackageableElement>().All(item => File.CanAdd(item)) &&
              dragSourceElement.OfType<IARPackage>().All(item => File.CanAdd(item)))
          {
            e.Effects = DragDropEffects.Move;
          }

          // Handled is set even when Effects stays unchanged, so the owner does not take over a
          // drag from a recognised source.
          e.Handled = true;
        }
        else
        {
          // Don't process the message here - we're bubbling it up
          Owner.DragOver(e);
        }
      }
      else
      {
        // Don't process the message here - we're bubbling it up
        Owner.DragOver(e);
      }
    }
  }


  /// <summary>
  /// Mirrors DragOver's three cases inside one transaction. For a drag from another import-export
  /// file, each element is added here and then removed from the source, packageable elements before
  /// packages. Dropping onto the same file changes nothing but still marks the event handled.
  /// </summary>
  public override void Drop(DragEventArgs e)
  {
    using (var transaction =
           UserTransactionManager.CreateTransaction("AssigningToFile", Properties.Resources.AssigningToFileTransaction))
    {
      var dragSource = new DataObjectWrapper(e.Data);
      var dragSourceElement = DragDropHelper.GetDomainElements(e.Data);

      if (dragSource.Has("CF_DragSource") && dragSource["CF_DragSource"].Equals("AUTOSARImportExportFiles") &&
          // from drop source we perform "move" only, only import-export-file references are required
          dragSource.Has("CF_SourceFile_IEF") && dragSourceElement != null)
      {
        var sourceFile = (IImportExportFile) dragSource["CF_SourceFile_IEF"];

        if (sourceFile != File)
        {
          foreach (var packageableElement in dragSourceElement.OfType<IPackageableElement>())
          {
            File.Add(packageableElement);
            sourceFile.Remove(packageableElement);
          }

          foreach (var package in dragSourceElement.OfType<IARPackage>())
          {
            File.Add(package);
            sourceFile.Remove(package);
          }
        }

        e.Handled = true;
      }
        // Element from a File returning IPackageableElement or IARPackage will be added, if not already in the file
      else if (dragSource.Has("CF_DragSource") && !dragSource["CF_DragSource"].Equals("AUTOSARImportExportFiles") &&
               dragSourceElement != null)
      {
        if (DragSourceIsProjectManOrEcuConfigMan(dragSource) || DragSourceIsFileExAndOnlyPackageableElements(
              dragSource, dragSourceElement))
        {
          if (dragSourceElement.All(item => item is IPackageableElement or IARPackage) &&
              dragSourceElement.OfType<IPackageableElement>().All(item => File.CanAdd(item)) &&
              dragSourceElement.OfType<IARPackage>().All(item => File.CanAdd(item)))
          {
            ViewModel.SuspendUpdate();
            try
            {
              // Items are added in drag order; an item that is an IARPackage goes through the
              // package overload even if it also matches IPackageableElement.
              foreach (var element in dragSourceElement)
              {
                if (element is IARPackage package)
                {
                  File.Add(package);
                  continue;
                }

                if (element is IPackageableElement packageableElement)
                {
                  File.Add(packageableElement);
                }
              }
            }
            finally
            {
              ViewModel.ResumeUpdate(true);
            }
          }

          e.Handled = true;
        }
        else
        {
          Owner.Drop(e);
        }
      }
      else
      {
        Owner.Drop(e);
      }
    }
  }

  /// <summary>
  /// True only for the project-files drag source when every item is an IPackageableElement; an
  /// empty item list also counts as true because All holds for no items.
  /// </summary>
  private static bool DragSourceIsFileExAndOnlyPackageableElements(DataObjectWrapper data,
                                                                   IEnumerable<IBaseElement> items)
  {
    if (data["CF_DragSource"].Equals("AutosarProjectFiles"))
    {
      return items.All(item => item is IPackageableElement);
    }

    return false;
  }


  /// <summary>
  /// Drag sources that DragOver and Drop both treat as trusted origins for adding elements to the
  /// file.
  /// </summary>
  private static bool DragSourceIsProjectManOrEcuConfigMan(DataObjectWrapper data) =>
    data["CF_DragSource"].Equals("ProjectManager") || data["CF_DragSource"].Equals("ECUConfigurationManager");

  #endregion
}
