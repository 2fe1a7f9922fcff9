/*
 * Drives a dialog that imports AUTOSAR engineering objects from ASAM catalog files into the active
 * project. The user adds or removes .ctlg files, and each change calls ReloadView. ReloadView
 * reads every listed catalog, collects the engineering keys it declares, and matches them against
 * the engineering objects of the project's SWC implementations to build a tree of matching
 * implementations. Files rejected by namespace, schema or reader are reported and dropped from the
 * list. Pressing OK, which is enabled only while an implementation in the tree is selected, checks
 * each file again and passes the selected implementations and the file to the importer, with
 * results grouped under one import message.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using static torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog;
using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;
using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel.ContainerComm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling.Dialogs
{
    /// <summary>
    /// Data context for the CatalogImport dialog.
    /// </summary>
    internal class CatalogImportViewModel : BaseViewModel<CatalogImport>
    {

        #region - public Properties -

        /// <summary>
        /// Tree model shown in the dialog; ReloadView replaces this instance while reading files
        /// and then points the view at whatever instance the field holds afterwards.
        /// </summary>
        private FilteredTreeViewModel filteredTreeViewModel;

        /// <summary>
        /// Full paths of the chosen catalogs; ShowAddCatalogFileDialog keeps out exact duplicates
        /// and ReloadView removes files that fail.
        /// </summary>
        private ObservableCollection<string> targetFiles;

        /// <summary>
        /// Each command field is created on first access by its property getter, then disposed and
        /// reset to null by Terminate.
        /// </summary>
        private RelayCommand selectAllCommand;

        private RelayCommand clearAllCommand;

        private RelayCommand addFileCommand;

        private RelayCommand removeFileCommand;

        /// <inheritdoc/>
        public CatalogImportViewModel() : base()
        {
            targetFiles = new ObservableCollection<string>();

            // Initial tree settings; ReloadView applies the same three settings again after
            // rebuilding, because it installs new tree model instances.
            this.filteredTreeViewModel = new FilteredTreeViewModel()
            {
                IsExpanded = true,
                ShowFilter = false,
                SelectionMode = SelectionMode.MultipleElements
            };
        }

        /// <summary>
        /// Command to select all elements of the tree.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                if (selectAllCommand == null)
                {
                    // The can-execute predicate always returns true, so select-all stays enabled
                    // even for an empty tree, where SelectElements simply iterates nothing.
                    selectAllCommand = new RelayCommand(o =>
                    {
                        SelectAll();
                    }, o => true);
                }

                return selectAllCommand;
            }
        }

        /// <summary>
        /// Command to deselect all elements of the tree.
        /// </summary>
        public ICommand ClearAllCommand
        {
            get
            {
                if (clearAllCommand == null)
                {
                    clearAllCommand = new RelayCommand(o =>
                    {
                        ClearAll();
                    }, o => true);
                }

                return clearAllCommand;
            }
        }

        /// <summary>
        /// Opens the file picker, merges the chosen files into TargetFiles and rebuilds the tree.
        /// </summary>
        public ICommand AddFileCommand
        {
            get
            {
                if (addFileCommand == null)
                {
                    addFileCommand = new RelayCommand(o =>
                    {
                        ShowAddCatalogFileDialog();
                    }, o => true);
                }

                return addFileCommand;
            }
        }

        public ICommand RemoveFileCommand
        {
            get
            {
                if (removeFileCommand == null)
                {
                    removeFileCommand = new RelayCommand(o =>
                    {
                        // The predicate enables the command only while a file is selected in the
                        // list; RemoveTargetFile also ignores null.
                        RemoveTargetFile(SelectedFile);
                    }, o => SelectedFile != null);
                }

                return removeFileCommand;
            }
        }
        #endregion


        #region - public Properties -

        public FilteredTreeViewModel FilteredTreeViewModel => filteredTreeViewModel;


        /// <summary>
        /// The setter swaps the collection reference but does not rebuild the tree; only the add,
        /// remove and reload paths do that.
        /// </summary>
        public ObservableCollection<string> TargetFiles
        {
            get
            {
                return this.targetFiles;
            }
            set
            {
                targetFiles = value;
            }
        }
        public string SelectedFile { get; set; }


        #endregion

        /// <summary>
        /// Multiselect lets several catalogs be added at once, and only the .ctlg filter is
        /// offered.
        /// </summary>
        public void ShowAddCatalogFileDialog()
        {
            OpenFileDialogConfiguration openFileDialogConfiguration = new OpenFileDialogConfiguration()
            {
                ValidateNames = true,
                CheckPathExists = true,
                Filter = "ASAM Catalog 3.0.0 File|*.ctlg",
                FilterIndex = 1,
                Multiselect = true
            };

            OpenFileDialogResult openFileDialogResult = DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.ImportExport, openFileDialogConfiguration);
            // The result is tested through its boolean conversion; on cancel no files are added,
            // but ReloadView still runs and re-reads every listed file.
            if (openFileDialogResult)
            {
                foreach (string filename in openFileDialogResult.FileNames)
                {
                    // Contains uses ordinal string equality, so a path is skipped only when it
                    // matches an existing entry character for character.
                    if (!targetFiles.Contains(filename))
                    {
                        targetFiles.Add(filename);
                    }
                }
            }

            ReloadView();
        }

        /// <summary>
        /// Removes one path and rebuilds the tree from the remaining files; a null argument does
        /// nothing, not even a reload.
        /// </summary>
        internal void RemoveTargetFile(string filename)
        {
            if (filename != null)
            {
                targetFiles.Remove(filename);
                ReloadView();
            }
        }
        /// <summary>
        /// Rebuilds the tree from scratch. For each listed file it reads the catalog, collects its
        /// keys, and adds every project implementation that owns an engineering object whose key
        /// appears there. containers accumulates across all files, so the tree shows the union of
        /// matches.
        /// </summary>
        internal void ReloadView()
        {
            // Each implementation appears at most once, because every Add is guarded by a Contains
            // check.
            List<IBaseElement> containers = new List<IBaseElement>();
            SubmittedMessageAdapter contextSubmittedMessage = null;
            try
            {
                if (targetFiles.Any())
                {
                    // The analysis context message is opened only for a non-empty list, so an
                    // empty list rebuilds an empty tree without submitting any message.
                    contextSubmittedMessage = AutosarSerializerMessages.AnalyseCatalogsMessage().Submit().SetAsContext();
                }
                // Failed paths are removed only after the loop, because removing from targetFiles
                // while enumerating it would throw.
                List<string> failedFiles = new List<string>();
                foreach (string targetFile in targetFiles)
                {
                    bool analysisFailed = false;
                    Catalog currentDocument = null;
                    // A new tree model is created on each pass, and only the one from the last
                    // pass is filled after the loop. With an empty list the loop doesn't run, so
                    // the current instance is cleared and reused.
                    filteredTreeViewModel = new FilteredTreeViewModel();

                    AsamCatalogReader asamCatalogReader = new AsamCatalogReader();
                    SubmittedMessageAdapter fileSubmittedMessageAdapter = null;
                    try
                    {
                        // Per-file context, so messages submitted below nest under this file; the
                        // finally block removes it even when an exception escapes.
                        fileSubmittedMessageAdapter = AutosarSerializerMessages.ExecuteCatalogAnalysisMessage(targetFile).Submit().SetAsContext();
                        // A missing file gets no message and is not marked as failed, so it stays
                        // in the list and contributes nothing to the tree.
                        if (System.IO.File.Exists(targetFile))
                        {
                            // Files whose root namespace equals the fixed container-catalog
                            // namespace, compared ignoring case, are rejected with their own
                            // message. All other files go through schema validation.
                            if (!NamespaceIgnorantXmlTextReader.ExtractNamespace(targetFile).Equals("http://www.tornetec.de/AsamContainerCatalog/3.0.0", StringComparison.InvariantCultureIgnoreCase))
                            {
                                AsamCatalogSchemaValidator validator = new AsamCatalogSchemaValidator(targetFile);
                                // Only a document that passes the schema is read. A read exception
                                // is reported with its text and marks the file as failed instead
                                // of aborting the remaining files.
                                if (validator.ValidateDocument())
                                {
                                    validator.Close();
                                    try
                                    {
                                        currentDocument = asamCatalogReader.Read(targetFile);
                                        AutosarSerializerMessages.CatalogAnalysisSuccessfullyMessage(FilePath: targetFile).Submit();
                                    }
                                    catch (Exception e)
                                    {
                                        AutosarSerializerMessages.CatalogAnalysisFailedMessage(FilePath: targetFile, ExceptionText: e.Message).Submit().Display();
                                        analysisFailed = true;
                                    }
                                }
                                else
                                {
                                    AutosarSerializerMessages.CatalogSchemaValidationFailedMessage(FilePath: targetFile).Submit().Display();
                                    analysisFailed = true;
                                }
                                // Also reached when validation fails, so the validator is closed
                                // on that path too.
                                validator.Close();
                            }
                            else
                            {
                                AutosarSerializerMessages.CatalogIsTornetecContainerManagementCatalogFormatMessage(FilePath: targetFile).Submit().Display();
                                analysisFailed = true;
                            }
                        }

                        // currentDocument is non-null only after a successful read, so missing,
                        // rejected and failed files skip the matching step.
                        if (currentDocument != null)
                        {
                            AutosarEngineeringKeyCollector autosarEngineeringKeyCollector = new AutosarEngineeringKeyCollector(catalog: currentDocument);
                            // Keys declared in the catalog; the matching below relies on
                            // AutosarEngineeringKey equality through List.Contains.
                            List<AutosarEngineeringKey> autosarEngineeringObjects = autosarEngineeringKeyCollector.CollectAutosarEngineeringKeys();
                            // CollectElements is queried again for every file, pairing each
                            // engineering object in the active project with the implementation
                            // that owns it.
                            foreach (KeyValuePair<IAutosarEngineeringObject, IImplementation> keyValuePair in CollectElements())
                            {
                                // An object with revision labels matches if any one of its
                                // revisions forms a key found in the catalog. For example, labels
                                // "1.0" and "2.0" checked against a catalog key with revision
                                // "2.0" add the implementation on the second label.
                                if (keyValuePair.Key is not null && keyValuePair.Key.RevisionLabels is not null && keyValuePair.Key.RevisionLabels.Count > 0)
                                {
                                    {
                                        foreach (string revision in keyValuePair.Key.RevisionLabels)
                                        {
                                            if (autosarEngineeringObjects.Contains(new AutosarEngineeringKey(shortLabel: keyValuePair.Key.ShortLabel.Value, category: keyValuePair.Key.Category.Value, domain: keyValuePair.Key.Domain.Value, revision: revision)) && !containers.Contains(keyValuePair.Value))
                                            {
                                                containers.Add(keyValuePair.Value);
                                            }
                                        }
                                    }
                                }
                                else if (keyValuePair.Key is not null)
                                {
                                    // An object with no revision labels, or an empty list of them,
                                    // is matched by short label, category and domain alone, using
                                    // the key constructor without a revision.
                                    if (autosarEngineeringObjects.Contains(new AutosarEngineeringKey(shortLabel: keyValuePair.Key.ShortLabel.Value, category: keyValuePair.Key.Category.Value, domain: keyValuePair.Key.Domain.Value)) && !containers.Contains(keyValuePair.Value))
                                    {
                                        containers.Add(keyValuePair.Value);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Removing the per-file context before the next file keeps each file's
                        // messages under its own entry.
                        fileSubmittedMessageAdapter?.RemoveContext();
                    }

                    // A file counts as failed if it was rejected by namespace, schema or reader;
                    // it is dropped from the list so only readable catalogs remain.
                    if (analysisFailed)
                    {
                        failedFiles.Add(targetFile);
                    }
                }
                foreach (var item in failedFiles)
                {
                    targetFiles.Remove(item);
                }
            }
            finally
            {
                // Removed in a finally block, so the analysis context doesn't stay active if
                // namespace extraction or validation throws.
                contextSubmittedMessage?.RemoveContext();
            }

            // Fills the remaining tree model from the collected implementations, letting
            // CreateTreeByOwner build the hierarchy from their owners. It then restores the
            // display settings from the constructor.
            if (filteredTreeViewModel != null)
            {
                filteredTreeViewModel.Elements.Clear();
                filteredTreeViewModel.CreateTreeByOwner(containers);
                filteredTreeViewModel.IsExpanded = true;
                filteredTreeViewModel.ShowFilter = false;
                filteredTreeViewModel.SelectionMode = SelectionMode.MultipleElements;
            }

            // Rebinding is needed because the field may now hold a different instance from the one
            // the view was showing; the type check guards the cast to CatalogImport.
            Dialog.DataContext = this;
            if (Dialog is CatalogImport)
            {
                ((CatalogImport)Dialog).filteredTree.ViewModel = (BasicFilteredTreeViewModel)FilteredTreeViewModel;
            }
        }
        protected override bool CanHitHelpButton()
        {
            return true;
        }

        protected override void OnHelpButtonClicked()
        {
            // Opens the help topic for engineering object import; if no context is created,
            // nothing is shown.
            IHelpContext helpContext = HelpManager.CreateHelpContext(93, 600, HelpContexts.AutosarEngineeringObjectImport);

            if (helpContext != null)
            {
                helpContext.Show();
            }
        }

        /// <summary>
        /// Import runs before the base OK handling, and failures for a single file are caught
        /// inside Import.
        /// </summary>
        protected override void OnOkButtonClicked()
        {
            this.Import();
            base.OnOkButtonClicked();
        }

        /// <summary>
        /// OK is enabled only while ContainsSelectedElements finds a selected implementation in the
        /// tree.
        /// </summary>
        protected override bool CanHitOkButton()
        {
            return this.ContainsSelectedElements();
        }
        /// <summary>
        /// Checks each listed file the same way ReloadView does, then imports engineering objects
        /// from every file that passes, using the current tree selection each time. Results for
        /// each file are gathered as child messages, and the import message is submitted only if at
        /// least one file produced one.
        /// </summary>
        public void Import()
        {
            RawMessage importCatalogMessage = AutosarSerializerMessages.ImportCatalogsMessage();
            foreach (string filename in targetFiles)
            {
                // Missing files are skipped silently and add no child message.
                if (System.IO.File.Exists(filename))
                {
                    RawMessage executeCatalogImportMessage = AutosarSerializerMessages.ExecuteCatalogImportMessage(FilePath: filename);
                    if (!NamespaceIgnorantXmlTextReader.ExtractNamespace(filename).Equals("http://www.tornetec.de/AsamContainerCatalog/3.0.0", StringComparison.InvariantCultureIgnoreCase))
                    {
                        AsamCatalogSchemaValidator validator = new AsamCatalogSchemaValidator(filename);
                        if (validator.ValidateDocument())
                        {
                            // The importer is built from the current tree selection, gathered
                            // again for each file; with nothing selected it receives an empty
                            // list.
                            AutosarEngineeringImporter autosarEngineeringImporter = new AutosarEngineeringImporter(CollectSelectedElements());
                            validator.Close();
                            try
                            {
                                // Path validation happens inside the try block, so an invalid path
                                // is reported as an import failure for that file and the loop
                                // continues.
                                FileHelper.ValidatePath(filename);
                                autosarEngineeringImporter.ImportEngineeringObjects(new FileInfo(filename));
                                executeCatalogImportMessage.AddChild(AutosarSerializerMessages.CatalogImportSuccessfullyMessage(FilePath: filename));
                            }
                            catch (Exception e)
                            {
                                executeCatalogImportMessage.AddChild(AutosarSerializerMessages.CatalogImportFailedMessage(FilePath: filename, ExceptionText: e.Message));
                            }
                        }
                        else
                        {
                            executeCatalogImportMessage.AddChild(AutosarSerializerMessages.CatalogSchemaValidationFailedMessage(FilePath: filename));
                        }
                        validator.Close();
                    }
                    else
                    {
                        executeCatalogImportMessage.AddChild(AutosarSerializerMessages.CatalogIsTornetecContainerManagementCatalogFormatMessage(FilePath: filename));
                    }

                    // The per-file message is attached whatever the outcome, so each existing file
                    // has exactly one entry under the import message.
                    importCatalogMessage.AddChild(executeCatalogImportMessage);
                }
            }

            // If no listed file exists, the import message has no children and is never submitted.
            if (importCatalogMessage.ChildMessages.Any())
            {
                importCatalogMessage.Submit();
            }
        }

        internal void SelectAll()
        {
            SelectElements(true);
        }

        internal void ClearAll()
        {
            SelectElements(false);
        }

        /// <summary>
        /// Walks the descendants of every root element; the roots themselves are not tested, only
        /// their children at any depth.
        /// </summary>
        private List<IImplementation> CollectSelectedElements()
        {
            List<IImplementation> selectedElements = new List<IImplementation>();
            foreach (ITreeElementViewModel element in filteredTreeViewModel.Elements)
            {
                this.CollectSelectedElements(element, ref selectedElements);
            }

            return selectedElements;
        }

        /// <summary>
        /// Adds a child only when it wraps an implementation and IsSelected compares equal to true;
        /// any other state counts as unselected. Recursion continues into every child, whatever its
        /// type.
        /// </summary>
        private void CollectSelectedElements(ITreeElementViewModel treeElementViewModel, ref List<IImplementation> selectedElements)
        {
            foreach (ITreeElementViewModel child in treeElementViewModel.Children)
            {
                if (child is ReferrableTreeElementViewModel referrableChild)
                {
                    if (referrableChild.Element is IImplementation implementation)
                    {
                        if (child.IsSelected == true)
                        {
                            selectedElements.Add(referrableChild.Element as IImplementation);
                        }
                    }
                }

                this.CollectSelectedElements(child, ref selectedElements);
            }
        }

        /// <summary>
        /// Sets the flag on the roots and then, recursively, on every descendant, so select-all and
        /// clear-all cover the whole tree.
        /// </summary>
        private void SelectElements(bool value)
        {
            foreach (ITreeElementViewModel element in filteredTreeViewModel.Elements)
            {
                element.IsSelected = value;
                this.SelectElements(element, value);
            }
        }

        private void SelectElements(ITreeElementViewModel treeElementViewModel, bool value)
        {
            foreach (ITreeElementViewModel child in treeElementViewModel.Children)
            {
                child.IsSelected = value;
                this.SelectElements(child, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Element is selected.
        /// This is recursive.
        /// </summary>
        private bool ContainsSelectedElements()
        {
            // Stops at the first root whose subtree contains a selected implementation; an empty
            // tree yields false.
            foreach (ITreeElementViewModel element in filteredTreeViewModel.Elements)
            {
                if (this.ContainsSelectedElements(element))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the element is selected.
        ///  </summary>
        private bool ContainsSelectedElements(ITreeElementViewModel treeElementViewModel)
        {
            // Checks direct children for a selected implementation and descends only into children
            // that wrap an IARPackage. Implementations nested under other element kinds are
            // therefore not reached here, whereas CollectSelectedElements descends into every
            // child.
            foreach (ITreeElementViewModel child in treeElementViewModel.Children)
            {
                if (child is ReferrableTreeElementViewModel referrableChild)
                {
                    if (referrableChild.Element is IImplementation implementation)
                    {
                        if (child.IsSelected == true)
                        {
                            return true;
                        }
                    }

                    if (referrableChild.Element is IARPackage)
                    {
                        if (this.ContainsSelectedElements(child))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Lists every engineering object referenced by the active project's SWC implementations,
        /// each paired with its implementation, so one implementation appears once per object.
        /// </summary>
        private IEnumerable<KeyValuePair<IAutosarEngineeringObject, IImplementation>> CollectElements()
        {
            List<KeyValuePair<IAutosarEngineeringObject, IImplementation>> baseElements = new List<KeyValuePair<IAutosarEngineeringObject, IImplementation>>();
            // Keeps only implementations under the active project's root AUTOSAR element; ToList
            // fixes the query result before iterating.
            foreach (ISwcImplementation implementation in DialogManager.QueryElements<ISwcImplementation>().Where(x => x.RootAutosar == ProjectManager.ActiveProject.RootAUTOSAR.Value).ToList())
            {
                IterateThroughAutosarEngineeringObjects(ref baseElements, implementation);
            }
            return baseElements;
        }

        /// <summary>
        /// Flattens four sources into pairs: the artifact descriptors of every code descriptor, and
        /// the descriptors referenced by generated artifacts, required artifacts and required
        /// generator tools.
        /// </summary>
        private void IterateThroughAutosarEngineeringObjects(ref List<KeyValuePair<IAutosarEngineeringObject, IImplementation>> baseElements, ISwcImplementation implementation)
        {
            baseElements.AddRange(((IImplementation)implementation).CodeDescriptors.SelectMany(codeDescriptor => codeDescriptor.ArtifactDescriptors, (codeDescriptor, artifactDescriptor) => new KeyValuePair<IAutosarEngineeringObject, IImplementation>(artifactDescriptor, (IImplementation)implementation)));
            // For the three reference lists the descriptor is read through Value; if that yields
            // null, the pair has a null key, which ReloadView's null checks skip.
            baseElements.AddRange(((IImplementation)implementation).GeneratedArtifacts.Select(artefact => new KeyValuePair<IAutosarEngineeringObject, IImplementation>(artefact.ArtifactDescriptor.Value, (IImplementation)implementation)));
            baseElements.AddRange(((IImplementation)implementation).RequiredArtifacts.Select(artefact => new KeyValuePair<IAutosarEngineeringObject, IImplementation>(artefact.ArtifactDescriptor.Value, (IImplementation)implementation)));
            baseElements.AddRange(((IImplementation)implementation).RequiredGeneratorTools.Select(artefact => new KeyValuePair<IAutosarEngineeringObject, IImplementation>(artefact.ArtifactDescriptor.Value, (IImplementation)implementation)));
        }

        #region - Base -

        /// <inheritdoc/>
        public override string DialogTitle
        {
            get { return "SystemDesk - Import AUTOSAR Engineering Objects"; }
        }

        /// <inheritdoc/>
        public override void BeforeClosingDialog()
        {
            // Terminate runs after the base class's closing steps.
            base.BeforeClosingDialog();

            Terminate();
        }
        /// <summary>
        /// Disposes each command that was created and resets its field, so a later getter call
        /// would create a new command.
        /// </summary>
        private void Terminate()
        {

            if (selectAllCommand != null)
            {
                selectAllCommand.Dispose();
                selectAllCommand = null;
            }

            if (clearAllCommand != null)
            {
                clearAllCommand.Dispose();
                clearAllCommand = null;
            }

            if (addFileCommand != null)
            {
                addFileCommand.Dispose();
                addFileCommand = null;
            }

            if (removeFileCommand != null)
            {
                removeFileCommand.Dispose();
                removeFileCommand = null;
            }
        }

        #endregion -
    }
}
