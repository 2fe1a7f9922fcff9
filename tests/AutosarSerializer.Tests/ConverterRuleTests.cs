using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The base-class rules that decide what a converter renames, moves or removes, each reached
    /// through a real converter step of Converters, and the changes each rule registers.
    /// </summary>
    public class ConverterRuleTests
    {
        private const string Ns = "http://autosar.org/schema/r4.0";

        private static XElement Convert(ArSchemas from, ArSchemas to, string content, out SchemaConverterOutput output)
        {
            var doc = XDocument.Parse("<AUTOSAR xmlns='" + Ns + "'>" + content + "</AUTOSAR>");
            output = Converters.Get(from, to).GetInstance(new SchemaConverterInput(doc)).Convert();
            return doc.Root;
        }

        private static string[] Names(XElement element) => element.Elements().Select(e => e.Name.LocalName).ToArray();

        private static string[] Texts(IEnumerable<RawMessage> messages) => messages.Select(m => m.Parameters[0].Text).ToArray();

        [Fact]
        public void RemoveElementsNamedDropsEveryChildOfTheNameAsBreakingChanges()
        {
            var root = Convert(ArSchemas.AR_430, ArSchemas.AR_422,
                "<BSW-EXCLUSIVE-AREA-POLICY><API-PRINCIPLE>COMMON</API-PRINCIPLE><API-PRINCIPLE>PER-EXECUTABLE</API-PRINCIPLE>" +
                "<EXCLUSIVE-AREA-REF DEST='EXCLUSIVE-AREA'>/P/B/E</EXCLUSIVE-AREA-REF></BSW-EXCLUSIVE-AREA-POLICY>", out var output);

            Assert.Equal(new[] { "EXCLUSIVE-AREA-REF" }, Names(root.Elements().Single()));
            Assert.Equal(Enumerable.Repeat("Removed the API-PRINCIPLE element from the BSW-EXCLUSIVE-AREA-POLICY element.", 2), Texts(output.BreakingChangeMessages));
            Assert.False(output.PerformedNonBreakingChanges);
        }

        /// <summary>
        /// RemoveIfDestValueInArray (430 to 422) tests the DEST attribute, RemoveIfElementValueInArray
        /// (00051 to 00050) the text; only a listed value removes the element, with a warning.
        /// </summary>
        [Theory]
        [InlineData(ArSchemas.AR_430, ArSchemas.AR_422, "DIAGNOSTIC-COMMON-ELEMENT-REF-CONDITIONAL", "<DIAGNOSTIC-COMMON-ELEMENT-REF DEST='DIAGNOSTIC-IUMPR'>/P/I</DIAGNOSTIC-COMMON-ELEMENT-REF>",
            "Removed the DIAGNOSTIC-COMMON-ELEMENT-REF element from the DIAGNOSTIC-COMMON-ELEMENT-REF-CONDITIONAL element: the value 'DIAGNOSTIC-IUMPR' of the DEST attribute is not supported.")]
        [InlineData(ArSchemas.AR_430, ArSchemas.AR_422, "DIAGNOSTIC-COMMON-ELEMENT-REF-CONDITIONAL", "<DIAGNOSTIC-COMMON-ELEMENT-REF DEST='DIAGNOSTIC-EVENT'>/P/E</DIAGNOSTIC-COMMON-ELEMENT-REF>", null)]
        [InlineData(ArSchemas.AR_00051, ArSchemas.AR_00050, "SIGNAL-SERVICE-TRANSLATION-PROPS", "<SERVICE-CONTROL>ANY-PARTIAL-NETWORK-ACTIVE</SERVICE-CONTROL>",
            "Removed the SERVICE-CONTROL element from the SIGNAL-SERVICE-TRANSLATION-PROPS element: the value 'ANY-PARTIAL-NETWORK-ACTIVE' is not supported.")]
        [InlineData(ArSchemas.AR_00051, ArSchemas.AR_00050, "SIGNAL-SERVICE-TRANSLATION-PROPS", "<SERVICE-CONTROL>TRANSLATION-START</SERVICE-CONTROL>", null)]
        public void RemoveIfValueInArrayRemovesOnlyListedValues(ArSchemas from, ArSchemas to, string parent, string child, string message)
        {
            var root = Convert(from, to, "<" + parent + ">" + child + "</" + parent + ">", out var output);

            Assert.Equal(message == null ? 1 : 0, root.Elements().Single().Elements().Count());
            Assert.Equal(message == null ? new string[0] : new[] { message }, Texts(output.BreakingChangeMessages));
        }

        /// <summary>
        /// 00050 to 00051 renames the fire-and-forget list and its items in their namespace, and
        /// passes a missing BLACKLISTED-VERSIONS to RenameElement, which leaves it alone; a rename
        /// is a non-breaking change without a message.
        /// </summary>
        [Fact]
        public void RenameElementKeepsTheNamespaceAndSkipsAMissingElement()
        {
            var root = Convert(ArSchemas.AR_00050, ArSchemas.AR_00051,
                "<INTERFACE-MAPPING><FIRE-AND-FORGET-MAPPINGS><FIRE-AND-FORGET-MAPPING><SHORT-NAME>F</SHORT-NAME></FIRE-AND-FORGET-MAPPING></FIRE-AND-FORGET-MAPPINGS></INTERFACE-MAPPING>" +
                "<DDS-REQUIRED-SERVICE-INSTANCE><SHORT-NAME>D</SHORT-NAME></DDS-REQUIRED-SERVICE-INSTANCE>", out var output);

            XElement list = root.Elements().First().Elements().Single();
            Assert.Equal(XName.Get("FIRE-AND-FORGET-METHOD-MAPPINGS", Ns), list.Name);
            Assert.Equal(XName.Get("FIRE-AND-FORGET-METHOD-MAPPING", Ns), list.Elements().Single().Name);
            Assert.Equal(new[] { "SHORT-NAME" }, Names(root.Elements().Last()));
            Assert.True(output.PerformedNonBreakingChanges);
            Assert.False(output.PerformedBreakingChanges);
            Assert.Empty(output.AllMessages);
        }

        /// <summary>403 to 402 strips INDEX and NAME-PATTERN from every element and keeps other attributes.</summary>
        [Fact]
        public void RemoveAttributesNamedDropsOnlyTheNamedAttributes()
        {
            var root = Convert(ArSchemas.AR_403, ArSchemas.AR_402,
                "<AR-PACKAGES><AR-PACKAGE UUID='u' INDEX='1'><SHORT-NAME NAME-PATTERN='{x}'>P</SHORT-NAME></AR-PACKAGE></AR-PACKAGES>", out var output);

            XElement package = root.Elements().Single().Elements().Single();
            Assert.Equal(new[] { "UUID" }, package.Attributes().Select(a => a.Name.LocalName));
            Assert.Empty(package.Elements().Single().Attributes());
            Assert.Equal(new[] { "Removed the INDEX attribute from the AR-PACKAGE element.", "Removed the NAME-PATTERN attribute from the SHORT-NAME element." },
                Texts(output.BreakingChangeMessages));
        }

        /// <summary>
        /// 403 to 402 forces the DEST of a LOCAL-PARAMETER-REF and reports it as a non-breaking
        /// change with an info message; a reference without DEST gets none.
        /// </summary>
        [Fact]
        public void SetValueOfAttributeChangesAnExistingAttributeOnly()
        {
            var root = Convert(ArSchemas.AR_403, ArSchemas.AR_402,
                "<LOCAL-PARAMETER-REF DEST='ARGUMENT-DATA-PROTOTYPE'>/P/A</LOCAL-PARAMETER-REF><HARDWARE-ELEMENT-REF>/P/H</HARDWARE-ELEMENT-REF>", out var output);

            Assert.Equal("PARAMETER-DATA-PROTOTYPE", root.Elements().First().Attribute("DEST").Value);
            Assert.Empty(root.Elements().Last().Attributes());
            Assert.Equal(new[] { "Modified the value of the DEST attribute on the LOCAL-PARAMETER-REF element from 'ARGUMENT-DATA-PROTOTYPE' to 'PARAMETER-DATA-PROTOTYPE' to match the new pattern." },
                Texts(output.NonBreakingChangeMessages));
            Assert.False(output.PerformedBreakingChanges);
        }

        /// <summary>
        /// 00051 to 00050 keeps IS-SERVICE only if its whole value is one of 0, 1, true and false:
        /// "10" holds "1" but is no whole match.
        /// </summary>
        [Theory]
        [InlineData("true", true)]
        [InlineData("10", false)]
        public void RemoveElementIfNoMatchKeepsOnlyAWholeMatch(string value, bool kept)
        {
            var root = Convert(ArSchemas.AR_00051, ArSchemas.AR_00050,
                "<SENDER-RECEIVER-INTERFACE><SHORT-NAME>I</SHORT-NAME><IS-SERVICE>" + value + "</IS-SERVICE></SENDER-RECEIVER-INTERFACE>", out var output);

            Assert.Equal(kept, Names(root.Elements().Single()).Contains("IS-SERVICE"));
            Assert.Equal(kept ? new string[0] : new[] { "Removed the IS-SERVICE element from the SENDER-RECEIVER-INTERFACE element: the value '10' does not match the pattern '0|1|true|false'." },
                Texts(output.BreakingChangeMessages));
        }

        /// <summary>
        /// 00050 to 00051 moves the renamed memory usages up before the first of SECTION-NAME-PREFIXS
        /// and STACK-USAGES; 00051 to 00050 moves them back down after the last one present. With
        /// neither present the element stays where it is.
        /// </summary>
        [Fact]
        public void MoveElementUpAndDownPlaceByTheFirstAndLastSiblingPresent()
        {
            var doc = XDocument.Parse("<AUTOSAR xmlns='" + Ns + "'>" +
                "<RESOURCE-CONSUMPTION><SHORT-NAME>A</SHORT-NAME><SECTION-NAME-PREFIXS/><STACK-USAGES/><SYSTEM-MEMORY-USAGES/></RESOURCE-CONSUMPTION>" +
                "<RESOURCE-CONSUMPTION><SHORT-NAME>B</SHORT-NAME><SYSTEM-MEMORY-USAGES/><HEAP-USAGES/></RESOURCE-CONSUMPTION></AUTOSAR>");

            Converters.Get(ArSchemas.AR_00050, ArSchemas.AR_00051).GetInstance(new SchemaConverterInput(doc)).Convert();
            Assert.Equal(new[] { "SHORT-NAME", "MEMORY-USAGES", "SECTION-NAME-PREFIXS", "STACK-USAGES" }, Names(doc.Root.Elements().First()));
            Assert.Equal(new[] { "SHORT-NAME", "MEMORY-USAGES", "HEAP-USAGES" }, Names(doc.Root.Elements().Last()));

            Converters.Get(ArSchemas.AR_00051, ArSchemas.AR_00050).GetInstance(new SchemaConverterInput(doc)).Convert();
            Assert.Equal(new[] { "SHORT-NAME", "SECTION-NAME-PREFIXS", "STACK-USAGES", "SYSTEM-MEMORY-USAGES" }, Names(doc.Root.Elements().First()));
            Assert.Equal(new[] { "SHORT-NAME", "SYSTEM-MEMORY-USAGES", "HEAP-USAGES" }, Names(doc.Root.Elements().Last()));
        }

        /// <summary>
        /// The 4.x integers may carry an upper-case hex or binary prefix: 403 to 411 reads such a SPEED
        /// into a BAUDRATE and keeps such a numerical value as it is, 411 to 403 reads such a
        /// BAUDRATE into a SPEED.
        /// </summary>
        [Theory]
        [InlineData(ArSchemas.AR_403, ArSchemas.AR_411, "<SPEED>0X1F4</SPEED><ABS>0B11</ABS>", new[] { "BAUDRATE 500000", "ABS 0B11" })]
        [InlineData(ArSchemas.AR_411, ArSchemas.AR_403, "<BAUDRATE>0X7A120</BAUDRATE>", new[] { "SPEED 500" })]
        public void UpperCasePrefixesAreReadAsHexAndBinary(ArSchemas from, ArSchemas to, string children, string[] converted)
        {
            var root = Convert(from, to, "<CAN-CLUSTER-CONDITIONAL>" + children + "</CAN-CLUSTER-CONDITIONAL>", out _);

            Assert.Equal(converted, root.Elements().Single().Elements().Select(e => e.Name.LocalName + " " + e.Value));
        }

        /// <summary>
        /// 430 to 422 folds two application partitions of one ECU partition into a new SW mapping;
        /// the component they both map is taken once out of the existing mapping, which is then
        /// empty and goes.
        /// </summary>
        [Fact]
        public void PartitionMappingsFoldIntoOneSwMappingPerEcuPartition()
        {
            const string Swc = "<TARGET-COMPONENT-REF DEST='APPLICATION-SW-COMPONENT-TYPE'>/C/A</TARGET-COMPONENT-REF>";
            var root = Convert(ArSchemas.AR_430, ArSchemas.AR_422,
                "<SYSTEM-MAPPING><SHORT-NAME>Map</SHORT-NAME><SW-MAPPINGS><SWC-TO-ECU-MAPPING><SHORT-NAME>Old</SHORT-NAME>" +
                "<COMPONENT-IREFS><COMPONENT-IREF>" + Swc + "</COMPONENT-IREF></COMPONENT-IREFS></SWC-TO-ECU-MAPPING></SW-MAPPINGS>" +
                "<APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS><APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING><SHORT-NAME>P</SHORT-NAME>" +
                "<APPLICATION-PARTITION-REFS><APPLICATION-PARTITION-REF DEST='APPLICATION-PARTITION'>/P/A1</APPLICATION-PARTITION-REF>" +
                "<APPLICATION-PARTITION-REF DEST='APPLICATION-PARTITION'>/P/A2</APPLICATION-PARTITION-REF></APPLICATION-PARTITION-REFS>" +
                "<ECU-PARTITION-REF DEST='ECU-PARTITION'>/E/Ecu/Part</ECU-PARTITION-REF></APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING></APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS>" +
                "<SWC-TO-APPLICATION-PARTITION-MAPPINGS>" + string.Concat(new[] { "A1", "A2" }.Select(partition =>
                    "<SWC-TO-APPLICATION-PARTITION-MAPPING><SHORT-NAME>" + partition + "</SHORT-NAME><APPLICATION-PARTITION-REF DEST='APPLICATION-PARTITION'>/P/" + partition +
                    "</APPLICATION-PARTITION-REF><SW-COMPONENT-PROTOTYPE-IREF>" + Swc + "</SW-COMPONENT-PROTOTYPE-IREF></SWC-TO-APPLICATION-PARTITION-MAPPING>")) +
                "</SWC-TO-APPLICATION-PARTITION-MAPPINGS></SYSTEM-MAPPING>", out _);

            XElement mapping = root.Elements().Single().Element(XName.Get("SW-MAPPINGS", Ns)).Elements().Single();
            Assert.Equal(new[] { "SHORT-NAME", "COMPONENT-IREFS", "ECU-INSTANCE-REF", "PARTITION-REF" }, Names(mapping));
        }

        /// <summary>
        /// 00051 to 00050 flattens REMOTE-SUBJECT-REFS: an empty list is dropped, a single item takes
        /// the list's place, more items cannot be flattened and the list is removed with a warning.
        /// </summary>
        [Theory]
        [InlineData(0, new[] { "SHORT-NAME", "X" }, false)]
        [InlineData(1, new[] { "SHORT-NAME", "REMOTE-SUBJECT-REF", "X" }, false)]
        [InlineData(2, new[] { "SHORT-NAME", "X" }, true)]
        public void MoveOutOfListFlattensAtMostOneItem(int items, string[] names, bool breaking)
        {
            var root = Convert(ArSchemas.AR_00051, ArSchemas.AR_00050,
                "<COM-EVENT-GRANT-DESIGN><SHORT-NAME>G</SHORT-NAME><REMOTE-SUBJECT-REFS>" +
                string.Concat(Enumerable.Repeat("<REMOTE-SUBJECT-REF DEST='ARTIFACT-DESCRIPTOR'>/P/R</REMOTE-SUBJECT-REF>", items)) +
                "</REMOTE-SUBJECT-REFS><X/></COM-EVENT-GRANT-DESIGN>", out var output);

            Assert.Equal(names, Names(root.Elements().Single()));
            Assert.Equal(breaking, output.PerformedBreakingChanges);
        }
    }
}
