/*
 * Converts an AUTOSAR 4.0.3 XML tree to the 4.0.2 schema by walking it depth-first and editing it
 * in place. For each element, RecurseElements first drops the whole element if its local name
 * appears in the removal set. Otherwise it strips attributes and parent-specific children, then
 * checks enumerated values and reference targets against the arrays of values that are new in
 * 4.0.3, removing or rewriting matches. Last, it rewrites some DEST attributes and descends into a
 * snapshot of the children. Deletions made directly here are reported as Breaking changes with a
 * warning, and value rewrites as NonBreaking changes with an info message, through the base
 * class's RegisterChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
	/// <summary>
	/// 403 to 402 schema converter
	/// </summary>
	internal class SchemaConverter403To402 : AbstractAutosar4SchemaConverter
	{
		// candidates for AtpBlueprint__SUBTYPES-ENUM, AtpBlueprint.
		private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[] { "AR-PACKAGE", "ALIAS-NAME-SET", "APPLICATION-ARRAY-DATA-TYPE", "APPLICATION-COMPOSITE-DATA-TYPE", "APPLICATION-DATA-TYPE", "APPLICATION-PRIMITIVE-DATA-TYPE", "APPLICATION-RECORD-DATA-TYPE", "APPLICATION-SW-COMPONENT-TYPE", "ATOMIC-SW-COMPONENT-TYPE", "BSW-MODULE-DESCRIPTION", "BSW-MODULE-ENTRY", "COMPLEX-DEVICE-DRIVER-SW-COMPONENT-TYPE", "COMPOSITION-SW-COMPONENT-TYPE", "COMPU-METHOD", "DATA-CONSTR", "DATA-TYPE-MAPPING-SET", "ECU-ABSTRACTION-SW-COMPONENT-TYPE", "ECUC-DEFINITION-COLLECTION", "ECUC-MODULE-DEF", "FLAT-MAP", "IMPLEMENTATION-DATA-TYPE", "MODE-DECLARATION-GROUP", "NV-BLOCK-SW-COMPONENT-TYPE", "PARAMETER-SW-COMPONENT-TYPE", "SENSOR-ACTUATOR-SW-COMPONENT-TYPE", "SERVICE-PROXY-SW-COMPONENT-TYPE", "SERVICE-SW-COMPONENT-TYPE", "SW-BASE-TYPE", "SW-COMPONENT-TYPE" };

		// candidates for Blueprintable__SUBTYPES-ENUM, Blueprintable.
		private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[] { "AR-PACKAGE", "ALIAS-NAME-SET", "APPLICATION-ARRAY-DATA-TYPE", "APPLICATION-COMPOSITE-DATA-TYPE", "APPLICATION-DATA-TYPE", "APPLICATION-PRIMITIVE-DATA-TYPE", "APPLICATION-RECORD-DATA-TYPE", "APPLICATION-SW-COMPONENT-TYPE", "ATOMIC-SW-COMPONENT-TYPE", "BSW-MODULE-DESCRIPTION", "BSW-MODULE-ENTRY", "COMPLEX-DEVICE-DRIVER-SW-COMPONENT-TYPE", "COMPOSITION-SW-COMPONENT-TYPE", "COMPU-METHOD", "DATA-CONSTR", "DATA-TYPE-MAPPING-SET", "ECU-ABSTRACTION-SW-COMPONENT-TYPE", "ECUC-DEFINITION-COLLECTION", "ECUC-MODULE-DEF", "FLAT-MAP", "IMPLEMENTATION-DATA-TYPE", "MODE-DECLARATION-GROUP", "NV-BLOCK-SW-COMPONENT-TYPE", "PARAMETER-SW-COMPONENT-TYPE", "SENSOR-ACTUATOR-SW-COMPONENT-TYPE", "SERVICE-PROXY-SW-COMPONENT-TYPE", "SERVICE-SW-COMPONENT-TYPE", "SW-BASE-TYPE", "SW-COMPONENT-TYPE" };

		// candidates for Feature__SUBTYPES-ENUM, Feature.
		private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = new string[] { "ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT", "BACKGROUND-EVENT", "DATA-RECEIVE-ERROR-EVENT", "DATA-RECEIVED-EVENT", "DATA-SEND-COMPLETED-EVENT", "DATA-WRITE-COMPLETED-EVENT", "EXTERNAL-TRIGGER-OCCURRED-EVENT", "INTERNAL-TRIGGER-OCCURRED-EVENT", "MODE-SWITCHED-ACK-EVENT", "OPERATION-INVOKED-EVENT", "PER-INSTANCE-MEMORY", "RTE-EVENT", "RUNNABLE-ENTITY", "SWC-MODE-SWITCH-EVENT", "SWC-SERVICE-DEPENDENCY", "TIMING-EVENT" };

		// candidates for CollectableElement__SUBTYPES-ENUM, CollectableElement.
		private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[] { "FLEXRAY-AR-TP-CONFIG", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU" };

		// candidates for Fibex__SUBTYPES-ENUM, Fibex.
		private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = new string[] { "FLEXRAY-AR-TP-CONFIG", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU" };

		// candidates for IPdu__SUBTYPES-ENUM, IPdu.
		private readonly string[] new_I_PDU__SUBTYPES_ENUM = new string[] { "USER-DEFINED-I-PDU" };

		// candidates for Identifiable__SUBTYPES-ENUM, Identifiable.
		private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[] { "AGE-CONSTRAINT", "AUTOSAR-OPERATION-ARGUMENT-INSTANCE", "AUTOSAR-VARIABLE-INSTANCE", "BSW-MGR-NEEDS", "EXECUTION-TIME-CONSTRAINT", "FLEXRAY-AR-TP-CONFIG", "FLEXRAY-AR-TP-NODE", "TD-EVENT-COMPLEX", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU" };

		// candidates for Pdu__SUBTYPES-ENUM, Pdu.
		private readonly string[] new_PDU__SUBTYPES_ENUM = new string[] { "USER-DEFINED-I-PDU", "USER-DEFINED-PDU" };

		// candidates for Referrable__SUBTYPES-ENUM, Referrable.
		private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[] { "AGE-CONSTRAINT", "AUTOSAR-OPERATION-ARGUMENT-INSTANCE", "AUTOSAR-VARIABLE-INSTANCE", "BSW-MGR-NEEDS", "BSW-SCHEDULER-NAME-PREFIX", "EXECUTION-TIME-CONSTRAINT", "FLEXRAY-AR-TP-CONFIG", "FLEXRAY-AR-TP-NODE", "HW-DESCRIPTION-ENTITY", "IMPLEMENTATION-PROPS", "SECTION-NAME-PREFIX", "SYMBOL-PROPS", "TD-EVENT-COMPLEX", "TRACE-REFERRABLE", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU" };

		// candidates for TimingDescriptionEvent__SUBTYPES-ENUM, TimingDescriptionEvent.
		private readonly string[] new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM = new string[] { "TD-EVENT-COMPLEX" };

		// candidates for CALPRM_AXIS_CATEGORY_ENUM__SIMPLE, CALPRM-AXIS-CATEGORY-ENUM.
		private readonly string[] new_CALPRM_AXIS_CATEGORY_ENUM__SIMPLE = new string[] { "COM_AXIS", "CURVE_AXIS", "FIX_AXIS", "RES_AXIS", "STD_AXIS" };

		// candidates for ECUC_CONFIGURATION_VARIANT_ENUM__SIMPLE, ECUC-CONFIGURATION-VARIANT-ENUM.
		private readonly string[] new_ECUC_CONFIGURATION_VARIANT_ENUM__SIMPLE = new string[] { "VARIANT-POST-BUILD-LOADABLE", "VARIANT-POST-BUILD-SELECTABLE" };

		// candidates for HANDLE_OUT_OF_RANGE_ENUM__SIMPLE, HANDLE-OUT-OF-RANGE-ENUM.
		private readonly string[] new_HANDLE_OUT_OF_RANGE_ENUM__SIMPLE = new string[] { "EXTERNAL-REPLACEMENT" };

		// candidates for TRANSFER_PROPERTY_ENUM__SIMPLE, TRANSFER-PROPERTY-ENUM.
		private readonly string[] new_TRANSFER_PROPERTY_ENUM__SIMPLE = new string[] { "TRIGGERED-ON-CHANGE-WITHOUT-REPETITION", "TRIGGERED-WITHOUT-REPETITION" };

		// candidates for Traceable__SUBTYPES-ENUM, Traceable.
		private readonly string[] new_TRACEABLE__SUBTYPES_ENUM = new string[] { "AGE-CONSTRAINT", "ARBITRARY-EVENT-TRIGGERING", "BURST-PATTERN-EVENT-TRIGGERING", "CONCRETE-PATTERN-EVENT-TRIGGERING", "EVENT-TRIGGERING-CONSTRAINT", "EXECUTION-ORDER-CONSTRAINT", "EXECUTION-TIME-CONSTRAINT", "LATENCY-TIMING-CONSTRAINT", "OFFSET-TIMING-CONSTRAINT", "PERIODIC-EVENT-TRIGGERING", "SPORADIC-EVENT-TRIGGERING", "SYNCHRONIZATION-TIMING-CONSTRAINT", "TIMING-CONSTRAINT" };

		// candidates for removal, element names are in v4.0.3 and not in v4.0.2
		private readonly HashSet<string> elementNamesToRemove = new HashSet<string> { "REQUIRES-INDEX", "SYSC-STRING-REF", "OCCURRENCE-EXPRESSION", "FLEXRAY-AR-TP-CONFIG", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU", "BLUEPRINT-MAPPING", "SCHEDULER-NAME-PREFIXS", "ENHANCED-MODE-API", "BSW-MODULE-DOCUMENTATIONS", "SCHEDULER-NAME-PREFIX-REF", "PATTERN-JITTER", "PATTERN-PERIOD", "MIN-NUMBER-OF-OCCURRENCES", "PNC-WAKEUP-CAN-ID", "PNC-WAKEUP-CAN-ID-EXTENDED", "PNC-WAKEUP-CAN-ID-MASK", "PNC-WAKEUP-DATA-MASK", "PNC-WAKEUP-DLC", "RX-IDENTIFIER-RANGE", "TA-TYPE", "PNC-GATEWAY-TYPE", "CONSTR-LEVEL", "SUB-ELEMENT-MAPPINGS", "INHIBITING-SECONDARY-FID-REFS", "COM-ENABLE-MDT-FOR-CYCLIC-TRANSMISSION", "ECUC-QUERY-STRING-REF", "API-SERVICE-PREFIX", "NM-CAR-WAKE-UP-BIT-POSITION", "NM-CAR-WAKE-UP-FILTER-ENABLED", "NM-CAR-WAKE-UP-FILTER-NODE-ID", "NM-CAR-WAKE-UP-RX-ENABLED", "NM-REPEAT-MESSAGE-BIT-ENABLE", "PDUR-TP-CHUNK-SIZE", "I-SIGNAL-PROPS", "SYMBOL-PROPS", "TYPE-EMITTER", "ABBR-NAME", "DROP-NOT-REQUESTED-NAD", "EXECUTABLE-ENTITY-REFS", "PREFIX-REF", "ON-TRANSITION-VALUE", "NM-ACTIVE-COORDINATOR", "NM-GLOBAL-COORDINATOR-TIME", "USED-SECONDARY-FID-REFS", "NV-PROVIDE-COM-SPEC", "SERVICE-KIND", "EXTERNAL-REPLACEMENT-REF", "HANDLE-OUT-OF-RANGE-STATUS", "SECTION-NAME-PREFIXS", "INCLUDED-MODE-DECLARATION-GROUP-SETS", "CONTROLLED-HW-ELEMENT-REF", "PNC-VECTOR-LENGTH", "PNC-VECTOR-OFFSET", "PNC-MAPPINGS", "ENTRY-MODE-DECLARATION-REF", "EXIT-MODE-DECLARATION-REF", "TD-EVENT-COMPLEX", "AGE-CONSTRAINT", "EXECUTION-TIME-CONSTRAINT", "MODE-DRIVEN-FALSE-CONDITIONS", "MODE-DRIVEN-TRUE-CONDITIONS", "SCOPE", "BLUEPRINT-CONDITION", "SHORT-NAME-PATTERN" };

		/// <summary>
		/// Create a new instance of the <see cref="SchemaConverter403To402"/> class.
		/// </summary>
		/// <param name="input">converter input</param>
		public SchemaConverter403To402(SchemaConverterInput input) : base(input)
		{
		}

		/// <inheritdoc/>
		protected override string GetSchemaLocation()
		{
			// Returns the namespace followed by the 4.0.2 schema file name, separated by a space.
			return "http://autosar.org/schema/r4.0 AUTOSAR_4-0-2.xsd";
		}

		/// <inheritdoc/>
		protected override void RecurseElements(XElement element)
		{
			// remove any known v4.0.3 attribute/element which is not supported in v4.0.2, generate a warning and skip the element.

			if (elementNamesToRemove.Contains(element.Name.LocalName))
			{
				// The warning names the removed element and its parent. It is registered before
				// Remove because a detached XElement has a null Parent.
				RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
				// The match is on local name only, so a name in the set is removed at any depth
				// and under any parent.
				element.Remove();
				// Returning here means the descendants of a removed element are neither edited nor
				// reported, so removing a whole USER-DEFINED-PDU subtree yields a single warning.
				return;
			}

			// These attribute removals run on every element that survived the removal set, before
			// any name-specific handling, so they apply at every depth of the tree.
			RemoveAttributesNamed(element, "BLUEPRINT-VALUE");
			RemoveAttributesNamed(element, "INDEX");
			RemoveAttributesNamed(element, "NAME-PATTERN");
			RemoveAttributesNamed(element, "SHOW-RESOURCE-CATEGORY");

			// Prunes children that 4.0.2 does not allow under this particular parent. Unlike the
			// global removal set, a name such as INDEX or SYMBOL is only removed under the parents
			// listed here. Because this happens before the child walk at the end, the pruned
			// children are never visited.
			switch (element.Name.LocalName)
			{
				// Several cases share one body through fall-through labels, so AR-PACKAGE and
				// CLIENT-SERVER-OPERATION both lose VARIATION-POINT.
				case "AR-PACKAGE":
				case "CLIENT-SERVER-OPERATION":
					RemoveElementsNamed(element, "VARIATION-POINT");

					break;
				case "BSW-INTERNAL-BEHAVIOR":
					RemoveElementsNamed(element, "SERVICE-DEPENDENCYS");
					RemoveElementsNamed(element, "PER-INSTANCE-PARAMETERS");

					break;
				case "BSW-INTERNAL-TRIGGERING-POINT":
				case "INTERNAL-TRIGGERING-POINT":
				case "TRIGGER":
					RemoveElementsNamed(element, "SW-IMPL-POLICY");

					break;
				case "SERVICE-ITEMS":
					RemoveElementsNamed(element, "BSW-MGR-NEEDS");

					break;
				case "COMPU-SCALE":
					RemoveElementsNamed(element, "VARIATION-POINT");
					RemoveElementsNamed(element, "SYMBOL");

					break;
				case "ECUC-INSTANCE-REFERENCE-VALUE":
				case "ECUC-REFERENCE-VALUE":
					RemoveElementsNamed(element, "ANNOTATIONS");
					RemoveElementsNamed(element, "INDEX");

					break;
				case "END-TO-END-PROTECTION-VARIABLE-PROTOTYPE":
					RemoveElementsNamed(element, "SHORT-LABEL");

					break;
				case "FLAT-INSTANCE-DESCRIPTOR":
					RemoveElementsNamed(element, "ROLE");
					RemoveElementsNamed(element, "SW-DATA-DEF-PROPS");

					break;
				case "I-SIGNAL-PORT":
					RemoveElementsNamed(element, "DATA-FILTER");

					break;
				case "LIN-TP-CONNECTION":
					RemoveElementsNamed(element, "TIMEOUT-AS");
					RemoveElementsNamed(element, "TIMEOUT-CR");
					RemoveElementsNamed(element, "TIMEOUT-CS");

					break;
				case "MEMORY-SECTION":
					RemoveElementsNamed(element, "SYMBOL");

					break;
				case "MODE-DECLARATION":
					RemoveElementsNamed(element, "VALUE");

					break;
				case "MODE-DECLARATION-GROUP-PROTOTYPE":
					RemoveElementsNamed(element, "SW-CALIBRATION-ACCESS");

					break;
				case "MODE-SWITCH-INTERFACE":
					// This case reaches one level deeper: SW-CALIBRATION-ACCESS is pruned inside
					// each MODE-GROUP child. The query is copied with ToList so the children can
					// be edited while looping.
					foreach (XElement modeGroup in element.Elements().Where(e => e.Name.LocalName == "MODE-GROUP").ToList())
					{
						RemoveElementsNamed(modeGroup, "SW-CALIBRATION-ACCESS");
					}

					break;
				// All three network-management node kinds lose the same NM-PASSIVE-MODE-ENABLED
				// child.
				case "CAN-NM-NODE":
				case "UDP-NM-NODE":
				case "FLEXRAY-NM-NODE":
					RemoveElementsNamed(element, "NM-PASSIVE-MODE-ENABLED");

					break;
				case "PER-INSTANCE-MEMORY":
					RemoveElementsNamed(element, "SW-DATA-DEF-PROPS");

					break;
				case "QUEUED-RECEIVER-COM-SPEC":
				case "NONQUEUED-RECEIVER-COM-SPEC":
					RemoveElementsNamed(element, "MAX-DELTA-COUNTER-INIT");

					break;
				case "RUNNABLE-ENTITY":
					RemoveElementsNamed(element, "ARGUMENTS");

					break;
				case "RETURN-TYPE":
				case "SW-SERVICE-ARG":
					RemoveElementsNamed(element, "DIRECTION");

					break;
				case "SWC-SERVICE-DEPENDENCY":
					// BSW-MGR-NEEDS is pruned from inside each SERVICE-NEEDS child, whereas under
					// SERVICE-ITEMS it is a direct child and is removed at that level.
					foreach (XElement bswMgrNeed in element.Elements().Where(e => e.Name.LocalName == "SERVICE-NEEDS").ToList())
					{
						RemoveElementsNamed(bswMgrNeed, "BSW-MGR-NEEDS");
					}

					break;
				case "SWC-TIMING":
					RemoveElementsNamed(element, "BEHAVIOR-REF");

					break;
				// OFFSET-TIMING-CONSTRAINT also has a case in the next switch. The two switches
				// are independent, so such an element first loses TRACE-REFS and then has its
				// SOURCE-REF and TARGET-REF children checked.
				case "LATENCY-TIMING-CONSTRAINT":
				case "PERIODIC-EVENT-TRIGGERING":
				case "SPORADIC-EVENT-TRIGGERING":
				case "OFFSET-TIMING-CONSTRAINT":
				case "ARBITRARY-EVENT-TRIGGERING":
				case "EXECUTION-ORDER-CONSTRAINT":
				case "BURST-PATTERN-EVENT-TRIGGERING":
				case "CONCRETE-PATTERN-EVENT-TRIGGERING":
				case "SYNCHRONIZATION-TIMING-CONSTRAINT":
					RemoveElementsNamed(element, "TRACE-REFS");

					break;
				case "ECUC-ADD-INFO-PARAM-VALUE":
				case "ECUC-TEXTUAL-PARAM-VALUE":
				case "ECUC-NUMERICAL-PARAM-VALUE":
					RemoveElementsNamed(element, "INDEX");

					break;
			}

			// attribute and element names are same in schema v4.0.2/v4.0.3 but values got changed, so elements with values unknown in v4.0.2 are removed or modified.

			bool ignoreChildren = false;
			// These element names exist in both schema versions, but some of their values do not.
			// ignoreChildren is set when the current element itself is gone, so the DEST rewrite
			// and recursion below are skipped for it.
			switch (element.Name.LocalName)
			{
				case "BLUEPRINT-REF":
					// The boolean returned by RemoveIfDestValueInArray becomes ignoreChildren, so
					// a true result stops all further processing of this element.
					ignoreChildren = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);

					break;
				case "DERIVED-OBJECT-REF":
					ignoreChildren = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);

					break;
				case "FEATURE-IREF":
				case "VALUE-IREF":
				case "UPSTREAM-REFERENCE-IREF":
				case "ECU-EXTRACT-REFERENCE-IREF":
					// For these container elements only the listed children are checked. The
					// result is discarded because the container itself stays, and any surviving
					// children are still visited by the recursion at the end.
					foreach (XElement valueChild in element.Elements().Where(e => e.Name.LocalName == "CONTEXT-ELEMENT-REF" || e.Name.LocalName == "TARGET-REF").ToList())
					{
						RemoveIfDestValueInArray(valueChild, new_ATP_FEATURE__SUBTYPES_ENUM);
					}

					break;
				case "ELEMENT-REFS":
					// ELEMENT-REFS and EVALUATED-ELEMENT-REFS check their item children against
					// the same collectable-element list.
					foreach (XElement elemChild in element.Elements().Where(e => e.Name.LocalName == "ELEMENT-REF").ToList())
					{
						RemoveIfDestValueInArray(elemChild, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
					}

					break;
				case "EVALUATED-ELEMENT-REFS":
					foreach (XElement evalChild in element.Elements().Where(e => e.Name.LocalName == "EVALUATED-ELEMENT-REF").ToList())
					{
						RemoveIfDestValueInArray(evalChild, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
					}

					break;
				case "FIBEX-ELEMENT-REF-CONDITIONAL":
					foreach (XElement fibexRefChild in element.Elements().Where(e => e.Name.LocalName == "FIBEX-ELEMENT-REF").ToList())
					{
						RemoveIfDestValueInArray(fibexRefChild, new_FIBEX_ELEMENT__SUBTYPES_ENUM);
					}

					break;
				case "TP-SDU-REF":
				case "DIRECT-TP-SDU-REF":
				case "REVERSED-TP-SDU-REF":
				case "LIN-TP-N-SDU-REF":
					// The four transport SDU reference kinds are checked against the single-entry
					// I-PDU list, and a true result skips the rest of this element.
					ignoreChildren = RemoveIfDestValueInArray(element, new_I_PDU__SUBTYPES_ENUM);

					break;
				case "TD-EVENT-I-PDU":
					// Here the I-PDU-REF children are checked against the I-PDU list, whereas
					// under PDU-TRIGGERING the same child name is checked against the wider PDU
					// list.
					foreach (XElement tdPduChild in element.Elements().Where(e => e.Name.LocalName == "I-PDU-REF").ToList())
					{
						RemoveIfDestValueInArray(tdPduChild, new_I_PDU__SUBTYPES_ENUM);
					}

					break;
				case "IDENTIFIABLE-REF":
				case "VALUE-REF":
					ignoreChildren = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);

					break;
				case "PDU-REF":
					ignoreChildren = RemoveIfDestValueInArray(element, new_PDU__SUBTYPES_ENUM);

					break;
				case "PDU-TRIGGERING":
					foreach (XElement iPduRefChild in element.Elements().Where(e => e.Name.LocalName == "I-PDU-REF").ToList())
					{
						RemoveIfDestValueInArray(iPduRefChild, new_PDU__SUBTYPES_ENUM);
					}

					break;
				case "GLOBAL-ELEMENTS":
					foreach (XElement globalChild in element.Elements().Where(e => e.Name.LocalName == "GLOBAL-ELEMENT").ToList())
					{
						// A GLOBAL-ELEMENT is compared by its text content, not through
						// RemoveIfDestValueInArray. For example, a value of SYMBOL-PROPS removes
						// that child with a warning that quotes the value and is attached to the
						// parent GLOBAL-ELEMENTS.
						if (new_REFERRABLE__SUBTYPES_ENUM.Contains(globalChild.Value))
						{
							RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, globalChild.Name.LocalName, element.Name.LocalName, globalChild.Value), element));
							globalChild.Remove();
						}
					}

					break;
				case "REFERRABLE-REF":
				case "SDX-REF":
					ignoreChildren = RemoveIfDestValueInArray(element, new_REFERRABLE__SUBTYPES_ENUM);

					break;
				case "STIMULUS-REF":
				case "RESPONSE-REF":
				case "EVENT-REF":
					RemoveIfDestValueInArray(element, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);

					break;
				case "OFFSET-TIMING-CONSTRAINT":
					foreach (XElement offsetChild in element.Elements().Where(e => e.Name.LocalName == "SOURCE-REF" || e.Name.LocalName == "TARGET-REF").ToList())
					{
						RemoveIfDestValueInArray(offsetChild, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
					}

					break;
				case "SW-AXIS-CONT":
					foreach (XElement elemCategoryChild in element.Elements().Where(e => e.Name.LocalName == "CATEGORY").ToList())
					{
						// The pattern accepts a letter followed by letters, digits, or single
						// underscores that are each followed by a letter or digit, plus an
						// optional trailing underscore. For example, FIX_AXIS and COM_AXIS_ pass,
						// while STD-AXIS and A__B fail and that CATEGORY is removed.
						Regex validate = new Regex(@"^([a-zA-Z]([a-zA-Z0-9]|_[a-zA-Z0-9])*_?)$");
						if (!validate.IsMatch(elemCategoryChild.Value))
						{
							RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, elemCategoryChild.Name.LocalName, element.Name.LocalName, elemCategoryChild.Value, @"[a-zA-Z]([a-zA-Z0-9]|_[a-zA-Z0-9])*_?"), element));
							elemCategoryChild.Remove();
						}
					}

					break;
				case "SW-CALPRM-AXIS":
					// CATEGORY
					foreach (XElement curveAxisChild in element.Elements().Where(e => e.Name.LocalName == "CATEGORY").ToList())
					{
						// Only categories listed in the CALPRM axis array are rewritten, by
						// turning each underscore into a hyphen; for example, STD_AXIS becomes
						// STD-AXIS. Other values are left unchanged.
						if (new_CALPRM_AXIS_CATEGORY_ENUM__SIMPLE.Contains(curveAxisChild.Value))
						{
							String modified = curveAxisChild.Value.Replace('_', '-');
							// The change is registered before the assignment so that the message
							// still carries the old value next to the new one.
							RegisterChange(ChangeType.NonBreaking, AutosarSerializerMessages.SchemaConverterInfoMessage(string.Format(Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern, curveAxisChild.Name.LocalName, element.Name.LocalName, curveAxisChild.Value, modified), element));
							curveAxisChild.Value = modified;
						}
					}

					break;
				case "AUDIENCES":
					// AUDIENCE
					foreach (XElement audienceChild in element.Elements().Where(e => e.Name.LocalName == "AUDIENCE").ToList())
					{
						// Only the exact text AFTERMARKET is rewritten, to the spelling AFTERMAKET
						// written here. Other audience values pass through unchanged.
						if (audienceChild.Value == "AFTERMARKET")
						{
							RegisterChange(ChangeType.NonBreaking, AutosarSerializerMessages.SchemaConverterInfoMessage(string.Format(Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern, audienceChild.Name.LocalName, element.Name.LocalName, audienceChild.Value, @"AFTERMAKET"), element));
							audienceChild.Value = "AFTERMAKET";
						}
					}

					break;
				case "IMPLEMENTATION-CONFIG-VARIANT":
				case "CONFIG-VARIANT":
				case "SUPPORTED-CONFIG-VARIANT":
					// remove for VARIANT-POST-BUILD-LOADABLE and VARIANT-POST-BUILD-SELECTABLE
					if (new_ECUC_CONFIGURATION_VARIANT_ENUM__SIMPLE.Contains(element.Value))
					{
						// The element's own text is compared. A match removes the whole element,
						// and the message takes the parent name before Remove detaches it.
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
						element.Remove();
						// The element is detached, so the DEST rewrite and child walk below must
						// not run on it.
						ignoreChildren = true;
					}
					break;
				case "HANDLE-OUT-OF-RANGE":
					// remove for EXTERNAL-REPLACEMENT
					if (new_HANDLE_OUT_OF_RANGE_ENUM__SIMPLE.Contains(element.Value))
					{
						// Same pattern as the configuration variants: a matching
						// EXTERNAL-REPLACEMENT value removes the element and stops further
						// processing.
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
						element.Remove();
						ignoreChildren = true;
					}
					break;
				case "TRANSFER-PROPERTY":
					// remove for TRIGGERED-ON-CHANGE-WITHOUT-REPETITION and TRIGGERED-WITHOUT-REPETITION
					if (new_TRANSFER_PROPERTY_ENUM__SIMPLE.Contains(element.Value))
					{
						// Both TRIGGERED-...-WITHOUT-REPETITION values remove the element, while
						// any other transfer property value is kept unchanged.
						RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
						element.Remove();
						ignoreChildren = true;
					}
					break;
				case "TRACE-REF":
					// TRACE-REF is checked against the traceable list, which covers the timing
					// constraints and event triggerings handled in the first switch.
					ignoreChildren = RemoveIfDestValueInArray(element, new_TRACEABLE__SUBTYPES_ENUM);

					break;
			}

			// Set only when one of the branches above reported that the element itself was
			// removed.
			if (ignoreChildren)
			{
				return;
			}

			// The DEST attribute is rewritten only on elements that survived the checks above. For
			// example, a LOCAL-PARAMETER-REF ends up with DEST set to PARAMETER-DATA-PROTOTYPE.
			switch (element.Name.LocalName)
			{
				case "LOCAL-PARAMETER-REF":
				case "ROOT-PARAMETER-DATA-PROTOTYPE-REF":
					SetValueOfAttribute(element, "DEST", "PARAMETER-DATA-PROTOTYPE");
					break;
				case "HARDWARE-ELEMENT-REF":
				case "SENSOR-ACTUATOR-REF":
					SetValueOfAttribute(element, "DEST", "HW-ELEMENT");
					break;
			}

			// The children are copied to a list first because processing a child may detach it
			// from this element, which must not disturb iteration over its siblings. The walk is
			// depth-first, and each parent is fully edited before its children are visited.
			foreach (XElement child in element.Elements().ToList())
			{
				this.RecurseElements(child);
			}
		}
	}
}
