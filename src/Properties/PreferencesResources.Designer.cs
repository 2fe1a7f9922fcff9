namespace torneTec.SystemDesk.Components.AutosarSerializer.Properties {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sonst ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PreferencesResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PreferencesResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torneTec.SystemDesk.Components.AutosarSerializer.Properties.PreferencesResources", typeof(PreferencesResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add entry ähnelt.
        /// </summary>
        public static string Button_AddEntry {
            get {
                return ResourceManager.GetString("Button_AddEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add entry ähnelt.
        /// </summary>
        public static string Button_AddEntry_Tooltip {
            get {
                return ResourceManager.GetString("Button_AddEntry_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string Button_DeleteToolConfiguration {
            get {
                return ResourceManager.GetString("Button_DeleteToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AUTOSAR Compare ähnelt.
        /// </summary>
        public static string Button_NewAutosarCompareToolConfiguration {
            get {
                return ResourceManager.GetString("Button_NewAutosarCompareToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beyond Compare ähnelt.
        /// </summary>
        public static string Button_NewBeyondCompareToolConfiguration {
            get {
                return ResourceManager.GetString("Button_NewBeyondCompareToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New ähnelt.
        /// </summary>
        public static string Button_NewToolConfiguration {
            get {
                return ResourceManager.GetString("Button_NewToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WinMerge ähnelt.
        /// </summary>
        public static string Button_NewWinMergeToolConfiguration {
            get {
                return ResourceManager.GetString("Button_NewWinMergeToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove entry ähnelt.
        /// </summary>
        public static string Button_RemoveEntry {
            get {
                return ResourceManager.GetString("Button_RemoveEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove entry ähnelt.
        /// </summary>
        public static string Button_RemoveEntry_Tooltip {
            get {
                return ResourceManager.GetString("Button_RemoveEntry_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comparison ähnelt.
        /// </summary>
        public static string CheckBox_Comparison {
            get {
                return ResourceManager.GetString("CheckBox_Comparison", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Difference viewing ähnelt.
        /// </summary>
        public static string CheckBox_DifferenceViewing {
            get {
                return ResourceManager.GetString("CheckBox_DifferenceViewing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ecu configuration automatic sync ähnelt.
        /// </summary>
        public static string CheckBox_EcuConfigurationAutomaticSync {
            get {
                return ResourceManager.GetString("CheckBox_EcuConfigurationAutomaticSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export catalog ähnelt.
        /// </summary>
        public static string CheckBox_ExportCatalog {
            get {
                return ResourceManager.GetString("CheckBox_ExportCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export diagrams ähnelt.
        /// </summary>
        public static string CheckBox_ExportDiagrams {
            get {
                return ResourceManager.GetString("CheckBox_ExportDiagrams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export referenced elements ähnelt.
        /// </summary>
        public static string CheckBox_ExportReferencedElements {
            get {
                return ResourceManager.GetString("CheckBox_ExportReferencedElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export referenced elements from project root AUTOSAR ähnelt.
        /// </summary>
        public static string CheckBox_ExportReferencedElementsFromProjectRootAutosar {
            get {
                return ResourceManager.GetString("CheckBox_ExportReferencedElementsFromProjectRootAutosar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hide console window ähnelt.
        /// </summary>
        public static string CheckBox_HideConsoleWindow {
            get {
                return ResourceManager.GetString("CheckBox_HideConsoleWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import all catalogs from directory ähnelt.
        /// </summary>
        public static string CheckBox_ImportAllCatalogsFromDirectory {
            get {
                return ResourceManager.GetString("CheckBox_ImportAllCatalogsFromDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import catalog ähnelt.
        /// </summary>
        public static string CheckBox_ImportCatalog {
            get {
                return ResourceManager.GetString("CheckBox_ImportCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import diagrams ähnelt.
        /// </summary>
        public static string CheckBox_ImportDiagrams {
            get {
                return ResourceManager.GetString("CheckBox_ImportDiagrams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search referenced implementations ähnelt.
        /// </summary>
        public static string CheckBox_SearchReferencedImplementations {
            get {
                return ResourceManager.GetString("CheckBox_SearchReferencedImplementations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show output ähnelt.
        /// </summary>
        public static string CheckBox_ShowOutput {
            get {
                return ResourceManager.GetString("CheckBox_ShowOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Use simple names for diagram files ähnelt.
        /// </summary>
        public static string CheckBox_UseSimpleNamesForDiagramFiles {
            get {
                return ResourceManager.GetString("CheckBox_UseSimpleNamesForDiagramFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Only 32 bit signed integers are accepted. ähnelt.
        /// </summary>
        public static string Error_Not32BitSignedInt {
            get {
                return ResourceManager.GetString("Error_Not32BitSignedInt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The schema version could not be derived from the file.&amp;#xA;Please supply the schema version parameter when selecting files for comparison. ähnelt.
        /// </summary>
        public static string Exception_CouldNotParseSchemaVersion {
            get {
                return ResourceManager.GetString("Exception_CouldNotParseSchemaVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The schema version {0} is not supported by the AUTOSAR serialization module. ähnelt.
        /// </summary>
        public static string Exception_SchemaVersionNotSupported {
            get {
                return ResourceManager.GetString("Exception_SchemaVersionNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die For the comparison to work properly the executable path must be supplied as parameter. ähnelt.
        /// </summary>
        public static string Exception_SupplyExecutablePathAsParameter {
            get {
                return ResourceManager.GetString("Exception_SupplyExecutablePathAsParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Files analyzed: differences found (possibly minor ones) ähnelt.
        /// </summary>
        public static string ExitCodeInterpretation_Different {
            get {
                return ResourceManager.GetString("ExitCodeInterpretation_Different", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error ähnelt.
        /// </summary>
        public static string ExitCodeInterpretation_Error {
            get {
                return ResourceManager.GetString("ExitCodeInterpretation_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Files analyzed: no differences found ähnelt.
        /// </summary>
        public static string ExitCodeInterpretation_Identical {
            get {
                return ResourceManager.GetString("ExitCodeInterpretation_Identical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Files analyzed: only minor differences found (e.g. reordered entries) ähnelt.
        /// </summary>
        public static string ExitCodeInterpretation_MinorDifferences {
            get {
                return ResourceManager.GetString("ExitCodeInterpretation_MinorDifferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Extended Options ähnelt.
        /// </summary>
        public static string ExpanderHeader_ExtendedOptions {
            get {
                return ResourceManager.GetString("ExpanderHeader_ExtendedOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ARXML ähnelt.
        /// </summary>
        public static string FileType_Arxml {
            get {
                return ResourceManager.GetString("FileType_Arxml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Catalog ähnelt.
        /// </summary>
        public static string FileType_Catalog {
            get {
                return ResourceManager.GetString("FileType_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diagram ähnelt.
        /// </summary>
        public static string FileType_Diagram {
            get {
                return ResourceManager.GetString("FileType_Diagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concurrency ähnelt.
        /// </summary>
        public static string GroupBox_Concurrency {
            get {
                return ResourceManager.GetString("GroupBox_Concurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die External diff tools ähnelt.
        /// </summary>
        public static string GroupBox_ExternalDiffTools {
            get {
                return ResourceManager.GetString("GroupBox_ExternalDiffTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AUTOSAR project file diff tool ähnelt.
        /// </summary>
        public static string GroupBoxHeader_AutosarProjectFileDiffTool {
            get {
                return ResourceManager.GetString("GroupBoxHeader_AutosarProjectFileDiffTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AUTOSAR project files ähnelt.
        /// </summary>
        public static string GroupBoxHeader_AutosarProjectFiles {
            get {
                return ResourceManager.GetString("GroupBoxHeader_AutosarProjectFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comparison tool ähnelt.
        /// </summary>
        public static string GroupBoxHeader_ComparisonTool {
            get {
                return ResourceManager.GetString("GroupBoxHeader_ComparisonTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comparison tool result behaviour ähnelt.
        /// </summary>
        public static string GroupBoxHeader_ComparisonToolResultBehaviour {
            get {
                return ResourceManager.GetString("GroupBoxHeader_ComparisonToolResultBehaviour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tool Assignment ähnelt.
        /// </summary>
        public static string GroupBoxHeader_ToolAssignment {
            get {
                return ResourceManager.GetString("GroupBoxHeader_ToolAssignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tool Configuration ähnelt.
        /// </summary>
        public static string GroupBoxHeader_ToolConfiguration {
            get {
                return ResourceManager.GetString("GroupBoxHeader_ToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Viewer tool ähnelt.
        /// </summary>
        public static string GroupBoxHeader_ViewerTool {
            get {
                return ResourceManager.GetString("GroupBoxHeader_ViewerTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comparison tool ähnelt.
        /// </summary>
        public static string Header_ComparisonTool {
            get {
                return ResourceManager.GetString("Header_ComparisonTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Difference viewer ähnelt.
        /// </summary>
        public static string Header_DifferenceViewer {
            get {
                return ResourceManager.GetString("Header_DifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die File type ähnelt.
        /// </summary>
        public static string Header_FileType {
            get {
                return ResourceManager.GetString("Header_FileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AUTOSAR project file difference viewer ähnelt.
        /// </summary>
        public static string Label_AutosarProjectFileDifferenceViewer {
            get {
                return ResourceManager.GetString("Label_AutosarProjectFileDifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AUTOSAR project file diff tool ähnelt.
        /// </summary>
        public static string Label_AutosarProjectFileDiffTool {
            get {
                return ResourceManager.GetString("Label_AutosarProjectFileDiffTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AUTOSAR project file read only handling ähnelt.
        /// </summary>
        public static string Label_AutosarProjectFileReadOnlyHandling {
            get {
                return ResourceManager.GetString("Label_AutosarProjectFileReadOnlyHandling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cmd arg difference viewer ähnelt.
        /// </summary>
        public static string Label_CmdArgDifferenceViewer {
            get {
                return ResourceManager.GetString("Label_CmdArgDifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cmd arg difference viewer ähnelt.
        /// </summary>
        public static string Label_CmdArgDifferenceViewerToolTip {
            get {
                return ResourceManager.GetString("Label_CmdArgDifferenceViewerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Command line arguments ähnelt.
        /// </summary>
        public static string Label_CommandLineArguments {
            get {
                return ResourceManager.GetString("Label_CommandLineArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comparison tool command line ähnelt.
        /// </summary>
        public static string Label_ComparisonToolCommandLine {
            get {
                return ResourceManager.GetString("Label_ComparisonToolCommandLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Default schema version ähnelt.
        /// </summary>
        public static string Label_DefaultSchemaVersion {
            get {
                return ResourceManager.GetString("Label_DefaultSchemaVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Executable path ähnelt.
        /// </summary>
        public static string Label_ExecutablePath {
            get {
                return ResourceManager.GetString("Label_ExecutablePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit codes treat other exit codes as ähnelt.
        /// </summary>
        public static string Label_ExitCodes_TreatOtherExitCodesAs {
            get {
                return ResourceManager.GetString("Label_ExitCodes_TreatOtherExitCodesAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Different: ähnelt.
        /// </summary>
        public static string Label_ExitCodesDifferent {
            get {
                return ResourceManager.GetString("Label_ExitCodesDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error: ähnelt.
        /// </summary>
        public static string Label_ExitCodesError {
            get {
                return ResourceManager.GetString("Label_ExitCodesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Identical: ähnelt.
        /// </summary>
        public static string Label_ExitCodesIdentical {
            get {
                return ResourceManager.GetString("Label_ExitCodesIdentical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit codes minor difference ähnelt.
        /// </summary>
        public static string Label_ExitCodesMinorDifference {
            get {
                return ResourceManager.GetString("Label_ExitCodesMinorDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Minor differences: ähnelt.
        /// </summary>
        public static string Label_ExitCodesMinorDifferences {
            get {
                return ResourceManager.GetString("Label_ExitCodesMinorDifferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hide console window ähnelt.
        /// </summary>
        public static string Label_HideConsoleWindow {
            get {
                return ResourceManager.GetString("Label_HideConsoleWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximum parallel instances ähnelt.
        /// </summary>
        public static string Label_MaximumParallelInstances {
            get {
                return ResourceManager.GetString("Label_MaximumParallelInstances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Path difference viewer ähnelt.
        /// </summary>
        public static string Label_PathDifferenceViewer {
            get {
                return ResourceManager.GetString("Label_PathDifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Path difference viewer ähnelt.
        /// </summary>
        public static string Label_PathDifferenceViewerToolTip {
            get {
                return ResourceManager.GetString("Label_PathDifferenceViewerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Path to single comparison change ähnelt.
        /// </summary>
        public static string Label_PathToSingleComparisonChange {
            get {
                return ResourceManager.GetString("Label_PathToSingleComparisonChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show output ähnelt.
        /// </summary>
        public static string Label_ShowOutput {
            get {
                return ResourceManager.GetString("Label_ShowOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tool ähnelt.
        /// </summary>
        public static string Label_Tool {
            get {
                return ResourceManager.GetString("Label_Tool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tool configuration name ähnelt.
        /// </summary>
        public static string Label_ToolConfigurationName {
            get {
                return ResourceManager.GetString("Label_ToolConfigurationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Treat other exit codes as: ähnelt.
        /// </summary>
        public static string Label_TreatOtherExitCodesAs {
            get {
                return ResourceManager.GetString("Label_TreatOtherExitCodesAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comparison tool command line ähnelt.
        /// </summary>
        public static string LabelComparisonToolCommandLineToolTip {
            get {
                return ResourceManager.GetString("LabelComparisonToolCommandLineToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Concurrent instance ähnelt.
        /// </summary>
        public static string LabelConcurrentInstanceToolTip {
            get {
                return ResourceManager.GetString("LabelConcurrentInstanceToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diff tool info name ähnelt.
        /// </summary>
        public static string LabelDiffToolInfoName {
            get {
                return ResourceManager.GetString("LabelDiffToolInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit codes different ähnelt.
        /// </summary>
        public static string LabelExitCodesDifferentToolTip {
            get {
                return ResourceManager.GetString("LabelExitCodesDifferentToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit codes error ähnelt.
        /// </summary>
        public static string LabelExitCodesErrorToolTip {
            get {
                return ResourceManager.GetString("LabelExitCodesErrorToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit codes identical ähnelt.
        /// </summary>
        public static string LabelExitCodesIdenticalToolTip {
            get {
                return ResourceManager.GetString("LabelExitCodesIdenticalToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit codes minor differences ähnelt.
        /// </summary>
        public static string LabelExitCodesMinorDifferencesToolTip {
            get {
                return ResourceManager.GetString("LabelExitCodesMinorDifferencesToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hide console window ähnelt.
        /// </summary>
        public static string LabelHideConsoleWindowToolTip {
            get {
                return ResourceManager.GetString("LabelHideConsoleWindowToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show output enabled ähnelt.
        /// </summary>
        public static string LabelShowOutputEnabledToolTip {
            get {
                return ResourceManager.GetString("LabelShowOutputEnabledToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Binary comparison ähnelt.
        /// </summary>
        public static string ToolName_BinaryComparison {
            get {
                return ResourceManager.GetString("ToolName_BinaryComparison", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die None ähnelt.
        /// </summary>
        public static string ToolName_None {
            get {
                return ResourceManager.GetString("ToolName_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The comparison tool used for ARXML files. ähnelt.
        /// </summary>
        public static string ToolTip_ArxmlComparisonTool {
            get {
                return ResourceManager.GetString("ToolTip_ArxmlComparisonTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The difference viewer used for ARXML files. ähnelt.
        /// </summary>
        public static string ToolTip_ArxmlDifferenceViewer {
            get {
                return ResourceManager.GetString("ToolTip_ArxmlDifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The file type used for ARXML files. ähnelt.
        /// </summary>
        public static string ToolTip_ArxmlFileType {
            get {
                return ResourceManager.GetString("ToolTip_ArxmlFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The comparison tool used for AUTOSAR catalog files. ähnelt.
        /// </summary>
        public static string ToolTip_CatalogComparisonTool {
            get {
                return ResourceManager.GetString("ToolTip_CatalogComparisonTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The difference viewer used for AUTOSAR catalog files. ähnelt.
        /// </summary>
        public static string ToolTip_CatalogDifferenceViewer {
            get {
                return ResourceManager.GetString("ToolTip_CatalogDifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The file type used for AUTOSAR catalog files. ähnelt.
        /// </summary>
        public static string ToolTip_CatalogFileType {
            get {
                return ResourceManager.GetString("ToolTip_CatalogFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Additional arguments that are passed to the comparison tool when a comparison is triggered. ähnelt.
        /// </summary>
        public static string ToolTip_CommandLineArguments {
            get {
                return ResourceManager.GetString("ToolTip_CommandLineArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die For files of this type the comparison tool is enabled. ähnelt.
        /// </summary>
        public static string ToolTip_ComparisonCheckBox {
            get {
                return ResourceManager.GetString("ToolTip_ComparisonCheckBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The path to the comparison tool.&amp;#xA;If no path is specified the comparison tool must be found using the PATH variable (or py the short syntax if applicable). ähnelt.
        /// </summary>
        public static string ToolTip_ComparisonToolPath {
            get {
                return ResourceManager.GetString("ToolTip_ComparisonToolPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The schema version to use when serializing AUTOSAR files. ähnelt.
        /// </summary>
        public static string ToolTip_DefaultSchemaVersion {
            get {
                return ResourceManager.GetString("ToolTip_DefaultSchemaVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deletes this tool configuration. ähnelt.
        /// </summary>
        public static string ToolTip_DeleteToolConfiguration {
            get {
                return ResourceManager.GetString("ToolTip_DeleteToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The comparison tool used for diagram files. ähnelt.
        /// </summary>
        public static string ToolTip_DiagramComparisonTool {
            get {
                return ResourceManager.GetString("ToolTip_DiagramComparisonTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The difference viewer used for diagram files. ähnelt.
        /// </summary>
        public static string ToolTip_DiagramDifferenceViewer {
            get {
                return ResourceManager.GetString("ToolTip_DiagramDifferenceViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The file type used for diagram files. ähnelt.
        /// </summary>
        public static string ToolTip_DiagramFileType {
            get {
                return ResourceManager.GetString("ToolTip_DiagramFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diff command line ähnelt.
        /// </summary>
        public static string ToolTip_DiffCommandLine {
            get {
                return ResourceManager.GetString("ToolTip_DiffCommandLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The path to the difference viewer.&amp;#xA;If no path is specified the difference viewer must be found using the PATH variable (or py the short syntax if applicable). ähnelt.
        /// </summary>
        public static string ToolTip_DifferenceViewerPath {
            get {
                return ResourceManager.GetString("ToolTip_DifferenceViewerPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die For files of this type the difference viewer is enabled. ähnelt.
        /// </summary>
        public static string ToolTip_DifferenceViewingCheckBox {
            get {
                return ResourceManager.GetString("ToolTip_DifferenceViewingCheckBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The exit code to intepret as 'different files' - meaning differences (possibly minor ones) were found during comparison. ähnelt.
        /// </summary>
        public static string ToolTip_ExitCodesDifferent {
            get {
                return ResourceManager.GetString("ToolTip_ExitCodesDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The exit code to intepret as 'error' - meaning an error occured during comparison. ähnelt.
        /// </summary>
        public static string ToolTip_ExitCodesError {
            get {
                return ResourceManager.GetString("ToolTip_ExitCodesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The exit code to intepret as 'identical' - meaning no differences were found during comparison. ähnelt.
        /// </summary>
        public static string ToolTip_ExitCodesIdentical {
            get {
                return ResourceManager.GetString("ToolTip_ExitCodesIdentical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The exit code to intepret as 'minor differences' - meaning only minor differences (e.g. reordered entries) were found during comparison. ähnelt.
        /// </summary>
        public static string ToolTip_ExitCodesMinorDifferences {
            get {
                return ResourceManager.GetString("ToolTip_ExitCodesMinorDifferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shows extended options. ähnelt.
        /// </summary>
        public static string ToolTip_ExtendedOptions {
            get {
                return ResourceManager.GetString("ToolTip_ExtendedOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hides the console window of additional processes triggered by the difference viewer.&amp;#xA;Even when this value is set to false the main window of the difference viewer is opened as normal but only the console windows of opened processes are hidden. ähnelt.
        /// </summary>
        public static string ToolTip_HideConsoleWindow {
            get {
                return ResourceManager.GetString("ToolTip_HideConsoleWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The maximum number of diagram files that are compared in parallel.&amp;#xA;The larger this value the faster file comparison can be executed but the more resources are consumed. An overload of the resources may even slower down comparison. ähnelt.
        /// </summary>
        public static string ToolTip_MaximumParallelInstances {
            get {
                return ResourceManager.GetString("ToolTip_MaximumParallelInstances", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a new tool configuration with the predefined values for AUTOSAR Compare . ähnelt.
        /// </summary>
        public static string ToolTip_NewAutosarCompareToolConfiguration {
            get {
                return ResourceManager.GetString("ToolTip_NewAutosarCompareToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a new tool configuration with the predefined values for Beyond Compare. ähnelt.
        /// </summary>
        public static string ToolTip_NewBeyondCompareToolConfiguration {
            get {
                return ResourceManager.GetString("ToolTip_NewBeyondCompareToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a new empty tool configuration. ähnelt.
        /// </summary>
        public static string ToolTip_NewToolConfiguration {
            get {
                return ResourceManager.GetString("ToolTip_NewToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creates a new tool configuration with the predefined values for WinMerge. ähnelt.
        /// </summary>
        public static string ToolTip_NewWinMergeToolConfiguration {
            get {
                return ResourceManager.GetString("ToolTip_NewWinMergeToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Original file ähnelt.
        /// </summary>
        public static string ToolTip_OriginalFile {
            get {
                return ResourceManager.GetString("ToolTip_OriginalFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Select comparison tool ähnelt.
        /// </summary>
        public static string ToolTip_SelectComparisonToolPath {
            get {
                return ResourceManager.GetString("ToolTip_SelectComparisonToolPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Select difference viewer ähnelt.
        /// </summary>
        public static string ToolTip_SelectDifferenceViewerPath {
            get {
                return ResourceManager.GetString("ToolTip_SelectDifferenceViewerPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Additional output (Info, Warning, Error) depending on the value of the verbosity parameter is shown in the output window. ähnelt.
        /// </summary>
        public static string ToolTip_ShowOutput {
            get {
                return ResourceManager.GetString("ToolTip_ShowOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You can select the tool configuration that shall be edited. ähnelt.
        /// </summary>
        public static string ToolTip_ToolConfiguration {
            get {
                return ResourceManager.GetString("ToolTip_ToolConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enter the name of the new tool configuration. ähnelt.
        /// </summary>
        public static string ToolTip_ToolConfigurationName {
            get {
                return ResourceManager.GetString("ToolTip_ToolConfigurationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Determines how all other exit codes (not for identical, different or error) are intepreted. ähnelt.
        /// </summary>
        public static string ToolTip_TreatOtherExitCodesAs {
            get {
                return ResourceManager.GetString("ToolTip_TreatOtherExitCodesAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enables using simple file names for diagram files. ähnelt.
        /// </summary>
        public static string ToolTip_UseSimpleNamesForDiagramFiles {
            get {
                return ResourceManager.GetString("ToolTip_UseSimpleNamesForDiagramFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diff tool info name ähnelt.
        /// </summary>
        public static string ToolTipDiffToolInfoName {
            get {
                return ResourceManager.GetString("ToolTipDiffToolInfoName", resourceCulture);
            }
        }
    }
}
