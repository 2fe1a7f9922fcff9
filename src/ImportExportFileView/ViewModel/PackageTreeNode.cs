/*
 * Shows an AUTOSAR package as a node in a tree of the contents of an import/export file, where the
 * node's display reason decides which children it lists and what it offers. A Virtual node stands
 * for a package that is not itself in the file but holds content that is; it lists only
 * subpackages and elements that belong to the file, directly or deeper down. A Real or RealChild
 * node lists its whole content as RealChild nodes. Tag and Id both mix in the display reason.
 * Locate and remove actions go to the project manager view and to the owning
 * ImportExportFileViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using static torneTec.SystemDesk.Components.ARViewComponentAccess;
using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using Properties = torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;

internal sealed class PackageTreeNode : ReferrableTreeNode<IARPackage>
{
  #region Constructors

  public PackageTreeNode(TreeNode fileTreeNode, IARPackage arPackage, IImportExportFile file, TreeNodeDisplayReason displayReason)
    : base(fileTreeNode, arPackage)
  {
    // Package holds the same object as the base entity but with its concrete package type, so
    // children and actions can use it without casting.
    Package = arPackage;
    File = file;
    DisplayReason = displayReason;
  }

  #endregion

  #region Properties

  /// <summary>
  /// Gets the <see cref="TreeNodeDisplayReason"/> why this node is displayed 
  /// </summary>
  internal TreeNodeDisplayReason DisplayReason { get; private set; }

  /// <summary>
  /// Gets the <see cref="IImportExportFile"/>
  /// </summary>
  internal IImportExportFile File { get; private set; }

  /// <summary>
  /// Gets the <see cref="IARPackage"/>
  /// </summary>
  internal IARPackage Package { get; private set; }

  public override ImageSource ImageSource
  {
    // Only packages assigned to the file directly get the file-package icon; Virtual and RealChild
    // nodes keep the base icon.
    get => DisplayReason is TreeNodeDisplayReason.Real ? AutosarSerializerImages.ImportExportFilePackage.Source : base.ImageSource;
  }

  #endregion

  #region TreeNode

  protected override void Dispose(bool disposing)
  {
    // References are dropped before base disposal so a disposed node no longer holds the package
    // or the file.
    Package = null;
    File = null;

    base.Dispose(disposing);
  }

  public override object Tag
  {
    // The tag pairs the entity with the display reason, the same (object, reason) shape that
    // AddChildElement expects back.
    get => (base.Tag, DisplayReason);
  }

  public override Guid Id
  {
    // The display-reason Guid is mixed into the Id with Xor, so the Id depends on the reason as
    // well as on the package.
    get => base.Id.Xor(TreeNodeDisplayReasonGuid.Get(DisplayReason));
  }

  public override string DisplayName
  {
    // While editing, or when type info is switched off, only the plain name is shown; otherwise it
    // reads as "Name (ElementType)".
    get => IsEditing || ArViewModel.ShowTypeInfo is false ? base.DisplayName : base.DisplayName + " (" + Entity.ElementType + ")";
    set => base.DisplayName = value;
  }

  protected override IEnumerable<ITreeNode> GetChildren()
  {
    // A Virtual parent has to filter its content, since only parts of the package belong to the
    // file.
    if (DisplayReason is TreeNodeDisplayReason.Virtual)
    {
      foreach (IARPackage arPackage in Package.ArPackages)
      {
        // A subpackage assigned to the file becomes a Real node; otherwise it is shown as Virtual
        // only if file elements lie somewhere beneath it, and it is left out if none do.
        if (File.Contains(arPackage))
        {
          yield return new PackageTreeNode(this, arPackage, File, TreeNodeDisplayReason.Real);
        }
        else if (arPackage.ContainsFileElements(File))
        {
          yield return new PackageTreeNode(this, arPackage, File, TreeNodeDisplayReason.Virtual);
        }
      }
      foreach (IPackageableElement element in Package.Elements)
      {
        // Elements not in the file are skipped; the file is not asked whether they contain file
        // elements deeper down.
        if (File.Contains(element))
        {
          yield return new PackageableElementTreeNode(this, element, File, TreeNodeDisplayReason.Real);
        }
      }
    }
    else
    {
      // A package in the file brings all its content along, so every child is listed unfiltered as
      // RealChild.
      foreach (IARPackage arPackage in Package.ArPackages)
      {
        yield return new PackageTreeNode(this, arPackage, File, TreeNodeDisplayReason.RealChild);
      }
      foreach (IPackageableElement element in Package.Elements)
      {
        yield return new PackageableElementTreeNode(this, element, File, TreeNodeDisplayReason.RealChild);
      }
    }

  }

  protected override void AddChildElement(object entity)
  {
    // Entities in any other shape than an (object, reason) tuple, or of an unknown type, are
    // ignored.
    if (entity is ValueTuple<object, TreeNodeDisplayReason> value)
    {
      switch (value.Item1)
      {
        case IARPackage arPackage:
          // New packages go before the first non-package child, which keeps packages ahead of
          // elements: with children [P, P, E] the index is 2, and with no children or only
          // packages it stays Count and the node is appended.
          int index = Children.Count;
          for (int i = 0; i < Children.Count; i++)
          {
            if (Children[i] is not PackageTreeNode)
            {
              index = i;
              break;
            }
          }
          Children.Insert(index, new PackageTreeNode(this, arPackage, File, value.Item2));
          break;
        case IPackageableElement packageableElement:
          Children.Add(new PackageableElementTreeNode(this, packageableElement, File, value.Item2));
          break;
      }
    }
  }

  public override void PreviewKeyDown(System.Windows.Input.KeyEventArgs e)
  {
    base.PreviewKeyDown(e);

    // Delete removes Real and Virtual nodes; RealChild nodes only come with their parent and
    // cannot be removed on their own.
    if (DisplayReason is TreeNodeDisplayReason.Real or TreeNodeDisplayReason.Virtual && e.Key is System.Windows.Input.Key.Delete)
    {
      RemoveFromAssignmentOnClick(this, e);
    }
  }

  public override void ModifyContextMenu(System.Windows.Controls.ItemCollection contextMenuItems)
  {
    // RealChild nodes get no entries; Virtual nodes get a remove-all-children entry in place of
    // remove-from-file.
    if (DisplayReason is TreeNodeDisplayReason.Real)
    {
      contextMenuItems.AddMenuItem(Properties.Resources.MenuItemLocate)
        .Items.AddMenuItem(Properties.Resources.MenuItemLocateInProjectManager, LocateInProjectManager);
      contextMenuItems.AddSeparator()
        .AddMenuItem(Properties.Resources.MenuItemRemoveFromFile, RemoveFromAssignmentOnClick,
          AutosarSerializerImages.Delete, Properties.Resources.Gesture_Remove);
    }
    else if (DisplayReason is TreeNodeDisplayReason.Virtual)
    {
      contextMenuItems.AddMenuItem(Properties.Resources.MenuItemLocate)
        .Items.AddMenuItem(Properties.Resources.MenuItemLocateInProjectManager, LocateInProjectManager);
      contextMenuItems.AddSeparator().AddMenuItem(Properties.Resources.MenuItemRemoveAllChildrenFromFile, RemoveFromAssignmentOnClick,
        AutosarSerializerImages.Delete, Properties.Resources.Gesture_Remove);
    }
  }

  private void LocateInProjectManager(object sender, System.Windows.RoutedEventArgs e)
  {
    ARView.Locate(Package, true);
  }

  private void RemoveFromAssignmentOnClick(object sender, System.Windows.RoutedEventArgs e)
  {
    ((ImportExportFileViewModel)ViewModel).RemoveFromAssignmentOnClick(File, Package, DisplayReason);
  }
  #endregion
}
