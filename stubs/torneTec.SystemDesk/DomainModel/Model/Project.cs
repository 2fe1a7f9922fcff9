// Stand-in for the host program's project, AUTOSAR roots and files (written from the component's callers):
// plain holders. The project file is a small XML file (name, list path, import/export files and groups);
// AUTOSAR content is read with ImportFromXml and written with WriteToXml. An ECU configuration keeps the
// ADMIN-DATA of its AUTOSAR documents, where its custom properties are written and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using TemporaryAUTOSARStructure.TemporaryArToplevelStructureClasses;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.AdminData;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SystemTemplate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.Model
{
    /// <summary>An AUTOSAR root: top-level packages and the AUTOSAR project files.</summary>
    public class AutosarRoot : SplitCarrierElement, IAutosar
    {
        public AutosarRoot(IBaseElement owner, string typeName = "AUTOSAR", bool isAutosar = true) : base(owner, typeName, "AUTOSAR")
        {
            IsAUTOSAR = isAutosar;
            AutosarProjectFiles = new EntityList<IAutosarProjectFile>(nameof(AutosarProjectFiles), () => new AutosarProjectFile(this));
            DefaultAutosarProjectFile = Property<IAutosarProjectFile>(nameof(DefaultAutosarProjectFile));
            PreferredAutosarProjectFileRef = Property<IAutosarProjectFile>(nameof(PreferredAutosarProjectFileRef));
            var defaultFile = new AutosarProjectFile(this, isDefaultFile: true);
            AutosarProjectFiles.Add(defaultFile);
            DefaultAutosarProjectFile.Set(defaultFile);
            ActiveSplitCarrierRef.Set(defaultFile);
            MainSplitCarrierRef.Set(defaultFile);
        }

        public bool IsAUTOSAR { get; }

        public EntityList<IARPackage> ArPackages { get; } = new EntityList<IARPackage>(nameof(ArPackages), descriptor: ARPackageStatic.ArPackages);

        public EntityList<IAutosarProjectFile> AutosarProjectFiles { get; }

        public EntityProperty<IAutosarProjectFile> DefaultAutosarProjectFile { get; }

        public EntityProperty<IAutosarProjectFile> PreferredAutosarProjectFileRef { get; }

        /// <summary>The elements the last XML read touched.</summary>
        public HashSet<IARObject> TouchedByXmlRead { get; } = new HashSet<IARObject>();

        public IDialogContainer OpenDialog() => GetProject()?.OpenDialog() ?? new DialogContainer(null);

        public void ClearTouchedByXmlRead() => TouchedByXmlRead.Clear();

        public override IEnumerable<ISplittable> GetSplittables() => ArPackages;

        /// <summary>The top-level package with the short name, created if missing.</summary>
        public ArPackage GetOrAddPackage(string shortName)
        {
            ArPackage package = ArPackages.OfType<ArPackage>().FirstOrDefault(p => p.ShortName.Value == shortName);
            if (package == null)
            {
                package = new ArPackage(this, shortName);
                ArPackages.Add(package);
            }

            return package;
        }

        /// <summary>
        /// Merges the packages and elements of the document into the root. Indexes are counted as the component counts its
        /// import nodes: the document, then depth first each package, its elements, its sub-packages.
        /// </summary>
        public void ImportFromXml(XElement autosarElement, ref uint index, HashSet<uint> selectedIndexes, List<IARObject> addedElements, List<IARObject> updatedElements, out uint replacedElementCount)
        {
            uint replaced = 0;
            index++;
            XElement adminData = autosarElement.Elements().FirstOrDefault(e => e.Name.LocalName == "ADMIN-DATA");
            if (adminData != null && this is EcuConfiguration ecuConfiguration)
            {
                ecuConfiguration.AdminData = ArPaths.StripNamespaces(adminData);
            }

            foreach (XElement xpackage in Children(autosarElement, "AR-PACKAGES", "AR-PACKAGE"))
            {
                ImportPackage(xpackage, null, ref index, selectedIndexes, addedElements, updatedElements, ref replaced);
            }

            replacedElementCount = replaced;
        }

        private void ImportPackage(XElement xpackage, ArPackage parent, ref uint index, HashSet<uint> selected, List<IARObject> added, List<IARObject> updated, ref uint replaced)
        {
            bool packageSelected = selected == null || selected.Contains(index);
            index++;
            string name = ArPaths.ShortNameOf(xpackage);
            ArPackage package = null;
            if (packageSelected)
            {
                package = parent != null ? parent.GetOrAddPackage(name) : GetOrAddPackage(name);
                TouchedByXmlRead.Add(package);
            }

            foreach (XElement xelement in Children(xpackage, "ELEMENTS", null))
            {
                bool elementSelected = selected == null || selected.Contains(index);
                index++;
                if (!elementSelected || package == null)
                {
                    continue;
                }

                XElement xml = ArPaths.StripNamespaces(xelement);
                string shortName = ArPaths.ShortNameOf(xml);
                ArElement existing = package.Elements.OfType<ArElement>().FirstOrDefault(e => e.ShortName.Value == shortName);
                if (existing != null && existing.XmlTag == xml.Name.LocalName)
                {
                    existing.Xml = xml;
                    updated?.Add(existing);
                    replaced++;
                    TouchedByXmlRead.Add(existing);
                    continue;
                }

                if (existing != null)
                {
                    existing.Delete();
                    replaced++;
                }

                ArElement element = ArElement.Create(package, xml.Name.LocalName, shortName, xml);
                package.Elements.Add(element);
                added?.Add(element);
                TouchedByXmlRead.Add(element);
            }

            foreach (XElement xsub in Children(xpackage, "AR-PACKAGES", "AR-PACKAGE"))
            {
                if (package == null)
                {
                    // Counted but not imported: an unselected package still numbers its children.
                    ImportPackage(xsub, null, ref index, new HashSet<uint>(), added, updated, ref replaced);
                }
                else
                {
                    ImportPackage(xsub, package, ref index, selected, added, updated, ref replaced);
                }
            }
        }

        private static IEnumerable<XElement> Children(XElement parent, string listName, string itemName)
        {
            XElement list = parent.Elements().FirstOrDefault(e => e.Name.LocalName == listName);
            return list == null ? Enumerable.Empty<XElement>() : list.Elements().Where(e => itemName == null || e.Name.LocalName == itemName);
        }

        /// <summary>Reads each file's document into the root and assigns what it holds to the file.</summary>
        public ReadAutosarProjectFilesResult ReadAutosarProjectFiles(ref uint index, ReadAutosarProjectFilesInput input)
        {
            var result = new ReadAutosarProjectFilesResult();
            foreach (AutosarProjectFileXElementPair pair in input.Files)
            {
                input.StartReading?.Invoke(pair.AutosarProjectFile);
                try
                {
                    var added = new List<IARObject>();
                    var updated = new List<IARObject>();
                    try
                    {
                        ImportFromXml(pair.Element, ref index, null, added, updated, out _);
                    }
                    catch (Exception e)
                    {
                        throw new ExceptionWithAutosarProjectFile(pair.AutosarProjectFile, e.Message, e);
                    }

                    // The file carries what it holds and the packages around it.
                    List<IARObject> read = added.Concat(updated).ToList();
                    var packages = new List<IARObject>();
                    foreach (IReferrable element in read.OfType<IReferrable>())
                    {
                        for (IARPackage package = element.OwningPackage; package != null && !packages.Contains(package); package = package.OwningPackage)
                        {
                            packages.Add(package);
                        }
                    }

                    foreach (SplittableElement element in read.Concat(packages).OfType<SplittableElement>())
                    {
                        element.Assign(element.GetAutosarProjectFileRefs().Where(f => !f.IsDefaultFile).Concat(new[] { pair.AutosarProjectFile }));
                    }

                    result.AddedElementCount += (uint)added.Count;
                    result.UpdatedElementCount += (uint)updated.Count;
                }
                finally
                {
                    input.FinishedReading?.Invoke(pair.AutosarProjectFile);
                }
            }

            return result;
        }

        protected override void OnDelete()
        {
            if (Owner is Project project)
            {
                project.RemoveRoot(this);
            }
        }
    }

    /// <summary>An ECU configuration.</summary>
    public class EcuConfiguration : AutosarRoot, IEcuConfiguration
    {
        public EcuConfiguration(IBaseElement owner) : base(owner, "EcuConfiguration", false)
        {
            Name = Property(nameof(Name), "EcuConfiguration");
            SourceSystemRef = Property<ISystem>(nameof(SourceSystemRef));
            EcuInstanceRef = Property<IBaseElement>(nameof(EcuInstanceRef));
            EcucValueCollectionRef = Property<IEcucValueCollection>(nameof(EcucValueCollectionRef));
            EcuExtractSystemRef = Property<ISystem>(nameof(EcuExtractSystemRef));
            IsAsync = Property<bool>(nameof(IsAsync));
        }

        public EntityProperty<string> Name { get; }

        public EntityProperty<ISystem> SourceSystemRef { get; }

        public EntityProperty<IBaseElement> EcuInstanceRef { get; }

        public EntityProperty<IEcucValueCollection> EcucValueCollectionRef { get; }

        public EntityProperty<ISystem> EcuExtractSystemRef { get; }

        public EntityProperty<bool> IsAsync { get; }

        /// <summary>The ADMIN-DATA of the configuration's AUTOSAR root (namespace-free; null if none), as its last document with one brought it.</summary>
        public XElement AdminData { get; set; }

        private const string CustomPropertiesGid = "SD_CUSTOM_PROPERTIES";

        /// <summary>
        /// Reads the custom properties from the SD_CUSTOM_PROPERTIES group of the admin data: the name if
        /// <paramref name="readName"/>, and the source system and the ECU instance, found by their AUTOSAR paths in the
        /// project's roots; if <paramref name="removeOnly"/>, the group is then taken out of the admin data.
        /// </summary>
        public void ReadAndRemoveCustomPropertiesFromAdminData(bool readName, bool removeOnly)
        {
            XElement sdgs = AdminData?.Element("SDGS");
            XElement properties = sdgs?.Elements("SDG").FirstOrDefault(e => (string)e.Attribute("GID") == CustomPropertiesGid);
            if (properties == null)
            {
                return;
            }

            string name = properties.Elements("SD").FirstOrDefault(e => (string)e.Attribute("GID") == EcuConfigurationStatic.Name.PropertyName)?.Value.Trim();
            if (readName && name != null)
            {
                Name.Set(name);
            }

            SourceSystemRef.Set(ReferencedElement(properties, EcuConfigurationStatic.SourceSystemRef) as ISystem);
            EcuInstanceRef.Set(ReferencedElement(properties, EcuConfigurationStatic.EcuInstanceRef));
            if (removeOnly)
            {
                properties.Remove();
                if (!sdgs.HasElements)
                {
                    sdgs.Remove();
                }

                if (!AdminData.HasElements)
                {
                    AdminData = null;
                }
            }
        }

        /// <summary>The element or package that the SDX-REF of the property's group names, if it is in the project.</summary>
        private IBaseElement ReferencedElement(XElement properties, PropertyDescriptor property)
        {
            string path = properties.Elements("SDG").Where(e => (string)e.Attribute("GID") == property.PropertyName).Elements("SDX-REF").FirstOrDefault()?.Value.Trim();
            IEnumerable<IAutosar> roots = (GetProject() as Project)?.GetAllAutosarRoots() ?? new IAutosar[] { this };
            return path == null ? null : roots.Select(r => ReferenceNavigation.Resolve(r, path)).OfType<IBaseElement>().FirstOrDefault();
        }

        /// <summary>
        /// Writes the custom properties (name, source system, ECU instance) as the SD_CUSTOM_PROPERTIES group of the admin
        /// data, in place of the group there.
        /// </summary>
        public void WriteCustomPropertiesToAdminData()
        {
            AdminData = AdminData ?? new XElement("ADMIN-DATA");
            XElement sdgs = AdminData.Element("SDGS");
            if (sdgs == null)
            {
                sdgs = new XElement("SDGS");
                AdminData.Add(sdgs);
            }

            sdgs.Elements("SDG").Where(e => (string)e.Attribute("GID") == CustomPropertiesGid).Remove();
            sdgs.Add(new XElement(
                "SDG",
                new XAttribute("GID", CustomPropertiesGid),
                new XElement("SD", new XAttribute("GID", EcuConfigurationStatic.Name.PropertyName), Name.Value),
                Reference(EcuConfigurationStatic.SourceSystemRef, SourceSystemRef.Value),
                Reference(EcuConfigurationStatic.EcuInstanceRef, EcuInstanceRef.Value)));
        }

        /// <summary>The property's group with an SDX-REF to the target (null without a target).</summary>
        private static XElement Reference(PropertyDescriptor property, IBaseElement target) =>
            target is IReferrable referrable
                ? new XElement("SDG", new XAttribute("GID", property.PropertyName), new XElement("SDX-REF", new XAttribute("DEST", target.ElementType.XmlTag), referrable.AUTOSARPathName))
                : null;
    }

    /// <summary>A temporary AUTOSAR root.</summary>
    public class TempAutosar : AutosarRoot, ITempAUTOSAR
    {
        public TempAutosar(IBaseElement owner) : base(owner, "TempAUTOSAR", false)
        {
        }
    }

    /// <summary>An AUTOSAR project file.</summary>
    public class AutosarProjectFile : BaseElement, IAutosarProjectFile
    {
        public AutosarProjectFile(IAutosar root, bool isDefaultFile = false) : base(root, "AutosarProjectFile")
        {
            IsDefaultFile = isDefaultFile;
            Uri = Property<string>(nameof(Uri));
            Uri.PropertyChanged += (s, e) => ARFileStatic.Uri.Raise(this, e);
            SchemaVersion = Property(nameof(SchemaVersion), ArSchemasInfo.Current);
            SplitStructureChanged = Property<int>(nameof(SplitStructureChanged));
        }

        public EntityProperty<string> Uri { get; }

        public EntityProperty<ArSchemas> SchemaVersion { get; }

        public bool IsDefaultFile { get; }

        public IAutosar RootAutosar => Owner as IAutosar;

        public EntityList<ISplittable> AssignedSplittablesChanged { get; } = new EntityList<ISplittable>(nameof(AssignedSplittablesChanged));

        public EntityProperty<int> SplitStructureChanged { get; }

        internal void OnAssignmentChanged(ISplittable splittable)
        {
            AssignedSplittablesChanged.Remove(splittable);
            if (splittable.BelongsToAutosarProjectFile(this))
            {
                AssignedSplittablesChanged.Add(splittable);
            }

            SplitStructureChanged.Set(SplitStructureChanged.Value + 1);
        }

        /// <summary>Sets the URI; a path in the project's folder is written with the AUTOSAR project file folder macro.</summary>
        public ElementCheckResult TrySetUriWithAutosarProjectFileMacro(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return ElementCheckResult.Fail("The path is empty.");
            }

            string folder = ProjectFolder();
            string full = Path.GetFullPath(path);
            if (folder != null && full.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                full = WorkingDirectories.AutosarProjectFileDirMacro.Name + full.Substring(folder.Length);
            }

            return Uri.TrySet(full);
        }

        /// <summary>The URI with its macros expanded, as a full path (a relative one is taken from the project's folder).</summary>
        public string GetNormalizedFilePath()
        {
            string uri = Uri.Value;
            if (string.IsNullOrEmpty(uri))
            {
                return string.Empty;
            }

            string folder = ProjectFolder() ?? Directory.GetCurrentDirectory();
            string resolved = WorkingDirectories.ResolveWorkingDirectory(uri, folder, GetProject()?.Name.Value);
            return Path.GetFullPath(Path.Combine(folder, resolved));
        }

        private static IWorkingDirectoryManager WorkingDirectories => ServiceProvider.TryGetService<IWorkingDirectoryManager>();

        private string ProjectFolder()
        {
            string projectFile = GetProject()?.File.Value;
            return string.IsNullOrEmpty(projectFile) ? null : Path.GetDirectoryName(Path.GetFullPath(projectFile));
        }

        public string GetShortDisplayName() => IsDefaultFile ? "<Default>" : Path.GetFileName(Uri.Value ?? string.Empty);

        public string GetShortDisplayNameSortKey() => GetShortDisplayName().ToUpperInvariant();

        public string GetLongDisplayName() => IsDefaultFile ? "<Default>" : Uri.Value;

        public IEnumerable<ISplittable> GetSplittables() => AllSplittables().Where(s => s.BelongsToAutosarProjectFile(this));

        private IEnumerable<ISplittable> AllSplittables()
        {
            if (RootAutosar == null)
            {
                yield break;
            }

            var stack = new Stack<ISplittable>(RootAutosar.ArPackages);
            while (stack.Count > 0)
            {
                ISplittable s = stack.Pop();
                yield return s;
                if (s is ISplitCarrier carrier)
                {
                    foreach (ISplittable child in carrier.GetSplittables())
                    {
                        stack.Push(child);
                    }
                }
            }
        }

        public ISplitCarrier GetMainSplitCarrier() => RootAutosar;

        public IEnumerable<ICompositionSwComponentType> GetMainSplitCompositionSwcs() => GetSplittables().OfType<ICompositionSwComponentType>();

        public IEnumerable<IImplementation> GetMainSplitImplementations() => GetSplittables().OfType<IImplementation>();

        /// <summary>
        /// Writes the admin data of an ECU configuration and the packages and elements assigned to the file (the AUTOSAR
        /// start element is the caller's).
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            if ((RootAutosar as EcuConfiguration)?.AdminData is XElement adminData)
            {
                writer.WriteStartElement("ADMIN-DATA");
                ArPaths.WriteContent(writer, adminData);
                writer.WriteEndElement();
            }

            var assigned = new HashSet<ISplittable>(GetSplittables());
            List<IARPackage> packages = RootAutosar?.ArPackages.Where(p => Holds(p, assigned)).ToList() ?? new List<IARPackage>();
            if (packages.Count == 0)
            {
                return;
            }

            writer.WriteStartElement("AR-PACKAGES");
            foreach (IARPackage package in packages)
            {
                writer.WriteStartElement("AR-PACKAGE");
                package.WriteToXml(writer, null, true, o => !(o is ISplittable s) || Holds(s, assigned));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        private static bool Holds(ISplittable splittable, HashSet<ISplittable> assigned) =>
            assigned.Contains(splittable) || (splittable is IARPackage package && (package.Elements.Any(assigned.Contains) || package.ArPackages.Any(p => Holds(p, assigned))));

        protected override void OnDelete() => RootAutosar?.AutosarProjectFiles.Remove(this);
    }

    /// <summary>An AUTOSAR import/export file.</summary>
    public class ImportExportFile : BaseElement, IImportExportFile
    {
        public ImportExportFile(IProject project) : base(project, "ImportExportFile")
        {
            Path = Property<string>(nameof(Path));
            Group = Property<IImportExportGroup>(nameof(Group));
            SchemaVersion = Property(nameof(SchemaVersion), ArSchemasInfo.Current);
            ImportAllElements = Property(nameof(ImportAllElements), true);
            ShowImportDialog = Property<bool>(nameof(ShowImportDialog));
            ImportDiagrams = Property<bool>(nameof(ImportDiagrams));
            ImportCatalog = Property<bool>(nameof(ImportCatalog));
            ImportAllCatalogsFromDirectory = Property<bool>(nameof(ImportAllCatalogsFromDirectory));
            AddNewElementsToConfiguration = Property<bool>(nameof(AddNewElementsToConfiguration));
            ShowExportDialog = Property<bool>(nameof(ShowExportDialog));
            ExportDiagrams = Property<bool>(nameof(ExportDiagrams));
            ExportCatalog = Property<bool>(nameof(ExportCatalog));
            ExportReferencedElements = Property<bool>(nameof(ExportReferencedElements));
            ExportReferencedElementsFromProjectRootAutosar = Property<bool>(nameof(ExportReferencedElementsFromProjectRootAutosar));
            ExportImplementations = Property<bool>(nameof(ExportImplementations));
            ShowOverwriteWarning = Property(nameof(ShowOverwriteWarning), true);
            Group.PropertyChanged += (s, e) =>
            {
                foreach (IImportExportGroup g in (GetProject()?.ImportExportGroups ?? Enumerable.Empty<IImportExportGroup>()))
                {
                    if (g != Group.Value)
                    {
                        g.Files.Remove(this);
                    }
                }

                if (Group.Value != null && !Group.Value.Files.Contains(this))
                {
                    Group.Value.Files.Add(this);
                }
            };
        }

        public EntityProperty<string> Path { get; }

        public EntityProperty<IImportExportGroup> Group { get; }

        public EntityProperty<ArSchemas> SchemaVersion { get; }

        public EntityList<IARPackage> ArPackageRefs { get; } = new EntityList<IARPackage>(nameof(ArPackageRefs));

        public EntityList<IPackageableElement> PackageableElementRefs { get; } = new EntityList<IPackageableElement>(nameof(PackageableElementRefs));

        public EntityProperty<bool> ImportAllElements { get; }

        public EntityProperty<bool> ShowImportDialog { get; }

        public EntityProperty<bool> ImportDiagrams { get; }

        public EntityProperty<bool> ImportCatalog { get; }

        public EntityProperty<bool> ImportAllCatalogsFromDirectory { get; }

        public EntityProperty<bool> AddNewElementsToConfiguration { get; }

        public EntityProperty<bool> ShowExportDialog { get; }

        public EntityProperty<bool> ExportDiagrams { get; }

        public EntityProperty<bool> ExportCatalog { get; }

        public EntityProperty<bool> ExportReferencedElements { get; }

        public EntityProperty<bool> ExportReferencedElementsFromProjectRootAutosar { get; }

        public EntityProperty<bool> ExportImplementations { get; }

        public EntityProperty<bool> ShowOverwriteWarning { get; }

        public IAutosar GetAssociatedAutosar() =>
            ArPackageRefs.Select(p => p.RootAutosar).Concat(PackageableElementRefs.Select(e => e.RootAutosar)).FirstOrDefault(r => r != null);

        public bool CanAdd(IReferrable element)
        {
            IAutosar associated = GetAssociatedAutosar();
            return element != null && (associated == null || associated == element.RootAutosar);
        }

        public void Add(IARPackage package)
        {
            if (CanAdd(package) && !ArPackageRefs.Contains(package))
            {
                ArPackageRefs.Add(package);
            }
        }

        public void Add(IPackageableElement element)
        {
            if (CanAdd(element) && !PackageableElementRefs.Contains(element))
            {
                PackageableElementRefs.Add(element);
            }
        }

        public void Remove(IARPackage package) => ArPackageRefs.Remove(package);

        public void Remove(IPackageableElement element) => PackageableElementRefs.Remove(element);

        protected override void OnDelete()
        {
            Group.Value?.Files.Remove(this);
            GetProject()?.ImportExportFiles.Remove(this);
        }
    }

    /// <summary>A group of import/export files.</summary>
    public class ImportExportGroup : BaseElement, IImportExportGroup
    {
        public ImportExportGroup(IProject project) : base(project, "ImportExportGroup")
        {
            Name = Property(nameof(Name), "Group");
        }

        public EntityProperty<string> Name { get; }

        public EntityList<IImportExportFile> Files { get; } = new EntityList<IImportExportFile>(nameof(Files));

        protected override void OnDelete()
        {
            foreach (IImportExportFile file in Files.ToList())
            {
                file.Group.Set(null);
            }

            GetProject()?.ImportExportGroups.Remove(this);
        }
    }

    /// <summary>An open dialog on a project. Changes are not recorded, so disposing without commit keeps them.</summary>
    public sealed class DialogContainer : IDialogContainer
    {
        private readonly Project project;

        internal DialogContainer(Project project)
        {
            this.project = project;
        }

        public bool CommitDialog { get; set; } = true;

        public void Dispose() => project?.CloseDialog(this);
    }

    /// <summary>A project of the host.</summary>
    public class Project : BaseElement, IProject
    {
        private readonly Stack<DialogContainer> openDialogs = new Stack<DialogContainer>();
        private readonly Dictionary<Guid, List<Guid>> sortings = new Dictionary<Guid, List<Guid>>();

        public Project(string name) : base(null, "Project")
        {
            Name = Property(nameof(Name), name);
            File = Property<string>(nameof(File));
            AutosarProjectFileListPath = Property<string>(nameof(AutosarProjectFileListPath));
            RootAUTOSAR = Property<IAutosar>(nameof(RootAUTOSAR), new AutosarRoot(this));
            EcuConfigurations = new EntityList<IEcuConfiguration>(nameof(EcuConfigurations), () => new EcuConfiguration(this), ProjectStatic.EcuConfigurations);
            TempAUTOSARs = new EntityList<ITempAUTOSAR>(nameof(TempAUTOSARs), () => new TempAutosar(this));
            ImportExportFiles = new EntityList<IImportExportFile>(nameof(ImportExportFiles), () => new ImportExportFile(this));
            ImportExportGroups = new EntityList<IImportExportGroup>(nameof(ImportExportGroups), () => new ImportExportGroup(this));
        }

        /// <summary>Creates a project in the folder (its project file is &lt;folder name&gt;.sdp).</summary>
        public static Project Create(string folder, string name = null)
        {
            Directory.CreateDirectory(folder);
            name = name ?? new DirectoryInfo(folder).Name;
            var project = new Project(name);
            project.File.Set(Path.Combine(Path.GetFullPath(folder), name + ".sdp"));
            project.Save();
            return project;
        }

        /// <summary>Opens a project file written by <see cref="Save"/>.</summary>
        public static Project Open(string projectFile)
        {
            XElement root = XDocument.Load(projectFile).Root;
            var project = new Project((string)root.Attribute("Name") ?? Path.GetFileNameWithoutExtension(projectFile));
            project.File.Set(Path.GetFullPath(projectFile));
            project.AutosarProjectFileListPath.Set((string)root.Element("AutosarProjectFileListPath"));
            var groups = new Dictionary<string, IImportExportGroup>();
            foreach (XElement xgroup in root.Elements("ImportExportGroup"))
            {
                IImportExportGroup group = project.ImportExportGroups.AddNew();
                group.Name.Set((string)xgroup.Attribute("Name"));
                groups[group.Name.Value ?? string.Empty] = group;
            }

            foreach (XElement xfile in root.Elements("ImportExportFile"))
            {
                IImportExportFile file = project.ImportExportFiles.AddNew();
                file.Path.Set((string)xfile.Attribute("Path"));
                string groupName = (string)xfile.Attribute("Group");
                if (groupName != null && groups.TryGetValue(groupName, out IImportExportGroup group))
                {
                    file.Group.Set(group);
                }
            }

            return project;
        }

        /// <summary>Writes the project file.</summary>
        public void Save()
        {
            var root = new XElement("Project", new XAttribute("Name", Name.Value ?? string.Empty));
            if (AutosarProjectFileListPath.Value != null)
            {
                root.Add(new XElement("AutosarProjectFileListPath", AutosarProjectFileListPath.Value));
            }

            root.Add(ImportExportGroups.Select(g => new XElement("ImportExportGroup", new XAttribute("Name", g.Name.Value ?? string.Empty))));
            root.Add(ImportExportFiles.Select(f => new XElement(
                "ImportExportFile",
                new XAttribute("Path", f.Path.Value ?? string.Empty),
                f.Group.Value != null ? new XAttribute("Group", f.Group.Value.Name.Value ?? string.Empty) : null)));
            new XDocument(root).Save(File.Value);
        }

        public override IProject GetProject() => this;

        public EntityProperty<string> Name { get; }

        public EntityProperty<string> File { get; }

        public EntityProperty<string> AutosarProjectFileListPath { get; }

        public EntityProperty<IAutosar> RootAUTOSAR { get; }

        public EntityList<IEcuConfiguration> EcuConfigurations { get; }

        public EntityList<ITempAUTOSAR> TempAUTOSARs { get; }

        public EntityList<IImportExportFile> ImportExportFiles { get; }

        public EntityList<IImportExportGroup> ImportExportGroups { get; }

        /// <summary>All AUTOSAR roots of the project.</summary>
        public IEnumerable<IAutosar> GetAllAutosarRoots() =>
            new[] { RootAUTOSAR.Value }.Concat(EcuConfigurations).Concat(TempAUTOSARs).Where(r => r != null);

        internal void RemoveRoot(IAutosar root)
        {
            if (root is IEcuConfiguration ecuConfiguration)
            {
                EcuConfigurations.Remove(ecuConfiguration);
            }
            else if (root is ITempAUTOSAR temp)
            {
                TempAUTOSARs.Remove(temp);
            }
            else if (RootAUTOSAR.Value == root)
            {
                RootAUTOSAR.Set(null);
            }
        }

        public IEnumerable<T> QueryElements<T>() where T : class => AllObjects().OfType<T>();

        private IEnumerable<IBaseElement> AllObjects()
        {
            foreach (IAutosar root in GetAllAutosarRoots())
            {
                yield return root;
                var stack = new Stack<IARPackage>(root.ArPackages);
                while (stack.Count > 0)
                {
                    IARPackage package = stack.Pop();
                    yield return package;
                    foreach (IPackageableElement element in package.Elements)
                    {
                        yield return element;
                    }

                    foreach (IARPackage sub in package.ArPackages)
                    {
                        stack.Push(sub);
                    }
                }

                foreach (IAutosarProjectFile file in root.AutosarProjectFiles)
                {
                    yield return file;
                }
            }

            foreach (IImportExportFile file in ImportExportFiles)
            {
                yield return file;
            }

            foreach (IImportExportGroup group in ImportExportGroups)
            {
                yield return group;
            }
        }

        public IBaseElement GetObject(Guid sdId) => sdId == SdId ? this : AllObjects().FirstOrDefault(o => o.SdId == sdId);

        public IEnumerable<IAutosarProjectFile> GetAllAutosarProjectFiles() => GetAllAutosarRoots().SelectMany(r => r.AutosarProjectFiles);

        public IEnumerable<IAutosarProjectFile> GetAllNonDefaultAutosarProjectFiles() => GetAllAutosarProjectFiles().Where(f => !f.IsDefaultFile);

        public IDialogContainer OpenDialog()
        {
            var container = new DialogContainer(this);
            openDialogs.Push(container);
            return container;
        }

        internal void CloseDialog(DialogContainer container)
        {
            if (openDialogs.Count > 0 && openDialogs.Peek() == container)
            {
                openDialogs.Pop();
            }
        }

        public bool IsDialogOpen() => openDialogs.Count > 0;

        public IDisposable DelayTargetResolve()
        {
            return new DelegateDisposableAccess(() => { });
        }

        public IDictionary<Guid, IList<string>> CheckForDuplicateChildName()
        {
            var result = new Dictionary<Guid, IList<string>>();
            foreach (IAutosar root in GetAllAutosarRoots())
            {
                AddDuplicates(result, root.SdId, root.ArPackages.Select(p => p.ShortName.Value));
                var stack = new Stack<IARPackage>(root.ArPackages);
                while (stack.Count > 0)
                {
                    IARPackage package = stack.Pop();
                    AddDuplicates(result, package.SdId, package.ArPackages.Select(p => p.ShortName.Value).Concat(package.Elements.Select(e => e.ShortName.Value)));
                    foreach (IARPackage sub in package.ArPackages)
                    {
                        stack.Push(sub);
                    }
                }
            }

            return result;
        }

        private static void AddDuplicates(Dictionary<Guid, IList<string>> result, Guid owner, IEnumerable<string> names)
        {
            List<string> duplicates = names.GroupBy(n => n).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            if (duplicates.Count > 0)
            {
                result[owner] = duplicates;
            }
        }

        public IEnumerable<ICustomSortingElement> GetSortingOfChildren(IBaseElement owner, CustomSortingElementViewIdEnum viewId) =>
            owner != null && sortings.TryGetValue(owner.SdId, out List<Guid> children)
                ? children.Select(c => (ICustomSortingElement)new CustomSortingElement(c)).ToList()
                : new List<ICustomSortingElement>();

        public void SetSortingOfChildren(IBaseElement owner, IList<Guid> children, CustomSortingElementViewIdEnum viewId) => sortings[owner.SdId] = children.ToList();

        public void ClearSortingOfChildren(IBaseElement owner, CustomSortingElementViewIdEnum viewId) => sortings.Remove(owner.SdId);

        private sealed class CustomSortingElement : ICustomSortingElement
        {
            public CustomSortingElement(Guid child)
            {
                ChildElement = child;
            }

            public Guid ChildElement { get; }
        }

        private sealed class DelegateDisposableAccess : IDisposable
        {
            private Action action;

            public DelegateDisposableAccess(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                action?.Invoke();
                action = null;
            }
        }
    }
}
