/*
 * Rewrites an AUTOSAR XML tree for the 4.3.0 schema named by GetSchemaLocation by deleting
 * elements, child properties and references in one pre-order walk. RecurseElements does all the
 * work for each element in a fixed order. It first drops whole elements whose local name is in a
 * removal set. It then strips named children from certain parents and passes reference elements,
 * or their ref children, to RemoveIfDestValueInArray together with a list of element names.
 * Finally it recurses into a snapshot of the remaining children. The name lists are instance
 * fields read by every recursive call, and each removal this file performs directly is reported
 * through RegisterChange as Breaking before the element is detached.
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
    /// Only two hooks of AbstractAutosar4SchemaConverter are overridden here: the schema location
    /// string and the per-element walk. Everything else, including how the walk is started, belongs
    /// to the base class.
    /// </summary>
    internal class SchemaConverter431To430 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Each new_…__SUBTYPES_ENUM array is a fixed list of element names. It is handed to
        /// RemoveIfDestValueInArray for the ref slots of one kind in the switch below, so changing
        /// an array changes the check for every case that uses it. The arrays are readonly
        /// references, but their contents can still be changed at run time.
        /// </summary>
        private readonly string[] new_APPLICATION_COMPOSITE_ELEMENT_DATA_PROTOTYPE__SUBTYPES_ENUM = new string[]{"APPLICATION-ASSOC-MAP-ELEMENT"};
        private readonly string[] new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM = new string[]{"APPLICATION-ASSOC-MAP-DATA-TYPE"};
        /// <summary>
        /// The blueprint list and the blueprintable list below hold the same thirteen names in the
        /// same order. They are still passed separately: BLUEPRINT-REF and
        /// DERIVED-FROM-BLUEPRINT-REF use this one, while DERIVED-OBJECT-REF uses the next.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[]{"ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE", "APPLICATION-ASSOC-MAP-DATA-TYPE", "CRYPTO-NEED", "PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "REST-ABSTRACT-ENDPOINT", "REST-ENDPOINT-DELETE", "REST-ENDPOINT-GET", "REST-ENDPOINT-POST", "REST-ENDPOINT-PUT", "REST-SERVICE-INTERFACE", "SERVICE-INTERFACE"};
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[]{"ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE", "APPLICATION-ASSOC-MAP-DATA-TYPE", "CRYPTO-NEED", "PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "REST-ABSTRACT-ENDPOINT", "REST-ENDPOINT-DELETE", "REST-ENDPOINT-GET", "REST-ENDPOINT-POST", "REST-ENDPOINT-PUT", "REST-SERVICE-INTERFACE", "SERVICE-INTERFACE"};
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = new string[]{"APPLICATION-ASSOC-MAP-ELEMENT", "FIELD", "MACHINE", "REST-ABSTRACT-NUMERICAL-PROPERTY-DEF", "REST-ABSTRACT-PROPERTY-DEF", "REST-ARRAY-PROPERTY-DEF", "REST-BOOLEAN-PROPERTY-DEF", "REST-INTEGER-PROPERTY-DEF", "REST-NUMBER-PROPERTY-DEF", "REST-OBJECT-REF", "REST-PRIMITIVE-PROPERTY-DEF", "REST-STRING-PROPERTY-DEF", "ROOT-SW-COMPONENT-PROTOTYPE"};
        private readonly string[] new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM = new string[]{"FIELD"};
        private readonly string[] new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM = new string[]{"APPLICATION-ASSOC-MAP-DATA-TYPE"};
        /// <summary>
        /// Used only for EVALUATED-ELEMENT-REF. It overlaps heavily with elementNamesToRemove, so
        /// many elements of these kinds are deleted outright before any reference to them is looked
        /// at.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[]{"ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE", "ADAPTIVE-AUTOSAR-APPLICATION", "ADAPTIVE-PLATFORM-SERVICE-INSTANCE", "ALLOCATOR", "APPLICATION-ASSOC-MAP-DATA-TYPE", "CRYPTO-DRIVER", "CRYPTO-NEED", "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING", "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS", "E-2-E-PROFILE-CONFIGURATION-SET", "EXECUTABLE", "GENERAL-PURPOSE-CONNECTION", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "INTERFACE-MAPPING-SET", "MACHINE", "PERSISTENCY-FILE", "PERSISTENCY-FILE-ARRAY", "PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PERSISTENCY-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING", "PHM-CONTRIBUTION-TO-MACHINE-MAPPING", "PLATFORM-HEALTH-MANAGEMENT-CONTRIBUTION", "PORT-INTERFACE-TO-DATA-TYPE-MAPPING", "PROCESS", "PROCESS-TO-MACHINE-MAPPING-SET", "PROVIDED-AP-SERVICE-INSTANCE", "PROVIDED-SOMEIP-SERVICE-INSTANCE", "PROVIDED-USER-DEFINED-SERVICE-INSTANCE", "REQUIRED-AP-SERVICE-INSTANCE", "REQUIRED-SOMEIP-SERVICE-INSTANCE", "REQUIRED-USER-DEFINED-SERVICE-INSTANCE", "REST-HTTP-PORT-PROTOTYPE-MAPPING", "REST-SERVICE-INTERFACE", "SECURE-COM-PROPS-SET", "SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET", "SERVICE-INTERFACE", "SERVICE-INTERFACE-DEPLOYMENT", "SERVICE-INTERFACE-MAPPING-SET", "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT", "SOFTWARE-CLUSTER", "SOFTWARE-CLUSTER-REQUIREMENT", "SOMEIP-DATA-PROTOTYPE-TRANSFORMATION-PROPS", "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SOMEIP-SERVICE-INTERFACE-DEPLOYMENT", "STARTUP-CONFIG-SET", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET", "UPLOADABLE-PACKAGE-ELEMENT", "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "USER-DEFINED-SERVICE-INTERFACE-DEPLOYMENT"};
        private readonly string[] new_DATA_PROTOTYPE__SUBTYPES_ENUM = new string[]{"APPLICATION-ASSOC-MAP-ELEMENT", "FIELD"};
        private readonly string[] new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM = new string[]{"DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS"};
        /// <summary>
        /// Checked for SOURCE-ELEMENT-REF, IDENTIFIABLE-REF and each ELEMENT-REF inside
        /// ELEMENT-REFS.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[]{"ACTION", "ACTION-ITEM", "ACTION-LIST", "ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE", "ADAPTIVE-AUTOSAR-APPLICATION", "ADAPTIVE-MODULE-INSTANTIATION", "ADAPTIVE-PLATFORM-SERVICE-INSTANCE", "ADAPTIVE-SWC-INTERNAL-BEHAVIOR", "ALIVE-SUPERVISION", "ALLOCATOR", "AP-SOMEIP-TRANSFORMATION-PROPS", "APPLICATION-ACTION-ITEM", "APPLICATION-ASSOC-MAP-DATA-TYPE", "APPLICATION-ASSOC-MAP-ELEMENT", "ARBITRATION", "CHECKPOINT-TRANSITION", "CRYPTO-DRIVER", "CRYPTO-JOB", "CRYPTO-KEY-SLOT", "CRYPTO-MODULE-INSTANTIATION", "CRYPTO-NEED", "CRYPTO-NEED-TO-CRYPTO-JOB-MAPPING", "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING", "CRYPTO-PRIMITIVE", "DEADLINE-SUPERVISION", "DIAGNOSTIC-ROUTINE-SUBFUNCTION", "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS", "E-2-E-PROFILE-CONFIGURATION", "E-2-E-PROFILE-CONFIGURATION-SET", "END-2-END-EVENT-PROTECTION-PROPS", "EVENT-MAPPING", "EXECUTABLE", "FIELD", "FIELD-MAPPING", "FIRE-AND-FORGET-MAPPING", "FUNCTION-INHIBITION-AVAILABILITY-NEEDS", "FURTHER-ACTION-BYTE-NEEDS", "GENERAL-PURPOSE-CONNECTION", "GENERIC-MODULE-INSTANTIATION", "GLOBAL-SUPERVISION-ENTITY", "HEALTH-CHANNEL", "HEALTH-CHANNEL-EXTERNAL-MODE", "HEALTH-CHANNEL-SUPERVISION", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "INTERFACE-MAPPING", "INTERFACE-MAPPING-SET", "LOGICAL-EXPRESSION", "LOGICAL-SUPERVISION", "MACHINE", "METHOD-MAPPING", "NON-OS-MODULE-INSTANTIATION", "OS-MODULE-INSTANTIATION", "PERSISTENCY-FILE", "PERSISTENCY-FILE-ARRAY", "PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PERSISTENCY-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING", "PHM-CHECKPOINT", "PHM-CONTRIBUTION-TO-MACHINE-MAPPING", "PLATFORM-ACTION-ITEM", "PLATFORM-HEALTH-MANAGEMENT-CONTRIBUTION", "PORT-INTERFACE-TO-DATA-TYPE-MAPPING", "PRESHARED-KEY-IDENTITY", "PROCESS", "PROCESS-TO-MACHINE-MAPPING", "PROCESS-TO-MACHINE-MAPPING-SET", "PROCESSOR", "PROCESSOR-CORE", "PROVIDED-AP-SERVICE-INSTANCE", "PROVIDED-SOMEIP-SERVICE-INSTANCE", "PROVIDED-USER-DEFINED-SERVICE-INSTANCE", "PSK-IDENTITY-TO-KEY-SLOT-MAPPING", "REQUIRED-AP-SERVICE-INSTANCE", "REQUIRED-SOMEIP-SERVICE-INSTANCE", "REQUIRED-USER-DEFINED-SERVICE-INSTANCE", "RESOURCE-GROUP", "REST-ABSTRACT-ENDPOINT", "REST-ABSTRACT-NUMERICAL-PROPERTY-DEF", "REST-ABSTRACT-PROPERTY-DEF", "REST-ARRAY-PROPERTY-DEF", "REST-BOOLEAN-PROPERTY-DEF", "REST-ELEMENT-DEF", "REST-ENDPOINT-DELETE", "REST-ENDPOINT-GET", "REST-ENDPOINT-POST", "REST-ENDPOINT-PUT", "REST-HTTP-PORT-PROTOTYPE-MAPPING", "REST-INTEGER-PROPERTY-DEF", "REST-NUMBER-PROPERTY-DEF", "REST-OBJECT-REF", "REST-PRIMITIVE-PROPERTY-DEF", "REST-RESOURCE-DEF", "REST-SERVICE-INTERFACE", "REST-STRING-PROPERTY-DEF", "ROOT-SW-COMPONENT-PROTOTYPE", "RULE", "SEC-OC-DEPLOYMENT", "SEC-OC-JOB-MAPPING", "SEC-OC-JOB-REQUIREMENT", "SEC-OC-SECURE-COM-PROPS", "SECURE-COM-PROPS", "SECURE-COM-PROPS-SET", "SECURE-COMMUNICATION-DEPLOYMENT", "SERVICE-EVENT-DEPLOYMENT", "SERVICE-FIELD-DEPLOYMENT", "SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET", "SERVICE-INTERFACE", "SERVICE-INTERFACE-APPLICATION-ERROR-MAPPING", "SERVICE-INTERFACE-DEPLOYMENT", "SERVICE-INTERFACE-ELEMENT-MAPPING", "SERVICE-INTERFACE-ELEMENT-SECURE-COM-CONFIG", "SERVICE-INTERFACE-EVENT-MAPPING", "SERVICE-INTERFACE-FIELD-MAPPING", "SERVICE-INTERFACE-MAPPING", "SERVICE-INTERFACE-MAPPING-SET", "SERVICE-INTERFACE-METHOD-MAPPING", "SERVICE-METHOD-DEPLOYMENT", "SIGNAL-BASED-EVENT-DEPLOYMENT", "SIGNAL-BASED-FIELD-DEPLOYMENT", "SIGNAL-BASED-FIELD-TO-I-SIGNAL-TRIGGERING-MAPPING", "SIGNAL-BASED-METHOD-DEPLOYMENT", "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT", "SOFTWARE-CLUSTER", "SOFTWARE-CLUSTER-REQUIREMENT", "SOMEIP-DATA-PROTOTYPE-TRANSFORMATION-PROPS", "SOMEIP-EVENT-DEPLOYMENT", "SOMEIP-EVENT-GROUP", "SOMEIP-FIELD-DEPLOYMENT", "SOMEIP-METHOD-DEPLOYMENT", "SOMEIP-PROVIDED-EVENT-GROUP", "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SOMEIP-SERVICE-INTERFACE-DEPLOYMENT", "STARTUP-CONFIG", "STARTUP-CONFIG-SET", "SUPERVISION-ENTITY", "TLS-DEPLOYMENT", "TLS-JOB-MAPPING", "TLS-JOB-REQUIREMENT", "TLS-SECURE-COM-PROPS", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET", "UPLOADABLE-PACKAGE-ELEMENT", "USER-DEFINED-EVENT-DEPLOYMENT", "USER-DEFINED-FIELD-DEPLOYMENT", "USER-DEFINED-METHOD-DEPLOYMENT", "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "USER-DEFINED-SERVICE-INTERFACE-DEPLOYMENT", "USER-DEFINED-TRANSFORMATION-PROPS", "WATCHDOG-ACTION-ITEM"};
        private readonly string[] new_PORT_INTERFACE__SUBTYPES_ENUM = new string[]{"PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "REST-SERVICE-INTERFACE", "SERVICE-INTERFACE"};
        /// <summary>
        /// This list contains SOMEIP-REQUIRED-EVENT-GROUP, which the identifiable list above does
        /// not. It is used both for reference elements and for the text value of ACL-OBJECT-CLASS
        /// and GLOBAL-ELEMENT.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[]{"ACTION", "ACTION-ITEM", "ACTION-LIST", "ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE", "ADAPTIVE-AUTOSAR-APPLICATION", "ADAPTIVE-MODULE-INSTANTIATION", "ADAPTIVE-PLATFORM-SERVICE-INSTANCE", "ADAPTIVE-SWC-INTERNAL-BEHAVIOR", "ALIVE-SUPERVISION", "ALLOCATOR", "AP-SOMEIP-TRANSFORMATION-PROPS", "APPLICATION-ACTION-ITEM", "APPLICATION-ASSOC-MAP-DATA-TYPE", "APPLICATION-ASSOC-MAP-ELEMENT", "ARBITRATION", "CHECKPOINT-TRANSITION", "CRYPTO-DRIVER", "CRYPTO-JOB", "CRYPTO-KEY-SLOT", "CRYPTO-MODULE-INSTANTIATION", "CRYPTO-NEED", "CRYPTO-NEED-TO-CRYPTO-JOB-MAPPING", "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING", "CRYPTO-PRIMITIVE", "DEADLINE-SUPERVISION", "DIAGNOSTIC-ROUTINE-SUBFUNCTION", "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS", "E-2-E-PROFILE-CONFIGURATION", "E-2-E-PROFILE-CONFIGURATION-SET", "END-2-END-EVENT-PROTECTION-PROPS", "EVENT-MAPPING", "EXECUTABLE", "FIELD", "FIELD-MAPPING", "FIRE-AND-FORGET-MAPPING", "FUNCTION-INHIBITION-AVAILABILITY-NEEDS", "FURTHER-ACTION-BYTE-NEEDS", "GENERAL-PURPOSE-CONNECTION", "GENERIC-MODULE-INSTANTIATION", "GLOBAL-SUPERVISION-ENTITY", "HEALTH-CHANNEL", "HEALTH-CHANNEL-EXTERNAL-MODE", "HEALTH-CHANNEL-SUPERVISION", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "INTERFACE-MAPPING", "INTERFACE-MAPPING-SET", "LOGICAL-EXPRESSION", "LOGICAL-SUPERVISION", "MACHINE", "METHOD-MAPPING", "NON-OS-MODULE-INSTANTIATION", "OS-MODULE-INSTANTIATION", "PERSISTENCY-FILE", "PERSISTENCY-FILE-ARRAY", "PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PERSISTENCY-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING", "PHM-CHECKPOINT", "PHM-CONTRIBUTION-TO-MACHINE-MAPPING", "PLATFORM-ACTION-ITEM", "PLATFORM-HEALTH-MANAGEMENT-CONTRIBUTION", "PORT-INTERFACE-TO-DATA-TYPE-MAPPING", "PRESHARED-KEY-IDENTITY", "PROCESS", "PROCESS-TO-MACHINE-MAPPING", "PROCESS-TO-MACHINE-MAPPING-SET", "PROCESSOR", "PROCESSOR-CORE", "PROVIDED-AP-SERVICE-INSTANCE", "PROVIDED-SOMEIP-SERVICE-INSTANCE", "PROVIDED-USER-DEFINED-SERVICE-INSTANCE", "PSK-IDENTITY-TO-KEY-SLOT-MAPPING", "REQUIRED-AP-SERVICE-INSTANCE", "REQUIRED-SOMEIP-SERVICE-INSTANCE", "REQUIRED-USER-DEFINED-SERVICE-INSTANCE", "RESOURCE-GROUP", "REST-ABSTRACT-ENDPOINT", "REST-ABSTRACT-NUMERICAL-PROPERTY-DEF", "REST-ABSTRACT-PROPERTY-DEF", "REST-ARRAY-PROPERTY-DEF", "REST-BOOLEAN-PROPERTY-DEF", "REST-ELEMENT-DEF", "REST-ENDPOINT-DELETE", "REST-ENDPOINT-GET", "REST-ENDPOINT-POST", "REST-ENDPOINT-PUT", "REST-HTTP-PORT-PROTOTYPE-MAPPING", "REST-INTEGER-PROPERTY-DEF", "REST-NUMBER-PROPERTY-DEF", "REST-OBJECT-REF", "REST-PRIMITIVE-PROPERTY-DEF", "REST-RESOURCE-DEF", "REST-SERVICE-INTERFACE", "REST-STRING-PROPERTY-DEF", "ROOT-SW-COMPONENT-PROTOTYPE", "RULE", "SEC-OC-DEPLOYMENT", "SEC-OC-JOB-MAPPING", "SEC-OC-JOB-REQUIREMENT", "SEC-OC-SECURE-COM-PROPS", "SECURE-COM-PROPS", "SECURE-COM-PROPS-SET", "SECURE-COMMUNICATION-DEPLOYMENT", "SERVICE-EVENT-DEPLOYMENT", "SERVICE-FIELD-DEPLOYMENT", "SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET", "SERVICE-INTERFACE", "SERVICE-INTERFACE-APPLICATION-ERROR-MAPPING", "SERVICE-INTERFACE-DEPLOYMENT", "SERVICE-INTERFACE-ELEMENT-MAPPING", "SERVICE-INTERFACE-ELEMENT-SECURE-COM-CONFIG", "SERVICE-INTERFACE-EVENT-MAPPING", "SERVICE-INTERFACE-FIELD-MAPPING", "SERVICE-INTERFACE-MAPPING", "SERVICE-INTERFACE-MAPPING-SET", "SERVICE-INTERFACE-METHOD-MAPPING", "SERVICE-METHOD-DEPLOYMENT", "SIGNAL-BASED-EVENT-DEPLOYMENT", "SIGNAL-BASED-FIELD-DEPLOYMENT", "SIGNAL-BASED-FIELD-TO-I-SIGNAL-TRIGGERING-MAPPING", "SIGNAL-BASED-METHOD-DEPLOYMENT", "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT", "SOFTWARE-CLUSTER", "SOFTWARE-CLUSTER-REQUIREMENT", "SOMEIP-DATA-PROTOTYPE-TRANSFORMATION-PROPS", "SOMEIP-EVENT-DEPLOYMENT", "SOMEIP-EVENT-GROUP", "SOMEIP-FIELD-DEPLOYMENT", "SOMEIP-METHOD-DEPLOYMENT", "SOMEIP-PROVIDED-EVENT-GROUP", "SOMEIP-REQUIRED-EVENT-GROUP", "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SOMEIP-SERVICE-INTERFACE-DEPLOYMENT", "STARTUP-CONFIG", "STARTUP-CONFIG-SET", "SUPERVISION-ENTITY", "TLS-DEPLOYMENT", "TLS-JOB-MAPPING", "TLS-JOB-REQUIREMENT", "TLS-SECURE-COM-PROPS", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET", "UPLOADABLE-PACKAGE-ELEMENT", "USER-DEFINED-EVENT-DEPLOYMENT", "USER-DEFINED-FIELD-DEPLOYMENT", "USER-DEFINED-METHOD-DEPLOYMENT", "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "USER-DEFINED-SERVICE-INTERFACE-DEPLOYMENT", "USER-DEFINED-TRANSFORMATION-PROPS", "WATCHDOG-ACTION-ITEM"};
        private readonly string[] new_SERVICE_NEEDS__SUBTYPES_ENUM = new string[]{"FUNCTION-INHIBITION-AVAILABILITY-NEEDS", "FURTHER-ACTION-BYTE-NEEDS"};
        private readonly string[] new_SW_COMPONENT_TYPE__SUBTYPES_ENUM = new string[]{"ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE"};
        private readonly string[] new_TRANSFORMATION_PROPS__SUBTYPES_ENUM = new string[]{"AP-SOMEIP-TRANSFORMATION-PROPS", "USER-DEFINED-TRANSFORMATION-PROPS"};
        /// <summary>
        /// Unlike the subtype lists, this one is compared with the text of a HEADER-TYPE element
        /// itself through Contains, not with a reference.
        /// </summary>
        private readonly string[] new_CONTAINER_I_PDU_HEADER_TYPE_ENUM__SIMPLE = new string[]{"NO-HEADER"};
        /// <summary>
        /// Any element whose local name is in this set is removed wherever it occurs, whatever its
        /// parent is. The set mixes top-level element kinds such as MACHINE with child properties
        /// such as TAG-ID or NAMESPACES. A HashSet is used because this lookup runs for every
        /// element in the tree. Its default comparer is ordinal, so names must match exactly,
        /// including case.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string> { "ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE", "ADAPTIVE-AUTOSAR-APPLICATION", "ALLOCATOR", "APPLICATION-ASSOC-MAP-DATA-TYPE", "CRYPTO-DRIVER", "CRYPTO-NEED", "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING", "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS", "E-2-E-PROFILE-CONFIGURATION-SET", "EXECUTABLE", "GENERAL-PURPOSE-CONNECTION", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "INTERFACE-MAPPING-SET", "MACHINE", "PERSISTENCY-FILE", "PERSISTENCY-FILE-ARRAY", "PERSISTENCY-FILE-PROXY-INTERFACE", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PERSISTENCY-KEY-VALUE-DATABASE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE", "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING", "PHM-CONTRIBUTION-TO-MACHINE-MAPPING", "PLATFORM-HEALTH-MANAGEMENT-CONTRIBUTION", "PORT-INTERFACE-TO-DATA-TYPE-MAPPING", "PROCESS", "PROCESS-TO-MACHINE-MAPPING-SET", "PROVIDED-SOMEIP-SERVICE-INSTANCE", "PROVIDED-USER-DEFINED-SERVICE-INSTANCE", "REQUIRED-SOMEIP-SERVICE-INSTANCE", "REQUIRED-USER-DEFINED-SERVICE-INSTANCE", "REST-HTTP-PORT-PROTOTYPE-MAPPING", "REST-SERVICE-INTERFACE", "SECURE-COM-PROPS-SET", "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET", "SERVICE-INTERFACE", "SERVICE-INTERFACE-MAPPING-SET", "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT", "SOFTWARE-CLUSTER", "SOFTWARE-CLUSTER-REQUIREMENT", "SOMEIP-DATA-PROTOTYPE-TRANSFORMATION-PROPS", "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "SOMEIP-SERVICE-INTERFACE-DEPLOYMENT", "STARTUP-CONFIG-SET", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET", "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "USER-DEFINED-SERVICE-INTERFACE-DEPLOYMENT", "FILE-INFO-COMMENT", "PERSISTENCY-PROVIDED-COM-SPEC", "ERROR-CONTEXT-REFS", "APPLICATION-ASSOC-MAP-VALUE-SPECIFICATION", "FUNCTION-INHIBITION-AVAILABILITY-NEEDS", "FURTHER-ACTION-BYTE-NEEDS", "CLIENT-CAPABILITY", "GETTER-REF", "SETTER-REF", "FIRE-AND-FORGET", "TAG-ID", "DTC-STATUS-MASK", "SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF", "RECOVERABLE-IN-SAME-OPERATION-CYCLE", "MAPPED-AP-DATA-ELEMENT-IREF", "MAPPED-SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF", "UNICAST-NETWORK-ENDPOINT-REF", "PARAMETER-IMPLEMENTATION-DATA-TYPE-ELEMENT", "NAMESPACES", "PORT-PROTOTYPE-PROPS", "SECURED-AREA-LENGTH", "SECURED-AREA-OFFSET", "USE-SECURED-PDU-HEADER", "AP-SOMEIP-TRANSFORMATION-PROPS", "USER-DEFINED-TRANSFORMATION-PROPS" };

        /// <summary>
        /// Nothing is set up here; all state is in the field initializers, which run before the
        /// base constructor receives the input.
        /// </summary>
        public SchemaConverter431To430(SchemaConverterInput input) : base(input)
        {
        }

        /// <summary>
        /// Supplies the target schema location to the base class, which decides where the string is
        /// written.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            // The string is a namespace followed by a space and the schema file name, the pair
            // form that an xsi:schemaLocation value takes.
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-3-0.xsd";
        }

        /// <summary>
        /// Processes one element and then its subtree. The order of the three phases matters.
        /// Whole-element removal returns at once, a removed reference element sets skipChildren so
        /// that neither the multi-constraint checks nor the recursion run on a detached node, and
        /// only elements that survive reach the recursive loop at the end.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // This test comes first, so a name in the removal set wins over every case below. Such
            // an element is deleted even if a later switch has a case for the same name, and
            // nothing inside it is inspected.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The message is built from the element's own name and its parent's name. The
                // parent is read here because element.Remove() on the next line detaches the
                // element.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                // After removal, returning stops the walk at this node. The element's descendants
                // are discarded with it and are never reported one by one.
                element.Remove();
                return;
            }

            #region Removal of ACCESS-PERMISSION-REF

            // Strips child properties by name from specific parents. This runs before the subtype
            // checks, and unlike them it never stops the walk. For example, a
            // CONTAINED-I-PDU-PROPS element loses its OFFSET and UPDATE-INDICATION-BIT-POSITION
            // children, and its other children are still visited.
            switch (element.Name.LocalName)
            {
                case "FIGURE-CAPTION":
                case "FORMULA-CAPTION":
                case "TABLE-CAPTION":
                    // The three caption kinds share one rule: any DESC child is dropped.
                    RemoveElementsNamed(element, "DESC");
                    break;
                case "CONTAINED-I-PDU-PROPS":
                    RemoveElementsNamed(element, "OFFSET");
                    RemoveElementsNamed(element, "UPDATE-INDICATION-BIT-POSITION");
                    break;
                case "CONTAINER-I-PDU":
                    RemoveElementsNamed(element, "UNUSED-BIT-PATTERN");
                    break;
                case "DIAGNOSTIC-PROTOCOL":
                    RemoveElementsNamed(element, "SEND-RESP-PEND-ON-TRANS-TO-BOOT");
                    break;
                // The five NM cluster kinds lose the same three flag children. A new cluster kind
                // needs its own case label to get the same treatment.
                case "CAN-NM-CLUSTER":
                case "LIN-NM-CLUSTER":
                case "UDP-NM-CLUSTER":
                case "FLEXRAY-NM-CLUSTER":
                case "J-1939-NM-CLUSTER":
                    RemoveElementsNamed(element, "NM-NODE-DETECTION-ENABLED");
                    RemoveElementsNamed(element, "NM-NODE-ID-ENABLED");
                    RemoveElementsNamed(element, "NM-REPEAT-MSG-IND-ENABLED");
                    break;
                // The receiver com-specs are matched in all three switches of this method. Here
                // DATA-UPDATE-PERIOD and RECEIVER-CAPABILITY are stripped. Next, DATA-ELEMENT-REF
                // and EXTERNAL-REPLACEMENT-REF are checked against the data prototype list.
                // Finally, DATA-ELEMENT-REF is checked again in the multi-constraint switch.
                case "NONQUEUED-RECEIVER-COM-SPEC":
                case "QUEUED-RECEIVER-COM-SPEC":
                    RemoveElementsNamed(element, "DATA-UPDATE-PERIOD");
                    RemoveElementsNamed(element, "RECEIVER-CAPABILITY");
                    break;
                // The sender com-specs mirror the receivers, but SENDER-CAPABILITY is dropped
                // instead of RECEIVER-CAPABILITY.
                case "NONQUEUED-SENDER-COM-SPEC":
                case "QUEUED-SENDER-COM-SPEC":
                    RemoveElementsNamed(element, "DATA-UPDATE-PERIOD");
                    RemoveElementsNamed(element, "SENDER-CAPABILITY");
                    break;
                // REQUEST-RESULT, START and STOP all lose ACCESS-PERMISSION-REF, the removal this
                // region is named after.
                case "REQUEST-RESULT":
                case "START":
                case "STOP":
                    RemoveElementsNamed(element, "ACCESS-PERMISSION-REF");
                    break;
            }
            #endregion

            // This flag is set only by cases that pass the current element itself to
            // RemoveIfDestValueInArray, or that remove the current element by its text value.
            // Results for child refs are ignored, so the parent is still walked.
            bool skipChildren = false;

            #region Changed subtypeenum ATP-CONTEXT
            // There are two patterns in this switch. Container cases loop over named ref children
            // and ignore the helper's result. Direct-ref cases pass the element itself and store
            // the result in skipChildren, so that a true result ends this call before recursion.
            switch (element.Name.LocalName)
            {
                // For instance-ref containers, context refs are checked against the composite
                // element list and target refs against the data prototype list. The three later
                // IREF cases use the same pair of checks.
                case "APPLICATION-COMPOSITE-ELEMENT-IREF":
                case "LEAF-ELEMENT-IREF":
                    {
                        // CONTEXT-DATA-PROTOTYPE-REF + attribute ATP-CONTEXT
                        foreach (XElement tmp in element.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                        {
                            // The first loop checks the context refs, the second loop the target
                            // refs against the data-prototype list.
                            RemoveIfDestValueInArray(tmp, new_APPLICATION_COMPOSITE_ELEMENT_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                // In these two cases the refs sit one level deeper, inside DATA-PROTOTYPE-IREF, so
                // each such child is opened and its context and target refs are checked in the
                // same way.
                case "DATA-PROTOTYPE-WITH-APPLICATION-DATA-TYPE-IN-SYSTEM-REF":
                case "COMPOSITION-DATA-PROTOTYPE-REF":
                    {
                        // DATA-PROTOTYPE-IREF + attribute ATP-CONTEXT
                        foreach (XElement tmp in element.ElementsNamed("DATA-PROTOTYPE-IREF"))
                        {
                            
                            foreach (XElement tmp2 in tmp.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                            {
                                RemoveIfDestValueInArray(tmp2, new_APPLICATION_COMPOSITE_ELEMENT_DATA_PROTOTYPE__SUBTYPES_ENUM);
                            }
                            foreach (XElement tmp2 in tmp.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                            {
                                RemoveIfDestValueInArray(tmp2, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                            }
                        }
                        break;
                    }
                case "MAPPED-AP-DATA-ELEMENT-IREF":
                case "MAPPED-DATA-ELEMENT-IREF":
                case "AUTOSAR-VARIABLE-IREF":
                case "VARIABLE-INSTANCE-IREF":
                    {
                        // CONTEXT-DATA-PROTOTYPE-REF + attribute ATP-CONTEXT
                        foreach (XElement tmp in element.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_APPLICATION_COMPOSITE_ELEMENT_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                // Operation argument irefs add a third check. BASE-REF is tested against the
                // single-entry software component type list.
                case "OPERATION-ARGUMENT-INSTANCE-IREF":
                    {
                        // CONTEXT-DATA-PROTOTYPE-REF + attribute ATP-CONTEXT
                        foreach (XElement tmp in element.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_APPLICATION_COMPOSITE_ELEMENT_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("BASE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_SW_COMPONENT_TYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                // Parameter irefs also check ROOT-PARAMETER-DATA-PROTOTYPE-REF, using the same
                // data prototype list as the target ref.
                case "AUTOSAR-PARAMETER-IREF":
                    {
                        // CONTEXT-DATA-PROTOTYPE-REF + attribute ATP-CONTEXT
                        foreach (XElement tmp in element.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_APPLICATION_COMPOSITE_ELEMENT_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("ROOT-PARAMETER-DATA-PROTOTYPE-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }

                // TYPE-TREF + attribute ATP-CONTEXT
                case "APPLICATION-ARRAY-DATA-TYPE":
                    {
                        // ELEMENT
                        foreach (XElement element1 in element.ElementsNamed("ELEMENT"))
                        {
                            // The type ref of an array type sits under its ELEMENT child, so every
                            // ELEMENT is searched for TYPE-TREF and checked against the
                            // application data type list.
                            foreach (XElement tmp in element1.ElementsNamed("TYPE-TREF"))
                            {
                                RemoveIfDestValueInArray(tmp, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                            }
                        }
                        break;
                    }
                case "APPLICATION-ASSOC-MAP-DATA-TYPE":
                    {
                        // KEY
                        foreach (XElement element1 in element.ElementsNamed("KEY"))
                        {
                            // Both the KEY and VALUE children carry their own TYPE-TREF, and both
                            // are checked against the same list.
                            foreach (XElement tmp in element1.ElementsNamed("TYPE-TREF"))
                            {
                                RemoveIfDestValueInArray(tmp, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                            }
                        }
                        // VALUE
                        foreach (XElement element1 in element.ElementsNamed("VALUE"))
                        {
                            foreach (XElement tmp in element1.ElementsNamed("TYPE-TREF"))
                            {
                                RemoveIfDestValueInArray(tmp, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                            }
                        }
                        break;
                    }
                // Record elements hold TYPE-TREF directly, so no intermediate child is opened
                // here.
                case "APPLICATION-RECORD-ELEMENT":
                    {
                        // children
                        foreach (XElement tmp in element.ElementsNamed("TYPE-TREF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                case "APPLICATION-DATA-TYPE-REF":
                    {
                        // This is a direct-ref case. The helper's result becomes skipChildren, and
                        // a true result ends the call at the check after this switch.
                        skipChildren = RemoveIfDestValueInArray(element, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                        break;
                    }
                case "DERIVED-FROM-BLUEPRINT-REF":
                case "BLUEPRINT-REF":
                    {
                        // Both blueprint ref names share this list. DERIVED-OBJECT-REF below uses
                        // the blueprintable list, which holds the same names.
                        skipChildren = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);
                        break;
                    }
                case "DERIVED-OBJECT-REF":
                    {
                        skipChildren = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                        break;
                    }
                // All ten instance-ref names check both CONTEXT-ELEMENT-REF and TARGET-REF against
                // the feature list. Unlike the data prototype irefs, they do not use a separate
                // list for the target.
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "BY-PASS-POINT-IREF":
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "FEATURE-IREF":
                case "VALUE-IREF":
                case "RPT-AR-HOOK-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                    {
                        // CONTEXT-ELEMENT-REF + attribute ATP-CONTEXT
                        foreach (XElement tmp in element.ElementsNamed("CONTEXT-ELEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_ATP_FEATURE__SUBTYPES_ENUM);
                        }
                        foreach (XElement tmp in element.ElementsNamed("TARGET-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_ATP_FEATURE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                case "FIRST-DATA-PROTOTYPE-REF":
                case "ROOT-AUTOSAR-DATA-PROTOTYPE-REF":
                case "SECOND-DATA-PROTOTYPE-REF":
                case "ROOT-DATA-PROTOTYPE-REF":
                    {
                        // The four root and pair data prototype ref names are checked directly
                        // against the list whose only entry is FIELD.
                        skipChildren = RemoveIfDestValueInArray(element, new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        break;
                    }
                case "PORT-PROTOTYPE-BLUEPRINT-INIT-VALUE":
                    {
                        // DATA-PROTOTYPE-REF
                        foreach (XElement tmp in element.ElementsNamed("DATA-PROTOTYPE-REF"))
                        {
                            // A port blueprint init value keeps its ref in a DATA-PROTOTYPE-REF
                            // child, which is checked against the same FIELD-only list.
                            RemoveIfDestValueInArray(tmp, new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                // The receiver com-specs check two refs here. Any children stripped in the first
                // switch are no longer present when these loops run.
                case "NONQUEUED-RECEIVER-COM-SPEC":
                case "QUEUED-RECEIVER-COM-SPEC":
                    {
                        // DATA-ELEMENT-REF
                        foreach (XElement tmp in element.ElementsNamed("DATA-ELEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        // EXTERNAL-REPLACEMENT-REF
                        foreach (XElement tmp in element.ElementsNamed("EXTERNAL-REPLACEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                // The sender com-specs carry no EXTERNAL-REPLACEMENT-REF check, only
                // DATA-ELEMENT-REF.
                case "QUEUED-SENDER-COM-SPEC":
                case "NONQUEUED-SENDER-COM-SPEC":
                    {
                        // DATA-ELEMENT-REF
                        foreach (XElement tmp in element.ElementsNamed("DATA-ELEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                // For these six prototype and block kinds, only TYPE-TREF children are checked,
                // against the data type list whose one entry is APPLICATION-ASSOC-MAP-DATA-TYPE.
                case "PARAMETER-DATA-PROTOTYPE":
                case "ARGUMENT-DATA-PROTOTYPE":
                case "VARIABLE-DATA-PROTOTYPE":
                case "FIELD":
                case "ROM-BLOCK":
                case "RAM-BLOCK":
                    {
                        // TYPE-TREF
                        foreach (XElement tmp in element.ElementsNamed("TYPE-TREF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                case "AUTOSAR-DATA-TYPE-REF":
                case "DATA-TYPE-REF":
                    {
                        // When the element's own ref is checked and the result is true, the walk
                        // stops at this element.
                        skipChildren = RemoveIfDestValueInArray(element, new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM);
                        break;
                    }
                case "EVALUATED-ELEMENT-REF":
                    {
                        // This is the only use of the collectable element list.
                        skipChildren = RemoveIfDestValueInArray(element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                        break;
                    }
                case "LOCAL-PARAMETER-REF":
                case "REFERENCE-VALUE-REF":
                    {
                        // Local parameter refs and reference value refs use the data prototype
                        // list, which has two entries: APPLICATION-ASSOC-MAP-ELEMENT and FIELD.
                        skipChildren = RemoveIfDestValueInArray(element, new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                        break;
                    }
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                    {
                        // The diagnostic common element list has a single entry,
                        // DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS.
                        skipChildren = RemoveIfDestValueInArray(element, new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
                        break;
                    }
                case "SOURCE-ELEMENT-REF":
                case "IDENTIFIABLE-REF":
                    {
                        skipChildren = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                        break;
                    }
                // ELEMENT-REFS is a wrapper, so each ELEMENT-REF inside it is checked, and the
                // wrapper itself stays in place even if it ends up empty.
                case "ELEMENT-REFS":
                    {
                        // ELEMENT-REF
                        foreach (XElement tmp in element.ElementsNamed("ELEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, new_IDENTIFIABLE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "INTERFACE-REF":
                case "PORT-INTERFACE-REF":
                case "REQUIRED-INTERFACE-TREF":
                case "PROVIDED-INTERFACE-TREF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                    {
                        // Seven interface ref names share the port interface list of five
                        // interface kinds.
                        skipChildren = RemoveIfDestValueInArray(element, new_PORT_INTERFACE__SUBTYPES_ENUM);
                        break;
                    }
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    {
                        // Here the element's text is the value being tested. For example, a
                        // GLOBAL-ELEMENT whose text is SERVICE-INTERFACE is in the referrable
                        // list, so it is reported with that value and removed. Any other text
                        // leaves the element in place and the walk goes on.
                        if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            // The element has just been detached, so the flag ends this call
                            // before the recursion below can visit its children.
                            skipChildren = true;
                        }
                        break;
                    }
                case "ACL-OBJECT-SET":
                    {
                        // OBJECT-REFS
                        foreach (XElement tmp in element.ElementsNamed("OBJECT-REFS"))
                        {
                            // ACL object sets wrap their refs in OBJECT-REFS, so each OBJECT-REF
                            // two levels down is checked against the referrable list.
                            foreach (XElement tmp2 in tmp.ElementsNamed("OBJECT-REF"))
                            {
                                RemoveIfDestValueInArray(tmp2, new_REFERRABLE__SUBTYPES_ENUM);
                            }
                        }
                        break;
                    }
                case "FIRST-ELEMENT-REF":
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "VALUE-REF":
                case "REFERRABLE-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                    {
                        // These seven ref names all point at the broadest list, the referrable
                        // one.
                        skipChildren = RemoveIfDestValueInArray(element, new_REFERRABLE__SUBTYPES_ENUM);
                        break;
                    }
                case "CALLBACK-HEADER-REF":
                    {
                        // Callback header refs are checked against the two service-needs kinds.
                        skipChildren = RemoveIfDestValueInArray(element, new_SERVICE_NEEDS__SUBTYPES_ENUM);
                        break;
                    }
                case "APPLICATION-TYPE-TREF":
                case "COMPONENT-REF":
                    {
                        // Application type refs and component refs are both tested against the
                        // list whose only entry is ADAPTIVE-APPLICATION-SW-COMPONENT-TYPE.
                        skipChildren = RemoveIfDestValueInArray(element, new_SW_COMPONENT_TYPE__SUBTYPES_ENUM);
                        break;
                    }
                case "SW-COMPONENT-PROTOTYPE":
                    {
                        // TYPE-TREF
                        foreach (XElement tmp in element.ElementsNamed("TYPE-TREF"))
                        {
                            // The prototype's own TYPE-TREF child is checked with that same
                            // single-entry list.
                            RemoveIfDestValueInArray(tmp, new_SW_COMPONENT_TYPE__SUBTYPES_ENUM);
                        }
                        break;
                    }
                case "TRANSFORMATION-PROPS-REF":
                    {
                        // Both entries of the transformation props list also appear in
                        // elementNamesToRemove, so elements of those two kinds are already deleted
                        // wherever the walk reaches them.
                        skipChildren = RemoveIfDestValueInArray(element, new_TRANSFORMATION_PROPS__SUBTYPES_ENUM);
                        break;
                    }
                case "HEADER-TYPE":
                    {
                        // simple enum
                        if (new_CONTAINER_I_PDU_HEADER_TYPE_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                            element.Remove();
                            skipChildren = true;
                        }
                        break;
                    }
            }
            #endregion

            // This is reached only when the element is still attached, or when a direct-ref check
            // returned false.
            if (skipChildren)
                return;

            #region xs:multi-constraint removal

            // A second round of ref checks, against lists built inside this switch rather than
            // held in fields. It runs only for elements that survived the previous switch.
            switch (element.Name.LocalName)
            {
                case "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID":
                    {
                        // The array is created again on every call that reaches this case. Only
                        // DATA-IDENTIFIER-REF children of the periodic read are checked against
                        // it.
                        string[] allowedFor_DATA_IDENTIFIER_REF = new string[] { "DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER" };
                        foreach (XElement tmp in element.ElementsNamed("DATA-IDENTIFIER-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, allowedFor_DATA_IDENTIFIER_REF);
                        }
                        break;
                    }
                case "NONQUEUED-RECEIVER-COM-SPEC":
                case "QUEUED-RECEIVER-COM-SPEC":
                case "NONQUEUED-SENDER-COM-SPEC":
                case "QUEUED-SENDER-COM-SPEC":
                    {
                        // All four com-spec kinds check DATA-ELEMENT-REF against this four-name
                        // list. For receivers and senders this is the second check of the same
                        // ref. The first, in the subtype switch, used the FIELD-only list, so a
                        // ref can be tested twice with different lists.
                        string[] allowedFor_Autosar_Data_Prototype = new string[] { "ARGUMENT-DATA-PROTOTYPE", "AUTOSAR-DATA-PROTOTYPE", "FIELD", "PARAMETER-DATA-PROTOTYPE" };
                        foreach (XElement tmp in element.ElementsNamed("DATA-ELEMENT-REF"))
                        {
                            RemoveIfDestValueInArray(tmp, allowedFor_Autosar_Data_Prototype);
                        }
                        break;
                    }
            }
            #endregion

            // ToList takes a snapshot of the children first. A child that removes itself during
            // its own call therefore does not break the loop over its siblings.
            foreach (XElement elem in element.Elements().ToList())
            {
                // Each call handles one level of the tree, so the recursion depth equals the depth
                // of the XML tree.
                RecurseElements(elem);
            }
        }


    }
}
