/*
 * Backs a dialog that shows a tree of the root's splittable elements against one column per
 * AUTOSAR project file. The constructor builds the columns from the files chosen for display and
 * wraps each top-level splittable in a SplittableViewModel. Before opening, the dialog is sized
 * from its owner and can expand and select one pre-focused splittable or reference; before
 * closing, the tree is emptied and every item disposed. The column set is rebuilt whenever the
 * user picks other files, and SuspendUpdate brackets bulk changes by cycling UpdateSuspended
 * through true, false and null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    internal class AssignmentsViewModel : BaseViewModel<AssignmentsView>, IAssignmentsViewModel
    {
        private ObservableCollection<SplittableViewModel> splittables;
        private SplittableViewModel selectedSplittable;
        private AutosarProjectFileColumns autosarProjectFileColumns;
        /// <summary>
        /// Null when no suspension is active and true while one is. It is briefly false when a
        /// suspension ends, and UpdateSuspender checks HasValue so that suspensions do not nest.
        /// </summary>
        private bool? updateSuspended;

        public AssignmentsViewModel(IAutosar root, SplittableInAutosarProjectFile preFocusedSplittable, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles)
            : this(root, displayedAutosarProjectFiles)
        {
            this.PreFocusedSplittable = preFocusedSplittable;
        }

        public AssignmentsViewModel(IAutosar root, SplittableRefInAutosarProjectFile preFocusedSplittableRef, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles)
            : this(root, displayedAutosarProjectFiles)
        {
            this.PreFocusedSplittableRef = preFocusedSplittableRef;
        }

        public AssignmentsViewModel(IAutosar root, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles)
        {
            this.Root = root;
            this.DialogOwner = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow;

            MainModuleNumber = 93;
            SubModuleNumber = 600;
            base.ContextId = HelpContexts.ManageAutosarProjectFileAssignments;

            // A null file list means all project files of the root are shown, and
            // GenerateAutosarProjectFileColumns then filters that list again.
            this.GenerateAutosarProjectFileColumns(displayedAutosarProjectFiles ?? this.Root.AutosarProjectFiles);

            this.splittables = new ObservableCollection<SplittableViewModel>();

            // Only top-level splittables are wrapped here; deeper levels are reached through each
            // item's Children, which ExpandTo walks.
            foreach (var splittable in root.GetSplittables())
            {
                this.Splittables.Add(SplittableViewModel.Create(splittable, null, this));
            }

            this.SelectedSplittables = new ObservableCollection<SplittableViewModel>();
            this.SelectedSplittable = null;

            this.UpdateSuspended = null;

            this.SelectAutosarProjectFilesCommand = new RelayCommand(this.SelectAutosarProjectFiles);
        }

        public sealed override string DialogTitle
        {
            get { return string.Format(Properties.Resources.DialogTitle_ManagerAutosarProjectFileAssignments, AutosarSerializerPart.GetName(this.Root)); }
            set => base.DialogTitle = value;
        }

        public sealed override ImageSource Icon
        {
            get { return AutosarSerializerImages.ManageAutosarProjectFileAssignments.Source; }
            set => base.Icon = value;
        }

        private IAutosar Root { get; }

        private Window DialogOwner { get; }

        private SplittableInAutosarProjectFile PreFocusedSplittable { get; }

        private SplittableRefInAutosarProjectFile PreFocusedSplittableRef { get; }

        public ObservableCollection<SplittableViewModel> Splittables
        {
            get => this.splittables;
            set
            {
                this.splittables = value;
                OnPropertyChanged("Splittables");
            }
        }

        public ObservableCollection<SplittableViewModel> SelectedSplittables { get; }

        public SplittableViewModel SelectedSplittable
        {
            get => this.selectedSplittable;
            set
            {
                this.selectedSplittable = value;
                OnPropertyChanged("SelectedSplittable");
            }
        }

        public AutosarProjectFileColumns AutosarProjectFileColumns
        {
            get => this.autosarProjectFileColumns;
            set 
            {
                this.autosarProjectFileColumns = value;
                OnPropertyChanged("AutosarProjectFileColumns");
            }
        }

        public bool? UpdateSuspended
        {
            get => this.updateSuspended;

            set
            {
                this.updateSuspended = value;
                OnPropertyChanged("UpdateSuspended");
            }
        }

        public ICommand SelectAutosarProjectFilesCommand { get; }

        public override void BeforeOpeningDialog()
        {
            this.Dialog.MinWidth = 720.0;
            this.Dialog.MinHeight = 480.0;

            if (this.DialogOwner != null)
            {
                this.Dialog.Owner = this.DialogOwner;
                // Example: an owner of 1600 by 900 gives 960 by 540, while an owner of 1000 by 700
                // gives 600 by 420, which the minimums raise to 720 by 480.
                this.Dialog.Width = Math.Max(this.Dialog.MinWidth, this.DialogOwner.Width * 0.6);
                this.Dialog.Height = Math.Max(this.Dialog.MinHeight, this.DialogOwner.Height * 0.6);
            }

            // A pre-focused splittable takes precedence over a pre-focused reference, and each is
            // ignored when its wrapped element is null. Focusing runs before the base call, so the
            // tree opens already expanded to that element.
            if (PreFocusedSplittable != null && PreFocusedSplittable.Splittable != null)
            {
                this.FocusElement(PreFocusedSplittable);
            }
            else if (PreFocusedSplittableRef != null && PreFocusedSplittableRef.Reference != null)
            {
                this.FocusElement(PreFocusedSplittableRef);
            }

            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            // The selection is cleared first so that nothing still points at the items disposed
            // below.
            this.SelectedSplittable = null;
            this.SelectedSplittables.Clear();

            // The items are copied before Clear, so they leave the bound collection before they
            // are disposed.
            var array = this.Splittables.ToArray();
            this.Splittables.Clear();

            foreach (var item in array)
            {
                item.Dispose();
            }

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Builds one column per displayed file, ordered by normalized path and keyed
        /// AutosarProjectFile0, AutosarProjectFile1 and so on, plus one OtherAutosarProjectFiles
        /// column for every other file of the root. Example: with root files A, B and C, where A
        /// and C are selected and A sorts first, A gets AutosarProjectFile0, C gets
        /// AutosarProjectFile1 and the Other column holds B.
        /// </summary>
        private void GenerateAutosarProjectFileColumns(IEnumerable<IAutosarProjectFile> selectedAutosarProjectFiles)
        {
            // Files of another root and duplicates are dropped. If nothing remains, every file of
            // the root is shown and no Other column is added.
            var autosarProjectFiles = selectedAutosarProjectFiles.Where(mf => mf.RootAutosar == this.Root).Distinct().ToArray();

            if (autosarProjectFiles.Length == 0)
            {
                autosarProjectFiles = this.Root.AutosarProjectFiles.ToArray();
            }

            var autosarProjectFileColumns = new List<AutosarProjectFileColumn>();

            var i = 0;
            foreach (var autosarProjectFile in autosarProjectFiles.OrderBy(mf => mf.GetNormalizedFilePath()))
            {
                // Prefixes stay unique because the index grows with each file, and
                // AutosarProjectFileColumns needs them unique as dictionary keys.
                var propertyPrefix = "AutosarProjectFile" + i;

                var autosarProjectFileColumn = new AutosarProjectFileColumn(autosarProjectFile, propertyPrefix);
                autosarProjectFileColumns.Add(autosarProjectFileColumn);

                i++;
            }

            var remainingAutosarProjectFiles = this.Root.AutosarProjectFiles.Except(autosarProjectFiles).ToArray();
            if (remainingAutosarProjectFiles.Length > 0)
            {
                var remainingAutosarProjectFileColumn = new AutosarProjectFileColumn(remainingAutosarProjectFiles, "OtherAutosarProjectFiles");
                autosarProjectFileColumns.Add(remainingAutosarProjectFileColumn);
            }

            this.AutosarProjectFileColumns = new AutosarProjectFileColumns(autosarProjectFileColumns);
        }

        private void SelectAutosarProjectFiles(object obj)
        {
            // Only single-file columns count as the current selection, which keeps the Other
            // column's files out of it whenever that column holds several files.
            var selectedAutosarProjectFiles = this.AutosarProjectFileColumns.Where(c => !c.IsMultiple).Select(c => c.AutosarProjectFile);

            // The columns are rebuilt only when Show returns true; otherwise the current set
            // stays.
            if (AutosarProjectFileSelectionViewModel.Show(this.Root, selectedAutosarProjectFiles, out var newSelectedFiles))
            {
                this.GenerateAutosarProjectFileColumns(newSelectedFiles);
            }
        }

        private void FocusElement(SplittableInAutosarProjectFile focusedElement)
        {
            // ExpandTo consumes this stack from the top, so its top entry must match a top-level
            // splittable and each following entry must match a child of the one before it.
            var hierarchy = focusedElement.Splittable.GetSplitCarriers();
            var children = this.ExpandTo(hierarchy);

            // When the path breaks off, children is the last level reached and the search may find
            // nothing, in which case the selection stays as it was.
            var focusedViewModel = children?.FirstOrDefault(o => o.IsThis(focusedElement.Splittable));

            if (focusedViewModel != null)
            {
                this.SelectSplittable(focusedViewModel);
            }
        }

        private void FocusElement(SplittableRefInAutosarProjectFile focusedElement)
        {
            var refElement = focusedElement.Reference.OwnerSplitCarrier;
            // The stack starts with the owning carrier, so the walk ends at that carrier and the
            // reference is searched for among its children.
            var hierarchy = refElement.GetSplitCarriers(new Stack<ISplitCarrier>(new[] { refElement }));
            var children = this.ExpandTo(hierarchy);

            var focusedViewModel = children?.FirstOrDefault(o => o.IsThis(focusedElement.Reference));

            if (focusedViewModel != null)
            {
                this.SelectSplittable(focusedViewModel);
            }
        }

        /// <summary>
        /// Clearing before adding leaves exactly one entry in the multi-selection, which matches
        /// the single SelectedSplittable.
        /// </summary>
        private void SelectSplittable(SplittableViewModel focusedViewModel)
        {
            this.SelectedSplittables.Clear();
            this.SelectedSplittables.Add(focusedViewModel);

            this.SelectedSplittable = focusedViewModel;
        }

        /// <summary>
        /// Pops one carrier per level, expands the matching item and descends into its Children. It
        /// returns the children of the deepest match, or the top-level list when the stack is empty
        /// or its first entry matches nothing. Entries below the first miss stay on the stack.
        /// </summary>
        private IEnumerable<SplittableViewModel> ExpandTo(Stack<ISplitCarrier> hierarchy)
        {
            IEnumerable<SplittableViewModel> children = this.Splittables;

            while (hierarchy.Count > 0)
            {
                ISplittable searchedElement = hierarchy.Pop();

                var firstOrDefault = children.FirstOrDefault(o => o.IsThis(searchedElement));

                if (firstOrDefault == null)
                {
                    break;
                }

                firstOrDefault.IsExpanded = true;

                children = firstOrDefault.Children;
            }

            return children;
        }

        /// <summary>
        /// Meant for a using block. A call made while a suspension is active returns a suspender
        /// that does nothing, so only the outermost suspender ends the suspension.
        /// </summary>
        public IDisposable SuspendUpdate()
        {
            return new UpdateSuspender(this);
        }

        private class UpdateSuspender : IDisposable
        {
            private AssignmentsViewModel viewModel;

            public UpdateSuspender(AssignmentsViewModel viewModel)
            {
                if (!viewModel.UpdateSuspended.HasValue)
                {
                    this.viewModel = viewModel;
                    viewModel.UpdateSuspended = true;
                }
            }

            public void Dispose()
            {
                if (this.viewModel != null)
                {
                    // Setting false before null gives listeners an explicit end of the suspension.
                    // The value then returns to the neutral state so that a later SuspendUpdate
                    // can start again.
                    this.viewModel.UpdateSuspended = false;
                    this.viewModel.UpdateSuspended = null;
                }

                // Clearing the field makes a second Dispose call do nothing.
                this.viewModel = null;
            }
        }
    }
}
