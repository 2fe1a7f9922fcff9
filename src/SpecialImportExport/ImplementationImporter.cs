/*
 * Re-imports the SWC-IMPLEMENTATION elements from the first file stream whose BEHAVIOR-REF, with
 * DEST SWC-INTERNAL-BEHAVIOR, points to one of the given component's internal behaviors. Relative
 * references are resolved by walking up the enclosing ImportPackage chain to a REFERENCE-BASE, and
 * are then rewritten in the parsed XML as absolute paths. The edited document is saved to a
 * temporary file, and the AUTOSAR paths of the matching implementations are passed as the
 * selection to the serializer's ImportElements. A message is submitted saying whether any
 * implementation was found.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarSchema;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Entities.AUTOSAR403.CompositionComponentArea;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.EntityFoundation;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport
{
    static class ImplementationImporter
    {
        /// <summary>
        /// Only fileStreams[0] is read, so the list must hold at least one stream.
        /// </summary>
        public static void ImportImplementations(IAtomicSwComponentType elementOwner, IAUTOSAR autosarRoot, List<FileStream> fileStreams, AutosarSerializerPart autosarSerializer)
        {
            // Without internal behaviors no reference can match, so the method returns before the
            // stream is touched.
            if (!elementOwner.InternalBehaviors.Any())
                return;

            var internalBehaviorPaths = new List<string>();

            foreach (var behavior in elementOwner.InternalBehaviors)
            {
                var path = behavior.AUTOSARPathName;
                internalBehaviorPaths.Add(path);
            }

            uint totalElements = 0;
            // Rewinds so the parse covers the whole file, wherever an earlier reader left the
            // position.
            fileStreams[0].Seek(0, SeekOrigin.Begin);

            var arXMLfile = new ImportRoot(fileStreams[0], ref totalElements, autosarRoot);

            var foundImportNodes = new List<IImportNode>();
            foreach (var importNode in arXMLfile.ImportNodes)
            {
                if (importNode.ElementType != "SWC-IMPLEMENTATION")
                    continue;

                var node = importNode.RawElement;
                // Elements and attributes are matched by LocalName, so the XML namespace prefix
                // does not matter.
                var behaviorRef = node.Elements().FirstOrDefault(e => e.Name.LocalName == "BEHAVIOR-REF");
                if (behaviorRef == null)
                    continue;

                var destAttribute = behaviorRef.Attributes().FirstOrDefault(a => a.Name.LocalName == "DEST");
                if ((destAttribute == null) || (destAttribute.Value != "SWC-INTERNAL-BEHAVIOR"))
                    continue;

                var path = behaviorRef.Value;
                if (string.IsNullOrWhiteSpace(path))
                    continue;

                // An absolute path such as "/Pkg/Swc/Ib" must equal a behavior's AUTOSARPathName
                // exactly.
                if (path[0] == '/') //absolute path
                {
                    if (internalBehaviorPaths.Contains(path))
                        foundImportNodes.Add(importNode);
                }
                else //relative path
                {
                    // For example, a reference "Swc/Ib" resolved with the prefix "/Pkg/" becomes
                    // "/Pkg/Swc/Ib". Unresolvable relative references are skipped.
                    if (TryResolveRelativePath(importNode, behaviorRef, out string pathPrefix))
                    {
                        // This edits the XElement inside RawDocument, which is the document saved
                        // below, so the import reads the absolute path. BASE is removed so the
                        // rewritten value is not read again relative to a base.
                        behaviorRef.Value = pathPrefix + path;
                        var baseAttr = behaviorRef.Attributes().FirstOrDefault(a => a.Name.LocalName == "BASE");
                        if (baseAttr != null)
                            baseAttr.Remove();

                        if (internalBehaviorPaths.Contains(behaviorRef.Value))
                            foundImportNodes.Add(importNode);
                    }
                }
            }

            if (foundImportNodes.Count == 0)
            {
                new FoundNoReferencingImplementationsMessage().Submit();
                return;
            }

            new ImportingReferencingImplementationsMessage().Submit();


            // The temporary file carries the rewritten references to ImportElements, which takes
            // file paths rather than the in-memory document.
            string tempFilePath = Path.GetTempFileName();
            arXMLfile.RawDocument.Save(tempFilePath);

            // Selects by the AUTOSAR path of each matched SWC-IMPLEMENTATION node.
            var selectedElements = foundImportNodes.Select(implementation => implementation.AutosarPath);
            autosarSerializer.ImportElements(autosarRoot, new string[] { tempFilePath }, selectedElements.ToArray(), false, false, !AutosarSerializerComponent.UnitTest, null);

            File.Delete(tempFilePath);
        }

        /// <summary>
        /// Yields a prefix ending in "/" that is prepended to the relative reference. Returns false
        /// when no enclosing package supplies a matching reference base, or when the chosen base
        /// lacks a PACKAGE-REF.
        /// </summary>
        private static bool TryResolveRelativePath(IImportNode importNode, XElement behaviorRef, out string pathPrefix)
        {
            pathPrefix = null;
            var baseAttribute = behaviorRef.Attributes().FirstOrDefault(a => a.Name.LocalName == "BASE");
            var currentPackage = importNode.Parent;
            XElement referenceBase = null;
            if (baseAttribute != null)
            {
                // The innermost package with a matching base wins. The loop stops at the first
                // parent that is not an ImportPackage, so the search never goes past the package
                // chain.
                while ((currentPackage is ImportPackage) && !TryGetMatchingReferenceBase(currentPackage, baseAttribute.Value, out referenceBase))
                    currentPackage = currentPackage.Parent;
            }
            else
            {
                while ((currentPackage is ImportPackage) && !TryGetDefaultReferenceBase(currentPackage, out referenceBase))
                    currentPackage = currentPackage.Parent;
            }
            // The loop can end on a non-package parent with referenceBase still null, so both
            // values are checked.
            if (currentPackage is null || referenceBase is null)
                return false;

            if (ReferenceBaseIsThisPackage(referenceBase))
            {
                // With BASE-IS-THIS-PACKAGE the prefix is the path of the package that owns the
                // base, for example "/Pkg" gives "/Pkg/".
                pathPrefix = currentPackage.AutosarPath + "/";
            }
            else
            {
                var packageRef = referenceBase.Elements().FirstOrDefault(e => e.Name.LocalName == "PACKAGE-REF");
                if (packageRef == null)
                    return false;
                pathPrefix = packageRef.Value + "/";
            }

            return true;
        }

        /// <summary>
        /// Only the exact texts "1" and "true" count, so "True" or a missing element gives false.
        /// </summary>
        private static bool ReferenceBaseIsThisPackage(XElement referenceBase)
        {
            var isThisPackage = referenceBase.Elements().FirstOrDefault(e => e.Name.LocalName == "BASE-IS-THIS-PACKAGE");
            if (isThisPackage == null)
                return false;

            if (isThisPackage.Value == "1" || isThisPackage.Value == "true")
                return true;

            return false;
        }

        /// <summary>
        /// Returns the first REFERENCE-BASE whose SHORT-LABEL text equals the BASE attribute value,
        /// compared case-sensitively.
        /// </summary>
        private static bool TryGetMatchingReferenceBase(IImportNode currentPackage, string shortLabelValue, out XElement referenceBase)
        {
            referenceBase = null;

            var node = currentPackage.RawElement;
            var referenceBasesElement = node.Elements().FirstOrDefault(e => e.Name.LocalName == "REFERENCE-BASES");
            if (referenceBasesElement == null)
                return false;

            foreach (var referenceBaseCandidate in referenceBasesElement.Elements().Where(e => e.Name.LocalName == "REFERENCE-BASE"))
            {
                var shortLabel = referenceBaseCandidate.Elements().FirstOrDefault(e => e.Name.LocalName == "SHORT-LABEL");
                if (shortLabel != null)
                {
                    if (shortLabel.Value == shortLabelValue)
                    {
                        referenceBase = referenceBaseCandidate;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first REFERENCE-BASE whose IS-DEFAULT is "1" or "true". This is used when
        /// the reference has no BASE attribute.
        /// </summary>
        private static bool TryGetDefaultReferenceBase(IImportNode currentPackage, out XElement referenceBase)
        {
            referenceBase = null;

            var node = currentPackage.RawElement;
            var referenceBasesElement = node.Elements().FirstOrDefault(e => e.Name.LocalName == "REFERENCE-BASES");
            if (referenceBasesElement == null)
                return false;

            foreach (var referenceBaseCandidate in referenceBasesElement.Elements().Where(e => e.Name.LocalName == "REFERENCE-BASE"))
            {
                var isDefault = referenceBaseCandidate.Elements().FirstOrDefault(e => e.Name.LocalName == "IS-DEFAULT");
                if (isDefault != null)
                {
                    if (isDefault.Value == "1" || isDefault.Value == "true")
                    {
                        referenceBase = referenceBaseCandidate;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
