/*
 * Tree row for one splittable reference as placed in a given project file. Split, move,
 * merge-here, locate and assignment actions go to the reference, with this row's file as the
 * source or target, or to the owning FileViewModel. The icon gains a split overlay when the
 * reference is listed in more than one file. On RefreshData the reference is rebuilt from the
 * newest cached state before change notifications are raised. That state comes from the parent
 * SplitCarrierTreeNode's dictionary, or else from the descriptor's reference list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using static torneTec.SystemDesk.Components.ARViewComponentAccess;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel;

internal class SplittableAutosarReferenceTreeNode : TreeNode, ISplitToTreeNode, IUseViewModelContextMenu, IMoveToTreeNode, IMergeHereTreeNode,
    ILocateInOtherAutosarProjectFile, ILocateInProjectManager, IManageAssignments
{
    public SplittableAutosarReferenceTreeNode(ITreeNode owner, SplittableAutosarReferenceId reference, IAutosarProjectFile autosarProjectFile) : base(owner)
    {
        Reference = reference;
        AutosarProjectFile = autosarProjectFile;
    }

    ElementCheckResult ISplitToTreeNode.CanSplitToAutosarProjectFile(IAutosarProjectFile target)
    {
        // Dispose nulls Reference, so every action first returns a neutral result (Empty, an empty
        // sequence, null or nothing) once the row is disposed.
        if (IsDisposed) return ElementCheckResult.Empty;
        return Reference.CanAddSplitToAutosarProjectFile(target);
    }

    void ISplitToTreeNode.SplitToAutosarProjectFile(IAutosarProjectFile target)
    {
        if (IsDisposed) return;
        Reference.AddSplitToAutosarProjectFile(target);
    }

    ILocateableInAutosarProjectFile ISplitToTreeNode.GetLocateable()
    {
        if (IsDisposed) return null;
        return new LocateableReferenceInAutosarProjectFile((FileViewModel)ViewModel, Reference);
    }

    ElementCheckResult IMoveToTreeNode.CanMoveToAutosarProjectFile(IAutosarProjectFile target)
    {
        if (IsDisposed) return ElementCheckResult.Empty;
        return Reference.CanMoveToAutosarProjectFile(AutosarProjectFile, target);
    }

    void IMoveToTreeNode.MoveToAutosarProjectFile(IAutosarProjectFile target)
    {
        if (IsDisposed) return;
        Reference.MoveToAutosarProjectFile(AutosarProjectFile, target);
    }

    ILocateableInAutosarProjectFile IMoveToTreeNode.GetLocateable()
    {
        if (IsDisposed) return null;
        return new LocateableReferenceInAutosarProjectFile((FileViewModel)ViewModel, Reference);
    }

    ElementCheckResult IMergeHereTreeNode.CanMergeHere()
    {
        if (IsDisposed) return ElementCheckResult.Empty;
        // Merge here means moving the reference so that this row's file is the only one holding
        // it.
        return Reference.CanMoveToThisAutosarProjectFileOnly(AutosarProjectFile);
    }

    void IMergeHereTreeNode.MergeHere()
    {
        if (IsDisposed) return;
        Reference.MoveToThisAutosarProjectFileOnly(AutosarProjectFile);
    }

    IEnumerable<IAutosarProjectFile> ILocateInOtherAutosarProjectFile.GetOtherAutosarProjectFiles()
    {
        if (IsDisposed) return Enumerable.Empty<IAutosarProjectFile>();
        // This row's own file is dropped, so only the other locations are offered for navigation.
        return Reference.GetAutosarProjectFileRefs().Where(mf => mf != AutosarProjectFile);
    }

    void ILocateInOtherAutosarProjectFile.LocateInOtherAutosarProjectFile(
        IAutosarProjectFile autosarProjectFile)
    {
        if (IsDisposed) return;
        ((FileViewModel)ViewModel).LocateAndSelectElementInAutosarProjectFile(Reference, autosarProjectFile);
    }

    void ILocateInProjectManager.LocateInProjectManager()
    {
        if (IsDisposed) return;
        // The project manager is pointed at the carrier that owns the reference, not at the
        // reference itself.
        ARView.Locate(Reference.OwnerSplitCarrier, false);
    }

    void IManageAssignments.ManageAssignments()
    {
        if (IsDisposed) return;
        ((FileViewModel)ViewModel).ManageAutosarProjectFileAssignments(Reference, AutosarProjectFile);
    }

    private SplittableAutosarReferenceId Reference { get; set; }
    private IAutosarProjectFile AutosarProjectFile { get; set; }

    public override Guid Id => Reference.OrId;

    public override object Tag => Reference;

    public override ImageSource ImageSource => AutosarSerializerImages.Reference.Source;

    public override bool IsAdditionalIconShown => true;

    public override ImageSource AdditionalImageSource
    {
        get
        {
            ImageSource imgSource = AutosarSerializerImages.SplitOverlayBase.Source;
            // Skip(1).Any() is true only when at least two files are listed, and it stops after
            // the second one. For example, files {A, B} add the overlay while {A} keeps the plain
            // base icon.
            if (Reference.GetAutosarProjectFileRefs().Skip(1).Any())
            {
                imgSource = imgSource.AddOverlay(AutosarSerializerImages.Overlay_Splitted.Source, HorizontalAlignment.Right, VerticalAlignment.Top);
            }
            return imgSource;
        }
    }

    public override string IconToolTip => DisplayName;

    public override string AdditionalIconToolTip => DisplayName;

    public sealed override string DisplayName
    {
        // Example: property name "Port" and readable key "X" give "Port: X". The empty setter
        // ignores assignments, so the label always follows the reference.
        get => Reference.Descriptor.GetGuiPropertyName + ": " + Reference.ReadableSplitKey();
        set { }
    }

    public override void ExecuteDefault()
    {
        ((FileViewModel)ViewModel).ManageAutosarProjectFileAssignments(Reference, AutosarProjectFile);
    }
    
    public override void RefreshData()
    {
        // The state is rebuilt before base.RefreshData and the notifications, so bindings read the
        // updated Reference.
        RefreshReferenceState();
        base.RefreshData();
        OnPropertyChanged(nameof(DisplayName));
        OnPropertyChanged(nameof(IconToolTip));
        OnPropertyChanged(nameof(AdditionalIconToolTip));
        OnPropertyChanged(nameof(AdditionalImageSource));
    }

    /// <summary>
    /// Updates the displayed reference with the latest cached reference state.
    /// </summary>
    private void RefreshReferenceState()
    {
        SplittableObjectReferenceState refState = default;
        // The cast and null-conditional chain yield null when Owner or its dictionary is missing.
        // GetValueOrDefault turns that null into false, so the descriptor-wide lookup is tried
        // next.
        bool referenceStateFound = false;

        // First check the state dictionary of the owning SplitCarrierTreeNode
        if ((((SplitCarrierTreeNode)Owner)?.RefStateDictionary?.TryGetValue(Reference.OrId, out refState))
            .GetValueOrDefault())
        {
            referenceStateFound = true;
        }
        // If unsuccessful check the global dictionary
        else if (Reference.Descriptor.SplittableAutosarReferences.Any(r => r.OrId == Reference.OrId))
        {
            referenceStateFound = true;
            // If several entries share the OrId, the first one wins; Any and First each scan the
            // list.
            refState = Reference.Descriptor.SplittableAutosarReferences.First(r => r.OrId == Reference.OrId);
        }

        if (referenceStateFound)
        {
            // A new id is built from the descriptor and the found state. When neither lookup
            // succeeds, the existing Reference is kept unchanged.
            Reference = new SplittableAutosarReferenceId(Reference.Descriptor, refState);
        }
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing)
        {
            // Clearing these makes the IsDisposed guards above necessary, since any later
            // interface call would otherwise dereference null.
            Reference = null;
            AutosarProjectFile = null;
        }
    }
}
