using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport.ExportStructure
{
    /// <summary>
    /// Manages the processes to export an <see cref="IAutosar"/>.
    /// </summary>
    ///
    /// <remarks>
    /// In contrast to original SD 7.0 API autosar export, serializer doesn't use sub packages slots.
    /// When entity is exported all sub packages are created.
    /// In addition the API autosar export exports packages that weren't set.
    /// This can lead to continues mismatch reports, because usually the packages are not set for factory container
    /// (e.g. DataDictionary). => Client import creates the packages.
    ///
    /// When an entity is added to an export root, the entity doesn't know in which package it should be placed.
    /// This export structure manages the entities and fills up the complete package structure
    /// ( + container and their parents).
    /// The root contains all root packages and workspace data (if it's a system). The workspace data package is
    /// always created and exported by SD (we ignore all workspace data packages and the element below).
    ///
    /// Each <see cref="ExportPackage"/> contains all packages (sub packages) and entities (they knows their
    /// containing package and autosar).
    /// Re-using the same instance of <see cref="ExportPackage"/> always results in the same package instance.
    /// This way, client import increases mergeability (API export writes empty package if sub packages
    /// or elements are added in separate sessions).
    /// </remarks>
    internal class ExportRoot : IExportNode
    {
        /// <summary>
        /// Keyed by model package, so each package maps to exactly one export node; re-adding an
        /// element's package reuses the existing node instead of creating a duplicate.
        /// </summary>
        private readonly Dictionary<IARPackage, ExportPackage> packageCache = new();
        /// <summary>
        /// Created lazily and only filled when the autosar is an ECU configuration; stays null
        /// otherwise.
        /// </summary>
        private ISet<IARPackage> topLevelFullPackages;
        /// <summary>
        /// Gets the autosar, where this root is connected to.
        /// </summary>
        public IAutosar Autosar { get; private set; }

        /// <summary>
        /// Gets if export is in read only mode.
        /// </summary>
        public bool ReadOnlyMode { get; private set; }

        // Caution: the whole export flow requires very many changes on testing over many levels
        // => using directly packages and not a package info object here
        /// <summary>
        /// Gets the packages that are contained in the root (see <see cref="ExportPackage.ContainedPackages"/>).
        /// </summary>
        public List<ExportPackage> ContainedPackages { get; private set; } = new List<ExportPackage>();

        /// <summary>
        /// Creates a new instance of type <see cref="ExportRoot"/>.
        /// </summary>
        /// <param name="autosar">The corresponding autosar.</param>
        /// <param name="readOnlyMode">Indicates if export is in read only mode.</param>
        public ExportRoot(IAutosar autosar, bool readOnlyMode)
        {
            Autosar = autosar;
            ReadOnlyMode = readOnlyMode;
        }

        private static List<IARPackage> GetArPackageHierarchy(IARPackage arPackage)
        {
            // all recursive parents up to the first parent that is not a package anymore
            List<IARPackage> parentsHierarchyList = new List<IARPackage>();
            // Walks owners upward and stops at the first owner that is not a package, so the root
            // autosar itself is never included.
            IBaseElement parentElement = arPackage.Owner;
            while (parentElement is IARPackage parentPackage)
            {
                parentsHierarchyList.Add(parentPackage);
                parentElement = parentPackage.Owner;
            }
            // Reversed so the list runs from the top-level package down to the direct parent, e.g.
            // owners C, B, A become A, B, C; the hierarchy must be built parent first.
            parentsHierarchyList.Reverse();

            return parentsHierarchyList;
        }

        /// <summary>
        /// Gets all elements that belong to the current export root element.
        /// </summary>
        /// <returns>All elements that are contained by the export <see cref="ExportRoot"/>.</returns>
        public List<IPackageableElement> GetAllElements()
        {
            List<IPackageableElement> retVal = new List<IPackageableElement>();
            foreach (KeyValuePair<IARPackage, ExportPackage> pair in packageCache)
            {
                // Flattens elements of every cached package, including parents created only to
                // hold the hierarchy, which may contribute none.
                retVal.AddRange(pair.Value.ContainedElements);
            }
            return retVal;
        }

        /// <summary>
        /// Gets all packages that belong to the current export root element.
        /// </summary>
        /// <returns>All packages that are contained by the export <see cref="ExportRoot"/>.</returns>
        public IEnumerable<IARPackage> GetAllPackages()
        {
            return packageCache.Keys;
        }

        /// <summary>
        /// Gets all export packages that belong to the current export root element.
        /// </summary>
        /// <returns>All export packages that are contained by the export <see cref="ExportRoot"/>.</returns>
        public IEnumerable<ExportPackage> GetAllExportValues()
        {
            return packageCache.Values;
        }

        /// <summary>
        /// Checks if the current export root contains the <paramref name="element"/>.
        /// </summary>
        /// <param name="element"><see cref="IPackageableElement"/>.</param>
        /// <returns><c>true</c> if the element is contained, <c>false</c> otherwise.</returns>
        public bool ContainsElement(IPackageableElement element)
        {
            // Linear scan over all cached packages; the cost grows with the number of packages.
            return packageCache.Any(pair => pair.Value.ContainsElement(element));
        }

        /// <summary>
        /// Checks if a package is contained in this export root.
        /// </summary>
        /// <param name="package"><see cref="IARPackage"/>.</param>
        /// <param name="exportPackage">Found <see cref="ExportPackage"/> entry or null if the package isn't contained.</param>
        /// <returns><c>true</c> if package is contained, <c>false</c> otherwise.</returns>
        public bool ContainsPackage(IARPackage package, out ExportPackage exportPackage)
        {
            return packageCache.TryGetValue(package, out exportPackage);
        }

        /// <summary>
        /// Adds and element to the package hierarchy.
        /// </summary>
        /// <param name="arElement">Element to add.</param>
        /// <returns>The <see cref="ExportPackage"/> that contains the new element.</returns>
        public ExportPackage AddElement(IPackageableElement arElement)
        {
            // Elements from another autosar would be filed under packages of this root, so they
            // are rejected with an exception.
            if (arElement.RootAutosar != Autosar)
            {
                throw new Exception(string.Format(Resources.ExceptionWrongAutosarRoot, arElement.AUTOSARPathName));
            }

            IARPackage arPackage = arElement.OwningPackage;
            // Ensures the owning package and all its parent packages exist in the cache before the
            // element is attached.
            ExportPackage expPackage = AddOrGetPackage(arPackage);

            expPackage.AddElement(arElement);

            return expPackage;
        }

        /// <summary>
        /// Adds and/or gets the <see cref="ExportPackage"/> from the package hierarchy and uses all of its child elements.
        /// </summary>
        /// <param name="arPackage">Package to add</param>
        /// <returns>Reference to added/got package.</returns>
        public ExportPackage AddOrGetFullPackage(IARPackage arPackage)
        {
            // Top-level full packages are recorded only for ECU configurations; other autosar
            // kinds skip the set entirely.
            if (Autosar is IEcuConfiguration _)
            {
                if (topLevelFullPackages == null)
                {
                    topLevelFullPackages = new HashSet<IARPackage>();
                }
                topLevelFullPackages.Add(arPackage);
            }
            ExportPackage expPackage = AddOrGetPackage(arPackage);

            // The package is marked to take all its child elements, and the recursion repeats that
            // for every sub package at any depth.
            expPackage.UseAllChildElements();
            foreach (IARPackage arChildPackage in arPackage.ArPackages)
            {
                // The recursive call already marks the child, so the second call on its result
                // repeats the same marking.
                AddOrGetFullPackage(arChildPackage).UseAllChildElements();
            }

            return expPackage;
        }

        /// <summary>
        /// Adds and/or gets the <see cref="ExportPackage"/> from the package hierarchy.
        /// </summary>
        /// <param name="arPackage">Package to add</param>
        /// <returns>Reference to added/got package.</returns>
        public ExportPackage AddOrGetPackage(IARPackage arPackage)
        {
            // Same root check as for elements: a package from a different autosar would corrupt
            // this hierarchy.
            if (arPackage.RootAutosar != Autosar)
            {
                throw new Exception(string.Format(Resources.ExceptionWrongAutosarRoot, arPackage.AUTOSARPathName));
            }

            // Returning the cached node keeps one node per package, which is what makes repeated
            // exports produce identical package structures.
            if (ContainsPackage(arPackage, out ExportPackage expPackage))
            {
                return expPackage;
            }

            // Parents are created first so the new package can be attached to its final parent
            // node; the root itself is returned for top-level packages.
            IExportNode parentNode = CreatePackageHierarchy(arPackage);

            // add package at the end to correct parent
            ExportPackage newExportPackage = new ExportPackage(arPackage, parentNode);
            // Dictionary.Add throws on a duplicate key; the lookup above guarantees the package is
            // not yet cached.
            packageCache.Add(arPackage, newExportPackage);

            return newExportPackage;
        }

        private IExportNode CreatePackageHierarchy(IARPackage arPackage)
        {
            // all recursive parents up to the first parent that is not a package anymore
            List<IARPackage> parentsHierarchyList = GetArPackageHierarchy(arPackage);

            IExportNode currentResultNode = this;
            // add parents
            foreach (IARPackage parentPackage in parentsHierarchyList)
            {
                // An already cached parent is reused, so branches added later join the existing
                // subtree instead of forming a second copy.
                if (ContainsPackage(parentPackage, out ExportPackage currParentExpPackage))
                {
                    currentResultNode = currParentExpPackage;
                    continue;
                }

                // Each new parent is attached to the node created or found in the previous step,
                // building the chain top-down.
                ExportPackage newParentExpPackage = new ExportPackage(parentPackage, currentResultNode);
                packageCache.Add(parentPackage, newParentExpPackage);
                currentResultNode = newParentExpPackage;
            }

            return currentResultNode;
        }

        /// <summary>
        /// Writes the <see cref="IAutosar"/> to the xml-representation in which is defined in AUTOSAR specification.
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            WriteToXml(writer, out _);
        }

        public void WriteToXml(XmlWriter writer, out bool ecucValueCollectionExported)
        {
            // The collection counts as exported only if the autosar is an ECU configuration, the
            // reference is set, and the referenced element was added to this root.
            bool exportToArXmlSession = Autosar is IEcuConfiguration ecuConfiguration
                && ecuConfiguration.EcucValueCollectionRef.Value != null
                && ContainsElement(ecuConfiguration.EcucValueCollectionRef.Value);
            ecucValueCollectionExported = exportToArXmlSession;

            // Custom properties are written into the model before serialisation so they appear in
            // the output, but never in read-only mode, because that step modifies the model.
            if (exportToArXmlSession && !ReadOnlyMode)
            {
                // the custom properties are part of the config object which is exported to arxml => write them to Autosar workspace data
                ((IEcuConfiguration)Autosar).WriteCustomPropertiesToAdminData();
            }

            // Sorting happens right before writing, so elements added in any order always produce
            // the same name-ordered output.
            SortAll();

            // With no packages, the AR-PACKAGES element is omitted entirely instead of being
            // written empty.
            if (ContainedPackages.Count > 0)
            {
                writer.WriteStartElement("AR-PACKAGES");
                foreach (ExportPackage arPackage in ContainedPackages)
                {
                    writer.WriteStartElement("AR-PACKAGE");
                    arPackage.WriteToXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Sorts in place, so the contained lists stay reordered after the export.
        /// </summary>
        private void SortAll()
        {
            // top level packages
            ContainedPackages.Sort(PackageNameComparison);

            foreach (ExportPackage containedPackage in ContainedPackages)
            {
                SortPackagesAndElements(containedPackage);
            }
        }

        /// <summary>
        /// Recurses through the whole subtree so every level is sorted by short name, elements and
        /// sub packages independently.
        /// </summary>
        private void SortPackagesAndElements(ExportPackage package)
        {
            package.ContainedElements.Sort(ElementNameComparison);

            package.ContainedPackages.Sort(PackageNameComparison);

            foreach (ExportPackage containedPackage in package.ContainedPackages)
            {
                SortPackagesAndElements(containedPackage);
            }
        }

        private static Comparison<IPackageableElement> ElementNameComparison
        {
            get
            {
                // Ordinal comparison makes the order culture-independent and case-sensitive, e.g.
                // "Z" sorts before "a".
                return (e1, e2) => string.CompareOrdinal(e1.ShortName.Value, e2.ShortName.Value);
            }
        }

        private static Comparison<ExportPackage> PackageNameComparison
        {
            get
            {
                return (p1, p2) => string.CompareOrdinal(p1.ArPackage.ShortName.Value, p2.ArPackage.ShortName.Value);
            }
        }
    }
}
