/*
 * Holds the options for exporting AUTOSAR content to one file: the target path, the explicit
 * element and package lists, a set of flags and the schema version. Two flags depend on
 * ExportReferencedElements. Turning that flag off clears both of them, and neither can be turned
 * on while it is off. Values come from the constructor defaults, from an IImportExportFile, or
 * from another ExportSettings. CheckSettings then validates the combination and throws at the
 * first problem. When copying, ExportReferencedElements must be assigned before its dependent
 * flags, so their values are not dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Settings
{
    internal class ExportSettings : AbstractSettings, IExportSettings
    {
        public string FilePath { get; set; }

        public IList<IPackageableElement> Elements { get; private set; }
        public IList<IARPackage> Packages { get; private set; }

        public bool ShowExportDialog { get; set; }
        public bool ExportDiagrams { get; set; }
        public bool ExportCatalog { get; set; }

        private bool exportReferencedElements;
        /// <summary>
        /// Setting this to false also forces ExportImplementations and
        /// ExportReferencedElementsFromProjectRootAutosar to false. Setting it to true leaves them
        /// as they were.
        /// </summary>
        public bool ExportReferencedElements
        {
            get { return exportReferencedElements; }
            set
            {
                exportReferencedElements = value;
                if (!exportReferencedElements)
                {
                    ExportImplementations = false;
                    ExportReferencedElementsFromProjectRootAutosar = false;
                }
            }
        }

        private bool exportReferencedElementsFromProjectRootAutosar;
        public bool ExportReferencedElementsFromProjectRootAutosar
        {
            get { return exportReferencedElementsFromProjectRootAutosar; }
            set
            {
                // A true value is silently ignored while ExportReferencedElements is false, but
                // false is always accepted. For example, with ExportReferencedElements false,
                // assigning true leaves the field false.
                if (ExportReferencedElements || !value)
                {
                    exportReferencedElementsFromProjectRootAutosar = value;
                }
            }
        }

        private bool exportImplementations;
        public bool ExportImplementations
        {
            get { return exportImplementations; }
            set
            {
                // Same guard as ExportReferencedElementsFromProjectRootAutosar: true is kept only
                // when referenced elements are exported.
                if (ExportReferencedElements || !value)
                {
                    exportImplementations = value;
                }
            }
        }

        public ArSchemas SchemaVersion { get; set; }
        public bool SilentMode { get; set; }
        public bool ReadOnlyMode { get; set; }

        /// <summary>
        /// Null means no explicit choice was made. The getter then falls back to ShowExportDialog,
        /// so the warning follows the dialog setting until something assigns a value.
        /// </summary>
        private bool? showOverwriteWarning;

        public bool ShowOverwriteWarning
        {
            get { return showOverwriteWarning ?? ShowExportDialog; }
            set { showOverwriteWarning = value; }
        }

        /// <summary>
        /// This class never fills these results. ClearProjectReferences resets them to null, and
        /// neither copy method carries them over.
        /// </summary>
        public List<IPackageableElement> AllExportedElements { get; set; }
        public List<IARPackage> AllExportedPackages { get; set; }
        public bool EcucValueCollectionExported { get; set; }

        internal ExportSettings()
        {
            Elements = new List<IPackageableElement>();
            Packages = new List<IARPackage>();
            ShowExportDialog = false;
            ExportDiagrams = false;
            ExportCatalog = false;
            // ExportReferencedElements is set to false before the dependent flags, so their false
            // assignments are accepted.
            ExportReferencedElements = false;
            ExportImplementations = false;
            ExportReferencedElementsFromProjectRootAutosar = false;
            SchemaVersion = AutosarCapability.GetDefaultSchemaVersion();
        }

        /// <summary>
        /// Throws ImportExportSettingsException at the first failed check, in this order: root
        /// present, schema supported for export, path resolvable, no null or dead entries, every
        /// entry under AutosarRoot, and the project-root option only for ECU configuration roots.
        /// </summary>
        public void CheckSettings()
        {
            if (AutosarRoot == null)
            {
                throw new ImportExportSettingsException(Resources.ExceptionAutosarRootNotSet);
            }

            if (!AutosarCapability.GetSupportedExportSchemas().Contains(SchemaVersion))
            {
                throw new ImportExportSettingsException(string.Format(Resources.ExceptionSchemaVersionNotSupportedForExport,
                    AutosarSchemaProvider.SchemaVersionToString(SchemaVersion)));
            }

            // The resolved path is discarded; only the ability to resolve FilePath against Project
            // is checked here.
            if (!FileTools.TryBuildFilePath(FilePath, Project, out _, out Exception exception))
            {
                throw new ImportExportSettingsException(string.Format(Resources.ExceptionCouldNotResolvePath, FilePath, exception.Message), exception);
            }

            // Null and dead entries are rejected first, so the root comparison loop below never
            // dereferences a null element.
            if (Packages.Any(IsElementInvalid))
            {
                throw new ImportExportSettingsException(string.Format(Resources.ExceptionExportListContainsInvalidElement, "Packages"));
            }
            if (Elements.Any(IsElementInvalid))
            {
                throw new ImportExportSettingsException(string.Format(Resources.ExceptionExportListContainsInvalidElement, "Elements"));
            }

            foreach (var element in Packages.Concat<IReferrable>(Elements))
            {
                if (((IEntityInRootAutosar)element).RootAutosar != AutosarRoot)
                {
                    throw new ImportExportSettingsException(string.Format(Resources.ExceptionWrongAutosarRoot, element.AUTOSARPathName));
                }
            }

            if (ExportReferencedElementsFromProjectRootAutosar && !(AutosarRoot is torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IEcuConfiguration))
            {
                throw new ImportExportSettingsException(Resources.ExceptionExportReferencedElementsFromProjectRootAutosarOnlyForEcuConfigurations);
            }
        }

        /// <summary>
        /// An element counts as invalid when it is null or when CheckIsAlive reports that it is no
        /// longer alive.
        /// </summary>
        private static bool IsElementInvalid(torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement element)
        {
            return element == null || !element.CheckIsAlive();
        }

        public void CopySettingsFrom(IImportExportFile file)
        {
            // If the file has no associated AUTOSAR root, the current AutosarRoot is kept.
            if (file.GetAssociatedAutosar() != null)
            {
                AutosarRoot = file.GetAssociatedAutosar();
            }
            FilePath = file.Path.Value;
            // ToList builds new lists, so later edits to these settings do not alter the file's
            // reference collections.
            Elements = file.PackageableElementRefs.ToList();
            Packages = file.ArPackageRefs.ToList();
            ShowExportDialog = file.ShowExportDialog.Value;
            ExportDiagrams = file.ExportDiagrams.Value;
            ExportCatalog = file.ExportCatalog.Value;
            // ExportReferencedElements is assigned before the two dependent flags. If it were
            // assigned after them, a true dependent value would be dropped whenever this flag was
            // still false.
            ExportReferencedElements = file.ExportReferencedElements.Value;
            ExportReferencedElementsFromProjectRootAutosar = file.ExportReferencedElementsFromProjectRootAutosar.Value;
            ExportImplementations = file.ExportImplementations.Value;
            SchemaVersion = file.SchemaVersion.Value;
            // After this assignment the getter no longer follows ShowExportDialog, because the
            // backing field is no longer null.
            ShowOverwriteWarning = file.ShowOverwriteWarning.Value;
        }

        public void CopyFrom(ExportSettings settings)
        {
            AutosarRoot = settings.AutosarRoot;
            FilePath = settings.FilePath;
            Elements = settings.Elements.ToList();
            Packages = settings.Packages.ToList();
            ShowExportDialog = settings.ShowExportDialog;
            ExportDiagrams = settings.ExportDiagrams;
            ExportCatalog = settings.ExportCatalog;
            ExportReferencedElements = settings.ExportReferencedElements;
            ExportReferencedElementsFromProjectRootAutosar = settings.ExportReferencedElementsFromProjectRootAutosar;
            ExportImplementations = settings.ExportImplementations;
            SchemaVersion = settings.SchemaVersion;
            SilentMode = settings.SilentMode;
            ReadOnlyMode = settings.ReadOnlyMode;
            // The source value is read through its getter, so an unset source warning is fixed at
            // the source's ShowExportDialog value at copy time.
            ShowOverwriteWarning = settings.ShowOverwriteWarning;
        }

        public override void ClearProjectReferences()
        {
            // The collected export results are cleared before the base class releases its own
            // references.
            AllExportedElements = null;
            AllExportedPackages = null;
            base.ClearProjectReferences();
        }
    }
}
