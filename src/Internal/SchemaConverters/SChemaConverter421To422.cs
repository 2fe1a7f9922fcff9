/*
 * Adjusts an AUTOSAR 4.2.1 XML tree in place for the 4.2.2 schema in one depth-first pass from
 * RecurseElements. FT children of L-1 and L-2 elements get an L attribute set to FOR-ALL. CSE-CODE
 * elements with a negative value are removed with a breaking-change warning.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
	internal class SchemaConverter421To422 : AbstractAutosar4SchemaConverter
	{
		public SchemaConverter421To422(SchemaConverterInput input) : base(input)
		{
		}

		protected override string GetSchemaLocation()
		{
			return "http://autosar.org/schema/r4.0 AUTOSAR_4-2-2.xsd";
		}

		protected override void RecurseElements(XElement element)
		{
			bool skipChildElements = false;

			switch (element.Name.LocalName)
			{
				case "L-2":
				case "L-1":
					foreach (XElement ftChild in element.ElementsNamed("FT"))
					{
						// One non-breaking change is registered per FT child, so an L-1 with two
						// FT children records two.
						RegisterChange(ChangeType.NonBreaking, null);
						ftChild.Add(new XAttribute("L", "FOR-ALL"));
					}
					break;

				case "CSE-CODE":
					if (element.Value.StartsWith("-"))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed,
								element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
						element.Remove();
						skipChildElements = true;
					}
					break;
			}

			if (skipChildElements)
			{
				return;
			}

			// The children are copied to a list first so that removals made during recursion don't
			// disturb the enumeration.
			foreach (var childElement in element.Elements().ToList())
			{
				RecurseElements(childElement);
			}
		}
	}
}
