/*
 * Shows one splittable reference of a split carrier as a leaf row of the assignments tree. A
 * reference can point into several project files at once. A column counts as assigned when any of
 * its files is among them, and its icon gets a "splitted" overlay when the reference spans more
 * than one distinct file and the column holds one of those files. The context menu offers three
 * actions for the column's file: "split here" adds that file to the reference, "move to" moves it
 * from that file to another, and "merge here" keeps only that file. Each action calls straight
 * into the reference and raises no change notifications of its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using ElementType = torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors.ElementType;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels
{
    internal class SplittableAutosarReferenceViewModel : SplittableViewModel
    {
        private SplittableAutosarReferenceId Reference { get; set; }

        public SplittableAutosarReferenceViewModel(SplittableAutosarReferenceId reference, SplittableViewModel owner, IAssignmentsViewModel mainViewModel)
            : base(owner, mainViewModel)
        {
            Reference = reference;
        }

        /// <summary>
        /// The text is the descriptor's GUI property name, a colon, and the reference's readable
        /// split key.
        /// </summary>
        public override string DisplayName => Reference.Descriptor.GetGuiPropertyName +
                                              ": " + Reference.ReadableSplitKey();

        public override ImageSource Icon => AutosarSerializerImages.Reference.Source;

        public override string ToolTip => DisplayName;

        protected override System.Collections.Generic.IEnumerable<SplittableViewModel> GetChildren()
        {
            yield break;
        }

        protected override bool GetIsAssigned(AutosarProjectFileColumn column)
        {
            // Assigned when any file of the column appears in the reference's list of project
            // files.
            return column.AutosarProjectFiles.Any(autosarProjectFile => Reference.GetAutosarProjectFileRefs().Contains(autosarProjectFile));
        }

        protected override ImageSource GetSplitIcon(AutosarProjectFileColumn column)
        {
            var imageSource = AutosarSerializerImages.SplitOverlayBase.Source;
            // The HashSet removes duplicate entries, so a reference listing file A twice still
            // counts as being in one file.
            var assignedAutosarProjectFiles = new HashSet<IAutosarProjectFile>(Reference.GetAutosarProjectFileRefs());
            // For example, with refs {A, B} and column files {B} the overlay is added; with refs
            // {A, A} the set holds one file and the plain icon is returned.
            if (assignedAutosarProjectFiles.Count > 1 &&
                column.AutosarProjectFiles.Any(mf => assignedAutosarProjectFiles.Contains(mf))
               )
            {
                imageSource = imageSource.AddOverlay(AutosarSerializerImages.Overlay_Splitted.Source,
                                                     horizontalAlignment: HorizontalAlignment.Right);
                return imageSource;
            }

            return imageSource;
        }

        public override bool IsThis(object obj)
        {
            // Identity is left to the reference's own Equals, applied to whatever object the
            // caller passes in.
            return Reference.Equals(obj);
        }

        protected override void ModifyContextMenuInternal(ItemCollection contextMenuItems, AutosarProjectFileColumn column)
        {
            //SplitHere
            MenuItem newMenuItem = MenuHelper.AddMenuItem(contextMenuItems,
                                                          Resources.MenuItem_SplitHere, (sender, e) => SplitHere(column.AutosarProjectFile));
            // Enabled only when the reference can be split into the column's file.
            newMenuItem.IsEnabled = Reference.CanAddSplitToAutosarProjectFile(column.AutosarProjectFile);
            newMenuItem.ToolTip = Resources.ToolTip_SplitHere;
            newMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

            //MoveTo
            newMenuItem = MenuHelper.AddMenuItem(contextMenuItems,
                                                 Resources.MenuItem_MoveTo);
            newMenuItem.ToolTip = Resources.ToolTip_MoveTo;
            newMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

            //Sub-Menu "MoveTo"
            foreach (IAutosarProjectFile autosarProjectFile in Reference.OwnerSplitCarrier.GetProject()
                                                                        .GetAllAutosarProjectFiles()
                                                                        .Where(mf => Reference.CanMoveToAutosarProjectFile(column.AutosarProjectFile, mf))
                                                                        .OrderBy(mf => mf.GetShortDisplayNameSortKey()))
            {
                // Candidate targets come from the project of the reference's owning split carrier,
                // are filtered by whether a move from the column's file is allowed, and are sorted
                // by the short display name sort key.
                MenuItem menuItem = MenuHelper.AddMenuItem(newMenuItem.Items,
                                                           autosarProjectFile.GetShortDisplayName().EscapeForWpfLabel(),
                                                           (sender, e) => MoveTo(column.AutosarProjectFile, autosarProjectFile),
                                                           autosarProjectFile.ActualWpfImage);
                menuItem.ToolTip = autosarProjectFile.Uri.Value;
            }

            // With no allowed targets, the "move to" item is disabled.
            newMenuItem.IsEnabled = newMenuItem.Items.Count > 0;

            //MergeHere
            newMenuItem = MenuHelper.AddMenuItem(contextMenuItems,
                                                 Resources.MenuItem_MergeHere, (sender, e) => MergeHere(column.AutosarProjectFile));
            // Enabled only when the reference can be reduced to the column's file alone.
            newMenuItem.IsEnabled = Reference.CanMoveToThisAutosarProjectFileOnly(column.AutosarProjectFile);
            newMenuItem.ToolTip = Resources.ToolTip_MergeHere;
            newMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        }

        private void SplitHere(IAutosarProjectFile autosarProjectFile)
        {
            // Unlike the actions in SplitViewModel, these three do not call SuspendUpdate or
            // PropagatePropertyChangedFromTopDown.
            Reference.AddSplitToAutosarProjectFile(autosarProjectFile);
        }

        private void MoveTo(IAutosarProjectFile source, IAutosarProjectFile target)
        {
            Reference.MoveToAutosarProjectFile(source, target);
        }

        private void MergeHere(IAutosarProjectFile autosarProjectFile)
        {
            Reference.MoveToThisAutosarProjectFileOnly(autosarProjectFile);
        }

        public override void Dispose()
        {
            // The reference is cleared before the base class disposes any loaded children.
            Reference = null;
            base.Dispose();
        }
    }
}
