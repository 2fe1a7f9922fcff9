/*
 * Shows a single split as a leaf row of the assignments tree. Each project-file column asks the
 * node whether the split's project file is among that column's files, and for an icon; the icon is
 * always the plain split overlay. The context menu offers "move here", which keeps the split in
 * the column's file only, plus a "move to" submenu of the other project files it may go to. Both
 * actions change the split while the main view model's updates are suspended. They then raise
 * change notifications from the tree root downward, because moving a split can change the cells of
 * every row.
 */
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

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels
{
    internal class SplitViewModel : SplittableViewModel
    {
        private ISplit Split { get; set; }

        public SplitViewModel(ISplit split, SplittableViewModel owner, IAssignmentsViewModel mainViewModel)
            : base(owner, mainViewModel)
        {
            Split = split;
        }

        /// <summary>
        /// A blank readable split key falls back to the element type in parentheses, for example
        /// "(ElementType)".
        /// </summary>
        public override string DisplayName => string.IsNullOrWhiteSpace(Split.ReadableSplitKey.Value)
                                                ? "(" + Split.ElementType + ")"
                                                : Split.ReadableSplitKey.Value;

        public override ImageSource Icon => Split.ActualWpfImage.Source;

        public override string ToolTip => DisplayName + " (" + Split.ElementType + ")";

        protected override System.Collections.Generic.IEnumerable<SplittableViewModel> GetChildren()
        {
            // A split is a leaf, so the node never has children.
            yield break;
        }

        protected override bool GetIsAssigned(AutosarProjectFileColumn column)
        {
            // A split lives in one project file; the cell counts as assigned when that file is any
            // of the column's files.
            return column.AutosarProjectFiles.Any(autosarProjectFile => Split.GetAutosarProjectFile() == autosarProjectFile);
        }

        protected override ImageSource GetSplitIcon(AutosarProjectFileColumn column)
        {
            // Unlike reference nodes, splits never get the "splitted" overlay.
            return AutosarSerializerImages.SplitOverlayBase.Source;
        }

        public override bool IsThis(object obj)
        {
            // Compares by reference with the wrapped split object.
            return obj == Split;
        }

        protected override void ModifyContextMenuInternal(ItemCollection contextMenuItems, AutosarProjectFileColumn column)
        {
            //MergeHere
            MenuItem newMenuItem = MenuHelper.AddMenuItem(contextMenuItems,
                                                          Resources.MenuItem_MoveHere, (sender, e) => MergeHere(column.AutosarProjectFile));
            // The item stays visible when disabled, and ShowOnDisabled keeps its tooltip shown in
            // that state.
            newMenuItem.IsEnabled = Split.CanMoveToThisAutosarProjectFileOnly(column.AutosarProjectFile);
            newMenuItem.ToolTip = Resources.ToolTip_MergeHere;
            newMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

            //MoveTo
            newMenuItem = MenuHelper.AddMenuItem(contextMenuItems,
                                                 Resources.MenuItem_MoveTo);
            newMenuItem.ToolTip = Resources.ToolTip_MoveTo;
            newMenuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);

            //Sub-Menu "MoveTo"
            foreach (IAutosarProjectFile autosarProjectFile in Split.GetProject()
                                                                    .GetAllAutosarProjectFiles()
                                                                    .Where(mf => Split.CanMoveToAutosarProjectFile(column.AutosarProjectFile, mf))
                                                                    .OrderBy(mf => mf.GetShortDisplayNameSortKey()))
            {
                // The submenu lists every project file of the split's project that the split may
                // move to from the column's file, sorted by the short display name sort key; each
                // entry's tooltip is the file's URI.
                MenuItem menuItem = MenuHelper.AddMenuItem(newMenuItem.Items,
                                                           autosarProjectFile.GetShortDisplayName().EscapeForWpfLabel(),
                                                           (sender, e) => MoveTo(column.AutosarProjectFile, autosarProjectFile),
                                                           autosarProjectFile.ActualWpfImage);
                menuItem.ToolTip = autosarProjectFile.Uri.Value;
            }

            // The parent "move to" item is disabled when no target qualified.
            newMenuItem.IsEnabled = newMenuItem.Items.Count > 0;
        }

        private void MoveTo(IAutosarProjectFile source, IAutosarProjectFile target)
        {
            // Updates are suspended while the split changes and the top-down refresh runs, and
            // they resume when the using block ends.
            using (MainViewModel.SuspendUpdate())
            {
                Split.MoveToAutosarProjectFile(source, target);
                PropagatePropertyChangedFromTopDown();
            }
        }

        private void MergeHere(IAutosarProjectFile autosarProjectFile)
        {
            using (MainViewModel.SuspendUpdate())
            {
                Split.MoveToThisAutosarProjectFileOnly(autosarProjectFile);
                PropagatePropertyChangedFromTopDown();
            }
        }

        public override void Dispose()
        {
            // Dropping the split reference comes before the base Dispose, which disposes children
            // and clears Owner and MainViewModel.
            Split = null;
            base.Dispose();
        }
    }
}
