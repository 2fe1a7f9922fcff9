/*
 * Tree row for one split of an element inside a particular AUTOSAR project file. Move, locate and
 * assignment actions are passed on to the split or to the owning FileViewModel, with this row's
 * project file as the source. The label is built from the split's readable key. ConnectEvents
 * subscribes to that key so renames refresh the label. DisconnectEvents reads Split to
 * unsubscribe, so it has to run while Split is still set, before Dispose clears it.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using static torneTec.SystemDesk.Components.ARViewComponentAccess;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate;
using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
    internal class SplitTreeNode : BaseElementTreeNode, IMoveToTreeNode, IUseViewModelContextMenu, ILocateInProjectManager, IManageAssignments
    {
        internal ISplit Split { get; private set; }
        internal IAutosarProjectFile AutosarProjectFile { get; private set; }
        public SplitTreeNode(ITreeNode owner, ISplit split, IAutosarProjectFile autosarProjectFile) : base(owner)
        {
            Split = split;
            AutosarProjectFile = autosarProjectFile;
        }

        ElementCheckResult IMoveToTreeNode.CanMoveToAutosarProjectFile(IAutosarProjectFile target)
        {
            // Dispose nulls Split. Each interface member therefore returns a neutral result after
            // disposal (Empty, null or nothing) instead of dereferencing it.
            if (IsDisposed) return ElementCheckResult.Empty;
            // This row's file is passed as the source, so the check concerns this placement of the
            // split rather than every file holding it.
            return Split.CanMoveToAutosarProjectFile(AutosarProjectFile, target);
        }

        void IMoveToTreeNode.MoveToAutosarProjectFile(IAutosarProjectFile target)
        {
            if (IsDisposed) return;
            Split.MoveToAutosarProjectFile(AutosarProjectFile, target);
        }

        ILocateableInAutosarProjectFile IMoveToTreeNode.GetLocateable()
        {
            if (IsDisposed) return null;
            // The cast assumes the row belongs to a FileViewModel tree; the wrapper constructor
            // throws if Split is not splittable.
            return new LocateableSplittableInAutosarProjectFile((FileViewModel)ViewModel, Split);
        }

        void ILocateInProjectManager.LocateInProjectManager()
        {
            if (IsDisposed) return;
            ARView.Locate(Split, false);
        }

        void IManageAssignments.ManageAssignments()
        {
            if (IsDisposed) return;
            ((FileViewModel)ViewModel).ManageAutosarProjectFileAssignments(Split, AutosarProjectFile);
        }

        public override Guid Id => Split.SdId;

        public override object Tag => Split;

        public override ImageSource ImageSource => Split.ActualWpfImage.Source;

        public override bool IsAdditionalIconShown => true;

        public override ImageSource AdditionalImageSource => AutosarSerializerImages.SplitOverlayBase.Source;

        public override string IconToolTip => DisplayName;

        public override string AdditionalIconToolTip => DisplayName;

        public override string DisplayName
        {
            get
            {
                // Example: key "Foo" with ShowTypeInfo on gives "Foo (T)", where T is the element
                // type. A blank key gives just "(T)", whatever ShowTypeInfo says.
                string name = Split.ReadableSplitKey.Value;
                if (string.IsNullOrWhiteSpace(name))
                {
                    return "(" + Split.ElementType + ")";
                }
                if (ArViewModel.ShowTypeInfo)
                {
                    name += " (" + Split.ElementType + ")";
                }
                return name;
            }
        }

        public override void ExecuteDefault()
        {
            ((FileViewModel)ViewModel).ManageAutosarProjectFileAssignments(Split, AutosarProjectFile);
        }

        public override void ConnectEvents()
        {
            base.ConnectEvents();
            // Renaming the split key must update the label and both tooltips, which are all
            // computed properties.
            Split.ReadableSplitKey.PropertyChanged += ReadableSplitKeyChanged;
        }

        public override void DisconnectEvents()
        {
            Split.ReadableSplitKey.PropertyChanged -= ReadableSplitKeyChanged;
            base.DisconnectEvents();
        }

        private void ReadableSplitKeyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both tooltips return DisplayName, so all three are raised together whenever the key
            // changes.
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(IconToolTip));
            OnPropertyChanged(nameof(AdditionalIconToolTip));
        }
        
        public override void RefreshData()
        {
            base.RefreshData();
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(IconToolTip));
            OnPropertyChanged(nameof(AdditionalIconToolTip));
            // Unlike the key-change handler, a full refresh also re-raises the overlay image.
            OnPropertyChanged(nameof(AdditionalImageSource));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The references are dropped only on explicit disposal; the IsDisposed checks
                // above keep later calls from reaching these nulls.
                Split = null;
                AutosarProjectFile = null;
            }
        }
    }
}
