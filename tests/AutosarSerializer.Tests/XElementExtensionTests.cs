/*
 * Exercises the XML helpers on one sample: a package holding a component with one port, each named
 * by its SHORT-NAME.
 */
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The XML helpers the schema converters rest on: AUTOSAR paths, path lookup and XPath.
    /// </summary>
    public class XElementExtensionTests
    {
        private const string Ns = "http://autosar.org/schema/r4.0";

        private static XDocument Sample() => XDocument.Parse(
            "<AUTOSAR xmlns='" + Ns + "'><AR-PACKAGES><AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME><ELEMENTS>" +
            "<APPLICATION-SW-COMPONENT-TYPE><SHORT-NAME>Swc</SHORT-NAME><PORTS><P-PORT-PROTOTYPE><SHORT-NAME>Out</SHORT-NAME></P-PORT-PROTOTYPE></PORTS></APPLICATION-SW-COMPONENT-TYPE>" +
            "</ELEMENTS></AR-PACKAGE></AR-PACKAGES></AUTOSAR>");

        [Fact]
        public void AutosarPathAndLookupByPathMeet()
        {
            var doc = Sample();
            var port = doc.Descendants().First(e => e.Name.LocalName == "P-PORT-PROTOTYPE");

            // The path joins the SHORT-NAMEs of the package, component and port; container
            // elements such as ELEMENTS and PORTS add no segment.
            Assert.Equal("/Pkg/Swc/Out", port.GetAutosarPath());
            Assert.Same(port, doc.FindElementByARPath("/Pkg/Swc/Out"));
            Assert.Null(doc.FindElementByARPath("/Pkg/Missing"));
            // A path without its leading slash finds nothing.
            Assert.Null(doc.FindElementByARPath("Pkg/Swc"));
        }

        [Fact]
        public void NamedLookupsIgnoreNamespacesAndChildShortNamesReachListItems()
        {
            var swc = Sample().Descendants().First(e => e.Name.LocalName == "APPLICATION-SW-COMPONENT-TYPE");

            Assert.Equal("Swc", swc.ElementNamed("SHORT-NAME").Value);
            // Descendants come in document order and include the port's name nested below the
            // component.
            Assert.Equal(new[] { "Swc", "Out" }, swc.DescendantsNamed("SHORT-NAME").Select(e => e.Value));
            // Child short names reach through the PORTS list to its items and leave out the
            // component's own name.
            Assert.Equal(new[] { "Out" }, swc.GetChildShortNames());
            Assert.Null(swc.GetValueOfAttribute("DEST"));
        }
    }
}
