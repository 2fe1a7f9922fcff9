/*
 * Tree-node view model for one split carrier in the project-file assignments dialog. Per column it
 * shows the carrier's name, icon and tooltip, reports whether it is assigned, and builds a split
 * icon from stacked overlays. Its children are the carrier's splittables, followed by one node per
 * splittable reference of its reference descriptors. Context-menu actions for main, active, split
 * here, move to and merge here change the carrier and then push a top-down property refresh inside
 * the main view model's SuspendUpdate scope. Descriptor wrappers are subscribed in the constructor
 * and unsubscribed and disposed in Dispose, so reference changes refresh the subtree while the
 * node lives.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels;

internal class SplitCarrierViewModel : SplittableViewModel
{
    /// <summary>
    /// The carrier this node represents; it is set once in the constructor and nulled in Dispose,
    /// so no member may be used after disposal.
    /// </summary>
    private ISplitCarrier SplitCarrier { get; set; }

    /// <summary>
    /// Wrappers built once from the carrier's reference descriptors; the same array feeds
    /// GetChildReferences and the event unsubscription in Dispose.
    /// </summary>
    private ARSplittableDescriptorWrapper[] ReferenceDescriptors { get; set; }

    public SplitCarrierViewModel(ISplitCarrier splitCarrier, SplittableViewModel owner, IAssignmentsViewModel mainViewModel) : base(owner, mainViewModel)
    {
        SplitCarrier = splitCarrier;
        // ToArray materialises the wrappers, so the instances subscribed here are the ones later
        // unsubscribed and disposed; a deferred Select would create new wrappers on every
        // enumeration.
        ReferenceDescriptors = splitCarrier.GetSplittableReferenceDescriptors().Select(d => new ARSplittableDescriptorWrapper(d)).ToArray();
        foreach (ARSplittableDescriptorWrapper target in ReferenceDescriptors)
        {
            target.SplittableAutosarReferencesChanged += SplittableAutosarReferencesChanged;
        }
    }

    private void SplittableAutosarReferencesChanged(object sender, EventArgs e)
    {
        // The refresh runs inside the SuspendUpdate scope, and the using block ends that scope
        // even if propagation throws.
        using (MainViewModel.SuspendUpdate())
        {
            PropagatePropertyChangedFromTopDown();
        }
    }

    public override string DisplayName
    {
        get
        {
            // An empty or whitespace key falls back to the element type in parentheses, for
            // example "(T)" for type T.
            if (string.IsNullOrWhiteSpace(SplitCarrier.ReadableSplitKey.Value))
            {
                return $"({((IBaseElement)SplitCarrier).ElementType})";
            }
            return SplitCarrier.ReadableSplitKey.Value;
        }
    }

    public override ImageSource Icon => ((IContainsIcons)SplitCarrier).ActualWpfImage.Source;

    /// <summary>
    /// With no key the type appears twice, for example "(T) (T)".
    /// </summary>
    public override string ToolTip => $"{DisplayName} ({((IBaseElement)SplitCarrier).ElementType})";

    /// <summary>
    /// Splittable nodes come first and reference nodes last; HasSplittableReferenceViewModels and
    /// ReloadSplittableReferenceViewModels rely on that order.
    /// </summary>
    protected override IEnumerable<SplittableViewModel> GetChildren()
    {
        foreach (ISplittable splittable in SplitCarrier.GetSplittables())
        {
            yield return Create(splittable, this, MainViewModel);
        }
        foreach (SplittableAutosarReferenceViewModel childReference in GetChildReferences())
        {
            yield return childReference;
        }
    }

    /// <summary>
    /// Lazily yields one new node per reference state of each descriptor, in descriptor order, so
    /// every enumeration creates fresh view model instances.
    /// </summary>
    private IEnumerable<SplittableAutosarReferenceViewModel> GetChildReferences()
    {
        ARSplittableDescriptorWrapper[] referenceDescriptors = ReferenceDescriptors;
        foreach (ARSplittableDescriptorWrapper descriptor in referenceDescriptors)
        {
            foreach (SplittableObjectReferenceState item in descriptor.Descriptor.SplittableAutosarReferences)
            {
                yield return new SplittableAutosarReferenceViewModel(new SplittableAutosarReferenceId(descriptor.Descriptor, item), this, MainViewModel);
            }
        }
    }

    protected override bool GetIsAssigned(AutosarProjectFileColumn column)
    {
        // True when the carrier belongs to any file of the column; a column with no files gives
        // false.
        return column.AutosarProjectFiles.Any((IAutosarProjectFile autosarProjectFile) => SplitCarrier.BelongsToAutosarProjectFile(autosarProjectFile));
    }

    protected override ImageSource GetSplitIcon(AutosarProjectFileColumn column)
    {
        // Overlays stack on the base image: splitted at top right, main at right centre, active at
        // bottom right.
        ImageSource imageSource = AutosarSerializerImages.SplitOverlayBase.Source;
        ISet<IAutosarProjectFile> assignedAutosarProjectFiles = new HashSet<IAutosarProjectFile>(SplitCarrier.GetAutosarProjectFileRefs());
        // The splitted overlay needs more than one distinct referenced file (the HashSet drops
        // duplicates) and at least one of them in this column; refs {A, B} with column {B}
        // qualifies, refs {A, A} counts as 1 and does not; the main overlay is checked only inside
        // this branch.
        if (assignedAutosarProjectFiles.Count > 1 && column.AutosarProjectFiles.Any((IAutosarProjectFile mf) => assignedAutosarProjectFiles.Contains(mf)))
        {
            imageSource = ImageSourceExtension.AddOverlay(imageSource, AutosarSerializerImages.Overlay_Splitted.Source, HorizontalAlignment.Right, VerticalAlignment.Top);
            IAutosarProjectFile mainAutosarProjectFile = SplitCarrier.MainSplitCarrierRef.Value;
            if (mainAutosarProjectFile != null && column.AutosarProjectFiles.Any((IAutosarProjectFile mf) => mf == mainAutosarProjectFile))
            {
                imageSource = ImageSourceExtension.AddOverlay(imageSource, AutosarSerializerImages.Overlay_MainSplitCarrier.Source, HorizontalAlignment.Right, VerticalAlignment.Center);
            }
        }
        // The active overlay is checked independently of the split count, so a carrier in a single
        // file can still show it.
        IAutosarProjectFile activeAutosarProjectFile = SplitCarrier.ActiveSplitCarrierRef.Value;
        if (activeAutosarProjectFile != null && column.AutosarProjectFiles.Any((IAutosarProjectFile mf) => mf == activeAutosarProjectFile))
        {
            imageSource = ImageSourceExtension.AddOverlay(imageSource, AutosarSerializerImages.Overlay_ActiveSplitCarrier.Source, HorizontalAlignment.Right, VerticalAlignment.Bottom);
        }
        return imageSource;
    }

    public override bool IsThis(object obj)
    {
        return obj == SplitCarrier;
    }

    protected override void ModifyContextMenuInternal(ItemCollection contextMenuItems, AutosarProjectFileColumn column)
    {
        MenuItem menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItem_MainSplitCarrier, delegate
        {
            ToggleMainSplitCarrier(column.AutosarProjectFile);
        });
        // The main entry is disabled once this column's file is main, because
        // ToggleMainSplitCarrier never clears it; main moves only by picking another file.
        bool flag = SplitCarrier.MainSplitCarrierRef.Value == column.AutosarProjectFile;
        menuItem.Icon = new MenuItemCheckBox(flag);
        menuItem.IsEnabled = !flag;
        menuItem.ToolTip = Properties.Resources.ToolTip_MainSplitCarrier;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItem_ActiveSplitCarrier, delegate
        {
            ToggleActiveSplitCarrier(column.AutosarProjectFile);
        });
        // The active entry stays enabled while checked, since choosing it again clears the active
        // file.
        bool isChecked = SplitCarrier.ActiveSplitCarrierRef.Value == column.AutosarProjectFile;
        menuItem.Icon = new MenuItemCheckBox(isChecked);
        menuItem.ToolTip = Properties.Resources.ToolTip_ActiveSplitCarrier;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        MenuHelper.AddSeparator(contextMenuItems);
        menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItem_SplitHere, delegate
        {
            SplitHere(column.AutosarProjectFile);
        });
        menuItem.IsEnabled = SplitCarrier.CanAddSplitToAutosarProjectFile(column.AutosarProjectFile);
        menuItem.ToolTip = Properties.Resources.ToolTip_SplitHere;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItem_MoveTo);
        menuItem.ToolTip = Properties.Resources.ToolTip_MoveTo;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
        // The submenu lists each project file the carrier can move to from this column's file,
        // ordered by short display name sort key.
        foreach (IAutosarProjectFile autosarProjectFile in from mf in ((IBaseElement)SplitCarrier).GetProject().GetAllAutosarProjectFiles()
                                                           where SplitCarrier.CanMoveToAutosarProjectFile(column.AutosarProjectFile, mf)
                                                           orderby mf.GetShortDisplayNameSortKey()
                                                           select mf)
        {
            // Each item's delegate captures its own target file through this local.
            IAutosarProjectFile source = autosarProjectFile;
            menuItem.Items.AddMenuItem(source.GetShortDisplayName().EscapeForWpfLabel(), delegate
            {
                MoveTo(column.AutosarProjectFile, source);
            }, source.ActualWpfImage).ToolTip = source.Uri.Value;
        }
        // The submenu is disabled when no target file qualified.
        menuItem.IsEnabled = ((CollectionView)menuItem.Items).Count > 0;
        menuItem = contextMenuItems.AddMenuItem(Properties.Resources.MenuItem_MergeHere, delegate
        {
            MergeHere(column.AutosarProjectFile);
        });
        menuItem.IsEnabled = SplitCarrier.CanMoveToThisAutosarProjectFileOnly(column.AutosarProjectFile);
        menuItem.ToolTip = Properties.Resources.ToolTip_MergeHere;
        menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
    }

    private void ToggleActiveSplitCarrier(IAutosarProjectFile autosarProjectFile)
    {
        // Choosing the current active file clears it; any other file is first given a split if the
        // carrier is not yet in it, then becomes active.
        if (SplitCarrier.ActiveSplitCarrierRef.Value == autosarProjectFile)
        {
            SplitCarrier.ActiveSplitCarrierRef.Clear();
        }
        else
        {
            if (!SplitCarrier.BelongsToAutosarProjectFile(autosarProjectFile))
            {
                SplitHere(autosarProjectFile);
            }
            SplitCarrier.ActiveSplitCarrierRef.Set(autosarProjectFile);
        }
        // Only the base refresh runs here, without rebuilding reference nodes; a needed SplitHere
        // has already propagated its own refresh.
        FlagPropertiesChanged();
    }

    private void ToggleMainSplitCarrier(IAutosarProjectFile autosarProjectFile)
    {
        if (SplitCarrier.MainSplitCarrierRef.Value != autosarProjectFile)
        {
            if (!SplitCarrier.BelongsToAutosarProjectFile(autosarProjectFile))
            {
                SplitHere(autosarProjectFile);
            }
            SplitCarrier.MainSplitCarrierRef.Set(autosarProjectFile);
        }
        FlagPropertiesChanged();
    }

    /// <summary>
    /// SplitHere, MoveTo and MergeHere share one pattern: change the carrier, then propagate
    /// top-down within one suspended update.
    /// </summary>
    private void SplitHere(IAutosarProjectFile autosarProjectFile)
    {
        using (MainViewModel.SuspendUpdate())
        {
            SplitCarrier.AddSplitToAutosarProjectFile(autosarProjectFile);
            PropagatePropertyChangedFromTopDown();
        }
    }

    private void MoveTo(IAutosarProjectFile source, IAutosarProjectFile target)
    {
        using (MainViewModel.SuspendUpdate())
        {
            SplitCarrier.MoveToAutosarProjectFile(source, target);
            PropagatePropertyChangedFromTopDown();
        }
    }

    private void MergeHere(IAutosarProjectFile autosarProjectFile)
    {
        using (MainViewModel.SuspendUpdate())
        {
            SplitCarrier.MoveToThisAutosarProjectFileOnly(autosarProjectFile);
            PropagatePropertyChangedFromTopDown();
        }
    }

    /// <summary>
    /// A full refresh first rebuilds the reference child nodes and then runs the base refresh;
    /// FlagPropertiesChanged is the variant without the rebuild.
    /// </summary>
    protected override void AllPropertiesChanged()
    {
        ReloadSplittableReferenceViewModels();
        base.AllPropertiesChanged();
    }

    protected void FlagPropertiesChanged()
    {
        base.AllPropertiesChanged();
    }

    private void ReloadSplittableReferenceViewModels()
    {
        // Nothing to rebuild when the children were never loaded, or hold no reference nodes and
        // there are none to add.
        if (!IsLoaded || (!HasSplittableReferenceViewModels() && !GetChildReferences().Any()))
        {
            return;
        }
        // The selection is remembered by position only when the selected node is a direct child;
        // with the selection at index 3, a rebuilt list of 4 selects Children[3], while a list of
        // 3 leaves the selection unrestored.
        int index = -1;
        if (MainViewModel.SelectedSplittable?.Owner == this)
        {
            index = Children.IndexOf(MainViewModel.SelectedSplittable);
        }
        // The snapshot lets nodes be removed without modifying Children during its own
        // enumeration; removed nodes are disposed, and new ones are appended at the end so
        // splittables stay first.
        SplittableAutosarReferenceViewModel[] array = Children.OfType<SplittableAutosarReferenceViewModel>().ToArray();
        foreach (SplittableAutosarReferenceViewModel child in array)
        {
            Children.Remove(child);
            child.Dispose();
        }
        foreach (SplittableAutosarReferenceViewModel childReference in GetChildReferences())
        {
            Children.Add(childReference);
        }
        if (index != -1 && Children.Count > index)
        {
            MainViewModel.SelectedSplittable = Children[index];
        }
    }

    private bool HasSplittableReferenceViewModels()
    {
        // Only the last child is checked, relying on reference nodes always being appended after
        // the splittable nodes.
        return IsLoaded && Children.Count > 0 && Children[Children.Count - 1] is SplittableAutosarReferenceViewModel;
    }

    public override void Dispose()
    {
        // Handlers are removed before the wrappers are disposed, then the fields are nulled and
        // the base is disposed last.
        ARSplittableDescriptorWrapper[] referenceDescriptors = ReferenceDescriptors;
        foreach (ARSplittableDescriptorWrapper arSplittableDescriptorWrapper in referenceDescriptors)
        {
            arSplittableDescriptorWrapper.SplittableAutosarReferencesChanged -= SplittableAutosarReferencesChanged;
            arSplittableDescriptorWrapper.Dispose();
        }
        ReferenceDescriptors = null;
        SplitCarrier = null;
        base.Dispose();
    }
}
