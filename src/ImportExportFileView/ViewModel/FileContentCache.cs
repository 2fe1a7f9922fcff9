/*
 * Caches, per import/export file, the sets of assigned packages, assigned elements, and every
 * package that owns any of them. The sets live in static dictionaries that are filled by the
 * constructor and emptied by Dispose. While a cache is alive, the static lookups query these sets;
 * otherwise they scan the file's references each time. Only the first live instance for a file
 * owns its entries: a second instance leaves file null, so its Dispose removes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel
{
    /// <summary>
    /// Cache for file content.
    /// </summary>
    internal class FileContentCache : IDisposable
    {
        public static bool ContainsFileElements(IARPackage package, IImportExportFile file)
        {
            // Without a cache entry, each referenced package and element is checked through its
            // owning packages.
            if (dictAllPackages.TryGetValue(file, out ISet<IARPackage> set))
                return set.Contains(package);
            return file.ArPackageRefs.Any(assignedItem => assignedItem.GetOwningPackages().Contains(package))
                || file.PackageableElementRefs.Any(assignedItem => assignedItem.GetOwningPackages().Contains(package));
        }

        public static bool Contains(IImportExportFile file, IARPackage package)
        {
            if (dictAssignedPackages.TryGetValue(file, out ISet<IARPackage> set))
                return set.Contains(package);
            // Only direct package references count here, not owning packages.
            return file.ArPackageRefs.Contains(package);
        }

        public static bool Contains(IImportExportFile file, IPackageableElement element)
        {
            if (dictAssignedElements.TryGetValue(file, out ISet<IPackageableElement> set))
                return set.Contains(element);
            return file.PackageableElementRefs.Contains(element);
        }

        public FileContentCache(IImportExportFile file)
        {
            // An instance already holds this file's entries, so this one stays inert and does not
            // add again, which would make Dictionary.Add throw.
            if (dictAllPackages.ContainsKey(file))
            {
                this.file = null;
                return;
            }
            this.file = file;
            var setAllPackages = new HashSet<IARPackage>();
            var setAssignedPackages = new HashSet<IARPackage>();
            var setAssignedElements = new HashSet<IPackageableElement>();
            foreach (var assignedItem in file.PackageableElementRefs)
            {
                setAssignedElements.Add(assignedItem);
                // The loop stops at the first package already in the set, so an element's
                // remaining owning packages are added only if they were not reached through that
                // package earlier.
                foreach (var package in assignedItem.GetOwningPackages())
                    if (!setAllPackages.Add(package))
                        break;
            }
            foreach (var assignedItem in file.ArPackageRefs)
            {
                setAssignedPackages.Add(assignedItem);
                foreach (var package in assignedItem.GetOwningPackages())
                    if (!setAllPackages.Add(package))
                        break;
            }
            dictAllPackages.Add(this.file, setAllPackages);
            dictAssignedPackages.Add(this.file, setAssignedPackages);
            dictAssignedElements.Add(this.file, setAssignedElements);
        }

        public void Dispose()
        {
            if (file != null)
            {
                dictAllPackages.Remove(file);
                dictAssignedPackages.Remove(file);
                dictAssignedElements.Remove(file);
                file = null;
            }
        }

        private static readonly Dictionary<IImportExportFile, ISet<IARPackage>> dictAllPackages
            = new Dictionary<IImportExportFile, ISet<IARPackage>>();

        private static readonly Dictionary<IImportExportFile, ISet<IARPackage>> dictAssignedPackages
            = new Dictionary<IImportExportFile, ISet<IARPackage>>();

        private static readonly Dictionary<IImportExportFile, ISet<IPackageableElement>> dictAssignedElements
            = new Dictionary<IImportExportFile, ISet<IPackageableElement>>();

        private IImportExportFile file;
    }
}
