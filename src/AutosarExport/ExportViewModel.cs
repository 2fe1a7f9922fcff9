/*
 * Backs the AUTOSAR export dialog: it holds the target file path and the export options that the
 * view binds to, and raises change notifications for properties that depend on one another.
 * Switching referenced-element export off clears its two sub-options, and whether the root-AUTOSAR
 * option is enabled depends on both the supported flag and that switch. OK can be pressed only
 * while a path is entered. Pressing it moves the path to the front of the recent-paths list,
 * copies each option into the application settings with null counted as false, tries to save them,
 * and then hands on to the base class. The browse command fills the path from a save-file dialog
 * filtered to .arxml files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport
{
    using Settings = Properties.Settings;

    internal class ExportViewModel : BaseViewModel<ExportView>
    {
        private ICommand browseCommand;

        private string exportTargetFile;

        private bool? exportReferencedElements;

        private bool? exportReferencedElementsFromProjectRootAutosar;

        private bool exportReferencedElementsFromProjectRootAutosarSupported;

        private bool? searchReferencedImplementations;

        private bool? exportDiagrams;

        private bool? exportAutosarEngineeringObjects;

        private string schemaVersion;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExportViewModel" /> class.
        /// </summary>
        public ExportViewModel()
        {
            this.MainModuleNumber = 93;
            this.SubModuleNumber = 600;
            this.ContextId = HelpContexts.AutosarExport;
        }

        public string ExportTargetFile
        {
            get
            {
                return this.exportTargetFile;
            }

            set
            {
                this.exportTargetFile = value;
                this.OnPropertyChanged(() => this.ExportTargetFile);
                // The tooltip is derived from the path, so it has to be refreshed whenever the
                // path changes.
                this.OnPropertyChanged(() => this.ExportTargetFileToolTip);
                this.ValidateFilePath(this.exportTargetFile);
            }
        }

        public string ExportTargetFileToolTip
        {
            get
            {
                // The tooltip is resolved in three steps: a blank or whitespace-only path shows a
                // prompt; a path that FileTools can resolve against the active project shows that
                // full path; anything else shows the raw text as typed.
                if (string.IsNullOrWhiteSpace(this.ExportTargetFile))
                {
                    return Properties.Resources.ToolTip_ChooseFilePath;
                }

                if (FileTools.TryBuildFilePath(this.ExportTargetFile, ProjectManager.ActiveProject, out string fullFilePath))
                {
                    return fullFilePath;
                }

                return this.ExportTargetFile;
            }
        }

        /// <summary>
        /// Gets the last used file paths, starts with the last applied value.
        /// </summary>
        public System.Collections.Specialized.StringCollection ExportTargetFileItems { get { return Settings.Default.LastUsedFilePaths; } }

        public bool? ExportReferencedElements
        {
            get
            {
                return this.exportReferencedElements;
            }

            set
            {
                this.exportReferencedElements = value;
                this.OnPropertyChanged(() => this.ExportReferencedElements);
                // The Enabled property depends on this value, so its binding must be told about
                // the change as well.
                this.OnPropertyChanged(() => this.ExportReferencedElementsFromProjectRootAutosarEnabled);

                // Both false and null count as off. The dependent options are cleared through
                // their setters rather than their fields, so their bindings update too.
                if (this.exportReferencedElements != true)
                {
                    this.SearchReferencedImplementations = false;
                    this.ExportReferencedElementsFromProjectRootAutosar = false;
                }
            }
        }

        public string ExportReferencedElementsLabelText
        {
            get
            {
                // The label has a separate wording when the root-AUTOSAR option is supported.
                if (this.ExportReferencedElementsFromProjectRootAutosarSupported)
                {
                    return Resources.LabelExportAllReferencesEcuConfig;
                }

                return Resources.LabelExportAllReferences;
            }
        }

        public bool? ExportReferencedElementsFromProjectRootAutosar
        {
            get
            {
                return this.exportReferencedElementsFromProjectRootAutosar;
            }

            set
            {
                this.exportReferencedElementsFromProjectRootAutosar = value;
                this.OnPropertyChanged(() => this.ExportReferencedElementsFromProjectRootAutosar);
            }
        }

        public bool ExportReferencedElementsFromProjectRootAutosarSupported
        {
            get
            {
                return this.exportReferencedElementsFromProjectRootAutosarSupported;
            }

            set
            {
                this.exportReferencedElementsFromProjectRootAutosarSupported = value;
                // Enabled is computed from this flag, so changing the flag must refresh it.
                this.OnPropertyChanged(() => this.ExportReferencedElementsFromProjectRootAutosarEnabled);
            }
        }

        public bool ExportReferencedElementsFromProjectRootAutosarEnabled
        {
            get
            {
                if (this.ExportReferencedElementsFromProjectRootAutosarSupported)
                {
                    // A null ExportReferencedElements counts as unchecked, so the option is
                    // enabled only when export of referenced elements is explicitly on.
                    return this.ExportReferencedElements == true;
                }

                return false;
            }
        }

        public bool? SearchReferencedImplementations
        {
            get
            {
                return this.searchReferencedImplementations;
            }

            set
            {
                this.searchReferencedImplementations = value;
                this.OnPropertyChanged(() => this.SearchReferencedImplementations);
            }
        }

        public bool? ExportDiagrams
        {
            get
            {
                return this.exportDiagrams;
            }

            set
            {
                this.exportDiagrams = value;
                this.OnPropertyChanged(() => this.ExportDiagrams);
            }
        }

        public bool? ExportAutosarEngineeringObjects
        {
            get
            {
                return this.exportAutosarEngineeringObjects;
            }

            set
            {
                this.exportAutosarEngineeringObjects = value;
                this.OnPropertyChanged(() => this.ExportAutosarEngineeringObjects);
            }
        }

        public string SchemaVersion
        {
            get
            {
                return this.schemaVersion;
            }

            set
            {
                this.schemaVersion = value;
                this.OnPropertyChanged(() => this.SchemaVersion);
            }
        }

        public IEnumerable<string> SchemaVersionItems
        {
            get
            {
                // The sequence is produced lazily, so each enumeration queries the supported
                // schemas again and converts each one to the string that is shown and stored in
                // SchemaVersion.
                foreach (ArSchemas schemaVersion in AutosarCapability.GetSupportedExportSchemas())
                {
                    yield return AutosarSchemaProvider.SchemaVersionToString(schemaVersion);
                }
            }
        }

        /// <summary>
        /// Gets or sets the dialog owner.
        /// </summary>
        /// <value>
        /// The dialog owner.
        /// </value>
        public System.Windows.Window DialogOwner { get; set; }

        public ICommand BrowseCommand {
            get
            {
                // The command is created on first access and reused afterwards, and it can always
                // execute.
                if (this.browseCommand == null)
                {
                    this.browseCommand = new RelayCommand(new Action<object>(this.BrowseButtonClick), (object item) => true );
                }

                return this.browseCommand;
            }
        }

        public override void BeforeOpeningDialog()
        {
            this.Dialog.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            // The window opens at its minimum size of 615 by 305. Because MaxHeight equals that
            // height, the user can widen the dialog but cannot make it taller.
            this.Dialog.MinWidth = 615;
            this.Dialog.MinHeight = 305;
            this.Dialog.Width = this.Dialog.MinWidth;
            this.Dialog.Height = this.Dialog.MinHeight;
            this.Dialog.MaxHeight = this.Dialog.Height;
            this.Dialog.SizeToContent = System.Windows.SizeToContent.Manual;

            // An owner is assigned only when one has been supplied, so a missing owner leaves the
            // dialog's default unchanged.
            if (this.DialogOwner != null)
            {
                this.Dialog.Owner = this.DialogOwner;
            }

            base.BeforeOpeningDialog();
        }

        public override string DialogTitle
        {
            get
            {
                return "SystemDesk - AUTOSAR Export";
            }
        }

        protected override bool CanHitOkButton()
        {
            // OK is enabled whenever the path is non-empty, even if it contains only whitespace;
            // no existence check is made here.
            return this.ValidateFilePath(this.ExportTargetFile);
        }

        protected override void OnOkButtonClicked()
        {
            this.UpdateLastUsedFilePaths();
            // Comparing with true maps a null tri-state value to false before it is stored.
            Settings.Default.ExportDiagrams = this.ExportDiagrams == true;
            Settings.Default.ExportReferencedElements = this.ExportReferencedElements == true;
            Settings.Default.ExportReferencedElementsFromProjectRootAutosar = this.ExportReferencedElementsFromProjectRootAutosar == true;
            Settings.Default.SearchReferencedImplementations = this.SearchReferencedImplementations == true;
            // The string is one of those produced by SchemaVersionItems, so it is converted back
            // into the schema value that the settings store.
            Settings.Default.SchemaVersion = AutosarSchemaProvider.StringToSchemaVersion(this.SchemaVersion);
            Settings.Default.ExportCatalog = this.ExportAutosarEngineeringObjects == true;

            // The settings are saved before the base class handles the OK click.
            SettingsManager.TrySave(Settings.Default);
            base.OnOkButtonClicked();
        }

        private void UpdateLastUsedFilePaths()
        {
            // The collection can be null, for example when no path has been stored yet, so it is
            // created before it is used.
            if (Settings.Default.LastUsedFilePaths == null)
            {
                Settings.Default.LastUsedFilePaths = new System.Collections.Specialized.StringCollection();
            }

            System.Collections.Specialized.StringCollection lastUsedFilePaths = Settings.Default.LastUsedFilePaths;

            // This keeps the list ordered from most to least recent, with no duplicates and at
            // most ten entries. Reusing the sixth of ten entries moves it to the front and leaves
            // ten entries. A new path added to a full list of ten makes eleven, and the oldest
            // entry is then dropped. Matching is an exact, case-sensitive string comparison.
            if (lastUsedFilePaths.Contains(this.ExportTargetFile))
            {
                lastUsedFilePaths.Remove(this.ExportTargetFile);
            }

            lastUsedFilePaths.Insert(0, this.ExportTargetFile);

            while (lastUsedFilePaths.Count > 10)
            {
                lastUsedFilePaths.RemoveAt(lastUsedFilePaths.Count - 1);
            }
        }

        private bool ValidateFilePath(string filePath)
        {
            // Only null and the empty string are rejected; the path is not checked for existence
            // or correct syntax.
            if (!string.IsNullOrEmpty(filePath))
            {
                return true;
            }

            return false;
        }

        private void BrowseButtonClick(object obj)
        {
            var configuration = new SaveFileDialogConfiguration
                                    {
                                        ValidateNames = true,
                                        CheckPathExists = true,
                                        CreatePrompt = false,
                                        Filter = "AUTOSAR XML File|*.arxml",
                                        DefaultExt = ".arxml"
                                    };

            // The dialog is kept in the import/export category of persisted file dialogs. The
            // result converts to true only when the user confirms a file.
            SaveFileDialogResult result = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.ImportExport, configuration, null);

            if (result)
            {
                // The path is assigned through the property, so the text box and tooltip refresh
                // and the path is validated again.
                this.ExportTargetFile = result.FileName;
            }
        }
    }
}
