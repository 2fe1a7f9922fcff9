/*
 * Backs a tree view of the project's import/export files and groups, together with the packages
 * and elements assigned to each file. Focus handling hooks tree selection so it is published as
 * the global selection and recorded in navigation history. Context menu entries and drag-and-drop
 * data depend on which kinds of tree nodes are selected. Click handlers create, add, import,
 * export and delete files and groups, or remove assignments, mostly inside user transactions.
 * Handlers that create files suspend tree updates and resume them with a refresh in a finally
 * block, then re-expand the root node so new entries show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Settings;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.Navigation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel
{
  /// <summary>
  /// View model whose tree nodes are file, group, package and packageable element nodes, and whose
  /// Elements[0] is used as the root node.
  /// </summary>
  internal sealed class ImportExportFileViewModel : ArViewModel
  {
    #region Properties

    /// <summary>
    /// Set from the constructor and cleared on dispose; the methods below dereference it without a
    /// null check, so they assume the view model is still alive.
    /// </summary>
    public IProject? Project { get; private set; }

    #endregion

    #region Constructors

    public ImportExportFileViewModel(IProject project)
    {
      Project = project;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Predicate for the multi-selection context menu: true only for package nodes whose display
    /// reason is something other than RealChild.
    /// </summary>
    private static bool IsPackageTreeNodeAndNotRealChild(ITreeNode treeNode)
    {
      return treeNode is PackageTreeNode node && node.DisplayReason != TreeNodeDisplayReason.RealChild;
    }

    /// <summary>
    /// Same test as the package predicate, applied to packageable element nodes.
    /// </summary>
    private static bool IsPackageableElementTreeNodeAndNotRealChild(ITreeNode treeNode)
    {
      return treeNode is PackageableElementTreeNode node && node.DisplayReason != TreeNodeDisplayReason.RealChild;
    }

    #region IDisposable implementation

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Detaches the selection handler before the project reference is dropped, so a late
        // selection event cannot reach a cleared model.
        LostFocus();

        Project = null;
      }

      base.Dispose(disposing);
    }

    #endregion

    #region ViewModel overrides

    /// <inheritdoc />
    public override void GotFocus()
    {
      base.GotFocus();

      // Removing before adding keeps a single subscription even when GotFocus is called several
      // times without LostFocus in between.
      SelectionChanged -= OnSelectionChanged;
      SelectionChanged += OnSelectionChanged;

      OnSelectionChanged();
    }

    /// <inheritdoc />
    public override void LostFocus()
    {
      base.LostFocus();

      SelectionChanged -= OnSelectionChanged;
    }

    private void OnSelectionChanged(object? sender, EventArgs eventArgs)
    {
      // Skips disposed nodes and nodes without a Tag; the query is lazy and runs again for each
      // Any, ToArray and FirstOrDefault below.
      var elements = SelectedElementsInternal.Where(item => !item.IsDisposed && item.Tag != null);

      var globallySelectedObjects = elements.Select(o => o.Tag);
      // An empty selection is published as null rather than as an empty array.
      ProjectManager.GloballySelectedObjects = globallySelectedObjects.Any() ? globallySelectedObjects.ToArray() : null;

      // Only the first remaining node goes into navigation history, with NavigateToElement as the
      // callback that navigates back to it.
      if (elements.FirstOrDefault() is { } item)
      {
        NavigationManager.AddToNavigationHistory(new TreeNodeNavigationElement(item), NavigateToElement);
      }
    }

    private bool NavigateToElement(object element)
    {
      // A null element fails the assertion; any other object that is not a NavigationElement
      // simply returns false.
      DoAssert.IfArgumentNull(element, nameof(element));

      if (element is not NavigationElement navigationElement)
      {
        return false;
      }

      // The result of Locate becomes the navigation result.
      return ((AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer).Locate(navigationElement);
    }

    /// <inheritdoc />
    public override void ModifyContextMenu(ItemCollection contextMenuItems)
    {
      base.ModifyContextMenu(contextMenuItems);

      // Extra entries are only added when more than one node is selected. The checks run in order,
      // so an all-file or all-group selection gets a delete entry, while a mixed file and group
      // selection gets only import and export.
      if (SelectedElementsInternal.Count > 1)
      {
        if (SelectedElementsInternal.All(treeNode => treeNode is FileTreeNode))
        {
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemImportSelectedFiles, ImportSelectedGroupsAndFilesOnClick, AutosarSerializerImages.ImportImportExportFiles);
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemExportSelectedFiles, ExportSelectedGroupsAndFilesOnClick, AutosarSerializerImages.ExportImportExportFiles);
          _ = contextMenuItems.AddSeparator();
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItem_DeleteFromProject, DeleteSelectedFilesOnClick, AutosarSerializerImages.Delete);
        }
        else if (SelectedElementsInternal.All(treeNode => treeNode is GroupTreeNode))
        {
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemImportSelectedGroups, ImportSelectedGroupsAndFilesOnClick, AutosarSerializerImages.ImportImportExportFiles);
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemExportSelectedGroups, ExportSelectedGroupsAndFilesOnClick, AutosarSerializerImages.ExportImportExportFiles);
          _ = contextMenuItems.AddSeparator();
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemDelete, DeleteSelectedGroupsOnClick, AutosarSerializerImages.Delete);
        }
        else if (SelectedElementsInternal.All(treeNode => treeNode is FileTreeNode || treeNode is GroupTreeNode))
        {
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemImportSelectedGroupsAndFiles, ImportSelectedGroupsAndFilesOnClick, AutosarSerializerImages.ImportImportExportFiles);
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemExportSelectedGroupsAndFiles, ExportSelectedGroupsAndFilesOnClick, AutosarSerializerImages.ExportImportExportFiles);
        }
        else if (SelectedElementsInternal.All(IsPackageTreeNodeAndNotRealChild))
        {
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemRemovePackagesAndAllChildrenFromFile, RemovePackagesFromAssignmentOnClick, AutosarSerializerImages.Delete);
        }
        else if (SelectedElementsInternal.All(IsPackageableElementTreeNodeAndNotRealChild))
        {
          _ = contextMenuItems.AddMenuItem(Properties.Resources.MenuItemRemoveFromFile, RemoveElementsFromAssignmentOnClick, AutosarSerializerImages.Delete);
        }
      }
    }

    private void RemovePackagesFromAssignmentOnClick(object sender, RoutedEventArgs e)
    {
      // The cast holds because this handler is only offered when every selected node is a
      // non-RealChild package node. Each node is removed in its own transaction.
      foreach (var node in SelectedElementsInternal.Cast<PackageTreeNode>())
      {
        RemoveFromAssignmentOnClick(node.File, node.Package, node.DisplayReason);
      }
    }

    private void RemoveElementsFromAssignmentOnClick(object sender, RoutedEventArgs e)
    {
      // The cast relies on the menu offering this handler only for all-element selections.
      foreach (var node in SelectedElementsInternal.Cast<PackageableElementTreeNode>())
      {
        RemoveFromAssignmentOnClick(node.File, node.PackageableElement);
      }
    }

    private void DeleteSelectedFilesOnClick(object sender, RoutedEventArgs e)
    {
      // All deletions share one undoable transaction.
      using (_ = UserTransactionManager.CreateTransaction("DeleteImportExportFiles", Properties.Resources.DeleteImportExportFilesTransaction, UserTransactionType.Undoable, true, false))
      {
        foreach (var node in SelectedElementsInternal.OfType<FileTreeNode>())
        {
          // A file that fails its delete check is skipped and its message is shown, while the
          // remaining selected files are still deleted.
          var checkResult = node.File.CheckDelete();
          if (checkResult)
          {
            node.File.Delete();
          }
          else
          {
            checkResult.Message.Submit().Display();
          }
        }
      }
    }

    private void ExportSelectedGroupsAndFilesOnClick(object sender, RoutedEventArgs e)
    {
      // Files of selected groups are collected first, then directly selected files. This list is
      // shared in the same form by the import handler.
      var files = new List<IImportExportFile>();

      foreach (var node in SelectedElementsInternal.OfType<GroupTreeNode>())
      {
        files.AddRange(node.Group.Files);
      }

      foreach (var node in SelectedElementsInternal.OfType<FileTreeNode>())
      {
        files.Add(node.File);
      }

      // The serializer receives the collected list in one call.
      AutosarSerializerComponentAccess.AutosarSerializer.ExportConfigFiles(files);
    }

    private void ImportSelectedGroupsAndFilesOnClick(object sender, RoutedEventArgs e)
    {
      var files = new List<IImportExportFile>();

      foreach (var node in SelectedElementsInternal.OfType<GroupTreeNode>())
      {
        files.AddRange(node.Group.Files);
      }

      foreach (var node in SelectedElementsInternal.OfType<FileTreeNode>())
      {
        files.Add(node.File);
      }

      AutosarSerializerComponentAccess.AutosarSerializer.ImportConfigFiles(files);
    }

    private void DeleteSelectedGroupsOnClick(object sender, RoutedEventArgs e)
    {
      // Each group node deletes itself through its own click handler, grouped under one undoable
      // transaction.
      using (_ = UserTransactionManager.CreateTransaction("DeleteImportExportGroups", Properties.Resources.DeleteImportExportGroupsTransaction, UserTransactionType.Undoable, true, false))
      {
        foreach (var node in SelectedElementsInternal.OfType<GroupTreeNode>())
        {
          node.DeleteOnClick(sender, e);
        }
      }
    }

    /// <inheritdoc />
    public override DragDropEffects GetDragAction()
    {
      var dragDropEffects = base.GetDragAction();
      // Move is added only when every selected node is a file node, or every one is a package or
      // element node. Mixed selections keep only the base effects.
      if (SelectedElementsInternal.Count > 0)
      {
        if (SelectedElementsInternal.All(treeNode => treeNode is FileTreeNode))
        {
          dragDropEffects |= DragDropEffects.Move;
        }
        else if (SelectedElementsInternal.All(treeNode => treeNode is PackageableElementTreeNode || treeNode is PackageTreeNode))
        {
          dragDropEffects |= DragDropEffects.Move;
        }
      }

      return dragDropEffects;
    }

    /// <inheritdoc />
    public override DataObject GetDataObject()
    {
      var dataObject = base.GetDataObject();
      // An internal transaction with an empty description wraps model reads while the data object
      // is filled.
      using (_ = UserTransactionManager.CreateTransaction($"GetDataObject({nameof(AutosarSerializer)})", string.Empty, UserTransactionType.Internal, false, false))
      {
        if (SelectedElementsInternal.Count > 0)
        {
          if (SelectedElementsInternal.All(treeNode => treeNode is FileTreeNode))
          {
            GetDataObjectForFile(dataObject);
            // The CF_DragSource tag lets a drop target recognise data dragged from this view.
            dataObject.SetData("CF_DragSource", "AUTOSARImportExportFiles");
          }
          else if (SelectedElementsInternal.All(treeNode => treeNode is PackageableElementTreeNode || treeNode is PackageTreeNode))
          {
            GetDataObjectForMovingElements(dataObject);
            dataObject.SetData("CF_DragSource", "AUTOSARImportExportFiles");
          }
        }
      }

      return dataObject;
    }

    private void GetDataObjectForMovingElements(DataObject data)
    {
      IImportExportFile? sourceFile = null;
      // Only the first selected node decides the source file recorded for the whole drag.
      if (SelectedElementsInternal[0] is PackageableElementTreeNode packageableElementTreeNode)
      {
        sourceFile = packageableElementTreeNode.File;
      }
      else if (SelectedElementsInternal[0] is PackageTreeNode packageTreeNode)
      {
        sourceFile = packageTreeNode.File;
      }

      data.SetData("CF_SourceFile_IEF", sourceFile);

      IList<IBaseElement> elements = new List<IBaseElement>();
      foreach (var node in SelectedElementsInternal)
      {
        if (node is PackageableElementTreeNode packableElementTreeNode)
        {
          elements.Add(packableElementTreeNode.PackageableElement);
        }
        else if (node is PackageTreeNode packageTreeNode)
        {
          // A RealChild package carries all its packageable descendants. A Virtual package carries
          // only the descendants the source file actually contains. A Real package is moved
          // as a single package reference.
          if (packageTreeNode.DisplayReason == TreeNodeDisplayReason.RealChild)
          {
            if (packageTreeNode.Package is not null)
            {
              foreach (var realChild in packageTreeNode.Package.GetDescendants().OfType<IPackageableElement>())
              {
                elements.Add(realChild);
              }
            }
          }
          else if (packageTreeNode.DisplayReason == TreeNodeDisplayReason.Virtual)
          {
            if (packageTreeNode.Package is not null && sourceFile is not null)
            {
              foreach (var generalReferrable in packageTreeNode.Package.GetDescendants())
              {
                // For a Virtual package both contained sub-packages and contained elements are
                // carried, but only those the source file holds.
                if ((generalReferrable is IPackageableElement virtualChildElement && sourceFile.Contains(virtualChildElement))
                  || (generalReferrable is IARPackage virtualChildPackage && sourceFile.Contains(virtualChildPackage)))
                {
                  elements.Add(generalReferrable);
                }
              }
            }
          }
          else if (packageTreeNode.DisplayReason == TreeNodeDisplayReason.Real)
          {
            elements.Add(packageTreeNode.Package!);
          }
        }
      }

      DragDropHelper.SetDomainElements(data, elements);
    }

    private void GetDataObjectForFile(DataObject data)
    {
      var fileTreeNodes = new List<IImportExportFile>();
      // The typed range variable casts each selected node to FileTreeNode; this is only reached
      // when all selected nodes are file nodes.
      fileTreeNodes.AddRange(from FileTreeNode treeNode in SelectedElementsInternal select treeNode.File);

      data.SetData("CF_ImportExportFiles", fileTreeNodes);
    }

    /// <inheritdoc />
    public override void DragOver(DragEventArgs e)
    {
      base.DragOver(e);

      // The root node decides whether a drop is accepted here.
      Elements[0].DragOver(e);
    }

    /// <inheritdoc />
    public override void Drop(DragEventArgs e)
    {
      base.Drop(e);

      // The drop itself is handled by the root node after the base handling.
      Elements[0].Drop(e);
    }

    #endregion

    #region Public Arview-methods

    /// <summary>
    /// Drag-and-drop availability is taken from the BarKeeper component's drop permission.
    /// </summary>
    public bool CanDoDragAndDrop() => BarKeeperComponentAccess.BarKeeper.IsDropAllowed;

    public void AddNewFileOnClick(IImportExportGroup? group = null, IImportExportFile? assignmentSource = null)
    {
      try
      {
        // Paired with ResumeUpdate in finally, which also runs on the early return when adding
        // fails.
        SuspendUpdate();

        using (_ = UserTransactionManager.CreateTransaction($"NewFile({nameof(AutosarSerializer)})", Properties.Resources.NewFileTransaction))
        {
          using var dialogContainer = Project!.OpenDialog();
          // Stays false unless the configuration dialog at the end is confirmed.
          dialogContainer.CommitDialog = false;

          // On failure the message is shown and the method returns; the finally block still
          // refreshes the tree.
          var checkResult = Project.ImportExportFiles.TryAddNew(out var newFile);
          if (!checkResult)
          {
            checkResult.Message.Submit().Display();

            return;
          }

          var newProject = newFile.GetProject()!;
          // Gathers the paths of all project files and of every other import/export file,
          // materialized once so the lookups below do not rerun the query.
          var fileNames = newProject.GetAllAutosarProjectFiles().Select(mf => mf.Uri.Value!);
          fileNames = fileNames.Concat(newProject.ImportExportFiles.Where(ief => ief != newFile).Select(ief => ief.Path.Value!));
          fileNames = fileNames.ToList();
          var resolvedPaths = new List<string>();
          foreach (var fileName in fileNames)
          {
            if (FileTools.TryBuildFilePath(fileName, newProject, out var resolvedPath))
            {
              // Lowercasing makes the collision check case-insensitive; paths that cannot be
              // resolved are left out of the check.
              resolvedPaths.Add(resolvedPath.ToLowerInvariant());
            }
          }

          // The candidate name is built from the working directory macro expression plus NewFile,
          // so the stored path keeps the macro form.
          var pathTemplate = Path.Combine(ServiceProvider.TryGetService<IWorkingDirectoryManager>().AutosarImportExportFileDirMacroDefinitionExpression, "NewFile");

          var newPath = $"{pathTemplate}.arxml";

          var available = FileTools.TryBuildFilePath(newPath, newProject, out var builtPath) && !resolvedPaths.Contains(builtPath.ToLowerInvariant());

          // Probes NewFile.arxml, then NewFile1.arxml and so on up to NewFile1000.arxml. For
          // example, if NewFile.arxml and NewFile1.arxml are taken, NewFile2.arxml is used.
          var i = 0;
          while (!available && i < 1000)
          {
            i++;
            newPath = $"{pathTemplate}{i}.arxml";
            available = FileTools.TryBuildFilePath(newPath, newProject, out builtPath) && !resolvedPaths.Contains(builtPath.ToLowerInvariant());
          }

          // If none of the 1001 candidates is free, the new file keeps whatever path it was
          // created with.
          if (available)
          {
            newFile.Path.TrySet(newPath);
          }

          if (group is not null)
          {
            // A failed group assignment only shows its message; creation continues.
            checkResult = newFile.Group.TrySet(group);
            if (!checkResult)
            {
              checkResult.Message.Submit().Display();
            }
          }

          // When copying assignments, every element reference and package reference of the source
          // file is added to the new file.
          if (assignmentSource is not null)
          {
            foreach (var packageableElementRef in assignmentSource.PackageableElementRefs)
            {
              newFile.Add(packageableElementRef);
            }

            foreach (var arPackageRef in assignmentSource.ArPackageRefs)
            {
              newFile.Add(arPackageRef);
            }
          }

          // Do the configuration directly after creating the new file
          if (DialogManager.ShowDialog(newFile).GetValueOrDefault())
          {
            // Only now set CommitDialog to true. Do not change it between the creation and the dialog canceling because the userTransaction object will be disposed
            // after the IDialogContainer disposing and then the call of AddEntry of userTransaction leads to an exception because it was disposed before
            dialogContainer.CommitDialog = true;
          }
        }
      }
      finally
      {
        ResumeUpdate(refresh: true);

        ExpandRootNode();
      }
    }

    public void CopyAssignmentsToNewFileOnClick(object sender, RoutedEventArgs e, IImportExportFile assignmentSource)
    {
      // The event arguments are unused; only the source file is passed on, with no group.
      AddNewFileOnClick(assignmentSource: assignmentSource);
    }

    public void AddNewGroupOnClick()
    {
      using (_ = UserTransactionManager.CreateTransaction($"NewGroup({nameof(AutosarSerializer)})", Properties.Resources.NewGroupTransaction))
      {
        // Creates the group inside a transaction; on failure its message is shown and nothing else
        // happens.
        var checkResult = Project.ImportExportGroups.TryAddNew(out var newGroup);
        if (!checkResult)
        {
          checkResult.Message.Submit().Display();

          return;
        }

        // The root is expanded first so that the child node for the new group exists before it is
        // looked up.
        ExpandRootNode();

        // The lookup is forced non-null and cast, so the root must contain a group node for the
        // new group.
        var newGroupNode = (GroupTreeNode)((RootTreeNode)Elements[0]).FindChild(newGroup)!;

        EditElement(newGroupNode);
      }
    }

    private void ExpandRootNode()
    {
      // Setting false and then true changes the expansion state even when the root is already
      // expanded.
      Elements[0].IsExpanded = false;
      Elements[0].IsExpanded = true;
    }

    public void AddExistingFileOnClick(IImportExportGroup? group = null)
    {
      var config = FileTools.GetDefaultOpenFileDialogConfiguration(true);
      var dialogResult = DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.ImportExport, config);
      // A cancelled dialog converts to false and nothing is added.
      if (!dialogResult)
      {
        return;
      }

      AddExistingFiles(dialogResult.FileNames, group);
    }

    public void AddExistingFiles(IEnumerable<string> fileNames, IImportExportGroup? group = null)
    {
      try
      {
        // Paired with ResumeUpdate in finally, which also runs on any early return inside the
        // loop.
        SuspendUpdate();

        using (_ = UserTransactionManager.CreateTransaction($"AddExistingFile({nameof(AutosarSerializer)})", Properties.Resources.AddExistingFileTransaction))
        {
          using var dialogContainer = Project.OpenDialog();
          dialogContainer.CommitDialog = false;

          var files = new List<IImportExportFile>();
          foreach (var file in fileNames)
          {
            // A failure while creating a file or setting its path stops the whole loop. Files
            // already created stay uncommitted because CommitDialog is still false.
            var checkResult = Project.ImportExportFiles.TryAddNew(out var newFile);
            if (!checkResult)
            {
              checkResult.Message.Submit().Display();

              return;
            }

            checkResult = newFile.Path.TrySet(file);
            if (!checkResult)
            {
              checkResult.Message.Submit().Display();

              return;
            }

            if (group is not null)
            {
              checkResult = newFile.Group.TrySet(group);
              if (!checkResult)
              {
                checkResult.Message.Submit().Display();
              }
            }

            // These three flags are turned on only for the import run below and are reset once it
            // succeeds.
            newFile.ShowImportDialog.TrySet(true);
            newFile.AddNewElementsToConfiguration.TrySet(true);
            newFile.ImportAllElements.TrySet(true);

            files.Add(newFile);
          }

          // Only a successful serializer run commits the dialog and applies the returned import
          // settings.
          if (((AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer).AddExistingFiles(files, out var importSettings))
          {
            dialogContainer.CommitDialog = true;

            // The index i pairs each file with RecognizedSchemas[i], so that list must follow the
            // order of files.
            for (var i = 0; i < files.Count; i++)
            {
              var file = files[i];

              file.ShowImportDialog.TrySet(false);
              file.AddNewElementsToConfiguration.TrySet(false);
              file.ImportAllElements.TrySet(false);

              file.ImportDiagrams.TrySet(importSettings.ImportDiagrams);
              // Export flags for diagrams and catalogs are set from the same import choices as the
              // import flags.
              file.ExportDiagrams.TrySet(importSettings.ImportDiagrams);

              file.ImportCatalog.TrySet(importSettings.ImportCatalog);
              file.ExportCatalog.TrySet(importSettings.ImportCatalog);

              file.ImportAllCatalogsFromDirectory.TrySet(importSettings.ImportAllCatalogsFromDirectory);

              // A recognized schema is kept as the file's version only if it is among the
              // supported export schemas; otherwise the version is left as is.
              if (AutosarCapability.GetSupportedExportSchemas().Contains(((ImportSettings)importSettings).RecognizedSchemas[i]))
              {
                file.SchemaVersion.TrySet(((ImportSettings)importSettings).RecognizedSchemas[i]);
              }
            }
          }
        }
      }
      finally
      {
        ResumeUpdate(refresh: true);

        ExpandRootNode();
      }
    }

    #endregion

    /// <summary>
    /// Imports every import/export file of the project in one call.
    /// </summary>
    internal void ImportAllFilesOnClick() => AutosarSerializerComponentAccess.AutosarSerializer.ImportConfigFiles(Project.ImportExportFiles);

    /// <summary>
    /// Exports every import/export file of the project in one call.
    /// </summary>
    internal void ExportAllFilesOnClick() => AutosarSerializerComponentAccess.AutosarSerializer.ExportConfigFiles(Project.ImportExportFiles);

    public void RemoveFromAssignmentOnClick(IImportExportFile file, IARPackage package, TreeNodeDisplayReason displayReason)
    {
      using (_ = UserTransactionManager.CreateTransaction("RemoveFromFileAssignment", Properties.Resources.RemoveFromFileTransaction, UserTransactionType.Undoable, true, false))
      {
        // SuspendUpdate runs inside the transaction and is always matched by ResumeUpdate in
        // finally, including on the early return for Real.
        SuspendUpdate();

        try
        {
          // A Real package is itself referenced by the file, so removing it is enough. A
          // Virtual package is only shown because some descendants are assigned, so each
          // descendant is removed one by one. Other display reasons change nothing.
          if (displayReason == TreeNodeDisplayReason.Real)
          {
            file.Remove(package);

            return;
          }

          if (displayReason == TreeNodeDisplayReason.Virtual)
          {
            foreach (var referencedObject in package.GetDescendants())
            {
              if (referencedObject is IPackageableElement packageableElement)
              {
                file.Remove(packageableElement);
              }
              else if (referencedObject is IARPackage package2)
              {
                file.Remove(package2);
              }
            }
          }
        }
        finally
        {
          ResumeUpdate(true);
        }
      }
    }

    public void RemoveFromAssignmentOnClick(IImportExportFile file, IPackageableElement packageableElement)
    {
      using (_ = UserTransactionManager.CreateTransaction("RemoveFromFileAssignment", Properties.Resources.RemoveFromFileTransaction, UserTransactionType.Undoable, true, false))
      {
        // Removes a single element in its own undoable transaction, without suspending tree
        // updates.
        file.Remove(packageableElement);
      }
    }

    #endregion
  }
}
