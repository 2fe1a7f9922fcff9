/*
 * Finds AR-PACKAGE elements and the entries under their ELEMENTS child in an AUTOSAR XML document,
 * matching tags and SHORT-NAME text. Tags are matched by local name only, so the document's
 * namespace does not matter. TryFindArPackage splits a slash path and walks down from the root,
 * one AR-PACKAGES/AR-PACKAGE level per segment. The TryFindElement overloads first locate the
 * owning package this way, then scan its ELEMENTS child, optionally filtered by tag name. All
 * members are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport
{
    public class AutosarXmlSearcher
    {
        /// <summary>
        /// Tries to find an ELEMENT inside an AR-PACKAGE.
        /// </summary>
        public static bool TryFindElement(XDocument doc, IPackageableElement element, out XElement xmlElement, string[] elementTypes = null)
        {
            // The package path comes from the model element's owning package and the name from its
            // short name. Unlike the path overload, an empty elementTypes array is passed on
            // unchanged, which makes TryFindElementInPackage throw.
            XElement xmlPackage = null;
            if (TryFindArPackage(doc, element.OwningPackage.AUTOSARPathName, out xmlPackage))
            {
                if (TryFindElementInPackage(xmlPackage, element.ShortName.Value, out xmlElement, elementTypes))
                {
                    return true;
                }
            }

            // Reached when either the package or the element is missing; the out value is reset
            // because a failed package lookup never assigned it.
            xmlElement = null;
            return false;
        }





        /// <summary>
        /// Tries to find the ELEMENT with the given AUTOSAR path inside its AR-PACKAGE.
        /// </summary>
        public static bool TryFindElement(XDocument doc, string autosarPath, out XElement xmlElement, params string[] elementTypes)
        {
            xmlElement = null;
            // Splits at the last slash. For example, "/Pkg/Swc" gives lastSlash 4, package "/Pkg"
            // and name "Swc".
            int lastSlash = autosarPath.LastIndexOf('/');
            // A path with no slash (-1) or with its only slash at index 0 (such as "/Swc") returns
            // false without searching. An empty params array is turned into null, meaning any tag
            // is accepted.
            return lastSlash > 0
                && TryFindArPackage(doc, autosarPath.Substring(0, lastSlash), out XElement xmlPackage)
                && TryFindElementInPackage(xmlPackage, autosarPath.Substring(lastSlash + 1), out xmlElement, elementTypes.Length == 0 ? null : elementTypes);
        }

        /// <summary>
        /// Tries to find an ELEMENT or a sub-package with the given short name inside an AR-PACKAGE.
        /// </summary>
        public static bool TryFindElementOrPackageInPackage(XElement xmlPackage, string shortName, out XElement xmlElement)
        {
            // Element entries are checked first, so an element wins over a sub-package with the
            // same short name.
            if (TryFindElementInPackage(xmlPackage, shortName, out xmlElement))
            {
                return true;
            }

            // Scans every child of each AR-PACKAGES child, of any tag, for a direct SHORT-NAME
            // child equal to shortName. It returns the first match.
            xmlElement = xmlPackage.Elements().Where(e => e.Name.LocalName == "AR-PACKAGES").Elements()
                .FirstOrDefault(p => p.Elements().Any(n => n.Name.LocalName == "SHORT-NAME" && n.Value == shortName));
            return xmlElement != null;
        }

        /// <summary>
        /// Tries to find an AR-PACKAGE
        /// </summary>
        public static bool TryFindArPackage(XDocument doc, string qualifiedName, out XElement xmlPackage)
        {
            // RemoveEmptyEntries drops the leading and doubled slashes, so "/A//B" becomes
            // ["A","B"]. An empty or slash-only name yields an empty list, and the indexer at the
            // start of TryFindArPackageInternal then throws.
            List<string> pathElements = qualifiedName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            return TryFindArPackageInternal(doc.Root, pathElements, out xmlPackage);
        }

        /// <summary>
        /// Consumes pathElements from the front in place, so each top-level call needs its own
        /// list; TryFindArPackage builds a new one per call.
        /// </summary>
        private static bool TryFindArPackageInternal(XElement currentPackage, IList<string> pathElements, out XElement xmlPackage)
        {
            xmlPackage = null;

            string searchElement = pathElements[0];
            pathElements.RemoveAt(0);
            // Only the first AR-PACKAGES child of the current node is searched.
            XElement arPackages = currentPackage.Elements().FirstOrDefault(e => e.Name.LocalName == "AR-PACKAGES");
            if (arPackages != null)
            {
                foreach (var arPackage in arPackages.Elements().Where(e => e.Name.LocalName == "AR-PACKAGE"))
                {
                    XElement shortName = arPackage.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-NAME");
                    if (shortName != null)
                    {
                        if (shortName.Value == searchElement)
                        {
                            // The last segment has matched, so this package is the result.
                            if (pathElements.Count == 0)
                            {
                                xmlPackage = arPackage;
                                return true;
                            }

                            // Descends with the remaining segments. If the search fails below, the
                            // loop goes on with later siblings.
                            bool xmSubmodelFound = TryFindArPackageInternal(arPackage, pathElements, out xmlPackage);
                            if (xmSubmodelFound)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }





        /// <summary>
        /// Tries to find an element inside an AR-PACKAGE.
        /// </summary>
        public static bool TryFindElementInPackage(XElement xmlPackage, string shortName, out XElement xmlElement, string[] elementTypes = null)
        {
            // Null means no tag filter; an empty array is rejected rather than matching nothing.
            if (elementTypes != null && elementTypes.Length == 0)
            {
                throw new ArgumentException("Argument 'elementTypes' must be null or contain at least one element.");
            }

            // Only the first ELEMENTS child is searched. The first match in document order is
            // returned, compared with case-sensitive ordinal string equality.
            XElement arPackageElements = xmlPackage.Elements().FirstOrDefault(e => e.Name.LocalName == "ELEMENTS");
            if (arPackageElements != null)
            {
                foreach (var element in arPackageElements.Elements())
                {
                    if (elementTypes == null || elementTypes.Contains(element.Name.LocalName))
                    {
                        XElement xmlShortName = element.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-NAME");
                        if (xmlShortName != null)
                        {
                            if (xmlShortName.Value == shortName)
                            {
                                xmlElement = element;
                                return true;
                            }
                        }
                    }
                }
            }

            xmlElement = null;
            return false;
        }
    }
}
