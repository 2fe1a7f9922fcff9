namespace torneTec.SystemDesk.Components.AutosarSerializer.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddExistingFileTransaction {
            get {
                return ResourceManager.GetString("AddExistingFileTransaction", resourceCulture);
            }
        }
        
        public static string AddReferencedElementsTransaction {
            get {
                return ResourceManager.GetString("AddReferencedElementsTransaction", resourceCulture);
            }
        }
        
        public static string AssigningToFileTransaction {
            get {
                return ResourceManager.GetString("AssigningToFileTransaction", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00044 {
            get {
                return ResourceManager.GetString("AUTOSAR_00044", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00046 {
            get {
                return ResourceManager.GetString("AUTOSAR_00046", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00047 {
            get {
                return ResourceManager.GetString("AUTOSAR_00047", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00048 {
            get {
                return ResourceManager.GetString("AUTOSAR_00048", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00049 {
            get {
                return ResourceManager.GetString("AUTOSAR_00049", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00050 {
            get {
                return ResourceManager.GetString("AUTOSAR_00050", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00051 {
            get {
                return ResourceManager.GetString("AUTOSAR_00051", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00052 {
            get {
                return ResourceManager.GetString("AUTOSAR_00052", resourceCulture);
            }
        }
        
        public static string AUTOSAR_00052_removed {
            get {
                return ResourceManager.GetString("AUTOSAR_00052_removed", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_0_2 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_0_2", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_0_3__4_2_0 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_0_3__4_2_0", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_0_3__4_2_1 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_0_3__4_2_1", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_1_1 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_1_1", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_1_2 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_1_2", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_1_3 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_1_3", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_2_2 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_2_2", resourceCulture);
            }
        }
        
        public static string AUTOSAR_4_3_0 {
            get {
                return ResourceManager.GetString("AUTOSAR_4_3_0", resourceCulture);
            }
        }
        
        public static string AutosarEngineeringObjectsExportDialogTitle {
            get {
                return ResourceManager.GetString("AutosarEngineeringObjectsExportDialogTitle", resourceCulture);
            }
        }
        
        public static string AutosarProjectFileReadOnlyHandling_ComboBoxItem_AskUser {
            get {
                return ResourceManager.GetString("AutosarProjectFileReadOnlyHandling_ComboBoxItem_AskUser", resourceCulture);
            }
        }
        
        public static string AutosarProjectFileReadOnlyHandling_ComboBoxItem_WriteAll {
            get {
                return ResourceManager.GetString("AutosarProjectFileReadOnlyHandling_ComboBoxItem_WriteAll", resourceCulture);
            }
        }
        
        public static string AutosarProjectFileReadOnlyHandling_ComboBoxItem_WriteNonReadOnly {
            get {
                return ResourceManager.GetString("AutosarProjectFileReadOnlyHandling_ComboBoxItem_WriteNonReadOnly", resourceCulture);
            }
        }
        
        public static string ButtonAdd {
            get {
                return ResourceManager.GetString("ButtonAdd", resourceCulture);
            }
        }
        
        public static string ButtonChooseExportFile {
            get {
                return ResourceManager.GetString("ButtonChooseExportFile", resourceCulture);
            }
        }
        
        public static string ButtonClearAll {
            get {
                return ResourceManager.GetString("ButtonClearAll", resourceCulture);
            }
        }
        
        public static string ButtonClearAll2 {
            get {
                return ResourceManager.GetString("ButtonClearAll2", resourceCulture);
            }
        }
        
        public static string ButtonClearAll3 {
            get {
                return ResourceManager.GetString("ButtonClearAll3", resourceCulture);
            }
        }
        
        public static string ButtonExport {
            get {
                return ResourceManager.GetString("ButtonExport", resourceCulture);
            }
        }
        
        public static string ButtonFinishImport {
            get {
                return ResourceManager.GetString("ButtonFinishImport", resourceCulture);
            }
        }
        
        public static string ButtonReadDifferent {
            get {
                return ResourceManager.GetString("ButtonReadDifferent", resourceCulture);
            }
        }
        
        public static string ButtonRefresh {
            get {
                return ResourceManager.GetString("ButtonRefresh", resourceCulture);
            }
        }
        
        public static string ButtonRemove {
            get {
                return ResourceManager.GetString("ButtonRemove", resourceCulture);
            }
        }
        
        public static string ButtonSelectAll {
            get {
                return ResourceManager.GetString("ButtonSelectAll", resourceCulture);
            }
        }
        
        public static string ButtonSelectAll2 {
            get {
                return ResourceManager.GetString("ButtonSelectAll2", resourceCulture);
            }
        }
        
        public static string ButtonSelectAutosarProjectFiles {
            get {
                return ResourceManager.GetString("ButtonSelectAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string ButtonShowAllDifferences {
            get {
                return ResourceManager.GetString("ButtonShowAllDifferences", resourceCulture);
            }
        }
        
        public static string ButtonShowConversionDifferences {
            get {
                return ResourceManager.GetString("ButtonShowConversionDifferences", resourceCulture);
            }
        }
        
        public static string ButtonShowDuplicateElementPaths {
            get {
                return ResourceManager.GetString("ButtonShowDuplicateElementPaths", resourceCulture);
            }
        }
        
        public static string ButtonWriteDifferent {
            get {
                return ResourceManager.GetString("ButtonWriteDifferent", resourceCulture);
            }
        }
        
        public static string Canceled {
            get {
                return ResourceManager.GetString("Canceled", resourceCulture);
            }
        }
        
        public static string CheckingTransaction {
            get {
                return ResourceManager.GetString("CheckingTransaction", resourceCulture);
            }
        }
        
        public static string CloseParenthesis {
            get {
                return ResourceManager.GetString("CloseParenthesis", resourceCulture);
            }
        }
        
        public static string CollapsingTransaction {
            get {
                return ResourceManager.GetString("CollapsingTransaction", resourceCulture);
            }
        }
        
        public static string ColumnHeader_HiddenCount {
            get {
                return ResourceManager.GetString("ColumnHeader_HiddenCount", resourceCulture);
            }
        }
        
        public static string ColumnHeader_Splittable {
            get {
                return ResourceManager.GetString("ColumnHeader_Splittable", resourceCulture);
            }
        }
        
        public static string ColumnHeader_TemplateName {
            get {
                return ResourceManager.GetString("ColumnHeader_TemplateName", resourceCulture);
            }
        }
        
        public static string ComparingFilesTransaction {
            get {
                return ResourceManager.GetString("ComparingFilesTransaction", resourceCulture);
            }
        }
        
        public static string ComparisonResult_Different {
            get {
                return ResourceManager.GetString("ComparisonResult_Different", resourceCulture);
            }
        }
        
        public static string ComparisonResult_Error {
            get {
                return ResourceManager.GetString("ComparisonResult_Error", resourceCulture);
            }
        }
        
        public static string ComparisonResult_Identical {
            get {
                return ResourceManager.GetString("ComparisonResult_Identical", resourceCulture);
            }
        }
        
        public static string ComparisonResult_Identical2 {
            get {
                return ResourceManager.GetString("ComparisonResult_Identical2", resourceCulture);
            }
        }
        
        public static string ComparisonResult_MinorDifferences {
            get {
                return ResourceManager.GetString("ComparisonResult_MinorDifferences", resourceCulture);
            }
        }
        
        public static string ComparisonResult_Missing {
            get {
                return ResourceManager.GetString("ComparisonResult_Missing", resourceCulture);
            }
        }
        
        public static string ContextMenuItemCollapseAll {
            get {
                return ResourceManager.GetString("ContextMenuItemCollapseAll", resourceCulture);
            }
        }
        
        public static string ContextMenuItemExpandAll {
            get {
                return ResourceManager.GetString("ContextMenuItemExpandAll", resourceCulture);
            }
        }
        
        public static string ContextMenuItemShowDifferences {
            get {
                return ResourceManager.GetString("ContextMenuItemShowDifferences", resourceCulture);
            }
        }
        
        public static string ControlBarTitleARFilesExplorer {
            get {
                return ResourceManager.GetString("ControlBarTitleARFilesExplorer", resourceCulture);
            }
        }
        
        public static string DeleteImportExportFilesTransaction {
            get {
                return ResourceManager.GetString("DeleteImportExportFilesTransaction", resourceCulture);
            }
        }
        
        public static string DeleteImportExportFileTransaction {
            get {
                return ResourceManager.GetString("DeleteImportExportFileTransaction", resourceCulture);
            }
        }
        
        public static string DeleteImportExportGroupsTransaction {
            get {
                return ResourceManager.GetString("DeleteImportExportGroupsTransaction", resourceCulture);
            }
        }
        
        public static string DeleteImportExportGroupTransaction {
            get {
                return ResourceManager.GetString("DeleteImportExportGroupTransaction", resourceCulture);
            }
        }
        
        public static string DialogTitle_ManagerAutosarProjectFileAssignments {
            get {
                return ResourceManager.GetString("DialogTitle_ManagerAutosarProjectFileAssignments", resourceCulture);
            }
        }
        
        public static string DialogTitle_OpenAutosarFiles {
            get {
                return ResourceManager.GetString("DialogTitle_OpenAutosarFiles", resourceCulture);
            }
        }
        
        public static string DialogTitle_OpenAutosarProjectFileList {
            get {
                return ResourceManager.GetString("DialogTitle_OpenAutosarProjectFileList", resourceCulture);
            }
        }
        
        public static string DialogTitle_SaveAutosarProjectFileList {
            get {
                return ResourceManager.GetString("DialogTitle_SaveAutosarProjectFileList", resourceCulture);
            }
        }
        
        public static string DialogTitle_SelectAutosarForAutosarProjectFile {
            get {
                return ResourceManager.GetString("DialogTitle_SelectAutosarForAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string DialogTitle_SelectAutosarForPath {
            get {
                return ResourceManager.GetString("DialogTitle_SelectAutosarForPath", resourceCulture);
            }
        }
        
        public static string DialogTitle_SelectAutosarProjectFilesToDisplay {
            get {
                return ResourceManager.GetString("DialogTitle_SelectAutosarProjectFilesToDisplay", resourceCulture);
            }
        }
        
        public static string DialogTitle_SelectAutosarStructure {
            get {
                return ResourceManager.GetString("DialogTitle_SelectAutosarStructure", resourceCulture);
            }
        }
        
        public static string DialogTitle_SelectExecutable {
            get {
                return ResourceManager.GetString("DialogTitle_SelectExecutable", resourceCulture);
            }
        }
        
        public static string DialogTitleAutosarProjectFileDifferences {
            get {
                return ResourceManager.GetString("DialogTitleAutosarProjectFileDifferences", resourceCulture);
            }
        }
        
        public static string DialogTitleAutosarProjectFileProgress {
            get {
                return ResourceManager.GetString("DialogTitleAutosarProjectFileProgress", resourceCulture);
            }
        }
        
        public static string DialogTitleDefinitionAssignment {
            get {
                return ResourceManager.GetString("DialogTitleDefinitionAssignment", resourceCulture);
            }
        }
        
        public static string DialogTitleExportingAutosarFiles {
            get {
                return ResourceManager.GetString("DialogTitleExportingAutosarFiles", resourceCulture);
            }
        }
        
        public static string DialogTitleImportEngineeringObjects {
            get {
                return ResourceManager.GetString("DialogTitleImportEngineeringObjects", resourceCulture);
            }
        }
        
        public static string DialogTitleImportingAutosarFiles {
            get {
                return ResourceManager.GetString("DialogTitleImportingAutosarFiles", resourceCulture);
            }
        }
        
        public static string DialogTitleReadAutosarProjectFiles {
            get {
                return ResourceManager.GetString("DialogTitleReadAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string DialogTitleWriteAutosarProjectFiles {
            get {
                return ResourceManager.GetString("DialogTitleWriteAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string DiffTitle_SystemDeskRepresentation {
            get {
                return ResourceManager.GetString("DiffTitle_SystemDeskRepresentation", resourceCulture);
            }
        }
        
        public static string DiffTitleSuffix_AfterConversionTo {
            get {
                return ResourceManager.GetString("DiffTitleSuffix_AfterConversionTo", resourceCulture);
            }
        }
        
        public static string DiffTitleSuffix_Read {
            get {
                return ResourceManager.GetString("DiffTitleSuffix_Read", resourceCulture);
            }
        }
        
        public static string DiffTitleSuffix_Written {
            get {
                return ResourceManager.GetString("DiffTitleSuffix_Written", resourceCulture);
            }
        }
        
        public static string ErrorMessageAutosarProjectFileDoesNotExist {
            get {
                return ResourceManager.GetString("ErrorMessageAutosarProjectFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string ErrorMessageAutosarProjectFilePathInListNotUnique {
            get {
                return ResourceManager.GetString("ErrorMessageAutosarProjectFilePathInListNotUnique", resourceCulture);
            }
        }
        
        public static string ErrorMessageCouldNotRemoveReadOnlyFlag {
            get {
                return ResourceManager.GetString("ErrorMessageCouldNotRemoveReadOnlyFlag", resourceCulture);
            }
        }
        
        public static string ErrorMessageFailedToCheckAutosarProjectFileReason {
            get {
                return ResourceManager.GetString("ErrorMessageFailedToCheckAutosarProjectFileReason", resourceCulture);
            }
        }
        
        public static string ErrorMessageOnlyExecutablesNamedXAreSupported {
            get {
                return ResourceManager.GetString("ErrorMessageOnlyExecutablesNamedXAreSupported", resourceCulture);
            }
        }
        
        public static string ErrorMessageStringTooLong {
            get {
                return ResourceManager.GetString("ErrorMessageStringTooLong", resourceCulture);
            }
        }
        
        public static string ErrorMessageUnexpectedError {
            get {
                return ResourceManager.GetString("ErrorMessageUnexpectedError", resourceCulture);
            }
        }
        
        public static string ExceptionAddNewElementsTrueAndNoImportExportFileSet {
            get {
                return ResourceManager.GetString("ExceptionAddNewElementsTrueAndNoImportExportFileSet", resourceCulture);
            }
        }
        
        public static string ExceptionAutosarImportFailed {
            get {
                return ResourceManager.GetString("ExceptionAutosarImportFailed", resourceCulture);
            }
        }
        
        public static string ExceptionAutosarProjectFileListContainsInvalidFiles {
            get {
                return ResourceManager.GetString("ExceptionAutosarProjectFileListContainsInvalidFiles", resourceCulture);
            }
        }
        
        public static string ExceptionAutosarProjectFileListDoesNotConformToSchema {
            get {
                return ResourceManager.GetString("ExceptionAutosarProjectFileListDoesNotConformToSchema", resourceCulture);
            }
        }
        
        public static string ExceptionAutosarRootNotSet {
            get {
                return ResourceManager.GetString("ExceptionAutosarRootNotSet", resourceCulture);
            }
        }
        
        public static string ExceptionAutosarRootNotSetForImportExportFile {
            get {
                return ResourceManager.GetString("ExceptionAutosarRootNotSetForImportExportFile", resourceCulture);
            }
        }
        
        public static string ExceptionCatalogImportOptionChangeNotAllowed {
            get {
                return ResourceManager.GetString("ExceptionCatalogImportOptionChangeNotAllowed", resourceCulture);
            }
        }
        
        public static string ExceptionChangedElementsAccessBeforeImport {
            get {
                return ResourceManager.GetString("ExceptionChangedElementsAccessBeforeImport", resourceCulture);
            }
        }
        
        public static string ExceptionCouldNotResolvePath {
            get {
                return ResourceManager.GetString("ExceptionCouldNotResolvePath", resourceCulture);
            }
        }
        
        public static string ExceptionCouldNotStartCompareTool {
            get {
                return ResourceManager.GetString("ExceptionCouldNotStartCompareTool", resourceCulture);
            }
        }
        
        public static string ExceptionCouldNotWriteAutosarProjectFileToShowDiff {
            get {
                return ResourceManager.GetString("ExceptionCouldNotWriteAutosarProjectFileToShowDiff", resourceCulture);
            }
        }
        
        public static string ExceptionEcuConfigurationWithSameName {
            get {
                return ResourceManager.GetString("ExceptionEcuConfigurationWithSameName", resourceCulture);
            }
        }
        
        public static string ExceptionElementWithPathIsNotOfType {
            get {
                return ResourceManager.GetString("ExceptionElementWithPathIsNotOfType", resourceCulture);
            }
        }
        
        public static string ExceptionEnterUniqueNameForToolConfiguration {
            get {
                return ResourceManager.GetString("ExceptionEnterUniqueNameForToolConfiguration", resourceCulture);
            }
        }
        
        public static string ExceptionErrorsDuringCheckForDifferences {
            get {
                return ResourceManager.GetString("ExceptionErrorsDuringCheckForDifferences", resourceCulture);
            }
        }
        
        public static string ExceptionExportListContainsInvalidElement {
            get {
                return ResourceManager.GetString("ExceptionExportListContainsInvalidElement", resourceCulture);
            }
        }
        
        public static string ExceptionExportReferencedElementsFromProjectRootAutosarOnlyForEcuConfigurations {
            get {
                return ResourceManager.GetString("ExceptionExportReferencedElementsFromProjectRootAutosarOnlyForEcuConfigurations", resourceCulture);
            }
        }
        
        public static string ExceptionFailedToCloseFileStream {
            get {
                return ResourceManager.GetString("ExceptionFailedToCloseFileStream", resourceCulture);
            }
        }
        
        public static string ExceptionFileDoesNotExist {
            get {
                return ResourceManager.GetString("ExceptionFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string ExceptionImportExportFileWrongPathCount {
            get {
                return ResourceManager.GetString("ExceptionImportExportFileWrongPathCount", resourceCulture);
            }
        }
        
        public static string ExceptionInvalidElementSelection {
            get {
                return ResourceManager.GetString("ExceptionInvalidElementSelection", resourceCulture);
            }
        }
        
        public static string ExceptionInvalidElementSelectionForIeFile {
            get {
                return ResourceManager.GetString("ExceptionInvalidElementSelectionForIeFile", resourceCulture);
            }
        }
        
        public static string ExceptionNoElementFoundWithPath {
            get {
                return ResourceManager.GetString("ExceptionNoElementFoundWithPath", resourceCulture);
            }
        }
        
        public static string ExceptionNoFilePathsDefined {
            get {
                return ResourceManager.GetString("ExceptionNoFilePathsDefined", resourceCulture);
            }
        }
        
        public static string ExceptionReadingAutosarProjectFilesFailed {
            get {
                return ResourceManager.GetString("ExceptionReadingAutosarProjectFilesFailed", resourceCulture);
            }
        }
        
        public static string ExceptionSchemaVersionNotSupportedForExport {
            get {
                return ResourceManager.GetString("ExceptionSchemaVersionNotSupportedForExport", resourceCulture);
            }
        }
        
        public static string ExceptionWrongAutosarRoot {
            get {
                return ResourceManager.GetString("ExceptionWrongAutosarRoot", resourceCulture);
            }
        }
        
        public static string ExceptionXCannotBeUsedAsComparisonTool {
            get {
                return ResourceManager.GetString("ExceptionXCannotBeUsedAsComparisonTool", resourceCulture);
            }
        }
        
        public static string ExceptionXCannotBeUsedAsDifferenceViewer {
            get {
                return ResourceManager.GetString("ExceptionXCannotBeUsedAsDifferenceViewer", resourceCulture);
            }
        }
        
        public static string ExpandingTransaction {
            get {
                return ResourceManager.GetString("ExpandingTransaction", resourceCulture);
            }
        }
        
        public static string ExportConfigFileTransaction {
            get {
                return ResourceManager.GetString("ExportConfigFileTransaction", resourceCulture);
            }
        }
        
        public static string ExportTransaction {
            get {
                return ResourceManager.GetString("ExportTransaction", resourceCulture);
            }
        }
        
        public static string FileExtension_AutosarProjectFileList {
            get {
                return ResourceManager.GetString("FileExtension_AutosarProjectFileList", resourceCulture);
            }
        }
        
        public static string FileFilter_AutosarFiles {
            get {
                return ResourceManager.GetString("FileFilter_AutosarFiles", resourceCulture);
            }
        }
        
        public static string FileFilter_AutosarProjectFileList {
            get {
                return ResourceManager.GetString("FileFilter_AutosarProjectFileList", resourceCulture);
            }
        }
        
        public static string Gesture_Delete {
            get {
                return ResourceManager.GetString("Gesture_Delete", resourceCulture);
            }
        }
        
        public static string Gesture_Properties {
            get {
                return ResourceManager.GetString("Gesture_Properties", resourceCulture);
            }
        }
        
        public static string Gesture_Remove {
            get {
                return ResourceManager.GetString("Gesture_Remove", resourceCulture);
            }
        }
        
        public static string Gesture_Validate {
            get {
                return ResourceManager.GetString("Gesture_Validate", resourceCulture);
            }
        }
        
        public static string GroupBoxHeader_InstalledTemplates {
            get {
                return ResourceManager.GetString("GroupBoxHeader_InstalledTemplates", resourceCulture);
            }
        }
        
        public static string GroupBoxHeader_UserTemplates {
            get {
                return ResourceManager.GetString("GroupBoxHeader_UserTemplates", resourceCulture);
            }
        }
        
        public static string HeaderAutosarProjectFile {
            get {
                return ResourceManager.GetString("HeaderAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string HeaderResult {
            get {
                return ResourceManager.GetString("HeaderResult", resourceCulture);
            }
        }
        
        public static string IconExplanationInfo {
            get {
                return ResourceManager.GetString("IconExplanationInfo", resourceCulture);
            }
        }
        
        public static string IconExplanationOK {
            get {
                return ResourceManager.GetString("IconExplanationOK", resourceCulture);
            }
        }
        
        public static string IconExplanationWarning {
            get {
                return ResourceManager.GetString("IconExplanationWarning", resourceCulture);
            }
        }
        
        public static string ImportAutosarTemplatesWizardTitle {
            get {
                return ResourceManager.GetString("ImportAutosarTemplatesWizardTitle", resourceCulture);
            }
        }
        
        public static string ImportAutosarTemplatesWizardTransaction {
            get {
                return ResourceManager.GetString("ImportAutosarTemplatesWizardTransaction", resourceCulture);
            }
        }
        
        public static string ImportCatalogTransaction {
            get {
                return ResourceManager.GetString("ImportCatalogTransaction", resourceCulture);
            }
        }
        
        public static string ImportConfigFileTransaction {
            get {
                return ResourceManager.GetString("ImportConfigFileTransaction", resourceCulture);
            }
        }
        
        public static string ImportTemplatesPageDescription {
            get {
                return ResourceManager.GetString("ImportTemplatesPageDescription", resourceCulture);
            }
        }
        
        public static string ImportTemplatesPageTitle {
            get {
                return ResourceManager.GetString("ImportTemplatesPageTitle", resourceCulture);
            }
        }
        
        public static string ImportTransaction {
            get {
                return ResourceManager.GetString("ImportTransaction", resourceCulture);
            }
        }
        
        public static string ImportViewDuplicateElementsWarningText {
            get {
                return ResourceManager.GetString("ImportViewDuplicateElementsWarningText", resourceCulture);
            }
        }
        
        public static string ImportViewOnlyModuleConfigurationsInfoText {
            get {
                return ResourceManager.GetString("ImportViewOnlyModuleConfigurationsInfoText", resourceCulture);
            }
        }
        
        public static string ImportViewPreferredAutosarProjectFileInfoText {
            get {
                return ResourceManager.GetString("ImportViewPreferredAutosarProjectFileInfoText", resourceCulture);
            }
        }
        
        public static string LabelDeleteImportExportGroup {
            get {
                return ResourceManager.GetString("LabelDeleteImportExportGroup", resourceCulture);
            }
        }
        
        public static string LabelElementsToExport {
            get {
                return ResourceManager.GetString("LabelElementsToExport", resourceCulture);
            }
        }
        
        public static string LabelElementsToImport {
            get {
                return ResourceManager.GetString("LabelElementsToImport", resourceCulture);
            }
        }
        
        public static string LabelExportAllReferences {
            get {
                return ResourceManager.GetString("LabelExportAllReferences", resourceCulture);
            }
        }
        
        public static string LabelExportAllReferencesEcuConfig {
            get {
                return ResourceManager.GetString("LabelExportAllReferencesEcuConfig", resourceCulture);
            }
        }
        
        public static string LabelExportDiagrams {
            get {
                return ResourceManager.GetString("LabelExportDiagrams", resourceCulture);
            }
        }
        
        public static string LabelExportEngineeringObjects {
            get {
                return ResourceManager.GetString("LabelExportEngineeringObjects", resourceCulture);
            }
        }
        
        public static string LabelExportImplementations {
            get {
                return ResourceManager.GetString("LabelExportImplementations", resourceCulture);
            }
        }
        
        public static string LabelExportReferencedElementsFromProjectRootAutosar {
            get {
                return ResourceManager.GetString("LabelExportReferencedElementsFromProjectRootAutosar", resourceCulture);
            }
        }
        
        public static string LabelExportTargetFile {
            get {
                return ResourceManager.GetString("LabelExportTargetFile", resourceCulture);
            }
        }
        
        public static string LabelFollowingAutosarProjectFilesWillBeRead {
            get {
                return ResourceManager.GetString("LabelFollowingAutosarProjectFilesWillBeRead", resourceCulture);
            }
        }
        
        public static string LabelFollowingAutosarProjectFilesWillBeWritten {
            get {
                return ResourceManager.GetString("LabelFollowingAutosarProjectFilesWillBeWritten", resourceCulture);
            }
        }
        
        public static string LabelImportDiagrams {
            get {
                return ResourceManager.GetString("LabelImportDiagrams", resourceCulture);
            }
        }
        
        public static string LabelImportEngineeringObjects {
            get {
                return ResourceManager.GetString("LabelImportEngineeringObjects", resourceCulture);
            }
        }
        
        public static string LabelImportTargetFiles {
            get {
                return ResourceManager.GetString("LabelImportTargetFiles", resourceCulture);
            }
        }
        
        public static string LabelOptions {
            get {
                return ResourceManager.GetString("LabelOptions", resourceCulture);
            }
        }
        
        public static string LabelSchemaVersion {
            get {
                return ResourceManager.GetString("LabelSchemaVersion", resourceCulture);
            }
        }
        
        public static string LabelSchemaVersion2 {
            get {
                return ResourceManager.GetString("LabelSchemaVersion2", resourceCulture);
            }
        }
        
        public static string LabelTargetFile2 {
            get {
                return ResourceManager.GetString("LabelTargetFile2", resourceCulture);
            }
        }
        
        public static string LabelUseAllCatalogFiles {
            get {
                return ResourceManager.GetString("LabelUseAllCatalogFiles", resourceCulture);
            }
        }
        
        public static string LoadAutosarProjectFilesTransaction {
            get {
                return ResourceManager.GetString("LoadAutosarProjectFilesTransaction", resourceCulture);
            }
        }
        
        public static string LoadingAutosarProjectFileListTransaction {
            get {
                return ResourceManager.GetString("LoadingAutosarProjectFileListTransaction", resourceCulture);
            }
        }
        
        public static string LocateElementTransaction {
            get {
                return ResourceManager.GetString("LocateElementTransaction", resourceCulture);
            }
        }
        
        public static string MenuItem_ActiveSplitCarrier {
            get {
                return ResourceManager.GetString("MenuItem_ActiveSplitCarrier", resourceCulture);
            }
        }
        
        public static string MenuItem_AddExistingFileToEcuConfig {
            get {
                return ResourceManager.GetString("MenuItem_AddExistingFileToEcuConfig", resourceCulture);
            }
        }
        
        public static string MenuItem_AddExistingFileToProject {
            get {
                return ResourceManager.GetString("MenuItem_AddExistingFileToProject", resourceCulture);
            }
        }
        
        public static string MenuItem_CheckForDifferences {
            get {
                return ResourceManager.GetString("MenuItem_CheckForDifferences", resourceCulture);
            }
        }
        
        public static string MenuItem_DeleteFromProject {
            get {
                return ResourceManager.GetString("MenuItem_DeleteFromProject", resourceCulture);
            }
        }
        
        public static string MenuItem_ElementInProjectManager {
            get {
                return ResourceManager.GetString("MenuItem_ElementInProjectManager", resourceCulture);
            }
        }
        
        public static string MenuItem_Locate {
            get {
                return ResourceManager.GetString("MenuItem_Locate", resourceCulture);
            }
        }
        
        public static string MenuItem_LocateElementInAutosarProjectFile {
            get {
                return ResourceManager.GetString("MenuItem_LocateElementInAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MenuItem_LocateInFileSystem {
            get {
                return ResourceManager.GetString("MenuItem_LocateInFileSystem", resourceCulture);
            }
        }
        
        public static string MenuItem_MainSplitCarrier {
            get {
                return ResourceManager.GetString("MenuItem_MainSplitCarrier", resourceCulture);
            }
        }
        
        public static string MenuItem_ManageAutosarProjectFileAssignments {
            get {
                return ResourceManager.GetString("MenuItem_ManageAutosarProjectFileAssignments", resourceCulture);
            }
        }
        
        public static string MenuItem_MergeHere {
            get {
                return ResourceManager.GetString("MenuItem_MergeHere", resourceCulture);
            }
        }
        
        public static string MenuItem_MoveHere {
            get {
                return ResourceManager.GetString("MenuItem_MoveHere", resourceCulture);
            }
        }
        
        public static string MenuItem_MoveTo {
            get {
                return ResourceManager.GetString("MenuItem_MoveTo", resourceCulture);
            }
        }
        
        public static string MenuItem_NewAutosarProjectFile {
            get {
                return ResourceManager.GetString("MenuItem_NewAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MenuItem_PreferredAutosarProjectFile {
            get {
                return ResourceManager.GetString("MenuItem_PreferredAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MenuItem_Properties {
            get {
                return ResourceManager.GetString("MenuItem_Properties", resourceCulture);
            }
        }
        
        public static string MenuItem_ReadAllAutosarProjectFiles {
            get {
                return ResourceManager.GetString("MenuItem_ReadAllAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string MenuItem_ReadAutosarProjectFile {
            get {
                return ResourceManager.GetString("MenuItem_ReadAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MenuItem_ReadAutosarProjectFiles {
            get {
                return ResourceManager.GetString("MenuItem_ReadAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string MenuItem_RemoveChildrenFromAutosarProjectFile {
            get {
                return ResourceManager.GetString("MenuItem_RemoveChildrenFromAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MenuItem_RemoveFromFile {
            get {
                return ResourceManager.GetString("MenuItem_RemoveFromFile", resourceCulture);
            }
        }
        
        public static string MenuItem_ShowDifferences {
            get {
                return ResourceManager.GetString("MenuItem_ShowDifferences", resourceCulture);
            }
        }
        
        public static string MenuItem_SplitHere {
            get {
                return ResourceManager.GetString("MenuItem_SplitHere", resourceCulture);
            }
        }
        
        public static string MenuItem_SplitTo {
            get {
                return ResourceManager.GetString("MenuItem_SplitTo", resourceCulture);
            }
        }
        
        public static string MenuItem_Validate {
            get {
                return ResourceManager.GetString("MenuItem_Validate", resourceCulture);
            }
        }
        
        public static string MenuItem_WriteAllAutosarProjectFiles {
            get {
                return ResourceManager.GetString("MenuItem_WriteAllAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string MenuItem_WriteAutosarProjectFile {
            get {
                return ResourceManager.GetString("MenuItem_WriteAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MenuItem_WriteAutosarProjectFiles {
            get {
                return ResourceManager.GetString("MenuItem_WriteAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string MenuItemAdd {
            get {
                return ResourceManager.GetString("MenuItemAdd", resourceCulture);
            }
        }
        
        public static string MenuItemAddReferencedElements {
            get {
                return ResourceManager.GetString("MenuItemAddReferencedElements", resourceCulture);
            }
        }
        
        public static string MenuItemCopyAssignmentsToNewFile {
            get {
                return ResourceManager.GetString("MenuItemCopyAssignmentsToNewFile", resourceCulture);
            }
        }
        
        public static string MenuItemDelete {
            get {
                return ResourceManager.GetString("MenuItemDelete", resourceCulture);
            }
        }
        
        public static string MenuItemExportAllFiles {
            get {
                return ResourceManager.GetString("MenuItemExportAllFiles", resourceCulture);
            }
        }
        
        public static string MenuItemExportAllFilesAndGroups {
            get {
                return ResourceManager.GetString("MenuItemExportAllFilesAndGroups", resourceCulture);
            }
        }
        
        public static string MenuItemExportSelectedFiles {
            get {
                return ResourceManager.GetString("MenuItemExportSelectedFiles", resourceCulture);
            }
        }
        
        public static string MenuItemExportSelectedGroups {
            get {
                return ResourceManager.GetString("MenuItemExportSelectedGroups", resourceCulture);
            }
        }
        
        public static string MenuItemExportSelectedGroupsAndFiles {
            get {
                return ResourceManager.GetString("MenuItemExportSelectedGroupsAndFiles", resourceCulture);
            }
        }
        
        public static string MenuItemExportToFile {
            get {
                return ResourceManager.GetString("MenuItemExportToFile", resourceCulture);
            }
        }
        
        public static string MenuItemFile {
            get {
                return ResourceManager.GetString("MenuItemFile", resourceCulture);
            }
        }
        
        public static string MenuItemGroup {
            get {
                return ResourceManager.GetString("MenuItemGroup", resourceCulture);
            }
        }
        
        public static string MenuItemImportAllFiles {
            get {
                return ResourceManager.GetString("MenuItemImportAllFiles", resourceCulture);
            }
        }
        
        public static string MenuItemImportAllFilesAndGroups {
            get {
                return ResourceManager.GetString("MenuItemImportAllFilesAndGroups", resourceCulture);
            }
        }
        
        public static string MenuItemImportFromFile {
            get {
                return ResourceManager.GetString("MenuItemImportFromFile", resourceCulture);
            }
        }
        
        public static string MenuItemImportSelectedFiles {
            get {
                return ResourceManager.GetString("MenuItemImportSelectedFiles", resourceCulture);
            }
        }
        
        public static string MenuItemImportSelectedGroups {
            get {
                return ResourceManager.GetString("MenuItemImportSelectedGroups", resourceCulture);
            }
        }
        
        public static string MenuItemImportSelectedGroupsAndFiles {
            get {
                return ResourceManager.GetString("MenuItemImportSelectedGroupsAndFiles", resourceCulture);
            }
        }
        
        public static string MenuItemLocate {
            get {
                return ResourceManager.GetString("MenuItemLocate", resourceCulture);
            }
        }
        
        public static string MenuItemLocateInFileSystem {
            get {
                return ResourceManager.GetString("MenuItemLocateInFileSystem", resourceCulture);
            }
        }
        
        public static string MenuItemLocateInProjectManager {
            get {
                return ResourceManager.GetString("MenuItemLocateInProjectManager", resourceCulture);
            }
        }
        
        public static string MenuItemNew {
            get {
                return ResourceManager.GetString("MenuItemNew", resourceCulture);
            }
        }
        
        public static string MenuItemProperties {
            get {
                return ResourceManager.GetString("MenuItemProperties", resourceCulture);
            }
        }
        
        public static string MenuItemRemoveAllChildrenFromFile {
            get {
                return ResourceManager.GetString("MenuItemRemoveAllChildrenFromFile", resourceCulture);
            }
        }
        
        public static string MenuItemRemoveFromFile {
            get {
                return ResourceManager.GetString("MenuItemRemoveFromFile", resourceCulture);
            }
        }
        
        public static string MenuItemRemovePackagesAndAllChildrenFromFile {
            get {
                return ResourceManager.GetString("MenuItemRemovePackagesAndAllChildrenFromFile", resourceCulture);
            }
        }
        
        public static string MenuItemRename {
            get {
                return ResourceManager.GetString("MenuItemRename", resourceCulture);
            }
        }
        
        public static string MessageAutoAssignAlreadyHadDefinition {
            get {
                return ResourceManager.GetString("MessageAutoAssignAlreadyHadDefinition", resourceCulture);
            }
        }
        
        public static string MessageAutoAssignAssignedDefinition {
            get {
                return ResourceManager.GetString("MessageAutoAssignAssignedDefinition", resourceCulture);
            }
        }
        
        public static string MessageAutoAssignCouldNotAssign {
            get {
                return ResourceManager.GetString("MessageAutoAssignCouldNotAssign", resourceCulture);
            }
        }
        
        public static string MessageBAUDRATEValueCannotBeEvenlyDividedRoundingUp {
            get {
                return ResourceManager.GetString("MessageBAUDRATEValueCannotBeEvenlyDividedRoundingUp", resourceCulture);
            }
        }
        
        public static string MessageBinaryIdenticalToolSkipped {
            get {
                return ResourceManager.GetString("MessageBinaryIdenticalToolSkipped", resourceCulture);
            }
        }
        
        public static string MessageBswModuleEntryDoesNotDefineCallType {
            get {
                return ResourceManager.GetString("MessageBswModuleEntryDoesNotDefineCallType", resourceCulture);
            }
        }
        
        public static string MessageBswModuleEntryRefContainsRelativeAutosarPath {
            get {
                return ResourceManager.GetString("MessageBswModuleEntryRefContainsRelativeAutosarPath", resourceCulture);
            }
        }
        
        public static string MessageChangesInAutosarProjectFileRoot {
            get {
                return ResourceManager.GetString("MessageChangesInAutosarProjectFileRoot", resourceCulture);
            }
        }
        
        public static string MessageConverterdEthernetFrameToGenericEthernetFrame {
            get {
                return ResourceManager.GetString("MessageConverterdEthernetFrameToGenericEthernetFrame", resourceCulture);
            }
        }
        
        public static string MessageCouldNotConvertBswModuleEntryRefs {
            get {
                return ResourceManager.GetString("MessageCouldNotConvertBswModuleEntryRefs", resourceCulture);
            }
        }
        
        public static string MessageCouldNotConvertReferenceWithReason {
            get {
                return ResourceManager.GetString("MessageCouldNotConvertReferenceWithReason", resourceCulture);
            }
        }
        
        public static string MessageCouldNotFindBswModuleEntryInFile {
            get {
                return ResourceManager.GetString("MessageCouldNotFindBswModuleEntryInFile", resourceCulture);
            }
        }
        
        public static string MessageFoundNoSuitableBswModuleDependency {
            get {
                return ResourceManager.GetString("MessageFoundNoSuitableBswModuleDependency", resourceCulture);
            }
        }
        
        public static string MessageModified0AttributeValueOn1ElementFrom2To3ToMatchNewPattern {
            get {
                return ResourceManager.GetString("MessageModified0AttributeValueOn1ElementFrom2To3ToMatchNewPattern", resourceCulture);
            }
        }
        
        public static string MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern {
            get {
                return ResourceManager.GetString("MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern", resourceCulture);
            }
        }
        
        public static string MessageMovedRespondToResetToDiagnosticEcuReset {
            get {
                return ResourceManager.GetString("MessageMovedRespondToResetToDiagnosticEcuReset", resourceCulture);
            }
        }
        
        public static string MessageNoBswModuleEntryRef {
            get {
                return ResourceManager.GetString("MessageNoBswModuleEntryRef", resourceCulture);
            }
        }
        
        public static string MessagePendingActionAddAutosarProjectFile {
            get {
                return ResourceManager.GetString("MessagePendingActionAddAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MessagePendingActionAddEcuConfiguration {
            get {
                return ResourceManager.GetString("MessagePendingActionAddEcuConfiguration", resourceCulture);
            }
        }
        
        public static string MessagePendingActionRemoveAutosarProjectFile {
            get {
                return ResourceManager.GetString("MessagePendingActionRemoveAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string MessagePendingActionRemoveEcuConfiguration {
            get {
                return ResourceManager.GetString("MessagePendingActionRemoveEcuConfiguration", resourceCulture);
            }
        }
        
        public static string MessageReadAutosarProjectFileBreakingChanges {
            get {
                return ResourceManager.GetString("MessageReadAutosarProjectFileBreakingChanges", resourceCulture);
            }
        }
        
        public static string MessageReadAutosarProjectFileBreakingChangesInCleaner {
            get {
                return ResourceManager.GetString("MessageReadAutosarProjectFileBreakingChangesInCleaner", resourceCulture);
            }
        }
        
        public static string MessageReadAutosarProjectFileDifferentSchemaVersion {
            get {
                return ResourceManager.GetString("MessageReadAutosarProjectFileDifferentSchemaVersion", resourceCulture);
            }
        }
        
        public static string MessageReadAutosarProjectFileEcuConfigCreatedByDifferentSdVersion {
            get {
                return ResourceManager.GetString("MessageReadAutosarProjectFileEcuConfigCreatedByDifferentSdVersion", resourceCulture);
            }
        }
        
        public static string MessageRemoved0AttributeFrom1Element {
            get {
                return ResourceManager.GetString("MessageRemoved0AttributeFrom1Element", resourceCulture);
            }
        }
        
        public static string MessageRemoved0AttributeFrom1ElementValue2DoesNotMatchPattern3 {
            get {
                return ResourceManager.GetString("MessageRemoved0AttributeFrom1ElementValue2DoesNotMatchPattern3", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1Element {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1Element", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementItCannotHaveMoreThan2ChildElementsNamed3 {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementItCannotHaveMoreThan2ChildElementsNamed3", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementShortNameValue2DoesNotMatchPattern3 {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementShortNameValue2DoesNotMatchPattern3", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3 {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValue2DoesNotMatchThePattern3 {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValue2DoesNotMatchThePattern3", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValue2IsNotDouble {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValue2IsNotDouble", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValue2IsNotNmToken {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValue2IsNotNmToken", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValue2IsNotPositiveInteger {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValue2IsNotPositiveInteger", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValue2IsNotSupported {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValue2IsNotSupported", resourceCulture);
            }
        }
        
        public static string MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported {
            get {
                return ResourceManager.GetString("MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported", resourceCulture);
            }
        }
        
        public static string MessageRemovedApplicationPartitionMappingAndPreservedSwcEcuPartitionMapping {
            get {
                return ResourceManager.GetString("MessageRemovedApplicationPartitionMappingAndPreservedSwcEcuPartitionMapping", resourceCulture);
            }
        }
        
        public static string MessageRemovedIncompleteApplicationPartitionMapping {
            get {
                return ResourceManager.GetString("MessageRemovedIncompleteApplicationPartitionMapping", resourceCulture);
            }
        }
        
        public static string MessageRemovedSPEEDElementFromXElementValueIsNegative {
            get {
                return ResourceManager.GetString("MessageRemovedSPEEDElementFromXElementValueIsNegative", resourceCulture);
            }
        }
        
        public static string MessageRemovingAllButTheFirstVFElementFromSWGENERICAXISPARAMElement {
            get {
                return ResourceManager.GetString("MessageRemovingAllButTheFirstVFElementFromSWGENERICAXISPARAMElement", resourceCulture);
            }
        }
        
        public static string MessageWriteAutosarProjectFileBreakingChanges {
            get {
                return ResourceManager.GetString("MessageWriteAutosarProjectFileBreakingChanges", resourceCulture);
            }
        }
        
        public static string MessageWriteAutosarProjectFileDifferentSchemaVersion {
            get {
                return ResourceManager.GetString("MessageWriteAutosarProjectFileDifferentSchemaVersion", resourceCulture);
            }
        }
        
        public static string MessageWriteAutosarProjectFileDuplicateDiagramFilePathInOtherFile {
            get {
                return ResourceManager.GetString("MessageWriteAutosarProjectFileDuplicateDiagramFilePathInOtherFile", resourceCulture);
            }
        }
        
        public static string MessageWriteAutosarProjectFileDuplicateDiagramFilePathInSameFile {
            get {
                return ResourceManager.GetString("MessageWriteAutosarProjectFileDuplicateDiagramFilePathInSameFile", resourceCulture);
            }
        }
        
        public static string MessageWriteAutosarProjectFileNonBreakingChanges {
            get {
                return ResourceManager.GetString("MessageWriteAutosarProjectFileNonBreakingChanges", resourceCulture);
            }
        }
        
        public static string MoveFilesToGroupTransaction {
            get {
                return ResourceManager.GetString("MoveFilesToGroupTransaction", resourceCulture);
            }
        }
        
        public static string NewFileTransaction {
            get {
                return ResourceManager.GetString("NewFileTransaction", resourceCulture);
            }
        }
        
        public static string NewGroupTransaction {
            get {
                return ResourceManager.GetString("NewGroupTransaction", resourceCulture);
            }
        }
        
        public static string OpenParenthesis {
            get {
                return ResourceManager.GetString("OpenParenthesis", resourceCulture);
            }
        }
        
        public static string PreferenceTabAutosarProjectFiles {
            get {
                return ResourceManager.GetString("PreferenceTabAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string PreferenceTabDescriptionAutosarProjectFiles {
            get {
                return ResourceManager.GetString("PreferenceTabDescriptionAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string PreparingDiffTransaction {
            get {
                return ResourceManager.GetString("PreparingDiffTransaction", resourceCulture);
            }
        }
        
        public static string PreparingImportTransaction {
            get {
                return ResourceManager.GetString("PreparingImportTransaction", resourceCulture);
            }
        }
        
        public static string ProgressDialogCaptionImport {
            get {
                return ResourceManager.GetString("ProgressDialogCaptionImport", resourceCulture);
            }
        }
        
        public static string ProgressDialogCaptionReadingAutosarProjectFiles {
            get {
                return ResourceManager.GetString("ProgressDialogCaptionReadingAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextAutosarEngineeringObjects {
            get {
                return ResourceManager.GetString("ProgressDialogTextAutosarEngineeringObjects", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextCheckingDuplicateNames {
            get {
                return ResourceManager.GetString("ProgressDialogTextCheckingDuplicateNames", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextDiagrams {
            get {
                return ResourceManager.GetString("ProgressDialogTextDiagrams", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextDiagramsAndEngineeringObjects {
            get {
                return ResourceManager.GetString("ProgressDialogTextDiagramsAndEngineeringObjects", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextFileAssignment {
            get {
                return ResourceManager.GetString("ProgressDialogTextFileAssignment", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextImporting {
            get {
                return ResourceManager.GetString("ProgressDialogTextImporting", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextPerformingAutosarProjectFileChanges {
            get {
                return ResourceManager.GetString("ProgressDialogTextPerformingAutosarProjectFileChanges", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextPreparingAndComparing {
            get {
                return ResourceManager.GetString("ProgressDialogTextPreparingAndComparing", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextPreparingAutosarProjectFiles {
            get {
                return ResourceManager.GetString("ProgressDialogTextPreparingAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextPreparingAutosarProjectFilesOf {
            get {
                return ResourceManager.GetString("ProgressDialogTextPreparingAutosarProjectFilesOf", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextProcessing {
            get {
                return ResourceManager.GetString("ProgressDialogTextProcessing", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextReadingAutosarProjectFilesOf {
            get {
                return ResourceManager.GetString("ProgressDialogTextReadingAutosarProjectFilesOf", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextResolvingReferences {
            get {
                return ResourceManager.GetString("ProgressDialogTextResolvingReferences", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextStartingImport {
            get {
                return ResourceManager.GetString("ProgressDialogTextStartingImport", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextSynchronizingEcuConfigurations {
            get {
                return ResourceManager.GetString("ProgressDialogTextSynchronizingEcuConfigurations", resourceCulture);
            }
        }
        
        public static string ProgressDialogTextWritingAutosarProjectFiles {
            get {
                return ResourceManager.GetString("ProgressDialogTextWritingAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string ProgressText_AddingFile {
            get {
                return ResourceManager.GetString("ProgressText_AddingFile", resourceCulture);
            }
        }
        
        public static string ProgressTitle_AddingExistingFiles {
            get {
                return ResourceManager.GetString("ProgressTitle_AddingExistingFiles", resourceCulture);
            }
        }
        
        public static string ReadDisplayNameTransaction {
            get {
                return ResourceManager.GetString("ReadDisplayNameTransaction", resourceCulture);
            }
        }
        
        public static string Removed0ElementFrom1ElementValue2IsLonger_OrDoesNotMatchThePattern3 {
            get {
                return ResourceManager.GetString("Removed0ElementFrom1ElementValue2IsLonger_OrDoesNotMatchThePattern3", resourceCulture);
            }
        }
        
        public static string RemoveFromFileTransaction {
            get {
                return ResourceManager.GetString("RemoveFromFileTransaction", resourceCulture);
            }
        }
        
        public static string RenameGroupTransaction {
            get {
                return ResourceManager.GetString("RenameGroupTransaction", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ReplaceType {
            get {
                object obj = ResourceManager.GetObject("ReplaceType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string SearchReferencedElementsTransaction {
            get {
                return ResourceManager.GetString("SearchReferencedElementsTransaction", resourceCulture);
            }
        }
        
        public static string SelectTemplatesPageDescription {
            get {
                return ResourceManager.GetString("SelectTemplatesPageDescription", resourceCulture);
            }
        }
        
        public static string SelectTemplatesPageTitle {
            get {
                return ResourceManager.GetString("SelectTemplatesPageTitle", resourceCulture);
            }
        }
        
        public static string SetImportExportFileGroupTransaction {
            get {
                return ResourceManager.GetString("SetImportExportFileGroupTransaction", resourceCulture);
            }
        }
        
        public static string ShortcutF2 {
            get {
                return ResourceManager.GetString("ShortcutF2", resourceCulture);
            }
        }
        
        public static string SpacedHyphen {
            get {
                return ResourceManager.GetString("SpacedHyphen", resourceCulture);
            }
        }
        
        public static string SystemDesk_AUTOSAR_4_2_1 {
            get {
                return ResourceManager.GetString("SystemDesk_AUTOSAR_4_2_1", resourceCulture);
            }
        }
        
        public static string TemplatesDirectoryName {
            get {
                return ResourceManager.GetString("TemplatesDirectoryName", resourceCulture);
            }
        }
        
        public static string ToolTip_ActiveSplitCarrier {
            get {
                return ResourceManager.GetString("ToolTip_ActiveSplitCarrier", resourceCulture);
            }
        }
        
        public static string ToolTip_ActiveSplitCarrierFile {
            get {
                return ResourceManager.GetString("ToolTip_ActiveSplitCarrierFile", resourceCulture);
            }
        }
        
        public static string ToolTip_ChooseFilePath {
            get {
                return ResourceManager.GetString("ToolTip_ChooseFilePath", resourceCulture);
            }
        }
        
        public static string ToolTip_CurrentlyX {
            get {
                return ResourceManager.GetString("ToolTip_CurrentlyX", resourceCulture);
            }
        }
        
        public static string ToolTip_CurrentlyX_Multiple {
            get {
                return ResourceManager.GetString("ToolTip_CurrentlyX_Multiple", resourceCulture);
            }
        }
        
        public static string ToolTip_LastUsedAutosarProjectFileListPath {
            get {
                return ResourceManager.GetString("ToolTip_LastUsedAutosarProjectFileListPath", resourceCulture);
            }
        }
        
        public static string ToolTip_MainSplitCarrier {
            get {
                return ResourceManager.GetString("ToolTip_MainSplitCarrier", resourceCulture);
            }
        }
        
        public static string ToolTip_MergeHere {
            get {
                return ResourceManager.GetString("ToolTip_MergeHere", resourceCulture);
            }
        }
        
        public static string ToolTip_MoveTo {
            get {
                return ResourceManager.GetString("ToolTip_MoveTo", resourceCulture);
            }
        }
        
        public static string ToolTip_NoLastUsedAutosarProjectFileListPath {
            get {
                return ResourceManager.GetString("ToolTip_NoLastUsedAutosarProjectFileListPath", resourceCulture);
            }
        }
        
        public static string ToolTip_PreferredAutosarProjectFile {
            get {
                return ResourceManager.GetString("ToolTip_PreferredAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string ToolTip_ShowDifferences {
            get {
                return ResourceManager.GetString("ToolTip_ShowDifferences", resourceCulture);
            }
        }
        
        public static string ToolTip_SplitHere {
            get {
                return ResourceManager.GetString("ToolTip_SplitHere", resourceCulture);
            }
        }
        
        public static string ToolTip_SplitTo {
            get {
                return ResourceManager.GetString("ToolTip_SplitTo", resourceCulture);
            }
        }
        
        public static string ToolTip_ValidateAssignedElements {
            get {
                return ResourceManager.GetString("ToolTip_ValidateAssignedElements", resourceCulture);
            }
        }
        
        public static string ToolTipExportReferencedElementsFromProjectRootAutosar {
            get {
                return ResourceManager.GetString("ToolTipExportReferencedElementsFromProjectRootAutosar", resourceCulture);
            }
        }
        
        public static string ToolTipImportActionAdd {
            get {
                return ResourceManager.GetString("ToolTipImportActionAdd", resourceCulture);
            }
        }
        
        public static string ToolTipImportActionReplace {
            get {
                return ResourceManager.GetString("ToolTipImportActionReplace", resourceCulture);
            }
        }
        
        public static string ToolTipImportActionUpdate {
            get {
                return ResourceManager.GetString("ToolTipImportActionUpdate", resourceCulture);
            }
        }
        
        public static string ToolTipReadDifferent {
            get {
                return ResourceManager.GetString("ToolTipReadDifferent", resourceCulture);
            }
        }
        
        public static string ToolTipRefresh {
            get {
                return ResourceManager.GetString("ToolTipRefresh", resourceCulture);
            }
        }
        
        public static string ToolTipShowAllDifferences {
            get {
                return ResourceManager.GetString("ToolTipShowAllDifferences", resourceCulture);
            }
        }
        
        public static string ToolTipWriteDifferent {
            get {
                return ResourceManager.GetString("ToolTipWriteDifferent", resourceCulture);
            }
        }
        
        public static string TraceMessageStartingImport {
            get {
                return ResourceManager.GetString("TraceMessageStartingImport", resourceCulture);
            }
        }
        
        public static string Transaction_AddExistingAutosarProjectFile {
            get {
                return ResourceManager.GetString("Transaction_AddExistingAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string Transaction_AddNewAutosarProjectFile {
            get {
                return ResourceManager.GetString("Transaction_AddNewAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string Transaction_AssignToAutosarProjectFile {
            get {
                return ResourceManager.GetString("Transaction_AssignToAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string Transaction_LocateElement {
            get {
                return ResourceManager.GetString("Transaction_LocateElement", resourceCulture);
            }
        }
        
        public static string Transaction_ManagingAutosarProjectFileAssignments {
            get {
                return ResourceManager.GetString("Transaction_ManagingAutosarProjectFileAssignments", resourceCulture);
            }
        }
        
        public static string Transaction_ReadAllAutosarProjectFiles {
            get {
                return ResourceManager.GetString("Transaction_ReadAllAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string Transaction_ReadAutosarProjectFiles {
            get {
                return ResourceManager.GetString("Transaction_ReadAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string Transaction_RemoveFileFromProject {
            get {
                return ResourceManager.GetString("Transaction_RemoveFileFromProject", resourceCulture);
            }
        }
        
        public static string Transaction_SortElements {
            get {
                return ResourceManager.GetString("Transaction_SortElements", resourceCulture);
            }
        }
        
        public static string Transaction_ToggleAutosarProjectFileActiveSplitCarrier {
            get {
                return ResourceManager.GetString("Transaction_ToggleAutosarProjectFileActiveSplitCarrier", resourceCulture);
            }
        }
        
        public static string Transaction_ToggleMainSplitCarrier {
            get {
                return ResourceManager.GetString("Transaction_ToggleMainSplitCarrier", resourceCulture);
            }
        }
        
        public static string Transaction_TogglePriorityAutosarProjectFile {
            get {
                return ResourceManager.GetString("Transaction_TogglePriorityAutosarProjectFile", resourceCulture);
            }
        }
        
        public static string Transaction_WriteAllAutosarProjectFiles {
            get {
                return ResourceManager.GetString("Transaction_WriteAllAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string Transaction_WriteAutosarProjectFiles {
            get {
                return ResourceManager.GetString("Transaction_WriteAutosarProjectFiles", resourceCulture);
            }
        }
        
        public static string TreeNode_AddNewEcuConfig {
            get {
                return ResourceManager.GetString("TreeNode_AddNewEcuConfig", resourceCulture);
            }
        }
        
        public static string UncheckingTransaction {
            get {
                return ResourceManager.GetString("UncheckingTransaction", resourceCulture);
            }
        }
        
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap UpdateElement {
            get {
                object obj = ResourceManager.GetObject("UpdateElement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ValidateTransaction {
            get {
                return ResourceManager.GetString("ValidateTransaction", resourceCulture);
            }
        }
        
        public static string xml_xsd {
            get {
                return ResourceManager.GetString("xml_xsd", resourceCulture);
            }
        }
    }
}
