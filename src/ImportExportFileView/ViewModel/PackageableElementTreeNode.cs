/*
 * Shows a single packageable element as a leaf node in the same file-content tree, with its own
 * display reason that controls the actions on offer. A Real element is assigned to the file
 * directly and can be removed from it by menu or by the Delete key. A RealChild element comes only
 * with an enclosing package and offers only locate. Tag and Id mix in the display reason so that
 * the node's identity depends on it.
 */
using System;
using static torneTec.SystemDesk.Components.ARViewComponentAccess;
using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using Properties = torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;

internal sealed class PackageableElementTreeNode : ReferrableTreeNode<IPackageableElement>
{
  #region Constructors

  public PackageableElementTreeNode(TreeNode parentTreeNode, IPackageableElement packageableElement, IImportExportFile file, TreeNodeDisplayReason displayReason)
    : base(parentTreeNode, packageableElement)
  {
    // PackageableElement keeps the entity with its concrete type for the locate and remove
    // actions.
    PackageableElement = packageableElement;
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
  /// Gets the <see cref="IPackageableElement"/>
  /// </summary>
  internal IPackageableElement PackageableElement { get; private set; }

  #endregion

  #region TreeNode

  protected override void Dispose(bool disposing)
  {
    File = null;
    // Cleared before base disposal so the disposed node holds no reference to the element or the
    // file.
    PackageableElement = null;

    base.Dispose(disposing);
  }

  public override object Tag
  {
    // The tag has the same (entity, reason) shape that PackageTreeNode.AddChildElement matches.
    get => (base.Tag, DisplayReason);
  }

  public override Guid Id
  {
    // Xor with the reason's Guid makes the Id depend on the display reason.
    get => base.Id.Xor(TreeNodeDisplayReasonGuid.Get(DisplayReason));
  }

  public override string DisplayName
  {
    // Type info is appended as "Name (ElementType)" only when not editing and when ShowTypeInfo is
    // on.
    get => IsEditing || ArViewModel.ShowTypeInfo is false ? base.DisplayName : base.DisplayName + " (" + Entity.ElementType + ")";
    set => base.DisplayName = value;
  }

  public override void ModifyContextMenu(System.Windows.Controls.ItemCollection contextMenuItems)
  {
    // Locate is offered for every display reason, while removal is added only for Real elements.
    contextMenuItems.AddMenuItem(Properties.Resources.MenuItemLocate)
                    .Items.AddMenuItem(Properties.Resources.MenuItemLocateInProjectManager, LocateInProjectManager);
    if (DisplayReason is TreeNodeDisplayReason.Real)
    {
      contextMenuItems.AddSeparator()
                      .AddMenuItem(Properties.Resources.MenuItemRemoveFromFile, RemoveFromAssignmentOnClick,
                                   AutosarSerializerImages.Delete, Properties.Resources.Gesture_Remove);
    }
  }

  private void LocateInProjectManager(object sender, System.Windows.RoutedEventArgs e)
  {
    ARView.Locate(PackageableElement, true);
  }

  private void RemoveFromAssignmentOnClick(object sender, System.Windows.RoutedEventArgs e)
  {
    ((ImportExportFileViewModel)ViewModel).RemoveFromAssignmentOnClick(File, PackageableElement);
  }

  public override void PreviewKeyDown(System.Windows.Input.KeyEventArgs e)
  {
    base.PreviewKeyDown(e);

    // A RealChild element belongs to the file only through its package, so Delete does nothing for
    // it.
    if (DisplayReason is TreeNodeDisplayReason.Real && e.Key is System.Windows.Input.Key.Delete)
    {
      RemoveFromAssignmentOnClick(this, e);
    }
  }
  #endregion
}
