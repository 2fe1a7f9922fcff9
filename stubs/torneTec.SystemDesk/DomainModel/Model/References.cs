// Stand-in for the host program's reference navigation (written from the component's callers): the
// elements an element refers to are found through the AUTOSAR paths of the references in its XML,
// resolved in its AUTOSAR root; and whether a project-file path is still free.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.Model;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Navigation along the references of model elements.</summary>
    public static class ReferenceNavigation
    {
        /// <summary>The elements of the same AUTOSAR root that the element's references (…-REF, …-TREF) name.</summary>
        public static IEnumerable<object> GetReferencedObjects(this IPackageableElement element)
        {
            if (!(element is ArElement arElement) || arElement.Xml == null || element.RootAutosar == null)
                yield break;
            foreach (var reference in arElement.Xml.Descendants().Where(e => e.Name.LocalName.EndsWith("-REF", StringComparison.Ordinal) || e.Name.LocalName.EndsWith("-TREF", StringComparison.Ordinal)))
            {
                object target = Resolve(element.RootAutosar, reference.Value.Trim());
                if (target != null)
                    yield return target;
            }
        }

        /// <summary>The package or element of the root with the AUTOSAR path (null if none).</summary>
        internal static object Resolve(IAutosar root, string path)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<IARPackage> packages = root.ArPackages;
            IARPackage package = null;
            for (int i = 0; i < parts.Length; i++)
            {
                IARPackage next = packages.FirstOrDefault(p => p.ShortName.Value == parts[i]);
                if (next == null)
                    return i == parts.Length - 1 ? package?.Elements.FirstOrDefault(e => e.ShortName.Value == parts[i]) : null;
                package = next;
                packages = next.ArPackages;
            }
            return package;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation
{
    /// <summary>Paths of AUTOSAR project files.</summary>
    public static class ARFilePaths
    {
        /// <summary>Whether no project file of the project but <paramref name="ignored"/> has the path.</summary>
        public static bool IsPathAvailable(IProject project, string path, IAutosarProjectFile ignored)
        {
            return !project.GetAllAutosarProjectFiles().Any(f => f != ignored && string.Equals(f.Uri.Value, path, StringComparison.OrdinalIgnoreCase));
        }
    }
}
