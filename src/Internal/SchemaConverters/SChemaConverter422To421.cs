/*
 * Downgrades an AUTOSAR 4.2.2 XML tree in place to the 4.2.1 schema in one depth-first pass
 * started at RecurseElements. Each element goes through these rules in order: removal of elements
 * whose names 4.2.1 lacks, identifier checks on its BASE attribute and SHORT-NAME child, removal
 * of named children and attributes, and value checks that drop references or enumeration values
 * unknown to 4.2.1. Two enumeration values are then rewritten. Removals made directly here
 * register a breaking change with a warning naming the element and its parent, and descent stops
 * below an element once it has been removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
	internal class SchemaConverter422To421 : AbstractAutosar4SchemaConverter
	{
		/// <summary>
		/// These enumeration values exist only in 4.2.2. They are passed to
		/// RemoveIfDestValueInArray for reference elements, or matched directly against the text of
		/// ACL-OBJECT-CLASS, GLOBAL-ELEMENT and DATA-TYPE-POLICY elements, which are then removed.
		/// </summary>
		private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = { "DO-IP-TP-CONFIG" };
		private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = { "DO-IP-TP-CONFIG" };
		private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = { "DO-IP-LOGIC-ADDRESS", "DO-IP-TP-CONFIG" };
		private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = { "DO-IP-LOGIC-ADDRESS", "DO-IP-TP-CONFIG", "LIN-SLAVE-CONFIG-IDENT" };
		private readonly string[] new_DATA_TYPE_POLICY_ENUM__SIMPLE = { "TRANSFORMING-I-SIGNAL" };

		/// <summary>
		/// Plain-text forms of the 4.2.1 patterns, used only to show the pattern in warning
		/// messages; the regexes below hold the same patterns anchored with ^ and $.
		/// </summary>
		private readonly string identifier421 = "[a-zA-Z]([a-zA-Z0-9]|_[a-zA-Z0-9])*_?";
		private readonly string category421 = "[A-Z][A-Z_]*";

		/// <summary>
		/// The identifier pattern starts with a letter and allows an underscore only before a
		/// letter or digit, plus one optional trailing underscore: Ab_1 and Ab_ match, while 1Ab,
		/// _Ab and Ab__1 fail. The category pattern takes only uppercase letters and underscores
		/// after an uppercase first letter, so STANDARD matches and Standard fails.
		/// </summary>
		private readonly Regex rxIdentifier421 = new Regex("^[a-zA-Z]([a-zA-Z0-9]|_[a-zA-Z0-9])*_?$");
		private readonly Regex rxCategory421 = new Regex("^[A-Z][A-Z_]*$");

		/// <summary>
		/// Elements with any of these local names are removed with their whole subtree, wherever
		/// they occur in the tree.
		/// </summary>
		private readonly HashSet<string> elementNamesToRemove = new HashSet<string>()
		{
			"DO-IP-TP-CONFIG",
			"BSW-PER-INSTANCE-MEMORY-POLICYS",
			"J-1939-REQUESTABLE",
			"CALLBACK-HEADER-REFS",
			"FIRST-TO-SECOND-DATA-TRANSFORMATION-REF",
			"CURRENT-VALUE-REF",
			"MSR-QUERY-P-2",
			"RELATED-TRACE-ITEM-REF",
			"BGCOLOR",
			"SEQUENCE-COUNTER-JUMP-WIDTH",
			"OFFSET-TIME-DOMAIN-REF",
			"REQUESTABLE",
			"ASSIGNED-LIN-SLAVE-CONFIG-REF",
			"DISPLAY-IDENTIFIER",
			"TRIGGER-I-PDU-SEND-CONDITIONS",
			"SHORT-NAME-FRAGMENTS",
			"MESSAGE-TYPE",
			"SESSION-HANDLING-SR",
			"SIZE-OF-ARRAY-LENGTH-FIELDS",
			"SIZE-OF-STRUCT-LENGTH-FIELDS",
			"SIZE-OF-UNION-LENGTH-FIELDS",
			"CS-ERROR-REACTION"
		};

		public SchemaConverter422To421(SchemaConverterInput input) : base(input)
		{
		}

		protected override string GetSchemaLocation()
		{
			return "http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd";
		}

		protected override void RecurseElements(XElement element)
		{
			// Checked before anything else; after removal the method returns at once, so none of
			// the later rules or the recursion touch the removed subtree.
			if (elementNamesToRemove.Contains(element.Name.LocalName))
			{
				RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
					String.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
				element.Remove();
				return;
			}

			bool skipChildElements;
			XAttribute baseAttribute;
			XElement shortNameElement;

			// References to foreign or model objects are exempt from the identifier checks; every
			// other element has its BASE attribute and SHORT-NAME child tested.
			switch (element.Name.LocalName)
			{
				case "FOREIGN-MODEL-REFERENCE":
				case "MODEL-OBJECT-REFERENCE":
					break;
				default:
					baseAttribute = element.AttributeNamed("BASE");
					if (baseAttribute != null && !rxIdentifier421.IsMatch(baseAttribute.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0AttributeFrom1ElementValue2DoesNotMatchPattern3,
								baseAttribute.Name.LocalName, element.Name.LocalName, baseAttribute.Value, identifier421), element));
						// Only the attribute goes; the element stays and processing continues.
						baseAttribute.Remove();
					}
					shortNameElement = element.ElementNamed("SHORT-NAME");
					if (shortNameElement != null && !rxIdentifier421.IsMatch(shortNameElement.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementShortNameValue2DoesNotMatchPattern3,
								element.Name.LocalName, element.Parent.Name.LocalName, shortNameElement.Value, identifier421), element));
						// A SHORT-NAME that fails the pattern removes the owning element, not just
						// the name, and ends processing of that subtree.
						element.Remove();
						return;
					}
					break;
			}

			// Drops child elements and attributes these elements may carry in 4.2.2 but not in
			// 4.2.1. This runs before the recursion, so, for example, the FT children of an FT are
			// gone before they would be visited themselves.
			switch(element.Name.LocalName)
			{
				case "CAN-NM-NODE":
					RemoveElementsNamed(this, element, "NM-CAR-WAKE-UP-FILTER-ENABLED");
					RemoveElementsNamed(this, element, "NM-CAR-WAKE-UP-RX-ENABLED");
					break;

				case "E":
					RemoveElementsNamed(this, element, "TT");
					break;

				case "ETHERNET-COMMUNICATION-CONNECTOR":
					RemoveElementsNamed(this, element, "PNC-FILTER-DATA-MASK");
					break;

				case "LIN-SLAVE-CONFIG":
					RemoveElementsNamed(this, element, "IDENT");
					RemoveElementsNamed(this, element, "LIN-ERROR-RESPONSE");
					RemoveElementsNamed(this, element, "PROTOCOL-VERSION");
					break;

				case "PNC-MAPPING":
					RemoveElementsNamed(this, element, "SHORT-LABEL");
					break;

				case "TRANSFORMER-HARD-ERROR-EVENT":
					RemoveElementsNamed(this, element, "TRIGGER-IREF");
					break;

				case "XREF":
					RemoveAttributesNamed(this, element, "RESOLUTION-POLICY");
					break;

				case "ROW":
					RemoveAttributesNamed(this, element, "SI");
					RemoveAttributesNamed(this, element, "VIEW");
					RemoveAttributesNamed(this, element, "BREAK");
					RemoveAttributesNamed(this, element, "KEEP-WITH-PREVIOUS");
					break;

				case "FT":
					// This is the same L attribute that SchemaConverter421To422 adds to FT
					// children of L-1 and L-2.
					RemoveAttributesNamed(this, element, "L");
					RemoveElementsNamed(this, element, "BR");
					RemoveElementsNamed(this, element, "FT");
					RemoveElementsNamed(this, element, "TRACE-REF");
					RemoveElementsNamed(this, element, "XREF");
					RemoveElementsNamed(this, element, "XREF-TARGET");
					RemoveElementsNamed(this, element, "IE");
					RemoveElementsNamed(this, element, "STD");
					RemoveElementsNamed(this, element, "XDOC");
					RemoveElementsNamed(this, element, "XFILE");
					break;
			}

			// For reference elements, the matching list of 4.2.2-only subtypes is passed to
			// RemoveIfDestValueInArray, and its returned flag decides whether descent stops here.
			skipChildElements = false;
			switch (element.Name.LocalName)
			{
				case "EVALUATED-ELEMENT-REF":
					skipChildElements = RemoveIfDestValueInArray(this, element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
					break;

				case "FIBEX-ELEMENT-REF":
					skipChildElements = RemoveIfDestValueInArray(this, element, new_FIBEX_ELEMENT__SUBTYPES_ENUM);
					break;

				case "IDENTIFIABLE-REF":
				case "ELEMENT-REF":
				case "SOURCE-ELEMENT-REF":
					skipChildElements = RemoveIfDestValueInArray(this, element, new_IDENTIFIABLE__SUBTYPES_ENUM);
					break;

				case "ACL-OBJECT-CLASS":
				case "GLOBAL-ELEMENT":
					// Compared against element.Value, the concatenated text of the element; for
					// example, a GLOBAL-ELEMENT reading LIN-SLAVE-CONFIG-IDENT is removed.
					if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
								element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
						element.Remove();
						skipChildElements = true;
					}
					break;

				case "FIRST-ELEMENT-REF":
				case "SECOND-ELEMENT-REF":
				case "REFERRABLE-REF":
				case "OBJECT-REF":
				case "VALUE-REF":
				case "LC-OBJECT-REF":
				case "USE-INSTEAD-REF":
				case "SDX-REF":
					skipChildElements = RemoveIfDestValueInArray(this, element, new_REFERRABLE__SUBTYPES_ENUM);
					break;

				case "DATA-TYPE-POLICY":
					if (new_DATA_TYPE_POLICY_ENUM__SIMPLE.Contains(element.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
								element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
						element.Remove();
						skipChildElements = true;
					}
					break;

				case "VENDOR-API-INFIX":
				case "LITERAL-PREFIX":
				case "TARGET-CATEGORY":
				case "ROLE":
				case "TASK":
				case "RULE":
				case "ELEMENT-ROLE":
				case "PREFIX":
				case "OPTION":
				case "SW-INTERPOLATION-METHOD":
				case "SW-RECORD-LAYOUT-COMPONENT":
					// These elements hold identifiers in their text; a value such as MY__ROLE
					// fails the pattern and the element is removed.
					if (!rxIdentifier421.IsMatch(element.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
								element.Name.LocalName, element.Parent.Name.LocalName, element.Value, identifier421), element));
						element.Remove();
						skipChildElements = true;
					}
					break;

				case "SHORT-LABEL":
					switch (element.Parent.Name.LocalName)
					{
						case "ALIAS-NAME-ASSIGNMENT":
						case "AUTOSAR-ENGINEERING-OBJECT":
						case "ARTIFACT-DESCRIPTOR":
						case "ENGINEERING-OBJECT":
						case "GRAPHIC":
							break;
						default:
							if (!rxIdentifier421.IsMatch(element.Value))
							{
								RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
									String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
										element.Name.LocalName, element.Parent.Name.LocalName, element.Value, identifier421), element));
								element.Remove();
								skipChildElements = true;
							}
							break;
					}
					break;

				case "APPLICATION-RULE-BASED-VALUE-SPECIFICATION":
				case "APPLICATION-VALUE-SPECIFICATION":
				case "MC-SW-EMULATION-METHOD-SUPPORT":
					// Only the CATEGORY child is removed here, and the container is kept. These
					// parents are also exempt in the CATEGORY case, so a surviving CATEGORY child
					// isn't tested again against the stricter category pattern when the recursion
					// reaches it.
					XElement categoryElement = element.ElementNamed("CATEGORY");
					if (categoryElement != null && !rxIdentifier421.IsMatch(categoryElement.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
								categoryElement.Name.LocalName, element.Name.LocalName, categoryElement.Value, identifier421), element));
						categoryElement.Remove();
					}
					break;

				// ECUC-ENUMERATION-PARAM-DEF, MEMORY-SECTION and SW-DATA-DEF-PROPS-CONDITIONAL
				// follow the same scheme for their DEFAULT-VALUE, SYMBOL and MC-FUNCTION child.
				case "ECUC-ENUMERATION-PARAM-DEF":
					XElement defaultValueElement = element.ElementNamed("DEFAULT-VALUE");
					if (defaultValueElement != null && !rxIdentifier421.IsMatch(defaultValueElement.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
								defaultValueElement.Name.LocalName, element.Name.LocalName, defaultValueElement.Value, identifier421), element));
						defaultValueElement.Remove();
					}
					break;

				case "MEMORY-SECTION":
					XElement symbolElement = element.ElementNamed("SYMBOL");
					if (symbolElement != null && !rxIdentifier421.IsMatch(symbolElement.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
								symbolElement.Name.LocalName, element.Name.LocalName, symbolElement.Value, identifier421), element));
						symbolElement.Remove();
					}
					break;

				case "SW-DATA-DEF-PROPS-CONDITIONAL":
					XElement mcFunctionElement = element.ElementNamed("MC-FUNCTION");
					if (mcFunctionElement != null && !rxIdentifier421.IsMatch(mcFunctionElement.Value))
					{
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
							String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
								mcFunctionElement.Name.LocalName, element.Name.LocalName, mcFunctionElement.Value, identifier421), element));
						mcFunctionElement.Remove();
					}
					break;

				// Any other CATEGORY must match the uppercase category pattern; for example, a
				// value such as Calibration under a parent not listed here removes the element.
				case "CATEGORY":
					switch (element.Parent.Name.LocalName)
					{
						case "APPLICATION-RULE-BASED-VALUE-SPECIFICATION":
						case "APPLICATION-VALUE-SPECIFICATION":
						case "BUILD-ACTION-IO-ELEMENT":
						case "END-TO-END-PROFILE":
						case "ENGINEERING-OBJECT":
						case "SW-RECORD-LAYOUT-V":
						case "AUTOSAR-ENGINEERING-OBJECT":
						case "ARTIFACT-DESCRIPTOR":
						case "GRAPHIC":
						case "MC-SW-EMULATION-METHOD-SUPPORT":
						case "RULE-BASED-AXIS-CONT":
						case "SW-AXIS-CONT":
						case "SW-CALPRM-AXIS":
						case "SW-RECORD-LAYOUT-GROUP":
							break;
						default:
							if (!rxCategory421.IsMatch(element.Value))
							{
								RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
									String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
										element.Name.LocalName, element.Parent.Name.LocalName, element.Value, category421), element));
								element.Remove();
								skipChildElements = true;
							}
							break;
					}
					break;
			}

			// Nothing below a removed element is visited, and the value rewrites that follow apply
			// only to elements still in the tree.
			if (skipChildElements)
			{
				return;
			}

			switch (element.Name.LocalName)
			{
				case "ACCESS-PERMISSION-VALIDITY":	// Handling known typo in to update from 4.2.1 to Autosar 4.2.2
					if (element.Value == "ACCESS-PERMISSION-SERVICE-CLASS")
					{
						RegisterChange(ChangeType.NonBreaking, null);
						element.Value = "ACCES-PERRMISSION-SERVICE-CLASS";
					}
					break;

				case "PHYSICAL-LAYER-TYPE":	// Handling known typo in to update from 4.2.1 to Autosar 4.2.2
					if (element.Value == "X-MII")
					{
						RegisterChange(ChangeType.NonBreaking, null);
						element.Value = "X-MMI";
					}
					break;
			}

			// A snapshot of the children is taken because the recursive calls may remove children
			// while they are being walked.
			foreach (var childElement in element.Elements().ToList())
			{
				RecurseElements(childElement);
			}
		}
	}
}
