/*
 * Converts an AUTOSAR XML file by loading the source path given to the constructor, changing the
 * tree in memory and saving the result to the target path. Convert walks the whole tree
 * depth-first through RecurseElements, parents before children. The walk renames
 * MULTIDIMENSIONAL-TIME elements and certain mode-declaration references, and moves
 * INTERNAL-TRIGGERING-POINTS inside BSW-INTERNAL-BEHAVIOR. Afterwards Convert rewrites the root's
 * schema location, and each call reloads the source from disk.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal class SchemaConverter403_420To403_421
    {
        private readonly string sourceFile;

        public SchemaConverter403_420To403_421(string sourceFile) 
        { 
            this.sourceFile = sourceFile; 
        }

        public void Convert(string targetFile)
        {
            XDocument doc = XDocument.Load(sourceFile);

            // Renaming unsupported elements to their corresponding supported elements and reordering where required
            RecurseElements(doc.Root);

            // Replacing old schema location with new one
            XAttribute schemaLocation = doc.Root.Attribute("{http://www.w3.org/2001/XMLSchema-instance}schemaLocation");
            // Only an existing schemaLocation attribute is changed; if the root has none, none is
            // added.
            if (schemaLocation != null)
                schemaLocation.Value = "http://autosar.org/schema/r4.0 AUTOSAR_4-0-3.xsd";
            doc.Save(targetFile);
        }
        
        // Recurse through xml elements
        private void RecurseElements(XElement element)
        {
            // Collecting unsupported elements that have to be renamed
            List<XElement> elementsToRemove = new List<XElement>();
            // Renames are collected here and applied in a second pass; a MULTIDIMENSIONAL-TIME
            // element renames itself, while the two TD-EVENT cases rename only their direct
            // MODE-DECLARATION-GROUP-REF children.
            switch (element.Name.LocalName)
            {
                case "MULTIDIMENSIONAL-TIME":
                    elementsToRemove.Add(element);
                    break;
                case "TD-EVENT-BSW-MODE-DECLARATION":
                case "TD-EVENT-MODE-DECLARATION":
                    elementsToRemove.AddRange((element.Elements().Where(e => e.Name.LocalName == "MODE-DECLARATION-GROUP-REF")));
                    break;
            }
            // This will process the actual replacement of the previously collected tags
            foreach (XElement elementToRemove in elementsToRemove)
            {
                switch (elementToRemove.Name.LocalName)
                {
                    case "MULTIDIMENSIONAL-TIME":
                        // Building the new name from the old namespace changes only the local
                        // name, so the element stays in the document's namespace.
                        elementToRemove.Name = XName.Get("TIME-VALUE",elementToRemove.Name.NamespaceName);
                        break;
                    case "MODE-DECLARATION-GROUP-REF":
                        elementToRemove.Name = XName.Get("MODE-DECLARATION-REF",elementToRemove.Name.NamespaceName);
                        break;
                }
            }
            if (element.Name.LocalName == "BSW-INTERNAL-BEHAVIOR")
            {
                /*  Changed the element list order inside BSW-INTERNAL-BEHAVIOR element */
                XElement triggerPoints = element.Elements().FirstOrDefault(e => e.Name.LocalName == "INTERNAL-TRIGGERING-POINTS");
                if (triggerPoints != null)
                {
                    XElement search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "SCHEDULER-NAME-PREFIXS");
                    // Each later lookup replaces the earlier match only when found, so the anchor
                    // is the last-listed element present; for example, with only
                    // SERVICE-DEPENDENCYS and EVENTS present, the trigger points land just before
                    // EVENTS.
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "PER-INSTANCE-PARAMETERS") ?? search;
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "SERVICE-DEPENDENCYS") ?? search;
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "MODE-RECEIVER-POLICYS") ?? search;
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "MODE-SENDER-POLICYS") ?? search;
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "TRIGGER-DIRECT-IMPLEMENTATIONS") ?? search;
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "EVENTS") ?? search;
                    search = element.Elements().FirstOrDefault(e => e.Name.LocalName == "ENTITYS") ?? search;
                    // If none of the listed siblings exist, the trigger points stay where they
                    // are.
                    if (search != null)
                    {
                        // Removing first detaches the node, so AddBeforeSelf moves this same
                        // element instead of adding a copy beside the original.
                        triggerPoints.Remove();
                        search.AddBeforeSelf(triggerPoints);
                    }
                }
            }
            
            // Recursion
            foreach (XElement childElement in element.Elements().ToList())
            {
                RecurseElements(childElement);
            }
        }
    }
}
