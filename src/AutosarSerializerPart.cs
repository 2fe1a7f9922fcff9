using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling;
using torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling.Dialogs;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.Dialog;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.MultiProperty;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Overview;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.View;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel;
using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.ImportTemplatesPage;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.SelectTemplatesPage;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.Commands;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.View;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Automation;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Settings;
using torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport;
using torneTec.SystemDesk.Components.AutosarSerializer.TemporaryDomainModelAccess;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.EcuConfigurationManager.ModuleDefinitionAutoAssignment;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using static torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCParameterDefTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.InterfaceLayer.Exceptions;
using torneTec.SystemDesk.DomainModel.VEcu;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.WizardControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.Navigation;
using torneTec.SystemDesk.SystemAnalysis.ConnectionAnalysis;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    public class AutosarSerializerPart
        : ComponentPartBase<AutosarSerializerComponent>
        , IAutosarSerializer
    {
        #region Component lifecycle

        public AutosarSerializerPart()
        {
            // The default enum value stands for an unset setting and is replaced by the default
            // supported schema version.
            if (Properties.Settings.Default.DefaultAutosarProjectFileSchemaVersion == default(ArSchemas))
            {
                Properties.Settings.Default.DefaultAutosarProjectFileSchemaVersion = GetDefaultSchemaVersion();
            }
            if (Properties.Settings.Default.SchemaVersion == default(ArSchemas))
            {
                Properties.Settings.Default.SchemaVersion = GetDefaultSchemaVersion();
            }
        }

        internal void PrepareToStart()
        {
            // Without a bar keeper there is no GUI host, so no panels, commands or preferences are
            // created.
            if (BarKeeperComponentAccess.BarKeeper == null)
                return;

            InitializePreferences();
            CreateAutosarIeFiles();
            CreateAutosarProjectFiles();
            ActivateAutosarProjectFileReadOnlyHandlingControl();
        }

        private void InitializePreferences()
        {
            IPreference preference = PreferenceManagerComponentAccess.Preference;
            if (preference != null)
            {
                preference.RegisterPreferenceControl(Properties.Resources.PreferenceTabAutosarProjectFiles,
                                                     Properties.Resources.PreferenceTabDescriptionAutosarProjectFiles,
                                                     () => new PreferenceView());
                preference.RegisterPreferenceTab(new PreferenceAutomation());
            }
        }

        internal void ProjectOpenedOrCreated(string path)
        {
            IProject project = GetProject();

            var ieFileViewModel = new ImportExportFileViewModel(project);
            this.ieFileViewControl.ViewModel = ieFileViewModel;
            var rootTreeNode = new RootTreeNode(project, ieFileViewModel);
            ieFileViewModel.Elements.Add(rootTreeNode);
            // The Children getter is read only for its side effect, before the node is expanded.
            _ = rootTreeNode.Children;
            rootTreeNode.IsExpanded = true;
            RegisterAutosarFileCommands(ieFileViewModel);

            var fileViewModel = new FileViewModel(project);
            this.autosarProjectFilesControl.FileViewModel = fileViewModel;
            RegisterAutosarProjectFilesCommands(fileViewModel);
            // A panel that is already active gets the focus call now, because its Activate event
            // has already fired.
            if (this.autosarProjectFilesWindow.IsActive)
            {
                fileViewModel.GotFocus();
            }

            ((INotifyPropertyChanged)project.AutosarProjectFileListPath).PropertyChanged += AutosarProjectFileListPathOnPropertyChanged;
            UpdateAutosarProjectFileListToolTips(project);
        }

        internal void ProjectClosing(string path)
        {
            this.ieFileViewControl.ViewModel = null;
            UnregisterAutosarFileCommands();
            UnregisterAutosarProjectFileCommands();
            this.autosarProjectFilesControl.FileViewModel = null;

            ((INotifyPropertyChanged)GetProject().AutosarProjectFileListPath).PropertyChanged -= AutosarProjectFileListPathOnPropertyChanged;
            UpdateAutosarProjectFileListToolTips(null);
        }

        internal void ProjectClosed(string path)
        {
            // Only settings that are still alive get their project references cleared, so none
            // keep a closed project reachable.
            foreach (WeakReference settingsReference in createdImportExportSettings)
            {
                if (settingsReference.IsAlive)
                {
                    ((AbstractSettings)settingsReference.Target).ClearProjectReferences();
                }
            }
            createdImportExportSettings.Clear();

            DiffDirectories.ClearAll();
            ReadWriteDirectories.ClearAll();

            ClearAutosarIeFilesRxObservers();
            ClearAutosarProjectFileRxObservers();
        }

        private IProject GetProject()
        {
            return ProjectManagerComponentAccess.ProjectManager.ActiveProject;
        }

        #endregion Component lifecycle

        #region AutosarSerializing Files

        #region Import Export File View

        private IWindow ieFileViewWindow;

        private ImportExportFileViewControl ieFileViewControl;

        private ShowTypeInformationCommand showTypeInformationCommand;

        private BarCheckItem showTypeInformationBarCheckItem;

        // Autosar File Commands
        private NewAutosarFileCommand newAutosarFileCommand;

        private AddAutosarFileCommand addAutosarFileCommand;

        private NewAutosarFileGroupCommand newAutosarFileGroupCommand;

        private ImportAllAutosarFilesCommand importAllAutosarFilesCommand;

        private ExportAllAutosarFilesCommand exportAllAutosarFilesCommand;

        /// <summary>
        /// Imports a configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="group">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be imported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully imported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ImportConfigGroup(IImportExportGroup group)
        {
            return ImportConfigGroups(new[] { group });
        }

        /// <summary>
        /// Imports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="groups">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be imported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully imported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ImportConfigGroups(IEnumerable<IImportExportGroup> groups)
        {
            return ImportConfigFiles(groups.SelectMany(g => g.Files));
        }

        /// <summary>
        /// Imports a single configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="file">The import/export file as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing the configuration AUTOSAR ECU configuration file that is to be imported.</param>
        /// <param name="settings">(Out): The settings instance that has been be used for this import. This provides further information.</param>
        /// <returns>True if the configuration AUTOSAR file was successfully imported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        internal bool ImportConfigFile(IImportExportFile file, out IImportSettings settings)
        {
            using (UserTransactionManager.CreateTransaction("ImportConfigFile(AutosarSerializer)", Properties.Resources.ImportConfigFileTransaction)) {
                settings = GetNewImportSettings();
                ((ImportSettings)settings).CopySettingsFrom(file);
                bool success = ImportElements(settings);
                if (success) {
                    var ecuConfig = settings.AutosarRoot as IEcuConfiguration;
                    if (ecuConfig != null) {
                        // Single() throws unless the import reported exactly one changed-element
                        // container, which is the case for a single file.
                        var elements = settings.GetChangedElements().Single().AllElements.ToList();
                        ProcessImportedElements(ecuConfig, elements);
                    }
                }
                return success;
            }
        }

        /// <summary>
        /// Imports a single configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="file">The import/export file as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing the configuration AUTOSAR ECU configuration file that is to be imported.</param>
        /// <returns>True if the configuration AUTOSAR file was successfully imported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ImportConfigFile(IImportExportFile file)
        {
            IImportSettings settings;
            return ImportConfigFile(file, out settings);
        }

        /// <summary>
        /// Imports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="files">The collection of AUTOSAR configuration files that are to be imported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully imported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ImportConfigFiles(IEnumerable<IImportExportFile> files)
        {
            var list = files.ToList();
            var i = 0;
            // Files are imported in order and the loop stops at the first failure, so later files
            // are not imported.
            using (var progress = new ProgressBarHelper(ProgressBarSettings.Create(Properties.Resources.DialogTitleImportingAutosarFiles, 0, list.Count)))
            {
                foreach (var file in list)
                {
                    progress.ReportProgress(file.Path.Value,i++);
                    if (!ImportConfigFile(file))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exports an AUTOSAR configuration file.
        /// </summary>
        /// <param name="group">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be exported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully exported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ExportConfigGroup(IImportExportGroup group)
        {
            return ExportConfigGroups(new[] { group });
        }

        /// <summary>
        /// Exports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="groups">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be exported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully exported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ExportConfigGroups(IEnumerable<IImportExportGroup> groups)
        {
            return ExportConfigFiles(groups.SelectMany(g => g.Files));
        }

        /// <summary>
        /// Exports a single configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="file">The import/export file as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing the configuration AUTOSAR ECU configuration file that is to be exported.</param>
        /// <returns>True if the configuration AUTOSAR file was successfully exported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ExportConfigFile(IImportExportFile file)
        {
            using (UserTransactionManager.CreateTransaction("ExportConfigFile(AutosarSerializer)", Properties.Resources.ExportConfigFileTransaction))
            {
                var exportSettings = (ExportSettings)GetNewExportSettings();
                exportSettings.CopySettingsFrom(file);
                return ExportElements(exportSettings);
            }
        }

        /// <summary>
        /// Exports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="files">The collection of AUTOSAR configuration files that are to be exported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully exported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
        public bool ExportConfigFiles(IEnumerable<IImportExportFile> files)
        {
            var list = files.ToList();
            var i = 0;
            // Files are exported in order and the loop stops at the first failure, so later files
            // are not exported.
            using (var progress = new ProgressBarHelper(ProgressBarSettings.Create(Properties.Resources.DialogTitleExportingAutosarFiles, 0, list.Count)))
            {
                foreach (var file in list)
                {
                    progress.ReportProgress(file.Path.Value,i++);
                    if (!ExportConfigFile(file))
                        return false;
                }
            }
            return true;
        }

        internal bool AddExistingFiles(List<IImportExportFile> importExportFiles, out IImportSettings settings)
        {
            using (new WaitCursorMonitor(WaitMode.Disposed))
            {
                // Batch adding of more than one file is refused when any of them is an ECU
                // configuration file; such files must be added one by one. A single file goes
                // through even when it is one.
                if (importExportFiles.Count > 1)
                {
                    // Is there one of the settings is an ECU configuration file?
                    if (importExportFiles.Select(f => f.Path.Value).Any(p => XmlTools.IsEcuConfigurationFile(p, GetProject())))
                    {
                        AutosarSerializerMessages.AddEcuConfigurationFilesSeparatelyMessage().Submit().Display();
                        settings = null;
                        return false;
                    }
                }
            }

            settings = GetNewImportSettings();
            // The import runs only when copying the batch settings succeeded.
            var success = ((ImportSettings)settings).CopySettingsForBatchAdding(importExportFiles) && ImportElements(settings);
            IEcuConfiguration ecuConfig;
            if (success)
            {
                ecuConfig = settings.AutosarRoot as IEcuConfiguration;
                if (ecuConfig != null)
                {
                    // Elements that were imported and then deleted are skipped, and Distinct
                    // removes elements reported by more than one container.
                    var elements = settings.GetChangedElements()
                                           .SelectMany(
                                                       changedElementsContainer =>
                                                       changedElementsContainer.AllElements.Where(o => !o.IsDeleted));
                    ProcessImportedElements(ecuConfig, elements.Distinct().ToList());
                }
            }
            return success;
        }

        /// <summary>
        /// Creates the entire autosar ie file-related gui elements.
        /// </summary>
        private void CreateAutosarIeFiles()
        {
            // create ribbon page and bar items
            ieFileViewWindow = BarKeeperComponentAccess.BarKeeper.CreatePanel("ArImportExportFileAssignment", Properties.Resources.ControlBarTitleARFilesExplorer, RibbonPageContext.AutosarFile);

            if (ieFileViewWindow != null)
            {
                this.ieFileViewControl = new ImportExportFileViewControl();
                ieFileViewWindow.Content = ieFileViewControl;

                ieFileViewWindow.WindowIcon = AutosarSerializerImages.AUTOSARIeFiles.Source;
                ieFileViewWindow.Activate += (sender, e) => ieFileViewControl.ActivateControl();
                ieFileViewWindow.Deactivate += (sender, e) => ieFileViewControl.DeactivateControl();
                ieFileViewWindow.HelpRequested += (context, args) =>
                {
                    HelpManager.CreateHelpContext(93, 600, HelpContexts.AutosarIeFiles)?.Show();
                };
            }

            // add command for show type infocommand
            this.showTypeInformationCommand = new ShowTypeInformationCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.showTypeInformationCommand, BarItemKeys.ShowTypeInformationBarCheckItem);
            this.showTypeInformationBarCheckItem = BarKeeperComponentAccess.BarKeeper.GetBarItem(
                                                           BarItemKeys.ShowTypeInformationBarCheckItem) as BarCheckItem;

            // Autosar File Commands
            this.newAutosarFileCommand = new NewAutosarFileCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.newAutosarFileCommand, BarItemKeys.NewAutosarFileBarButtonItem);
            this.addAutosarFileCommand = new AddAutosarFileCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.addAutosarFileCommand, BarItemKeys.AddAutosarFileBarButtonItem);
            this.newAutosarFileGroupCommand = new NewAutosarFileGroupCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.newAutosarFileGroupCommand, BarItemKeys.NewAutosarFileGroupBarButtonItem);
            this.importAllAutosarFilesCommand = new ImportAllAutosarFilesCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.importAllAutosarFilesCommand, BarItemKeys.ImportAllAutosarFilesBarButtonItem);
            this.exportAllAutosarFilesCommand = new ExportAllAutosarFilesCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.exportAllAutosarFilesCommand, BarItemKeys.ExportAllAutosarFilesBarButtonItem);
        }

        /// <summary>
        /// Registers all autosar file-related commands
        /// </summary>
        /// <param name="autosarFileViewModel">The view model to register the commands at.</param>
        private void RegisterAutosarFileCommands(ImportExportFileViewModel autosarFileViewModel)
        {
            newAutosarFileCommand.Register(autosarFileViewModel);

            addAutosarFileCommand.Register(autosarFileViewModel);

            // Autosar File Group Commands
            newAutosarFileGroupCommand.Register(autosarFileViewModel);

            importAllAutosarFilesCommand.Register(autosarFileViewModel);

            exportAllAutosarFilesCommand.Register(autosarFileViewModel);
        }

        /// <summary>
        /// Unregisters all autosar file-related commands.
        /// </summary>
        private void UnregisterAutosarFileCommands()
        {
            // Autosar File Commands
            this.newAutosarFileCommand?.Unregister();

            this.addAutosarFileCommand?.Unregister();

            // Autosar File Group Commands
            this.newAutosarFileGroupCommand?.Unregister();

            this.importAllAutosarFilesCommand?.Unregister();
            this.exportAllAutosarFilesCommand?.Unregister();
        }

        internal void ExecuteShowTypeInformationCommand()
        {
            // The nullable IsChecked is compared as is, and a null value is stored as false.
            if (ArViewModel.ShowTypeInfo != this.showTypeInformationBarCheckItem.IsChecked)
            {
                using (UserTransactionManager.CreateTransaction("ShowTypeInfo(AutosarSerializer)", "ShowTypeInfo(AutosarSerializer)", default(UserTransactionType)))
                {
                    ArViewModel.ShowTypeInfo = this.showTypeInformationBarCheckItem.IsChecked == true;

                    this.ieFileViewControl.ShowTypeInfoChanged();
                    this.autosarProjectFilesControl.ShowTypeInfoChanged();
                }
            }
        }

        internal bool Locate(NavigationElement nav)
        {
            DoAssert.IfArgumentNull(nav, nameof(nav));

            if (this.ieFileViewControl == null || this.ieFileViewControl.ViewModel == null)
            {
                return false;
            }

            this.ieFileViewWindow.BringToFront();

            using (UserTransactionManager.CreateTransaction("LocateElement(AutosarSerializer)", Properties.Resources.LocateElementTransaction, default(UserTransactionType), true))
            {
                ITreeNode item = this.ieFileViewControl.ViewModel.LocateByNavigationElement(nav);

                if (item != null)
                {
                    this.ieFileViewControl.ViewModel.SelectElement(item);
                    return true;
                }
            }
            return false;
        }

        internal void RefreshAutosarIeFilesForUndoRedo()
        {
            // important: no commands are allowed which deletes entities in the model and removes appropriate TreeNodes
            //            in the ViewModel - because these entities are already deleted and the undo (rollback) would fail.
            this.ClearAutosarIeFilesRxObservers();

            this.ieFileViewControl.ViewModel.Refresh();
        }

        private void ClearAutosarIeFilesRxObservers()
        {
            if (this.ieFileViewControl?.ViewModel?.Elements == null)
                return;

            foreach (RootTreeNode root in this.ieFileViewControl.ViewModel.Elements.OfType<RootTreeNode>())
            {
                root.ClearRxObservers();
            }
        }

        /// <summary>
        /// Stops the GUI updates of the IE-file-TreeList
        /// </summary>
        internal void SuspendAutosarIeFilesUpdate()
        {
            this.ieFileViewControl?.ViewModel?.SuspendUpdate();
        }

        /// <summary>
        /// Tries to resume the GUI updates
        /// </summary>
        internal void ResumeAutosarIeFilesUpdate()
        {
            this.ieFileViewControl?.ViewModel?.ResumeUpdate(true);
        }
        #endregion Import Export File View

        #region Sort Files By AutosarRoot

        /// <summary>
        /// Groups files by their RootAutosar and skips default files entirely, so the result never
        /// has a root whose only files are default files. TList must be the concrete list type
        /// expected by the per-root load or save.
        /// </summary>
        private Dictionary<IAutosar, TList> GetFilesSortedByRoot<TFile, TList>(TList files)
            where TFile: ProcessedAutosarProjectFile
            where TList: List<TFile>, new() 
        {
            var dict = new Dictionary<IAutosar, TList>();
            foreach (var file in files)
            {
                // Default files have no file on disk of their own, so they are never read or
                // written.
                if (file.Entity.IsDefaultFile)
                    continue;

                var autosarRoot = file.Entity.RootAutosar;
                TList list;
                if (dict.TryGetValue(autosarRoot, out list))
                {
                    list.Add(file);
                }
                else
                {
                    var newList = new TList();
                    newList.Add(file);
                    dict.Add(autosarRoot, newList);
                }
            }
            return dict;
        }

        internal static string GetName(IAutosar autosarRoot)
        {
            string name;
            string description;
            ElementNameHelper.GetMessageInfos(autosarRoot, out name, out description);
            return name;
        }

        #endregion Sort Files By AutosarRoot
        #region AutosarProjectFiles

        private IWindow autosarProjectFilesWindow;

        private ARFileView autosarProjectFilesControl;

        private SynchronizeEcuConfigurationsCommand synchronizeEcuConfigurationsCommand;

        private ValidateAutosarProjectFilesCommand validateAutosarProjectFilesCommand;

        private NewAutosarProjectFileCommand newAutosarProjectFileCommand;

        private AddAutosarProjectFileCommand addAutosarProjectFileCommand;

        private ManageAutosarProjectFileAssignmentsCommand manageAutosarProjectFileAssignmentsCommand;

        private ReadAllAutosarProjectFilesCommand readAllAutosarProjectFilesCommand;

        private WriteAllAutosarProjectFilesCommand writeAllAutosarProjectFilesCommand;

        private CheckForDifferencesCommand checkForDifferencesCommand;

        private SaveAutosarProjectFileListCommand saveAutosarProjectFileListCommand;

        private SaveAutosarProjectFileListAsCommand saveAutosarProjectFileListAsCommand;

        private LoadAutosarProjectFileListCommand loadAutosarProjectFileListCommand;

        private LoadAutosarProjectFileListFromCommand loadAutosarProjectFileListFromCommand;

        /// <summary>
        /// Gets the <see cref="AutosarSchemaVersion" /> that is used as default value for new <see cref="AutosarProjectFile" /> elements.
        /// </summary>
        public ArSchemas DefaultAutosarProjectFileSchemaVersion
        {
            get => Properties.Settings.Default.DefaultAutosarProjectFileSchemaVersion;
        }

        /// <summary>
        /// Creates the entire autosar project file-related gui elements.
        /// </summary>
        private void CreateAutosarProjectFiles()
        {
            // create ribbon page and bar items
            autosarProjectFilesWindow = BarKeeperComponentAccess.BarKeeper.CreatePanel("AutosarProjectFiles", "AUTOSAR Project Files", RibbonPageContext.AutosarProjectFile);

            if (autosarProjectFilesWindow != null)
            {
                autosarProjectFilesControl = new ARFileView();
                autosarProjectFilesWindow.WindowIcon = AutosarSerializerImages.AutosarProjectFiles.Source;
                autosarProjectFilesWindow.Content = autosarProjectFilesControl;

                autosarProjectFilesWindow.Activate += (sender, args) => autosarProjectFilesControl.ActivateControl();
                autosarProjectFilesWindow.Deactivate += (sender, args) => autosarProjectFilesControl.DeactivateControl();

                autosarProjectFilesWindow.HelpRequested +=
                    (sender, e) =>
                    {
                        HelpManager.CreateHelpContext(93, 600, HelpContexts.AutosarProjectFiles)?.Show();
                    };
            }

            this.synchronizeEcuConfigurationsCommand = new SynchronizeEcuConfigurationsCommand(BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.AutosarProjectFileSynchronizeEcuConfigurationsBarCheckItem) as BarCheckItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.synchronizeEcuConfigurationsCommand, BarItemKeys.AutosarProjectFileSynchronizeEcuConfigurationsBarCheckItem);

            this.validateAutosarProjectFilesCommand = new ValidateAutosarProjectFilesCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.validateAutosarProjectFilesCommand, BarItemKeys.ValidateAutosarProjectFilesBarButtonItem);

            this.newAutosarProjectFileCommand = new NewAutosarProjectFileCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.newAutosarProjectFileCommand, BarItemKeys.NewAutosarProjectFileBarButtonItem);
            this.addAutosarProjectFileCommand = new AddAutosarProjectFileCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.addAutosarProjectFileCommand, BarItemKeys.AddAutosarProjectFileBarButtonItem);
            this.manageAutosarProjectFileAssignmentsCommand = new ManageAutosarProjectFileAssignmentsCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.manageAutosarProjectFileAssignmentsCommand, BarItemKeys.ManageAutosarProjectFileAssignmentsBarButtonItem);
            this.readAllAutosarProjectFilesCommand = new ReadAllAutosarProjectFilesCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.readAllAutosarProjectFilesCommand, BarItemKeys.ReadAutosarProjectFilesBarButtonItem);
            this.writeAllAutosarProjectFilesCommand = new WriteAllAutosarProjectFilesCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.writeAllAutosarProjectFilesCommand, BarItemKeys.WriteAutosarProjectFilesBarButtonItem);
            this.checkForDifferencesCommand = new CheckForDifferencesCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.checkForDifferencesCommand, BarItemKeys.AutosarProjectFileCheckForDifferencesBarButtonItem);

            this.saveAutosarProjectFileListCommand = new SaveAutosarProjectFileListCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.saveAutosarProjectFileListCommand, BarItemKeys.SaveAutosarProjectFileListBarButtonItem);
            // One command instance drives both the button and the split-button item.
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.saveAutosarProjectFileListCommand, BarItemKeys.SaveAutosarProjectFileListBarSplitButtonItem);
            this.saveAutosarProjectFileListAsCommand = new SaveAutosarProjectFileListAsCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.saveAutosarProjectFileListAsCommand, BarItemKeys.SaveAutosarProjectFileListAsBarButtonItem);
            this.loadAutosarProjectFileListCommand = new LoadAutosarProjectFileListCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.loadAutosarProjectFileListCommand, BarItemKeys.LoadAutosarProjectFileListBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.loadAutosarProjectFileListCommand, BarItemKeys.LoadAutosarProjectFileListBarSplitButtonItem);
            this.loadAutosarProjectFileListFromCommand = new LoadAutosarProjectFileListFromCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.loadAutosarProjectFileListFromCommand, BarItemKeys.LoadAutosarProjectFileListFromBarButtonItem);

            this.MoveUpCommand = new MoveUpCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.MoveUpCommand, BarItemKeys.MoveUpBarButtonItem);
            this.MoveDownCommand = new MoveDownCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.MoveDownCommand, BarItemKeys.MoveDownBarButtonItem);
            this.SortCommand = new SortCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(this.SortCommand, BarItemKeys.SortBarButtonItem);
        }

        internal MoveUpCommand MoveUpCommand { get; private set; }

        internal MoveDownCommand MoveDownCommand { get; private set; }

        internal SortCommand SortCommand { get; private set; }

        internal void ActivateAutosarProjectFileReadOnlyHandlingControl()
        {
            BarEditItem barItem = (BarEditItem) BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.AutosarProjectFileReadOnlyHandlingBarEditItem);
            // Returns silently when the bar item is missing or is not a combo box.
            var comboBoxEditSettings = (DevExpress.Xpf.Editors.Settings.ComboBoxEditSettings) barItem?.EditSettings;
            if (comboBoxEditSettings == null)
                return;

            AutosarProjectFileReadOnlyHandlingItem[] items = { new AutosarProjectFileReadOnlyHandlingItem(ReadOnlyFileHandling.AskUser, Properties.Resources.AutosarProjectFileReadOnlyHandling_ComboBoxItem_AskUser),
                                                               new AutosarProjectFileReadOnlyHandlingItem(ReadOnlyFileHandling.WriteNonReadOnly, Properties.Resources.AutosarProjectFileReadOnlyHandling_ComboBoxItem_WriteNonReadOnly),
                                                               new AutosarProjectFileReadOnlyHandlingItem(ReadOnlyFileHandling.WriteAll, Properties.Resources.AutosarProjectFileReadOnlyHandling_ComboBoxItem_WriteAll)};

            // EditValue is set to null first, so it stays null when the stored preference matches
            // no item.
            comboBoxEditSettings.Items.Clear();
            barItem.EditValue = null;
            foreach (AutosarProjectFileReadOnlyHandlingItem ecucPreferenceItem in items)
            {
                comboBoxEditSettings.Items.Add(ecucPreferenceItem);
                if (Properties.Settings.Default.AutosarProjectFileReadOnlyHandling == ecucPreferenceItem.Handling)
                {
                    barItem.EditValue = ecucPreferenceItem;
                }
            }
            // The handler is attached after the initial value is set, so filling the combo does
            // not save the preference again.
            barItem.EditValueChanged += AutosarProjectFileReadOnlyHandlingEditValueChanged;
        }

        private void AutosarProjectFileReadOnlyHandlingEditValueChanged(object sender, RoutedEventArgs e)
        {
            AutosarProjectFileReadOnlyHandlingItem selectedItem = (AutosarProjectFileReadOnlyHandlingItem) ((BarEditItem) sender).EditValue;

            Properties.Settings.Default.AutosarProjectFileReadOnlyHandling = selectedItem.Handling;
            SettingsManager.TrySave(Properties.Settings.Default);
        }

        private void AutosarProjectFileListPathOnPropertyChanged(object o, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateAutosarProjectFileListToolTips(GetProject());
        }

        private void UpdateAutosarProjectFileListToolTips([CanBeNull] IProject project)
        {
            if (BarKeeperComponentAccess.BarKeeper == null)
                return;

            BarItem[] barItems = { BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.LoadAutosarProjectFileListBarButtonItem),
                                   BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.LoadAutosarProjectFileListBarSplitButtonItem),
                                   BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.SaveAutosarProjectFileListBarButtonItem),
                                   BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.SaveAutosarProjectFileListBarSplitButtonItem) };
            foreach (BarItem barItem in barItems)
            {
                string tooltip = barItem.Description;
                if (project != null)
                {
                    // With no list path, the tooltip says no list has been used yet; otherwise it
                    // shows both the stored path and the resolved path.
                    if (string.IsNullOrEmpty(project.AutosarProjectFileListPath.Value))
                    {
                        tooltip += Environment.NewLine + Properties.Resources.ToolTip_NoLastUsedAutosarProjectFileListPath;
                    }
                    else
                    {
                        string resolvedPath = FileTools.BuildFilePath(project.AutosarProjectFileListPath.Value, project);
                        tooltip += Environment.NewLine + string.Format(Properties.Resources.ToolTip_LastUsedAutosarProjectFileListPath, project.AutosarProjectFileListPath.Value, resolvedPath);
                    }
                }
                barItem.Hint = tooltip;
            }
        }

        /// <summary>
        /// Registers all autosar project file-related commands
        /// </summary>
        private void RegisterAutosarProjectFilesCommands(FileViewModel fileViewModel)
        {
            this.synchronizeEcuConfigurationsCommand.Register(fileViewModel);

            this.validateAutosarProjectFilesCommand.Register(fileViewModel);

            this.newAutosarProjectFileCommand.Register(fileViewModel);

            this.addAutosarProjectFileCommand.Register(fileViewModel);

            this.manageAutosarProjectFileAssignmentsCommand.Register(fileViewModel);
            
            this.readAllAutosarProjectFilesCommand.Register(fileViewModel);
            this.writeAllAutosarProjectFilesCommand.Register(fileViewModel);
            this.checkForDifferencesCommand.Register(fileViewModel);

            this.saveAutosarProjectFileListCommand.Register(fileViewModel);
            this.saveAutosarProjectFileListAsCommand.Register(fileViewModel);
            this.loadAutosarProjectFileListCommand.Register(fileViewModel);
            this.loadAutosarProjectFileListFromCommand.Register(fileViewModel);

            this.MoveUpCommand.Register(fileViewModel);
            this.MoveDownCommand.Register(fileViewModel);
            this.SortCommand.Register(fileViewModel);
        }

        /// <summary>
        /// Unregisters all autosar project file-related commands.
        /// </summary>
        private void UnregisterAutosarProjectFileCommands()
        {
            // Autosar File Commands
            this.synchronizeEcuConfigurationsCommand?.Unregister();

            this.validateAutosarProjectFilesCommand?.Unregister();

            this.newAutosarProjectFileCommand?.Unregister();
            this.addAutosarProjectFileCommand?.Unregister();
            this.manageAutosarProjectFileAssignmentsCommand?.Unregister();
            this.readAllAutosarProjectFilesCommand?.Unregister();
            this.writeAllAutosarProjectFilesCommand?.Unregister();
            this.checkForDifferencesCommand?.Unregister();

            this.saveAutosarProjectFileListCommand?.Unregister();
            this.saveAutosarProjectFileListAsCommand?.Unregister();
            this.loadAutosarProjectFileListCommand?.Unregister();
            this.loadAutosarProjectFileListFromCommand?.Unregister();

            this.MoveUpCommand?.Unregister();
            this.MoveDownCommand?.Unregister();
            this.SortCommand?.Unregister();
        }

        internal bool LocateAutosarProjectFileByNavigationElement(NavigationElement nav)
        {
            autosarProjectFilesWindow.BringToFront();
            return this.autosarProjectFilesControl.LocateByNavigationElement(nav);
        }

        public void LocateInAutosarProjectFiles(object element, bool exactMatch)
        {
            var autosarProjectFile = element as IAutosarProjectFile;
            if (autosarProjectFile != null)
            {
                this.autosarProjectFilesControl.FileViewModel.LocateAndSelectAutosarProjectFile(autosarProjectFile);
                this.autosarProjectFilesWindow.BringToFront();
                return;
            }

            var splittable = element as ISplittable;
            if (splittable == null)
                return;

            // A splittable object that cannot be split is a caller error here.
            if (!splittable.IsSplitable)
                throw new InvalidOperationException();

            LocateInAutosarProjectFiles(new SplittableInAutosarProjectFile(splittable));

            this.autosarProjectFilesWindow.BringToFront();
        }

        public void LocateInAutosarProjectFiles(SplittableInAutosarProjectFile element)
        {
            this.autosarProjectFilesControl.FileViewModel.LocateAndSelectElementInAutosarProjectFile(element, out _);

            this.autosarProjectFilesWindow.BringToFront();
        }

        internal void SuspendAutosarProjectFilesUpdate()
        {
            this.autosarProjectFilesControl?.FileViewModel?.SuspendUpdate();
        }

        internal void ResumeAutosarProjectFilesUpdate()
        {
            this.autosarProjectFilesControl?.FileViewModel?.ResumeUpdate(true);
        }

        internal void RefreshAutosarProjectFilesForUndoRedo()
        {
            this.ClearAutosarProjectFileRxObservers();
            this.autosarProjectFilesControl?.FileViewModel?.Refresh();
        }

        private void ClearAutosarProjectFileRxObservers()
        {
            if (this.autosarProjectFilesControl?.FileViewModel?.Elements == null)
                return;

            foreach (FileRootTreeNode root in this.autosarProjectFilesControl.FileViewModel.Elements.OfType<FileRootTreeNode>())
            {
                root.ClearRxObservers();
            }
        }

        /// <summary>
        /// Imports an AUTOSAR Catalog which will contain an ASAM catalog feature set 
        /// for handling characteristics.
        /// </summary>
        /// <returns>True, if the Catalog is imported, otherwise false.</returns>
        public bool ImportCatalog()
        {
            using (UserTransactionManager.CreateTransaction("ImportCatalog(AutosarSerializer)", Properties.Resources.ImportCatalogTransaction))
            {
                var vm = new CatalogImportViewModel();
                DialogManagerComponentAccess.DialogManager.ShowDialog(vm, null, false);
                return true;
            }
        }

        /// <summary>
        /// Exports an AUTOSAR Catalog which will contain an ASAM catalog feature set for handling characteristics.
        /// </summary>
        /// <returns>True, if the catalog is exported, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        public bool ExportCatalog()
        {
            var catalogExportViewModel = new CatalogExportViewModel();
            DialogManagerComponentAccess.DialogManager.ShowDialog(catalogExportViewModel, null, true);
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        public bool CanExportCatalog()
        {
            // The catalog export is offered only when the project has at least one implementation
            // whose root is the AUTOSAR root.
            return GetProject() != null && GetProject().QueryElements<ISwcImplementation>().Any(e => e.RootAutosar.IsAUTOSAR);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        public void ImportCatalog(IAutosar autosar, string file, IImplementation[] implementations = null)
        {
            var resolvedImplementations = GetImplementationList(autosar, implementations);

            string error;
            // Failures are reported as an exception that carries the importer's error text.
            if (!AutosarImporter.ImportCatalog(file, resolvedImplementations, out error))
                throw new Exception(error);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As the DoAssert does not appear.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As the DoAssert does not appear.")]
        public void ExportCatalog(IAutosar autosar, string file, IImplementation[] implementations = null)
        {
            FileHelper.ValidatePath(file);
            var fileInfo = new FileInfo(file);

            var resolvedImplementations = GetImplementationList(autosar, implementations);

            AutosarExporter.ExportCatalog(resolvedImplementations, fileInfo, false, null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "False alarm.")]
        private static List<IImplementation> GetImplementationList(IAutosar autosar, IImplementation[] implementations)
        {
            var resolvedImplementations = new List<IImplementation>();
            if (implementations != null)
            {
                foreach (IImplementation implementation in implementations)
                {
                    if (implementation == null)
                        continue;

                    // Every explicitly given implementation must belong to the given root; null
                    // entries are skipped and a foreign one throws.
                    if (implementation.RootAutosar != autosar)
                    {
                        throw new Exception(string.Format(Properties.Resources.ExceptionWrongAutosarRoot, implementation.AUTOSARPathName));
                    }

                    resolvedImplementations.Add(implementation);
                }
            }
            else
            {
                // With no explicit list, all implementations under this root are used.
                resolvedImplementations.AddRange(autosar.GetProject().QueryElements<IImplementation>().Where(i => i.RootAutosar == autosar));
            }
            return resolvedImplementations;
        }

        public void LoadAutosarProjectFileListFrom(string path, bool fromAutomation, bool synchronizeEcuConfigurations)
        {
            using (MiscTools.UseAsContext(AutosarSerializerMessages.LoadingAutosarProjectFileListMessage(path).Submit()))
            {
                try
                {
                    var errContext = new ErrorContext(this);
                    new ListReader(GetProject(), path, errContext, synchronizeEcuConfigurations, fromAutomation).Read();
                }
                catch (Exceptions.AutosarSerializerException e)
                {
                    AutosarSerializerMessages.GenericErrorMessage(e.Message).Submit().Display();
                    // Outside automation the error is only displayed. Automation callers get it
                    // rethrown, and unexpected errors are wrapped in AutosarSerializerException.
                    if(fromAutomation) throw;
                }
                catch (Exception e)
                {
                    string msg = string.Format(Properties.Resources.ErrorMessageUnexpectedError, e.Message);
                    AutosarSerializerMessages.GenericErrorMessage(msg).Submit().Display();
                    if(fromAutomation) throw new Exceptions.AutosarSerializerException(msg, e);
                }
            }
        }

        public void SaveAutosarProjectFileListAs(string path, bool fromAutomation, ReadOnlyFileHandling readOnlyFileHandling)
        {
            using (MiscTools.UseAsContext(AutosarSerializerMessages.SavingAutosarProjectFileListMessage(path).Submit()))
            {
                try
                {
                    var writer = new ListWriter(GetProject(), path, readOnlyFileHandling, fromAutomation);
                    writer.Write();
                }
                catch (Exceptions.AutosarSerializerException e)
                {
                    AutosarSerializerMessages.GenericErrorMessage(e.Message).Submit().Display();
                    if(fromAutomation) throw;
                }
                catch (Exception e)
                {
                    string msg = string.Format(Properties.Resources.ErrorMessageUnexpectedError, e.Message);
                    AutosarSerializerMessages.GenericErrorMessage(msg).Submit().Display();
                    if(fromAutomation) throw new Exceptions.AutosarSerializerException(msg, e);
                }
            }
        }

        public void SaveAutosarProjectFileList(bool fromAutomation, ReadOnlyFileHandling readOnlyFileHandling)
        {
            SaveAutosarProjectFileListAs(GetProject().AutosarProjectFileListPath.Value, fromAutomation, readOnlyFileHandling);
        }

        public void LoadAutosarProjectFileList(bool fromAutomation, bool synchronizeEcuConfigurations)
        {
            LoadAutosarProjectFileListFrom(GetProject().AutosarProjectFileListPath.Value, fromAutomation, synchronizeEcuConfigurations);
        }

        /// <summary>
        /// Shows the structural differences between an AUTOSAR Project File and the corresponding element in the model.
        /// If there were no differences or no corresponding element was found, this will be shown as a message.
        /// </summary>
        /// <param name="autosarProjectFile">The AUTOSAR Project File 
        /// to compare with the model. (May not be null.)</param>
        public void ShowDifferences(IAutosarProjectFile autosarProjectFile)
        {
            ErrorContext errContext = new ErrorContext(this);
            try
            {
                var differ = new DiffViewer();
                differ.ViewDiff(autosarProjectFile);
            }
            catch (DiffException e)
            {
                e.SubmitOrDisplayMessage(errContext);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        private static DiffResult[] PrepareCheckForDifferences(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            var checker = new DiffChecker();
            var diffResults = checker.CheckDiffs(autosarProjectFiles);

            var errors = new List<string>();
            foreach (var diff in diffResults)
            {
                foreach (DiffFile d in diff.Error)
                {
                    errors.Add(d.FileName + ": " + d.Error);
                }
            }

            if (errors.Any())
            {
                // The errors of all files are collected first and raised together, so no result is
                // returned when any file failed to compare.
                throw new Exceptions.AutosarSerializerException(string.Format(Properties.Resources.ExceptionErrorsDuringCheckForDifferences + Environment.NewLine, string.Join(Environment.NewLine, errors)));
            }
            return diffResults;
        }

        /// <summary>
        /// Checks for differences between AUTOSAR Project Files and the corresponding elements in the model.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR Project Files 
        /// to compare with the model. (May not be null.)</param>
        /// <returns>Returns an array containing all AUTOSAR Project Files 
        /// for which differences have been found. 
        /// (May be an empty array, but never null.)</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        public IEnumerable<IAutosarProjectFile> CheckForDifferences(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            // A file is reported when it has a different, missing or minor difference.
            return PrepareCheckForDifferences(autosarProjectFiles).Where(r => r.Different.Any() || r.MinorDifferences.Any() || r.Missing.Any()).Select(r => r.AutosarProjectFile);
        }

        /// <summary>
        /// Checks for differences between AUTOSAR Project Files and the corresponding elements in the model and returns the results in a detail manner.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR Project Files 
        /// to compare with the model. (May not be null.)</param>
        /// <returns>Returns an array containing all AUTOSAR Project Files 
        /// for which differences have been found. 
        /// (May be an empty array, but never null.)</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        public IEnumerable<ICheckForDifferencesResult> CheckForDifferencesDetailed(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            var diffResults = PrepareCheckForDifferences(autosarProjectFiles);
            foreach (var diffResult in diffResults)
            {
                yield return new CheckForDifferencesResult(diffResult.AutosarProjectFile, diffResult);
            }
        }

        /// <summary>
        /// Shows a dialog containing the detailed structural differences 
        /// between a collection of AUTOSAR Project Files and 
        /// the corresponding elements in the model.
        /// If there were no differences or no corresponding element was found, 
        /// this will be shown as a message.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR Project Files 
        /// to compare with the model. (May not be null.)</param>
        public void ShowDifferencesDialog(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            ErrorContext errContext = new ErrorContext(this);
            try
            {
                var dialog = new AutosarProjectFileDifferencesDialogViewModel(autosarProjectFiles);
                DialogManagerComponentAccess.DialogManager.ShowDialog(dialog, null, true);
            }
            catch (DiffException e)
            {
                e.SubmitOrDisplayMessage(errContext);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Is outside the method.")]
        public SubmittedMessageAdapter SubmitUnassignedElementsWarning()
        {
            // Only default files are inspected. Elements still sitting in a default file are not
            // assigned to any real file, and their presence alone triggers the warning.
            foreach (var file in GetProject().GetAllAutosarProjectFiles().Where(mf => mf.IsDefaultFile))
            {
                if (file.GetSplittables().Any())
                    return AutosarSerializerMessages.UnassignedElementsWarningMessage().Submit();
            }

            return null;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        public void ShowMultiAutosarProjectFileProperties(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            var dialog = new MultiPropertyViewModel(autosarProjectFiles);

            dialog.DialogOwner = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow;
            // show dialog; let the viewModel perform necessary commit and rollback actions
            DialogManagerComponentAccess.DialogManager.ShowDialog(dialog, null, false);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        public void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles = null)
        {
            ShowAutosarProjectFileAssignmentsDialog(autosarRoot, new AssignmentsViewModel(autosarRoot, displayedAutosarProjectFiles));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        public void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, SplittableInAutosarProjectFile focusedElement, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles = null)
        {
            ShowAutosarProjectFileAssignmentsDialog(autosarRoot, new AssignmentsViewModel(autosarRoot, focusedElement, displayedAutosarProjectFiles));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        public void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, SplittableRefInAutosarProjectFile focusedElement, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles = null)
        {
            ShowAutosarProjectFileAssignmentsDialog(autosarRoot, new AssignmentsViewModel(autosarRoot, focusedElement, displayedAutosarProjectFiles));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "ArgumentNullException is being done.")]
        private void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, AssignmentsViewModel viewModel)
        {
            // Updates are suspended for the whole dialog and resumed in finally, even when the
            // transaction or dialog throws.
            autosarProjectFilesControl.FileViewModel.SuspendUpdate();
            {
                try
                {
                    using (UserTransactionManager.CreateTransaction("ShowAutosarProjectFileAssignmentsDialog(AutosarSerializer)", Properties.Resources.Transaction_ManagingAutosarProjectFileAssignments, UserTransactionType.Undoable, true))
                    {
                        using (var access = autosarRoot.OpenDialog())
                        {
                            // A null dialog result counts as false, so anything but OK discards
                            // the dialog changes.
                            if (DialogManagerComponentAccess.DialogManager.ShowDialog(viewModel, null, false) ?? false)
                            {
                                access.CommitDialog = true;
                            }
                            else
                            {
                                access.CommitDialog = false;
                            }
                        }
                    }
                }
                finally
                {
                    autosarProjectFilesControl.FileViewModel.ResumeUpdate(true);
                }
            }
        }

        public bool LoadAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, RequestConfirmation requestConfirmation)
        {
            return LoadAutosarProjectFiles(files, Properties.Settings.Default.EcuConfigAutosarProjectFileAutoSyncOn, requestConfirmation);
        }

        public bool LoadAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, bool synchronizeEcuConfigurations, RequestConfirmation requestConfirmation)
        {
            return LoadAutosarProjectFiles(files, synchronizeEcuConfigurations, null, requestConfirmation);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "unchanged from PNIL code.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "unchanged from PNIL code.")]
        internal bool LoadAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, bool synchronizeEcuConfigurations, List<IEcuConfiguration> ecuConfigsToSync, RequestConfirmation requestConfirmation)
        {
            // Default files are never read; they are dropped before the transaction starts.
            files = files.Where(f => !f.IsDefaultFile);
            using (MiscTools.UseAsContext(AutosarSerializerMessages.PrepareReadingAutosarProjectFilesMessage().Submit()))
            {
                using (UserTransactionManager.CreateTransaction("LoadAutosarProjectFiles(AutosarSerializer)", Properties.Resources.LoadAutosarProjectFilesTransaction))
                {
                    ErrorContext errContext = new ErrorContext(this);
                    var readFiles = new ReadAutosarProjectFiles(files, errContext);
                    try
                    {
                        // All paths are resolved before any stream is opened, so one unresolvable
                        // path aborts the load with nothing opened.
                        if (readFiles.Any(file => !file.ResolvePath()))
                        {
                            return false;
                        }
                        foreach (var file in readFiles)
                        {
                            file.OpenFileStream();
                        }
                        var sortedFilesPerRoot = GetFilesSortedByRoot<ReadAutosarProjectFile, ReadAutosarProjectFiles>(readFiles);

                        // One progress step per AUTOSAR root, plus one for preparing and one for
                        // the final step, plus one more when ECU configurations are synchronized.
                        // For example, 3 roots give a maximum of 5, or 6 with synchronization.
                        var maxProgressBarIndex = sortedFilesPerRoot.Count + 2;
                        if (synchronizeEcuConfigurations)
                            maxProgressBarIndex += 1;

                        var progressBarSettings = ProgressBarSettings.Create(Properties.Resources.DialogTitleAutosarProjectFileProgress, 0, maxProgressBarIndex);
                        using (var supervisor = new ProgressBarHelper(progressBarSettings))
                        {
                            supervisor.ReportProgress(Properties.Resources.ProgressDialogTextPreparingAutosarProjectFiles, 1);

                            // Recognizing the schema of all files next, as user could be asked for when unsupported schema is detected.
                            var innerProgressBarSettings = ProgressBarSettings.Create(string.Empty, 0, readFiles.Count + 1);
                            double innerIndex = 1;
                            using (var innerSupervisor = new ProgressBarHelper(innerProgressBarSettings))
                            {
                                foreach (var file in readFiles)
                                {
                                    innerSupervisor.ReportProgress(file.UnresolvedFilePath, innerIndex);
                                    if (!file.RecognizeSchemaAndValidate())
                                    {
                                        return false;
                                    }
                                    if (!file.ConvertToTargetAutosarSchema())
                                    {
                                        return false;
                                    }
                                    file.CheckForIssues();
                                    innerIndex++;
                                }
                            }
                        }

                        // doChange decides whether the overview dialog is shown. IfIssuesExisting
                        // shows it only when at least one file reported an issue, Always shows it
                        // unconditionally, and Never skips it.
                        bool doChange;
                        switch (requestConfirmation)
                        {
                            case RequestConfirmation.IfIssuesExisting:
                                doChange = readFiles.Any(f => f.Issues.Any());
                                break;
                            case RequestConfirmation.Always:
                                doChange = true;
                                break;
                            case RequestConfirmation.Never:
                                doChange = false;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(nameof(requestConfirmation), requestConfirmation, null);
                        }

                        if (doChange)
                        {
                            var viewModel = new OverviewDialogViewModel(readFiles, ProcessType.Read);
                            // Anything other than an explicit true, including a closed dialog
                            // returning null, counts as a cancel. The model stays untouched
                            // because reading has not started yet.
                            if (DialogManagerComponentAccess.DialogManager.ShowDialog(viewModel, null, true) != true)
                            {
                                AutosarSerializerMessages.AutosarProjectFileReadingCanceledByUserMessage().Submit();
                                return false;
                            }
                        }

                        // Step 1 was used for the preparation report above, so per-root progress
                        // starts at 2 on the same scale as maxProgressBarIndex.
                        const int autosarRootStartIndex = 2;
                        double index = autosarRootStartIndex;

                        using (var dynamicProgressIndicator = new ProgressBarHelper(progressBarSettings))
                        {
                            // When the caller passes no list, this snapshot is taken before any
                            // file is read and holds only the ECU configurations that are not
                            // asynchronous at that moment. The sync step below then keeps only
                            // those whose IsAsync became true during the read. A caller-supplied
                            // list is used as given and filtered the same way.
                            var ecuConfigsNotToSync = ecuConfigsToSync ?? GetProject().EcuConfigurations.Where(ecuc => !ecuc.IsAsync.Value).ToList();
                            bool success = true;
                            foreach (var autosarRootFiles in sortedFilesPerRoot)
                            {
                                dynamicProgressIndicator.ReportProgress(
                                                                        string.Format(
                                                                                      Properties.Resources
                                                                                          .ProgressDialogTextReadingAutosarProjectFilesOf,
                                                                                      GetName(autosarRootFiles.Key)),
                                                                        index);

                                success = LoadAutosarProjectFilesOfAutosarRoot(autosarRootFiles.Key, autosarRootFiles.Value);
                                if (!success)
                                {
                                    break;
                                }

                                index++;
                                dynamicProgressIndicator.ReportProgress(index);
                            }

                            // Synchronization happens only when every root loaded successfully,
                            // because a failed root breaks out of the loop with success false.
                            if (success & synchronizeEcuConfigurations)
                            {
                                dynamicProgressIndicator.ReportProgress(Properties.Resources.ProgressDialogTextSynchronizingEcuConfigurations);

                                foreach (var ecuc in ecuConfigsNotToSync.Where(ecuc => ecuc.IsAsync.Value))
                                    EcuSystemGenerator.UpdateOrCreateEcuSystem(ecuc, null);

                                index++;
                                dynamicProgressIndicator.ReportProgress(index);
                            }

                            // This runs after the per-root loop whether or not every root loaded,
                            // and stamps each read file with the schema version detected while
                            // recognizing it.
                            foreach (var file in readFiles)
                            {
                                file.Entity.SchemaVersion.Set(file.DetectedAutosarVersion);
                            }

                            return success;
                        }
                    }
                    catch (Internal.Exceptions.CannotOpenFileException e)
                    {
                        AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                        errContext
                            .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorWithFilePathMessage(e.Message, e.FilePath))
                            .Display();
                        
                        // In unit test runs the exception is rethrown after it has been logged and
                        // shown; otherwise the method falls through to return false.
                        if (AutosarSerializerComponent.UnitTest)
                            throw; // hide it from the GUI to let the UnitTests fail
                    }
                    catch (Exception e)
                    {
                        AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                        errContext
                            .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorMessage(e.Message))
                            .Display();
                        
                        if (AutosarSerializerComponent.UnitTest)
                            throw; // hide it from the GUI to let the UnitTests fail
                    }
                    finally
                    {
                        // Every stream opened by OpenFileStream is closed here on every exit path,
                        // including the early returns for schema, conversion or user cancel and
                        // the caught exceptions.
                        foreach (var file in readFiles)
                        {
                            file.CloseFileStream();
                        }
                    }
                }
            }
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "unchanged from PNIL code.")]
        internal bool LoadAutosarProjectFilesOfAutosarRoot(IAutosar autosarRoot, ReadAutosarProjectFiles files)
        {
            ErrorContext errContext = new ErrorContext(this);
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }
            // Only non-default files count toward the non-empty rule, so a list holding only
            // default files is rejected.
            if (files.Count(f => !f.Entity.IsDefaultFile) == 0)
            {
                throw new ArgumentException(@"'files' argument must not be empty");
            }
            if (files.Any(file => file.Entity.RootAutosar != autosarRoot))
            {
                throw new ArgumentException(@"One or more objects in the 'files' argument are not compatible to the 'autosarRoot' argument.");
            }

            using (MiscTools.UseAsContext(AutosarSerializerMessages.ReadingAutosarProjectFilesMessage(GetName(autosarRoot)).Submit()))
            {
                try
                {
                    bool result = AutosarProjectFileReader.LoadAutosarProjectFiles(files, autosarRoot, errContext);
                    // The duplicate-path display is skipped in unit test runs and shown only after
                    // a successful load.
                    if (!AutosarSerializerComponent.UnitTest)
                    {
                        if (result)
                        {
                            MiscTools.DisplayDuplicatePaths(true);
                        }
                    }
                    return result;
                }
                catch (Internal.Exceptions.ExceptionWithElementInformationException e)
                {
                    AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                    // A StringTooLongException inner exception gets a fixed resource text instead
                    // of its own message. Other inner exceptions report their own message together
                    // with the file and AUTOSAR path.
                    if (e.InnerException is StringTooLongException)
                    {
                        errContext
                            .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorWithElementInformationMessage(Properties.Resources.ErrorMessageStringTooLong, e.FilePath, e.AutosarPath))
                            .Display(true);
                    }
                    else
                    {
                        errContext
                            .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorWithElementInformationMessage(e.InnerException.Message, e.FilePath, e.AutosarPath))
                            .Display(true);
                    }

                    if (AutosarSerializerComponent.UnitTest)
                        throw; // it is important to pass this to the calling layer, as it indicates a real problem in the input. Otherwise the UnitTests may not stop, thogh there was a problem
                }
                catch (Internal.Exceptions.ExceptionWithFilePathException e)
                {
                    AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                    if (e.InnerException is StringTooLongException)
                    {
                        errContext
                            .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorWithFilePathMessage(Properties.Resources.ErrorMessageStringTooLong, e.FilePath))
                            .Display(true);
                    }
                    else
                    {
                        errContext
                            .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorWithFilePathMessage(e.InnerException.Message, e.FilePath))
                            .Display(true);
                    }

                    if (AutosarSerializerComponent.UnitTest)
                        throw; // it is important to pass this to the calling layer, as it indicates a real problem in the input. Otherwise the UnitTests may not stop, thogh there was a problem
                }
            }
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public bool SaveAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, RequestConfirmation requestConfirmation)
        {
            return SaveAutosarProjectFiles(files, Properties.Settings.Default.AutosarProjectFileReadOnlyHandling, requestConfirmation);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "unchanged from PNIL code.")]
        public bool SaveAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, ReadOnlyFileHandling readOnlyFileHandling, RequestConfirmation requestConfirmation)
        {
            files = files.Where(f => !f.IsDefaultFile);
            using (UserTransactionManager.CreateTransaction("SaveAutosarProjectFiles", Properties.Resources.Transaction_WriteAutosarProjectFiles))
            {
                // Set when the user answered the read-only question in this call, so the
                // unwritten-files warning at the end is submitted but not displayed a second time.
                bool oneTimeHandling = false;
                // A file counts as read-only when any associated file is read-only: the main file,
                // its .ctlg, or a matching .diagram file.
                IAutosarProjectFile[] readOnlyFiles = files.Where(IsReadOnly).ToArray();
                if (readOnlyFiles.Length != 0)
                {
                    if (readOnlyFileHandling == ReadOnlyFileHandling.AskUser)
                    {
                        oneTimeHandling = true;
                        RawMessage readOnlyFilesMessage = AutosarSerializerMessages.ReadOnlyFilesQuestionMessage();
                        foreach (IAutosarProjectFile readOnlyFile in readOnlyFiles)
                        {
                            readOnlyFilesMessage.AddChild(AutosarSerializerMessages.GenericInfoMessage(readOnlyFile.Uri.Value));
                        }

                        // Yes writes every file by clearing the read-only flags, No skips the
                        // read-only files, and Cancel aborts before anything is written. Any other
                        // dialog result throws.
                        switch (readOnlyFilesMessage.Submit().SetDefaultButton(DialogResultCode.Yes).ShowDetails().Display().DialogResult)
                        {
                            case DialogResultCode.Cancel:
                                return false;
                            case DialogResultCode.Yes:
                                readOnlyFileHandling = ReadOnlyFileHandling.WriteAll;
                                break;
                            case DialogResultCode.No:
                                readOnlyFileHandling = ReadOnlyFileHandling.WriteNonReadOnly;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    // After the question, readOnlyFileHandling is always WriteAll or
                    // WriteNonReadOnly, so AskUser can only reach the default branch when it
                    // arrives here without read-only files being asked about.
                    switch (readOnlyFileHandling)
                    {
                        case ReadOnlyFileHandling.WriteAll:
                            foreach (IAutosarProjectFile readOnlyFile in readOnlyFiles)
                            {
                                MakeNonReadOnly(readOnlyFile);
                            }
                            break;
                        case ReadOnlyFileHandling.WriteNonReadOnly:
                            // Except compares references, so only the exact IAutosarProjectFile
                            // instances found read-only above are removed from the write set.
                            files = files.Except(readOnlyFiles);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(readOnlyFileHandling), readOnlyFileHandling, null);
                    }
                }

                bool result = true;
                // When every file was skipped as read-only, nothing is written and the result
                // stays true.
                if (files.Any())
                {
                    using (MiscTools.UseAsContext(AutosarSerializerMessages.PrepareWritingAutosarProjectFilesMessage().Submit()))
                    {
                        try
                        {
                            result = SaveAutosarProjectFilesInternal(files, requestConfirmation);
                        }
                        finally
                        {
                            // The cached read/write directory state is cleared after every write
                            // attempt, including one that threw.
                            ReadWriteDirectories.ClearAll();
                        }
                    }
                }

                // The warning lists the skipped files whenever read-only files were left
                // unwritten, whether the user chose this or it came from the preference.
                if (readOnlyFiles.Length != 0 && readOnlyFileHandling == ReadOnlyFileHandling.WriteNonReadOnly)
                {
                    RawMessage message = AutosarSerializerMessages.UnwrittenReadOnlyFilesWarningMessage();
                    foreach (IAutosarProjectFile readOnlyFile in readOnlyFiles)
                    {
                        message.AddChild(AutosarSerializerMessages.GenericInfoMessage(readOnlyFile.Uri.Value));
                    }

                    var submittedMessageAdapter = message.Submit();

                    if (!oneTimeHandling)
                        submittedMessageAdapter.ShowDetails().Display();
                }
                return result;
            }
        }

        private bool SaveAutosarProjectFilesInternal(IEnumerable<IAutosarProjectFile> files, RequestConfirmation requestConfirmation)
        {
            ErrorContext errContext = new ErrorContext(this);

            var writtenFiles = new WrittenAutosarProjectFiles(files, errContext);
            // Every path must resolve and every target schema must be valid before any temp
            // directory is created; otherwise nothing is touched.
            if (writtenFiles.Any(f => !f.ResolvePath()))
            {
                return false;
            }
            if (writtenFiles.Any(f => !f.IsTargetSchemaVersionValid()))
            {
                return false;
            }

            foreach (var file in writtenFiles)
            {
                // Each file gets its temp directory before any root is serialized. Finish below
                // then moves the prepared output into place.
                file.CreateTempDirectory();
            }

            // Before proceeding, sort the AutosarProjectFiles by present Autosar roots
            bool success = true;
            var sortedFilesPerRoot = GetFilesSortedByRoot<WrittenAutosarProjectFile, WrittenAutosarProjectFiles>(writtenFiles);

            // One step per AUTOSAR root plus two for preparing and writing. For example, 2 roots
            // give a maximum of 4: index 1 is preparing, 2 and 3 are the roots, and the write is
            // reported at 3.
            var progressBarSettings = ProgressBarSettings.Create(Properties.Resources.DialogTitleAutosarProjectFileProgress, 0, sortedFilesPerRoot.Count + 2 /*prepare and write*/);
            double index = 1 /*prepare*/;
            try
            {
                using (var supervisor = new ProgressBarHelper(progressBarSettings))
                {
                    // Target directories are created up front so that Finish does not fail on a
                    // missing folder.
                    foreach (var file in writtenFiles)
                    {
                        FileTools.CreateDirectoryForFilePath(file.ResolvedFilePath);
                    }

                    // iterate through each autosarRoot
                    foreach (KeyValuePair<IAutosar, WrittenAutosarProjectFiles> autosarRootFiles in sortedFilesPerRoot)
                    {
                        supervisor.ReportProgress(
                                                  string.Format(
                                                                Properties.Resources
                                                                    .ProgressDialogTextPreparingAutosarProjectFilesOf,
                                                                GetName(autosarRootFiles.Key)),
                                                  index);
                        success = SaveAutosarProjectFilesOfAutosarRoot(autosarRootFiles.Key, autosarRootFiles.Value, errContext);
                        if (!success)
                        {
                            break;
                        }

                        index++;
                        supervisor.ReportProgress(index);
                    }
                }

                // Issues are only collected after all roots were serialized successfully. A
                // failure in any root skips the overview dialog and Finish, so no target file is
                // replaced.
                if (success)
                {
                    foreach (var writtenFile in writtenFiles)
                    {
                        writtenFile.CheckForIssues();
                    }

                    bool doChange;
                    switch (requestConfirmation)
                    {
                        case RequestConfirmation.IfIssuesExisting:
                            doChange = writtenFiles.Any(f => f.Issues.Any());
                            break;
                        case RequestConfirmation.Always:
                            doChange = true;
                            break;
                        case RequestConfirmation.Never:
                            doChange = false;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(requestConfirmation), requestConfirmation, null);
                    }

                    if (doChange)
                    {
                        var viewModel = new OverviewDialogViewModel(writtenFiles, ProcessType.Write);
                        bool? dialogResult = DialogManagerComponentAccess.DialogManager.ShowDialog(viewModel, null, true);
                        // A dialog closed without an answer (null) is treated the same as Cancel.
                        if (dialogResult == null || dialogResult == false)
                        {
                            AutosarSerializerMessages.AutosarProjectFileWritingCanceledByUserMessage().Submit();
                            return false;
                        }
                    }

                    using (var dynamicProgressIndicator = new ProgressBarHelper(progressBarSettings))
                    {
                        dynamicProgressIndicator.ReportProgress(Properties.Resources.ProgressDialogTextWritingAutosarProjectFiles, index);
                        // Finish is the only step that writes the real target files, and it runs
                        // only after confirmation.
                        foreach (var file in writtenFiles)
                        {
                            file.Finish();
                        }

                        AutosarSerializerMessages.WritingAutosarProjectFilesFinishedSuccessfullyMessage().Submit();
                    }
                }

                return success;
            }
            catch (Exception e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                errContext
                    .SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileWriteErrorMessage(e.Message))
                    .Display(true);
                if (AutosarSerializerComponent.UnitTest)
                    throw; // hide it from the GUI to let the UnitTests fail
            }
            return false;
        }

        /// <summary>
        /// Clears the read-only flag on the main file, its .ctlg and its diagram files. A failure
        /// is reported as an error message and not rethrown, so the save goes on and may later fail
        /// on that file.
        /// </summary>
        private static void MakeNonReadOnly(IAutosarProjectFile readOnlyFile)
        {
            string resolvedFilePath = FileTools.BuildFilePath(readOnlyFile.Uri.Value, readOnlyFile.GetProject());

            try
            {
                foreach (FileInfo assocFile in GetAutosarProjectFileAssociatedFiles(resolvedFilePath))
                {
                    if (assocFile.Exists && assocFile.IsReadOnly)
                    {
                        assocFile.IsReadOnly = false;
                        AutosarSerializerMessages.RemovedReadOnlyFlagInfoMessage(assocFile.FullName).Submit();
                    }
                }
            }
            catch (Exception e)
            {
                AutosarSerializerMessages
                    .GenericErrorMessage(string.Format(Properties.Resources.ErrorMessageCouldNotRemoveReadOnlyFlag, resolvedFilePath, e.Message)).Submit();
            }
        }

        /// <summary>
        /// Default files and unresolvable paths are never treated as read-only. Any exception while
        /// probing the files also yields false.
        /// </summary>
        private static bool IsReadOnly(IAutosarProjectFile autosarProjectFile)
        {
            if (autosarProjectFile.IsDefaultFile || !FileTools.TryBuildFilePath(autosarProjectFile.Uri.Value, autosarProjectFile.GetProject(), out string resolvedFilePath))
            {
                return false;
            }

            bool result = false;
            try
            {
                foreach (FileInfo assocFile in GetAutosarProjectFileAssociatedFiles(resolvedFilePath))
                {
                    // Stops at the first associated file that exists and is read-only. Files that
                    // do not exist never count.
                    result = assocFile.Exists && assocFile.IsReadOnly;
                    if (result)
                    {
                        break;
                    }
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Lazily yields the main file, then "&lt;path&gt;.ctlg", then every
        /// "&lt;name&gt;+*.diagram" in the same directory. For "C:\p\Ecu.arxml" that is
        /// "C:\p\Ecu.arxml.ctlg" and files such as "C:\p\Ecu+Main.diagram". Because enumeration is
        /// lazy, ValidatePath throws only when the consumer reaches that item.
        /// </summary>
        private static IEnumerable<FileInfo> GetAutosarProjectFileAssociatedFiles(string resolvedPath)
        {
            FileHelper.ValidatePath(resolvedPath);

            yield return new FileInfo(resolvedPath);
            FileHelper.ValidatePath(resolvedPath + ".ctlg");

            yield return new FileInfo(resolvedPath + ".ctlg");
            string directoryName = Path.GetDirectoryName(resolvedPath);
            // When the directory does not exist there are no diagram files to list, and GetFiles
            // would throw.
            if (!Directory.Exists(directoryName))
                yield break;
            foreach (var diagramFile in Directory.GetFiles(directoryName, Path.GetFileNameWithoutExtension(resolvedPath) + "+*.diagram"))
            {
                FileHelper.ValidatePath(diagramFile);
                yield return new FileInfo(diagramFile);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "unchanged from PNIL code.")]
        internal bool SaveAutosarProjectFilesOfAutosarRoot(IAutosar autosarRoot, [NotNull] List<WrittenAutosarProjectFile> files, ErrorContext errContext)
        {
            // The caller must pass a non-empty list whose files all belong to autosarRoot;
            // GetFilesSortedByRoot builds exactly such lists.
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }
            if (files.Count == 0)
            {
                throw new ArgumentException(@"'files' argument must not be empty");
            }
            if (files.Any(file => file.Entity.RootAutosar != autosarRoot))
            {
                throw new ArgumentException(@"One or more objects in the 'files' argument are not compatible to the 'autosarRoot' argument.");
            }

            return AutosarProjectFileWriter.SaveAutosarProjectFiles(files, autosarRoot, errContext);
        }

        #endregion

        #region Autosar Persistence

        /// <summary>
        /// Weak references let created settings be collected while still making it possible to
        /// clear project references from the ones that are alive when the project closes.
        /// </summary>
        private readonly List<WeakReference> createdImportExportSettings = new List<WeakReference>();

        /// <summary>
        /// Gets new import settings.
        /// </summary>
        /// Return the import settings.
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Caching a new setting is not acceptable to be invoked by a property.")]
        public IImportSettings GetNewImportSettings()
        {
            var settings = new ImportSettings();
            createdImportExportSettings.Add(new WeakReference(settings));
            return settings;
        }

        /// <summary>
        /// Gets new export settings.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Caching a new setting is not acceptable to be invoked by a property.")]
        public IExportSettings GetNewExportSettings()
        {
            var settings = new ExportSettings();
            createdImportExportSettings.Add(new WeakReference(settings));
            return settings;
        }

        /// <summary>
        /// Checks whether a persistence element is contained in an AUTOSAR file.
        /// </summary>
        /// <param name="element">The persistence element that is searched in the file.</param>
        /// <param name="file">The file in which the element is searched.</param>
        /// <returns>True if the element is found in the specified file, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool IsElementContainedInFile(IPackageableElement element, string file)
        {
            XElement foundElement;
            return IsElementContainedInFile(element, file, out foundElement);
        }

        /// <summary>
        /// Checks whether a persistence element is contained in an AUTOSAR file.
        /// </summary>
        /// <param name="element">The persistence element that is searched in the file.</param>
        /// <param name="file">The file in which the element is searched.</param>
        /// <param name="foundElement">The AUTOSAR element, which is the serialization of the AUTOSAR 3 element. It containes an external reference to the corresponding model element.</param>
        /// <returns>True if the element is found in the specified file, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool IsElementContainedInFile(IPackageableElement element, string file, out XElement foundElement)
        {
            foundElement = null;

            try
            {
                return AutosarXmlSearcher.TryFindElement(
                    XDocument.Load(FileTools.BuildFilePath(file, GetProject())),
                    element, out foundElement,
                    new[] { XmlTools.TypeToXmlTypeString(element.GetType()) });
            }
            catch (Exception ex)
            {
                AutosarSerializerMessages.GenericErrorMessage(ex.Message).Submit();
            }

            return false;
        }

        /// <summary>
        /// Checks whether an AUTOSAR file is an ECU configuration AUTOSAR file.
        /// </summary>
        /// <param name="fileName">The AUTOSAR file being checked.</param>
        /// <param name="ecuConfigName">The associated <see cref="IEcuConfiguration" />; only present if the file is an ECU configuration AUTOSAR file.</param>
        /// <param name="system">The associated <see cref="ISystem" />; only present if the file is an ECU configuration AUTOSAR file.</param>
        /// <param name="ecu">The associated <see cref="IEcuInstance" />; only present if the file is an ECU configuration AUTOSAR file.</param>
        /// <returns>True if it is an ECU configuration AUTOSAR file, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool IsEcuConfigurationFile(string fileName, out string ecuConfigName, out string system, out string ecu)
        {
            string ecuc;
            return XmlTools.IsEcuConfigurationFile(fileName, GetProject(), out ecuConfigName, out system, out ecu, out ecuc);
        }

        /// <summary>
        /// Gets a list of referenced elements from a list of source elements.
        /// </summary>
        /// <param name="sourceElements">The source elements being queried for referenced elements.</param>
        /// <param name="options">The setting to use during the search.</param>
        /// <returns>The referenced elements being found.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public IList<IPackageableElement> GetReferencedElements(
            IEnumerable<IPackageableElement> sourceElements, ReferenceSearchOptions options)
        {
            var searcher = new Internal.ReferenceSearcher(sourceElements, options.TreatImplementationAsPartOfInternalBehavior, options.LimitToOneAutosarRoot);
            return searcher.GetReferencedElements();
        }

        #region Error manamagement

        private SubmittedMessageAdapter lastError;

        /// <summary>
        /// Gets the last error.
        /// </summary>
        /// Return last error as message.
        public SubmittedMessageAdapter GetLastError()
        {
            return lastError;
        }

        private void ResetLastError()
        {
            lastError = null;
        }

        private void SetLastError(SubmittedMessageAdapter errorMessage)
        {
            this.lastError = errorMessage;
        }

        /// <summary>
        /// Constructing an ErrorContext clears the part's last error, and each error it submits
        /// becomes the new last error. A null parent records nothing, which the schema conversion
        /// calls rely on.
        /// </summary>
        internal class ErrorContext
        {
            private readonly AutosarSerializerPart parent;

            public ErrorContext(AutosarSerializerPart parent)
            {
                this.parent = parent;
                if (parent != null)
                    parent.ResetLastError();
            }

            public SubmittedMessageAdapter SubmitErrorMessage(RawMessage message)
            {
                var submitted = message.Submit();
                if (parent != null)
                    parent.SetLastError(submitted);
                return submitted;
            }
        }
        #endregion

        /// <summary>
        /// Exports a persistence element from the model into an AUTOSAR file with the default settings.
        /// </summary>
        /// <param name="exportSettings">The settings used for the export.</param>
        /// <returns>True if the element was successfully exported to the specified file, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool ExportElements(IExportSettings exportSettings)
        {
            ErrorContext errContext = new ErrorContext(this);

            // In silent mode no context message is pushed; the finally block below skips the
            // removal the same way.
            if (!exportSettings.SilentMode)
                AutosarSerializerMessages.PreparingExportMessage().Submit()?.SetAsContext();

            try
            {
                exportSettings.CheckSettings();
                bool result = AutosarExporter.Export((ExportSettings) exportSettings, errContext);

                // Without the referenced-element option, the result of the main export is returned
                // as is.
                if (!exportSettings.ExportReferencedElementsFromProjectRootAutosar)
                    return result;

                // The referenced project elements are exported only after the main export
                // succeeded; a failed main export ends at return false below.
                if (result)
                {
                    return ExportReferencedProjectElements((ExportSettings) exportSettings, errContext);
                }
            }
            catch (Exception e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                string path;
                // The resolved path is added to the error text only when the file path is set and
                // can be resolved against the project.
                if (exportSettings.FilePath != null && FileTools.TryBuildFilePath(exportSettings.FilePath, ((ExportSettings) exportSettings).Project, out path))
                {
                    errContext
                        .SubmitErrorMessage(AutosarSerializerMessages.ExportErrorMessage(string.Format("{0}" +
                                                                                                        Environment.NewLine +
                                                                                                        "(Path: {1})",
                                                                                                        e.Message, path)))
                        .Display(true); // prevent suppression by licensing
                }
                else
                {
                    errContext
                        .SubmitErrorMessage(AutosarSerializerMessages.ExportErrorMessage(e.Message))
                        .Display(true); // prevent suppression by licensing
                }

                if (AutosarSerializerComponent.UnitTest)
                    throw; // hide it from the GUI to let the UnitTests fail
            }
            finally
            {
                // The context pushed at the start is removed here under the same SilentMode
                // condition, so pushes and removals stay paired.
                if (!exportSettings.SilentMode)
                    ServiceProvider.TryGetService<IMessageForwarder>().RemoveContext();
            }

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        private bool ExportReferencedProjectElements(ExportSettings exportSettings, ErrorContext errContext)
        {
            if (!exportSettings.SilentMode)
                AutosarSerializerMessages.ExportingReferencedProjectElementsMessage().Submit()?.SetAsContext();

            try
            {
                return ExportReferencedProjectElementsInternal(exportSettings, errContext);
            }
            finally
            {
                if (!exportSettings.SilentMode)
                    ServiceProvider.TryGetService<IMessageForwarder>().RemoveContext();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        private bool ExportReferencedProjectElementsInternal(ExportSettings ecuConfExportSettings, ErrorContext errContext)
        {
            var project = GetProject();
            var projectRootExportSettings = (ExportSettings)GetNewExportSettings();
            projectRootExportSettings.CopyFrom(ecuConfExportSettings);
            // Turned off on the copy so that exporting the referenced project elements does not
            // start another referenced-element export.
            projectRootExportSettings.ExportReferencedElementsFromProjectRootAutosar = false;
            projectRootExportSettings.ShowExportDialog = false;
            projectRootExportSettings.AutosarRoot = project.RootAUTOSAR.Value;

            // The referenced elements go into a sibling file named after the ECU configuration
            // file with ".Source" before the extension. For example, "C:\out\Ecu.arxml" becomes
            // "C:\out\Ecu.Source.arxml".
            string filePath = FileTools.BuildFilePath(ecuConfExportSettings.FilePath, project);
            string extension = Path.GetExtension(filePath);
            string dir = Path.GetDirectoryName(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath);
            projectRootExportSettings.FilePath = Path.Combine(dir, name + ".Source" + extension);

            var ecuConfAllElements = ecuConfExportSettings.AllExportedElements.ToList();
            var ecuConfAllPackages = ecuConfExportSettings.AllExportedPackages.ToList();

            // determine referenced elements of ECUC value collection and the System it references
            var referencedEcucRootElements = new List<IPackageableElement>(ecuConfAllElements);
            // The cast assumes the exported root is an IEcuConfiguration;
            // SetRecentlyUsedExportSettings only turns this flag on for such roots. The cast
            // throws for any other root.
            var system = ((IEcuConfiguration)ecuConfExportSettings.AutosarRoot).SourceSystemRef.Value;
            if (ecuConfExportSettings.EcucValueCollectionExported && system != null)
                referencedEcucRootElements.Add(system);

            IList<IPackageableElement> referencedEcucElements =
                new ReferenceSearcher(referencedEcucRootElements, projectRootExportSettings.ExportImplementations, false).GetReferencedElements();

            // Also add the system to the list of total referenced elements
            if (ecuConfExportSettings.EcucValueCollectionExported && system != null && !referencedEcucElements.Contains(system))
                referencedEcucElements.Add(system);

            // Both maps are keyed by AUTOSAR path. The first covers everything already in the ECU
            // configuration export, including owning packages; the second covers what the source
            // export would contain.
            var allEcucElementsRecursive = GetElementsAndPackages(ecuConfAllElements, ecuConfAllPackages);
            var remainingRefElemRecursive = GetElementsAndPackages(referencedEcucElements, Enumerable.Empty<IARPackage>());

            var foundDuplicates = new Dictionary<string, IReferrable[]>();

            // search for same paths
            foreach (var remainingRefElem in allEcucElementsRecursive)
            {
                string remainingRefElemPath = remainingRefElem.Key;
                var elemException = remainingRefElem.Value;
                IReferrable elemExport;
                if (remainingRefElemRecursive.TryGetValue(remainingRefElemPath, out elemExport))
                {
                    // found exact path of an existing element
                    if (!(elemException is IARPackage && elemExport is IARPackage))
                    {
                        // ignore duplicated packages also in ECU config and source export
                        foundDuplicates[remainingRefElemPath] = new [] { elemException, elemExport };
                    }
                }
            }

            if (foundDuplicates.Any())
            {
                var msg = AutosarSerializerMessages.EcuConfigurationDuplicateElementPathsMessage();
                foreach (KeyValuePair<string, IReferrable[]> foundDuplicate in foundDuplicates)
                {
                    // Value[1] is the element from the source export and Value[0] is the one from
                    // the ECU configuration export.
                    msg.AddChild(AutosarSerializerMessages.EcuConfigurationDuplicatePathInfoMessage(foundDuplicate.Key, foundDuplicate.Value[1], foundDuplicate.Value[0], (IEcuConfiguration)ecuConfExportSettings.AutosarRoot));
                }

                // Only an explicit Yes continues; any other answer cancels the export, records it
                // as the last error and returns false.
                if (msg.Submit().SetDefaultButton(DialogResultCode.Yes).Display().DialogResult !=
                    DialogResultCode.Yes)
                {
                    errContext.SubmitErrorMessage(AutosarSerializerMessages.ExportCanceledByUserMessage());
                    return false;
                }
            }

            // use "pruned" Packages/Elements lists to export
            projectRootExportSettings.Packages.Clear();
            projectRootExportSettings.Elements.Clear();
            foreach (var elem in referencedEcucElements)
            {
                projectRootExportSettings.Elements.Add(elem);
            }

            return ExportElements(projectRootExportSettings);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "All cases checked.")]
        private IDictionary<string, IReferrable> GetElementsAndPackages(IList<IPackageableElement> packageableElements, IEnumerable<IARPackage> packages)
        {
            // Later writes overwrite earlier ones for the same path. Packages go in first, then
            // the owning packages of each element, and the elements last, so an element wins over
            // a package with the same path.
            Dictionary<string, IReferrable> resultingElementPaths = new Dictionary<string, IReferrable>();


            foreach (var package in packages)
            {
                resultingElementPaths[package.AUTOSARPathName] = package;
            }

            foreach (var packageableElement in packageableElements)
            {
                foreach (var owningPackage in packageableElement.GetOwningPackages())
                {
                    resultingElementPaths[owningPackage.AUTOSARPathName] = owningPackage;
                }
            }


            foreach (var packageableElement in packageableElements)
            {
                resultingElementPaths[packageableElement.AUTOSARPathName] = packageableElement;
            }

            return resultingElementPaths;
        }

        /// <summary>
        /// Export persistence packages and elements from the model into an AUTOSAR file with GUI interaction.
        /// </summary>
        /// <param name="packages">The packages that will be pre-selected in the export dialog.</param>
        /// <param name="elements">The persistence elements that will preselected in the export dialog.</param>
        /// <param name="autosarRoot">The AUTOSAR that will be pre-selected for the export.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public void ExportElementsUserDriven(
            List<IARPackage> packages, List<IPackageableElement> elements, IAutosar autosarRoot = null)
        {
            using (UserTransactionManager.CreateTransaction("Export(AutosarSerializer)", Properties.Resources.ExportTransaction))
            {
                IExportSettings exportSettings = GetNewExportSettings();

                packages = packages ?? new List<IARPackage>();
                elements = elements ?? new List<IPackageableElement>();

                packages.ForEach(exportSettings.Packages.Add);
                elements.ForEach(exportSettings.Elements.Add);

                if (autosarRoot != null)
                {
                    exportSettings.AutosarRoot = autosarRoot;
                }

                // Override defaults
                SetRecentlyUsedExportSettings(exportSettings);

                // Export with user interaction
                ExportElements(exportSettings);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        private void SetRecentlyUsedExportSettings(IExportSettings exportSettings)
        {
            // The file path is cleared and the export dialog is forced on, so the user always
            // picks the target file.
            exportSettings.FilePath = string.Empty;
            exportSettings.SchemaVersion = Properties.Settings.Default.SchemaVersion;
            exportSettings.ExportReferencedElements = Properties.Settings.Default.ExportReferencedElements;
            exportSettings.ExportImplementations = Properties.Settings.Default.SearchReferencedImplementations;
            exportSettings.ExportDiagrams = Properties.Settings.Default.ExportDiagrams;
            exportSettings.ExportCatalog = Properties.Settings.Default.ExportCatalog;
            exportSettings.ShowExportDialog = true;

            // if the top-level AUTOSAR is an Ecu Config set exportSettings.ExportReferencedElementsInECU
            if (exportSettings.AutosarRoot is IEcuConfiguration)
            {
                exportSettings.ExportReferencedElementsFromProjectRootAutosar = Properties.Settings.Default.ExportReferencedElementsFromProjectRootAutosar;
            }
        }

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file and makes the model elements contain their values.
        /// This method will set <see cref="AutosarProjectFile"/> handling automatically off. 
        /// </summary>
        /// 
        /// <param name="importSettings">The settings used for the import.</param>
        /// <returns>True if the elements were successfully imported from the file into the model, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool ImportElements(IImportSettings importSettings)
        {
            ErrorContext errContext = new ErrorContext(this);

            // The context message is pushed only when all messages are shown, and the finally
            // block removes it under the same condition.
            if (importSettings.MessageLevel.ShowAllMessages())
            {
                // A null FilePaths list is shown as an empty list instead of throwing.
                var msg = AutosarSerializerMessages.PreparingImportMessage(string.Join(", ", importSettings.FilePaths ?? Enumerable.Empty<string>())).Submit();
                if (msg != null)
                {
                    msg.SetAsContext();
                    ((ImportSettings)importSettings).RootMessage = msg;
                }
            }

            try
            {
                importSettings.CheckSettings();

                bool success = AutosarImporter.Import((ImportSettings)importSettings, errContext);

                // The duplicate-path display appears only for a successful interactive import
                // outside unit tests.
                if (!AutosarSerializerComponent.UnitTest && importSettings.MessageLevel.ShowAllMessages() && success)
                {
                    MiscTools.DisplayDuplicatePaths(false);
                }
                return success;
            }
            catch (Internal.Exceptions.ExceptionWithElementInformationException e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                if (e.InnerException is StringTooLongException)
                {
                    errContext
                        .SubmitErrorMessage(AutosarSerializerMessages.ImportErrorWithElementInformationMessage(Properties.Resources.ErrorMessageStringTooLong, e.FilePath, e.AutosarPath))
                        .Display(true);
                }
                else
                {
                    errContext
                        .SubmitErrorMessage(AutosarSerializerMessages.ImportErrorWithElementInformationMessage(e.InnerException.Message, e.FilePath, e.AutosarPath))
                        .Display(true);
                }

                if (AutosarSerializerComponent.UnitTest)
                    throw; // it is important to pass this to the calling layer, as it indicates a real problem in the input. Otherwise the UnitTests may not stop, thogh there was a problem
            }
            catch (Internal.Exceptions.ExceptionWithFilePathException e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                if (e.InnerException is StringTooLongException)
                {
                    errContext
                        .SubmitErrorMessage(AutosarSerializerMessages.ImportErrorWithFilePathMessage(Properties.Resources.ErrorMessageStringTooLong, e.FilePath))
                        .Display(true);
                }
                else
                {
                    errContext
                        .SubmitErrorMessage(AutosarSerializerMessages.ImportErrorWithFilePathMessage(e.InnerException.Message, e.FilePath))
                        .Display(true);
                }

                if (AutosarSerializerComponent.UnitTest)
                    throw; // it is important to pass this to the calling layer, as it indicates a real problem in the input. Otherwise the UnitTests may not stop, thogh there was a problem
            }
            catch (Exception e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                errContext
                    .SubmitErrorMessage(AutosarSerializerMessages.ImportErrorMessage(e.Message))
                    .Display(true);

                if (AutosarSerializerComponent.UnitTest)
                    throw; // it is important to pass this to the calling layer, as it indicates a real problem in the input. Otherwise the UnitTests may not stop, thogh there was a problem
            }
            finally
            {
                if (importSettings.MessageLevel.ShowAllMessages())
                {
                    ServiceProvider.TryGetService<IMessageForwarder>().RemoveContext();
                }
            }
            return false;
        }
        /// <summary>
        /// Invokes post-processing actions based on the imported elements.
        /// Examples for post-processing actions include automatic definition assignments for imported ECU configurations.
        /// </summary>
        /// 
        /// <param name="ecuConfiguration">The ECU configuration to which the elements were imported</param>
        /// 
        /// <param name="elements">The imported elements</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public void ProcessImportedElements(IEcuConfiguration ecuConfiguration, IList<IARObject> elements)
        {
            // A null or empty list returns before the module definition auto-assignment as well.
            if (elements == null || !elements.Any())
                return;

            foreach (var element in elements)
            {
                var ecucModule = element as IEcucModuleConfigurationValues;
                // Module configurations whose short name starts with "inactive_" are not added to
                // the value collection.
                if (ecucModule != null && !ecucModule.ShortName.Value.StartsWith("inactive_"))
                {
                    var vc = ecuConfiguration.EcucValueCollectionRef.Value;

                    // A module is added only when no existing entry already references it, so
                    // importing the same module again does not create a second reference.
                    if (vc != null && !vc.EcucValues.Any(mcvr => mcvr.EcucModuleConfigurationValuesRef.Value != null && mcvr.EcucModuleConfigurationValuesRef.Value.Equals(ecucModule)))
                    {
                        vc.EcucValues.AddNew().EcucModuleConfigurationValuesRef.Set(ecucModule);
                    }
                }

                // Add missing prototypes from import to ECU Extract

                var blueprint = element as ISwComponentType;

                if (blueprint != null)
                {
                    var swcType = blueprint as ITypeTref;

                    // Compositions are never added as prototypes to the root composition; only
                    // component types that are ITypeTref are.
                    if (swcType != null && !(blueprint is ICompositionSwComponentType))
                    {
                        var ecuExtract = ecuConfiguration.EcuExtractSystemRef.Value;

                        if (ecuExtract != null)
                        {
                            var rootSwComposition = ecuExtract.GetRootSoftwareCompositionTref();
                            if (rootSwComposition != null)
                            {
                                // A prototype is added only when no component of the root
                                // composition already has this type.
                                if (!rootSwComposition.Components.Select(c => c.TypeTref.Value).Contains(swcType))
                                {
                                    string componentName = blueprint.ShortName.Value;
                                    var components = rootSwComposition.Components.Select(c => c.ShortName.Value).ToList();
                                    string baseComponentName = componentName;
                                    int nameIndex = 0;

                                    // The short name is made unique by appending a counter. For
                                    // example, with "Swc" and "Swc1" already used, the new
                                    // prototype is named "Swc2".
                                    while (components.Contains(componentName))
                                    {
                                        componentName = baseComponentName + ++nameIndex;
                                    }

                                    var newComponent = rootSwComposition.Components.AddNew();

                                    newComponent.ShortName.Set(componentName);
                                    newComponent.TypeTref.Set(swcType);
                                }
                            }
                        }
                    }
                }
            }

            AutoAssignModuleDefinitions(elements);
        }

        /// <summary>
        /// Invokes post-processing actions based on the imported elements for a VEcu.
        /// Examples for post-processing actions include automatic definition assignments for imported ECU configurations.
        /// </summary>
        /// <param name="codeBasedVEcu">The ECU configuration to which the elements were imported</param>
        /// <param name="elements">The imported elements</param>
        public void ProcessImportedElements(IClassicVEcu codeBasedVEcu, IList<IARObject> elements)
        {
            AutoAssignModuleDefinitions(elements);
        }

        /// <summary>
        /// Automatically assigns module definitions for imported module configurations if the definitions
        /// are available in classic platform.
        /// </summary>
        /// <param name="elements">The imported AUTOSAR elements</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        private void AutoAssignModuleDefinitions(IList<IARObject> elements)
        {
            // Only module configuration values take part; with none, no message or progress bar is
            // created.
            var moduleConfigurations = new List<IEcucModuleConfigurationValues>(elements.OfType<IEcucModuleConfigurationValues>());
            if (moduleConfigurations.Count == 0)
                return;

            var messageUserOverridenPreference = AutosarSerializerMessages.AutoAssigningImportedModuleConfigurations(moduleConfigurations.Count).Submit();
            // This progress bar reports only text; the 0 to 100 range is not stepped here.
            var progressBarSettings = ProgressBarSettings.Create(Properties.Resources.DialogTitleDefinitionAssignment, 0, 100, 1, false, true);
            using (MiscTools.UseAsContext(messageUserOverridenPreference))
            using (var supervisor = new ProgressBarHelper(progressBarSettings))
            {
                supervisor.ReportProgress(messageUserOverridenPreference.MessageText);
                var autoAssignmentResults = EcuConfigurationManagerComponentAccess.EcuConfigurationManager.AutoAssignDefinitions(moduleConfigurations);
                // Up to three parts are joined: failed assignments, performed assignments, and
                // modules that already had a definition. Each part is added only when its count is
                // above zero.
                var successMessages = new List<string>(3);

                // Count the number of moduleConfigurations which could not get a definition assigned
                if (autoAssignmentResults.Any(r => r.FailureReason != null))
                { 
                    // Show if any moduleConfigurations could not get a definition and create the string for that
                    successMessages.Add(string.Format(Properties.Resources.MessageAutoAssignCouldNotAssign, autoAssignmentResults.Count(r => r.FailureReason != null)));
                }

                if (autoAssignmentResults.Any(r => r.AssignmentPerformed))
                {
                    // Show how many moduleConfigurations configurations got a definition and create the string for that
                    successMessages.Add(string.Format(Properties.Resources.MessageAutoAssignAssignedDefinition, autoAssignmentResults.Count(r => r.AssignmentPerformed)));
                }

                if (autoAssignmentResults.Any(r => !r.NeededAssignment))
                {
                    // Show how many moduleConfigurations already had a definition assigned and create the string for that
                    successMessages.Add(string.Format(Properties.Resources.MessageAutoAssignAlreadyHadDefinition, autoAssignmentResults.Count(r => !r.NeededAssignment)));
                }
               
                AutosarSerializerMessages.AutoAssignedImportedModuleConfigurations(string.Join(" ", successMessages)).Submit();
            }
        }

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file with GUI interaction.
        /// An empty collection will be returned if for any reason the import operation was unsuccessful.
        /// This method will set <see cref="AutosarProjectFile"/> handling automatically off. 
        /// </summary>
        public void ImportElementsUserDriven()
        {
            ImportElementsUserDriven((string[])null);
        }

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file with GUI interaction.
        /// An empty collection will be returned if for any reason the import operation was unsuccessful.
        /// This method will set <see cref="AutosarProjectFile"/> handling automatically off. 
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        public void ImportElementsUserDriven(IAutosar autosarRoot)
        {
            ImportElementsUserDriven(autosarRoot, (string[])null);
        }

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file with GUI interaction.
        /// This method will set <see cref="AutosarProjectFile"/> handling automatically off. 
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        /// <param name="importSettings">(Out) the settings that were used for the import (useful to access the newly created elements).</param>
        /// <returns>True if the importing operation has completed successfully, false if it was canceled by the user.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        public bool ImportElementsUserDriven(IAutosar autosarRoot, out IImportSettings importSettings)
        {
            return ImportElementsUserDriven(autosarRoot, null, out importSettings);
        }

        /// <summary>
        /// Imports persistence elements from given AUTOSAR files with GUI interaction when files exists. Else will open a file-selecting dialog.
        /// </summary>
        /// <param name="files">An absolute or a relative path to the AUTOSAR file that will be used. (Use Environment.CurrentDirectory for relative paths.) If no file is given the user will be asked to select a file via dialog.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        public void ImportElementsUserDriven(string[] files)
        {
            IAutosar root;
            // Reading the root AUTOSAR is wrapped in its own transaction, which is closed before
            // the import opens its own.
            using (UserTransactionManager.CreateTransaction("GetRootAUTOSAR(AutosarSerializer)", string.Empty, default(UserTransactionType)))
            {
                root = GetProject().RootAUTOSAR.Value;
            }
            ImportElementsUserDriven(root, files);
        }

        /// <summary>
        /// Imports persistence elements from given AUTOSAR files with GUI interaction when files exists. Else will open a file-selecting dialog.
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        /// <param name="files">An absolute or a relative path to the AUTOSAR file that will be used. (Use Environment.CurrentDirectory for relative paths.) If no file is given the user will be asked to select a file via dialog.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        public void ImportElementsUserDriven(IAutosar autosarRoot, string[] files)
        {
            IImportSettings importSettings;
            ImportElementsUserDriven(autosarRoot, files, out importSettings);
        }

        /// <summary>
        /// Imports persistence elements from given AUTOSAR files with GUI interaction when files exists. Else will open a file-selecting dialog.
        /// This method will set <see cref="AutosarProjectFile"/> handling automatically off. 
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        /// <param name="files">An absolute or a relative path to the AUTOSAR file that will be used. (Use Environment.CurrentDirectory for relative paths.) If no file is given the user will be asked to select a file via dialog.</param>
        /// <param name="importSettings">(Out) the settings that were used for the import (useful to access the newly created elements).</param>
        /// <returns>True if the importing operation has completed successfully, false if it was canceled by the user via the import dialog.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As described in the description.")]
        public bool ImportElementsUserDriven(IAutosar autosarRoot, string[] files, out IImportSettings importSettings)
        {
            importSettings = null;
            using (UserTransactionManager.CreateTransaction("Import(AutosarSerializer)", Properties.Resources.ImportTransaction))
            {
                if (files == null)
                {
                    OpenFileDialogConfiguration dialogConfiguration = FileTools.GetDefaultOpenFileDialogConfiguration(true);
                    OpenFileDialogResult result = DialogManagerComponentAccess.DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.ImportExport, dialogConfiguration);
                    // The dialog result converts to false on cancel. In that case no settings are
                    // created and importSettings stays null.
                    if (!(bool)result)
                    {
                        // The file dialog has been canceled by the user.
                        return false;
                    }
                    files = result.FileNames;
                }
                // Recently used diagram and catalog options are applied after the caller's values,
                // so they override any defaults set by ImportSettings.
                importSettings = GetNewImportSettings();
                importSettings.FilePaths = files;
                importSettings.ShowImportDialog = true;
                importSettings.AutosarRoot = autosarRoot;

                SetRecentlyUsedImportSettings(importSettings);

                return ImportElements(importSettings);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        private void SetRecentlyUsedImportSettings(IImportSettings importSettings)
        {
            importSettings.ImportDiagrams = Properties.Settings.Default.ImportDiagrams;
            importSettings.ImportCatalog = Properties.Settings.Default.ImportCatalog;
            importSettings.ImportAllCatalogsFromDirectory = Properties.Settings.Default.ImportAllCatalogsFromDirectory;
        }

        /// <summary>
        /// Begins tweaked import mode. In this mode no change notifications are sent by the autosar domain model.
        /// During this mode some import functionality is not available and behaves different from the normal mode.
        /// In order to end this mode <see cref="EndBulkImport"/> has to be called when the target file is no longer needed.
        /// Conditional import options are not available in this mode and they will be ignored by the import call.
        /// Use this method only with complete knowledge of its effect on the autosar domain model.
        /// </summary>
        public void BeginBulkImport()
        {
            // Each BeginBulkImport needs a matching EndBulkImport.
            BulkImport.Begin();
        }

        /// <summary>
        /// Finishes the tweaked import functionality of <see cref="BeginBulkImport"/>.
        /// This method has no effect if it wasn't used before.
        /// </summary>
        public void EndBulkImport()
        {
            BulkImport.End();
        }

        /// <summary>
        /// Obtains a list of <see cref="AutosarSchemaVersion"/> elements, which represent the Autosar Schemas supported for the export of files.
        /// </summary>
        /// <returns>A list of <see cref="AutosarSchemaVersion"/> elements.</returns>
        public ArSchemas[] GetSupportedExportSchemas()
        {
            return AutosarCapability.GetSupportedExportSchemas();
        }

        /// <summary>
        /// Obtains a list of <see cref="AutosarSchemaVersion"/> elements, which represent the Autosar Schemas supported for the import of files.
        /// </summary>
        /// <returns>A list of <see cref="AutosarSchemaVersion"/> elements.</returns>
        public ArSchemas[] GetSupportedImportSchemas()
        {
            return AutosarCapability.GetSupportedImportSchemas();
        }

        /// <summary>
        /// Returns the default AUTOSAR version supported by the domain model and PNIL.
        /// </summary>
        /// <returns>The default AUTOSAR version.</returns>
        public ArSchemas GetDefaultSchemaVersion()
        {
            return AutosarCapability.GetDefaultSchemaVersion();
        }

        /// <summary>
        /// Parses the string representation of the schema version
        /// </summary>
        /// <param name="schemaVersion">The schema version in string representation</param>
        /// <returns>The schema converted to <see cref="AutosarSchemaVersion"/></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public ArSchemas ParseSchemaString(string schemaVersion)
        {
            return AutosarSchemaProvider.StringToSchemaVersion(schemaVersion);
        }

        /// <summary>
        /// Returns the name of the schema.
        /// </summary>
        /// <param name="schemaVersion">The schema version being represented</param>
        /// <returns>The string name.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public string GetSchemaName(ArSchemas schemaVersion)
        {
            return AutosarSchemaProvider.SchemaVersionToString(schemaVersion);
        }

        /// <summary>
        /// Returns the schema of the AUTOSAR file.
        /// </summary>
        /// <param name="filePath">The path to the AUTOSAR file</param>
        /// <returns>tThe <see cref="AutosarSchemaVersion" /> of the AUTOSAR file.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public ArSchemas RecognizeFileSchema(string filePath)
        {
            // FileShare.Read lets other readers keep the file open while the schema is recognized.
            using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return AutosarSchemaProvider.RecognizeSchema(fileStream);
            }
        }

        /// <summary>
        /// Converts an AUTOSAR file from one schema version to another. If possible, as much data as possible will be transferred.
        /// </summary>
        /// <param name="fromFile">The AUTOSAR file to be converted from.</param>
        /// <param name="toFile">The AUTOSAR file to be converted to.</param>
        /// <param name="fromVersion">The schema of the AUTOSAR file to be converted to.</param>
        /// <param name="toVersion">The schema of the AUTOSAR file to be converted from.</param>
        /// <returns>True if the conversion has been performed without any errors, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool ConvertAutosarFile(string fromFile, string toFile, ArSchemas fromVersion, ArSchemas toVersion)
        {
            // ErrorContext(null) records no last error on this part, so conversion errors do not
            // replace GetLastError.
            return AutosarSchemaConverter.ConvertFile(fromFile, toFile, fromVersion, toVersion, new ErrorContext(null), true);
        }

        /// <summary>
        /// Cleans up the file. Unreferenced elements and elements that are not part of the referenced packages will be removed.
        /// </summary>
        /// <param name="fromFile">The AUTOSAR file to be cleaned up.</param>
        /// <param name="toFile">The resulting file.</param>
        /// <returns>True if the cleaning has been performed without any errors, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool CleanRemovedElementsFromFile(string fromFile, string toFile)
        {
            return AutosarSchemaConverter.CleanRemovedElements(fromFile, toFile, fromFile, new ErrorContext(null), true);
        }

        /// <summary>
        /// Converts an AUTOSAR file from one schema version to another for project file migration. As much data as possible will be transferred. 
        /// In addition, all unneeded Adminitrative data like SdgObject and Admin-Data will be removed. 
        /// Furthermore, it assumes that the file already has the correct AUTOSAR root node namespace - preventing the regular conversion.
        /// </summary>
        /// <param name="fromFile">The AUTOSAR file to be converted from.</param>
        /// <param name="toFile">The AUTOSAR file to be converted to.</param>
        /// <param name="fromVersion">The schema of the AUTOSAR file to be converted to.</param>
        /// <param name="toVersion">The schema of the AUTOSAR file to be converted from.</param>
        /// <returns>True if the conversion has been performed without any errors, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool ConvertForProjectMigration(string fromFile, string toFile, ArSchemas fromVersion, ArSchemas toVersion)
        {
            SchemaConverterOutput outputFromSchemaConversion;
            if (!AutosarSchemaConverter.ConvertFile(fromFile, toFile, fromVersion, toVersion, new ErrorContext(null), out outputFromSchemaConversion, true, false))
            {
                return false;
            }
            SchemaConverterOutput outputFromElementRemover;
            // The cleanup runs in place on the converted file and receives the original file as a
            // reference. A failure here returns false, but the converted toFile stays on disk.
            if (!AutosarSchemaConverter.CleanRemovedElements(toFile, toFile, fromFile, new ErrorContext(null), out outputFromElementRemover, false, false))
            {
                return false;
            }

            var summaryMessage = AutosarSerializerMessages.MigratingAutosarDataMessage(AutosarSchemaProvider.SchemaVersionToShortString(fromVersion), AutosarSchemaProvider.SchemaVersionToShortString(toVersion));
            var mergedOutput = SchemaConverterOutput.Merge(new[] { outputFromSchemaConversion, outputFromElementRemover });
            if (mergedOutput.PerformedNonBreakingChanges)
            {
                summaryMessage.AddChild(AutosarSerializerMessages.ConvertedDataToEquivalentRepresentationMessage());
            }
            foreach (var breakingChangeMessage in mergedOutput.BreakingChangeMessages)
            {
                summaryMessage.AddChild(breakingChangeMessage);
            }
            if (mergedOutput.PerformedBreakingChanges)
            {
                summaryMessage.AddChild(AutosarSerializerMessages.ConverterRemovedDataWarningMessage());
            }
            // A summary is submitted only when at least one conversion note was added; a silent
            // migration leaves no message.
            if (summaryMessage.ChildMessages.Any())
            {
                summaryMessage.Submit();
            }
            return true;
        }

        #region ImportAutosarTemplates

        /// <summary>
        /// Imports AUTOSAR templates using a wizard and <see cref="ImportSettings"/>.
        /// </summary>
        public void ImportAutosarTemplates()
        {
            using (UserTransactionManager.CreateTransaction("ImportAutosarTemplatesWizard", Properties.Resources.ImportAutosarTemplatesWizardTransaction))
            {
                var importSettings = (ImportSettings)GetNewImportSettings();
                // Templates are imported without diagrams or catalogs whatever the user's recent
                // import preferences are.
                importSettings.ImportDiagrams = false;
                importSettings.ImportCatalog = false;
                importSettings.ImportAllCatalogsFromDirectory = false;

                ErrorContext errContext = new ErrorContext(this);

                var importTemplatesViewModel = new ImportTemplatesViewModel(importSettings, errContext);
                var selectTemplatesViewModel = new SelectTemplatesViewModel(importTemplatesViewModel);
                var dialogWizardViewModel = new DialogWizardViewModel();
                dialogWizardViewModel.DialogTitle = Properties.Resources.ImportAutosarTemplatesWizardTitle;
                // The height and minimum height are set to the same value, so the wizard opens at
                // its minimum height.
                dialogWizardViewModel.DialogHeight = 580;
                dialogWizardViewModel.DialogMinHeight = 580;
                dialogWizardViewModel.AddPages(new IWizardPageViewModel[] { selectTemplatesViewModel, importTemplatesViewModel });

                // The split-key path cache stays in use for the whole time the wizard dialog is
                // open.
                using (MiscTools.UseExistingElementSplitKeyPathCache())
                {
                    dialogWizardViewModel.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Collects the AUTOSAR template paths of the AUTOSAR templates in installation directory.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public string[] GetInstalledAutosarTemplateFiles()
        {
            var autosarTemplateDirInfo = new DirectoryInfo(Helpers.InstalledAutosarTemplatePath);

            return autosarTemplateDirInfo.EnumerateFiles("*.arxml").Select(templateFileInfo => templateFileInfo.FullName).ToArray();
        }

        /// <summary>
        /// Collects the AUTOSAR template paths of the AUTOSAR templates in user defined directory.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public string[] GetUserDefinedAutosarTemplateFiles()
        {
            // Throws when the stored folder setting is empty or points to a directory that does
            // not exist, because DirectoryInfo and EnumerateFiles do not accept that.
            var autosarTemplateDirInfo = new DirectoryInfo(Properties.Settings.Default.UserDefinedTemplatesFolder);

            return autosarTemplateDirInfo.EnumerateFiles("*.arxml").Select(templateFileInfo => templateFileInfo.FullName).ToArray();
        }

        /// <summary>
        /// Gets the directory path to the user defined AUTOSAR template directory.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public string GetUserDefinedAutosarTemplateDirectory()
        {
            return Properties.Settings.Default.UserDefinedTemplatesFolder;
        }

        /// <summary>
        /// Sets the directory path to the user defined AUTOSAR template directory. The directory is only updated when it exists.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "As specified in the API.")]
        public bool SetUserDefinedAutosarTemplateDirectory(string directoryPath)
        {
            // The folder is stored only when it exists; otherwise the setting stays unchanged and
            // false is returned.
            if (new DirectoryInfo(directoryPath).Exists)
            {
                Properties.Settings.Default.UserDefinedTemplatesFolder = directoryPath;
                SettingsManager.TrySave(Properties.Settings.Default);
                return true;
            }
            return false;
        }

        #endregion ImportAutosarTemplates

        /// <summary>
        /// Gives access the data that will be imported from an AUTOSAR file without affecting the model.
        /// </summary>
        /// <remarks>The settings should be configured using <see cref="GetNewImportSettings"/>.
        /// <para>Calling <see cref="ITemporaryDomainModelAccess.Dispose"/> will revert all changes performed via the access before.</para></remarks>
        /// <param name="settings">The import settings which will be used. These will always be overridden for the access.</param>
        /// <returns>An <see cref="ITemporaryDomainModelAccess"/> instance to access the imported autosar data.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Unchanged from PNIL code.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Unchanged from PNIL code.")]
        public ITemporaryDomainModelAccess AccessAutosarFileData(IImportSettings settings)
        {
            return new TemporaryDomainModelAccessByImport(settings);
        }

        /// <summary>
        /// Maps a <see cref="ITemporaryDomainModelAccess"/> which gives access on a <see cref="IEcucModuleDef"/> to a <see cref="IEcucModuleConfigurationValues"/>.
        /// For access to the underlaying information the features of AUTOSAR file serialization are used.
        /// </summary>
        /// <para>The <see cref="IEcucModuleConfigurationValues"/> has a serialization dependency to a <see cref="IEcucModuleDef"/>. So this method can be used to access the <see cref="IEcucModuleDef"/> of the <see cref="IEcucModuleConfigurationValues"/>.</para>
        /// <remarks>
        /// This method can be used independent of the PNIL model API version.
        /// It always uses the latests version of autosar file serialization.
        /// If there is a new version of PNIL model API it might have been changed,
        /// because the serialization logic has to migrate to the PNIL model,
        /// if it is not managed by the domain model
        /// i.e. schemas which are managed by the domain model are migrated by the domain model.
        /// Note: The <see cref="IEcucModuleConfigurationValues"/> migrates the location of reference from
        /// the <see cref="IEcucModuleDef"/> to the file source through the domain model.
        /// </remarks>
        /// <param name="moduleConfiguration">The <see cref="IEcucModuleConfigurationValues"/> that references the <see cref="IEcucModuleDef"/> which should be accessed.</param>
        /// <returns>An <see cref="ITemporaryDomainModelAccess"/> instance to access the MdefRef in AUTOSAR file.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Unchanged from PNIL code.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Unchanged from PNIL code.")]
        public ITemporaryDomainModelAccess<IEcucModuleDef> GetModuleDefinition(IEcucModuleConfigurationValues moduleConfiguration)
        {
            // A definition already in the model is wrapped directly. Otherwise the definition is
            // read from the file named on the module configuration.
            var localDefinition = moduleConfiguration.DefinitionRef.Value;
            if (localDefinition != null)
            {
                return new TemporaryDomainModelAccessByExistingEntity<IEcucModuleDef>(localDefinition);
            }
            else
            {
                var definitionRef = moduleConfiguration.DefinitionReference();
                var fileName = moduleConfiguration.DefinitionFilename.Value;
                return GetModuleDefinition(fileName, definitionRef);
            }
        }

        /// <summary>
        /// Gives access to an MdefRef in an AUTOSAR file.
        /// If the AUTOSAR file Schema version is older than the Schema version of the PNIL Model API, it will be converted to a temp directory.
        /// For the access to the underlaying information the features of AUTOSAR file serialization are used.
        /// </summary>
        /// <remarks>Calling <see cref="ITemporaryDomainModelAccess.Dispose"/> will revert all changes performed via the access before.</remarks>
        /// <param name="definitionFile">The defimnition file which is to be imported from.</param>
        /// <param name="definitionRef">The definition reference.</param>
        /// <returns>An <see cref="ITemporaryDomainModelAccess"/> instance to access the defined definition in the AUTOSAR file.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Unchanged from PNIL code.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Unchanged from PNIL code.")]
        public ITemporaryDomainModelAccess<IEcucModuleDef> GetModuleDefinition(string definitionFile, string definitionRef)
        {
            var migrator = new Autosar3ModuleDefinitionConverter(definitionFile, definitionRef, GetProject());
            // When the migrator can convert the file, the converted file replaces the original
            // path for the import below.
            if (migrator.CanConvert())
            {
                definitionFile = migrator.Convert();
            }
            var importSettings = GetNewImportSettings();
            importSettings.FilePaths = new[] { definitionFile };
            // Only the element at definitionRef is imported, not the whole file.
            importSettings.SelectAllElements = false;
            importSettings.ElementSelection = new[] { definitionRef };

            return new TemporaryDomainModelAccessByImport<IEcucModuleDef>(importSettings, definitionRef);
        }

        #endregion

        #endregion AutosarSerializing Files
    }
}
