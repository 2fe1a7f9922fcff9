/*
 * Extension helpers for navigating AUTOSAR XML with LINQ to XML. The *Named lookups match on local
 * name only, whatever the namespace, and return lists built up front or the first entry.
 * GetAutosarPath and FindElementByARPath convert between elements and slash-separated paths of
 * SHORT-NAME values, and PathDepth and ToXPathLiteral support the search. GetAbsoluteXPath and
 * IndexPosition build positional XPath strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    internal static class XElementExtension
    {
        public static List<XElement> ElementsNamed(this XElement element, string name)
        {
            return element.Elements().Where(e => e.Name.LocalName == name).ToList();
        }

        public static XElement ElementNamed(this XElement element, string name)
        {
            return element.ElementsNamed(name).FirstOrDefault();
        }

        public static List<XAttribute> AttributesNamed(this XElement element, string name)
        {
            return element.Attributes().Where(a => a.Name.LocalName == name).ToList();
        }

        public static XAttribute AttributeNamed(this XElement element, string name)
        {
            return element.AttributesNamed(name).FirstOrDefault();
        }

        public static List<XElement> AncestorsNamed(this XElement element, string name)
        {
            return element.Ancestors().Where(e => e.Name.LocalName == name).ToList();
        }

        public static XElement AncestorNamed(this XElement element, string name)
        {
            return element.AncestorsNamed(name).FirstOrDefault();
        }

        public static List<XElement> DescendantsNamed(this XElement element, string name)
        {
            return element.Descendants().Where(e => e.Name.LocalName == name).ToList();
        }

        public static XElement DescendantNamed(this XElement element, string name)
        {
            return element.DescendantsNamed(name).FirstOrDefault();
        }

        /// <summary>
        /// Returns the value of the first attribute with this local name, or null when there is
        /// none.
        /// </summary>
        public static string GetValueOfAttribute(this XElement element, string name)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.LocalName == name))
            {
                return attribute.Value;
            }

            return null;
        }

        /// <summary>
        /// Reads the markup between the element's start and end tags, so child elements come back
        /// as XML text; an empty element gives an empty string.
        /// </summary>
        public static string GetInnerXml(this XElement element)
        {
            XmlReader reader = element.CreateReader();
            reader.MoveToContent();
            return reader.ReadInnerXml();
        }

        /// <summary>
        /// Yields the values of SHORT-NAME elements in the element's own namespace found under each
        /// child and each grandchild. Evaluation is lazy, so each enumeration queries the current
        /// document again.
        /// </summary>
        public static IEnumerable<string> GetChildShortNames(this XElement element)
        {
            var nsManager = new XmlNamespaceManager(new NameTable());
            nsManager.AddNamespace("AR", element.Name.NamespaceName);
            foreach (var found in element.XPathSelectElements("./node()/AR:SHORT-NAME|./node()/node()/AR:SHORT-NAME", nsManager)!)
            {
                yield return found.Value;
            }
        }

        /// <summary>
        /// Gets the AUTOSAR Path of an XElement
        /// </summary>
        public static string GetAutosarPath(this XElement element)
        {
            // Collects each SHORT-NAME from the element up to the root, then reverses them into
            // root-first order. For example, an element named "E" inside a package named "P" gives
            // "/P/E". Ancestors without a SHORT-NAME add no segment, and with none anywhere the
            // result is "/".
            var pathSegments = new List<string>(10);

            for (XElement current = element; current != null; current = current.Parent)
            {
                XElement shortName = current.ElementNamed("SHORT-NAME");

                if (shortName != null)
                {
                    pathSegments.Add(shortName.Value);
                }
            }

            pathSegments.Reverse();

            return "/" + string.Join("/", pathSegments);
        }

        /// <summary>
        /// Finds an XElement with an autosarPath
        /// </summary>
        public static XElement FindElementByARPath(this XDocument document, string arPath)
        {
            var pathSegments = arPath?.Split(new[]{'/'}, StringSplitOptions.RemoveEmptyEntries);

            // Null, empty and relative paths return null; "/" alone splits into no segments and
            // also returns null.
            if (pathSegments == null || pathSegments.Length == 0 || !arPath.StartsWith("/"))
            {
                return null;
            }

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());
            // The prefix is bound to the R4.0 namespace only, so elements in any other namespace
            // are not found.
            namespaceManager.AddNamespace("AR", "http://autosar.org/schema/r4.0");
            XElement currentNode = document.Root ?? throw new ArgumentException("Document root must not be null.");
            int currentDepth = 0;
            foreach (string pathSegment in pathSegments)
            {
                if (currentNode == null)
                {
                    return null;
                }
                currentDepth++;
                // Each segment searches all descendants of the current match for a SHORT-NAME with
                // that text, and keeps the first owner whose PathDepth equals the segment's
                // position. For "/P/E", P must have depth 1 and E depth 2. So an E inside an
                // unnamed wrapper under P still qualifies, but an E inside another named element
                // does not.
                currentNode = currentNode.XPathSelectElements(".//AR:SHORT-NAME[text()=" + ToXPathLiteral(pathSegment) + "]/..", namespaceManager)
                                         .FirstOrDefault(e => e.PathDepth() == currentDepth);
            }

            return currentNode;
        }

        /// <summary>
        /// Picks whichever quote character the value lacks; when both are present, it splits on
        /// single quotes into concat(). For example, a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains('\''))
            {
                return "'" + value + "'";
            }

            if (!value.Contains('"'))
            {
                return "\"" + value + "\"";
            }

            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Counts the element and those ancestors that have a SHORT-NAME child, which is the number
        /// of segments in its AUTOSAR path.
        /// </summary>
        private static int PathDepth(this XElement element)
        {
            int depth = 0;
            for (XElement current = element; current != null; current = current.Parent)
            {
                if (current.ElementNamed("SHORT-NAME") != null)
                {
                    depth += 1;
                }
            }

            return depth;
        }

        /// <param name="element">Required element whose XPath string to return.</param>
        /// <summary>
        /// Generates the absolute XPath location of an element, using positional indexes below the root.
        /// </summary>
        public static string GetAbsoluteXPath(this XElement element)
        {            
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            // The root step gets no index; every other step gets its 1-based position among
            // same-named siblings, e.g. /AUTOSAR/AR-PACKAGES[1]/AR-PACKAGE[2].
            Func<XElement, string> relativeXPath = e =>
            {
                int index = e.IndexPosition();
                string name = e.Name.LocalName;

                return index == -1
                          ? "/" + name                
                          : string.Format(
                              CultureInfo.InvariantCulture,
                              "/{0}[{1}]",
                              name,
                              index.ToString(CultureInfo.InvariantCulture));
            };

            return
                string.Concat(element.Ancestors().Select(e => relativeXPath(e)).Reverse().ToArray()) +
                relativeXPath(element);
        }

        public static int IndexPosition(this XElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Parent == null)
            {
                return -1;
            }

            int i = 1;  // Indexes for nodes start at 1, not 0

            // Only siblings with the same full name, namespace included, are counted.
            foreach (XElement sibling in element.Parent.Elements(element.Name))
            {
                if (sibling == element)
                {
                    return i;
                }

                i++;
            }

            // Reached only if the parent no longer lists this element.
            throw new InvalidOperationException("element has been removed from its parent.");
        }
    }
}
