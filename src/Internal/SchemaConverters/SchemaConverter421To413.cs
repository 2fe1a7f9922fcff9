/*
 * Rewrites an AUTOSAR 4 XML tree in place toward the schema named by GetSchemaLocation, by walking
 * it depth-first through RecurseElements from whatever element it is handed. At each element it
 * first tests the local name against a fixed set and drops the whole element when it matches.
 * Otherwise a first switch trims listed children or attributes, or drops the element when its
 * text, an attribute or a reference target appears in one of the readonly string tables. A second
 * switch then renames the OBJECT-DEFINITION-REF and OBJECT-DEFINITION-REFS names to the
 * OBJECT-DEFINTION spelling. Removals and renames made directly here are reported through
 * RegisterChange as breaking or non-breaking. Removing an element or returning early stops the
 * walk below it, while a surviving element's children are visited from a snapshot list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// All behaviour lives in RecurseElements and the readonly tables below. The tables are filled
    /// once per instance and never written afterwards, so they carry no state between the elements
    /// one converter visits.
    /// </summary>
    internal class SchemaConverter421To413 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Adds no setup of its own: the input goes straight to the base converter, and nothing in
        /// this class reads it directly.
        /// </summary>
        public SchemaConverter421To413(SchemaConverterInput input) : base(input)
        {
        }

        /// <summary>
        /// Returns the namespace and the schema file separated by a single space, in the
        /// namespace-then-location form of an xsi:schemaLocation pair. The namespace part reads
        /// r4.0 while the file part names the 4-1-3 schema.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-1-3.xsd";
        }

        /// <summary>
        /// Handles one element and then, unless that element was removed or a check returned early,
        /// each of its children in turn. Branches are chosen by local name only, so the element's
        /// namespace plays no part in which rule applies. The steps for each element always run in
        /// the same order: removal by name, then the checks and trimming of the first switch, then
        /// the renames of the second switch, then recursion. Running the checks before the renames
        /// lets one visit both test an OBJECT-DEFINITION-REF and rename it.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // Names in elementNamesToRemove are dropped wherever they occur, whatever their parent
            // or content. The subtree goes with the element and is never visited, so no rule below
            // ever sees a descendant of a removed element. For example, a KEY-ID in any container
            // is removed here before the switch can look at it. The lookup is an exact,
            // case-sensitive match on the local name.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The change is registered before Remove because the message names the parent, and
                // Remove clears Parent. Because Parent is read here, this branch expects the
                // visited element to have a parent element rather than being the document root.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                element.Remove();
            }
            else
            {
                // The first pass works per element type. Some cases strip children or attributes
                // and keep the element. Others test the element's own reference or text against a
                // table. A case that ends in return has removed the element, so the rename switch
                // and the child walk are skipped for it.
                switch (element.Name.LocalName)
                {
                    // element selection
                    case "BSW-INTERNAL-BEHAVIOR":
                        // Both child lists go from BSW-INTERNAL-BEHAVIOR while the element itself
                        // stays. Its remaining children are still walked further down.
                        RemoveElementsNamed(this, element, "INCLUDED-DATA-TYPE-SETS");
                        RemoveElementsNamed(this, element, "VARIATION-POINT-PROXYS");
                        break;
                    // Seven connection and dependency element types share one rule: their IDENT
                    // children are removed and everything else under them is kept.
                    case "FLEXRAY-TP-CONNECTION":
                    case "BSW-SERVICE-DEPENDENCY":
                    case "SOCKET-CONNECTION":
                    case "CAN-TP-CONNECTION":
                    case "LIN-TP-CONNECTION":
                    case "FLEXRAY-AR-TP-CONNECTION":
                    case "J-1939-TP-CONNECTION":
                        RemoveElementsNamed(this, element, "IDENT");
                        break;
                    // Only PADDING-VALUE is taken from CAN-CONTROLLER-FD-ATTRIBUTES. The whole
                    // CAN-CONTROLLER-FD-REQUIREMENTS element, by contrast, is in the removal set.
                    case "CAN-CONTROLLER-FD-ATTRIBUTES":
                        RemoveElementsNamed(this, element, "PADDING-VALUE");
                        break;
                    // Jitter and period children are stripped from a concrete pattern event
                    // triggering. The triggering element and its other children stay.
                    case "CONCRETE-PATTERN-EVENT-TRIGGERING":
                        RemoveElementsNamed(this, element, "PATTERN-JITTER");
                        RemoveElementsNamed(this, element, "PATTERN-PERIOD");
                        break;
                    // Under EOC-EXECUTABLE-ENTITY-REF only the BSW-MODULE-INSTANCE-REF child is
                    // removed. The reference elements it contains are still checked when the walk
                    // reaches them.
                    case "EOC-EXECUTABLE-ENTITY-REF":
                        RemoveElementsNamed(this, element, "BSW-MODULE-INSTANCE-REF");
                        break;
                    case "ECUC-PARAM-CONF-CONTAINER-DEF":
                        // REFERENCES is optional under a container definition, so it is looked up
                        // first. The null check below skips containers that have none.
                        var references = element.ElementNamed("REFERENCES");
                        if (references != null)
                        {
                            // Only ECUC-URI-REFERENCE-DEF entries inside REFERENCES are removed,
                            // and any other reference definitions listed there remain. The
                            // REFERENCES element stays even if this empties it.
                            RemoveElementsNamed(this, references, "ECUC-URI-REFERENCE-DEF");
                        }
                        break;
                    // The MTU child is stripped from Ethernet communication connectors, and the
                    // connector itself is kept.
                    case "ETHERNET-COMMUNICATION-CONNECTOR":
                        RemoveElementsNamed(this, element, "MAXIMUM-TRANSMISSION-UNIT");
                        break;
                    // Three timing children are removed from a FlexRay TP connection control, and
                    // any other children of the control element are left untouched.
                    case "FLEXRAY-TP-CONNECTION-CONTROL":
                        RemoveElementsNamed(this, element, "TIME-CS");
                        RemoveElementsNamed(this, element, "TIMEOUT-BR");
                        RemoveElementsNamed(this, element, "TIMEOUT-CS");
                        break;
                    // Data transformation references are stripped from I-SIGNAL. The
                    // DATA-TRANSFORMATION-SET elements they could point at are removed wholesale
                    // by the name set.
                    case "I-SIGNAL":
                        RemoveElementsNamed(this, element, "DATA-TRANSFORMATIONS");
                        break;
                    // Both com-spec lists are taken out of a port prototype blueprint, whether
                    // provided or required.
                    case "PORT-PROTOTYPE-BLUEPRINT":
                        RemoveElementsNamed(this, element, "PROVIDED-COM-SPECS");
                        RemoveElementsNamed(this, element, "REQUIRED-COM-SPECS");
                        break;
                    // Special data groups lose their VARIATION-POINT child. This applies at every
                    // nesting level, because each nested SDG is visited by the recursion.
                    case "SDG":
                        RemoveElementsNamed(this, element, "VARIATION-POINT");
                        break;
                    // PDUS is removed from a socket connection bundle, while its other children
                    // stay.
                    case "SOCKET-CONNECTION-BUNDLE":
                        RemoveElementsNamed(this, element, "PDUS");
                        break;
                    case "SOCKET-CONNECTION-IPDU-IDENTIFIER":
                        RemoveElementsNamed(this, element, "PDU-TRIGGERING-REF");
                        break;
                    // STRUCTURED-REQ and TRACE share one rule: four descriptive children are
                    // removed, any other children stay, and so does the element itself.
                    case "STRUCTURED-REQ":
                    case "TRACE":
                        RemoveElementsNamed(this, element, "DESC");
                        RemoveElementsNamed(this, element, "ADMIN-DATA");
                        RemoveElementsNamed(this, element, "INTRODUCTION");
                        RemoveElementsNamed(this, element, "ANNOTATIONS");
                        // The UUID attribute is dropped from the element too, so after this step
                        // neither element type carries an identifier attribute.
                        RemoveAttributesNamed(this, element, "UUID");
                        break;
                    // ENABLE-TAKE-ADDRESS is stripped from queued-data reception policies.
                    case "BSW-QUEUED-DATA-RECEPTION-POLICY":
                        RemoveElementsNamed(this, element, "ENABLE-TAKE-ADDRESS");
                        break;
                    // pre-checked simple attribute or element value check;
                    case "DERIVED-FROM-BLUEPRINT-REF":
                    case "BLUEPRINT-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINT__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // Derived-object references use their own table, even though it currently
                    // lists the same single name as the blueprint table.
                    case "DERIVED-OBJECT-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // Both spellings are listed here. A reference that already carries the
                    // OBJECT-DEFINTION-REF name therefore gets the same check as one the second
                    // switch is about to rename.
                    case "OBJECT-DEFINITION-REF":
                    case "OBJECT-DEFINTION-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_ATP_DEFINITION__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // For these instance-reference containers, the references to test are children
                    // rather than the element itself. The container always survives this case, and
                    // the rename switch and the walk still run for it.
                    case "ECU-EXTRACT-REFERENCE-IREF":
                    case "BY-PASS-POINT-IREF":
                    case "SOURCE-INSTANCE-IREF":
                    case "COLLECTED-INSTANCE-IREF":
                    case "UPSTREAM-REFERENCE-IREF":
                    case "FEATURE-IREF":
                    case "VALUE-IREF":
                    case "RPT-AR-HOOK-IREF":
                    case "FIRST-ELEMENT-INSTANCE-IREF":
                    case "SECOND-ELEMENT-INSTANCE-IREF":
                        // Each CONTEXT-ELEMENT-REF child is tested, and the helper's result is
                        // ignored so the loop goes on to the next child. CONTEXT-ELEMENT-REF has
                        // no case of its own, so this loop is its only check.
                        foreach (var child in element.ElementsNamed("CONTEXT-ELEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_ATP_FEATURE__SUBTYPES_ENUM);
                        }
                        // TARGET-REF children get the same feature table as the context
                        // references. They too have no case of their own, so a TARGET-REF is
                        // checked only when it sits under one of the ten container names above.
                        foreach (var child in element.ElementsNamed("TARGET-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_ATP_FEATURE__SUBTYPES_ENUM);
                        }
                        break;
                    // Evaluated element references are tested against the collectable-element
                    // table, which is made up almost entirely of diagnostic element types.
                    case "EVALUATED-ELEMENT-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // Successor and nested references in execution order constraints are tested
                    // against a one-entry table.
                    case "SUCCESSOR-REF":
                    case "NESTED-ELEMENT-REF":
                    case "DIRECT-SUCCESSOR-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_EOC_EXECUTABLE_ENTITY_REF_ABSTRACT__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // Reference values in ECU configuration are checked through their
                    // DEFINITION-REF children. DEFINITION-REF has no case of its own, so the check
                    // depends on this parent.
                    case "ECUC-REFERENCE-VALUE":
                    case "ECUC-INSTANCE-REFERENCE-VALUE":
                        foreach (var child in element.ElementsNamed("DEFINITION-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_ECUC_ABSTRACT_REFERENCE_DEF__SUBTYPES_ENUM);
                        }
                        break;
                    // AFFECTED-REF uses the common-attributes table. That table holds the same
                    // single name as the ATP definition table and the two other ECU configuration
                    // tables.
                    case "AFFECTED-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_ECUC_COMMON_ATTRIBUTES__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // All four definition-reference names share the ECU configuration definition
                    // table. An element named ECUC-REF, however, matches elementNamesToRemove
                    // first, so it is handled by the name check at the top.
                    case "CONFIG-ELEMENT-DEF-LOCAL-REF":
                    case "CONFIG-ELEMENT-DEF-GLOBAL-REF":
                    case "ECUC-REF":
                    case "ECUC-DEFINITION-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_ECUC_DEFINITION_ELEMENT__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // FIBEX-ELEMENT-REF is checked against a six-name table of PDU, frame and
                    // time-domain types.
                    case "FIBEX-ELEMENT-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_FIBEX_ELEMENT__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // Five triggering and event types have their FRAME-REF children tested.
                    // FRAME-REF has no case of its own, so frame references elsewhere are left
                    // unchecked.
                    case "CAN-FRAME-TRIGGERING":
                    case "LIN-FRAME-TRIGGERING":
                    case "TD-EVENT-FRAME":
                    case "ETHERNET-FRAME-TRIGGERING":
                    case "FLEXRAY-FRAME-TRIGGERING":
                        foreach (var child in element.ElementsNamed("FRAME-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_FRAME__SUBTYPES_ENUM);
                        }
                        break;
                    // These SDU references are checked directly, with no parent filter, against
                    // the two-name I-PDU table.
                    case "TP-SDU-REF":
                    case "LIN-TP-N-SDU-REF":
                    case "REVERSED-TP-SDU-REF":
                    case "DIRECT-TP-SDU-REF":
                    case "SDU-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_I_PDU__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // The same child name, I-PDU-REF, is checked against the I-PDU table here and
                    // against the PDU table under PDU-TRIGGERING. Both tables currently hold
                    // CONTAINER-I-PDU and SECURED-I-PDU, so the outcome matches. Editing one table
                    // would change the rule for only one parent.
                    case "TD-EVENT-I-PDU":
                        foreach (var child in element.ElementsNamed("I-PDU-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_I_PDU__SUBTYPES_ENUM);
                        }
                        break;
                    // Three generic reference names use the identifiable table, which is large.
                    // Contains scans it linearly once for each such element.
                    case "SOURCE-ELEMENT-REF":
                    case "IDENTIFIABLE-REF":
                    case "ELEMENT-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_IDENTIFIABLE__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // VALUE-REF has a table of its own. It is broader than the referrable table
                    // because it also lists base and documentation type names.
                    case "VALUE-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_VALUE_REF_Target_types))
                        {
                            return;
                        }
                        break;
                    // PDU-REF is tested directly against the PDU table. An I-PDU-REF is tested
                    // only through the PDU-TRIGGERING and TD-EVENT-I-PDU cases.
                    case "PDU-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_PDU__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    case "PDU-TRIGGERING":
                        foreach (var child in element.ElementsNamed("I-PDU-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_PDU__SUBTYPES_ENUM);
                        }
                        break;
                    // Both event-reference names use the one-entry RTE event table.
                    case "TARGET-RTE-EVENT-REF":
                    case "TARGET-EVENT-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_RTE_EVENT__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // TRIGGER-REF children of WAIT-POINT are tested against the same RTE event
                    // table. TRIGGER-REF has no case of its own.
                    case "WAIT-POINT":
                        foreach (var child in element.ElementsNamed("TRIGGER-REF"))
                        {
                            RemoveIfDestValueInArray(this, child, this.new_RTE_EVENT__SUBTYPES_ENUM);
                        }
                        break;
                    // ACL-OBJECT-CLASS and GLOBAL-ELEMENT carry a type name as their text, so
                    // Value is compared directly and no reference helper is involved. For example,
                    // a GLOBAL-ELEMENT with text SECURED-I-PDU is removed, while one naming a type
                    // not in the table is kept.
                    case "ACL-OBJECT-CLASS":
                    case "GLOBAL-ELEMENT":
                        // The match is exact and case-sensitive, with no trimming. Surrounding
                        // whitespace in the text would make the value miss the table.
                        if (this.new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                        {
                            // The message quotes the offending value along with the element and
                            // parent names. This is the same message shape used by the simple
                            // enumeration checks below.
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                    // Seven more reference names are checked against the referrable table, the
                    // same table used for the direct text check just above.
                    case "LC-OBJECT-REF":
                    case "SECOND-ELEMENT-REF":
                    case "OBJECT-REF":
                    case "FIRST-ELEMENT-REF":
                    case "REFERRABLE-REF":
                    case "SDX-REF":
                    case "USE-INSTEAD-REF":
                        if (RemoveIfDestValueInArray(this, element, this.new_REFERRABLE__SUBTYPES_ENUM))
                        {
                            return;
                        }
                        break;
                    // check simple value against enumeration(s)
                    case "DIAGNOSTIC-VALUE-ACCESS":
                        // Only WRITE-ONLY is removed, so any other access value passes through.
                        if (this.new_DIAGNOSTIC_VALUE_ACCESS_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                    // GRAPHIC is matched on its NOTATION attribute rather than its text, and only
                    // the attribute is removed. For example, NOTATION="PNG" loses the attribute
                    // but keeps the GRAPHIC element, while NOTATION="png" stays because the
                    // comparison is case-sensitive.
                    case "GRAPHIC":
                        if (this.new_GRAPHIC_NOTATION_ENUM__SIMPLE.Contains(element.GetValueOfAttribute("NOTATION")))
                        {
                            RemoveAttributesNamed(this, element, "NOTATION");
                        }
                        break;
                    // A HANDLE-INVALID of EXTERNAL-REPLACEMENT is removed, and other values are
                    // kept.
                    case "HANDLE-INVALID":
                        if (this.new_HANDLE_INVALID_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                    // The IPv4 and IPv6 address-source cases each remove a single value, and every
                    // other source value stays.
                    case "IPV-4-ADDRESS-SOURCE":
                        if (this.new_IPV_4_ADDRESS_SOURCE_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                    case "IPV-6-ADDRESS-SOURCE":
                        if (this.new_IPV_6_ADDRESS_SOURCE_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                    // Both MONOTONOUS and STRICT-MONOTONOUS are removed, and any other monotony
                    // value is kept.
                    case "MONOTONY":
                        if (this.new_MONOTONY_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                    // Both CAN FD target address types are removed, and other TA-TYPE values pass
                    // through.
                    case "TA-TYPE":
                        if (this.new_NETWORK_TARGET_ADDRESS_TYPE__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            return;
                        }
                        break;
                }
                // The second pass renames elements, and it runs only for elements the first pass
                // neither removed nor returned on.
                switch (element.Name.LocalName)
                {
                    // rename element
                    case "OBJECT-DEFINITION-REFS":
                        // OBJECT-DEFINITION-REFS is renamed unless the parent already has an
                        // OBJECT-DEFINTION-REFS child. In that case renaming would give the parent
                        // two lists with the same name, so this one is removed instead, as a
                        // breaking change.
                        var node1 = element;
                        if (element.Parent.ElementNamed("OBJECT-DEFINTION-REFS") == null)
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            // XName.Get with the existing namespace keeps the element in its
                            // namespace, so only the local name changes. The rename is reported as
                            // non-breaking because no content is lost.
                            node1.Name = XName.Get("OBJECT-DEFINTION-REFS", node1.Name.NamespaceName);
                        }
                        else
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, node1.Name.LocalName, element.Name.LocalName), element));
                            node1.Remove();
                        }
                        break;
                    // Each OBJECT-DEFINITION-REF that survived the first-switch check is renamed
                    // here. Its name changes after that check ran, which is why the first switch
                    // lists both spellings.
                    case "OBJECT-DEFINITION-REF":
                        RegisterChange(ChangeType.NonBreaking);
                        element.Name = XName.Get("OBJECT-DEFINTION-REF", element.Name.NamespaceName);
                        break;
                }
                // Children are copied into a list before the loop because a recursive call may
                // remove or rename the child it visits, and changing the tree while enumerating
                // the live Elements() sequence can give unexpected results. The list holds the
                // children as they were before any of them was visited.
                foreach (var child in element.Elements().ToList())
                {
                    // Recursion depth follows the element nesting depth of the document, with one
                    // call frame per level.
                    RecurseElements(child);
                }
            }
        }

        /// <summary>
        /// Target type names for the two blueprint reference cases. It holds one entry, and that
        /// same name is also in elementNamesToRemove.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = { "ECUC-DESTINATION-URI-DEF-SET" };
        /// <summary>
        /// Table for DERIVED-OBJECT-REF. It has the same content as the blueprint table but is kept
        /// separate, so each case can be edited on its own.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = { "ECUC-DESTINATION-URI-DEF-SET" };
        /// <summary>
        /// Used for OBJECT-DEFINITION-REF under both spellings. Three of the ECU configuration
        /// tables below hold the same single name.
        /// </summary>
        private readonly string[] new_ATP_DEFINITION__SUBTYPES_ENUM = { "ECUC-URI-REFERENCE-DEF" };
        /// <summary>
        /// Checked only for CONTEXT-ELEMENT-REF and TARGET-REF children of the instance-reference
        /// containers.
        /// </summary>
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = { "BSW-SERVICE-DEPENDENCY-IDENT", "NV-BLOCK-DESCRIPTOR", "TRANSFORMER-HARD-ERROR-EVENT" };
        /// <summary>
        /// Used only by EVALUATED-ELEMENT-REF. Many of its names also appear in
        /// elementNamesToRemove, so those elements themselves are removed by name wherever they are
        /// defined.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = { "CLIENT-ID-DEFINITION-SET", "CONTAINER-I-PDU", "DATA-TRANSFORMATION-SET", "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER", "DIAGNOSTIC-ACCESS-PERMISSION", "DIAGNOSTIC-AGING", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION-CLASS", "DIAGNOSTIC-COM-CONTROL", "DIAGNOSTIC-COM-CONTROL-CLASS", "DIAGNOSTIC-COMMON-ELEMENT", "DIAGNOSTIC-CONDITION", "DIAGNOSTIC-CONDITION-GROUP", "DIAGNOSTIC-CONNECTION", "DIAGNOSTIC-CONTRIBUTION-SET", "DIAGNOSTIC-CONTROL-DTC-SETTING", "DIAGNOSTIC-CONTROL-DTC-SETTING-CLASS", "DIAGNOSTIC-CUSTOM-SERVICE-CLASS", "DIAGNOSTIC-DATA-BY-IDENTIFIER", "DIAGNOSTIC-DATA-IDENTIFIER", "DIAGNOSTIC-DATA-IDENTIFIER-SET", "DIAGNOSTIC-DATA-TRANSFER", "DIAGNOSTIC-DATA-TRANSFER-CLASS", "DIAGNOSTIC-DEM-PROVIDED-DATA-MAPPING", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS", "DIAGNOSTIC-ECU-RESET", "DIAGNOSTIC-ECU-RESET-CLASS", "DIAGNOSTIC-ENABLE-CONDITION", "DIAGNOSTIC-ENABLE-CONDITION-GROUP", "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-EVENT", "DIAGNOSTIC-EVENT-PORT-MAPPING", "DIAGNOSTIC-EVENT-TO-DEBOUNCE-ALGORITHM-MAPPING", "DIAGNOSTIC-EVENT-TO-ENABLE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-OPERATION-CYCLE-MAPPING", "DIAGNOSTIC-EVENT-TO-STORAGE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-UDS-MAPPING", "DIAGNOSTIC-EXTENDED-DATA-RECORD", "DIAGNOSTIC-FREEZE-FRAME", "DIAGNOSTIC-IO-CONTROL", "DIAGNOSTIC-INDICATOR", "DIAGNOSTIC-IO-CONTROL-CLASS", "DIAGNOSTIC-MAPPING", "DIAGNOSTIC-MEMORY-ADDRESSABLE-RANGE-ACCESS", "DIAGNOSTIC-MEMORY-BY-ADDRESS", "DIAGNOSTIC-MEMORY-DESTINATION", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY", "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED", "DIAGNOSTIC-MEMORY-IDENTIFIER", "DIAGNOSTIC-OPERATION-CYCLE", "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING", "DIAGNOSTIC-READ-DTC-INFORMATION", "DIAGNOSTIC-READ-DTC-INFORMATION-CLASS", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID-CLASS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS-CLASS", "DIAGNOSTIC-REQUEST-DOWNLOAD", "DIAGNOSTIC-REQUEST-DOWNLOAD-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-CLASS", "DIAGNOSTIC-REQUEST-UPLOAD", "DIAGNOSTIC-REQUEST-UPLOAD-CLASS", "DIAGNOSTIC-RESPONSE-ON-EVENT", "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS", "DIAGNOSTIC-ROUTINE", "DIAGNOSTIC-ROUTINE-CONTROL", "DIAGNOSTIC-ROUTINE-CONTROL-CLASS", "DIAGNOSTIC-SECURITY-ACCESS", "DIAGNOSTIC-SECURITY-ACCESS-CLASS", "DIAGNOSTIC-SECURITY-LEVEL", "DIAGNOSTIC-SERVICE-CLASS", "DIAGNOSTIC-SERVICE-DATA-MAPPING", "DIAGNOSTIC-SERVICE-INSTANCE", "DIAGNOSTIC-SERVICE-SW-MAPPING", "DIAGNOSTIC-SERVICE-TABLE", "DIAGNOSTIC-SESSION", "DIAGNOSTIC-SESSION-CONTROL", "DIAGNOSTIC-SESSION-CONTROL-CLASS", "DIAGNOSTIC-STORAGE-CONDITION", "DIAGNOSTIC-STORAGE-CONDITION-GROUP", "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-SW-MAPPING", "DIAGNOSTIC-TRANSFER-EXIT", "DIAGNOSTIC-TRANSFER-EXIT-CLASS", "DIAGNOSTIC-TROUBLE-CODE", "DIAGNOSTIC-TROUBLE-CODE-GROUP", "DIAGNOSTIC-TROUBLE-CODE-J-1939", "DIAGNOSTIC-TROUBLE-CODE-OBD", "DIAGNOSTIC-TROUBLE-CODE-PROPS", "DIAGNOSTIC-TROUBLE-CODE-UDS", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS-CLASS", "ECUC-DESTINATION-URI-DEF-SET", "GENERIC-ETHERNET-FRAME", "GLOBAL-TIME-DOMAIN", "IEEE-1722-TP-ETHERNET-FRAME", "SECURED-I-PDU", "USER-DEFINED-ETHERNET-FRAME" };
        /// <summary>
        /// Used by SUCCESSOR-REF, NESTED-ELEMENT-REF and DIRECT-SUCCESSOR-REF, and it holds a
        /// single name.
        /// </summary>
        private readonly string[] new_EOC_EXECUTABLE_ENTITY_REF_ABSTRACT__SUBTYPES_ENUM = { "EOC-EVENT-REF" };
        /// <summary>
        /// Used for DEFINITION-REF children of ECU configuration reference values.
        /// </summary>
        private readonly string[] new_ECUC_ABSTRACT_REFERENCE_DEF__SUBTYPES_ENUM = { "ECUC-URI-REFERENCE-DEF" };
        /// <summary>
        /// Used by AFFECTED-REF.
        /// </summary>
        private readonly string[] new_ECUC_COMMON_ATTRIBUTES__SUBTYPES_ENUM = { "ECUC-URI-REFERENCE-DEF" };
        /// <summary>
        /// Used by the four definition-reference names, which include CONFIG-ELEMENT-DEF-LOCAL-REF
        /// and CONFIG-ELEMENT-DEF-GLOBAL-REF.
        /// </summary>
        private readonly string[] new_ECUC_DEFINITION_ELEMENT__SUBTYPES_ENUM = { "ECUC-URI-REFERENCE-DEF" };
        /// <summary>
        /// Used only by FIBEX-ELEMENT-REF.
        /// </summary>
        private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = { "CONTAINER-I-PDU", "GENERIC-ETHERNET-FRAME", "GLOBAL-TIME-DOMAIN", "IEEE-1722-TP-ETHERNET-FRAME", "SECURED-I-PDU", "USER-DEFINED-ETHERNET-FRAME" };
        /// <summary>
        /// Used for FRAME-REF children of the five triggering and event types.
        /// </summary>
        private readonly string[] new_FRAME__SUBTYPES_ENUM = { "GENERIC-ETHERNET-FRAME", "IEEE-1722-TP-ETHERNET-FRAME", "USER-DEFINED-ETHERNET-FRAME" };
        /// <summary>
        /// Used for the SDU references and for I-PDU-REF under TD-EVENT-I-PDU. Its content matches
        /// the PDU table.
        /// </summary>
        private readonly string[] new_I_PDU__SUBTYPES_ENUM = { "CONTAINER-I-PDU", "SECURED-I-PDU" };
        /// <summary>
        /// Used by SOURCE-ELEMENT-REF, IDENTIFIABLE-REF and ELEMENT-REF, and it is scanned linearly
        /// on each lookup.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = { "BSW-SERVICE-DEPENDENCY-IDENT", "CLIENT-ID-DEFINITION", "CLIENT-ID-DEFINITION-SET", "CONTAINER-I-PDU", "COUPLING-PORT-FIFO", "COUPLING-PORT-SCHEDULER", "COUPLING-PORT-SHAPER", "COUPLING-PORT-STRUCTURAL-ELEMENT", "DATA-TRANSFORMATION", "DATA-TRANSFORMATION-SET", "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER", "DIAGNOSTIC-ACCESS-PERMISSION", "DIAGNOSTIC-AGING", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION-CLASS", "DIAGNOSTIC-COM-CONTROL", "DIAGNOSTIC-COM-CONTROL-CLASS", "DIAGNOSTIC-COMMON-ELEMENT", "DIAGNOSTIC-CONDITION", "DIAGNOSTIC-CONDITION-GROUP", "DIAGNOSTIC-CONNECTED-INDICATOR", "DIAGNOSTIC-CONNECTION", "DIAGNOSTIC-CONTRIBUTION-SET", "DIAGNOSTIC-CONTROL-DTC-SETTING", "DIAGNOSTIC-CONTROL-DTC-SETTING-CLASS", "DIAGNOSTIC-CUSTOM-SERVICE-CLASS", "DIAGNOSTIC-DATA-BY-IDENTIFIER", "DIAGNOSTIC-DATA-ELEMENT", "DIAGNOSTIC-DATA-IDENTIFIER", "DIAGNOSTIC-DATA-IDENTIFIER-SET", "DIAGNOSTIC-DATA-TRANSFER", "DIAGNOSTIC-DATA-TRANSFER-CLASS", "DIAGNOSTIC-DEM-PROVIDED-DATA-MAPPING", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS", "DIAGNOSTIC-ECU-RESET", "DIAGNOSTIC-ECU-RESET-CLASS", "DIAGNOSTIC-ENABLE-CONDITION", "DIAGNOSTIC-ENABLE-CONDITION-GROUP", "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-EVENT", "DIAGNOSTIC-EVENT-PORT-MAPPING", "DIAGNOSTIC-EVENT-TO-DEBOUNCE-ALGORITHM-MAPPING", "DIAGNOSTIC-EVENT-TO-ENABLE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-OPERATION-CYCLE-MAPPING", "DIAGNOSTIC-EVENT-TO-STORAGE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-UDS-MAPPING", "DIAGNOSTIC-EXTENDED-DATA-RECORD", "DIAGNOSTIC-FREEZE-FRAME", "DIAGNOSTIC-IO-CONTROL", "DIAGNOSTIC-INDICATOR", "DIAGNOSTIC-IO-CONTROL-CLASS", "DIAGNOSTIC-MAPPING", "DIAGNOSTIC-MEMORY-ADDRESSABLE-RANGE-ACCESS", "DIAGNOSTIC-MEMORY-BY-ADDRESS", "DIAGNOSTIC-MEMORY-DESTINATION", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY", "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED", "DIAGNOSTIC-MEMORY-IDENTIFIER", "DIAGNOSTIC-OPERATION-CYCLE", "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING", "DIAGNOSTIC-READ-DTC-INFORMATION", "DIAGNOSTIC-READ-DTC-INFORMATION-CLASS", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID-CLASS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS-CLASS", "DIAGNOSTIC-REQUEST-DOWNLOAD", "DIAGNOSTIC-REQUEST-DOWNLOAD-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-CLASS", "DIAGNOSTIC-REQUEST-ROUTINE-RESULTS", "DIAGNOSTIC-REQUEST-UPLOAD", "DIAGNOSTIC-REQUEST-UPLOAD-CLASS", "DIAGNOSTIC-RESPONSE-ON-EVENT", "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS", "DIAGNOSTIC-ROUTINE", "DIAGNOSTIC-ROUTINE-CONTROL", "DIAGNOSTIC-ROUTINE-CONTROL-CLASS", "DIAGNOSTIC-SECURITY-ACCESS", "DIAGNOSTIC-SECURITY-ACCESS-CLASS", "DIAGNOSTIC-SECURITY-LEVEL", "DIAGNOSTIC-SERVICE-CLASS", "DIAGNOSTIC-SERVICE-DATA-MAPPING", "DIAGNOSTIC-SERVICE-INSTANCE", "DIAGNOSTIC-SERVICE-SW-MAPPING", "DIAGNOSTIC-SERVICE-TABLE", "DIAGNOSTIC-SESSION", "DIAGNOSTIC-SESSION-CONTROL", "DIAGNOSTIC-SESSION-CONTROL-CLASS", "DIAGNOSTIC-START-ROUTINE", "DIAGNOSTIC-STOP-ROUTINE", "DIAGNOSTIC-STORAGE-CONDITION", "DIAGNOSTIC-STORAGE-CONDITION-GROUP", "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-SW-MAPPING", "DIAGNOSTIC-TRANSFER-EXIT", "DIAGNOSTIC-TRANSFER-EXIT-CLASS", "DIAGNOSTIC-TROUBLE-CODE", "DIAGNOSTIC-TROUBLE-CODE-GROUP", "DIAGNOSTIC-TROUBLE-CODE-J-1939", "DIAGNOSTIC-TROUBLE-CODE-OBD", "DIAGNOSTIC-TROUBLE-CODE-PROPS", "DIAGNOSTIC-TROUBLE-CODE-UDS", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS-CLASS", "EOC-EVENT-REF", "ECUC-DESTINATION-URI-DEF", "ECUC-DESTINATION-URI-DEF-SET", "ECUC-URI-REFERENCE-DEF", "GENERIC-ETHERNET-FRAME", "GLOBAL-TIME-CAN-MASTER", "GLOBAL-TIME-CAN-SLAVE", "GLOBAL-TIME-DOMAIN", "GLOBAL-TIME-ETH-MASTER", "GLOBAL-TIME-ETH-SLAVE", "GLOBAL-TIME-FR-MASTER", "GLOBAL-TIME-FR-SLAVE", "GLOBAL-TIME-GATEWAY", "GLOBAL-TIME-MASTER", "GLOBAL-TIME-SLAVE", "IEEE-1722-TP-ETHERNET-FRAME", "SECURED-I-PDU", "STRUCTURED-REQ", "TRACEABLE-TEXT", "TRANSFORMATION-TECHNOLOGY", "TRANSFORMER-HARD-ERROR-EVENT", "USER-DEFINED-ETHERNET-FRAME" };
        /// <summary>
        /// Used for PDU-REF and for I-PDU-REF under PDU-TRIGGERING.
        /// </summary>
        private readonly string[] new_PDU__SUBTYPES_ENUM = { "CONTAINER-I-PDU", "SECURED-I-PDU" };
        /// <summary>
        /// Used for both event-reference names and for TRIGGER-REF under WAIT-POINT.
        /// </summary>
        private readonly string[] new_RTE_EVENT__SUBTYPES_ENUM = { "TRANSFORMER-HARD-ERROR-EVENT" };
        /// <summary>
        /// Serves two roles. It is the reference table for seven reference names, and it is
        /// compared with the plain text of ACL-OBJECT-CLASS and GLOBAL-ELEMENT.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = { "BSW-SERVICE-DEPENDENCY-IDENT", "CLIENT-ID-DEFINITION", "CLIENT-ID-DEFINITION-SET", "CONTAINER-I-PDU", "COUPLING-PORT-FIFO", "COUPLING-PORT-SCHEDULER", "COUPLING-PORT-SHAPER", "COUPLING-PORT-STRUCTURAL-ELEMENT", "COUPLING-PORT-TRAFFIC-CLASS-ASSIGNMENT", "DATA-TRANSFORMATION", "DATA-TRANSFORMATION-SET", "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER", "DIAGNOSTIC-ACCESS-PERMISSION", "DIAGNOSTIC-AGING", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION-CLASS", "DIAGNOSTIC-COM-CONTROL", "DIAGNOSTIC-COM-CONTROL-CLASS", "DIAGNOSTIC-COMMON-ELEMENT", "DIAGNOSTIC-CONDITION", "DIAGNOSTIC-CONDITION-GROUP", "DIAGNOSTIC-CONNECTED-INDICATOR", "DIAGNOSTIC-CONNECTION", "DIAGNOSTIC-CONTRIBUTION-SET", "DIAGNOSTIC-CONTROL-DTC-SETTING", "DIAGNOSTIC-CONTROL-DTC-SETTING-CLASS", "DIAGNOSTIC-CUSTOM-SERVICE-CLASS", "DIAGNOSTIC-DATA-BY-IDENTIFIER", "DIAGNOSTIC-DATA-ELEMENT", "DIAGNOSTIC-DATA-IDENTIFIER", "DIAGNOSTIC-DATA-IDENTIFIER-SET", "DIAGNOSTIC-DATA-TRANSFER", "DIAGNOSTIC-DATA-TRANSFER-CLASS", "DIAGNOSTIC-DEBOUNCE-ALGORITHM-PROPS", "DIAGNOSTIC-DEM-PROVIDED-DATA-MAPPING", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS", "DIAGNOSTIC-ECU-RESET", "DIAGNOSTIC-ECU-RESET-CLASS", "DIAGNOSTIC-ENABLE-CONDITION", "DIAGNOSTIC-ENABLE-CONDITION-GROUP", "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-EVENT", "DIAGNOSTIC-EVENT-PORT-MAPPING", "DIAGNOSTIC-EVENT-TO-DEBOUNCE-ALGORITHM-MAPPING", "DIAGNOSTIC-EVENT-TO-ENABLE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-OPERATION-CYCLE-MAPPING", "DIAGNOSTIC-EVENT-TO-STORAGE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-UDS-MAPPING", "DIAGNOSTIC-EXTENDED-DATA-RECORD", "DIAGNOSTIC-FREEZE-FRAME", "DIAGNOSTIC-IO-CONTROL", "DIAGNOSTIC-INDICATOR", "DIAGNOSTIC-IO-CONTROL-CLASS", "DIAGNOSTIC-MAPPING", "DIAGNOSTIC-MEMORY-ADDRESSABLE-RANGE-ACCESS", "DIAGNOSTIC-MEMORY-BY-ADDRESS", "DIAGNOSTIC-MEMORY-DESTINATION", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY", "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED", "DIAGNOSTIC-MEMORY-IDENTIFIER", "DIAGNOSTIC-OPERATION-CYCLE", "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING", "DIAGNOSTIC-READ-DTC-INFORMATION", "DIAGNOSTIC-READ-DTC-INFORMATION-CLASS", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID-CLASS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS-CLASS", "DIAGNOSTIC-REQUEST-DOWNLOAD", "DIAGNOSTIC-REQUEST-DOWNLOAD-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-CLASS", "DIAGNOSTIC-REQUEST-ROUTINE-RESULTS", "DIAGNOSTIC-REQUEST-UPLOAD", "DIAGNOSTIC-REQUEST-UPLOAD-CLASS", "DIAGNOSTIC-RESPONSE-ON-EVENT", "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS", "DIAGNOSTIC-ROUTINE", "DIAGNOSTIC-ROUTINE-CONTROL", "DIAGNOSTIC-ROUTINE-CONTROL-CLASS", "DIAGNOSTIC-SECURITY-ACCESS", "DIAGNOSTIC-SECURITY-ACCESS-CLASS", "DIAGNOSTIC-SECURITY-LEVEL", "DIAGNOSTIC-SERVICE-CLASS", "DIAGNOSTIC-SERVICE-DATA-MAPPING", "DIAGNOSTIC-SERVICE-INSTANCE", "DIAGNOSTIC-SERVICE-SW-MAPPING", "DIAGNOSTIC-SERVICE-TABLE", "DIAGNOSTIC-SESSION", "DIAGNOSTIC-SESSION-CONTROL", "DIAGNOSTIC-SESSION-CONTROL-CLASS", "DIAGNOSTIC-START-ROUTINE", "DIAGNOSTIC-STOP-ROUTINE", "DIAGNOSTIC-STORAGE-CONDITION", "DIAGNOSTIC-STORAGE-CONDITION-GROUP", "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-SW-MAPPING", "DIAGNOSTIC-TRANSFER-EXIT", "DIAGNOSTIC-TRANSFER-EXIT-CLASS", "DIAGNOSTIC-TROUBLE-CODE", "DIAGNOSTIC-TROUBLE-CODE-GROUP", "DIAGNOSTIC-TROUBLE-CODE-J-1939", "DIAGNOSTIC-TROUBLE-CODE-OBD", "DIAGNOSTIC-TROUBLE-CODE-PROPS", "DIAGNOSTIC-TROUBLE-CODE-UDS", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS-CLASS", "EOC-EVENT-REF", "ECUC-DESTINATION-URI-DEF", "ECUC-DESTINATION-URI-DEF-SET", "ECUC-URI-REFERENCE-DEF", "ETHERNET-PRIORITY-REGENERATION", "GENERIC-ETHERNET-FRAME", "GLOBAL-TIME-CAN-MASTER", "GLOBAL-TIME-CAN-SLAVE", "GLOBAL-TIME-DOMAIN", "GLOBAL-TIME-ETH-MASTER", "GLOBAL-TIME-ETH-SLAVE", "GLOBAL-TIME-FR-MASTER", "GLOBAL-TIME-FR-SLAVE", "GLOBAL-TIME-GATEWAY", "GLOBAL-TIME-MASTER", "GLOBAL-TIME-SLAVE", "IEEE-1722-TP-ETHERNET-FRAME", "SECURED-I-PDU", "TP-CONNECTION-IDENT", "TRANSFORMATION-TECHNOLOGY", "TRANSFORMER-HARD-ERROR-EVENT", "USER-DEFINED-ETHERNET-FRAME" };
        /// <summary>
        /// The simple-value tables from here on are compared with element text or, for graphics,
        /// with an attribute. The matching is exact and case-sensitive.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_VALUE_ACCESS_ENUM__SIMPLE = { "WRITE-ONLY" };
        /// <summary>
        /// Notation values that cause the NOTATION attribute to be dropped while the GRAPHIC
        /// element is kept.
        /// </summary>
        private readonly string[] new_GRAPHIC_NOTATION_ENUM__SIMPLE = { "BMP", "PDF", "PNG", "TIFF" };
        private readonly string[] new_HANDLE_INVALID_ENUM__SIMPLE = { "EXTERNAL-REPLACEMENT" };
        private readonly string[] new_IPV_4_ADDRESS_SOURCE_ENUM__SIMPLE = { "AUTO-IP--DOIP" };
        private readonly string[] new_IPV_6_ADDRESS_SOURCE_ENUM__SIMPLE = { "LINK-LOCAL--DOIP" };
        /// <summary>
        /// Both monotony values whose elements are removed.
        /// </summary>
        private readonly string[] new_MONOTONY_ENUM__SIMPLE = { "MONOTONOUS", "STRICT-MONOTONOUS" };
        /// <summary>
        /// Both CAN FD target address type values whose TA-TYPE elements are removed.
        /// </summary>
        private readonly string[] new_NETWORK_TARGET_ADDRESS_TYPE__SIMPLE = { "FUNCTIONAL-CAN-FD", "PHYSICAL-CAN-FD" };
        /// <summary>
        /// Used only by VALUE-REF. It covers the referrable names plus further base and
        /// documentation type names.
        /// </summary>
        private readonly string[] new_VALUE_REF_Target_types = { "ATP-DEFINITION", "BSW-ASYNCHRONOUS-SERVER-CALL-POINT", "BSW-ASYNCHRONOUS-SERVER-CALL-RESULT-POINT", "BSW-DIRECT-CALL-POINT", "BSW-DISTINGUISHED-PARTITION", "BSW-MODULE-CALL-POINT", "BSW-MODULE-CLIENT-SERVER-ENTRY", "BSW-SCHEDULER-NAME-PREFIX", "BSW-SERVICE-DEPENDENCY-IDENT", "BSW-SYNCHRONOUS-SERVER-CALL-POINT", "BSW-VARIABLE-ACCESS", "CAPTION", "CLIENT-ID-DEFINITION", "CLIENT-ID-DEFINITION-SET", "CONTAINER-I-PDU", "COUPLING-PORT-FIFO", "COUPLING-PORT-SCHEDULER", "COUPLING-PORT-SHAPER", "COUPLING-PORT-STRUCTURAL-ELEMENT", "COUPLING-PORT-TRAFFIC-CLASS-ASSIGNMENT", "DATA-TRANSFORMATION", "DATA-TRANSFORMATION-SET", "DEF-ITEM", "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER", "DIAGNOSTIC-ACCESS-PERMISSION", "DIAGNOSTIC-AGING", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION-CLASS", "DIAGNOSTIC-COM-CONTROL", "DIAGNOSTIC-COM-CONTROL-CLASS", "DIAGNOSTIC-COMMON-ELEMENT", "DIAGNOSTIC-CONDITION", "DIAGNOSTIC-CONDITION-GROUP", "DIAGNOSTIC-CONNECTED-INDICATOR", "DIAGNOSTIC-CONNECTION", "DIAGNOSTIC-CONTRIBUTION-SET", "DIAGNOSTIC-CONTROL-DTC-SETTING", "DIAGNOSTIC-CONTROL-DTC-SETTING-CLASS", "DIAGNOSTIC-CUSTOM-SERVICE-CLASS", "DIAGNOSTIC-DATA-BY-IDENTIFIER", "DIAGNOSTIC-DATA-ELEMENT", "DIAGNOSTIC-DATA-IDENTIFIER", "DIAGNOSTIC-DATA-IDENTIFIER-SET", "DIAGNOSTIC-DATA-TRANSFER", "DIAGNOSTIC-DATA-TRANSFER-CLASS", "DIAGNOSTIC-DEBOUNCE-ALGORITHM-PROPS", "DIAGNOSTIC-DEM-PROVIDED-DATA-MAPPING", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS", "DIAGNOSTIC-ECU-RESET", "DIAGNOSTIC-ECU-RESET-CLASS", "DIAGNOSTIC-ENABLE-CONDITION", "DIAGNOSTIC-ENABLE-CONDITION-GROUP", "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-EVENT", "DIAGNOSTIC-EVENT-PORT-MAPPING", "DIAGNOSTIC-EVENT-TO-DEBOUNCE-ALGORITHM-MAPPING", "DIAGNOSTIC-EVENT-TO-ENABLE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-OPERATION-CYCLE-MAPPING", "DIAGNOSTIC-EVENT-TO-STORAGE-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-UDS-MAPPING", "DIAGNOSTIC-EXTENDED-DATA-RECORD", "DIAGNOSTIC-FREEZE-FRAME", "DIAGNOSTIC-IO-CONTROL", "DIAGNOSTIC-INDICATOR", "DIAGNOSTIC-IO-CONTROL-CLASS", "DIAGNOSTIC-MAPPING", "DIAGNOSTIC-MEMORY-ADDRESSABLE-RANGE-ACCESS", "DIAGNOSTIC-MEMORY-BY-ADDRESS", "DIAGNOSTIC-MEMORY-DESTINATION", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY", "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED", "DIAGNOSTIC-MEMORY-IDENTIFIER", "DIAGNOSTIC-OPERATION-CYCLE", "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING", "DIAGNOSTIC-READ-DTC-INFORMATION", "DIAGNOSTIC-READ-DTC-INFORMATION-CLASS", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID-CLASS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS-CLASS", "DIAGNOSTIC-REQUEST-DOWNLOAD", "DIAGNOSTIC-REQUEST-DOWNLOAD-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-CLASS", "DIAGNOSTIC-REQUEST-ROUTINE-RESULTS", "DIAGNOSTIC-REQUEST-UPLOAD", "DIAGNOSTIC-REQUEST-UPLOAD-CLASS", "DIAGNOSTIC-RESPONSE-ON-EVENT", "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS", "DIAGNOSTIC-ROUTINE", "DIAGNOSTIC-ROUTINE-CONTROL", "DIAGNOSTIC-ROUTINE-CONTROL-CLASS", "DIAGNOSTIC-SECURITY-ACCESS", "DIAGNOSTIC-SECURITY-ACCESS-CLASS", "DIAGNOSTIC-SECURITY-LEVEL", "DIAGNOSTIC-SERVICE-CLASS", "DIAGNOSTIC-SERVICE-DATA-MAPPING", "DIAGNOSTIC-SERVICE-INSTANCE", "DIAGNOSTIC-SERVICE-SW-MAPPING", "DIAGNOSTIC-SERVICE-TABLE", "DIAGNOSTIC-SESSION", "DIAGNOSTIC-SESSION-CONTROL", "DIAGNOSTIC-SESSION-CONTROL-CLASS", "DIAGNOSTIC-START-ROUTINE", "DIAGNOSTIC-STOP-ROUTINE", "DIAGNOSTIC-STORAGE-CONDITION", "DIAGNOSTIC-STORAGE-CONDITION-GROUP", "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-SW-MAPPING", "DIAGNOSTIC-TRANSFER-EXIT", "DIAGNOSTIC-TRANSFER-EXIT-CLASS", "DIAGNOSTIC-TROUBLE-CODE", "DIAGNOSTIC-TROUBLE-CODE-GROUP", "DIAGNOSTIC-TROUBLE-CODE-J-1939", "DIAGNOSTIC-TROUBLE-CODE-OBD", "DIAGNOSTIC-TROUBLE-CODE-PROPS", "DIAGNOSTIC-TROUBLE-CODE-UDS", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS-CLASS", "DOCUMENTATION-CONTEXT", "EOC-EVENT-REF", "ECUC-DESTINATION-URI-DEF", "ECUC-DESTINATION-URI-DEF-SET", "ECUC-URI-REFERENCE-DEF", "ETHERNET-PRIORITY-REGENERATION", "EVENT-HANDLER", "EXCLUSIVE-AREA-NESTING-ORDER", "EXECUTABLE-ENTITY-ACTIVATION-REASON", "GENERIC-ETHERNET-FRAME", "GLOBAL-TIME-CAN-MASTER", "GLOBAL-TIME-CAN-SLAVE", "GLOBAL-TIME-DOMAIN", "GLOBAL-TIME-ETH-MASTER", "GLOBAL-TIME-ETH-SLAVE", "GLOBAL-TIME-FR-MASTER", "GLOBAL-TIME-FR-SLAVE", "GLOBAL-TIME-GATEWAY", "GLOBAL-TIME-MASTER", "GLOBAL-TIME-SLAVE", "HW-DESCRIPTION-ENTITY", "IEEE-1722-TP-ETHERNET-FRAME", "IMPLEMENTATION-PROPS", "MULTILANGUAGE-REFERRABLE", "REFERRABLE", "SDG-CAPTION", "SECTION-NAME-PREFIX", "SECURED-I-PDU", "SINGLE-LANGUAGE-REFERRABLE", "SOCKET-CONNECTION-BUNDLE", "STD", "STRUCTURED-REQ", "SYMBOL-PROPS", "SYMBOLIC-NAME-PROPS", "TIME-SYNC-SERVER-CONFIGURATION", "TP-CONNECTION-IDENT", "TRACEABLE", "TRACEABLE-TEXT", "TRANSFORMATION-TECHNOLOGY", "TRANSFORMER-HARD-ERROR-EVENT", "USER-DEFINED-ETHERNET-FRAME", "XDOC", "XFILE", "XREF-TARGET" };

        /// <summary>
        /// Element local names removed wherever they appear, before any other rule runs. HashSet
        /// gives constant-time lookups with the default ordinal, case-sensitive comparer. A
        /// repeated name in this initializer would be ignored, because HashSet.Add returns false
        /// rather than throwing. The set mixes whole top-level element types with single setting or
        /// list children, and all of them are removed the same way.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string>
        {
            "CLIENT-ID-DEFINITION-SET", "CONTAINER-I-PDU", "DATA-TRANSFORMATION-SET", "DIAGNOSTIC-ACCESS-PERMISSION",
            "DIAGNOSTIC-AGING", "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION",
            "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION-CLASS", "DIAGNOSTIC-COM-CONTROL",
            "DIAGNOSTIC-COM-CONTROL-CLASS", "DIAGNOSTIC-CONNECTION", "DIAGNOSTIC-CONTRIBUTION-SET",
            "DIAGNOSTIC-CONTROL-DTC-SETTING", "DIAGNOSTIC-CONTROL-DTC-SETTING-CLASS",
            "DIAGNOSTIC-CUSTOM-SERVICE-CLASS", "DIAGNOSTIC-DATA-IDENTIFIER", "DIAGNOSTIC-DATA-IDENTIFIER-SET",
            "DIAGNOSTIC-DATA-TRANSFER", "DIAGNOSTIC-DATA-TRANSFER-CLASS",
            "DIAGNOSTIC-DEM-PROVIDED-DATA-MAPPING", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER",
            "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER",
            "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS", "DIAGNOSTIC-ECU-RESET",
            "DIAGNOSTIC-ECU-RESET-CLASS", "DIAGNOSTIC-ENABLE-CONDITION", "DIAGNOSTIC-ENABLE-CONDITION-GROUP",
            "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-EVENT", "DIAGNOSTIC-EVENT-PORT-MAPPING",
            "DIAGNOSTIC-EVENT-TO-DEBOUNCE-ALGORITHM-MAPPING",
            "DIAGNOSTIC-EVENT-TO-ENABLE-CONDITION-GROUP-MAPPING",
            "DIAGNOSTIC-EVENT-TO-OPERATION-CYCLE-MAPPING", "DIAGNOSTIC-EVENT-TO-STORAGE-CONDITION-GROUP-MAPPING",
            "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-UDS-MAPPING", "DIAGNOSTIC-EXTENDED-DATA-RECORD",
            "DIAGNOSTIC-FREEZE-FRAME", "DIAGNOSTIC-IO-CONTROL", "DIAGNOSTIC-INDICATOR", "DIAGNOSTIC-IO-CONTROL-CLASS",
            "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY",
            "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED", "DIAGNOSTIC-MEMORY-IDENTIFIER",
            "DIAGNOSTIC-OPERATION-CYCLE", "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING",
            "DIAGNOSTIC-READ-DTC-INFORMATION", "DIAGNOSTIC-READ-DTC-INFORMATION-CLASS",
            "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER-CLASS",
            "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID", "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID-CLASS",
            "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS", "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS-CLASS",
            "DIAGNOSTIC-REQUEST-DOWNLOAD", "DIAGNOSTIC-REQUEST-DOWNLOAD-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER",
            "DIAGNOSTIC-REQUEST-FILE-TRANSFER-CLASS", "DIAGNOSTIC-REQUEST-UPLOAD", "DIAGNOSTIC-REQUEST-UPLOAD-CLASS",
            "DIAGNOSTIC-RESPONSE-ON-EVENT", "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS", "DIAGNOSTIC-ROUTINE",
            "DIAGNOSTIC-ROUTINE-CONTROL",
            "DIAGNOSTIC-ROUTINE-CONTROL-CLASS", "DIAGNOSTIC-SECURITY-ACCESS", "DIAGNOSTIC-SECURITY-ACCESS-CLASS",
            "DIAGNOSTIC-SECURITY-LEVEL", "DIAGNOSTIC-SERVICE-DATA-MAPPING", "DIAGNOSTIC-SERVICE-SW-MAPPING",
            "DIAGNOSTIC-SERVICE-TABLE", "DIAGNOSTIC-SESSION", "DIAGNOSTIC-SESSION-CONTROL",
            "DIAGNOSTIC-SESSION-CONTROL-CLASS", "DIAGNOSTIC-STORAGE-CONDITION", "DIAGNOSTIC-STORAGE-CONDITION-GROUP",
            "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-TRANSFER-EXIT", "DIAGNOSTIC-TRANSFER-EXIT-CLASS", "DIAGNOSTIC-TROUBLE-CODE-GROUP",
            "DIAGNOSTIC-TROUBLE-CODE-J-1939", "DIAGNOSTIC-TROUBLE-CODE-OBD", "DIAGNOSTIC-TROUBLE-CODE-PROPS",
            "DIAGNOSTIC-TROUBLE-CODE-UDS", "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER",
            "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS",
            "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS-CLASS", "ECUC-DESTINATION-URI-DEF-SET", "GENERIC-ETHERNET-FRAME",
            "GLOBAL-TIME-DOMAIN",
            "IEEE-1722-TP-ETHERNET-FRAME", "SECURED-I-PDU", "USER-DEFINED-ETHERNET-FRAME", "BUS-OFF-RECOVERY",
            "CAN-CONTROLLER-FD-REQUIREMENTS", "DYNAMIC-ARRAY-SIZE-PROFILE", "ARRAY-SIZE-HANDLING",
            "BLUEPRINT-POLICYS", "ECUC-REF",
            "CLIENT-POLICYS", "EXCLUSIVE-AREA-POLICYS", "INTERNAL-TRIGGERING-POINT-POLICYS", "PARAMETER-POLICYS",
            "RELEASED-TRIGGER-POLICYS",
            "SEND-POLICYS", "CAN-FRAME-RX-BEHAVIOR", "CAN-FRAME-TX-BEHAVIOR", "TRANSFORMATION-COM-SPEC-PROPSS",
            "WAKE-UP-BY-CONTROLLER-SUPPORTED",
            "MAPPING-SCOPE", "CONNECTION-NEGOTIATION-BEHAVIOR", "COUPLING-PORT-DETAILS", "COUPLING-PORT-SPEED",
            "PHYSICAL-LAYER-TYPE", "VLAN-MODIFIER-REF",
            "SERVICE-REQUEST-CALLBACK-TYPE", "DEFERRING-FID-REFS", "REPORT-BEHAVIOR", "RESET-TO-DEFAULT-SUPPORTED",
            "FIXED-LENGTH", "PROCESSING-STYLE",
            "CLIENT-ID-RANGE", "DIAGNOSTIC-PROPS", "PN-RESET-TIME", "PNC-PREPARE-SLEEP-TIMER",
            "MULTIPLICITY-CONFIG-CLASSES",
            "POST-BUILD-VARIANT-MULTIPLICITY", "POST-BUILD-VARIANT-VALUE", "VALUE-CONFIG-CLASSES", "DESTINATION-URI-REFS",
            "POST-BUILD-VARIANT-SUPPORT",
            "IP-V-6-PATH-MTU-ENABLED", "IP-V-6-PATH-MTU-TIMEOUT", "BASE-COMPOSITION-REF",
            "EXECUTION-ORDER-CONSTRAINT-TYPE", "IS-EVENT",
            "PERMIT-MULTIPLE-REFERENCES-TO-EE", "EOC-EVENT-REF", "CONTAINED-I-PDU-PROPS", "KEY-ID",
            "RX-SECURITY-VERIFICATION", "TIMESTAMP-RX-ACCEPTANCE-WINDOW",
            "TRANSFORMATION-I-SIGNAL-PROPSS", "COM-BASED-SIGNAL-GROUP-TRANSFORMATIONS", "NM-PDUS",
            "ASSIGNMENT-PRIORITY", "IP-ADDRESS-KEEP-BEHAVIOR", "DIAGNOSTIC-MESSAGE-TYPE",
            "NODE-NAME", "NM-COORD-SYNC-SUPPORT", "NM-COORD-CLUSTER", "NM-COORDINATOR-ROLE", "HANDLE-DATA-STATUS",
            "SUPPORT-DIRTY-FLAG", "TIMING-EVENT-REF",
            "CYCLIC-WRITING-PERIOD", "STORE-CYCLIC", "STORE-EMERGENCY", "STORE-IMMEDIATE",
            "USE-AUTO-VALIDATION-AT-SHUT-DOWN", "USE-CRC-COMP-MECHANISM", "ERROR-HANDLING",
            "REPLACE-WITH", "MAX-SIZE-TO-FILL",
            "SDXF", "SDF", "ASSIGNED-DATA-TYPES", "PDU-COLLECTION-PDU-TIMEOUT", "TESTED-ITEM-REFS", "STEP-SIZE",
            "TRANSFORMER-HARD-ERROR-EVENT",
            "CLIENT-ID-DEFINITION-SET-REFS", "CONTAINER-I-PDU-HEADER-BYTE-ORDER", "TRANSFORMING-SYSTEM-SIGNAL-REF",
            "KEEP-ALIVE-INTERVAL", "KEEP-ALIVE-PROBES-MAX",
            "KEEP-ALIVE-TIME", "BITFIELD-TEXT-TABLE-MASK-FIRST", "BITFIELD-TEXT-TABLE-MASK-SECOND",
            "DHCP-ADDRESS-ASSIGNMENT", "SEND-ACTIVITY"
        };
    }
}
