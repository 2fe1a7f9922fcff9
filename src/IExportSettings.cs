using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// The settings of an export into an AUTOSAR file. New settings come from
    /// <see cref="IAutosarSerializer.GetNewExportSettings"/> and are passed to
    /// <see cref="IAutosarSerializer.ExportElements"/>.
    /// </summary>
    public interface IExportSettings
    {
        /// <summary>
        /// Gets or sets the AUTOSAR root from which the elements are exported.
        /// </summary>
        IAutosar AutosarRoot { get; set; }

        /// <summary>
        /// Gets or sets the path of the AUTOSAR file to write (absolute, or relative to the
        /// project).
        /// </summary>
        string FilePath { get; set; }

        /// <summary>
        /// Gets the packages to export.
        /// </summary>
        IList<IARPackage> Packages { get; }

        /// <summary>
        /// Gets the elements to export.
        /// </summary>
        IList<IPackageableElement> Elements { get; }

        /// <summary>
        /// Gets or sets the AUTOSAR schema version of the written file.
        /// </summary>
        ArSchemas SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets whether the export runs without progress and context messages.
        /// </summary>
        bool SilentMode { get; set; }

        /// <summary>
        /// Gets or sets whether the export dialog is shown, in which the user picks the target
        /// file and the options.
        /// </summary>
        bool ShowExportDialog { get; set; }

        /// <summary>
        /// Gets or sets whether the diagram files of exported compositions are written too.
        /// </summary>
        bool ExportDiagrams { get; set; }

        /// <summary>
        /// Gets or sets whether an ASAM catalog is written next to the file.
        /// </summary>
        bool ExportCatalog { get; set; }

        /// <summary>
        /// Gets or sets whether the elements referenced by the exported ones are exported too;
        /// turning it off also turns off <see cref="ExportImplementations"/> and
        /// <see cref="ExportReferencedElementsFromProjectRootAutosar"/>.
        /// </summary>
        bool ExportReferencedElements { get; set; }

        /// <summary>
        /// Gets or sets whether referenced elements of the project's root AUTOSAR are exported
        /// into files of their own; true takes effect only while
        /// <see cref="ExportReferencedElements"/> is on.
        /// </summary>
        bool ExportReferencedElementsFromProjectRootAutosar { get; set; }

        /// <summary>
        /// Gets or sets whether the implementations of exported internal behaviors are exported
        /// too; true takes effect only while <see cref="ExportReferencedElements"/> is on.
        /// </summary>
        bool ExportImplementations { get; set; }

        /// <summary>
        /// Checks the settings; throws an <see cref="ImportExportSettingsException"/> on the first
        /// inconsistency.
        /// </summary>
        void CheckSettings();
    }
}
