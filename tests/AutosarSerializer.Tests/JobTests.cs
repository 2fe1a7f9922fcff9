using System.IO;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>The component's jobs, each through its public API as examples/Host calls it.</summary>
    [Collection(HostState.Name)]
    public class JobTests
    {
        private const string Arxml =
            "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd'>" +
            "<AR-PACKAGES><AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME><ELEMENTS>" +
            "<APPLICATION-SW-COMPONENT-TYPE><SHORT-NAME>Swc</SHORT-NAME></APPLICATION-SW-COMPONENT-TYPE>" +
            "</ELEMENTS></AR-PACKAGE></AR-PACKAGES></AUTOSAR>";

        [Fact]
        public void ConvertsAFileToAnotherSchemaVersionAndRecognizesIt()
        {
            StartedComponent.NewProject(out string folder);
            string from = Path.Combine(folder, "from.arxml"), to = Path.Combine(folder, "to.arxml");
            File.WriteAllText(from, Arxml);

            Assert.Equal(ArSchemas.AR_421, StartedComponent.Serializer.RecognizeFileSchema(from));
            Assert.True(StartedComponent.Serializer.ConvertAutosarFile(from, to, ArSchemas.AR_421, ArSchemas.AR_00052));
            Assert.Equal(ArSchemas.AR_00052, StartedComponent.Serializer.RecognizeFileSchema(to));
            Assert.Contains("AUTOSAR_00052.xsd", File.ReadAllText(to));
        }
    }
}
