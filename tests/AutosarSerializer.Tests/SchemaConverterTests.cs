using System.IO;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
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

        private static XDocument Document(string schemaFile) => XDocument.Parse(
            "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='" + Xsi + "' xsi:schemaLocation='http://autosar.org/schema/r4.0 " + schemaFile + "'>" +
            "<AR-PACKAGES><AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME></AR-PACKAGE></AR-PACKAGES></AUTOSAR>");

        private static string SchemaLocation(XDocument doc) => doc.Root.Attribute(XName.Get("schemaLocation", Xsi)).Value;

        [Fact]
        public void StepsUpAndBackDownRewriteTheSchemaLocation()
        {
            var doc = Document("AUTOSAR_4-2-1.xsd");
            ArSchemas version = ArSchemas.AR_421;
            foreach (var next in new[] { ArSchemas.AR_422, ArSchemas.AR_430 })
            {
                Converters.Get(version, next).GetInstance(new SchemaConverterInput(doc)).Convert();
                version = next;
            }

            Assert.Equal("http://autosar.org/schema/r4.0 AUTOSAR_4-3-0.xsd", SchemaLocation(doc));
            Converters.Get(ArSchemas.AR_430, ArSchemas.AR_422).GetInstance(new SchemaConverterInput(doc)).Convert();
            Assert.Equal("http://autosar.org/schema/r4.0 AUTOSAR_4-2-2.xsd", SchemaLocation(doc));
            Assert.Null(Converters.Get(ArSchemas.AR_402, ArSchemas.AR_411));
        }

        [Fact]
        public void ValidationAcceptsItsVersionAndAnotherNamespaceIsNoSupportedVersion()
        {
            string good = Path.GetTempFileName();
            string wrong = Path.GetTempFileName();
            Document("AUTOSAR_00052.xsd").Save(good);
            File.WriteAllText(wrong, "<AUTOSAR xmlns='http://autosar.org/3.1.4'><TOP-LEVEL-PACKAGES/></AUTOSAR>");
            MessageHelper.MessageForwarder.Instance.WriteToConsole = false;

            using (var stream = File.OpenRead(good))
                Assert.Equal(ArSchemas.AR_00052, AutosarSchemaProvider.RecognizeSchema(stream));
            Assert.True(SchemaValidation.TryValidateSchema(good, ArSchemas.AR_00052, false));
            using (var stream = File.OpenRead(wrong))
                Assert.DoesNotContain(AutosarSchemaProvider.RecognizeSchema(stream), AutosarCapability.GetSupportedImportSchemas());
        }
    }
}
