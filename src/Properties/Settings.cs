using System.Configuration;
using System.Runtime.CompilerServices;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.6.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The single shared instance is wrapped with Synchronized so settings access from several
        /// threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// LastUsedFilePaths stores the file paths of files that were last imported and exported in the preferences.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Collections.Specialized.StringCollection LastUsedFilePaths
        {
            // Has no default value, so this returns null until something has been stored.
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastUsedFilePaths"]));
            }

            set
            {
                this["LastUsedFilePaths"] = value;
            }
        }

        /// <summary>
        /// ExportDiagrams define the export behavior whether diagrams are exported or not.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportDiagrams
        {
            get
            {
                // Each getter casts the stored object directly; a stored value of another type
                // throws InvalidCastException here.
                return ((bool)(this["ExportDiagrams"]));
            }

            set
            {
                this["ExportDiagrams"] = value;
            }
        }

        /// <summary>
        /// ExportReferencedElements defines whether not contained but only referenced elements will be exported.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportReferencedElements
        {
            get
            {
                return ((bool)(this["ExportReferencedElements"]));
            }

            set
            {
                this["ExportReferencedElements"] = value;
            }
        }

        /// <summary>
        /// SchemaVersion defines the schema version that will be used.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public ArSchemas SchemaVersion
        {
            get
            {
                // Defaults to Unknown, meaning no schema version has been chosen yet.
                return ((ArSchemas)(this["SchemaVersion"]));
            }

            set
            {
                this["SchemaVersion"] = value;
            }
        }

        /// <summary>
        /// SearchReferencedImplementations search in referenced implementation documents for elements during export.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SearchReferencedImplementations
        {
            get
            {
                return ((bool)(this["SearchReferencedImplementations"]));
            }

            set
            {
                this["SearchReferencedImplementations"] = value;
            }
        }

        /// <summary>
        /// ImportDiagrams defines behavior whether diagrams are imported or not.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportDiagrams
        {
            get
            {
                return ((bool)(this["ImportDiagrams"]));
            }

            set
            {
                this["ImportDiagrams"] = value;
            }
        }

        /// <summary>
        /// ExportCatalog defines the export behavior whether catalogs are exported or not.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportCatalog
        {
            get
            {
                return ((bool)(this["ExportCatalog"]));
            }

            set
            {
                this["ExportCatalog"] = value;
            }
        }

        /// <summary>
        /// ImportCatalog defines the import behavior whether catalogs are imported or not.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportCatalog
        {
            get
            {
                return ((bool)(this["ImportCatalog"]));
            }

            set
            {
                this["ImportCatalog"] = value;
            }
        }

        /// <summary>
        /// ImportAllCatalogsFromDirectory define the import behavior whether all *.arxml or *.xml files are imported as catalogs from directory.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportAllCatalogsFromDirectory
        {
            get
            {
                // Takes effect only together with catalog import; this flag alone imports nothing.
                return ((bool)(this["ImportAllCatalogsFromDirectory"]));
            }

            set
            {
                this["ImportAllCatalogsFromDirectory"] = value;
            }
        }

        /// <summary>
        /// ExportReferencedElementsFromProjectRootAutosar defines whether not contained but only referenced elements from the project root will be exported.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportReferencedElementsFromProjectRootAutosar
        {
            get
            {
                return ((bool)(this["ExportReferencedElementsFromProjectRootAutosar"]));
            }

            set
            {
                this["ExportReferencedElementsFromProjectRootAutosar"] = value;
            }
        }

        /// <summary>
        /// LastUsedEngineeringObjectFilePaths stores the file paths of files that were last imported and exported in the switch ARXML dialog.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Collections.Specialized.StringCollection LastUsedEngineeringObjectFilePaths
        {
            get
            {
                // Like LastUsedFilePaths this has no default and stays null until first stored.
                return ((global::System.Collections.Specialized.StringCollection)(this["LastUsedEngineeringObjectFilePaths"]));
            }

            set
            {
                this["LastUsedEngineeringObjectFilePaths"] = value;
            }
        }

        /// <summary>
        /// The path of the templates directory provided by the user.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserDefinedTemplatesFolder
        {
            get
            {
                // An empty string means no user-defined templates folder is set.
                return ((string)(this["UserDefinedTemplatesFolder"]));
            }

            set
            {
                this["UserDefinedTemplatesFolder"] = value;
            }
        }

        /// <summary>
        /// EcuConfigAutosarProjectFileAutoSyncOn defines whether the ECU configuration is synchronized with the Autosar Project File automatically.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EcuConfigAutosarProjectFileAutoSyncOn
        {
            get
            {
                // Defaults to True, unlike every other flag here, so ECU configurations sync
                // unless the user turns it off.
                return ((bool)(this["EcuConfigAutosarProjectFileAutoSyncOn"]));
            }

            set
            {
                this["EcuConfigAutosarProjectFileAutoSyncOn"] = value;
            }
        }

        /// <summary>
        /// AutosarProjectFileReadOnlyHandling defines how read-only Autosar Project Files are handled.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("AskUser")]
        public global::torneTec.SystemDesk.Components.AutosarSerializer.Properties.ReadOnlyFileHandling AutosarProjectFileReadOnlyHandling
        {
            get
            {
                // Defaults to AskUser, so the user is prompted whenever a read-only project file
                // is met.
                return ((global::torneTec.SystemDesk.Components.AutosarSerializer.Properties.ReadOnlyFileHandling)(this["AutosarProjectFileReadOnlyHandling"]));
            }

            set
            {
                this["AutosarProjectFileReadOnlyHandling"] = value;
            }
        }

        /// <summary>
        /// DiffToolPreferences stores the serialized diff tool preferences.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DiffToolPreferences
        {
            get
            {
                // Holds the whole diff tool list as one serialized string; empty means no tools
                // have been stored yet.
                return ((string)(this["DiffToolPreferences"]));
            }

            set
            {
                this["DiffToolPreferences"] = value;
            }
        }

        /// <summary>
        /// DefaultAutosarProjectFileSchemaVersion defines the schema version of the Autosar File that was last used (and is used by default when a new ASAP File is created.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public ArSchemas DefaultAutosarProjectFileSchemaVersion
        {
            get
            {
                // Defaults to Unknown until a project file schema version has been used once.
                return ((global::torneTec.SystemDesk.DomainModel.EntityFoundation.ArSchemas)(this["DefaultAutosarProjectFileSchemaVersion"]));
            }

            set
            {
                this["DefaultAutosarProjectFileSchemaVersion"] = value;
            }
        }

        /// <summary>
        /// UseSimpleNamesForDiagramFiles defines whether diagram files should be exported with simple names.
        /// </summary>
        [UserScopedSetting()]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSimpleNamesForDiagramFiles
        {
            get
            {
                return ((bool)(this["UseSimpleNamesForDiagramFiles"]));
            }

            set
            {
                this["UseSimpleNamesForDiagramFiles"] = value;
            }
        }
    }
}
