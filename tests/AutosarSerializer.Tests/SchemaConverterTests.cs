/*
 * Drives the schema converters through a chain of upgrades and one downgrade on a small in-memory
 * AUTOSAR document. After each direction it checks the rewritten schemaLocation and the element
 * changes, and it finally validates the result against the 4.2.2 schema. Converters.Get picks the
 * converter for a version pair, GetInstance binds it to the document, and Convert changes that
 * document in place.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// A document converted step by step through the converters that Converters hands out, up and
    /// back down, and validated against its schema.
    /// </summary>
    public class SchemaConverterTests
    {
        private const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Builds a minimal r4.0 document whose schemaLocation names the given schema file. The
        /// optional markup goes inside the single package, after its SHORT-NAME.
        /// </summary>
        private static XDocument Document(string schemaFile, string elements = "") => XDocument.Parse(
            "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='" + Xsi + "' xsi:schemaLocation='http://autosar.org/schema/r4.0 " + schemaFile + "'>" +
            "<AR-PACKAGES><AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME>" + elements + "</AR-PACKAGE></AR-PACKAGES></AUTOSAR>");

        /// <summary>
        /// Takes local names only, so the assertions ignore the AUTOSAR namespace.
        /// </summary>
        private static string[] Names(XDocument doc) => doc.Descendants().Select(e => e.Name.LocalName).ToArray();

        private static string SchemaLocation(XDocument doc) => doc.Root.Attribute(XName.Get("schemaLocation", Xsi)).Value;

        /// <summary>
        /// Up, 4.2.1 to 4.2.2 drops a negative CSE-CODE; down, 4.3.0 to 4.2.2 turns the 4.3.0-only
        /// mapped in-system IREF into its 4.2.2 form and drops its BASE-REF.
        /// </summary>
        [Fact]
        public void StepsUpAndBackDownRewriteTheSchemaLocationAndConvertElements()
        {
            var doc = Document("AUTOSAR_4-2-1.xsd",
                "<ELEMENTS><TRIGGER-INTERFACE><SHORT-NAME>If</SHORT-NAME><TRIGGERS><TRIGGER><SHORT-NAME>T</SHORT-NAME>" +
                "<TRIGGER-PERIOD><CSE-CODE>-1</CSE-CODE></TRIGGER-PERIOD></TRIGGER></TRIGGERS></TRIGGER-INTERFACE></ELEMENTS>");
            ArSchemas version = ArSchemas.AR_421;
            // Converters go one version step at a time, so getting from 4.2.1 to 4.3.0 takes two
            // calls, and version keeps each step's source.
            foreach (var next in new[] { ArSchemas.AR_422, ArSchemas.AR_430 })
            {
                Converters.Get(version, next).GetInstance(new SchemaConverterInput(doc)).Convert();
                version = next;
            }

            Assert.Equal("http://autosar.org/schema/r4.0 AUTOSAR_4-3-0.xsd", SchemaLocation(doc));
            Assert.DoesNotContain("CSE-CODE", Names(doc));
            XNamespace ns = doc.Root.Name.Namespace;
            // The mapping is added after the upgrade, so only the downgrade sees it.
            doc.Descendants(ns + "ELEMENTS").Single().Add(new XElement(ns + "DIAGNOSTIC-SERVICE-SW-MAPPING",
                new XElement(ns + "SHORT-NAME", "M"), new XElement(ns + "MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF",
                    new XElement(ns + "BASE-REF"), new XElement(ns + "CONTEXT-ROOT-SW-COMPOSITION-REF"))));

            Converters.Get(ArSchemas.AR_430, ArSchemas.AR_422).GetInstance(new SchemaConverterInput(doc)).Convert();
            Assert.Equal("http://autosar.org/schema/r4.0 AUTOSAR_4-2-2.xsd", SchemaLocation(doc));
            Assert.Equal(new[] { "ROOT-CONTEXT-REF" }, doc.Descendants(ns + "MAPPED-SWC-SERVICE-DEPENDENCY-IREF").Single().Elements().Select(e => e.Name.LocalName));
            Assert.DoesNotContain("MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF", Names(doc));
            // Validation reads a file path, so the converted document is saved to a temporary file
            // first.
            string file = Path.GetTempFileName();
            doc.Save(file);
            Assert.True(SchemaValidation.TryValidateSchema(file, ArSchemas.AR_422, false));
            // Get returns null for a version pair with no converter.
            Assert.Null(Converters.Get(ArSchemas.AR_402, ArSchemas.AR_411));
        }
    }
}
