/*
 * Reads an XML list of AUTOSAR project files, grouped under a Project element and named
 * EcuConfiguration elements, and brings the project's ECU configurations and attached files in
 * line with it. Read runs the whole job in one user transaction. It resolves the list path into
 * resolvedListPath, which ValidateFile and GetListAutosarProjectFiles then read. It checks names,
 * schema and listed files, and lets ChangeAnalyser compute the differences. After the user
 * confirms, PerformChanges edits the project and the serializer reloads every project file; a
 * failed check throws before the project is touched.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList
{
    internal class ListReader
    {
        /// <summary>
        /// Key of the project-root group in both dictionaries built here; ChangeAnalyser skips it
        /// when comparing configuration names, and PerformChanges maps it to the root AUTOSAR file
        /// list.
        /// </summary>
        internal static readonly string ProjectKey = "";

        private readonly IProject project;
        private readonly string listPath;

        private readonly AutosarSerializerPart.ErrorContext errorContext;
        private readonly bool synchronizeEcuConfigurations;
        /// <summary>
        /// When true, the final reload runs with RequestConfirmation.Never, otherwise with Always.
        /// </summary>
        private readonly bool fromAutomation;

        private string resolvedListPath;

        public ListReader(IProject project, string listPath, AutosarSerializerPart.ErrorContext errorContext, bool synchronizeEcuConfigurations, bool fromAutomation)
        {
            this.project = project;
            this.listPath = listPath;
            this.errorContext = errorContext;
            this.synchronizeEcuConfigurations = synchronizeEcuConfigurations;
            this.fromAutomation = fromAutomation;
        }

        public void Read()
        {
            bool changesWereConfirmed = false;
            List<IEcuConfiguration> ecuConfigsToSync = null;
            
            using (UserTransactionManager.CreateTransaction("ReadAutosarProjectFileList(AutosarSerializer)", Resources.LoadingAutosarProjectFileListTransaction, UserTransactionType.Activity, true))
            {
                // Resolved first, because validation and parsing below both open the file through
                // this field.
                resolvedListPath = FileTools.BuildFilePath(listPath, project);

                // Must precede GetCurrentAutosarProjectFiles, which uses each configuration name
                // as a dictionary key and would fail on a duplicate; PerformChanges also finds
                // configurations by name.
                AutosarProjectFileList.Helper.CheckEcuConfigurationNameUniqueness(project);
                // Runs before the list is parsed, so a malformed or non-conforming list throws
                // before any items are built.
                ValidateFile();

                var currentAutosarProjectFiles = GetCurrentAutosarProjectFiles();
                var autosarProjectFilesFromList = GetListAutosarProjectFiles();
                // All groups are flattened into one sequence, so a file listed under two different
                // keys is also reported as not unique.
                CheckListAutosarProjectFiles(autosarProjectFilesFromList.SelectMany(kvp => kvp.Value));

                var analyser = new ChangeAnalyser(currentAutosarProjectFiles, autosarProjectFilesFromList);
                analyser.AnalyseChanges();

                if (analyser.HasChanges)
                {
                    // Changes are applied only when the user answers Yes, the default button; on
                    // any other answer nothing is stored, changed or reloaded.
                    if (AssembleChangesMessage(analyser).Submit().SetDefaultButton(DialogResultCode.Yes).ShowDetails().Display().DialogResult == DialogResultCode.Yes)
                    {
                        string listPathRelativeToProject = FileTools.MakePathRelativeToProject(project, resolvedListPath);

                        project.AutosarProjectFileListPath.Set(listPathRelativeToProject);
                        changesWereConfirmed = true;

                        // Snapshot of the configurations whose IsAsync is false, taken before any
                        // edits; PerformChanges takes removed configurations out of it and appends
                        // new ones, and the reload receives this list.
                        ecuConfigsToSync = project.EcuConfigurations.Where(ecuc => !ecuc.IsAsync.Value).ToList();
                        PerformChanges(analyser, ecuConfigsToSync);
                    }
                }
                else
                {
                    // With no differences the list path is still stored, and the user then decides
                    // whether to reload anyway, with No as the default; ecuConfigsToSync stays
                    // null on this path.
                    string listPathRelativeToProject = FileTools.MakePathRelativeToProject(project, resolvedListPath);
                    project.AutosarProjectFileListPath.Set(listPathRelativeToProject);

                    changesWereConfirmed = AutosarSerializerMessages.AutosarProjectFileListNoChangesQuestionMessage().Submit().SetDefaultButton(DialogResultCode.No).Display().DialogResult == DialogResultCode.Yes;
                }

                if (changesWereConfirmed)
                {
                    // Reloads all project files, including those just added; a false result
                    // throws.
                    if (!((AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer).LoadAutosarProjectFiles(project.GetAllAutosarProjectFiles(), synchronizeEcuConfigurations, ecuConfigsToSync, fromAutomation ? RequestConfirmation.Never : RequestConfirmation.Always))
                        throw new Exception(Resources.ExceptionReadingAutosarProjectFilesFailed);
                }
            }
        }

        /// <summary>
        /// Configurations are removed and added before any files, because the file-adding loop
        /// finds a configuration by name with First, which throws if a new configuration is not
        /// there yet. Files of removed configurations were already left out by ChangeAnalyser.
        /// </summary>
        private void PerformChanges(ChangeAnalyser analyser, List<IEcuConfiguration> ecuConfigsToSync)
        {
            using (UserTransactionManager.CreateTransaction("ListReader.PerformChanges(AutosarSerializer)", Resources.ProgressDialogTextPerformingAutosarProjectFileChanges, UserTransactionType.Activity, true))
            {
                foreach (string ecuConfig in analyser.EcuConfigurationsToRemove)
                {
                    // The names to remove come from the current project's configurations; First
                    // throws if a name is not found.
                    var ecuConfigToRemove = project.EcuConfigurations.First(ec => ec.Name.Value == ecuConfig);
                    ecuConfigsToSync.Remove(ecuConfigToRemove);
                    ecuConfigToRemove.Delete();
                }

                foreach (string ecuConfig in analyser.EcuConfigurationsToAdd)
                {
                    var aec = project.EcuConfigurations.AddNew(false);
                    aec.Name.Set(ecuConfig);
                    ecuConfigsToSync.Add(aec);
                }

                foreach (AutosarProjectFileItem apf in analyser.AutosarProjectFilesToRemove.SelectMany(kvp => kvp.Value))
                {
                    // Each deletion runs inside the scope returned by DelayTargetResolve, which is
                    // disposed right after that one delete.
                    using (project.DelayTargetResolve())
                    {
                        apf.AutosarProjectFileEntity.Delete();
                    }
                }

                foreach (var kvp in analyser.AutosarProjectFilesToAdd)
                {
                    ICreateableListDescriptor<IAutosarProjectFile> amfl;
                    // ProjectKey files go to the root AUTOSAR element; other keys name an ECU
                    // configuration, existing or added above.
                    if (kvp.Key == ProjectKey)
                    {
                        amfl = project.RootAUTOSAR.Value.AutosarProjectFiles;
                    }
                    else
                    {
                        amfl = project.EcuConfigurations.First(ec => ec.Name.Value == kvp.Key).AutosarProjectFiles;
                    }

                    foreach (AutosarProjectFileItem apfi in kvp.Value)
                    {
                        var newApf = amfl.AddNew(false);
                        // ArSchemaNone (unset) is set here; the real schema is determined when the
                        // reload reads the file.
                        newApf.SchemaVersion.Set(ArSchemas.ArSchemaNone);
                        newApf.TrySetUriWithAutosarProjectFileMacro(apfi.ResolvedPath);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a nested question with one child per configuration to remove, then one per
        /// configuration to add. It then adds one child per key with file changes, holding a line
        /// per removed file (by OriginalPath) and per added file (by ResolvedPath).
        /// </summary>
        private RawMessage AssembleChangesMessage(ChangeAnalyser analyser)
        {
            var message = AutosarSerializerMessages.AutosarProjectFileListChangedQuestionMessage();

            foreach (string ecuConfigToRemove in analyser.EcuConfigurationsToRemove)
            {
                message.AddChild(AutosarSerializerMessages.GenericInfoMessage(string.Format(Resources.MessagePendingActionRemoveEcuConfiguration, ecuConfigToRemove)));
            }

            foreach (string ecuConfigToAdd in analyser.EcuConfigurationsToAdd)
            {
                message.AddChild(AutosarSerializerMessages.GenericInfoMessage(string.Format(Resources.MessagePendingActionAddEcuConfiguration, ecuConfigToAdd)));
            }

            // Keys from both file results, each taken once, so a key with both removals and
            // additions yields a single child.
            foreach (string ecuConfigKey in analyser.AutosarProjectFilesToRemove.Keys.Concat(analyser.AutosarProjectFilesToAdd.Keys).Distinct().ToList())
            {
                // The root group is labelled with the project name, and other keys with the
                // configuration name plus a suffix.
                var ecuConfigName = ecuConfigKey == ProjectKey ? project.Name.Value : ecuConfigKey + " (ECU configuration)";

                var childMessage = AutosarSerializerMessages.GenericInfoMessage(string.Format(Resources.MessageChangesInAutosarProjectFileRoot, ecuConfigName));
                if (analyser.AutosarProjectFilesToRemove.ContainsKey(ecuConfigKey))
                {
                    foreach (var apfi in analyser.AutosarProjectFilesToRemove[ecuConfigKey])
                    {
                        childMessage.AddChild(AutosarSerializerMessages.GenericInfoMessage(string.Format(Resources.MessagePendingActionRemoveAutosarProjectFile, apfi.OriginalPath)));
                    }
                }

                if (analyser.AutosarProjectFilesToAdd.ContainsKey(ecuConfigKey))
                {
                    foreach (var apfi in analyser.AutosarProjectFilesToAdd[ecuConfigKey])
                    {
                        childMessage.AddChild(AutosarSerializerMessages.GenericInfoMessage(string.Format(Resources.MessagePendingActionAddAutosarProjectFile, apfi.ResolvedPath)));
                    }
                }

                message.AddChild(childMessage);
            }

            return message;
        }

        /// <summary>
        /// Checks each listed file for uniqueness, existence and schema validity, and stops at the
        /// first failing file. Any failure throws after its message is submitted, so Read never
        /// reaches PerformChanges with a bad list.
        /// </summary>
        private void CheckListAutosarProjectFiles(IEnumerable<AutosarProjectFileItem> listAutosarProjectFiles)
        {
            using (AutosarSerializerMessages.CheckingAutosarProjectFilesInListMessage().Submit().UseAsContext())
            {
                bool encounteredErrors = false;
                foreach (var listAutosarProjectFile in listAutosarProjectFiles)
                {
                    var resolvedPath = listAutosarProjectFile.ResolvedPath;

                    // Compares the item with every other item, so the check is quadratic; with two
                    // matching items, the first one reached is reported.
                    if (listAutosarProjectFiles.Where(other => other != listAutosarProjectFile).Any(other => other.Matches(listAutosarProjectFile)))
                    {
                        encounteredErrors = true;
                        errorContext.SubmitErrorMessage(AutosarSerializerMessages.GenericErrorMessage(string.Format(Resources.ErrorMessageAutosarProjectFilePathInListNotUnique, resolvedPath)));
                        break;
                    }

                    // Checked before opening, so a missing file gets its own message instead of
                    // the generic failure below.
                    if (!File.Exists(resolvedPath))
                    {
                        encounteredErrors = true;
                        errorContext.SubmitErrorMessage(AutosarSerializerMessages.GenericErrorMessage(string.Format(Resources.ErrorMessageAutosarProjectFileDoesNotExist, resolvedPath)));
                        break;
                    }

                    try
                    {
                        using (var infs = new ImportFileStream(resolvedPath, resolvedPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            // Only pass or fail is used; the detected schema is discarded.
                            if (!AutosarProjectFileReader.RecognizeSchemaAndValidate(infs, errorContext, false, out _))
                            {
                                encounteredErrors = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from opening or validating the file becomes an error
                        // message carrying its text.
                        encounteredErrors = true;
                        errorContext.SubmitErrorMessage(AutosarSerializerMessages.GenericErrorMessage(string.Format(Resources.ErrorMessageFailedToCheckAutosarProjectFileReason, resolvedPath, ex.Message)));
                        break;
                    }
                }

                if (encounteredErrors)
                    throw new AutosarSerializerException(Resources.ExceptionAutosarProjectFileListContainsInvalidFiles);
            }
        }

        /// <summary>
        /// Builds the listed grouping. The ProjectKey entry is added first and exists even when
        /// empty, followed by one entry per EcuConfiguration element, keyed by its Name attribute.
        /// Each child element becomes one item built with the list path and project. A repeated
        /// Name makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, List<AutosarProjectFileItem>> GetListAutosarProjectFiles()
        {
            var retDict = new Dictionary<string, List<AutosarProjectFileItem>>();

            XDocument doc = XDocument.Load(resolvedListPath);

            var projectMfis = new List<AutosarProjectFileItem>();
            retDict.Add(ProjectKey, projectMfis);
            foreach (XElement e in doc.Root.ElementNamed("Project").Elements())
            {
                projectMfis.Add(new AutosarProjectFileItem(e, resolvedListPath, project));
            }

            foreach (XElement ecuConfiguration in doc.Root.ElementsNamed("EcuConfiguration"))
            {
                var ecuConfigMfis = new List<AutosarProjectFileItem>();
                retDict.Add(ecuConfiguration.AttributeNamed("Name").Value, ecuConfigMfis);
                foreach (XElement e in ecuConfiguration.Elements())
                {
                    ecuConfigMfis.Add(new AutosarProjectFileItem(e, resolvedListPath, project));
                }
            }

            return retDict;
        }

        /// <summary>
        /// Builds the current grouping in the same shape from the root AUTOSAR element and each ECU
        /// configuration. Files with IsDefaultFile set are skipped, so they are never compared and
        /// never scheduled for removal.
        /// </summary>
        private Dictionary<string, List<AutosarProjectFileItem>> GetCurrentAutosarProjectFiles()
        {
            var retDict = new Dictionary<string, List<AutosarProjectFileItem>>();

            var AutosarProjectFiles = new List<AutosarProjectFileItem>();
            retDict.Add(ProjectKey, AutosarProjectFiles);
            foreach (IAutosarProjectFile autosarProjectFile in project.RootAUTOSAR.Value.AutosarProjectFiles.Where(mf => !mf.IsDefaultFile))
            {
                AutosarProjectFiles.Add(new AutosarProjectFileItem(autosarProjectFile));
            }

            foreach (IEcuConfiguration ecuConfig in project.EcuConfigurations)
            {
                var ecuConfigMfis = new List<AutosarProjectFileItem>();
                retDict.Add(ecuConfig.Name.Value, ecuConfigMfis);
                foreach (IAutosarProjectFile autosarProjectFile in ecuConfig.AutosarProjectFiles.Where(mf => !mf.IsDefaultFile))
                {
                    ecuConfigMfis.Add(new AutosarProjectFileItem(autosarProjectFile));
                }
            }

            return retDict;
        }

        /// <summary>
        /// Validates the list against an XSD from the environment's schema root, chosen by whether
        /// the text contains "&lt;MasterFileList". All problems are submitted to errorContext
        /// before one exception is thrown.
        /// </summary>
        private void ValidateFile()
        {
            using (AutosarSerializerMessages.ValidatingAutosarProjectFileListMessage().Submit().UseAsContext())
            {
                var listContent = File.ReadAllText(resolvedListPath);

                string schemaName = listContent.Contains("<MasterFileList") ? "MasterFileList.xsd" : "AutosarProjectFileList.xsd";

                var schemas = new System.Xml.Schema.XmlSchemaSet();
                schemas.Add(null, Path.Combine(ServiceProvider.TryGetService<torneTec.SystemDesk.Core.Special.IEnvironmentManager>().XmlSchemaRoot, schemaName));
                Exception xmlEx = null;
                List<XmlSchemaException> validationExceptions = new();

                var xrs = new XmlReaderSettings();
                xrs.ValidationType = ValidationType.Schema;
                xrs.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                // With a handler attached, schema errors and warnings are collected instead of
                // thrown, so reading continues and all of them are reported; a collected warning
                // also fails the check.
                xrs.ValidationEventHandler += ((sender, args) => { validationExceptions.Add(args.Exception); });
                xrs.Schemas = schemas;

                using (XmlReader reader = XmlReader.Create(resolvedListPath, xrs))
                {
                    try
                    {
                        // Reading to the end is what drives validation; a well-formedness error
                        // stops the reading and is kept in xmlEx.
                        while (reader.Read()) { }
                    }
                    catch (XmlException ex)
                    {
                        xmlEx = ex;
                    }
                }

                if ((validationExceptions.Count > 0) || (xmlEx is not null))
                {
                    foreach (var ex in validationExceptions)
                    {
                        // Each schema problem carries its own line and position, which are turned
                        // into a file position for the message.
                        errorContext.SubmitErrorMessage(AutosarSerializerMessages.XmlSchemaExceptionMessage(resolvedListPath.GetFilePosition(ex.LineNumber, ex.LinePosition), resolvedListPath, ex.Message));
                    }
                    if (xmlEx is not null)
                    {
                        errorContext.SubmitErrorMessage(AutosarSerializerMessages.GenericErrorMessage(xmlEx.Message));
                    }

                    throw new AutosarSerializerException(Resources.ExceptionAutosarProjectFileListDoesNotConformToSchema);
                }
            }
        }
    }
}
