using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Settings;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.VEcu;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling;
using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    /// <summary>
    /// Helper class for the import.
    /// </summary>
    internal static class AutosarImporter
    {
        /// <summary>
        /// Preparing the import, checking file(s) and extracting informations but without changing the Autosar model.
        /// </summary>
        /// <param name="settings">The settings for the import.</param>
        /// <param name="errContext">The descriptions for the arising messages.</param>
        /// <returns>Streams of opened schema files; informations of import structure.</returns>
        internal static bool PreparingImport(ImportSettings settings, AutosarSerializerPart.ErrorContext errContext, out List<ImportFileStream> fileStreams, out List<ImportRoot> importRoots, out HashSet<UInt32> selectedIndexes)
        {
            fileStreams = new List<ImportFileStream>();
            importRoots = null;
            selectedIndexes = null;

            try
            {
                using (UserTransactionManager.CreateTransaction("Import(AutosarSerializer)",
                    Resources.PreparingImportTransaction, default(UserTransactionType),
                    "Prepare import (Open, validate files; set up internal structure)", true, false))
                {
                    // Resolved and unresolved paths stay index-aligned, so fileStreams[i],
                    // settings.FilePaths[i], TempFileCreated[i] and RecognizedSchemas[i] all refer
                    // to the same file.
                    CreateFileStreams(settings.FilePaths.Select(filePath =>
                            FileTools.BuildFilePath(filePath, settings.Project)).ToArray(), fileStreams,
                        settings.FilePaths);

                    // Conversion may replace entries of fileStreams with temporary files, so the
                    // import structure must be built after this step, from the converted streams.
                    if (!RecognizeValidateConvertSchema(fileStreams, errContext, settings))
                        return false;

                    importRoots = CreateImportStructure(fileStreams, settings.AutosarRoot,
                        settings.ElementTypeRestriction, settings.AllowedElementTypes);

                    var elementSelections = ElementSelection.FromStringArray(settings.ElementSelection);

                    selectedIndexes = GetSelectedIndexes(
                        settings.SelectAllElements,
                        elementSelections,
                        importRoots,
                        settings.ElementTypeRestriction,
                        settings.AllowedElementTypes
                    );
                }
            }
            catch (Exception) // Restore original state in case of an exception
            {
                // Streams and temp files are released here because the caller never receives them
                // when preparation throws; the exception is then rethrown.
                CloseFileStreamsSafely(fileStreams);
                DeleteTempFilesSafely(fileStreams, settings.TempFileCreated);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Processing the <see cref="AutosarImporter.PreparingImport">prepared import</see>.
        /// </summary>
        /// <param name="settings">The settings for the import.</param>
        /// <param name="errContext">The descriptions for the arising messages.</param>
        /// <param name="fileStreams">Streams of opened schema files.</param>
        /// <param name="importRoots">The import structure of the whole import.</param>
        /// <returns><c>true</c> if import succeeded; <c>false</c> otherwise (see <paramref name="errContext"/>)</returns>
        internal static bool DoImport(ImportSettings settings, AutosarSerializerPart.ErrorContext errContext,
            List<ImportFileStream> fileStreams, List<ImportRoot> importRoots, HashSet<UInt32> selectedIndexes)
        {
            var autosarRoot = settings.AutosarRoot;
            var project = autosarRoot.GetProject();

            try
            {
                if (settings.MessageLevel.ShowAllMessages())
                    AutosarSerializerMessages.ImportingMessage().Submit();

                WarnAboutDuplicateSplitKeys(settings, importRoots, selectedIndexes);
                EmitPreferredAutosarProjectFileInfo(settings);

                // The import index runs across all roots in order, so the last root's highest node
                // index is the total used for progress; this throws when the last root has no
                // nodes.
                var state = new ImportState(importRoots.Last().ImportNodes.Max(node => node.Index));
                using (UserTransactionManager.CreateTransaction("Import(AutosarSerializer)",
                    Resources.ProgressDialogCaptionImport, UserTransactionType.Targeted,
                    "Import elements, resolve object references, set file assignments, import diagrams, import catalog",
                    false, false))
                {
                    using (var progress = settings.MessageLevel.ShowAllMessages()
                        ? new ProgressBarHelper(ProgressBarSettings.Create(Resources.ProgressDialogCaptionImport))
                        : null)
                    {
                        progress?.ReportProgress(Resources.ProgressDialogTextStartingImport, 25);

                        try
                        {
                            //Disable events as there can be thousands of Object changed events
                            BulkImport.Begin();
                            // Reference resolution and unique-name creation are delayed until the
                            // scopes close, so elements from all files can refer to each other
                            // regardless of import order.
                            using (project.DelayTargetResolve())
                            {
                                using (ElementNameHelper.DelayUniqueNameCreation())
                                {
                                    ImportSelectedElements(state, importRoots, selectedIndexes,
                                        settings.MessageLevel.ShowFileSuccess()
                                            ? GenerateImportFinishedMessage()
                                            : null,
                                        progress);

                                    progress?.ReportProgress(Resources.ProgressDialogTextResolvingReferences, 93);
                                }
                            }

                            progress?.ReportProgress(Resources.ProgressDialogTextProcessing, 93);
                        }
                        finally
                        {
                            // Always re-enables events, even if the import throws.
                            BulkImport.End();
                        }

                        // Runs after BulkImport.End, so any changes made here raise normal events.
                        foreach (var ecuConfiguration in importRoots.Select(root => root.AutosarRoot).OfType<IEcuConfiguration>())
                            ecuConfiguration.ReadAndRemoveCustomPropertiesFromAdminData(
                                !settings.AllowSynchronousEcuConfigurations, true);

                        if (settings.ImportDiagrams)
                        {
                            progress?.ReportProgress(Resources.ProgressDialogTextDiagrams, 94);
                            ImportDiagrams(importRoots);
                        }
                        if (settings.ImportCatalog)
                        {
                            progress?.ReportProgress(Resources.ProgressDialogTextAutosarEngineeringObjects, 95);
                            ImportCatalogs(settings, importRoots);
                        }
                        if (settings.AddNewElementsToConfiguration)
                        {
                            progress?.ReportProgress(Resources.ProgressDialogTextFileAssignment, 96);
                            SetImportExportFileAssignment(settings, importRoots);
                        }
                    }
                }

                // Runs outside the import transaction; failures only add warnings and never abort
                // the import.
                ResetInvalidModuleConfigurationWorkingDirectory(settings, importRoots);

                CheckForDomainModelWarnings(settings);
                DisplaySuccessMessage(settings);
            }
            finally
            {
                if (importRoots != null)
                {
                    // Changed elements are reported even if the import failed part way, so the
                    // caller sees everything already modified.
                    settings.SetChangedElements(importRoots
                        .Where(root => root.ChangedElements != null)
                        .Select(root => root.ChangedElements).Cast<IChangedElementsContainer>().ToArray());
                }

                CloseFileStreamsSafely(fileStreams);
                DeleteTempFilesSafely(fileStreams, settings.TempFileCreated);
                // Without diagram import, the custom string attributes used for diagrams stay on
                // changed compositions, so they are removed here.
                if (!settings.ImportDiagrams)
                {
                    ImportDiagramsCleanUp(importRoots);
                }
                if (settings.VecuImportMode)
                {
                    ((IVEcu)autosarRoot).UpdateAfterImport(GetVecuData(importRoots), settings.VecuReimportMode, settings.McalFileToReimport);
                }
                // Import roots are disposed last, after the VECU update, which still reads their
                // changed elements.
                DisposeImportRoots(importRoots);
            }

            return true;
        }

        /// <summary>
        /// Every Autosar file contains a WorkingDirectory attribute.
        /// During the import it will be checked if the working directory is valid. In that case, the value will be set on
        /// the ModuleConfigurationValues. If the working directory is not valid, the value of the attribute will be deleted.
        /// This method ist mainly important for the OS module. The Autosar file takes the working directory where the
        /// xml file is placed. That directory usually does not exist on the hard drive. So we do not want to set the
        /// OS workingDirectory on this invalid path.
        /// In this method we catch all errors and only show in a warning in the message log if something is wrong.
        /// That is because it is not critical to have the wrong working directory in a module configuration.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="importRoots"></param>
        private static void ResetInvalidModuleConfigurationWorkingDirectory(ImportSettings settings,
            IEnumerable<ImportRoot> importRoots)
        {
            if (importRoots != null)
            {
                // Roots whose target is the AUTOSAR root itself are skipped; only roots with
                // changed elements are checked.
                foreach (ImportRoot importRoot in importRoots.Where(importRoot =>
                             importRoot?.ChangedElements != null && !importRoot.AutosarRoot.IsAUTOSAR))
                {
                    foreach (
                        var moduleConfigurationValue in importRoot.ChangedElements.AllElements
                            .OfType<IEcucModuleConfigurationValues>())
                    {
                        try
                        {
                            moduleConfigurationValue.ResolveWorkingDirectory();
                        }
                        catch (Exception e)
                        {
                            // The invalid value is captured before the reset so the warning can
                            // show both the old and the new directory.
                            var invalidDir = moduleConfigurationValue.WorkingDirectory.Value;
                            moduleConfigurationValue.SetDefaultWorkingDirectory();
                            var resetWorkingDirAttribute = moduleConfigurationValue.WorkingDirectory.Value;

                            settings.SuccessLevel = SuccessLevel.SuccessfulWithWarnings;
                            settings.AdditionalMessages.Add(AutosarSerializerMessages
                                .ResetWorkingDirectoryOfModuleCofigurationWarningMessage(moduleConfigurationValue,
                                    invalidDir, e.Message, resetWorkingDirAttribute));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check the import selection for duplicate split keys, since they cause problems
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="importRoots"></param>
        /// <param name="selectedIndexes"></param>
        private static void WarnAboutDuplicateSplitKeys(ImportSettings settings, List<ImportRoot> importRoots,
            ISet<UInt32> selectedIndexes)
        {
            // Sorted so the warning lists keys in a stable order.
            var importSplitKeys = ImportStructureHelper.GetDuplicateSplitKeysForSelectedIndexes(false, importRoots, selectedIndexes)
                                                       .OrderBy(o => o).ToArray();
            if (importSplitKeys.Length > 0)
                {
                var message = AutosarSerializerMessages.DuplicateElementsWarningMessage();
                message.AddChild(ImportStructureHelper.GetDuplicateSplitKeysMessage(importSplitKeys));
                settings.AdditionalMessages.Add(message);
                settings.SuccessLevel = SuccessLevel.SuccessfulWithWarnings;
            }

            
        }

        private static void EmitPreferredAutosarProjectFileInfo(ImportSettings settings)
        {
            var autosarRoot = settings.AutosarRoot;
            if (autosarRoot.PreferredAutosarProjectFileRef.Value != null)
            {
                settings.AdditionalMessages.Add(AutosarSerializerMessages
                    .ImportIntoAutosarProjectFileInfoMessage(autosarRoot, autosarRoot.PreferredAutosarProjectFileRef.Value));
            }
        }

        private static Action<ImportRoot> GenerateImportFinishedMessage()
        {
            return importRoot =>
            {
                var changedElements = importRoot.ChangedElements;
                AutosarSerializerMessages.ImportedElementsMessage(
                    importRoot.OriginalPath,
                    changedElements.AddedElements.Count,
                    changedElements.UpdatedElements.Count,
                    changedElements.ReplacedElementCount.ToString()
                ).Submit();
            };
        }

        private static Dictionary<IEcucModuleConfigurationValues, string> GetVecuData(
            List<ImportRoot> importRoots)
        {
            Dictionary<IEcucModuleConfigurationValues, string> importedModuleConfigurations =
                new Dictionary<IEcucModuleConfigurationValues, string>();
            foreach (var importRoot in importRoots)
            {
                if (importRoot.ChangedElements != null)
                {
                    foreach (var moduleConfigurationValue in importRoot.ChangedElements.AllElements
                                 .OfType<IEcucModuleConfigurationValues>())
                    {
                        string originalPathWithProjectDir = ServiceProvider.TryGetService<IWorkingDirectoryManager>()
                            .ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(importRoot.OriginalPath,
                                Path.GetDirectoryName(importRoot.AutosarRoot.GetProject().File.Value) ?? string.Empty,
                                importRoot.AutosarRoot.GetProject().Name.Value);
                        // If the same module configuration appears in two roots, the path of the
                        // later root is kept.
                        importedModuleConfigurations[moduleConfigurationValue] =
                            originalPathWithProjectDir;
                    }
                }
            }

            return importedModuleConfigurations;
        }

        /// <summary>
        /// Import of one or more files into an Autosar model.
        /// </summary>
        /// <param name="settings">The settings for the import.</param>
        /// <param name="errContext">The descriptions for the arising messages.</param>
        /// <returns><c>true</c> if the import succeeded; <c>false</c> otherwise.</returns>
        /// <seealso cref="PreparingImport"/>
        /// <seealso cref="DoImport"/>
        internal static bool Import(ImportSettings settings, AutosarSerializerPart.ErrorContext errContext)
        {
            bool preparingSucceeded = PreparingImport(settings, errContext, out List<ImportFileStream> fileStreams,
                    out List<ImportRoot> importRoots, out HashSet<uint> selectedIndexes);
            
            try
            {
                if (!preparingSucceeded)
                    return false;

                if (settings.ShowImportDialog && !ServiceProvider.TryGetService<ICommandLineManager>().BatchMode)
                {
                    using (MiscTools.UseExistingElementSplitKeyPathCache())
                    {
                        var viewModel = new ImportViewModel
                        {
                            AutosarRoot = settings.AutosarRoot,
                            ImportRoots = importRoots,
                            SelectedIndexes = selectedIndexes,
                            ImportDiagrams = settings.ImportDiagrams,

                            ImportAutosarEngineeringObjects = settings.ImportCatalog,
                            ImportAutosarEngineeringObjectsFromCurrentDirectory = settings.ImportAllCatalogsFromDirectory,
                            CanChangeImportCatalogOption = settings.CanChangeImportCatalogOption,

                            VecuImportMode = settings.VecuImportMode,

                            DialogOwner = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow
                        };
                        // A null dialog result, for example when the dialog is closed, counts as a
                        // cancel.
                        if (DialogManager.ShowDialog(viewModel) ?? false)
                        {
                            settings.ImportDiagrams = viewModel.ImportDiagrams ?? false;

                            if (settings.CanChangeImportCatalogOption) // does not really make sense to disable this option otherwise
                            {
                                settings.ImportCatalog = viewModel.ImportAutosarEngineeringObjects ?? false;
                                settings.ImportAllCatalogsFromDirectory = viewModel.ImportAutosarEngineeringObjectsFromCurrentDirectory ?? false;
                            }
                        }
                        else
                        {
                            errContext.SubmitErrorMessage(AutosarSerializerMessages.ImportCanceledByUserMessage());
                            return false;
                        }
                    }
                }

                bool processingSucceeded = DoImport(settings, errContext, fileStreams, importRoots, selectedIndexes);
                return processingSucceeded;
            }
            finally
            {
                // Also runs after DoImport, which has already closed and deleted these; the
                // closing and deleting helpers ignore failures, so a second call does no harm.
                CloseFileStreamsSafely(fileStreams);
                DeleteTempFilesSafely(fileStreams, settings.TempFileCreated);
            }
        }

        /// <summary>
        /// Special handling when Autosar models are clipped during SystemDesk domain model transpiling 
        /// </summary>
        /// <param name="settings">The settings of the current import</param>
        private static void CheckForDomainModelWarnings(ImportSettings settings)
        {
            if (settings.MessageLevel.ShowAllMessages())
            {
                var message = settings.RootMessage;
                if (message != null)
                {
                    // Only messages whose identifier starts with this warning prefix count as data
                    // removed by the domain model.
                    if (message.GetMessages().Any(sma => sma.MessageIdentifier.StartsWith("Warning(101,100,")))
                    {
                        settings.SuccessLevel = SuccessLevel.SuccessfulWithWarnings;
                        settings.AdditionalMessages.Add(AutosarSerializerMessages.DomainModelRemovedDataWarningMessage());
                    }
                }
            }
        }
        /// <summary>
        /// Display / emit messages when the import succeeded based on <see cref="MessageLevel"/>
        /// </summary>
        /// <param name="settings">The settings of the current <see cref="Import"/></param>
        private static void DisplaySuccessMessage(ImportSettings settings)
        {
            if (settings.MessageLevel.ShowAllMessages())
            {
                RawMessage message;
                switch (settings.SuccessLevel)
                {
                    case SuccessLevel.Successful:
                        message = AutosarSerializerMessages.ImportFinishedSuccessfullyMessage();
                        break;
                    case SuccessLevel.SuccessfulWithWarnings:
                        message = AutosarSerializerMessages.ImportFinishedWithWarningsMessage();
                        break;
                    default:
                        // Any success level other than the two handled here is unexpected at this
                        // point and throws.
                        throw new ArgumentOutOfRangeException();
                }

                foreach (var warning in settings.AdditionalMessages)
                {
                    message.AddChild(warning);
                }

                message.Submit();
            }
            else if (settings.MessageLevel.ShowWarnings())
            {
                foreach (var msg in settings.AdditionalMessages)
                {
                    msg.Submit();
                }
            }
        }

        /// <summary>
        /// Set import export file assignment (DS-2440) for the specified elements specified in
        /// the <paramref name="importRoots"/>'s <see cref="Internal.ChangedElementsContainer"/>
        /// of each <see cref="ImportRoot"/> in <paramref name="importRoots"/>
        /// </summary>
        /// <param name="settings">The settings to use</param>
        /// <param name="importRoots">The {<see cref="Internal.ChangedElementsContainer"/>} for 
        /// each <see cref="ImportRoot"/> to use</param>
        private static void SetImportExportFileAssignment(ImportSettings settings, List<ImportRoot> importRoots)
        {
            var autosarSerializerPart = (AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer;
            // Updates of the import/export files are suspended while adding, and always resumed in
            // finally.
            autosarSerializerPart.SuspendAutosarIeFilesUpdate();
            try
            {
                for (int i = 0; i < importRoots.Count; ++i)
                {
                    // ImportExportFiles is indexed in parallel with importRoots, so both must have
                    // the same order and at least as many entries.
                    var currentImportExportFile = settings.ImportExportFiles[i];
                    // A set of existing references keeps an element from being added to the file
                    // twice.
                    var packageableElementRefs = new HashSet<IPackageableElement>(currentImportExportFile.PackageableElementRefs);
                    // ToList takes a snapshot first, because adding to the file may change the
                    // model during the loop.
                    foreach (var pe in importRoots[i].ChangedElements.AllElements.OfType<IPackageableElement>().ToList())
                    {
                        if (!packageableElementRefs.Contains(pe))
                        {
                            currentImportExportFile.Add(pe);
                        }
                    }
                }
            }
            finally
            {
                autosarSerializerPart.ResumeAutosarIeFilesUpdate();
            }
        }

        /// <summary>
        /// Imports catalogs located next to every imported file or all catalogs from the same folder.
        /// </summary>
        /// <param name="settings">The settings for the import.</param>
        /// <param name="importRoots">The structure of the already performed import.</param>
        private static void ImportCatalogs(ImportSettings settings, List<ImportRoot> importRoots)
        {
            foreach (var importRoot in importRoots)
            {
                var implementationList = new List<IImplementation>(importRoot.ChangedElements.AllElements
                    .OfType<IImplementation>());
                // The catalog for a file is expected next to it, named after the file with ".ctlg"
                // appended; for example, a.arxml gives a.arxml.ctlg.
                var currentCatalogPath = importRoot.OriginalPath + ".ctlg";
                FileHelper.ValidatePath(currentCatalogPath);
                var directory = new FileInfo(currentCatalogPath).DirectoryName;

                ImportCatalog(currentCatalogPath, implementationList);
                if (settings.ImportAllCatalogsFromDirectory && directory != null)
                {
                    foreach (var catalog in Directory.GetFiles(directory, "*.ctlg"))
                    {
                        // Plain string comparison; the same file written with a different case or
                        // path form is imported twice.
                        if (catalog == currentCatalogPath) //Do not re-read the already read catalog
                            continue;
                        ImportCatalog(catalog, implementationList);
                    }
                }
            }
        }




        /// <summary>
        /// Imports the specified catalog file and returns whether the operation succeeded.
        /// </summary>
        /// <param name="catalogPath">The absolute path of the catalog file to import.</param>
        /// <param name="implementationList">A list of <see cref="IImplementation"/> containing all elements
        /// in the model that may be referenced by elements in the catalog.</param>
        internal static bool ImportCatalog(string catalogPath, List<IImplementation> implementationList)
        {
            return ImportCatalog(catalogPath, implementationList, out _);
        }

        internal static bool ImportCatalog(string catalogPath, List<IImplementation> implementationList, out string failureReason)
        {
            failureReason = null;
            bool success = false;
            if (File.Exists(catalogPath))
            {
                // Catalogs in the container-catalog namespace are rejected with a specific
                // message; only other catalog formats are validated and imported.
                if (!NamespaceIgnorantXmlTextReader.ExtractNamespace(catalogPath).Equals("http://www.vendor.example/AsamContainerCatalog/3.0.0",
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    var validator = new AsamCatalogSchemaValidator(catalogPath);
                    if (validator.ValidateDocument())
                    {
                        var impData = new AutosarEngineeringImporter(implementationList);
                        // The validator is closed before the import reopens the file.
                        validator.Close();

                        try
                        {
                            FileHelper.ValidatePath(catalogPath);
                            impData.ImportEngineeringObjects(new FileInfo(catalogPath));
                            success = true;
                            AutosarSerializerMessages.CatalogImportSuccessfullyMessage(catalogPath).Submit();
                        }
                        catch (Exception e)
                        {
                            failureReason = AutosarSerializerMessages.CatalogImportFailedMessage(catalogPath, e.Message).Submit().MessageText;
                        }
                    }
                    else
                    {
                        failureReason = AutosarSerializerMessages.CatalogSchemaValidationFailedMessage(catalogPath).Submit().MessageText;
                        validator.Close();
                    }
                }
                else
                {
                    failureReason = AutosarSerializerMessages.CatalogIsTornetecContainerManagementCatalogFormatMessage(catalogPath).Submit().MessageText;
                }
            }
            else
            {
                failureReason = string.Format(Resources.ExceptionFileDoesNotExist, catalogPath);
            }
            return success;
        }

        internal static void RefreshIndexBasedProgressBar(ImportState state, ProgressBarHelper progress)
        {
            while (state.Active)
            {
                // Polls every 50 ms until the import thread clears Active; the reported value is
                // scaled by 0.9 so index-based progress stops at 90 percent, leaving room for the
                // later fixed steps at 93 to 96.
                Thread.Sleep(50); // reporting too often is useless (also has performance impact), too rare is bad UX
                progress.ReportProgress(Resources.ProgressDialogTextImporting, (int) (state.GetPercentage() * 0.9));
            }
        }

        /// <summary>
        /// Use AutosarDLL to check the AUTOSAR schema version of the input file path.
        /// Ensure that the input file path will not be used when converting/cleaning and will be disposed.
        /// 
        /// If the AUTOSAR schema version is not default, it is converted to the default schema version.
        /// If the cleaned files will be imported, remove some node elements in order to avoid that they will not be imported into SystemDesk .
        /// For example, the logger element that has been generated by the AUTOSAR editors cannot be handled in a second import and should be removed.
        /// Convert/cleaning a file to a temporary file only if necessary. 
        /// The paths of the temporary files is changed to the path of the converted/cleaned files according to the path of the <see cref="ImportState.fileStreams"/>.
        /// Trigger the messages for ways of conversion and performing breaking changes.
        /// </summary>
        /// <param name="settings">The settings contain the information if cleaning the input file have to be performed.</param>
        /// <param name="fileStreams">The path of the input file.</param>
        /// <param name="errContext">It contains generic information if exceptions occur</param>
        internal static bool RecognizeValidateConvertSchema(List<ImportFileStream> fileStreams,
            AutosarSerializerPart.ErrorContext errContext, ImportSettings settings = null)
        {
            bool ignoreMessages = settings != null && !settings.MessageLevel.ShowAllMessages();
            for (int i = 0; i < fileStreams.Count; ++i)
            {
                // Tracks whether the current stream is a temporary file, so the previous temporary
                // file is deleted when it is replaced, but the user's original file never is.
                bool temporaryFileCreated = false; // See also settings.TempFileCreated[i]
                var currentReaderInfo = fileStreams[i];
                var originalPath = currentReaderInfo.Name;

                // check autosar schema version of the input file
                var autosarVersion = AutosarSchemaProvider.RecognizeSchema(currentReaderInfo, true, false);
                if (settings != null)
                {
                    // RecognizedSchemas and TempFileCreated are written by index, so these arrays
                    // must already be as long as fileStreams.
                    settings.RecognizedSchemas[i] = autosarVersion;
                }
                if (!AutosarCapability.GetSupportedImportSchemas().Contains(autosarVersion))
                {
                    var msg = errContext.SubmitErrorMessage(
                        AutosarSerializerMessages.UnsupportedImportSchemaVersionMessage(
                            currentReaderInfo.Name,
                            AutosarSchemaProvider.SchemaVersionToString(autosarVersion)));
                    if (settings == null || settings.MessageLevel.OpenErrorMessageDialog()) msg.Display();
                    return false;
                }

                // validate current xml file
                SchemaValidation.SchemaValidationResult validationResult =
                    SchemaValidation.TryValidateSchema(currentReaderInfo, autosarVersion, !ignoreMessages);
                if (!validationResult)
                {
                    var msg = errContext.SubmitErrorMessage(AutosarSerializerMessages.ImportErrorNoDetailMessage());
                    if (settings == null || settings.MessageLevel.OpenErrorMessageDialog()) msg.Display();
                    return false;
                }

                // convert elements like SC-ATTRIBUTES into proper name attributes
                if (autosarVersion == ArSchemas.Schema403020 && validationResult.IsAutosar403420)
                {
                    var fileName = Path.GetTempFileName();
                    var path = currentReaderInfo.Name;
                    // The stream is closed before the converter reads the path; the replacement
                    // stream opens the converted temporary file.
                    FileTools.CloseFileStreamSafely(currentReaderInfo);
                    if (AutosarSchemaConverter.ConvertAutosar403420To403421(path, fileName, errContext))
                    {
                        // Deletes the input only when it was an earlier temporary file.
                        DeleteTempFileSafely(temporaryFileCreated, path);
                        var newReaderInfo = FileTools.CreateImportFileStream(fileName, currentReaderInfo.UnresolvedPath);
                        // OriginalPath keeps the user's file path for messages even after the
                        // stream points to a temporary file.
                        newReaderInfo.OriginalPath = path;
                        fileStreams[i] = newReaderInfo;
                        currentReaderInfo = newReaderInfo;
                        temporaryFileCreated = true;
                    }
                    else
                    {
                        var msg = errContext.SubmitErrorMessage(AutosarSerializerMessages.ImportErrorNoDetailMessage());
                        if (settings == null || settings.MessageLevel.OpenErrorMessageDialog()) msg.Display();
                        return false;
                    }
                }

                // convert schema version to the default schema version
                bool allowInvalidChanges = ignoreMessages || IsSystemDeskModuleDefinition(originalPath); // Resolve #35534
                SchemaConverterOutput schemaConvertOut = null;
                if (autosarVersion != AutosarCapability.GetDefaultSchemaVersion())
                {
                    var fileName = Path.GetTempFileName();
                    var path = currentReaderInfo.Name;
                    FileTools.CloseFileStreamSafely(currentReaderInfo);
                    if (AutosarSchemaConverter.ConvertFile(path, fileName, autosarVersion,
                        AutosarCapability.GetDefaultSchemaVersion(), errContext, out schemaConvertOut,
                        allowInvalidChanges))
                    {
                        // clean up
                        DeleteTempFileSafely(temporaryFileCreated, path);
                        var newReaderInfo = FileTools.CreateImportFileStream(fileName, currentReaderInfo.UnresolvedPath);
                        newReaderInfo.OriginalPath = path;
                        fileStreams[i] = newReaderInfo;
                        currentReaderInfo = newReaderInfo;
                        temporaryFileCreated = true;
                    }
                    else
                    {
                        var msg = errContext.SubmitErrorMessage(AutosarSerializerMessages.ImportErrorNoDetailMessage());
                        if (settings == null || settings.MessageLevel.OpenErrorMessageDialog()) msg.Display();
                        return false;
                    }
                }

                // clean up directlydefined packages because package elements may be removed during the domain model transpiling and SystemDesk fails when the reference target of a packageable element is removed.
                SchemaConverterOutput schemaCleanOut = null;
                // Cleaning always runs, so every file ends up as a temporary file when it
                // succeeds.
                string tempFileName = Path.GetTempFileName();
                var path2 = currentReaderInfo.Name;
                FileTools.CloseFileStreamSafely(currentReaderInfo);
                bool cleaningSucceeds = AutosarSchemaConverter.CleanRemovedElements(path2, tempFileName,
                    currentReaderInfo.OriginalPath, errContext, out schemaCleanOut, false);
                if (cleaningSucceeds)
                {
                    // clean up
                    DeleteTempFileSafely(temporaryFileCreated, path2);
                    var newReaderInfo = FileTools.CreateImportFileStream(tempFileName, currentReaderInfo.UnresolvedPath);
                    newReaderInfo.OriginalPath = currentReaderInfo.OriginalPath;
                    fileStreams[i] = newReaderInfo;
                    currentReaderInfo = newReaderInfo;
                    temporaryFileCreated = true;
                }
                else
                {
                    var msgE = errContext.SubmitErrorMessage(AutosarSerializerMessages.ImportErrorNoDetailMessage());
                    if (settings == null || settings.MessageLevel.OpenErrorMessageDialog()) msgE.Display();
                    return false;
                }

                // save conversion results
                if (settings != null)
                {
                    settings.TempFileCreated[i] = temporaryFileCreated;
                }

                // Trigger messages

                if (!IsSystemDeskModuleDefinition(originalPath))
                {

                    bool conversionPerformsBreakingChanges = schemaConvertOut != null && schemaConvertOut.PerformedBreakingChanges;
                    bool cleaningPerformsBreakingChanges = schemaCleanOut != null && schemaCleanOut.PerformedBreakingChanges;
                    var mergedSchemaOut = SchemaConverterOutput.Merge(schemaCleanOut, schemaConvertOut);

                    if (settings != null)
                    {
                        // Message codes 79, 80 and 81 keep each summary warning from being added
                        // more than once across several files.
                        if (mergedSchemaOut.PerformedNonBreakingChanges && settings.AdditionalMessages
                                .All(msg => msg.MessageCode != 79))
                        {
                            settings.AdditionalMessages.Add(AutosarSerializerMessages
                                .ConvertedDataToEquivalentRepresentationMessage());
                        }

                        if (conversionPerformsBreakingChanges && settings.AdditionalMessages
                                .All(msg => msg.MessageCode != 80))
                        {
                            settings.SuccessLevel = SuccessLevel.SuccessfulWithWarnings;
                            settings.AdditionalMessages.Add(AutosarSerializerMessages
                                .ConverterRemovedDataWarningMessage());
                        }

                        if (cleaningPerformsBreakingChanges && settings.AdditionalMessages
                                .All(msg => msg.MessageCode != 81))
                        {
                            settings.SuccessLevel = SuccessLevel.SuccessfulWithWarnings;
                            settings.AdditionalMessages.Add(AutosarSerializerMessages
                                .CleanerRemovedDataWarningMessage());
                        }
                    }

                    if (settings == null || settings.MessageLevel.ShowAllMessages())
                    {
                        if (mergedSchemaOut.PerformedBreakingChanges)
                        {
                            RawMessage msgWarning;
                            if (conversionPerformsBreakingChanges)
                            {
                                if (cleaningPerformsBreakingChanges)
                                {
                                    msgWarning = AutosarSerializerMessages
                                        .ConverterAndCleaningRemovedElementsMessage(currentReaderInfo.OriginalPath);
                                }
                                else
                                {
                                    msgWarning = AutosarSerializerMessages.ConversionRemovedElementsMessage(currentReaderInfo.OriginalPath);
                                }
                            }
                            else
                            {
                                msgWarning = AutosarSerializerMessages
                                    .CleaningRemovedElementsMessage(currentReaderInfo.OriginalPath);
                            }
                            if (mergedSchemaOut.PerformedNonBreakingChanges)
                            {
                                msgWarning.AddChild(AutosarSerializerMessages
                                    .ConvertedDataToEquivalentRepresentationMessage());
                            }

                            foreach (var msgElement in mergedSchemaOut.BreakingChangeMessages)
                                msgWarning.AddChild(msgElement);

                            // The user may cancel on data loss; Yes is the default button.
                            if (msgWarning.Submit().SetDefaultButton(DialogResultCode.Yes).ShowDetails().Display()
                                .DialogResult == DialogResultCode.No)
                            {
                                errContext.SubmitErrorMessage(AutosarSerializerMessages.ImportCanceledByUserMessage());
                                return false;
                            }
                        }
                        else if (mergedSchemaOut.PerformedNonBreakingChanges)
                        {
                            AutosarSerializerMessages.ConvertedDataToEquivalentRepresentationMessage().Submit();
                        }
                    }
                }
            }

            return true;
        }
        

        /// <summary>
        /// DeleteTemPFileSafely to already existing signature
        /// </summary>
        /// <param name="fileStreams"></param>
        /// <param name="tempFileCreated"></param>
        internal static void DeleteTempFilesSafely(List<ImportFileStream> fileStreams, bool[] tempFileCreated)
        {
            // Skipped if the arrays are not the same length, so the flags cannot be matched to the
            // wrong streams.
            if (tempFileCreated != null && fileStreams != null && tempFileCreated.Length == fileStreams.Count)
            {
                for (int i = 0; i < tempFileCreated.Length; ++i)
                    DeleteTempFileSafely(tempFileCreated[i], fileStreams[i].Name);
            }
        }



        /// <summary>
        /// Physically deletes the specified temporary file, if both the <paramref name="tempFileCreated"/> flag is
        /// <c>true</c> and an exception is not thrown when trying to do so.
        /// </summary>
        /// <param name="tempFileCreated"></param>
        /// <param name="fileName"></param>
        private static void DeleteTempFileSafely(bool tempFileCreated, string fileName)
        {
            if (tempFileCreated)
            {
                // Deletion errors are ignored; a locked or missing temp file must not stop the
                // cleanup.
                try { File.Delete(fileName); }
                catch { /* ignored */ }
            }
        }

        /// <summary>
        /// Check whether the specified file is a SystemDesk BSW module definition. This information can be used in order
        /// to decide whether an invalid model can be imported or if a <see cref="CleaningFailedException"/> should be
        /// thrown between the import and the conversion steps.
        /// </summary>
        /// <param name="originalPath">The original path of the imported file.</param>
        private static bool IsSystemDeskModuleDefinition(string originalPath) =>
            originalPath.ToLower().StartsWith(ServiceProvider.TryGetService<IEnvironmentManager>().BswModuleDefsPath.ToLower());

        #region import related to Diagram
        /// <summary>
        /// Import the diagram from the diagrams TypeExtension into Autosar .
        /// Case of Autosar model imported from the model , where a Model was created and then an update from hard disk, so diagram is already present in the Model , 
        /// then extension is missing , in order to fix ,the CopiedDiagramImporter will use the new extension instead of the old one.
        /// </summary>
        /// <param name="importRoots">All model element changed during import.</param>
        private static void ImportDiagrams(List<ImportRoot> importRoots)
        {
            foreach (var importRoot in importRoots)
            {
                string filePath = Path.GetDirectoryName(importRoot.OriginalPath);
                var diagramImporter = new DiagramImporter(filePath);
                foreach (var model in importRoot.ChangedElements.AllElements.OfType<ICompositionSwComponentType>())
                {
                    diagramImporter.ImportDiagrams(model);
                }
            }
        }

        /// <summary>
        /// Resets and  removes all unused Custom string attributes for <see cref="ICompositionSwComponentType"/> that is changed during the import.
        /// </summary>
        /// <param name="importRoots">All model element changed during import.</param>
        private static void ImportDiagramsCleanUp(List<ImportRoot> importRoots)
        {
            if (importRoots != null)
            {
                foreach (var importRoot in importRoots.Where(importRoot =>
                             importRoot != null && importRoot.ChangedElements != null))
                {
                    DiagramExporter.RemoveCustomStringAttributes(importRoot.ChangedElements.AllElements
                        .OfType<ICompositionSwComponentType>());
                }
            }
        }
        #endregion

        /// <summary>
        /// Imports the selected elements of every import root, reporting the progress in a background thread.
        /// </summary>
        /// <param name="state">The state holding the current node index of the import.</param>
        /// <param name="importRoots">The import structure of the whole import.</param>
        /// <param name="selectedIndexes">The indexes of the elements to import.</param>
        /// <param name="generateMessage">Called after each import root has been imported; may be <c>null</c>.</param>
        /// <param name="progress">The progress bar to report to; may be <c>null</c>.</param>
        internal static void ImportSelectedElements(ImportState state, List<ImportRoot> importRoots,
            HashSet<UInt32> selectedIndexes, Action<ImportRoot> generateMessage, ProgressBarHelper progress)
        {
            Thread progressThread = null;
            if (progress != null)
                progressThread = ReportIndexBasedProgress(state, progress);

            try
            {
                foreach (var importRoot in importRoots)
                {
                    try
                    {
                        AutosarSerializerMessages.OnlyLogMessage(string.Format(Resources.TraceMessageStartingImport,
                            importRoot.FilePath, importRoot.OriginalPath)).Submit();
                        // The shared index is passed by reference so numbering continues across
                        // roots, matching the global indexes built in CreateImportStructure.
                        importRoot.ImportSelectedElements(selectedIndexes, ref state.Index);
                        generateMessage?.Invoke(importRoot);
                    }
                    catch (ExceptionWithElementInformationException)
                    {
                        // Exceptions that already carry element information are rethrown
                        // unchanged; all others are wrapped with the file path so the user can see
                        // which file failed.
                        throw;
                    }
                    catch (Exception e)
                    {
                        throw new ExceptionWithFilePathException(importRoot.OriginalPath, e);
                    }
                    finally
                    {
                        // Runs for every root, even a failing one, so read markers are never left
                        // on the model.
                        importRoot.AutosarRoot.ClearTouchedByXmlRead();
                    }
                }
            }
            finally
            {
                // Active must be cleared before the join, otherwise the progress loop never ends;
                // the join waits at most 750 ms, and the thread is a background thread, so it
                // cannot keep the process alive.
                state.Active = false;
                progressThread?.Join(750);
            }
        }

        /// <summary>
        /// Starts a background thread that refreshes the progress bar based on the current import index.
        /// </summary>
        /// <param name="state">The state of the running import.</param>
        /// <param name="progress">The progress bar to report to.</param>
        /// <returns>The started thread.</returns>
        internal static Thread ReportIndexBasedProgress(ImportState state, ProgressBarHelper progress)
        {
            var progressThread = new Thread(() => RefreshIndexBasedProgressBar(state, progress))
            {
                IsBackground = true,
                Name = "AutosarImporter:RefreshIndexBasedProgressBar"
            };
            progressThread.Start();
            return progressThread;
        }

        /// <summary>
        /// Selects the indexes that must be checked to perform the import on.
        /// </summary>
        /// <param name="selectAll">Indicates whether all indexes should be returned.</param>
        /// <param name="elementSelections">The selected element indexes and the corresponding state.</param>
        /// <param name="importRoots">The import structure read from the AUTOSAR file</param>
        /// <param name="elementTypeRestriction">A flag indicating whether only elements of a certain type should be imported</param>
        /// <param name="allowedElementTypes">If <paramref name="elementTypeRestriction"/> is <c>true</c>: The type strings to consider</param>
        /// <returns>A list containing possibly selected indexes.</returns>
        internal static HashSet<UInt32> GetSelectedIndexes(bool selectAll, ISet<ElementSelection> elementSelections, List<ImportRoot> importRoots,
            bool elementTypeRestriction, string[] allowedElementTypes)
        {
            // Build selection based on element selection or current selection or all
            var selectedIndexes = new HashSet<UInt32>();
            if (selectAll)
            {
                foreach (var importRoot in importRoots)
                {
                    foreach (var node in importRoot.ImportNodes)
                    {
                        selectedIndexes.Add(node.Index);
                    }
                }
            }
            else
            {
                foreach (var importRoot in importRoots)
                {
                    foreach (var index in importRoot.GetSelectedIndexes(elementSelections))
                    {
                        selectedIndexes.Add(index);
                    }
                }
            }

            // Restrict selection if proxy model is imported. Restricted by element type
            if (elementTypeRestriction)
            {
				var oldSelectedIndexes = selectedIndexes;
                var filteredNodes = importRoots
                    .SelectMany(r => r.ImportNodes.Where(n => allowedElementTypes.Contains(n.ElementType) && oldSelectedIndexes.Contains(n.Index)))
                    .ToList();

                // For restriction all parent must be included into restricted selection
                // In our Testautomation we load the proxy model starting from EcuConfiguration.
                // So the reference to its parent must exist otherwise the elements do not show up.
                selectedIndexes = new HashSet<UInt32>(filteredNodes.Select(n => n.Index));
                // Ancestors are added back so that filtered elements keep a parent chain in the
                // structure.
                foreach (var element in filteredNodes)
                {
                    foreach (var parent in element.GetAncestors())
                    {
                        selectedIndexes.Add(parent.Index);
                    }
                }
            }

            return selectedIndexes;
        }

        /// <summary>
        /// Create an <see cref="ImportRoot"/> importStructure for each file stream.
        /// </summary>
        /// <param name="fileStreams">The file streams of AUTOSAR files to import.</param>
        /// <param name="autosarRoot">The root element of the Autosar model.</param>
        /// <param name="elementTypeRestriction">A flag indicating whether only elements of a certain type should be imported</param>
        /// <param name="allowedElementTypes">If <paramref name="elementTypeRestriction"/> is <c>true</c>: The type strings to consider</param>
        /// <returns>The root of the import structure for this file</returns>
        internal static List<ImportRoot> CreateImportStructure(IEnumerable<ImportFileStream> fileStreams, IAutosar autosarRoot, bool elementTypeRestriction, string[] allowedElementTypes)
        {
            uint index = 0;
            var importRoots = new List<ImportRoot>();
            foreach (var fileStream in fileStreams)
            {
                try
                {
                    // The index is passed by reference and keeps growing across files, so node
                    // indexes are unique over the whole import and one selection set can cover
                    // every root.
                    ImportRoot importStructure = new ImportRoot(fileStream, ref index, autosarRoot, elementTypeRestriction, allowedElementTypes);
                    importRoots.Add(importStructure);
                }
                catch (Exception e)
                {
                    // Wraps the error with the file name in front, keeping the inner exception and
                    // its message text.
                    throw new Exception("(" + fileStream.Name + ") " + e.Message, e); // Do not use FileExceptionException here because of an descriptive message from LoadAutosarExportRootElementAndCollectReference
                }
            }
            return importRoots;
        }

        /// <summary>
        /// Create <see cref="ImportFileStream"/>s from resolved and (possibly null) unresolved paths and adds them to
        /// a <see cref="List{ImportFileStream}"/>.
        /// </summary>
        /// <param name="resolvedPaths">An array of paths.</param>
        /// <param name="fileStreams">A <see cref="List{ImportFileStream}"/> that the <see cref="ImportFileStream"/>s will be added to.</param>
        /// <param name="unresolvedPaths">An array of paths without resolving $(ProjectDir). The length must be the same as resolvedPaths</param>
        internal static void CreateFileStreams(string[] resolvedPaths, List<ImportFileStream> fileStreams , string[] unresolvedPaths)
        {
            // With no unresolved paths, each stream gets a null unresolved path; a non-null array
            // shorter than resolvedPaths throws IndexOutOfRangeException.
            unresolvedPaths = unresolvedPaths ?? new string[resolvedPaths.Length];
            for (int i = 0; i < resolvedPaths.Length; i++)
            {
                string path = resolvedPaths[i];
                string unresolvedPath = unresolvedPaths[i];
                fileStreams.Add(FileTools.CreateImportFileStream(path, unresolvedPath));
            }
        }

        /// <summary>
        /// Closes all file streams.
        /// </summary>
        internal static void CloseFileStreamsSafely(List<ImportFileStream> fileStreams)
        {
            if (fileStreams != null)
            {
                foreach (var fileStream in fileStreams)
                    FileTools.CloseFileStreamSafely(fileStream);
            }
        }

        internal static void DisposeImportRoots(List<ImportRoot> importRoots)
        {
            if (importRoots != null)
            {
                foreach (var importRoot in importRoots.Where(root => root != null))
                    importRoot.Dispose();
            }
        }
    }
}
