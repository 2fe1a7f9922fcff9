using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
	internal class SchemaConverter422To430 : AbstractAutosar4SchemaConverter
	{
		public SchemaConverter422To430(SchemaConverterInput input) : base(input)
		{
		}

		protected override string GetSchemaLocation()
		{
			return "http://autosar.org/schema/r4.0 AUTOSAR_4-3-0.xsd";
		}

		/// <summary>
		/// Left empty, so no element is changed or reported during this conversion.
		/// </summary>
		protected override void RecurseElements(XElement element)
		{
			// AUTOSAR 4.2.2 to AUTOSAR 4.3.0 is backwards compatible at the part of the XSD used with system design, so nothing to be done here.
		}
	}
}
