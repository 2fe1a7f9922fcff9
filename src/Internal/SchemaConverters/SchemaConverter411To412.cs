/*
 * Upgrades a 4.1.1 document by walking every element depth-first and changing one construct.
 * Inside each MC-FUNCTION, the misspelled OUT-MEASURMENT-SET child is renamed to
 * OUT-MEASUREMENT-SET. When a LOC-MEASUREMENT-SET sibling exists, the renamed child is also moved
 * to follow it. Each such change is registered as non-breaking with no message.
 */
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Converts an AUTOSAR 4.1.1 XML document to an AUTOSAR 4.1.2 XML document.
    /// </summary>
    internal class SchemaConverter411To412 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Creates a new instance of <see cref="SchemaConverter411To412"/>.
        /// </summary>
        /// <param name="input">The <see cref="SchemaConverterInput"/> object.</param>
        public SchemaConverter411To412(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-1-2.xsd";
        }

        /// <inheritdoc/>
        protected override void RecurseElements(XElement element)
        {
            if (element.Name.LocalName == "MC-FUNCTION")
            {
                var oldOne = element.ElementNamed("OUT-MEASURMENT-SET");
                if (oldOne != null)
                {
                    RegisterChange(ChangeType.NonBreaking, null);
                    oldOne.Name = XName.Get("OUT-MEASUREMENT-SET", oldOne.Name.NamespaceName);
                    var loc = element.ElementNamed("LOC-MEASUREMENT-SET");
                    // Without a LOC-MEASUREMENT-SET, the renamed element keeps its place;
                    // otherwise it is detached and re-inserted directly after it, so OUT comes
                    // after LOC.
                    if (loc != null)
                    {
                        oldOne.Remove();
                        loc.AddAfterSelf(oldOne);
                    }
                }
            }

            // The children are copied to a list first, so the recursion iterates a fixed sequence.
            foreach (var child in element.Elements().ToList())
            {
                RecurseElements(child);
            }
        }
    }
}
