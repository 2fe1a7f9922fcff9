/*
 * Keeps AUTOSAR path references in an XML document correct while named elements are moved or
 * renamed. RegisterElement must run before the edits to remember each named element's current
 * path. PerformMapping runs after the edits: it recomputes those paths from the same element
 * objects and rewrites each "-REF" element whose text equals an old path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    internal class ReferenceMapper
    {
        public void RegisterElement(XElement element)
        {
            if (element.Elements().Any(e => e.Name.LocalName == "SHORT-NAME"))
            {
                this.OldPaths[element] = element.GetAutosarPath();
            }

            foreach (XElement child in element.Elements())
            {
                this.RegisterElement(child);
            }
        }

        public void PerformMapping(XDocument document)
        {
            if (this.OldPaths.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<XElement, string> pair in this.OldPaths)
            {
                this.OldToNewPaths[pair.Value] = pair.Key.GetAutosarPath();
            }

            foreach (XElement element in document.Descendants())
            {
                // Matching is on the whole text. For example, after package P is renamed to Q, a
                // reference "/P/A" becomes "/Q/A", but "/P/A/x" is left alone unless it was
                // registered itself.
                if (element.Name.LocalName.EndsWith("-REF", StringComparison.Ordinal) && this.OldToNewPaths.TryGetValue(element.Value, out string newPath))
                {
                    element.Value = newPath;
                }
            }
        }

        private Dictionary<XElement, string> OldPaths { get; } = new Dictionary<XElement, string>();

        private Dictionary<string, string> OldToNewPaths { get; } = new Dictionary<string, string>();
    }
}
