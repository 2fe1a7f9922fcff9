/*
 * Supplies a schema converter that reports a fixed r4.0 schema location and changes no elements.
 */
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    class SchemaConverter430To431 : AbstractAutosar4SchemaConverter
    {
        public SchemaConverter430To431(SchemaConverterInput input) : base(input)
        {
        }

        protected override string GetSchemaLocation()
        {
            // Space-separated pair of namespace URI then schema file name.
            return $"http://autosar.org/schema/r4.0 AUTOSAR_00044.xsd";
        }

        /// <summary>
        /// Empty body, so no element or descendant is visited or altered.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {

        }
    }
}
