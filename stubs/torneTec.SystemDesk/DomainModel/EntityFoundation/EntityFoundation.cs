// Stand-in for the host program's entity foundation: project, AUTOSAR project files, import/export files (written from the component's callers).
using System;
using System.Collections.Generic;
using System.Xml;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using TemporaryAUTOSARStructure.TemporaryArToplevelStructureClasses;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation
{
    /// <summary>A project of the host: its AUTOSAR root, ECU configurations, import/export files and groups.</summary>
    public interface IProject : IBaseElement
    {
        /// <summary>The project's name.</summary>
        EntityProperty<string> Name { get; }

        /// <summary>The project file's path.</summary>
        EntityProperty<string> File { get; }

        /// <summary>The path of the list of AUTOSAR project files (relative to the project folder or absolute).</summary>
        EntityProperty<string> AutosarProjectFileListPath { get; }

        /// <summary>The project's main AUTOSAR root.</summary>
        EntityProperty<IAutosar> RootAUTOSAR { get; }

        /// <summary>The ECU configurations (each an AUTOSAR root of its own).</summary>
        EntityList<IEcuConfiguration> EcuConfigurations { get; }

        /// <summary>Temporary AUTOSAR roots (for imports into a sandbox).</summary>
        EntityList<ITempAUTOSAR> TempAUTOSARs { get; }

        /// <summary>The AUTOSAR import/export files.</summary>
        EntityList<IImportExportFile> ImportExportFiles { get; }

        /// <summary>The groups of import/export files.</summary>
        EntityList<IImportExportGroup> ImportExportGroups { get; }

        /// <summary>All entities of type T in the project's AUTOSAR roots.</summary>
        IEnumerable<T> QueryElements<T>() where T : class;

        /// <summary>The entity with the given identity (null if none).</summary>
        IBaseElement GetObject(Guid sdId);

        /// <summary>The AUTOSAR project files of all roots.</summary>
        IEnumerable<IAutosarProjectFile> GetAllAutosarProjectFiles();

        /// <summary>The AUTOSAR project files of all roots without the default files.</summary>
        IEnumerable<IAutosarProjectFile> GetAllNonDefaultAutosarProjectFiles();

        /// <summary>Opens a dialog (sandbox) on the project.</summary>
        IDialogContainer OpenDialog();

        /// <summary>Whether a dialog is open on the project.</summary>
        bool IsDialogOpen();

        /// <summary>Delays the resolution of references until the result is disposed.</summary>
        IDisposable DelayTargetResolve();

        /// <summary>Child names that occur more than once, by owner identity.</summary>
        IDictionary<Guid, IList<string>> CheckForDuplicateChildName();

        IEnumerable<ICustomSortingElement> GetSortingOfChildren(IBaseElement owner, CustomSortingElementViewIdEnum viewId);

        void SetSortingOfChildren(IBaseElement owner, IList<Guid> children, CustomSortingElementViewIdEnum viewId);

        void ClearSortingOfChildren(IBaseElement owner, CustomSortingElementViewIdEnum viewId);
    }

    /// <summary>An AUTOSAR project file: one .arxml file that holds a part of an AUTOSAR root.</summary>
    public interface IAutosarProjectFile : IBaseElement, IContainsIcons
    {
        /// <summary>The file's path (may hold working-directory macros).</summary>
        EntityProperty<string> Uri { get; }

        /// <summary>The schema the file is written in.</summary>
        EntityProperty<ArSchemas> SchemaVersion { get; }

        /// <summary>Whether this is the root's default file (not written).</summary>
        bool IsDefaultFile { get; }

        /// <summary>The AUTOSAR root the file belongs to.</summary>
        IAutosar RootAutosar { get; }

        /// <summary>Raised when splittables are assigned to the file or taken from it.</summary>
        EntityList<ISplittable> AssignedSplittablesChanged { get; }

        /// <summary>Raised when the split structure of the file changes.</summary>
        EntityProperty<int> SplitStructureChanged { get; }

        /// <summary>Sets the path, replacing the project folder by the project-file-directory macro.</summary>
        ElementCheckResult TrySetUriWithAutosarProjectFileMacro(string path);

        /// <summary>The path with macros resolved and normalized.</summary>
        string GetNormalizedFilePath();

        string GetShortDisplayName();

        string GetShortDisplayNameSortKey();

        string GetLongDisplayName();

        /// <summary>The splittables assigned to the file.</summary>
        IEnumerable<ISplittable> GetSplittables();

        /// <summary>The file's main split carrier (the root package structure it holds).</summary>
        ISplitCarrier GetMainSplitCarrier();

        IEnumerable<ICompositionSwComponentType> GetMainSplitCompositionSwcs();

        IEnumerable<IImplementation> GetMainSplitImplementations();

        /// <summary>Writes the file's AUTOSAR content.</summary>
        void WriteToXml(XmlWriter writer);
    }

    /// <summary>An AUTOSAR import/export file: a path and the packages and elements to import or export with it.</summary>
    public interface IImportExportFile : IBaseElement
    {
        EntityProperty<string> Path { get; }

        EntityProperty<IImportExportGroup> Group { get; }

        EntityProperty<ArSchemas> SchemaVersion { get; }

        EntityList<IARPackage> ArPackageRefs { get; }

        EntityList<IPackageableElement> PackageableElementRefs { get; }

        EntityProperty<bool> ImportAllElements { get; }

        EntityProperty<bool> ShowImportDialog { get; }

        EntityProperty<bool> ImportDiagrams { get; }

        EntityProperty<bool> ImportCatalog { get; }

        EntityProperty<bool> ImportAllCatalogsFromDirectory { get; }

        EntityProperty<bool> AddNewElementsToConfiguration { get; }

        EntityProperty<bool> ShowExportDialog { get; }

        EntityProperty<bool> ExportDiagrams { get; }

        EntityProperty<bool> ExportCatalog { get; }

        EntityProperty<bool> ExportReferencedElements { get; }

        EntityProperty<bool> ExportReferencedElementsFromProjectRootAutosar { get; }

        EntityProperty<bool> ExportImplementations { get; }

        EntityProperty<bool> ShowOverwriteWarning { get; }

        /// <summary>The AUTOSAR root of the file's packages and elements (null if none).</summary>
        IAutosar GetAssociatedAutosar();

        bool CanAdd(IReferrable element);

        void Add(IARPackage package);

        void Add(IPackageableElement element);

        void Remove(IARPackage package);

        void Remove(IPackageableElement element);
    }

    /// <summary>A group of AUTOSAR import/export files.</summary>
    public interface IImportExportGroup : IBaseElement
    {
        EntityProperty<string> Name { get; }

        /// <summary>The files of the group.</summary>
        EntityList<IImportExportFile> Files { get; }
    }

    /// <summary>The property descriptors of <see cref="IProject"/>.</summary>
    public static class ProjectStatic
    {
        /// <summary>Raises CollectionChanged for a change of the ECU configurations of any project.</summary>
        public static readonly ListDescriptor EcuConfigurations = new ListDescriptor("EcuConfigurations");
    }

    /// <summary>The property descriptors of <see cref="IAutosarProjectFile"/>.</summary>
    public static class ARFileStatic
    {
        public static readonly PropertyDescriptor Uri = new PropertyDescriptor("Uri");
    }

    /// <summary>The list descriptors of the AUTOSAR packages (and of the AUTOSAR roots' top-level packages).</summary>
    public static class ARPackageStatic
    {
        /// <summary>Raises CollectionChanged for a change of the sub-packages of any package or root.</summary>
        public static readonly ListDescriptor ArPackages = new ListDescriptor("ArPackages");

        /// <summary>Raises CollectionChanged for a change of the elements of any package.</summary>
        public static readonly ListDescriptor Elements = new ListDescriptor("Elements");
    }
}
