using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Converts an AUTOSAR 4.1.3 XML document to an AUTOSAR 4.2.1 XML document.
    /// </summary>
    internal class SchemaConverter413To421 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Creates a new instance of <see cref="SchemaConverter413To421"/>.
        /// </summary>
        /// <param name="input">The <see cref="SchemaConverterInput"/> object.</param>
        public SchemaConverter413To421(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaLocation()
        {
            // Nothing in this step changes elements; only the schema location is updated.
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd";
        }

        /// <inheritdoc/>
        protected override void RecurseElements(XElement element)
        {
        }
    }
}
