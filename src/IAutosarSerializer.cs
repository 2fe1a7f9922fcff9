using System.Collections.Generic;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using static torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCParameterDefTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.VEcu;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// The public interface of the AUTOSAR serializer component: import and export of AUTOSAR
    /// files, AUTOSAR project files and their list, schema conversion, difference checks, ASAM
    /// catalogs and AUTOSAR templates. The host publishes <see cref="AutosarSerializerPart"/> under
    /// this interface; callers reach it as
    /// <c>AutosarSerializerComponentAccess.AutosarSerializer</c>.
    /// </summary>
    public interface IAutosarSerializer
    {
        #region AUTOSAR import/export files and groups

        /// <summary>
        /// Imports a configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="group">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be imported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully imported, otherwise false.</returns>
        bool ImportConfigGroup(IImportExportGroup group);

        /// <summary>
        /// Imports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="groups">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be imported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully imported, otherwise false.</returns>
        bool ImportConfigGroups(IEnumerable<IImportExportGroup> groups);

        /// <summary>
        /// Imports a single configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="file">The import/export file as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing the configuration AUTOSAR ECU configuration file that is to be imported.</param>
        /// <returns>True if the configuration AUTOSAR file was successfully imported, otherwise false.</returns>
        bool ImportConfigFile(IImportExportFile file);

        /// <summary>
        /// Imports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="files">The collection of AUTOSAR configuration files that are to be imported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully imported, otherwise false.</returns>
        bool ImportConfigFiles(IEnumerable<IImportExportFile> files);

        /// <summary>
        /// Exports an AUTOSAR configuration file.
        /// </summary>
        /// <param name="group">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be exported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully exported, otherwise false.</returns>
        bool ExportConfigGroup(IImportExportGroup group);

        /// <summary>
        /// Exports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="groups">The import/export group as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing configuration AUTOSAR ECU configuration files that are to be exported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully exported, otherwise false.</returns>
        bool ExportConfigGroups(IEnumerable<IImportExportGroup> groups);

        /// <summary>
        /// Exports a single configuration AUTOSAR ECU configuration file.
        /// </summary>
        /// <param name="file">The import/export file as defined in the ‘AUTOSAR Import/Export Group’ section of the ECU Configuration Manager, Configuration Editor, or Signal Path Tracker windows (Configuration page, AUTOSAR group only) representing the configuration AUTOSAR ECU configuration file that is to be exported.</param>
        /// <returns>True if the configuration AUTOSAR file was successfully exported, otherwise false.</returns>
        bool ExportConfigFile(IImportExportFile file);

        /// <summary>
        /// Exports a group of configuration AUTOSAR ECU configuration files.
        /// </summary>
        /// <param name="files">The collection of AUTOSAR configuration files that are to be exported.</param>
        /// <returns>True if the group of configuration AUTOSAR files were successfully exported, otherwise false.</returns>
        bool ExportConfigFiles(IEnumerable<IImportExportFile> files);

        #endregion

        #region Locate

        /// <summary>
        /// Locates an AUTOSAR project file or a splittable element in the AUTOSAR Project Files
        /// panel and brings the panel to the front.
        /// </summary>
        /// <param name="element">An <see cref="IAutosarProjectFile"/> or an <see cref="ISplittable"/>; other objects are ignored.</param>
        /// <param name="exactMatch">Whether only an exact match is located.</param>
        void LocateInAutosarProjectFiles(object element, bool exactMatch);

        /// <summary>
        /// Locates a splittable element within a given AUTOSAR project file in the AUTOSAR Project
        /// Files panel and brings the panel to the front.
        /// </summary>
        /// <param name="element">The splittable element and the AUTOSAR project file it is shown in.</param>
        void LocateInAutosarProjectFiles(SplittableInAutosarProjectFile element);

        #endregion

        #region ASAM catalogs

        /// <summary>
        /// Imports an AUTOSAR Catalog which will contain an ASAM catalog feature set 
        /// for handling characteristics.
        /// </summary>
        /// <returns>True, if the Catalog is imported, otherwise false.</returns>
        bool ImportCatalog();

        /// <summary>
        /// Exports an AUTOSAR Catalog which will contain an ASAM catalog feature set for handling characteristics.
        /// </summary>
        /// <returns>True, if the catalog is exported, otherwise false.</returns>
        bool ExportCatalog();

        /// <summary>
        /// Imports an ASAM catalog file into the given implementations without user interaction.
        /// </summary>
        /// <param name="autosar">The AUTOSAR root the implementations belong to.</param>
        /// <param name="file">The catalog file to import.</param>
        /// <param name="implementations">The implementations to import into; null means all implementations of the root.</param>
        void ImportCatalog(IAutosar autosar, string file, IImplementation[] implementations = null);

        /// <summary>
        /// Exports the given implementations into an ASAM catalog file without user interaction.
        /// </summary>
        /// <param name="autosar">The AUTOSAR root the implementations belong to.</param>
        /// <param name="file">The catalog file to write.</param>
        /// <param name="implementations">The implementations to export; null means all implementations of the root.</param>
        void ExportCatalog(IAutosar autosar, string file, IImplementation[] implementations = null);

        #endregion

        #region AUTOSAR project file list

        /// <summary>
        /// Loads the AUTOSAR project file list from the given path into the active project.
        /// </summary>
        /// <param name="path">The path of the list file.</param>
        /// <param name="fromAutomation">Whether the call comes from automation; errors are then rethrown.</param>
        /// <param name="synchronizeEcuConfigurations">Whether ECU configurations are synchronized with the project files.</param>
        void LoadAutosarProjectFileListFrom(string path, bool fromAutomation, bool synchronizeEcuConfigurations);

        /// <summary>
        /// Saves the AUTOSAR project file list of the active project to the given path.
        /// </summary>
        /// <param name="path">The path of the list file.</param>
        /// <param name="fromAutomation">Whether the call comes from automation; errors are then rethrown.</param>
        /// <param name="readOnlyFileHandling">How read-only files are treated.</param>
        void SaveAutosarProjectFileListAs(string path, bool fromAutomation, ReadOnlyFileHandling readOnlyFileHandling);

        /// <summary>
        /// Saves the AUTOSAR project file list of the active project to its current path.
        /// </summary>
        /// <param name="fromAutomation">Whether the call comes from automation; errors are then rethrown.</param>
        /// <param name="readOnlyFileHandling">How read-only files are treated.</param>
        void SaveAutosarProjectFileList(bool fromAutomation, ReadOnlyFileHandling readOnlyFileHandling);

        /// <summary>
        /// Loads the AUTOSAR project file list of the active project from its current path.
        /// </summary>
        /// <param name="fromAutomation">Whether the call comes from automation; errors are then rethrown.</param>
        /// <param name="synchronizeEcuConfigurations">Whether ECU configurations are synchronized with the project files.</param>
        void LoadAutosarProjectFileList(bool fromAutomation, bool synchronizeEcuConfigurations);

        #endregion

        #region AUTOSAR project files

        /// <summary>
        /// Shows the structural differences between an AUTOSAR Project File and the corresponding element in the model.
        /// If there were no differences or no corresponding element was found, this will be shown as a message.
        /// </summary>
        /// <param name="autosarProjectFile">The AUTOSAR Project File 
        /// to compare with the model. (May not be null.)</param>
        void ShowDifferences(IAutosarProjectFile autosarProjectFile);

        /// <summary>
        /// Checks for differences between AUTOSAR Project Files and the corresponding elements in the model.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR Project Files 
        /// to compare with the model. (May not be null.)</param>
        /// <returns>Returns an array containing all AUTOSAR Project Files 
        /// for which differences have been found. 
        /// (May be an empty array, but never null.)</returns>
        IEnumerable<IAutosarProjectFile> CheckForDifferences(IEnumerable<IAutosarProjectFile> autosarProjectFiles);

        /// <summary>
        /// Checks for differences between AUTOSAR Project Files and the corresponding elements in the model and returns the results in a detail manner.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR Project Files 
        /// to compare with the model. (May not be null.)</param>
        /// <returns>Returns an array containing all AUTOSAR Project Files 
        /// for which differences have been found. 
        /// (May be an empty array, but never null.)</returns>
        IEnumerable<ICheckForDifferencesResult> CheckForDifferencesDetailed(IEnumerable<IAutosarProjectFile> autosarProjectFiles);

        /// <summary>
        /// Shows a dialog containing the detailed structural differences 
        /// between a collection of AUTOSAR Project Files and 
        /// the corresponding elements in the model.
        /// If there were no differences or no corresponding element was found, 
        /// this will be shown as a message.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR Project Files 
        /// to compare with the model. (May not be null.)</param>
        void ShowDifferencesDialog(IEnumerable<IAutosarProjectFile> autosarProjectFiles);

        /// <summary>
        /// Submits a warning when elements of the active project are assigned to no AUTOSAR
        /// project file.
        /// </summary>
        /// <returns>The submitted warning, or null when there is nothing to warn about.</returns>
        SubmittedMessageAdapter SubmitUnassignedElementsWarning();

        /// <summary>
        /// Shows the dialog that sets one schema version for several AUTOSAR project files.
        /// </summary>
        /// <param name="autosarProjectFiles">The AUTOSAR project files to edit.</param>
        void ShowMultiAutosarProjectFileProperties(IEnumerable<IAutosarProjectFile> autosarProjectFiles);

        /// <summary>
        /// Shows the dialog that manages which elements are assigned to which AUTOSAR project file.
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR root whose elements are shown.</param>
        /// <param name="displayedAutosarProjectFiles">The AUTOSAR project files shown as columns; null means all files of the root.</param>
        void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles = null);

        /// <summary>
        /// Shows the dialog that manages which elements are assigned to which AUTOSAR project file,
        /// with the given element focused.
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR root whose elements are shown.</param>
        /// <param name="focusedElement">The splittable element to focus.</param>
        /// <param name="displayedAutosarProjectFiles">The AUTOSAR project files shown as columns; null means all files of the root.</param>
        void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, SplittableInAutosarProjectFile focusedElement, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles = null);

        /// <summary>
        /// Shows the dialog that manages which elements are assigned to which AUTOSAR project file,
        /// with the given reference focused.
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR root whose elements are shown.</param>
        /// <param name="focusedElement">The splittable reference to focus.</param>
        /// <param name="displayedAutosarProjectFiles">The AUTOSAR project files shown as columns; null means all files of the root.</param>
        void ShowAutosarProjectFileAssignmentsDialog(IAutosar autosarRoot, SplittableRefInAutosarProjectFile focusedElement, IEnumerable<IAutosarProjectFile> displayedAutosarProjectFiles = null);

        /// <summary>
        /// Reads the given AUTOSAR project files into the model; ECU configurations are
        /// synchronized as the preferences say.
        /// </summary>
        /// <param name="files">The AUTOSAR project files to read; default files are skipped.</param>
        /// <param name="requestConfirmation">When the overview dialog asks the user to confirm.</param>
        /// <returns>True if the files were read, otherwise false.</returns>
        bool LoadAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, RequestConfirmation requestConfirmation);

        /// <summary>
        /// Reads the given AUTOSAR project files into the model.
        /// </summary>
        /// <param name="files">The AUTOSAR project files to read; default files are skipped.</param>
        /// <param name="synchronizeEcuConfigurations">Whether ECU configurations are synchronized with the project files.</param>
        /// <param name="requestConfirmation">When the overview dialog asks the user to confirm.</param>
        /// <returns>True if the files were read, otherwise false.</returns>
        bool LoadAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, bool synchronizeEcuConfigurations, RequestConfirmation requestConfirmation);

        /// <summary>
        /// Writes the given AUTOSAR project files; read-only files are treated as the preferences
        /// say.
        /// </summary>
        /// <param name="files">The AUTOSAR project files to write; default files are skipped.</param>
        /// <param name="requestConfirmation">When the overview dialog asks the user to confirm.</param>
        /// <returns>True if the files were written, otherwise false.</returns>
        bool SaveAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, RequestConfirmation requestConfirmation);

        /// <summary>
        /// Writes the given AUTOSAR project files.
        /// </summary>
        /// <param name="files">The AUTOSAR project files to write; default files are skipped.</param>
        /// <param name="readOnlyFileHandling">How read-only files are treated.</param>
        /// <param name="requestConfirmation">When the overview dialog asks the user to confirm.</param>
        /// <returns>True if the files were written, otherwise false.</returns>
        bool SaveAutosarProjectFiles(IEnumerable<IAutosarProjectFile> files, ReadOnlyFileHandling readOnlyFileHandling, RequestConfirmation requestConfirmation);

        #endregion

        #region Autosar Persistence

        /// <summary>
        /// Gets new import settings.
        /// </summary>
        /// <returns>The import settings.</returns>
        IImportSettings GetNewImportSettings();

        /// <summary>
        /// Gets new export settings.
        /// </summary>
        /// <returns>The export settings.</returns>
        IExportSettings GetNewExportSettings();

        /// <summary>
        /// Checks whether a persistence element is contained in an AUTOSAR file.
        /// </summary>
        /// <param name="element">The persistence element that is searched in the file.</param>
        /// <param name="file">The file in which the element is searched.</param>
        /// <returns>True if the element is found in the specified file, otherwise false.</returns>
        bool IsElementContainedInFile(IPackageableElement element, string file);

        /// <summary>
        /// Checks whether a persistence element is contained in an AUTOSAR file.
        /// </summary>
        /// <param name="element">The persistence element that is searched in the file.</param>
        /// <param name="file">The file in which the element is searched.</param>
        /// <param name="foundElement">The AUTOSAR element, which is the serialization of the AUTOSAR 3 element. It containes an external reference to the corresponding model element.</param>
        /// <returns>True if the element is found in the specified file, otherwise false.</returns>
        bool IsElementContainedInFile(IPackageableElement element, string file, out XElement foundElement);

        /// <summary>
        /// Checks whether an AUTOSAR file is an ECU configuration AUTOSAR file.
        /// </summary>
        /// <param name="fileName">The AUTOSAR file being checked.</param>
        /// <param name="ecuConfigName">The associated <see cref="IEcuConfiguration" />; only present if the file is an ECU configuration AUTOSAR file.</param>
        /// <param name="system">The associated system; only present if the file is an ECU configuration AUTOSAR file.</param>
        /// <param name="ecu">The associated ECU instance; only present if the file is an ECU configuration AUTOSAR file.</param>
        /// <returns>True if it is an ECU configuration AUTOSAR file, otherwise false.</returns>
        bool IsEcuConfigurationFile(string fileName, out string ecuConfigName, out string system, out string ecu);

        /// <summary>
        /// Gets a list of referenced elements from a list of source elements.
        /// </summary>
        /// <param name="sourceElements">The source elements being queried for referenced elements.</param>
        /// <param name="options">The setting to use during the search.</param>
        /// <returns>The referenced elements being found.</returns>
        IList<IPackageableElement> GetReferencedElements(IEnumerable<IPackageableElement> sourceElements, ReferenceSearchOptions options);

        /// <summary>
        /// Gets the last error.
        /// </summary>
        /// <returns>The last error as message, or null when the last call reported none.</returns>
        SubmittedMessageAdapter GetLastError();

        /// <summary>
        /// Exports a persistence element from the model into an AUTOSAR file with the default settings.
        /// </summary>
        /// <param name="exportSettings">The settings used for the export.</param>
        /// <returns>True if the element was successfully exported to the specified file, otherwise false.</returns>
        bool ExportElements(IExportSettings exportSettings);

        /// <summary>
        /// Export persistence packages and elements from the model into an AUTOSAR file with GUI interaction.
        /// </summary>
        /// <param name="packages">The packages that will be pre-selected in the export dialog.</param>
        /// <param name="elements">The persistence elements that will preselected in the export dialog.</param>
        /// <param name="autosarRoot">The AUTOSAR that will be pre-selected for the export.</param>
        void ExportElementsUserDriven(List<IARPackage> packages, List<IPackageableElement> elements, IAutosar autosarRoot = null);

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file and makes the model elements contain their values.
        /// This method will set AUTOSAR project file handling automatically off. 
        /// </summary>
        /// <param name="importSettings">The settings used for the import.</param>
        /// <returns>True if the elements were successfully imported from the file into the model, otherwise false.</returns>
        bool ImportElements(IImportSettings importSettings);

        /// <summary>
        /// Invokes post-processing actions based on the imported elements.
        /// Examples for post-processing actions include automatic definition assignments for imported ECU configurations.
        /// </summary>
        /// <param name="ecuConfiguration">The ECU configuration to which the elements were imported</param>
        /// <param name="elements">The imported elements</param>
        void ProcessImportedElements(IEcuConfiguration ecuConfiguration, IList<IARObject> elements);

        /// <summary>
        /// Invokes post-processing actions based on the imported elements for a VEcu.
        /// Examples for post-processing actions include automatic definition assignments for imported ECU configurations.
        /// </summary>
        /// <param name="codeBasedVEcu">The ECU configuration to which the elements were imported</param>
        /// <param name="elements">The imported elements</param>
        void ProcessImportedElements(IClassicVEcu codeBasedVEcu, IList<IARObject> elements);

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file with GUI interaction.
        /// An empty collection will be returned if for any reason the import operation was unsuccessful.
        /// This method will set AUTOSAR project file handling automatically off. 
        /// </summary>
        void ImportElementsUserDriven();

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file with GUI interaction.
        /// An empty collection will be returned if for any reason the import operation was unsuccessful.
        /// This method will set AUTOSAR project file handling automatically off. 
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        void ImportElementsUserDriven(IAutosar autosarRoot);

        /// <summary>
        /// Imports persistence elements from an AUTOSAR file with GUI interaction.
        /// This method will set AUTOSAR project file handling automatically off. 
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        /// <param name="importSettings">(Out) the settings that were used for the import (useful to access the newly created elements).</param>
        /// <returns>True if the importing operation has completed successfully, false if it was canceled by the user.</returns>
        bool ImportElementsUserDriven(IAutosar autosarRoot, out IImportSettings importSettings);

        /// <summary>
        /// Imports persistence elements from given AUTOSAR files with GUI interaction when files exists. Else will open a file-selecting dialog.
        /// </summary>
        /// <param name="files">An absolute or a relative path to the AUTOSAR file that will be used. (Use Environment.CurrentDirectory for relative paths.) If no file is given the user will be asked to select a file via dialog.</param>
        void ImportElementsUserDriven(string[] files);

        /// <summary>
        /// Imports persistence elements from given AUTOSAR files with GUI interaction when files exists. Else will open a file-selecting dialog.
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        /// <param name="files">An absolute or a relative path to the AUTOSAR file that will be used. (Use Environment.CurrentDirectory for relative paths.) If no file is given the user will be asked to select a file via dialog.</param>
        void ImportElementsUserDriven(IAutosar autosarRoot, string[] files);

        /// <summary>
        /// Imports persistence elements from given AUTOSAR files with GUI interaction when files exists. Else will open a file-selecting dialog.
        /// This method will set AUTOSAR project file handling automatically off. 
        /// </summary>
        /// <param name="autosarRoot">The AUTOSAR into which the elements are imported.</param>
        /// <param name="files">An absolute or a relative path to the AUTOSAR file that will be used. (Use Environment.CurrentDirectory for relative paths.) If no file is given the user will be asked to select a file via dialog.</param>
        /// <param name="importSettings">(Out) the settings that were used for the import (useful to access the newly created elements).</param>
        /// <returns>True if the importing operation has completed successfully, false if it was canceled by the user via the import dialog.</returns>
        bool ImportElementsUserDriven(IAutosar autosarRoot, string[] files, out IImportSettings importSettings);

        /// <summary>
        /// Begins tweaked import mode. In this mode no change notifications are sent by the autosar domain model.
        /// During this mode some import functionality is not available and behaves different from the normal mode.
        /// In order to end this mode <see cref="EndBulkImport"/> has to be called when the target file is no longer needed.
        /// Conditional import options are not available in this mode and they will be ignored by the import call.
        /// Use this method only with complete knowledge of its effect on the autosar domain model.
        /// </summary>
        void BeginBulkImport();

        /// <summary>
        /// Finishes the tweaked import functionality of <see cref="BeginBulkImport"/>.
        /// This method has no effect if it wasn't used before.
        /// </summary>
        void EndBulkImport();

        #endregion

        #region Schemas and conversion

        /// <summary>
        /// Obtains a list of <see cref="ArSchemas"/> elements, which represent the Autosar Schemas supported for the export of files.
        /// </summary>
        /// <returns>A list of <see cref="ArSchemas"/> elements.</returns>
        ArSchemas[] GetSupportedExportSchemas();

        /// <summary>
        /// Obtains a list of <see cref="ArSchemas"/> elements, which represent the Autosar Schemas supported for the import of files.
        /// </summary>
        /// <returns>A list of <see cref="ArSchemas"/> elements.</returns>
        ArSchemas[] GetSupportedImportSchemas();

        /// <summary>
        /// Returns the default AUTOSAR version supported by the domain model and PNIL.
        /// </summary>
        /// <returns>The default AUTOSAR version.</returns>
        ArSchemas GetDefaultSchemaVersion();

        /// <summary>
        /// Parses the string representation of the schema version
        /// </summary>
        /// <param name="schemaVersion">The schema version in string representation</param>
        /// <returns>The schema converted to <see cref="ArSchemas"/></returns>
        ArSchemas ParseSchemaString(string schemaVersion);

        /// <summary>
        /// Returns the name of the schema.
        /// </summary>
        /// <param name="schemaVersion">The schema version being represented</param>
        /// <returns>The string name.</returns>
        string GetSchemaName(ArSchemas schemaVersion);

        /// <summary>
        /// Returns the schema of the AUTOSAR file.
        /// </summary>
        /// <param name="filePath">The path to the AUTOSAR file</param>
        /// <returns>The <see cref="ArSchemas" /> of the AUTOSAR file.</returns>
        ArSchemas RecognizeFileSchema(string filePath);

        /// <summary>
        /// Converts an AUTOSAR file from one schema version to another. If possible, as much data as possible will be transferred.
        /// </summary>
        /// <param name="fromFile">The AUTOSAR file to be converted from.</param>
        /// <param name="toFile">The AUTOSAR file to be converted to.</param>
        /// <param name="fromVersion">The schema of the AUTOSAR file to be converted from.</param>
        /// <param name="toVersion">The schema of the AUTOSAR file to be converted to.</param>
        /// <returns>True if the conversion has been performed without any errors, otherwise false.</returns>
        bool ConvertAutosarFile(string fromFile, string toFile, ArSchemas fromVersion, ArSchemas toVersion);

        /// <summary>
        /// Cleans up the file. Unreferenced elements and elements that are not part of the referenced packages will be removed.
        /// </summary>
        /// <param name="fromFile">The AUTOSAR file to be cleaned up.</param>
        /// <param name="toFile">The resulting file.</param>
        /// <returns>True if the cleaning has been performed without any errors, otherwise false.</returns>
        bool CleanRemovedElementsFromFile(string fromFile, string toFile);

        /// <summary>
        /// Converts an AUTOSAR file from one schema version to another for project file migration. As much data as possible will be transferred. 
        /// In addition, all unneeded Adminitrative data like SdgObject and Admin-Data will be removed. 
        /// Furthermore, it assumes that the file already has the correct AUTOSAR root node namespace - preventing the regular conversion.
        /// </summary>
        /// <param name="fromFile">The AUTOSAR file to be converted from.</param>
        /// <param name="toFile">The AUTOSAR file to be converted to.</param>
        /// <param name="fromVersion">The schema of the AUTOSAR file to be converted from.</param>
        /// <param name="toVersion">The schema of the AUTOSAR file to be converted to.</param>
        /// <returns>True if the conversion has been performed without any errors, otherwise false.</returns>
        bool ConvertForProjectMigration(string fromFile, string toFile, ArSchemas fromVersion, ArSchemas toVersion);

        #endregion

        #region AUTOSAR templates

        /// <summary>
        /// Collects the AUTOSAR template paths of the AUTOSAR templates in installation directory.
        /// </summary>
        string[] GetInstalledAutosarTemplateFiles();

        /// <summary>
        /// Collects the AUTOSAR template paths of the AUTOSAR templates in user defined directory.
        /// </summary>
        string[] GetUserDefinedAutosarTemplateFiles();

        /// <summary>
        /// Gets the directory path to the user defined AUTOSAR template directory.
        /// </summary>
        string GetUserDefinedAutosarTemplateDirectory();

        /// <summary>
        /// Sets the directory path to the user defined AUTOSAR template directory. The directory is only updated when it exists.
        /// </summary>
        bool SetUserDefinedAutosarTemplateDirectory(string directoryPath);

        #endregion

        #region Temporary access to AUTOSAR file data

        /// <summary>
        /// Gives access the data that will be imported from an AUTOSAR file without affecting the model.
        /// </summary>
        /// <remarks>The settings should be configured using <see cref="GetNewImportSettings"/>.
        /// <para>Calling <see cref="System.IDisposable.Dispose"/> on the access will revert all changes performed via the access before.</para></remarks>
        /// <param name="settings">The import settings which will be used. These will always be overridden for the access.</param>
        /// <returns>An <see cref="ITemporaryDomainModelAccess"/> instance to access the imported autosar data.</returns>
        ITemporaryDomainModelAccess AccessAutosarFileData(IImportSettings settings);

        /// <summary>
        /// Maps a <see cref="ITemporaryDomainModelAccess"/> which gives access on a <see cref="IEcucModuleDef"/> to a <see cref="IEcucModuleConfigurationValues"/>.
        /// For access to the underlaying information the features of AUTOSAR file serialization are used.
        /// </summary>
        /// <remarks>
        /// The <see cref="IEcucModuleConfigurationValues"/> has a serialization dependency to a <see cref="IEcucModuleDef"/>. So this method can be used to access the <see cref="IEcucModuleDef"/> of the <see cref="IEcucModuleConfigurationValues"/>.
        /// This method can be used independent of the PNIL model API version.
        /// It always uses the latests version of autosar file serialization.
        /// </remarks>
        /// <param name="moduleConfiguration">The <see cref="IEcucModuleConfigurationValues"/> that references the <see cref="IEcucModuleDef"/> which should be accessed.</param>
        /// <returns>An <see cref="ITemporaryDomainModelAccess"/> instance to access the MdefRef in AUTOSAR file.</returns>
        ITemporaryDomainModelAccess<IEcucModuleDef> GetModuleDefinition(IEcucModuleConfigurationValues moduleConfiguration);

        /// <summary>
        /// Gives access to an MdefRef in an AUTOSAR file.
        /// If the AUTOSAR file Schema version is older than the Schema version of the PNIL Model API, it will be converted to a temp directory.
        /// For the access to the underlaying information the features of AUTOSAR file serialization are used.
        /// </summary>
        /// <remarks>Calling <see cref="System.IDisposable.Dispose"/> on the access will revert all changes performed via the access before.</remarks>
        /// <param name="definitionFile">The defimnition file which is to be imported from.</param>
        /// <param name="definitionRef">The definition reference.</param>
        /// <returns>An <see cref="ITemporaryDomainModelAccess"/> instance to access the defined definition in the AUTOSAR file.</returns>
        ITemporaryDomainModelAccess<IEcucModuleDef> GetModuleDefinition(string definitionFile, string definitionRef);

        #endregion
    }
}
