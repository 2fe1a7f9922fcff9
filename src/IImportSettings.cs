using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// The settings of an import of AUTOSAR files. New settings come from
    /// <see cref="IAutosarSerializer.GetNewImportSettings"/> and are passed to
    /// <see cref="IAutosarSerializer.ImportElements"/>.
    /// </summary>
    public interface IImportSettings
    {
        /// <summary>
        /// Gets or sets the AUTOSAR root into which the elements are imported.
        /// </summary>
        IAutosar AutosarRoot { get; set; }

        /// <summary>
        /// Gets or sets the paths of the AUTOSAR files to import (absolute, or relative to the
        /// project).
        /// </summary>
        string[] FilePaths { get; set; }

        /// <summary>
        /// Gets or sets how many messages the import reports.
        /// </summary>
        MessageLevel MessageLevel { get; set; }

        /// <summary>
        /// Gets or sets whether the import dialog is shown, in which the user picks the elements.
        /// </summary>
        bool ShowImportDialog { get; set; }

        /// <summary>
        /// Gets or sets whether the diagram files of imported compositions are imported too.
        /// </summary>
        bool ImportDiagrams { get; set; }

        /// <summary>
        /// Gets or sets whether the ASAM catalog next to each file is imported too. Throws an
        /// <see cref="ImportExportSettingsException"/> when the catalog options are locked.
        /// </summary>
        bool ImportCatalog { get; set; }

        /// <summary>
        /// Gets or sets whether all catalogs of the file's directory are imported; true takes
        /// effect only while <see cref="ImportCatalog"/> is on.
        /// </summary>
        bool ImportAllCatalogsFromDirectory { get; set; }

        /// <summary>
        /// Gets or sets whether all elements of the files are imported; when false only the
        /// elements named in <see cref="ElementSelection"/> are.
        /// </summary>
        bool SelectAllElements { get; set; }

        /// <summary>
        /// Gets or sets the AUTOSAR paths of the elements to import when
        /// <see cref="SelectAllElements"/> is false.
        /// </summary>
        string[] ElementSelection { get; set; }

        /// <summary>
        /// Checks the settings; throws an <see cref="ImportExportSettingsException"/> on the first
        /// inconsistency.
        /// </summary>
        void CheckSettings();

        /// <summary>
        /// Gets the elements that the import created or changed, one container per file. Throws an
        /// <see cref="ImportExportSettingsException"/> before the import has run.
        /// </summary>
        IChangedElementsContainer[] GetChangedElements();
    }
}
