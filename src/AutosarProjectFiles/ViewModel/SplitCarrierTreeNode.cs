/*
 * Shows one split carrier as it appears inside one AUTOSAR project file, as a tree node whose
 * children are the carrier's splittables and splittable references assigned to that file. The
 * flag, merge, move, split, locate and assignment abilities forward to the carrier and return an
 * empty result or do nothing once the node is disposed. ConnectEvents subscribes to the carrier's
 * active, main and unique-assignment references, its readable split key and each wrapped reference
 * descriptor. The handlers raise change notifications for the icon and text, or rebuild the
 * children. RefreshData keeps a lookup of reference states by id only while the base refresh runs,
 * then drops it.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate;
using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
    internal class SplitCarrierTreeNode : BaseElementTreeNode,
        IFlagsTreeNode,
        IUseViewModelContextMenu,
        IMergeHereTreeNode,
        IMoveToTreeNode,
        ISplitToTreeNode,
        ILocateInOtherAutosarProjectFile,
        ILocateInProjectManager,
        IManageAssignments,
        ISplitCarrierOwnerTreeNode
    {
        /// <summary>
        /// True when the carrier's active reference points at this node's file. Setting false
        /// clears the reference whichever file it currently points to, so unchecking one node
        /// leaves the carrier with no active file at all.
        /// </summary>
        bool IFlagsTreeNode.IsActiveSplitCarrier
        {
            get
            {
                if (IsDisposed)
                {
                    return false;
                }

                return SplitCarrier.ActiveSplitCarrierRef.Value == AutosarProjectFile;
            }
            set
            {
                if (IsDisposed)
                {
                    return;
                }

                if (value)
                {
                    SplitCarrier.ActiveSplitCarrierRef.Set(AutosarProjectFile);
                }
                else
                {
                    SplitCarrier.ActiveSplitCarrierRef.Clear();
                }
            }
        }

        /// <summary>
        /// Only setting true has an effect, which moves the main reference to this file; setting
        /// false is ignored, so the main carrier can be moved here but never unset from this node.
        /// </summary>
        bool IFlagsTreeNode.IsMainSplitCarrier
        {
            get
            {
                if (IsDisposed)
                {
                    return false;
                }

                return SplitCarrier.MainSplitCarrierRef.Value == AutosarProjectFile;
            }
            set
            {
                if (IsDisposed)
                {
                    return;
                }

                if (value)
                {
                    SplitCarrier.MainSplitCarrierRef.Set(AutosarProjectFile);
                }
            }
        }

        /// <summary>
        /// Yields the file that is currently active only when one is set and it is not this node's
        /// file; otherwise null.
        /// </summary>
        IAutosarProjectFile IFlagsTreeNode.DifferentActiveSplitCarrier
        {
            get
            {
                if (IsDisposed)
                {
                    return null;
                }

                IAutosarProjectFile currentSplitCarrier = SplitCarrier.ActiveSplitCarrierRef.Value;

                if (currentSplitCarrier != null && currentSplitCarrier != AutosarProjectFile)
                {
                    return currentSplitCarrier;
                }

                return null;
            }
        }

        /// <summary>
        /// Has no separate null check: a main reference that is null is returned as null through
        /// the same inequality test, so the result matches the active variant.
        /// </summary>
        IAutosarProjectFile IFlagsTreeNode.DifferentMainSplitCarrier
        {
            get
            {
                if (IsDisposed)
                {
                    return null;
                }

                IAutosarProjectFile currentSplitCarrier = SplitCarrier.MainSplitCarrierRef.Value;

                if (currentSplitCarrier != AutosarProjectFile)
                {
                    return currentSplitCarrier;
                }

                return null;
            }
        }

        /// <summary>
        /// Asks the carrier whether all its parts can be gathered into this node's file alone.
        /// </summary>
        ElementCheckResult IMergeHereTreeNode.CanMergeHere()
        {
            if (IsDisposed)
            {
                return ElementCheckResult.Empty;
            }

            return ((ISplittable)SplitCarrier).CanMoveToThisAutosarProjectFileOnly(AutosarProjectFile);
        }

        void IMergeHereTreeNode.MergeHere()
        {
            if (IsDisposed)
            {
                return;
            }

            ((ISplittable)SplitCarrier).MoveToThisAutosarProjectFileOnly(AutosarProjectFile);
        }

        /// <summary>
        /// Checks moving this carrier's part from this node's file to target; the source file is
        /// always the node's own file.
        /// </summary>
        ElementCheckResult IMoveToTreeNode.CanMoveToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (IsDisposed)
            {
                return ElementCheckResult.Empty;
            }

            return ((ISplittable)SplitCarrier).CanMoveToAutosarProjectFile(AutosarProjectFile, target);
        }

        void IMoveToTreeNode.MoveToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (IsDisposed)
            {
                return;
            }

            ((ISplittable)SplitCarrier).MoveToAutosarProjectFile(AutosarProjectFile, target);
        }

        /// <summary>
        /// ViewModel is cast to FileViewModel here and in the other locate and assignment members,
        /// so this node must sit under a file view model.
        /// </summary>
        ILocateableInAutosarProjectFile IMoveToTreeNode.GetLocateable()
        {
            if (IsDisposed)
            {
                return null;
            }

            return new LocateableSplittableInAutosarProjectFile((FileViewModel)ViewModel, SplitCarrier);
        }

        /// <summary>
        /// Splitting adds a further file assignment rather than moving one, so unlike moving no
        /// source file is passed.
        /// </summary>
        ElementCheckResult ISplitToTreeNode.CanSplitToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (IsDisposed)
            {
                return ElementCheckResult.Empty;
            }

            return SplitCarrier.CanAddSplitToAutosarProjectFile(target);
        }

        void ISplitToTreeNode.SplitToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (IsDisposed)
            {
                return;
            }

            SplitCarrier.AddSplitToAutosarProjectFile(target);
        }

        ILocateableInAutosarProjectFile ISplitToTreeNode.GetLocateable()
        {
            if (IsDisposed)
            {
                return null;
            }

            return new LocateableSplittableInAutosarProjectFile((FileViewModel)ViewModel, SplitCarrier);
        }

        /// <summary>
        /// Lists every file the carrier is assigned to except this one. The Where filter is
        /// deferred, so it reads AutosarProjectFile when the result is enumerated, not when this
        /// method returns.
        /// </summary>
        IEnumerable<IAutosarProjectFile> ILocateInOtherAutosarProjectFile.GetOtherAutosarProjectFiles()
        {
            if (IsDisposed)
            {
                return Enumerable.Empty<IAutosarProjectFile>();
            }

            return ((ISplittable)SplitCarrier).GetAutosarProjectFileRefs().Where(mf => mf != AutosarProjectFile);
        }

        /// <summary>
        /// Locates the same carrier in another file by pairing the carrier with that file; whether
        /// it was found is discarded.
        /// </summary>
        void ILocateInOtherAutosarProjectFile.LocateInOtherAutosarProjectFile(IAutosarProjectFile autosarProjectFile)
        {
            if (IsDisposed)
            {
                return;
            }

            ((FileViewModel)ViewModel).LocateAndSelectElementInAutosarProjectFile(new SplittableInAutosarProjectFile(SplitCarrier, autosarProjectFile), out _);
        }

        void ILocateInProjectManager.LocateInProjectManager()
        {
            if (IsDisposed)
            {
                return;
            }

            ARViewComponentAccess.ARView.Locate(SplitCarrier, false);
        }

        void IManageAssignments.ManageAssignments()
        {
            if (IsDisposed)
            {
                return;
            }

            ((FileViewModel)ViewModel).ManageAutosarProjectFileAssignments(SplitCarrier, AutosarProjectFile);
        }

        /// <summary>
        /// Set once by the constructor and set to null by Dispose; most overrides below read it
        /// without a disposed check.
        /// </summary>
        internal ISplitCarrier SplitCarrier { get; private set; }

        internal IAutosarProjectFile AutosarProjectFile { get; private set; }

        /// <summary>
        /// Wrappers built once at construction; the event wiring and Dispose all work on these same
        /// instances.
        /// </summary>
        private ARSplittableDescriptorWrapper[] ReferenceDescriptors { get; set; }

        /// <summary>
        /// Not null only during RefreshData, keyed by each reference state's OrId; children built
        /// during the base refresh can look states up here instead of scanning descriptors.
        /// </summary>
        public Dictionary<System.Guid, SplittableObjectReferenceState> RefStateDictionary { get; private set; }

        public SplitCarrierTreeNode(ITreeNode owner, ISplitCarrier splitCarrier, IAutosarProjectFile autosarProjectFile)
            : base(owner)
        {
            SplitCarrier = splitCarrier;
            AutosarProjectFile = autosarProjectFile;
            // ToArray fixes the set of watched descriptors for the node's lifetime, so descriptors
            // the carrier gains later are not subscribed to.
            ReferenceDescriptors = splitCarrier.GetSplittableReferenceDescriptors().Select(d => new ARSplittableDescriptorWrapper(d)).ToArray();
        }

        /// <summary>
        /// Identity follows the carrier, not the file, so nodes for the same carrier under
        /// different files share an Id.
        /// </summary>
        public override System.Guid Id => SplitCarrier.SdId;

        public override object Tag => SplitCarrier;

        public override ImageSource ImageSource => SplitCarrier.ActualWpfImage.Source;

        public override bool IsAdditionalIconShown => true;

        /// <summary>
        /// Builds the icon from overlays. For example, a carrier assigned to two files whose main
        /// and active references both point here gets the split mark top right, the main mark
        /// centre right and the active mark bottom right. A carrier with a unique file gets neither
        /// split nor main mark, even if the main reference points here, but still the active mark.
        /// </summary>
        public override ImageSource AdditionalImageSource
        {
            get
            {
                ImageSource source = AutosarSerializerImages.SplitOverlayBase.Source;

                if (!SplitCarrier.HasUniqueAutosarProjectFile())
                {
                    source = source.AddOverlay(AutosarSerializerImages.Overlay_Splitted.Source, HorizontalAlignment.Right, VerticalAlignment.Top);

                    if (SplitCarrier.MainSplitCarrierRef.Value == AutosarProjectFile)
                    {
                        source = source.AddOverlay(AutosarSerializerImages.Overlay_MainSplitCarrier.Source, HorizontalAlignment.Right, VerticalAlignment.Center);
                    }
                }

                if (SplitCarrier.ActiveSplitCarrierRef.Value == AutosarProjectFile)
                {
                    source = source.AddOverlay(AutosarSerializerImages.Overlay_ActiveSplitCarrier.Source, HorizontalAlignment.Right, VerticalAlignment.Bottom);
                }

                return source;
            }
        }

        /// <summary>
        /// Both tooltips show the same key-and-type text.
        /// </summary>
        public override string IconToolTip => SplitCarrier.ReadableSplitKey.Value + " (" + SplitCarrier.ElementType + ")";

        public override string AdditionalIconToolTip => SplitCarrier.ReadableSplitKey.Value + " (" + SplitCarrier.ElementType + ")";

        /// <summary>
        /// A blank or whitespace key shows only the type, such as "(Type)". Otherwise key "K"
        /// becomes "K (Type)" when type info is switched on, or stays "K".
        /// </summary>
        public override string DisplayName
        {
            get
            {
                string displayName = SplitCarrier.ReadableSplitKey.Value;

                if (string.IsNullOrWhiteSpace(displayName))
                {
                    return "(" + SplitCarrier.ElementType + ")";
                }

                if (ArViewModel.ShowTypeInfo)
                {
                    displayName += " (" + SplitCarrier.ElementType + ")";
                }

                return displayName;
            }
        }

        /// <summary>
        /// Same action as the IManageAssignments ability, but without the disposed check.
        /// </summary>
        public override void ExecuteDefault()
        {
            ((FileViewModel)ViewModel).ManageAutosarProjectFileAssignments(SplitCarrier, AutosarProjectFile);
        }

        /// <summary>
        /// Subscribes after the base class; DisconnectEvents undoes the same subscriptions in
        /// reverse order, unsubscribing before calling the base.
        /// </summary>
        public override void ConnectEvents()
        {
            base.ConnectEvents();

            SplitCarrier.ActiveSplitCarrierRef.PropertyChanged += new PropertyChangedEventHandler(IconRelevantPropertyChanged);
            SplitCarrier.MainSplitCarrierRef.PropertyChanged += new PropertyChangedEventHandler(IconRelevantPropertyChanged);
            // A change of unique assignment decides whether the split and main overlays show, so
            // it is routed to the icon handler too.
            SplitCarrier.UniqueAutosarProjectFileAssignment.PropertyChanged += new PropertyChangedEventHandler(IconRelevantPropertyChanged);
            ((torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ISplittable)SplitCarrier).ReadableSplitKey.PropertyChanged += new PropertyChangedEventHandler(ReadableSplitKeyChanged);

            foreach (ARSplittableDescriptorWrapper referenceDescriptor in ReferenceDescriptors)
            {
                referenceDescriptor.SplittableAutosarReferencesChanged += new EventHandler(SplittableReferenceDescriptorChanged);
            }
        }

        /// <summary>
        /// The handlers are removed with newly created delegates, which still match because
        /// delegate equality compares target and method.
        /// </summary>
        public override void DisconnectEvents()
        {
            SplitCarrier.ActiveSplitCarrierRef.PropertyChanged -= new PropertyChangedEventHandler(IconRelevantPropertyChanged);
            SplitCarrier.MainSplitCarrierRef.PropertyChanged -= new PropertyChangedEventHandler(IconRelevantPropertyChanged);
            SplitCarrier.UniqueAutosarProjectFileAssignment.PropertyChanged -= new PropertyChangedEventHandler(IconRelevantPropertyChanged);
            ((torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ISplittable)SplitCarrier).ReadableSplitKey.PropertyChanged -= new PropertyChangedEventHandler(ReadableSplitKeyChanged);

            foreach (ARSplittableDescriptorWrapper referenceDescriptor in ReferenceDescriptors)
            {
                referenceDescriptor.SplittableAutosarReferencesChanged -= new EventHandler(SplittableReferenceDescriptorChanged);
            }

            base.DisconnectEvents();
        }

        /// <summary>
        /// Only the overlay icon depends on these references, so only AdditionalImageSource is
        /// re-announced.
        /// </summary>
        private void IconRelevantPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(AdditionalImageSource));
        }

        /// <summary>
        /// The key feeds the display name and both tooltips, so all three are re-announced.
        /// </summary>
        private void ReadableSplitKeyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(IconToolTip));
            OnPropertyChanged(nameof(AdditionalIconToolTip));
        }

        /// <summary>
        /// Any change to a descriptor's reference list rebuilds the children, as reference child
        /// nodes are derived from those lists.
        /// </summary>
        private void SplittableReferenceDescriptorChanged(object sender, EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Yields child carriers and splits that belong to this file first, then reference nodes
        /// for every reference whose files include this one. Splittables that are neither carrier
        /// nor split are skipped. Descriptors are queried fresh here rather than taken from
        /// ReferenceDescriptors.
        /// </summary>
        protected override IEnumerable<ITreeNode> GetChildren()
        {
            foreach (ISplittable splittable in SplitCarrier.GetSplittables())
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

            foreach (IARSplittableDescriptor descriptor in SplitCarrier.GetSplittableReferenceDescriptors())
            {
                foreach (SplittableObjectReferenceState reference in descriptor.SplittableAutosarReferences)
                {
                    if (reference.GetAutosarProjectFileRefs().Contains(AutosarProjectFile))
                    {
                        yield return new SplittableAutosarReferenceTreeNode(this, new SplittableAutosarReferenceId(descriptor, reference), AutosarProjectFile);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing until the node is loaded. The lookup must exist before the base refresh and
        /// is released right after it; then the text, tooltips and icon are re-announced, since
        /// they may have changed along with the children.
        /// </summary>
        public override void RefreshData()
        {
            if (!IsLoaded)
            {
                return;
            }

            CreateRefStateDictionary();

            base.RefreshData();

            RemoveRefStateDictionary();

            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(IconToolTip));
            OnPropertyChanged(nameof(AdditionalIconToolTip));
            OnPropertyChanged(nameof(AdditionalImageSource));
        }

        private void CreateRefStateDictionary()
        {
            RefStateDictionary = new Dictionary<Guid, SplittableObjectReferenceState>();
            foreach (ARSplittableDescriptorWrapper descriptor in ReferenceDescriptors)
            {
                foreach (SplittableObjectReferenceState referenceState in descriptor.Descriptor.SplittableAutosarReferences)
                {
                    // Dictionary.Add throws ArgumentException if two reference states across the
                    // descriptors share one OrId.
                    RefStateDictionary.Add(referenceState.OrId, referenceState);
                }
            }
        }

        private void RemoveRefStateDictionary()
        {
            RefStateDictionary = null;
        }

        /// <summary>
        /// Maps the added entity to the matching node type; any other entity type adds nothing.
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
            else if (entity is SplittableAutosarReferenceId reference)
            {
                Children.Add(new SplittableAutosarReferenceTreeNode(this, reference, AutosarProjectFile));
            }
        }

        /// <summary>
        /// Declared with new, so these versions run only when called through a SplitCarrierTreeNode
        /// reference. After adding or removing a child, the overlay icons of this node and its
        /// carrier ancestors are refreshed.
        /// </summary>
        public new void ProcessAddedChildElement(ISplittable newItem)
        {
            AddChildElement(newItem, IsExpanded);
            UpdateAdditionalImageSourceUp();
        }

        public new void ProcessRemovedChildElement(ISplittable oldItem)
        {
            RemoveChildElement(oldItem);
            UpdateAdditionalImageSourceUp();
        }

        /// <summary>
        /// Walks up while the owner is itself a SplitCarrierTreeNode and stops at the first owner
        /// of another type, such as the file node.
        /// </summary>
        private void UpdateAdditionalImageSourceUp()
        {
            SplitCarrierTreeNode splitCarrierTreeNode = this;

            while (splitCarrierTreeNode != null)
            {
                splitCarrierTreeNode.OnPropertyChanged(nameof(AdditionalImageSource));
                splitCarrierTreeNode = splitCarrierTreeNode.Owner as SplitCarrierTreeNode;
            }
        }

        /// <summary>
        /// Dragged data that yields null becomes an empty array. The length test is needed because
        /// All is true for empty arrays. Example: two elements both owned by this carrier and no
        /// references are handed to the nearest ArFileTreeNode; if either element has another
        /// owner, nothing is forwarded.
        /// </summary>
        public override void DragOver(DragEventArgs e)
        {
            base.DragOver(e);

            IBaseElement[] elements = DragDropHelper.GetDomainElements(e.Data) ?? new IBaseElement[0];
            var references = ReferenceDragDropHelper.GetSplittableReferences(e.Data) ?? new SplittableAutosarReferenceId[0];

            if (elements.Length > 0 || references.Length > 0)
            {
                if (elements.All(o => o.Owner == SplitCarrier) && references.All(o => o.OwnerSplitCarrier == SplitCarrier))
                {
                    this.GetOwner<ArFileTreeNode>().DragOver(e);
                }
            }
        }

        /// <summary>
        /// Uses the same ownership test as DragOver, so a drop is forwarded exactly when the
        /// drag-over was.
        /// </summary>
        public override void Drop(DragEventArgs e)
        {
            base.Drop(e);

            IBaseElement[] elements = DragDropHelper.GetDomainElements(e.Data) ?? new IBaseElement[0];
            var references = ReferenceDragDropHelper.GetSplittableReferences(e.Data) ?? new SplittableAutosarReferenceId[0];

            if (elements.Length > 0 || references.Length > 0)
            {
                if (elements.All(o => o.Owner == SplitCarrier) && references.All(o => o.OwnerSplitCarrier == SplitCarrier))
                {
                    this.GetOwner<ArFileTreeNode>().Drop(e);
                }
            }
        }

        /// <summary>
        /// Releases the base first, then drops the carrier and file and disposes the wrappers
        /// created in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                SplitCarrier = null;
                AutosarProjectFile = null;

                foreach (ARSplittableDescriptorWrapper descriptor in ReferenceDescriptors)
                {
                    descriptor.Dispose();
                }

                ReferenceDescriptors = null;

                RefStateDictionary = null;
            }
        }
    }
}
