/*
 * Extension helpers for navigating the AR package tree and for checking what an import/export file
 * contains. Descendants are enumerated downward through nested packages, and owners are walked
 * upward through OwningPackage links. The file-membership checks delegate to FileContentCache.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal;

internal static class EntityExtension
{
    /// <summary>
    /// Lazy depth-first walk that excludes topPackage itself: its elements come first, then each
    /// child package followed by everything beneath it.
    /// </summary>
    public static IEnumerable<IReferrable> GetDescendants(this IARPackage topPackage)
    {
        foreach (IPackageableElement e in topPackage.Elements)
            yield return e;

        foreach (IARPackage childPackage in topPackage.ArPackages)
        {
            yield return childPackage;
            // Recursion through nested iterators, so deep package trees add one iterator per
            // level.
            foreach (IReferrable f in GetDescendants(childPackage))
                yield return f;
        }
    }

    /// <summary>
    /// Yields from the immediate owner up to the root, excluding child; this is empty when child
    /// has no owning package.
    /// </summary>
    public static IEnumerable<IARPackage> GetOwningPackages(this IReferrable child)
    {
        IARPackage owningPackage = child.OwningPackage;
        while (owningPackage != null)
        {
            yield return owningPackage;
            owningPackage = owningPackage.OwningPackage;
        }
    }

    public static bool ContainsFileElements(this IARPackage package, IImportExportFile file) =>
        FileContentCache.ContainsFileElements(package, file);

    public static bool Contains(this IImportExportFile file, IARPackage package) =>
        FileContentCache.Contains(file, package);

    public static bool Contains(this IImportExportFile file, IPackageableElement element) =>
        FileContentCache.Contains(file, element);
}
