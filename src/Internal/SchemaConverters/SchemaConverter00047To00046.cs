/*
 * Converts an AUTOSAR XML tree in place to the older schema named by GetSchemaLocation, walking it
 * depth-first from RecurseElements. Each element first goes through a removal stage. Elements
 * whose local name is in elementNamesToRemove are dropped outright, some container elements lose
 * named children, and reference elements are checked against the subtype array that fits their
 * reference kind. Elements that survive then pass a rename stage that rewrites element names and
 * DEST values to the older vocabulary. Changes are reported through RegisterChange, and recursion
 * goes on only into elements that were not removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Holds no per-call state besides the readonly name tables, so all conversion logic lives in
    /// the RecurseElements override driven by the base converter.
    /// </summary>
    internal class SchemaConverter00047To00046 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// DEST values that make CONTAINED-AR-ELEMENT-REF and REQUIRED-AR-ELEMENT-REF candidates
        /// for removal; the RemoveIfDestValueInArray result decides whether the element is dropped.
        /// </summary>
        private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM = {
            "COM-EVENT-GRANT",
            "COM-EVENT-GRANT-DESIGN",
            "COM-FIELD-GRANT",
            "COM-FIELD-GRANT-DESIGN",
            "COM-FIND-SERVICE-GRANT",
            "COM-FIND-SERVICE-GRANT-DESIGN",
            "COM-METHOD-GRANT",
            "COM-METHOD-GRANT-DESIGN",
            "COM-OFFER-SERVICE-GRANT",
            "COM-OFFER-SERVICE-GRANT-DESIGN",
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-INDICATOR-PORT-MAPPING",
            "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-PROVIDED-DATA-MAPPING",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
            "GRANT",
            "GRANT-DESIGN",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
            "SOFTWARE-PACKAGE",
        };
        /// <summary>
        /// Checked against the DEST of MODULE-INSTANTIATION-REF elements in the removal stage.
        /// </summary>
        private readonly string[] new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM = {
            "IAM-MODULE-INSTANTIATION",
            "UCM-MODULE-INSTANTIATION",
        };
        /// <summary>
        /// Checked against the DEST of DERIVED-FROM-BLUEPRINT-REF and BLUEPRINT-REF elements.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = {
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
        };
        /// <summary>
        /// Checked against the DEST of DERIVED-OBJECT-REF elements; its entries match the blueprint
        /// list above, but the two are kept as separate fields.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = {
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
        };
        /// <summary>
        /// Checked against the DEST of EVALUATED-ELEMENT-REF elements.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = {
            "COM-EVENT-GRANT",
            "COM-EVENT-GRANT-DESIGN",
            "COM-FIELD-GRANT",
            "COM-FIELD-GRANT-DESIGN",
            "COM-FIND-SERVICE-GRANT",
            "COM-FIND-SERVICE-GRANT-DESIGN",
            "COM-METHOD-GRANT",
            "COM-METHOD-GRANT-DESIGN",
            "COM-OFFER-SERVICE-GRANT",
            "COM-OFFER-SERVICE-GRANT-DESIGN",
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-INDICATOR-PORT-MAPPING",
            "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-PROVIDED-DATA-MAPPING",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
            "GRANT",
            "GRANT-DESIGN",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
            "SOFTWARE-PACKAGE",
        };
        /// <summary>
        /// Checked against the DEST of DIAGNOSTIC-COMMON-ELEMENT-REF elements.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM = {
            "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
            "DIAGNOSTIC-INDICATOR-PORT-MAPPING",
            "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING",
            "DIAGNOSTIC-PROVIDED-DATA-MAPPING",
            "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
        };
        /// <summary>
        /// Checked against the DEST of SOURCE-ELEMENT-REF and IDENTIFIABLE-REF elements, and of
        /// each ELEMENT-REF child of ELEMENT-REFS.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = {
            "COM-EVENT-GRANT",
            "COM-EVENT-GRANT-DESIGN",
            "COM-FIELD-GRANT",
            "COM-FIELD-GRANT-DESIGN",
            "COM-FIND-SERVICE-GRANT",
            "COM-FIND-SERVICE-GRANT-DESIGN",
            "COM-METHOD-GRANT",
            "COM-METHOD-GRANT-DESIGN",
            "COM-OFFER-SERVICE-GRANT",
            "COM-OFFER-SERVICE-GRANT-DESIGN",
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CLEAR-CONDITION-NEEDS",
            "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-NEEDS",
            "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-INDICATOR-NEEDS",
            "DIAGNOSTIC-INDICATOR-PORT-MAPPING",
            "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-PROVIDED-DATA-MAPPING",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
            "GRANT",
            "GRANT-DESIGN",
            "IAM-MODULE-INSTANTIATION",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
            "SOFTWARE-PACKAGE",
            "UCM-MODULE-INSTANTIATION",
        };
        /// <summary>
        /// Checked against the DEST of NON-OS-MODULE-INSTANTIATION-REF elements.
        /// </summary>
        private readonly string[] new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM = {
            "IAM-MODULE-INSTANTIATION",
            "UCM-MODULE-INSTANTIATION",
        };
        /// <summary>
        /// Checked against the DEST of the interface reference kinds grouped in the removal switch,
        /// such as PORT-INTERFACE-REF and PROVIDED-INTERFACE-TREF.
        /// </summary>
        private readonly string[] new_PORT_INTERFACE__SUBTYPES_ENUM = {
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
        };
        /// <summary>
        /// The widest list. It is checked against the text of ACL-OBJECT-CLASS and GLOBAL-ELEMENT,
        /// the DEST of each OBJECT-REF under ACL-OBJECT-SET, and the DEST of the generic reference
        /// kinds such as VALUE-REF. DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING is absent, so
        /// such references survive to be renamed later.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = {
            "COM-EVENT-GRANT",
            "COM-EVENT-GRANT-DESIGN",
            "COM-FIELD-GRANT",
            "COM-FIELD-GRANT-DESIGN",
            "COM-FIND-SERVICE-GRANT",
            "COM-FIND-SERVICE-GRANT-DESIGN",
            "COM-METHOD-GRANT",
            "COM-METHOD-GRANT-DESIGN",
            "COM-OFFER-SERVICE-GRANT",
            "COM-OFFER-SERVICE-GRANT-DESIGN",
            "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-ABSTRACT-ROUTINE-INTERFACE",
            "DIAGNOSTIC-CLEAR-CONDITION-NEEDS",
            "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-NEEDS",
            "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-INDICATOR-NEEDS",
            "DIAGNOSTIC-INDICATOR-PORT-MAPPING",
            "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PORT-INTERFACE",
            "DIAGNOSTIC-PROVIDED-DATA-MAPPING",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
            "GRANT",
            "GRANT-DESIGN",
            "IAM-MODULE-INSTANTIATION",
            "NM-NETWORK-HANDLE",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
            "SOFTWARE-PACKAGE",
            "UCM-MODULE-INSTANTIATION",
        };
        /// <summary>
        /// Checked against the DEST of CALLBACK-HEADER-REF elements.
        /// </summary>
        private readonly string[] new_SERVICE_NEEDS__SUBTYPES_ENUM = {
            "DIAGNOSTIC-CLEAR-CONDITION-NEEDS",
            "DIAGNOSTIC-GENERIC-UDS-NEEDS",
            "DIAGNOSTIC-INDICATOR-NEEDS",
        };
        /// <summary>
        /// Local names dropped wherever they appear in the tree, whatever their parent or
        /// namespace, because the lookup uses only LocalName. The set mixes whole element types,
        /// such as SOFTWARE-PACKAGE, with child element names such as DEPENDS-ON or LICENSE-REFS.
        /// The lookup is case-sensitive, so "depends-on" would not match.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string> {
            "COM-EVENT-GRANT",
            "COM-EVENT-GRANT-DESIGN",
            "COM-FIELD-GRANT",
            "COM-FIELD-GRANT-DESIGN",
            "COM-FIND-SERVICE-GRANT",
            "COM-FIND-SERVICE-GRANT-DESIGN",
            "COM-METHOD-GRANT",
            "COM-METHOD-GRANT-DESIGN",
            "COM-OFFER-SERVICE-GRANT",
            "COM-OFFER-SERVICE-GRANT-DESIGN",
            "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING",
            "DIAGNOSTIC-CONDITION-INTERFACE",
            "DIAGNOSTIC-DTC-INFORMATION-INTERFACE",
            "DIAGNOSTIC-DATA-ELEMENT-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-GENERIC-INTERFACE",
            "DIAGNOSTIC-DATA-IDENTIFIER-INTERFACE",
            "DIAGNOSTIC-DO-IP-GROUP-IDENTIFICATION-INTERFACE",
            "DIAGNOSTIC-DO-IP-POWER-MODE-INTERFACE",
            "DIAGNOSTIC-DOWNLOAD-INTERFACE",
            "DIAGNOSTIC-EVENT-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-INTERFACE",
            "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
            "DIAGNOSTIC-INDICATOR-INTERFACE",
            "DIAGNOSTIC-INDICATOR-PORT-MAPPING",
            "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING",
            "DIAGNOSTIC-MONITOR-INTERFACE",
            "DIAGNOSTIC-OPERATION-CYCLE-INTERFACE",
            "DIAGNOSTIC-PROVIDED-DATA-MAPPING",
            "DIAGNOSTIC-ROUTINE-GENERIC-INTERFACE",
            "DIAGNOSTIC-ROUTINE-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-INTERFACE",
            "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING",
            "DIAGNOSTIC-SERVICE-VALIDATION-INTERFACE",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
            "DIAGNOSTIC-UPLOAD-INTERFACE",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
            "SOFTWARE-PACKAGE",
            "DIAGNOSTIC-CLEAR-CONDITION-NEEDS",
            "DIAGNOSTIC-GENERIC-UDS-NEEDS",
            "DIAGNOSTIC-INDICATOR-NEEDS",
            "IAM-MODULE-INSTANTIATION",
            "UCM-MODULE-INSTANTIATION",
            "NETWORK-HANDLES",
            "PRE-MAPPING",
            "PROCESS-STATE-MACHINE",
            "CONFLICTS-TO",
            "LICENSE-REFS",
            "RELEASE-NOTES-REF",
            "VENDOR-SIGNATURE-REF",
            "DEPENDS-ON",
        };

        /// <summary>
        /// All input handling is delegated to the base converter.
        /// </summary>
        public SchemaConverter00047To00046(SchemaConverterInput input)
            : base(input) { }

        /// <summary>
        /// Returns a namespace URI and a schema file name separated by a space, the pair form used
        /// in an xsi:schemaLocation value, pointing at the AUTOSAR_00046 schema file.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_00046.xsd";
        }

        /// <summary>
        /// Processes one element and then its children; the base converter calls this, and it calls
        /// itself for every surviving child. The order is removal by name, removal of named
        /// children, removal of references by target type, renaming, and finally recursion. An
        /// element removed at an earlier stage never reaches the later ones.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // This check runs before anything else, so a listed element is dropped together with
            // its whole subtree. Its descendants are never visited, and their own removals or
            // renames are not reported separately.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The message names the removed element and its parent. For example, a
                // COM-EVENT-GRANT inside ELEMENTS is reported as COM-EVENT-GRANT removed from
                // ELEMENTS; the parent is read before Remove detaches the element.
                RegisterChange(ChangeType.Breaking,
                    AutosarSerializerMessages.SchemaConverterWarningMessage(
                        String.Format(
                            Resources
                                .MessageRemoved0ElementFrom1Element,
                            element.Name.LocalName,
                            element.Parent.Name.LocalName),
                        element));
                // Returning right after Remove stops the later switches from touching a detached
                // element.
                element.Remove();
                return;
            }

            // Removes named children from a few container types. The container itself stays and
            // continues to the reference and rename stages.
            switch (element.Name.LocalName)
            {
            // A PNC-MAPPING keeps its other content but loses its SERVICE-INSTANCE-REFS children.
            case "PNC-MAPPING":
                RemoveElementsNamed(this, element, "SERVICE-INSTANCE-REFS");
                break;


            // A PROCESS-DESIGN loses its EXECUTABLE-REF children.
            case "PROCESS-DESIGN":
                RemoveElementsNamed(this, element, "EXECUTABLE-REF");
                break;


            // A PROCESS-TO-MACHINE-MAPPING loses its DESIGN-REF children.
            case "PROCESS-TO-MACHINE-MAPPING":
                RemoveElementsNamed(this, element, "DESIGN-REF");
                break;


            // A SOFTWARE-CLUSTER loses its VENDOR-ID children.
            case "SOFTWARE-CLUSTER":
                RemoveElementsNamed(this, element, "VENDOR-ID");
                break;


            // A SOFTWARE-CLUSTER-DESIGN loses its CONTAINED-PROCESS-REFS children.
            case "SOFTWARE-CLUSTER-DESIGN":
                RemoveElementsNamed(this, element, "CONTAINED-PROCESS-REFS");
                break;
            }

            // Set only when the current element itself was removed in the next switch; it then
            // ends processing before the rename stage and the recursion.
            bool removed = false;

            // Each case picks the subtype array that fits the reference kind. For example,
            // VALUE-REF DEST="SOFTWARE-PACKAGE" is found in the referrable list and the result is
            // stored in removed, whereas VALUE-REF DEST="ECU-INSTANCE" is not listed and the
            // element goes on.
            switch (element.Name.LocalName)
            {
            // Both AR-element reference kinds share one list.
            case "CONTAINED-AR-ELEMENT-REF":
            case "REQUIRED-AR-ELEMENT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_AR_ELEMENT__SUBTYPES_ENUM);
                break;


            // Only module instantiation references are checked here.
            case "MODULE-INSTANTIATION-REF":
                removed = RemoveIfDestValueInArray(this, element, new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                break;


            // Blueprint and derived-from-blueprint references share the blueprint list.
            case "DERIVED-FROM-BLUEPRINT-REF":
            case "BLUEPRINT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);
                break;


            // Derived object references use the blueprintable list.
            case "DERIVED-OBJECT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                break;


            // Evaluated element references use the collectable element list.
            case "EVALUATED-ELEMENT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                break;


            // Diagnostic common element references use their own short list of port and data
            // mappings.
            case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
                break;


            // Both names use the identifiable list, which also covers the NEEDS, module
            // instantiation and mapping types.
            case "SOURCE-ELEMENT-REF":
            case "IDENTIFIABLE-REF":
                removed = RemoveIfDestValueInArray(this, element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                break;


            // The container is never removed here. Each ELEMENT-REF child is checked on its own,
            // and the results are not stored, so removed stays false and the container goes on to
            // renaming and recursion. The loop removes elements, so it only works safely if
            // ElementsNamed yields a snapshot rather than a live sequence.
            case "ELEMENT-REFS":
                foreach (XElement child in element.ElementsNamed("ELEMENT-REF"))
                {
                    RemoveIfDestValueInArray(this, child, new_IDENTIFIABLE__SUBTYPES_ENUM);
                }
                break;


            // Non-OS module instantiation references use their own list.
            case "NON-OS-MODULE-INSTANTIATION-REF":
                removed = RemoveIfDestValueInArray(this, element, new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                break;


            // All of these interface reference kinds share the port interface list.
            case "REQUIRED-INTERFACE-TREF":
            case "PROVIDED-INTERFACE-TREF":
            case "DERIVED-PORT-INTERFACE-REF":
            case "INTERFACE-REF":
            case "PORT-INTERFACE-REF":
            case "PROVIDED-REQUIRED-INTERFACE-TREF":
            case "PORT-INTERFACE-BLUEPRINT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_PORT_INTERFACE__SUBTYPES_ENUM);
                break;


            // These two elements carry a type name as text rather than in a DEST attribute, so
            // their Value is looked up directly.
            case "ACL-OBJECT-CLASS":
            case "GLOBAL-ELEMENT":
                // Contains here is the LINQ array lookup with ordinal, case-sensitive comparison
                // on the full text, so leading or trailing whitespace in the text prevents a
                // match.
                if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                {
                    RegisterChange(ChangeType.Breaking,
                        AutosarSerializerMessages.SchemaConverterWarningMessage(
                            String.Format(
                                Resources
                                    .MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                element.Name.LocalName, element.Parent.Name.LocalName, element.Value),
                            element));
                    element.Remove();
                    removed = true;
                }
                break;


            // The ACL object set itself is kept. Each OBJECT-REF nested under OBJECT-REFS is
            // checked against the referrable list, and the results are not stored.
            case "ACL-OBJECT-SET":
                foreach (XElement child in element.ElementsNamed("OBJECT-REFS"))
                {
                    foreach (XElement objectRef in child.ElementsNamed("OBJECT-REF"))
                    {
                        RemoveIfDestValueInArray(this, objectRef, new_REFERRABLE__SUBTYPES_ENUM);
                    }
                }
                break;


            // Generic reference kinds that can point at any referrable element use the widest
            // list.
            case "LC-OBJECT-REF":
            case "SECOND-ELEMENT-REF":
            case "REFERRABLE-REF":
            case "VALUE-REF":
            case "USE-INSTEAD-REF":
            case "SDX-REF":
            case "FIRST-ELEMENT-REF":
                removed = RemoveIfDestValueInArray(this, element, new_REFERRABLE__SUBTYPES_ENUM);
                break;


            // Callback header references use the service needs list.
            case "CALLBACK-HEADER-REF":
                removed = RemoveIfDestValueInArray(this, element, new_SERVICE_NEEDS__SUBTYPES_ENUM);
                break;
            }

            // A removed element is detached, so renaming or recursing into it would have no effect
            // on the document.
            if (removed)
            {
                return;
            }

            XElement toSkip = null;

            // Rename stage. It rewrites element names and DEST values that the target schema
            // spells differently, reporting each rewrite as NonBreaking.
            switch (element.Name.LocalName)
            {
            // For example, DEST="DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING" becomes
            // DEST="DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING". Any other DEST, or a missing DEST
            // attribute, leaves the element unchanged.
            case "CONTAINED-AR-ELEMENT-REF":
            case "REQUIRED-AR-ELEMENT-REF":
                if (element.AttributeNamed("DEST") is XAttribute contarenaAttribute0 && contarenaAttribute0.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    contarenaAttribute0.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                }
                break;


            // Same DEST rewrite for evaluated element references.
            case "EVALUATED-ELEMENT-REF":
                if (element.AttributeNamed("DEST") is XAttribute evalueleAttribute1 && evalueleAttribute1.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    evalueleAttribute1.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                }
                break;


            // Same DEST rewrite for diagnostic common element references.
            case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                if (element.AttributeNamed("DEST") is XAttribute diagcomAttribute2 && diagcomAttribute2.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    diagcomAttribute2.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                }
                break;


            // Same DEST rewrite for identifiable and source element references.
            case "IDENTIFIABLE-REF":
            case "SOURCE-ELEMENT-REF":
                if (element.AttributeNamed("DEST") is XAttribute identiAttribute3 && identiAttribute3.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    identiAttribute3.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                }
                break;


            // Rewrites the DEST of each ELEMENT-REF child that survived the removal loop above,
            // registering one change per rewritten child.
            case "ELEMENT-REFS":
                foreach (XElement child in element.ElementsNamed("ELEMENT-REF"))
                {
                    if (child.AttributeNamed("DEST") is XAttribute elemenAttribute4 && elemenAttribute4.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        elemenAttribute4.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                    }
                }
                break;


            // Same DEST rewrite for the generic reference kinds.
            case "SECOND-ELEMENT-REF":
            case "VALUE-REF":
            case "LC-OBJECT-REF":
            case "USE-INSTEAD-REF":
            case "REFERRABLE-REF":
            case "SDX-REF":
            case "FIRST-ELEMENT-REF":
                if (element.AttributeNamed("DEST") is XAttribute sAttribute5 && sAttribute5.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    sAttribute5.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                }
                break;


            // These elements hold the type name as text, so the element Value is rewritten instead
            // of an attribute.
            case "ACL-OBJECT-CLASS":
            case "GLOBAL-ELEMENT":
                if (element.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    element.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                }
                break;


            // Rewrites the DEST of each nested OBJECT-REF that survived the removal loop, one
            // registered change each.
            case "ACL-OBJECT-SET":
                foreach (XElement child in element.ElementsNamed("OBJECT-REFS"))
                {
                    foreach (XElement objectRef in child.ElementsNamed("OBJECT-REF"))
                    {
                        if (objectRef.AttributeNamed("DEST") is XAttribute aclobjeAttribute6 && aclobjeAttribute6.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING")
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            aclobjeAttribute6.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING";
                        }
                    }
                }
                break;


            // Renames every DATA-PROTOTYPE-IN-SERVICE-INTERFACE-REF child, keeping the parent's
            // namespace so the renamed child stays in the document's namespace.
            case "DATA-PROTOTYPES":
                foreach (XElement child in element.ElementsNamed("DATA-PROTOTYPE-IN-SERVICE-INTERFACE-REF"))
                {
                    RegisterChange(ChangeType.NonBreaking);
                    child.Name = XName.Get("DATA-PROTOTYPE-IN-PORT-INTERFACE-REF", element.Name.NamespaceName);
                }
                break;


            // The mapping element is renamed to match the DEST rewrites above, so references and
            // their target agree after conversion.
            case "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING":
                {
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING", element.Name.NamespaceName);
                    // Only the first matching child, if any, is replaced. If there is none, the
                    // element is only renamed and one change is registered; otherwise two changes
                    // are registered.
                    XElement child = element.ElementNamed("SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF");
                    if (child != null)
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        // The new element takes the old child's elements as content. LINQ to XML
                        // copies elements that already have a parent, so the originals stay with
                        // the old child until it is removed below. Attributes and text directly on
                        // the old child are not carried over.
                        XElement replacement = new XElement(
                            XName.Get("MAPPED-SWC-SERVICE-DEPENDENCY-IREF", element.Name.NamespaceName),
                            child.Elements());
                        // The replacement is placed right after DIAGNOSTIC-DATA-IDENTIFIER-REF
                        // when that child exists, otherwise at the front of the element, so the
                        // child order inside the mapping is set here.
                        XElement ddiRef = element.ElementNamed("DIAGNOSTIC-DATA-IDENTIFIER-REF");
                        if (ddiRef != null)
                        {
                            ddiRef.AddAfterSelf(replacement);
                        }
                        else
                        {
                            element.AddFirst(replacement);
                        }
                        // The old child is removed only after its content has been copied into the
                        // replacement.
                        child.Remove();
                    }
                    break;
                }


            // Plain element renames follow. Content and attributes are kept, and the namespace is
            // taken from the element itself.
            case "INIT-RESOURCE":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("K-INIT-RESOURCE", element.Name.NamespaceName);
                break;


            // RUN-RESOURCE is renamed to K-RUN-RESOURCE, keeping its content.
            case "RUN-RESOURCE":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("K-RUN-RESOURCE", element.Name.NamespaceName);
                break;


            // PROCESS-STATE-IREF is renamed to PROCESS-MODE-IREF.
            case "PROCESS-STATE-IREF":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("PROCESS-MODE-IREF", element.Name.NamespaceName);
                break;


            // The container and its item (next case) are renamed separately, as each is visited on
            // its own during recursion.
            case "STATE-DEPENDENT-STARTUP-CONFIGS":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("MODE-DEPENDENT-STARTUP-CONFIGS", element.Name.NamespaceName);
                break;


            // Item element of the container renamed above.
            case "STATE-DEPENDENT-STARTUP-CONFIG":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("MODE-DEPENDENT-STARTUP-CONFIG", element.Name.NamespaceName);
                break;


            // The container and its item (next case) are renamed separately, in the same way.
            case "FUNCTION-GROUP-STATE-IREFS":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("FUNCTION-GROUP-MODE-IREFS", element.Name.NamespaceName);
                break;


            // Item element of the container renamed above.
            case "FUNCTION-GROUP-STATE-IREF":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("FUNCTION-GROUP-MODE-IREF", element.Name.NamespaceName);
                break;
            }

            if (removed)
            {
                return;
            }

            // ToList takes a snapshot first, because recursive calls may remove or rename
            // children, and changing the live child sequence while enumerating it could skip
            // elements. toSkip is never given a value here, so every child in the snapshot is
            // visited, including a replacement added in the mapping case above.
            foreach (XElement child in element.Elements().ToList())
            {
                if (child != toSkip)
                {
                    RecurseElements(child);
                }
            }
        }
    }
}
