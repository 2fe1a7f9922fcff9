/*
 * Restores a composition type's composition diagrams and service connection diagrams from diagram
 * files in one directory. Custom string attributes whose names start with the exporter's constants
 * hold the file names. Each file name is reduced to a short name. Diagrams whose name matches get
 * that file imported. Any attribute left unmatched creates a new diagram when adding is allowed,
 * and a warning otherwise. Failed imports only submit a warning and the loop continues. After both
 * kinds are processed, the exporter's attributes are removed from the type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components;
using System.Text.RegularExpressions;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    internal class DiagramImporter
    {
        /// <summary>
        /// The lazy prefix stops at the first '+', and the short name runs up to the last
        /// parenthesised letters or digits, e.g. "Comp+Main View(a1b2).diagram" gives "Main View".
        /// </summary>
        const string DiagramFileNamePattern = @"^.*?\+(?<shortName>.*)\([a-z0-9]+\).diagram$";
        readonly string directory;
        readonly IDiagramManager diagramManager;

        internal static void GetShortNameAndFileName(CustomStringAttribute customStringAttribute, out string shortName, out string fileName)
        {
            fileName = customStringAttribute.StringAttributeValue;
            // Both anchors apply to the whole string, so there is one match or none; the option
            // also lets upper-case letters inside the parentheses match.
            var match = Regex.Matches(fileName, DiagramFileNamePattern, RegexOptions.IgnoreCase);
            if (match.Count == 1)
            {
                shortName = match[0].Groups["shortName"].Value;
            }
            else
            {
                // A name not in the exported pattern falls back to the bare file name, e.g.
                // "Other.diagram" gives "Other".
                shortName = Path.GetFileNameWithoutExtension(fileName);
            }
        }

        public DiagramImporter(string directory)
        {
            this.directory = directory;
            // Looked up once here, and every import in this instance goes through it.
            diagramManager = DiagramManagerComponentAccess.DiagramManager;
        }

        public void ImportDiagrams(ICompositionSwComponentType compositionSwComponentType)
        {
            // CustomStringAttribute stores file name, but diagram stores short name
            List<CustomStringAttribute> compositionDiagramAttributes = compositionSwComponentType.CustomStringAttributes
                .Where(attr => attr.Name.StartsWith(AutosarExport.DiagramExporter.AttributeNameCompositionDiagram))
                .ToList();

            List<CustomStringAttribute> serviceConnectionDiagramAttributes = compositionSwComponentType.CustomStringAttributes
                .Where(attr => attr.Name.StartsWith(AutosarExport.DiagramExporter.AttributeNameServiceConnectionDiagram))
                .ToList();

            // The three delegates read the collection fresh each time, so diagrams added while the
            // loop runs are seen by later lookups.
            UpdateOrCreateDiagrams(
                compositionDiagramAttributes,
                () => compositionSwComponentType.CompositionDiagrams,
                () => compositionSwComponentType.CompositionDiagrams.CheckAddNew(),
                () => compositionSwComponentType.CompositionDiagrams.AddNew(false));

            UpdateOrCreateDiagrams(
                serviceConnectionDiagramAttributes,
                () => compositionSwComponentType.ServiceConnectionDiagrams,
                () => compositionSwComponentType.ServiceConnectionDiagrams.CheckAddNew(),
                () => compositionSwComponentType.ServiceConnectionDiagrams.AddNew(false));

            // Runs only after both passes, because those passes read the attributes that this call
            // removes.
            AutosarExport.DiagramExporter.RemoveCustomStringAttributes(compositionSwComponentType);
        }

        void UpdateOrCreateDiagrams(List<CustomStringAttribute> attributes, Func<IEnumerable<IGraphicalCompositionDiagram>> getDiagrams, Func<ElementCheckResult> checkAddNewDiagram, Func<IGraphicalCompositionDiagram> addNewDiagram)
        {
            // A copy, so matched attributes can be removed while the original list is still being
            // enumerated.
            var remainingAttributes = attributes.ToList();
            foreach (var currentAttribute in attributes)
            {
                // When several diagrams share the short name, each of them gets the same file
                // imported; repeated Remove calls do nothing after the first.
                foreach (var graphicalCompositionDiagram in getDiagrams())
                {
                    GetShortNameAndFileName(currentAttribute, out var shortName, out var fileName);
                    // Plain string equality, so the match is case-sensitive.
                    if (shortName == graphicalCompositionDiagram.Name.Value)
                    {
                        var filePath = Path.Combine(directory, fileName);
                        ImportOrFailWithErrorMessage(graphicalCompositionDiagram, filePath);
                        remainingAttributes.Remove(currentAttribute);
                    }
                }
            }

            foreach (var remainingAttribute in remainingAttributes)
            {
                GetShortNameAndFileName(remainingAttribute, out var shortName, out var fileName);
                var filePath = Path.Combine(directory, fileName);

                // Adding is checked first; a refused add only warns with the path and the file is
                // not imported.
                if (checkAddNewDiagram())
                {
                    var newDiagram = addNewDiagram();
                    ImportOrFailWithErrorMessage(newDiagram, filePath);
                    // The new diagram gets the short name after its content has been imported.
                    newDiagram.Name.TrySet(shortName);
                }
                else
                {
                    AutosarSerializerMessages.DiagramImportWarningMessage(filePath).Submit();
                }
            }
        }

        void ImportOrFailWithErrorMessage(IGraphicalCompositionDiagram graphicalCompositionDiagram, string filePath)
        {
            // A missing file short-circuits before ImportDiagram, and both a missing file and a
            // failed import produce the same warning.
            if (!File.Exists(filePath) || !diagramManager.ImportDiagram(graphicalCompositionDiagram, filePath, false))
            {
                AutosarSerializerMessages.DiagramImportWarningMessage(filePath).Submit();
            }
        }
    }
}
