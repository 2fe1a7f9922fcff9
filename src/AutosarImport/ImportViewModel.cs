/*
 * Backs the AUTOSAR import dialog: it holds the import roots as a tree of checkable nodes, the
 * option checkboxes for diagrams and catalogs, and the commands to select, clear and inspect
 * nodes. Setting ImportRoots rewires selection handlers and refills the bound ImportNodes
 * collection. Each selection change re-evaluates the duplicate-path warning. Before opening, the
 * node tree is prepared from SelectedIndexes. On OK, the indexes are rebuilt from the checked
 * nodes, the user confirms any replacements and the options are saved to settings. A small
 * converter maps null to a collapsed element.
 */
using System;
using DevExpress.Xpf.Core;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    internal class ImportViewModel : BaseViewModel<ImportView>
    {
        public ImportViewModel()
        {
            MainModuleNumber = 93;
            SubModuleNumber = 600;
            ContextId = HelpContexts.AutosarImport;
        }

        RelayCommand selectAllCommand;
        RelayCommand clearAllCommand;
        RelayCommand showElementPathsCommand;
        List<ImportRoot> importRoots;
        bool? importDiagrams;
        bool? importAutosarEngineeringObjects;
        bool? importAutosarEngineeringObjectsFromCurrentDirectory = false;
        bool importAutosarEngineeringObjectsFromCurrentDirectoryEnabled;
        Visibility importAutosarEngineeringObjectsVisibility;
        Visibility importAutosarEngineeringObjectsFromCurrentDirectoryVisibility;
        Visibility optionsVisibility;

        bool vecuImportMode;

        bool canChangeImportCatalogOption = true;
        public IAutosar AutosarRoot { get; set; }

        /// <summary>
        /// Unsubscribes from the old roots before subscribing to the new ones, so roots that are no
        /// longer shown keep no handler from this model; assigning null leaves no subscriptions and
        /// an empty node list.
        /// </summary>
        public List<ImportRoot> ImportRoots
        {
            get { return importRoots; }
            set
            {
                if (importRoots != null)
                {
                    foreach (ImportRoot root in importRoots)
                    {
                        root.SelectionChanged -= ImportRootOnSelectionChanged;
                    }
                }

                importRoots = value;

                if (importRoots != null)
                {
                    foreach (ImportRoot root in importRoots)
                    {
                        root.SelectionChanged += ImportRootOnSelectionChanged;
                    }
                }

                // ImportNodes is created once and afterwards cleared and refilled, so the view
                // keeps binding to the same collection instance across reassignments.
                if (ImportNodes == null)
                {
                    ImportNodes = new ObservableCollection<IImportNode>();
                }

                ImportNodes.Clear();
                if (importRoots != null)
                {
                    foreach (ImportRoot root in importRoots)
                    {
                        ImportNodes.Add(root);
                    }
                }

                OnPropertyChanged(() => ImportRoots);
                OnPropertyChanged(() => ImportNodes);
            }
        }

        /// <summary>
        /// Element indexes handed to PrepareImportNodes before the dialog opens and to
        /// RebuildSelectedIndexes when OK is clicked; the values match ImportElement.Index, which
        /// is a uint.
        /// </summary>
        internal HashSet<uint> SelectedIndexes { get; set; }

        public ObservableCollection<IImportNode> ImportNodes { get; private set; }
        
        /// <summary>
        /// Recomputed by a search over all roots on every read, so the view sees a new value only
        /// when PropertyChanged is raised for it, which happens after selection changes and the
        /// select or clear commands.
        /// </summary>
        public bool ShowElementPathWarning
        {
            get
            {
                return ImportStructureHelper.GetDuplicateSplitKeysForDialog(true, ImportRoots).Any();
            }
        }

        public bool? ImportDiagrams
        {
            get { return this.importDiagrams; }
            set
            {
                importDiagrams = value;
                OnPropertyChanged(() => ImportDiagrams);
            }
        }

        /// <summary>
        /// Turning this option off, or leaving it undecided (null), disables and unchecks the
        /// from-current-directory option, so that option can only be true while this one is true.
        /// </summary>
        public bool? ImportAutosarEngineeringObjects
        {
            get { return this.importAutosarEngineeringObjects; }
            set
            {
                importAutosarEngineeringObjects = value;
                OnPropertyChanged(() => ImportAutosarEngineeringObjects);

                ImportAutosarEngineeringObjectsFromCurrentDirectoryEnabled = value == true;
                if (value != true)
                {
                    this.ImportAutosarEngineeringObjectsFromCurrentDirectory = false;
                }
            }
        }

        public bool? ImportAutosarEngineeringObjectsFromCurrentDirectory
        {
            get { return this.importAutosarEngineeringObjectsFromCurrentDirectory; }
            set
            {
                importAutosarEngineeringObjectsFromCurrentDirectory = value;
                OnPropertyChanged(() => ImportAutosarEngineeringObjectsFromCurrentDirectory);
            }
        }

        public bool ImportAutosarEngineeringObjectsFromCurrentDirectoryEnabled
        {
            get { return this.importAutosarEngineeringObjectsFromCurrentDirectoryEnabled; }
            set
            {
                importAutosarEngineeringObjectsFromCurrentDirectoryEnabled = value;
                OnPropertyChanged(() => ImportAutosarEngineeringObjectsFromCurrentDirectoryEnabled);
            }
        }

        public Visibility ImportAutosarEngineeringObjectsVisibility
        {
            get { return this.importAutosarEngineeringObjectsVisibility; }
            set
            {
                importAutosarEngineeringObjectsVisibility = value;
                OnPropertyChanged(() => ImportAutosarEngineeringObjectsVisibility);
            }
        }

        public Visibility ImportAutosarEngineeringObjectsFromCurrentDirectoryVisibility
        {
            get { return this.importAutosarEngineeringObjectsFromCurrentDirectoryVisibility; }
            set
            {
                importAutosarEngineeringObjectsFromCurrentDirectoryVisibility = value;
                OnPropertyChanged(() => ImportAutosarEngineeringObjectsFromCurrentDirectoryVisibility);
            }
        }

        public Visibility OptionsVisibility
        {
            get { return this.optionsVisibility; }
            set
            {
                optionsVisibility = value;
                OnPropertyChanged(() => OptionsVisibility);
            }
        }
        /// <summary>
        /// Shows or collapses both catalog options together; their checked values are left as they
        /// are.
        /// </summary>
        public bool CanChangeImportCatalogOption
        {
            get
            {
                return canChangeImportCatalogOption;
            }

            set
            {
                canChangeImportCatalogOption = value;
                if (canChangeImportCatalogOption)
                {
                    ImportAutosarEngineeringObjectsVisibility = Visibility.Visible;
                    ImportAutosarEngineeringObjectsFromCurrentDirectoryVisibility = Visibility.Visible;
                }
                else
                {
                    ImportAutosarEngineeringObjectsVisibility = Visibility.Collapsed;
                    ImportAutosarEngineeringObjectsFromCurrentDirectoryVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// When true, the whole options area is collapsed, and when false it is visible; individual
        /// option values are not touched.
        /// </summary>
        public bool VecuImportMode
        {
            get
            {
                return vecuImportMode;
            }

            set
            {
                vecuImportMode = value;
                OptionsVisibility = vecuImportMode ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool ShowPreferredAutosarProjectFileInfo
        {
            // True only when a root is set and its preferred project file reference resolves to an
            // element.
            get { return AutosarRoot?.PreferredAutosarProjectFileRef.Value != null; }
        }

        /// <summary>
        /// Returns an empty string when no preferred file is set; otherwise only the type names of
        /// the root and of the preferred file are put into the resource text.
        /// </summary>
        public string PreferredAutosarProjectFileInfo
        {
            get
            {
                var preferredAutosarProjectFile = AutosarRoot?.PreferredAutosarProjectFileRef.Value;
                if (preferredAutosarProjectFile == null) return string.Empty;
                
                string typeNameAutosarRoot;
                string identifier;
                string typeNamePreferredAutosarProjectFile;

                ElementNameHelper.GetMessageInfos(AutosarRoot, out typeNameAutosarRoot, out identifier);
                ElementNameHelper.GetMessageInfos(preferredAutosarProjectFile, out typeNamePreferredAutosarProjectFile, out identifier);

                return string.Format(Properties.Resources.ImportViewPreferredAutosarProjectFileInfoText, typeNameAutosarRoot, typeNamePreferredAutosarProjectFile);
            }
        }

        public Window DialogOwner { get; set; }

        /// <summary>
        /// Each command is created lazily on first access and disposed in BeforeClosingDialog;
        /// every one accepts any parameter as executable.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                if (this.selectAllCommand == null)
                {
                    this.selectAllCommand = new RelayCommand(SelectAllButtonClick, (item) => true);
                }
                return this.selectAllCommand;
            }
        }

        public ICommand ClearAllCommand
        {
            get
            {
                if (this.clearAllCommand == null)
                {
                    this.clearAllCommand = new RelayCommand(ClearAllButtonClick, (item) => true);
                }
                return this.clearAllCommand;
            }
        }

        public ICommand ShowElementPathsCommand
        {
            get
            {
                if (this.showElementPathsCommand == null)
                {
                    this.showElementPathsCommand = new RelayCommand(obj => ImportStructureHelper.ShowDuplicateSplitKeys(ImportRoots),
                        (item) => true);
                }

                return this.showElementPathsCommand;
            }
        }

        /// <summary>
        /// Makes the dialog resizable without minimize, sets its minimum and initial size, attaches
        /// it to DialogOwner when one is given, and prepares the node tree from SelectedIndexes
        /// before the base implementation runs.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            Dialog.ResizeMode = ResizeMode.CanResize;
            WindowHelper.DisableMinimize(Dialog);
            
            Dialog.MinWidth = 520;
            Dialog.MinHeight = 490;
            Dialog.Width = 590;
            Dialog.Height = 560;
            if (DialogOwner != null)
            {
                Dialog.Owner = this.DialogOwner;
            }

            ImportStructureHelper.PrepareImportNodes(SelectedIndexes, ImportRoots);
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// The null-conditional calls skip commands that were never requested. The root list is
        /// dropped through the field rather than the setter, so no notifications are raised and
        /// ImportNodes keeps its contents.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            clearAllCommand?.Dispose();
            selectAllCommand?.Dispose();
            showElementPathsCommand?.Dispose();
            importRoots = null;
            base.BeforeClosingDialog();
        }

        #region Overrides of ViewModelBase

        public override string DialogTitle
        {
            get { return "SystemDesk - AUTOSAR Import"; }
        }

        /// <summary>
        /// OK is enabled only if at least one root is checked; with no roots set, this test passes
        /// and only the base condition decides, and with two roots and neither checked it gives
        /// false.
        /// </summary>
        protected override bool CanHitOkButton()
        {
            bool anyImportRootIsAccepted = true;
            if (ImportRoots != null)
            {
                anyImportRootIsAccepted = ImportRoots.Any(root => root.ViewCheckedInternal);
            }
            return anyImportRootIsAccepted && base.CanHitOkButton();
        }

        /// <summary>
        /// Order matters: the indexes are rebuilt before replacements are counted, a count of zero
        /// skips the question, and any answer other than Yes returns before the settings are saved
        /// or the base handler is called.
        /// </summary>
        protected override void OnOkButtonClicked()
        {
            ImportStructureHelper.RebuildSelectedIndexes(SelectedIndexes, ImportRoots);
            uint elementReplaceCount = ImportStructureHelper.GetElementReplaceCount(ImportRoots);
            if (elementReplaceCount != 0)
            {
                if (AutosarSerializerMessages.AskElementReplaceMessage(elementReplaceCount.ToString(CultureInfo.InvariantCulture)).Submit().Display().DialogResult != DialogResultCode.Yes)
                {
                    return;
                }
            }
            // An undecided (null) option is saved as false.
            Properties.Settings.Default.ImportDiagrams = ImportDiagrams.GetValueOrDefault();
            Properties.Settings.Default.ImportCatalog = ImportAutosarEngineeringObjects.GetValueOrDefault();
            Properties.Settings.Default.ImportAllCatalogsFromDirectory = ImportAutosarEngineeringObjectsFromCurrentDirectory.GetValueOrDefault();
            SettingsManager.TrySave(Properties.Settings.Default);

            base.OnOkButtonClicked();
        }

        #endregion

        #region CommandFunctions

        /// <summary>
        /// Checks every node in all roots, then raises a change for ShowElementPathWarning directly
        /// so the warning is re-evaluated.
        /// </summary>
        void SelectAllButtonClick(object obj)
        {
            ImportStructureHelper.SetViewCheckedOnAll(true, ImportRoots);
            OnPropertyChanged(() => ShowElementPathWarning);
        }

        void ClearAllButtonClick(object obj)
        {
            ImportStructureHelper.SetViewCheckedOnAll(false, ImportRoots);
            OnPropertyChanged(() => ShowElementPathWarning);
        }

        #endregion

        /// <summary>
        /// Subscribed on every root by the ImportRoots setter; it only prompts the view to re-read
        /// the warning.
        /// </summary>
        void ImportRootOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => ShowElementPathWarning);
        }

    }

    /// <summary>
    /// Convert returns Collapsed for null and Visible for any other value; ConvertBack returns null
    /// for any input.
    /// </summary>
    internal class NullToVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
