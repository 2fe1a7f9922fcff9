/*
 * Holds the options for importing one or more AUTOSAR files: the paths, the element selection, the
 * dialog and catalog flags, and the target AUTOSAR root. CopySettingsFrom fills it from a single
 * IImportExportFile, and CopySettingsForBatchAdding fills it from several. Both resolve the root
 * through SetAutosarRootForImportExportFile, which keeps an existing root, uses the project root,
 * or asks the user. CheckSettings validates the values and allocates the per-file arrays
 * RecognizedSchemas and TempFileCreated, sized to FilePaths. After the import, SetChangedElements
 * stores the changed-element containers. GetChangedElements returns them and throws if nothing has
 * been stored. The catalog options are guarded by CanChangeImportCatalogOption, and
 * ImportAllCatalogsFromDirectory depends on ImportCatalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.BuildActionManifest;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.VEcu;
using torneTec.SystemDesk.DomainModel.VEcu.VEcuImpl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Settings
{
    internal class ImportSettings : AbstractSettings, IImportSettings
    {
        public string[] FilePaths { get; set; }

        #region element selection

        public bool SelectAllElements { get; set; }

        /// <summary>
        /// Holds AUTOSAR path names of the elements to import. It is consulted when
        /// SelectAllElements is false.
        /// </summary>
        public string[] ElementSelection { get; set; }

        #endregion

        public bool ShowImportDialog { get; set; }

        public bool ImportDiagrams { get; set; }

        private bool importCatalog;
        public bool ImportCatalog
        {
            get { return importCatalog; }
            set
            {
                // Throws whenever the option is locked, even if the value would not change.
                if (!CanChangeImportCatalogOption)
                {
                    throw new ImportExportSettingsException(Resources.ExceptionCatalogImportOptionChangeNotAllowed);
                }
                importCatalog = value;
                // Turning the catalog import off also clears ImportAllCatalogsFromDirectory. That
                // setter's lock check has already passed here, because it tests the same flag.
                if (!importCatalog)
                {
                    ImportAllCatalogsFromDirectory = false;
                }
            }
        }

        public bool AllowSynchronousEcuConfigurations { get; set; }

        private bool importAllCatalogsFromDirectory;
        public bool ImportAllCatalogsFromDirectory
        {
            get { return importAllCatalogsFromDirectory; }
            set
            {
                if (!CanChangeImportCatalogOption)
                {
                    throw new ImportExportSettingsException(Resources.ExceptionCatalogImportOptionChangeNotAllowed);
                }
                // A true value is silently ignored while ImportCatalog is false; false is always
                // accepted.
                if (ImportCatalog || !value)
                {
                    importAllCatalogsFromDirectory = value;
                }
            }
        }

        public bool CanChangeImportCatalogOption { get; set; }

        /// <summary>
        /// Derived from the root's type rather than stored, so it changes whenever AutosarRoot
        /// changes.
        /// </summary>
        public bool VecuImportMode { get { return AutosarRoot is IVEcu; } }

        public bool VecuReimportMode { get; set; }

        public bool BuildActionManifestImport { get; set; }

        public MessageLevel MessageLevel { get; set; }

        public IModuleConfigFile McalFileToReimport { get; set; }

        public ArSchemas[] RecognizedSchemas { get; set; }

        public bool AddNewElementsToConfiguration { get; set; }

        public IImportExportFile[] ImportExportFiles { get; set; }

        #region operations for element types

        /// <summary>
        /// True exactly when AllowedElementTypes returns a non-null array.
        /// </summary>
        public bool ElementTypeRestriction => VecuImportMode || BuildActionManifestImport;

        public string[] AllowedElementTypes
        {
            get
            {
                Type[] elementTypes = null;
                // The build-action-manifest import takes precedence over vECU mode. When neither
                // applies, the getter returns null, which means no type restriction.
                if (BuildActionManifestImport)
                {
                    elementTypes = new[] { typeof(IBuildActionManifest), typeof(ICollection) };
                }
                else if (VecuImportMode)
                {
                    elementTypes = new[] { typeof(IEcucModuleConfigurationValues) };
                }
                return elementTypes?.Select(t => XmlTools.TypeToXmlTypeString(t)).ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Null until SetChangedElements runs, and null again after ClearProjectReferences.
        /// GetChangedElements relies on this to detect access before an import.
        /// </summary>
        private IChangedElementsContainer[] changedElementsContainerArray;

        public bool[] TempFileCreated { get; set; }

        public SuccessLevel SuccessLevel { get; set; }

        public List<RawMessage> AdditionalMessages { get; private set; }

        public MessageHelper.SubmittedMessageAdapter RootMessage { get; set; }

        internal ImportSettings()
        {
            RecognizedSchemas = null;
            ImportExportFiles = null;
            TempFileCreated = null;
            ElementSelection = new string[0];
            SuccessLevel = SuccessLevel.Successful;
            AdditionalMessages = new List<RawMessage>();
            SelectAllElements = true;
            ShowImportDialog = false;
            ImportDiagrams = false;
            AllowSynchronousEcuConfigurations = false;
            // The catalog lock is opened before the ImportCatalog and
            // ImportAllCatalogsFromDirectory assignments, which would otherwise throw.
            CanChangeImportCatalogOption = true;
            ImportCatalog = false;
            ImportAllCatalogsFromDirectory = false;
            BuildActionManifestImport = false;
            MessageLevel = MessageLevel.Info;
        }

        /// <summary>
        /// Checks run in order: root, at least one path, selection, each path, file count, and
        /// new-element mode. The first failure throws ImportExportSettingsException. The messages
        /// differ depending on whether ImportExportFiles is set.
        /// </summary>
        public void CheckSettings()
        {
            if (AutosarRoot == null)
            {
                throw new ImportExportSettingsException(ImportExportFiles == null
                                                            ? Resources.ExceptionAutosarRootNotSet
                                                            : Resources.ExceptionAutosarRootNotSetForImportExportFile);
            }
            if (FilePaths == null || FilePaths.Length == 0)
            {
                throw new ImportExportSettingsException(Resources.ExceptionNoFilePathsDefined);
            }
            // A null selection is normalized to an empty array so later code can read its Length.
            ElementSelection = ElementSelection ?? new string[0];
            // An empty selection is allowed only when all elements are selected or the import
            // dialog will ask the user.
            if (ElementSelection.Length == 0 && !SelectAllElements && !ShowImportDialog)
            {
                throw new ImportExportSettingsException(ImportExportFiles == null
                                                            ? Resources.ExceptionInvalidElementSelection
                                                            : Resources.ExceptionInvalidElementSelectionForIeFile);
            }
            foreach (var filePath in FilePaths)
            {
                // Each path is resolved against Project. It must produce a non-empty absolute path
                // to an existing file.
                if (!FileTools.TryBuildFilePath(filePath, Project, out var absoluteFilePath, out Exception exception))
                {
                    throw new ImportExportSettingsException(string.Format(Resources.ExceptionCouldNotResolvePath, filePath, exception.Message), exception);
                }

                if (string.IsNullOrEmpty(absoluteFilePath))
                {
                    throw new ImportExportSettingsException(Resources.ExceptionNoFilePathsDefined);
                }

                if (!System.IO.File.Exists(absoluteFilePath))
                {
                    throw new ImportExportSettingsException(string.Format(Resources.ExceptionFileDoesNotExist, absoluteFilePath));
                }
            }
            // When files are given, they pair with paths by index, so both arrays must be the same
            // length.
            if (ImportExportFiles != null && ImportExportFiles.Length != FilePaths.Length)
            {
                throw new ImportExportSettingsException(Resources.ExceptionImportExportFileWrongPathCount);
            }
            if (AddNewElementsToConfiguration && (ImportExportFiles == null || !ImportExportFiles.Any()))
            {
                throw new ImportExportSettingsException(Resources.ExceptionAddNewElementsTrueAndNoImportExportFileSet);
            }
            // Both arrays are reallocated to one slot per path, which replaces any earlier
            // RecognizedSchemas array.
            RecognizedSchemas = new ArSchemas[FilePaths.Length];
            TempFileCreated = new bool[FilePaths.Length];
        }

        public void SetChangedElements(IChangedElementsContainer[] newChangedElementsContainer)
        {
            this.changedElementsContainerArray = newChangedElementsContainer;
        }

        public IChangedElementsContainer[] GetChangedElements()
        {
            if (changedElementsContainerArray == null)
            {
                throw new ImportExportSettingsException(Resources.ExceptionChangedElementsAccessBeforeImport);
            }
            return changedElementsContainerArray;
        }

        public override void ClearProjectReferences()
        {
            changedElementsContainerArray = null;
            base.ClearProjectReferences();
        }

        public void CopySettingsFrom(IImportExportFile file)
        {
            FilePaths = new[] { file.Path.Value };
            SelectAllElements = file.ImportAllElements.Value;
            // The selection is built from the file's element references. Each package reference
            // adds its own path plus the paths of its descendants. For example, a package with two
            // descendants adds three paths.
            if (!SelectAllElements)
            {
                var list = new List<string>();
                foreach (var element in file.PackageableElementRefs)
                {
                    list.Add(element.AUTOSARPathName);
                }
                foreach (var package in file.ArPackageRefs)
                {
                    list.Add(package.AUTOSARPathName);
                    foreach (var descendant in package.GetDescendants())
                    {
                        list.Add(descendant.AUTOSARPathName);
                    }
                }
                ElementSelection = list.ToArray();
            }
            // The file's associated root may be null. The following call then picks a root,
            // possibly by showing the selection dialog.
            AutosarRoot = file.GetAssociatedAutosar();
            SetAutosarRootForImportExportFile(file);
            ShowImportDialog = file.ShowImportDialog.Value;
            ImportDiagrams = file.ImportDiagrams.Value;
            // ImportCatalog is set before ImportAllCatalogsFromDirectory, because a true value for
            // the latter is dropped while ImportCatalog is false. Both assignments throw if
            // CanChangeImportCatalogOption is false.
            ImportCatalog = file.ImportCatalog.Value;
            ImportAllCatalogsFromDirectory = file.ImportAllCatalogsFromDirectory.Value;
            AddNewElementsToConfiguration = file.AddNewElementsToConfiguration.Value;
            ImportExportFiles = new[] { file };
            RecognizedSchemas = new ArSchemas[1];
        }

        public bool CopySettingsForBatchAdding(IEnumerable<IImportExportFile> files)
        {
            var list = files.ToList();
            FilePaths = new string[list.Count];
            for (int i = 0; i < FilePaths.Length; i++)
            {
                FilePaths[i] = list[i].Path.Value;
            }
            // The root is cleared so it is always chosen again for the batch. With more than one
            // file, no single file is passed, so the choice is not treated as an ECU configuration
            // file.
            AutosarRoot = null;
            // At least one file is required: with an empty sequence, Single throws.
            bool result = SetAutosarRootForImportExportFile(list.Count > 1 ? null : list.Single());
            // Every flag is taken from the first file only; the other files contribute just their
            // paths. ElementSelection and RecognizedSchemas are left as they were.
            IImportExportFile ssFile = list.First();
            ShowImportDialog = ssFile.ShowImportDialog.Value;
            SelectAllElements = ssFile.ImportAllElements.Value;
            ImportDiagrams = ssFile.ImportDiagrams.Value;
            ImportCatalog = ssFile.ImportCatalog.Value;
            ImportAllCatalogsFromDirectory = ssFile.ImportAllCatalogsFromDirectory.Value;
            AddNewElementsToConfiguration = ssFile.AddNewElementsToConfiguration.Value;
            ImportExportFiles = list.ToArray();
            return result;
        }

        /// <summary>
        /// Returns true when AutosarRoot is set on exit. An existing root is kept. The project's
        /// root is used when there are no ECU configurations or the command-line manager reports
        /// batch mode. Otherwise a selection dialog decides.
        /// </summary>
        private bool SetAutosarRootForImportExportFile(IImportExportFile file)
        {
            if (AutosarRoot != null)
            {
                return true;
            }

            if (Project.EcuConfigurations.Count == 0
                || ServiceProvider.TryGetService<torneTec.SystemDesk.Core.Special.ICommandLineManager>().BatchMode)
            {
                AutosarRoot = Project.RootAUTOSAR.Value;
                return true;
            }

            // A null file, as in a multi-file batch, is never treated as an ECU configuration
            // file.
            var isEcuConfiguration = file != null && XmlTools.IsEcuConfigurationFile(file.Path.Value, file.GetProject());

            var selectionDialogResult = AutosarSelectionViewModel.Show(Project, file, isEcuConfiguration);
            // The dialog result is tested as a bool. A negative result, or an empty selection,
            // returns false and leaves AutosarRoot null.
            if (selectionDialogResult)
            {
                var obj = selectionDialogResult.GetSelectedElements().FirstOrDefault();
                if (obj != null)
                {
                    AutosarRoot = (IAutosar)obj;
                    return true;
                }
            }
            return false;
        }
    }
}
