using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Converts an AUTOSAR 4.1.2 XML document to an AUTOSAR 4.1.3XML document.
    /// </summary>
    internal class SchemaConverter412To413 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Creates a new instance of <see cref="SchemaConverter412To413"/>.
        /// </summary>
        /// <param name="input">The <see cref="SchemaConverterInput"/> object.</param>
        public SchemaConverter412To413(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaLocation()
        {
            // Nothing in this step changes elements; only the schema location is updated.
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-1-3.xsd";
        }

        /// <inheritdoc/>
        protected override void RecurseElements(XElement element)
        {
        }
    }
}
