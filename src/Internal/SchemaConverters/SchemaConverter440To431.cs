/*
 * Rewrites an AUTOSAR XML tree in place, one element at a time, through the recursive
 * RecurseElements. Each element is first checked against elementNamesToRemove and dropped with its
 * whole subtree if listed. Otherwise four switches run in a fixed order: strip BLUEPRINT-VALUE
 * attributes and named child elements; filter references whose DEST type or text value appears in
 * one of the readonly type-name arrays; apply a few more DEST filters; then rename or restructure
 * specific elements. Edits are reported through RegisterChange, as Breaking with a formatted
 * warning when content is dropped or as NonBreaking when it is only renamed or moved. A parent is
 * handled before its children, and an early return after a removal keeps the detached subtree from
 * being visited.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Adds no mutable fields of its own. The lookup tables below are filled at construction and
    /// only read, so the state of a conversion is the XML tree being edited plus whatever is passed
    /// to RegisterChange.
    /// </summary>
    internal class SchemaConverter440To431 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Each new_...__SUBTYPES_ENUM array holds element type names. RecurseElements either
        /// passes it to RemoveIfDestValueInArray for a reference element or compares it with an
        /// element's text. This one screens CONTAINED-AR-ELEMENT-REF and REQUIRED-AR-ELEMENT-REF.
        /// For example, a CONTAINED-AR-ELEMENT-REF whose DEST is MC-GROUP is checked against this
        /// list, and if the helper reports true, nothing further is done with that element.
        /// </summary>
        private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM = new string[] { "ABSTRACT-EXECUTION-CONTEXT", "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "AP-APPLICATION-ERROR", "AP-APPLICATION-ERROR-DOMAIN", "AP-APPLICATION-ERROR-SET", "BSW-COMPOSITION-TIMING", "CPP-IMPLEMENTATION-DATA-TYPE", "CRYPTO-SERVICE-CERTIFICATE", "CRYPTO-SERVICE-KEY", "CRYPTO-SERVICE-PRIMITIVE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "DDS-PROVIDED-SERVICE-INSTANCE", "DDS-REQUIRED-SERVICE-INSTANCE", "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "DDS-SERVICE-INTERFACE-DEPLOYMENT", "DETERMINISTIC-CLIENT", "DIAGNOSTIC-CLEAR-CONDITION", "DIAGNOSTIC-CLEAR-CONDITION-GROUP", "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-J-1939-MAPPING", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-CLEAR-CONDITION-GROUP-MAPPING", "MC-GROUP", "PERSISTENCY-DEPLOYMENT", "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "PROCESS-DESIGN", "SOFTWARE-CLUSTER-DESIGN", "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG", "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        /// <summary>
        /// Checked for SERVICE-INSTANCE-REF children of SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING,
        /// and for the single SERVICE-INSTANCE-REF that is unwrapped in the
        /// service-instance-to-machine mappings.
        /// </summary>
        private readonly string[] new_ADAPTIVE_PLATFORM_SERVICE_INSTANCE__SUBTYPES_ENUM = new string[] { "DDS-PROVIDED-SERVICE-INSTANCE", "DDS-REQUIRED-SERVICE-INSTANCE" };
        /// <summary>
        /// Used for DERIVED-FROM-BLUEPRINT-REF and BLUEPRINT-REF elements, which are tested
        /// directly instead of through a parent.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[] { "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        /// <summary>
        /// Used only for DERIVED-OBJECT-REF.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[] { "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        private readonly string[] new_ATP_CLASSIFIER__SUBTYPES_ENUM = new string[] { "ABSTRACT-EXECUTION-CONTEXT", "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "ABSTRACT-IMPLEMENTATION-DATA-TYPE-ELEMENT", "CPP-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE-ELEMENT", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "MACHINE-DESIGN", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        /// <summary>
        /// Used for CONTEXT-ELEMENT-REF and for every TARGET-REF child of the instance-reference
        /// elements listed in the second switch, such as FEATURE-IREF or VALUE-IREF.
        /// </summary>
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = new string[] { "ABSTRACT-IMPLEMENTATION-DATA-TYPE-ELEMENT", "CPP-IMPLEMENTATION-DATA-TYPE-ELEMENT", "MACHINE-DESIGN", "PERSISTENCY-DATA-ELEMENT", "PHM-CHECKPOINT", "PHM-HEALTH-CHANNEL-STATUS" };
        private readonly string[] new_ATP_TYPE__SUBTYPES_ENUM = new string[] { "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        private readonly string[] new_ATP_PROTOTYPE__SUBTYPES_ENUM = new string[] { "PERSISTENCY-DATA-ELEMENT" };
        /// <summary>
        /// Screens the data prototype references (FIRST-, SECOND-, ROOT-DATA-PROTOTYPE-REF,
        /// EXTERNAL-REPLACEMENT-REF), DATA-PROTOTYPE-REF under PORT-PROTOTYPE-BLUEPRINT-INIT-VALUE,
        /// and DATA-ELEMENT-REF under the sender and receiver com specs.
        /// </summary>
        private readonly string[] new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM = new string[] { "PERSISTENCY-DATA-ELEMENT" };
        /// <summary>
        /// Screens TYPE-TREF children of the data prototype and NvM block elements, plus
        /// DATA-TYPE-REF and AUTOSAR-DATA-TYPE-REF themselves. It holds the same four names as the
        /// inline array used for IMPLEMENTATION-DATA-TYPE-REF in the third switch.
        /// </summary>
        private readonly string[] new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM = new string[] { "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "STD-CPP-IMPLEMENTATION-DATA-TYPE" };
        /// <summary>
        /// Used only for EVALUATED-ELEMENT-REF.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[] { "ABSTRACT-EXECUTION-CONTEXT", "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "AP-APPLICATION-ERROR", "AP-APPLICATION-ERROR-DOMAIN", "AP-APPLICATION-ERROR-SET", "BSW-COMPOSITION-TIMING", "BUS-MIRROR-CHANNEL-MAPPING", "BUS-MIRROR-CHANNEL-MAPPING-CAN", "BUS-MIRROR-CHANNEL-MAPPING-FLEXRAY", "BUS-MIRROR-CHANNEL-MAPPING-IP", "BUS-MIRROR-CHANNEL-MAPPING-USER-DEFINED", "CPP-IMPLEMENTATION-DATA-TYPE", "CRYPTO-SERVICE-CERTIFICATE", "CRYPTO-SERVICE-KEY", "CRYPTO-SERVICE-PRIMITIVE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "DDS-PROVIDED-SERVICE-INSTANCE", "DDS-REQUIRED-SERVICE-INSTANCE", "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "DDS-SERVICE-INTERFACE-DEPLOYMENT", "DETERMINISTIC-CLIENT", "DIAGNOSTIC-CLEAR-CONDITION", "DIAGNOSTIC-CLEAR-CONDITION-GROUP", "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-J-1939-MAPPING", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-CLEAR-CONDITION-GROUP-MAPPING", "ETH-TP-CONFIG", "MACHINE-DESIGN", "MC-GROUP", "PERSISTENCY-DEPLOYMENT", "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "PROCESS-DESIGN", "SOFTWARE-CLUSTER-DESIGN", "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG", "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        /// <summary>
        /// Screens TARGET-DATA-PROTOTYPE-REF inside the instance references,
        /// ROOT-PARAMETER-DATA-PROTOTYPE-REF inside AUTOSAR-PARAMETER-IREF, and LOCAL-PARAMETER-REF
        /// and REFERENCE-VALUE-REF directly.
        /// </summary>
        private readonly string[] new_DATA_PROTOTYPE__SUBTYPES_ENUM = new string[] { "PERSISTENCY-DATA-ELEMENT" };
        /// <summary>
        /// Used only for DIAGNOSTIC-COMMON-ELEMENT-REF.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM = new string[] { "DIAGNOSTIC-CLEAR-CONDITION", "DIAGNOSTIC-CLEAR-CONDITION-GROUP", "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-J-1939-MAPPING", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-CLEAR-CONDITION-GROUP-MAPPING" };
        private readonly string[] new_DIAGNOSTIC_SERVICE_CLASS__SUBTYPES_ENUM = new string[] { "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS" };
        /// <summary>
        /// Screens SERVICE-INSTANCE-REF under DIAGNOSTIC-SERVICE-SW-MAPPING and the
        /// SERVICE-INSTANCE-REF entries nested in SERVICE-INSTANCE-REFS of
        /// DIAGNOSTIC-SERVICE-TABLE.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM = new string[] { "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER" };
        /// <summary>
        /// Used for REQUIRED-FIBEX-ELEMENT-REF, CONTAINED-FIBEX-ELEMENT-REF and FIBEX-ELEMENT-REF.
        /// </summary>
        private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = new string[] { "BUS-MIRROR-CHANNEL-MAPPING", "BUS-MIRROR-CHANNEL-MAPPING-CAN", "BUS-MIRROR-CHANNEL-MAPPING-FLEXRAY", "BUS-MIRROR-CHANNEL-MAPPING-IP", "BUS-MIRROR-CHANNEL-MAPPING-USER-DEFINED", "ETH-TP-CONFIG", "MACHINE-DESIGN" };
        /// <summary>
        /// Used only for HEALTH-CHANNEL-ARGUMENT-REF.
        /// </summary>
        private readonly string[] new_HEALTH_CHANNEL__SUBTYPES_ENUM = new string[] { "HEALTH-CHANNEL-EXTERNAL-STATUS" };
        /// <summary>
        /// Screens SOURCE-ELEMENT-REF and IDENTIFIABLE-REF directly, and each ELEMENT-REF inside
        /// ELEMENT-REFS. WATCHDOG-PHM-ACTION-ITEM is not listed, so such references survive this
        /// filter and have their DEST rewritten in the fourth switch.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[] { "ABSTRACT-EXECUTION-CONTEXT", "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "ABSTRACT-IMPLEMENTATION-DATA-TYPE-ELEMENT", "AP-APPLICATION-ERROR", "AP-APPLICATION-ERROR-DOMAIN", "AP-APPLICATION-ERROR-SET", "APPLICATION-MODE-REQUEST-PHM-ACTION-ITEM", "BSW-COMPOSITION-TIMING", "BUS-MIRROR-CHANNEL-MAPPING", "BUS-MIRROR-CHANNEL-MAPPING-CAN", "BUS-MIRROR-CHANNEL-MAPPING-FLEXRAY", "BUS-MIRROR-CHANNEL-MAPPING-IP", "BUS-MIRROR-CHANNEL-MAPPING-USER-DEFINED", "COM-MANAGEMENT-MAPPING", "CPP-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE-ELEMENT", "CRYPTO-SERVICE-CERTIFICATE", "CRYPTO-SERVICE-JOB-NEEDS", "CRYPTO-SERVICE-KEY", "CRYPTO-SERVICE-MAPPING", "CRYPTO-SERVICE-PRIMITIVE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "DDS-EVENT-DEPLOYMENT", "DDS-FIELD-DEPLOYMENT", "DDS-METHOD-DEPLOYMENT", "DDS-PROVIDED-SERVICE-INSTANCE", "DDS-REQUIRED-SERVICE-INSTANCE", "DDS-RPC-SERVICE-DEPLOYMENT", "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "DDS-SERVICE-INTERFACE-DEPLOYMENT", "DETERMINISTIC-CLIENT", "DETERMINISTIC-CLIENT-RESOURCE-NEEDS", "DIAGNOSTIC-CLEAR-CONDITION", "DIAGNOSTIC-CLEAR-CONDITION-GROUP", "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-J-1939-MAPPING", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-NEEDS", "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-CLEAR-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-UPLOAD-DOWNLOAD-NEEDS", "DO-IP-INSTANTIATION", "ETH-TP-CONFIG", "FUNCTION-GROUP-MODE-REQUEST-PHM-ACTION-ITEM", "GLOBAL-SUPERVISION", "HARDWARE-TEST-NEEDS", "HEALTH-CHANNEL-EXTERNAL-STATUS", "IP-SEC-RULE", "INDICATOR-STATUS-NEEDS", "LOCAL-SUPERVISION", "LOG-AND-TRACE-INSTANTIATION", "MACHINE-DESIGN", "MACHINE-MODE-REQUEST-PHM-ACTION-ITEM", "MC-GROUP", "NM-INSTANTIATION", "OBD-RATIO-DENOMINATOR-NEEDS", "PERSISTENCY-DATA-ELEMENT", "PERSISTENCY-DEPLOYMENT", "PERSISTENCY-FILE-PROXY", "PERSISTENCY-KEY-VALUE-PAIR", "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING", "PHM-ACTION", "PHM-ACTION-ITEM", "PHM-ACTION-LIST", "PHM-ARBITRATION", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-HEALTH-CHANNEL-STATUS", "PHM-LOGICAL-EXPRESSION", "PHM-RULE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PHM-SUPERVISION", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "PLATFORM-PHM-ACTION-ITEM", "PROCESS-DESIGN", "PROCESS-PHM-ACTION-ITEM", "PURE-LOCAL-TIME-BASE", "SEC-OC-CRYPTO-SERVICE-MAPPING", "SOFTWARE-CLUSTER-DESIGN", "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG", "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG", "SOMEIP-TP-CHANNEL", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "SUPERVISION-CHECKPOINT", "SYNCHRONIZATION-POINT-CONSTRAINT", "SYNCHRONIZED-MASTER-TIME-BASE", "SYNCHRONIZED-SLAVE-TIME-BASE", "TIME-BASE-RESOURCE", "TIME-SYNC-MODULE-INSTANTIATION", "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE", "TLS-CRYPTO-CIPHER-SUITE", "TLS-CRYPTO-SERVICE-MAPPING" };
        /// <summary>
        /// Used only for NON-OS-MODULE-INSTANTIATION-REF.
        /// </summary>
        private readonly string[] new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM = new string[] { "DO-IP-INSTANTIATION", "LOG-AND-TRACE-INSTANTIATION", "NM-INSTANTIATION", "TIME-SYNC-MODULE-INSTANTIATION" };
        /// <summary>
        /// Screens the port interface references and the PROVIDED-, REQUIRED- and
        /// PROVIDED-REQUIRED-INTERFACE-TREF elements, which also lose BLUEPRINT-VALUE in the first
        /// switch.
        /// </summary>
        private readonly string[] new_PORT_INTERFACE__SUBTYPES_ENUM = new string[] { "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE" };
        /// <summary>
        /// Consulted in two ways: as DEST types for OBJECT-REF and the plain referrable references,
        /// and as text values for ACL-OBJECT-CLASS and GLOBAL-ELEMENT, whose content is itself a
        /// type name. The comparison is exact and case-sensitive, so a value written in lower case
        /// would not match.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[] { "ABSTRACT-EXECUTION-CONTEXT", "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "ABSTRACT-IMPLEMENTATION-DATA-TYPE-ELEMENT", "AP-APPLICATION-ERROR", "AP-APPLICATION-ERROR-DOMAIN", "AP-APPLICATION-ERROR-SET", "APPLICATION-MODE-REQUEST-PHM-ACTION-ITEM", "BSW-COMPOSITION-TIMING", "BUS-MIRROR-CHANNEL-MAPPING", "BUS-MIRROR-CHANNEL-MAPPING-CAN", "BUS-MIRROR-CHANNEL-MAPPING-FLEXRAY", "BUS-MIRROR-CHANNEL-MAPPING-IP", "BUS-MIRROR-CHANNEL-MAPPING-USER-DEFINED", "COM-MANAGEMENT-MAPPING", "CPP-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE-CONTEXT-TARGET", "CPP-IMPLEMENTATION-DATA-TYPE-ELEMENT", "CRYPTO-SERVICE-CERTIFICATE", "CRYPTO-SERVICE-JOB-NEEDS", "CRYPTO-SERVICE-KEY", "CRYPTO-SERVICE-MAPPING", "CRYPTO-SERVICE-PRIMITIVE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "DDS-EVENT-DEPLOYMENT", "DDS-FIELD-DEPLOYMENT", "DDS-METHOD-DEPLOYMENT", "DDS-PROVIDED-SERVICE-INSTANCE", "DDS-REQUIRED-SERVICE-INSTANCE", "DDS-RPC-SERVICE-DEPLOYMENT", "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "DDS-SERVICE-INTERFACE-DEPLOYMENT", "DETERMINISTIC-CLIENT", "DETERMINISTIC-CLIENT-RESOURCE-NEEDS", "DIAGNOSTIC-CLEAR-CONDITION", "DIAGNOSTIC-CLEAR-CONDITION-GROUP", "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE", "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-J-1939-MAPPING", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER", "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-NEEDS", "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-CLEAR-CONDITION-GROUP-MAPPING", "DIAGNOSTIC-UPLOAD-DOWNLOAD-NEEDS", "DO-IP-INSTANTIATION", "ETH-TP-CONFIG", "ETHERNET-NETWORK-CONFIGURATION", "FUNCTION-GROUP-MODE-REQUEST-PHM-ACTION-ITEM", "GLOBAL-SUPERVISION", "HARDWARE-TEST-NEEDS", "HEALTH-CHANNEL-EXTERNAL-STATUS", "IP-SEC-RULE", "INDICATOR-STATUS-NEEDS", "LOCAL-SUPERVISION", "LOG-AND-TRACE-INSTANTIATION", "MACHINE-DESIGN", "MACHINE-MODE-REQUEST-PHM-ACTION-ITEM", "MC-GROUP", "NETWORK-CONFIGURATION", "NM-INSTANTIATION", "OBD-RATIO-DENOMINATOR-NEEDS", "PERSISTENCY-DATA-ELEMENT", "PERSISTENCY-DEPLOYMENT", "PERSISTENCY-FILE-PROXY", "PERSISTENCY-KEY-VALUE-PAIR", "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING", "PHM-ACTION", "PHM-ACTION-ITEM", "PHM-ACTION-LIST", "PHM-ARBITRATION", "PHM-HEALTH-CHANNEL-INTERFACE", "PHM-HEALTH-CHANNEL-STATUS", "PHM-LOGICAL-EXPRESSION", "PHM-RULE", "PHM-SUPERVISED-ENTITY-INTERFACE", "PHM-SUPERVISION", "PLATFORM-HEALTH-MANAGEMENT-INTERFACE", "PLATFORM-PHM-ACTION-ITEM", "PROCESS-DESIGN", "PROCESS-PHM-ACTION-ITEM", "PURE-LOCAL-TIME-BASE", "SEC-OC-CRYPTO-SERVICE-MAPPING", "SOFTWARE-CLUSTER-DESIGN", "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG", "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG", "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG", "SOMEIP-TP-CHANNEL", "STD-CPP-IMPLEMENTATION-DATA-TYPE", "SUPERVISION-CHECKPOINT", "SYNCHRONIZATION-POINT-CONSTRAINT", "SYNCHRONIZED-MASTER-TIME-BASE", "SYNCHRONIZED-SLAVE-TIME-BASE", "TIME-BASE-RESOURCE", "TIME-SYNC-MODULE-INSTANTIATION", "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING", "TIME-SYNCHRONIZATION-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE", "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE", "TLS-CRYPTO-CIPHER-SUITE", "TLS-CRYPTO-SERVICE-MAPPING" };
        /// <summary>
        /// Screens EVENT-REF children of DDS-EVENT-QOS-PROPS, END-2-END-EVENT-PROTECTION-PROPS and
        /// SERVICE-INTERFACE-ELEMENT-SECURE-COM-CONFIG.
        /// </summary>
        private readonly string[] new_SERVICE_EVENT_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "DDS-EVENT-DEPLOYMENT" };
        /// <summary>
        /// Screens FIELD-REF under DDS-FIELD-QOS-PROPS and the field notifier, getter and setter
        /// references directly.
        /// </summary>
        private readonly string[] new_SERVICE_FIELD_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "DDS-FIELD-DEPLOYMENT" };
        /// <summary>
        /// Screens SERVICE-INTERFACE-REF children of the provided and required service instance
        /// elements.
        /// </summary>
        private readonly string[] new_SERVICE_INTERFACE_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "DDS-SERVICE-INTERFACE-DEPLOYMENT" };
        /// <summary>
        /// Screens METHOD-REF under DDS-METHOD-QOS-PROPS and METHOD-RETURN-REF and METHOD-CALL-REF
        /// directly.
        /// </summary>
        private readonly string[] new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "DDS-METHOD-DEPLOYMENT" };
        /// <summary>
        /// Used only for CALLBACK-HEADER-REF.
        /// </summary>
        private readonly string[] new_SERVICE_NEEDS__SUBTYPES_ENUM = new string[] { "CRYPTO-SERVICE-JOB-NEEDS", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-NEEDS", "DIAGNOSTIC-UPLOAD-DOWNLOAD-NEEDS", "HARDWARE-TEST-NEEDS", "INDICATOR-STATUS-NEEDS", "OBD-RATIO-DENOMINATOR-NEEDS" };
        /// <summary>
        /// Used for CUSTOM-DOCUMENT-ELEMENT-REF, RELATED-TRACE-ITEM-REF, TRACE-REF and
        /// TESTED-ITEM-REF.
        /// </summary>
        private readonly string[] new_TRACEABLE__SUBTYPES_ENUM = new string[] { "SYNCHRONIZATION-POINT-CONSTRAINT" };
        /// <summary>
        /// Used for REQUIRED-PACKAGE-ELEMENT-REF and CONTAINED-PACKAGE-ELEMENT-REF.
        /// </summary>
        private readonly string[] new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM = new string[] { "ABSTRACT-EXECUTION-CONTEXT", "AP-APPLICATION-ERROR", "AP-APPLICATION-ERROR-DOMAIN", "AP-APPLICATION-ERROR-SET", "DDS-PROVIDED-SERVICE-INSTANCE", "DDS-REQUIRED-SERVICE-INSTANCE", "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING", "DDS-SERVICE-INTERFACE-DEPLOYMENT", "DETERMINISTIC-CLIENT", "PERSISTENCY-DEPLOYMENT", "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING", "PLATFORM-HEALTH-MANAGEMENT-CONTRIBUTION", "PORT-INTERFACE-TO-DATA-TYPE-MAPPING", "PROCESS", "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING" };
        /// <summary>
        /// Holds enumeration text, not type names. A TRIGGER child of DIAGNOSTIC-FREEZE-FRAME or
        /// DIAGNOSTIC-EXTENDED-DATA-RECORD whose text is CUSTOM is removed.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_RECORD_TRIGGER__SUBTYPES_ENUM = new string[] { "CUSTOM" };
        /// <summary>
        /// Compared with the ACTION-TYPE text under WATCHDOG-PHM-ACTION-ITEM, where a WRONG-TRIGGER
        /// value is removed. It is also passed as a DEST list for ACTION-TYPE under
        /// WATCHDOG-ACTION-ITEM.
        /// </summary>
        private readonly string[] new_WATCHDOG_PHM_ACTION_TYPE__SUBTYPES_ENUM = new string[] { "WRONG-TRIGGER" };

        /// <summary>
        /// Local element names that are dropped wherever they occur, whatever their parent or
        /// namespace. The check runs before anything else in RecurseElements, so a listed element
        /// is removed with its entire subtree and none of its descendants are inspected. For
        /// example, a CORE-ID at any depth is removed and reported as Breaking, naming CORE-ID and
        /// its parent.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new()
        {
            "AP-APPLICATION-ERROR",
            "AP-APPLICATION-ERROR-DOMAIN",
            "AP-APPLICATION-ERROR-SET",
            "BSW-COMPOSITION-TIMING",
            "BUS-MIRROR-CHANNEL-MAPPING-CAN",
            "BUS-MIRROR-CHANNEL-MAPPING-FLEXRAY",
            "BUS-MIRROR-CHANNEL-MAPPING-IP",
            "BUS-MIRROR-CHANNEL-MAPPING-USER-DEFINED",
            "CRYPTO-SERVICE-CERTIFICATE",
            "CRYPTO-SERVICE-KEY",
            "CRYPTO-SERVICE-PRIMITIVE",
            "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE",
            "DDS-PROVIDED-SERVICE-INSTANCE",
            "DDS-REQUIRED-SERVICE-INSTANCE",
            "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING",
            "DDS-SERVICE-INTERFACE-DEPLOYMENT",
            "DETERMINISTIC-CLIENT",
            "DIAGNOSTIC-CLEAR-CONDITION",
            "DIAGNOSTIC-CLEAR-CONDITION-GROUP",
            "DIAGNOSTIC-CUSTOM-SERVICE-INSTANCE",
            "DIAGNOSTIC-EVENT-TO-TROUBLE-CODE-J-1939-MAPPING",
            "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET",
            "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER",
            "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS",
            "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-CLEAR-CONDITION-GROUP-MAPPING",
            "ETH-TP-CONFIG",
            "MACHINE-DESIGN",
            "MC-GROUP",
            "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING",
            "PHM-HEALTH-CHANNEL-INTERFACE",
            "PHM-SUPERVISED-ENTITY-INTERFACE",
            "PROCESS-DESIGN",
            "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG",
            "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG",
            "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG",
            "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG",
            "STD-CPP-IMPLEMENTATION-DATA-TYPE",
            "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING",
            "TIME-SYNCHRONIZATION-MASTER-INTERFACE",
            "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
            "TIME-SYNCHRONIZATION-SLAVE-INTERFACE",
            "FIELD-SENDER-COM-SPEC",
            "PERSISTENCY-DATA-PROVIDED-COM-SPEC",
            "PERSISTENCY-DATA-REQUIRED-COM-SPEC",
            "ALIVE-REFERENCE-CYCLE",
            "IS-DYNAMIC-LENGTH-FIELD-SIZE",
            "STRING-ENCODING",
            "NOT-AVAILABLE-VALUE-SPECIFICATION",
            "TLS-CRYPTO-MAPPING-REF",
            "IS-OPTIONAL",
            "PROVIDED-DATA-REF",
            "CRYPTO-SERVICE-JOB-NEEDS",
            "DIAGNOSTIC-REQUEST-FILE-TRANSFER-NEEDS",
            "DIAGNOSTIC-UPLOAD-DOWNLOAD-NEEDS",
            "HARDWARE-TEST-NEEDS",
            "INDICATOR-STATUS-NEEDS",
            "OBD-RATIO-DENOMINATOR-NEEDS",
            "SSP-OFFSET",
            "POSSIBLE-AP-ERROR-REFS",
            "POSSIBLE-AP-ERROR-SET-REFS",
            "MINIMUM-RX-CONTAINER-QUEUE-SIZE",
            "MINIMUM-TX-CONTAINER-QUEUE-SIZE",
            "SECOND-TO-FIRST-DATA-TRANSFORMATION-REF",
            "SCALING-INFO-SIZE",
            "PRESTORED-FREEZEFRAME-STORED-IN-NVM",
            "USES-MONITOR-DATA",
            "CUSTOM-TRIGGER",
            "DIAGNOSTIC-TEST-RESULT-REFS",
            "RESPONSE-ON-EVENT-ACTION",
            "STORE-EVENT-SUPPORT",
            "SHARED-TIMER",
            "FREEZE-FRAME-CONTENT-WWH-OBD-REF",
            "LET-INTERVAL-REFS",
            "POST-BUILD-VARIANT-USED",
            "CRC-FLAGS",
            "DESTINATION-PHYSICAL-ADDRESS",
            "PDELAY-LATENCY-THRESHOLD",
            "PDELAY-RESP-AND-RESP-FOLLOW-UP-TIMEOUT",
            "IGNORE-ORDER-ALLOWED",
            "RTE-PLUGIN-PROPS",
            "SUB-TLV-CONFIG",
            "IS-STRUCT-WITH-OPTIONAL-ELEMENT",
            "BUS-IDLE-TIMEOUT-PERIOD",
            "NAS-TIMEOUT",
            "SAVE-CONFIGURATION",
            "MACHINE-DESIGN-REF",
            "DO-IP-INSTANTIATION",
            "LOG-AND-TRACE-INSTANTIATION",
            "NM-INSTANTIATION",
            "TIME-SYNC-MODULE-INSTANTIATION",
            "RESOURCE-GROUP-REF",
            "IP-SEC-CONFIG",
            "EVENT-NEEDS-REF",
            "DENOMINATOR-GROUP",
            "HAS-DYNAMIC-LENGTH",
            "SEC-OC-CRYPTO-MAPPING-REF",
            "FILES",
            "FILE-PROXYS",
            "REDUNDANCY",
            "KEY-VALUE-PAIRS",
            "DATA-TYPE-FOR-SERIALIZATION-REFS",
            "MANAGED-PHYSICAL-CHANNEL-REFS",
            "ALIVE-REFERENCE-CYCLE",
            "DETERMINISTIC-CLIENT-REF",
            "LOG-TRACE-DEFAULT-LOG-LEVEL",
            "LOG-TRACE-FILE-PATH",
            "LOG-TRACE-LOG-MODE",
            "LOG-TRACE-PROCESS-DESC",
            "LOG-TRACE-PROCESS-ID",
            "CORE-ID",
            "LOAD-BALANCING-PRIORITY",
            "LOAD-BALANCING-WEIGHT",
            "EVENT-PROPSS",
            "METHOD-RESPONSE-PROPSS",
            "SD-SERVER-CONFIG-REF",
            "METHOD-REQUEST-PROPSS",
            "REQUIRED-MINOR-VERSION",
            "SD-CLIENT-CONFIG-REF",
            "CPU-USAGE",
            "MEM-USAGE",
            "ACCEPTS-ENCODINGS",
            "SEC-OC-COM-PROPS-FOR-MULTICAST-REFS",
            "SECURE-COM-PROPS-FOR-TCP-REFS",
            "SECURE-COM-PROPS-FOR-UDP-REFS",
            "ENABLES-LOG-TRACE",
            "LOG-TRACE-PORT-ID",
            "DDS-EVENT-DEPLOYMENT",
            "DDS-FIELD-DEPLOYMENT",
            "DDS-METHOD-DEPLOYMENT",
            "DATA-PROTOTYPE-IN-SERVICE-INTERFACE-REF",
            "CONTAINED-FIBEX-ELEMENT-REFS",
            "DEPENDS-ONS",
            "DESIGN-REFS",
            "MODULE-INSTANTIATION-REFS",
            "SUB-SOFTWARE-CLUSTER-REFS",
            "REQUIRED-FIBEX-ELEMENT-REFS",
            "DATA-PROTOTYPE-IN-PORT-INTERFACE-REF",
            "UDP-COLLECTION-BUFFER-SIZE-THRESHOLD",
            "TP-CHANNEL-REF",
            "TLV-DATA-IDS",
            "ENVIRONMENT-VARIABLES",
            "DISPLAY-PRESENTATION",
            "SW-VALUE-BLOCK-SIZE-MULTS",
            "COM-MANAGEMENT-MAPPINGS",
            "CRYPTO-SERVICE-MAPPINGS",
            "SYNCHRONIZATION-POINT-CONSTRAINT",
            "NM-USER-DATA-OFFSET",
            "FORMAL-BLUEPRINT-GENERATOR",
            "SD-CLIENT-EVENT-GROUP-TIMING-CONFIG-REF",
            "SD-SERVER-EVENT-GROUP-TIMING-CONFIG-REF",
            "SUPERVISION-REF",
            "CHECKPOINT-REF",
            "FINAL-CHECKPOINT-REFS",
            "INITIAL-CHECKPOINT-REFS",
            "GLOBAL-TIME-CORRECTION-PROPS",
            "PLATFORM-HEALTH-MANAGEMENT-CONTRIBUTION",
            "TLS-SECURE-COM-PROPS",
            "SOFTWARE-CLUSTER-DESIGN"
        };


        /// <summary>
        /// Forwards the input to the base converter and keeps no state of its own.
        /// </summary>
        public SchemaConverter440To431(SchemaConverterInput input) : base(input) { }

        /// <summary>
        /// Returns a namespace and schema file pair separated by a space, in the usual
        /// xsi:schemaLocation form, which pairs the r4.0 namespace with the AUTOSAR_00044.xsd file.
        /// </summary>
        protected override string GetSchemaLocation() => "http://autosar.org/schema/r4.0 AUTOSAR_00044.xsd";

        /// <summary>
        /// Converts one element and then walks its children depth first. The order is: the name-set
        /// check, BLUEPRINT-VALUE and child stripping, the DEST and value filters, the extra DEST
        /// filters, renames and restructuring, and finally recursion over a snapshot of the
        /// remaining children. A return anywhere before the last loop leaves the element's subtree
        /// unvisited; the code does this only after the element has been removed or filtered.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // Matching uses only the local name, so a listed name in any namespace is removed.
            if (this.elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The warning is built before Remove, because detaching the node clears its Parent
                // and the message needs the parent's local name.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                element.Remove();
                // Returning here keeps the later switches and the child walk off a node that is no
                // longer in the document.
                return;
            }

            // Catches every name that ends in the literal "-REF". TYPE-TREF ends in "TREF" without
            // a hyphen before the R, and the bare REF has no hyphen at all, so neither matches
            // here; that is why such names appear explicitly in the first switch below.
            if (element.Name.LocalName.EndsWith("-REF"))
            {
                RemoveAttributesNamed(this, element, "BLUEPRINT-VALUE");
            }

            // The first switch only strips attributes or named children and never returns. An
            // element handled here still goes through the later switches and the child walk.
            switch (element.Name.LocalName)
            {
                // For these names the element's own BLUEPRINT-VALUE attributes are stripped. Names
                // that also end in "-REF" were already handled by the check above, and stripping
                // an attribute that is absent is expected to leave the element unchanged.
                case "API-SERVICE-PREFIX":
                case "APPLICATION-TYPE-TREF":
                case "CATEGORY":
                case "FRAGMENT":
                case "CODE-LABEL":
                case "EXPRESSION":
                case "SHORT-NAME":
                case "TARGET-REF":
                case "COMMAND":
                case "ELEMENT-ROLE":
                case "LITERAL-PREFIX":
                case "MC-FUNCTION":
                case "SHORT-LABEL":
                case "MEM-CLASS-SYMBOL":
                case "VENDOR-API-INFIX":
                case "OPTION":
                case "PREFIX":
                case "SYMBOL":
                case "TO-REF":
                case "PROVIDED-INTERFACE-TREF":
                case "REQUIRED-INTERFACE-TREF":
                case "SW-INTERPOLATION-METHOD":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                case "REF":
                case "ROLE":
                case "RULE":
                case "TASK":
                case "TYPE":
                case "SERVICE-POINT-SYMBOL-POST":
                case "SOFTWARE-COMPOSITION-TREF":
                case "SERVICE-POINT-SYMBOL-PRE":
                case "SW-RECORD-LAYOUT-COMPONENT":
                case "TARGET-CATEGORY":
                case "VALUE-TYPE-TREF":
                case "TYPE-TREF":
                case "VT":
                    RemoveAttributesNamed(this, element, "BLUEPRINT-VALUE");
                    break;

                // For ECUC parameter definitions the BLUEPRINT-VALUE attribute sits on the
                // DEFAULT-VALUE children, so each direct child with that name is stripped instead
                // of the definition element itself.
                case "ECUC-ENUMERATION-PARAM-DEF":
                case "ECUC-FUNCTION-NAME-DEF-CONDITIONAL":
                case "ECUC-LINKER-SYMBOL-DEF-CONDITIONAL":
                case "ECUC-MULTILINE-STRING-PARAM-DEF-CONDITIONAL":
                case "ECUC-STRING-PARAM-DEF-CONDITIONAL":
                    foreach (var item in element.ElementsNamed("DEFAULT-VALUE"))
                    {
                        RemoveAttributesNamed(this, item, "BLUEPRINT-VALUE");
                    }
                    break;

                // The same applies to the VALUE children of textual parameter values and text
                // value specifications.
                case "ECUC-TEXTUAL-PARAM-VALUE":
                case "TEXT-VALUE-SPECIFICATION":
                    foreach (var item in element.ElementsNamed("VALUE"))
                    {
                        RemoveAttributesNamed(this, item, "BLUEPRINT-VALUE");
                    }
                    break;

                case "L-2":
                case "L-4":
                    RemoveAttributesNamed(this, element, "BLUEPRINT-VALUE");
                    break;

                // The global time master, slave, gateway and domain-props elements lose every
                // direct VARIATION-POINT child.
                case "GLOBAL-TIME-CAN-SLAVE":
                case "GLOBAL-TIME-ETH-SLAVE":
                case "GLOBAL-TIME-FR-MASTER":
                case "CAN-GLOBAL-TIME-DOMAIN-PROPS":
                case "ETH-GLOBAL-TIME-DOMAIN-PROPS":
                case "FR-GLOBAL-TIME-DOMAIN-PROPS":
                case "GLOBAL-TIME-GATEWAY":
                case "GLOBAL-TIME-CAN-MASTER":
                case "GLOBAL-TIME-ETH-MASTER":
                case "GLOBAL-TIME-FR-SLAVE":
                case "USER-DEFINED-GLOBAL-TIME-MASTER":
                case "USER-DEFINED-GLOBAL-TIME-SLAVE":
                    RemoveElementsNamed(this, element, "VARIATION-POINT");
                    break;

                // From here to the end of this switch, each case names a container and the child
                // elements removed from it. Only direct children of that container with the given
                // local names are affected, and a child that is absent leaves the container as it
                // is.
                case "ALLOCATOR":
                    RemoveElementsNamed(this, element, "NAMESPACES");
                    break;

                // CHECKPOINT-TRANSITION loses both SOURCE-REF and TARGET-REF. TARGET-REF elements
                // elsewhere are kept and only lose BLUEPRINT-VALUE.
                case "CHECKPOINT-TRANSITION":
                    RemoveElementsNamed(this, element, "SOURCE-REF");
                    RemoveElementsNamed(this, element, "TARGET-REF");
                    break;

                case "CONTAINED-I-PDU-PROPS":
                    RemoveElementsNamed(this, element, "PRIORITY");
                    break;

                // Three algorithm- and key-related children are removed from CRYPTO-SERVICE-NEEDS.
                case "CRYPTO-SERVICE-NEEDS":
                    RemoveElementsNamed(this, element, "ALGORITHM-FAMILY");
                    RemoveElementsNamed(this, element, "ALGORITHM-MODE");
                    RemoveElementsNamed(this, element, "CRYPTO-KEY-DESCRIPTION");
                    break;

                // PROCESS-REF is removed from every diagnostic port and service mapping listed
                // here.
                case "DIAGNOSTIC-SERVICE-DATA-MAPPING":
                case "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING":
                case "DIAGNOSTIC-EVENT-PORT-MAPPING":
                case "DIAGNOSTIC-SERVICE-SW-MAPPING":
                case "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING":
                case "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING":
                    RemoveElementsNamed(this, element, "PROCESS-REF");
                    break;

                case "REQUEST-RESULT":
                    RemoveElementsNamed(this, element, "REQUESTS");
                    break;

                case "DIAGNOSTIC-TROUBLE-CODE-PROPS":
                    RemoveElementsNamed(this, element, "AGING-ALLOWED");
                    break;

                case "END-2-END-EVENT-PROTECTION-PROPS":
                    RemoveElementsNamed(this, element, "DATA-LENGTH");
                    RemoveElementsNamed(this, element, "DATA-UPDATE-PERIOD");
                    break;

                case "LIN-SLAVE-CONDITIONAL":
                    RemoveElementsNamed(this, element, "ASSIGN-NAD");
                    RemoveElementsNamed(this, element, "INITIAL-NAD");
                    break;

                case "LIN-TP-CONNECTION":
                    RemoveElementsNamed(this, element, "MAX-NUMBER-OF-RESP-PENDING-FRAMES");
                    RemoveElementsNamed(this, element, "P-2-MAX");
                    RemoveElementsNamed(this, element, "P-2-TIMING");
                    break;

                // The NM node types listed here lose MACHINE-REF. UDP-NM-NODE is handled below
                // because it also loses COMMUNICATION-CONNECTOR-REF.
                case "J-1939-NM-NODE":
                case "CAN-NM-NODE":
                case "FLEXRAY-NM-NODE":
                    RemoveElementsNamed(this, element, "MACHINE-REF");
                    break;

                case "OBD-MONITOR-SERVICE-NEEDS":
                    RemoveElementsNamed(this, element, "APPLICATION-DATA-TYPE-REF");
                    RemoveElementsNamed(this, element, "UPDATE-KIND");
                    break;

                // PERSISTENCY-FILE keeps its other children; only these three are removed.
                case "PERSISTENCY-FILE":
                    RemoveElementsNamed(this, element, "CONTENT-URI");
                    RemoveElementsNamed(this, element, "FILE-NAME");
                    RemoveElementsNamed(this, element, "UPDATE-STRATEGY");
                    break;

                // PERSISTENCY-KEY-VALUE-DATABASE and PERSISTENCY-FILE-ARRAY further below lose the
                // same five children.
                case "PERSISTENCY-KEY-VALUE-DATABASE":
                    RemoveElementsNamed(this, element, "MAXIMUM-ALLOWED-SIZE");
                    RemoveElementsNamed(this, element, "MINIMUM-SUSTAINED-SIZE");
                    RemoveElementsNamed(this, element, "REDUNDANCY-HANDLINGS");
                    RemoveElementsNamed(this, element, "UPDATE-STRATEGY");
                    RemoveElementsNamed(this, element, "URI");
                    break;

                case "PERSISTENCY-FILE-PROXY-INTERFACE":
                    RemoveElementsNamed(this, element, "MINIMUM-SUSTAINED-SIZE");
                    RemoveElementsNamed(this, element, "UPDATE-STRATEGY");
                    break;

                case "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE":
                    RemoveElementsNamed(this, element, "DATA-ELEMENTS");
                    RemoveElementsNamed(this, element, "MINIMUM-SUSTAINED-SIZE");
                    RemoveElementsNamed(this, element, "UPDATE-STRATEGY");
                    break;

                case "PNC-MAPPING":
                    RemoveElementsNamed(this, element, "PHYSICAL-CHANNEL-REFS");
                    break;

                case "PROCESS":
                    RemoveElementsNamed(this, element, "DESIGN-REF");
                    break;

                // PROVIDED-SOMEIP-SERVICE-INSTANCE and REQUIRED-SOMEIP-SERVICE-INSTANCE also
                // appear in the second switch, where their SERVICE-INTERFACE-REF children are
                // screened after CAPABILITY-RECORDS is removed here.
                case "PROVIDED-SOMEIP-SERVICE-INSTANCE":
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                    RemoveElementsNamed(this, element, "CAPABILITY-RECORDS");
                    break;

                case "SOMEIP-TP-CONFIG":
                    RemoveElementsNamed(this, element, "TP-CHANNELS");
                    break;

                case "TIMING-EVENT":
                    RemoveElementsNamed(this, element, "OFFSET");
                    break;

                case "UDP-NM-NODE":
                    RemoveElementsNamed(this, element, "MACHINE-REF");
                    RemoveElementsNamed(this, element, "COMMUNICATION-CONNECTOR-REF");
                    break;

                // A user-defined field deployment loses GET, NOTIFIER and SET.
                case "USER-DEFINED-FIELD-DEPLOYMENT":
                    RemoveElementsNamed(this, element, "GET");
                    RemoveElementsNamed(this, element, "NOTIFIER");
                    RemoveElementsNamed(this, element, "SET");
                    break;

                // METHOD-REF is removed one level down, inside each METHOD-MAPPING, while
                // SERVICE-INSTANCE-REF is removed directly from the mapping element.
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    foreach (var item in element.ElementsNamed("METHOD-MAPPING"))
                    {
                        RemoveElementsNamed(this, item, "METHOD-REF");
                    }
                    RemoveElementsNamed(this, element, "SERVICE-INSTANCE-REF");
                    break;

                case "PERSISTENCY-FILE-ARRAY":
                    RemoveElementsNamed(this, element, "MAXIMUM-ALLOWED-SIZE");
                    RemoveElementsNamed(this, element, "MINIMUM-SUSTAINED-SIZE");
                    RemoveElementsNamed(this, element, "REDUNDANCY-HANDLINGS");
                    RemoveElementsNamed(this, element, "UPDATE-STRATEGY");
                    RemoveElementsNamed(this, element, "URI");
                    break;

                // Only the VERSION child of SOFTWARE-CLUSTER is removed here.
                case "SOFTWARE-CLUSTER":
                    RemoveElementsNamed(this, element, "VERSION");
                    break;
            }

            // The second switch filters references by type. When the case label is the reference
            // element itself, a true result from RemoveIfDestValueInArray ends the call, so
            // neither later switches nor recursion touch it. When the label is a container, the
            // helper is applied to its named children, the result is ignored, and processing
            // continues.
            switch (element.Name.LocalName)
            {
                // For example, a REQUIRED-AR-ELEMENT-REF with DEST DETERMINISTIC-CLIENT is tested
                // against new_AR_ELEMENT__SUBTYPES_ENUM, which lists that type.
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_AR_ELEMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // Every SERVICE-INSTANCE-REF child is tested, and the mapping element itself
                // always goes on to the later switches.
                case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
                    foreach (var item in element.ElementsNamed("SERVICE-INSTANCE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_ADAPTIVE_PLATFORM_SERVICE_INSTANCE__SUBTYPES_ENUM);
                    }
                    break;

                // DERIVED-FROM-BLUEPRINT-REF and BLUEPRINT-REF are tested directly, as are the
                // other single-reference cases below that return on a true result.
                case "DERIVED-FROM-BLUEPRINT-REF":
                case "BLUEPRINT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                case "DERIVED-OBJECT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                case "CONTEXT-ELEMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_ATP_FEATURE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // The instance references carry their target in a TARGET-REF child, so the DEST
                // check runs on those children and the IREF element always stays.
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "BY-PASS-POINT-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "FEATURE-IREF":
                case "VALUE-IREF":
                case "RPT-AR-HOOK-IREF":
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                    foreach (var item in element.ElementsNamed("TARGET-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_ATP_FEATURE__SUBTYPES_ENUM);
                    }
                    break;

                // The data prototype references use the AUTOSAR data prototype list, whose only
                // entry is PERSISTENCY-DATA-ELEMENT.
                case "FIRST-DATA-PROTOTYPE-REF":
                case "EXTERNAL-REPLACEMENT-REF":
                case "ROOT-DATA-PROTOTYPE-REF":
                case "SECOND-DATA-PROTOTYPE-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                case "PORT-PROTOTYPE-BLUEPRINT-INIT-VALUE":
                    foreach (var item in element.ElementsNamed("DATA-PROTOTYPE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                    }
                    break;

                // DATA-ELEMENT-REF children of the com specs are screened. FIELD-SENDER-COM-SPEC
                // is named here as well as in elementNamesToRemove.
                case "NONQUEUED-RECEIVER-COM-SPEC":
                case "NONQUEUED-SENDER-COM-SPEC":
                case "QUEUED-SENDER-COM-SPEC":
                case "FIELD-SENDER-COM-SPEC":
                    foreach (var item in element.ElementsNamed("DATA-ELEMENT-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_AUTOSAR_DATA_PROTOTYPE__SUBTYPES_ENUM);
                    }
                    break;

                // The data type is referenced through TYPE-TREF children, so those are screened
                // against the C++ implementation type names.
                case "PARAMETER-DATA-PROTOTYPE":
                case "PERSISTENCY-DATA-ELEMENT":
                case "ARGUMENT-DATA-PROTOTYPE":
                case "VARIABLE-DATA-PROTOTYPE":
                case "FIELD":
                case "ROM-BLOCK":
                case "RAM-BLOCK":
                    foreach (var item in element.ElementsNamed("TYPE-TREF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM);
                    }
                    break;

                // These references point at a data type directly, so the element itself is tested.
                case "DATA-TYPE-REF":
                case "AUTOSAR-DATA-TYPE-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // EVALUATED-ELEMENT-REF is tested against the collectable element list.
                case "EVALUATED-ELEMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // TARGET-DATA-PROTOTYPE-REF children of these instance references are screened
                // against new_DATA_PROTOTYPE__SUBTYPES_ENUM.
                case "MAPPED-DATA-ELEMENT-IREF":
                case "DATA-PROTOTYPE-IREF":
                case "MAPPED-AP-DATA-ELEMENT-IREF":
                case "VARIABLE-INSTANCE-IREF":
                case "AUTOSAR-VARIABLE-IREF":
                case "OPERATION-ARGUMENT-INSTANCE-IREF":
                    foreach (var item in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                    }
                    break;

                case "LOCAL-PARAMETER-REF":
                case "REFERENCE-VALUE-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_DATA_PROTOTYPE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // AUTOSAR-PARAMETER-IREF has two reference children to screen: the target and the
                // root parameter data prototype.
                case "AUTOSAR-PARAMETER-IREF":
                    foreach (var item in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                    }
                    foreach (var item in element.ElementsNamed("ROOT-PARAMETER-DATA-PROTOTYPE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_DATA_PROTOTYPE__SUBTYPES_ENUM);
                    }
                    break;

                // DIAGNOSTIC-COMMON-ELEMENT-REF is tested against the diagnostic common element
                // list.
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                case "DIAGNOSTIC-SERVICE-SW-MAPPING":
                    foreach (var item in element.ElementsNamed("SERVICE-INSTANCE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
                    }
                    break;

                // The service instance references sit two levels down, SERVICE-INSTANCE-REFS then
                // SERVICE-INSTANCE-REF, so the loops are nested.
                case "DIAGNOSTIC-SERVICE-TABLE":
                    foreach (var item in element.ElementsNamed("SERVICE-INSTANCE-REFS"))
                    {
                        foreach (var item2 in item.ElementsNamed("SERVICE-INSTANCE-REF"))
                        {
                            RemoveIfDestValueInArray(this, item2, this.new_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
                        }
                    }
                    break;

                // The FIBEX element references are tested directly against the FIBEX list.
                case "REQUIRED-FIBEX-ELEMENT-REF":
                case "CONTAINED-FIBEX-ELEMENT-REF":
                case "FIBEX-ELEMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_FIBEX_ELEMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                case "HEALTH-CHANNEL-ARGUMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_HEALTH_CHANNEL__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // SOURCE-ELEMENT-REF and IDENTIFIABLE-REF reappear in the fourth switch. Only
                // references that survive this check reach the WATCHDOG rename there.
                case "SOURCE-ELEMENT-REF":
                case "IDENTIFIABLE-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_IDENTIFIABLE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // Each ELEMENT-REF inside ELEMENT-REFS is screened, while the ELEMENT-REFS
                // container stays.
                case "ELEMENT-REFS":
                    foreach (var item in element.ElementsNamed("ELEMENT-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                    }
                    break;

                case "NON-OS-MODULE-INSTANTIATION-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // The interface TREF names here also lose BLUEPRINT-VALUE in the first switch,
                // which runs before this DEST check.
                case "REQUIRED-INTERFACE-TREF":
                case "PROVIDED-INTERFACE-TREF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "INTERFACE-REF":
                case "PORT-INTERFACE-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                    if (RemoveIfDestValueInArray(this, element, this.new_PORT_INTERFACE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;


                // These elements hold a type name as text rather than in a DEST attribute, so
                // their value is compared with the referrable list. For example, a GLOBAL-ELEMENT
                // with text PHM-RULE is removed with a message naming that value, while
                // WATCHDOG-PHM-ACTION-ITEM is not listed and is renamed later instead.
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        // The message carries the element, its parent and the rejected value; it
                        // is formatted before Remove clears the parent.
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                        element.Remove();
                        return;
                    }
                    break;

                // OBJECT-REF entries are nested inside OBJECT-REFS, so both levels are walked and
                // each entry is tested separately.
                case "ACL-OBJECT-SET":
                    foreach (var item in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (var item2 in item.ElementsNamed("OBJECT-REF"))
                        {
                            RemoveIfDestValueInArray(this, item2, this.new_REFERRABLE__SUBTYPES_ENUM);
                        }
                    }
                    break;

                // These generic references are tested against the full referrable list, the
                // largest of the arrays.
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "VALUE-REF":
                case "FIRST-ELEMENT-REF":
                case "REFERRABLE-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_REFERRABLE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // END-2-END-EVENT-PROTECTION-PROPS was already stripped of DATA-LENGTH and
                // DATA-UPDATE-PERIOD in the first switch; here its EVENT-REF children are screened
                // as well.
                case "DDS-EVENT-QOS-PROPS":
                case "END-2-END-EVENT-PROTECTION-PROPS":
                case "SERVICE-INTERFACE-ELEMENT-SECURE-COM-CONFIG":
                    foreach (var item in element.ElementsNamed("EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_SERVICE_EVENT_DEPLOYMENT__SUBTYPES_ENUM);
                    }
                    break;

                case "DDS-FIELD-QOS-PROPS":
                    foreach (var item in element.ElementsNamed("FIELD-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_SERVICE_FIELD_DEPLOYMENT__SUBTYPES_ENUM);
                    }
                    break;

                // The field notifier, getter and setter references are tested directly against the
                // one-entry field deployment list.
                case "FIELD-NOTIFIER-REF":
                case "NOTIFIER-REF":
                case "GETTER-RETURN-REF":
                case "SETTER-RETURN-REF":
                case "GETTER-CALL-REF":
                case "SETTER-CALL-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_SERVICE_FIELD_DEPLOYMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // SERVICE-INTERFACE-REF children are screened for every provided and required
                // service instance type listed here.
                case "PROVIDED-SOMEIP-SERVICE-INSTANCE":
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                case "DDS-PROVIDED-SERVICE-INSTANCE":
                case "DDS-REQUIRED-SERVICE-INSTANCE":
                case "PROVIDED-USER-DEFINED-SERVICE-INSTANCE":
                case "REQUIRED-USER-DEFINED-SERVICE-INSTANCE":
                    foreach (var item in element.ElementsNamed("SERVICE-INTERFACE-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_SERVICE_INTERFACE_DEPLOYMENT__SUBTYPES_ENUM);
                    }
                    break;

                case "DDS-METHOD-QOS-PROPS":
                    foreach (var item in element.ElementsNamed("METHOD-REF"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM);
                    }
                    break;

                case "METHOD-RETURN-REF":
                case "METHOD-CALL-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // CALLBACK-HEADER-REF is the only reference checked against the service needs
                // list.
                case "CALLBACK-HEADER-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_SERVICE_NEEDS__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // The traceable references are removed only when their DEST is
                // SYNCHRONIZATION-POINT-CONSTRAINT, the sole entry of that list.
                case "CUSTOM-DOCUMENT-ELEMENT-REF":
                case "RELATED-TRACE-ITEM-REF":
                case "TRACE-REF":
                case "TESTED-ITEM-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_TRACEABLE__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // The package element references are tested against the uploadable package element
                // list.
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                    if (RemoveIfDestValueInArray(this, element, this.new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM))
                    {
                        return;
                    }
                    break;

                // For the freeze frame and extended data record, each TRIGGER child with text
                // exactly CUSTOM is removed. The warning names the child, this parent and the
                // value.
                case "DIAGNOSTIC-FREEZE-FRAME":
                case "DIAGNOSTIC-EXTENDED-DATA-RECORD":
                    foreach (var item in element.ElementsNamed("TRIGGER"))
                    {
                        // The comparison uses the element's full text value, so a value with
                        // surrounding whitespace would not match.
                        if (this.new_DIAGNOSTIC_RECORD_TRIGGER__SUBTYPES_ENUM.Contains(item.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, item.Name.LocalName, element.Name.LocalName, item.Value), item));
                            item.Remove();
                        }
                    }
                    break;

                // The same pattern applies to ACTION-TYPE under WATCHDOG-PHM-ACTION-ITEM, with
                // WRONG-TRIGGER as the rejected value.
                case "WATCHDOG-PHM-ACTION-ITEM":
                    foreach (var item in element.ElementsNamed("ACTION-TYPE"))
                    {
                        if (this.new_WATCHDOG_PHM_ACTION_TYPE__SUBTYPES_ENUM.Contains(item.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, item.Name.LocalName, element.Name.LocalName, item.Value), item));
                            item.Remove();
                        }
                    }
                    break;

                // STANDARD-REVISION must be a two-letter prefix (FO, CP, TC or AP), a space, R,
                // and three dot-separated numbers, optionally followed by a dot, underscore or
                // semicolon and any further text. For example, "CP R4.3.1" and "AP R4.3.1_x" are
                // kept, while "R4.3.1" (no prefix) and "CP R4.3" (two numbers) are removed and
                // reported as Breaking.
                case "STANDARD-REVISION":
                    if (new Regex("^(FO|CP|TC|AP) R[0-9]+\\.[0-9]+\\.[0-9]+([\\._;].*)?$").IsMatch(element.Value) == false)
                    {
                        // The pattern text in the message is the regex without its anchors, so the
                        // warning shows what the value should have matched.
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, element.Name.LocalName, element.Parent.Name.LocalName, element.Value, "(FO|CP|TC|AP) R[0-9]+\\.[0-9]+\\.[0-9]+([\\._;].*)?"), element));
                        element.Remove();
                        return;
                    }
                    break;

                // Version values must be digits only or exactly ANY. For example, "12" and "ANY"
                // pass, while "1.2" or "any" are removed along with the element.
                case "MAJOR-VERSION":
                case "MINOR-VERSION":
                    if (new Regex("^([0-9]+|ANY)$").IsMatch(element.Value) == false)
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, element.Name.LocalName, element.Parent.Name.LocalName, element.Value, "[0-9]+|ANY"), element));
                        element.Remove();
                        return;
                    }
                    break;
            }

            // The third switch adds two more DEST filters on child references. The helper's result
            // is not used, so the container always continues to the fourth switch.
            switch (element.Name.LocalName)
            {
                case "DATA-TYPE-MAP":
                case "MODE-REQUEST-TYPE-MAP":
                case "SW-DATA-DEF-PROPS-CONDITIONAL":
                    foreach (var item in element.ElementsNamed("IMPLEMENTATION-DATA-TYPE-REF"))
                    {
                        // This inline list matches the four names of
                        // new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM and is applied to
                        // IMPLEMENTATION-DATA-TYPE-REF children of the type maps and conditional
                        // data definition properties.
                        RemoveIfDestValueInArray(this, item, new string[] { "ABSTRACT-IMPLEMENTATION-DATA-TYPE", "CPP-IMPLEMENTATION-DATA-TYPE", "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE", "STD-CPP-IMPLEMENTATION-DATA-TYPE" });
                    }
                    break;

                // ACTION-TYPE children of WATCHDOG-ACTION-ITEM go through the DEST helper with the
                // one-entry watchdog list.
                case "WATCHDOG-ACTION-ITEM":
                    foreach (var item in element.ElementsNamed("ACTION-TYPE"))
                    {
                        RemoveIfDestValueInArray(this, item, this.new_WATCHDOG_PHM_ACTION_TYPE__SUBTYPES_ENUM);
                    }
                    break;
            }

            // Holds at most one child, the last one assigned below, that the final child walk
            // skips. Each branch that assigns it also removes that child from this element.
            XElement elementToExclude = null;

            // The fourth switch renames and restructures. Pure renames and moves report
            // NonBreaking; any branch that drops content reports Breaking with a warning.
            switch (element.Name.LocalName)
            {
                case "IDENTIFIABLE-REF":
                case "SOURCE-ELEMENT-REF":
                    // The property pattern matches only when a DEST attribute exists and its value
                    // equals WATCHDOG-PHM-ACTION-ITEM exactly; a missing attribute simply fails
                    // the pattern. Only the attribute value changes, and the reference text stays
                    // as it was.
                    if (element.AttributeNamed("DEST") is { Value: "WATCHDOG-PHM-ACTION-ITEM" } attribute)
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        attribute.Value = "WATCHDOG-ACTION-ITEM";
                    }
                    break;

                // Inside ELEMENT-REFS, each ELEMENT-REF is checked on its own, and every rewrite
                // registers its own NonBreaking change.
                case "ELEMENT-REFS":
                    foreach (var item in element.ElementsNamed("ELEMENT-REF"))
                    {
                        if (item.AttributeNamed("DEST") is { Value: "WATCHDOG-PHM-ACTION-ITEM" } attribute2)
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            attribute2.Value = "WATCHDOG-ACTION-ITEM";
                        }
                    }
                    break;

                case "SECOND-ELEMENT-REF":
                case "VALUE-REF":
                case "LC-OBJECT-REF":
                case "USE-INSTEAD-REF":
                case "REFERRABLE-REF":
                case "SDX-REF":
                case "FIRST-ELEMENT-REF":
                    if (element.AttributeNamed("DEST") is { Value: "WATCHDOG-PHM-ACTION-ITEM" } attribute3)
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        attribute3.Value = "WATCHDOG-ACTION-ITEM";
                    }
                    break;

                // For ACL-OBJECT-CLASS and GLOBAL-ELEMENT the type name is the element text, so
                // the text itself is replaced rather than an attribute.
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    if (element.Value == "WATCHDOG-PHM-ACTION-ITEM")
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        element.Value = "WATCHDOG-ACTION-ITEM";
                    }
                    break;

                // OBJECT-REF entries nested in OBJECT-REFS get the same DEST rewrite as the single
                // references above.
                case "ACL-OBJECT-SET":
                    foreach (var item in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (var item2 in item.ElementsNamed("OBJECT-REF"))
                        {
                            if (item2.AttributeNamed("DEST") is { Value: "WATCHDOG-PHM-ACTION-ITEM" } attribute5)
                            {
                                RegisterChange(ChangeType.NonBreaking);
                                attribute5.Value = "WATCHDOG-ACTION-ITEM";
                            }
                        }
                    }
                    break;

                // Renames such as this one reuse the element's own namespace; XName.Get with only
                // a local name would place the renamed element outside the AUTOSAR namespace. The
                // renamed element is not dispatched again, but its children are still walked at
                // the end.
                case "EXPECTED-ALIVE-INDICATIONS":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("EXPECTED-ALIVE-INDICATIONS-IN-SUPERVISION-CYCLE", element.Name.NamespaceName);
                    break;

                case "MAX-DEADLINE":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("DEADLINE-MAX", element.Name.NamespaceName);
                    break;

                case "MIN-DEADLINE":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("DEADLINE-MIN", element.Name.NamespaceName);
                    break;

                // PROCESS-MODE-IREF becomes APPLICATION-MODE-IREF in place, keeping its content
                // and position.
                case "PROCESS-MODE-IREF":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("APPLICATION-MODE-IREF", element.Name.NamespaceName);
                    break;

                // Both the plural wrapper and its singular entries are renamed. Because the
                // wrapper is renamed before its children are visited, each
                // FUNCTION-GROUP-MODE-IREF inside it reaches the next case on its own recursive
                // call.
                case "FUNCTION-GROUP-MODE-IREFS":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("FUNCTION-GROUP-IREFS", element.Name.NamespaceName);
                    break;
                case "FUNCTION-GROUP-MODE-IREF":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("FUNCTION-GROUP-IREF", element.Name.NamespaceName);
                    break;

                // Only the direct PORT-PROTOTYPE-IREF children are renamed, each with its own
                // NonBreaking change. The new name takes its namespace from the mapping element.
                case "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING":
                    foreach (var item in element.ElementsNamed("PORT-PROTOTYPE-IREF"))
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        item.Name = XName.Get("PERSISTENCY-PORT-PROTOTYPE-IREF", element.Name.NamespaceName);
                    }
                    break;

                // The element is renamed and then repositioned within its parent. Since the parent
                // walks a snapshot of its children, moving this element does not make it visited
                // twice.
                case "PROCESS-MODE-MACHINE":
                    RegisterChange(ChangeType.NonBreaking);
                    element.Name = XName.Get("APPLICATION-MODE-MACHINE", element.Name.NamespaceName);

                    // EXECUTABLE-REF is probed second, so it wins when both siblings exist. The
                    // renamed element then goes right before EXECUTABLE-REF, or before
                    // MODE-DEPENDENT-STARTUP-CONFIGS when only that sibling exists.
                    XElement moveBeforeThisElement = element.Parent.ElementNamed("MODE-DEPENDENT-STARTUP-CONFIGS");
                    moveBeforeThisElement = element.Parent.ElementNamed("EXECUTABLE-REF") ?? moveBeforeThisElement;

                    if (moveBeforeThisElement is not null)
                    {
                        // Removing first detaches the node, so the insertion moves it rather than
                        // leaving the original in place.
                        element.Remove();
                        moveBeforeThisElement.AddBeforeSelf(element);
                    }
                    else
                    {
                        // The parent is captured before Remove, which clears Parent; with neither
                        // anchor sibling present, the element goes to the end of its parent.
                        XElement parentElement = element.Parent;
                        element.Remove();
                        parentElement.Add(element);
                    }

                    break;

                // These mappings hold their service instance references in a SERVICE-INSTANCE-REFS
                // wrapper. A single reference is unwrapped into a bare SERVICE-INSTANCE-REF child;
                // otherwise the wrapper is dropped.
                case "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                case "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                case "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                    // Each later probe overrides the earlier one when present, so the anchor is
                    // the last name in this sequence that exists. For example, with UDP-PORT and
                    // TCP-PORT present, the anchor is TCP-PORT; adding EVENT-MULTICAST-UDP-PORT
                    // would make that the anchor instead.
                    XElement? communicationElement = element.ElementNamed("UDP-PORT");
                    communicationElement = element.ElementNamed("TCP-PORT") ?? communicationElement;
                    communicationElement = element.ElementNamed("IPV-6-MULTICAST-IP-ADDRESS") ?? communicationElement;
                    communicationElement = element.ElementNamed("IPV-4-MULTICAST-IP-ADDRESS") ?? communicationElement;
                    communicationElement = element.ElementNamed("EVENT-MULTICAST-UDP-PORT") ?? communicationElement;

                    XElement? serviceInstanceRefsElement = element.ElementNamed("SERVICE-INSTANCE-REFS");

                    // With no wrapper there is nothing to restructure. The break still lets the
                    // children be walked.
                    if (serviceInstanceRefsElement is null)
                    {
                        break;
                    }
                    else if (serviceInstanceRefsElement.ElementsNamed("SERVICE-INSTANCE-REF")?.Count == 1)
                    {
                        foreach (XElement servInstRefElement in serviceInstanceRefsElement.ElementsNamed("SERVICE-INSTANCE-REF"))
                        {
                            RemoveIfDestValueInArray(this, servInstRefElement, this.new_ADAPTIVE_PLATFORM_SERVICE_INSTANCE__SUBTYPES_ENUM);
                        }

                        RegisterChange(ChangeType.NonBreaking);

                        // The bare reference is inserted before the anchor found above, or
                        // appended to the mapping when none of the communication children exist.
                        // The now-emptied wrapper is removed afterwards.
                        if (communicationElement != null)
                        {
                            communicationElement.AddBeforeSelf(serviceInstanceRefsElement.ElementsNamed("SERVICE-INSTANCE-REF").FirstOrDefault());
                        }
                        else
                        {
                            element.Add(serviceInstanceRefsElement.ElementsNamed("SERVICE-INSTANCE-REF").FirstOrDefault());
                        }
                        serviceInstanceRefsElement.Remove();
                    }
                    else
                    {
                        // With zero or with two or more references nothing is unwrapped. The whole
                        // wrapper is removed and reported as Breaking; for example, a wrapper
                        // holding two SERVICE-INSTANCE-REF entries loses both.
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, serviceInstanceRefsElement.Name.LocalName, serviceInstanceRefsElement.Parent.Name.LocalName), serviceInstanceRefsElement));

                        elementToExclude = serviceInstanceRefsElement;
                        serviceInstanceRefsElement.Remove();
                    }
                    break;

                // GLOBAL-TIME-DOMAIN is reshaped in stages: plural wrappers collapse to singular
                // children where possible, and sub-domains become a SUB-DOMAIN-REFS list.
                // lastElement tracks the sibling after which new elements are inserted.
                case "GLOBAL-TIME-DOMAIN":
                    // The names are probed in alphabetical order, and a present later name
                    // overrides an earlier one. For example, with DOMAIN-ID and GATEWAYS present,
                    // lastElement is GATEWAYS.
                    XElement? lastElement = element.ElementNamed("COMMUNICATION-CLUSTER-REFS");
                    lastElement = element.ElementNamed("DEBOUNCE-TIME") ?? lastElement;
                    lastElement = element.ElementNamed("DOMAIN-ID") ?? lastElement;
                    lastElement = element.ElementNamed("FOLLOW-UP-TIMEOUT-VALUE") ?? lastElement;
                    lastElement = element.ElementNamed("GATEWAYS") ?? lastElement;
                    lastElement = element.ElementNamed("GLOBAL-TIME-DOMAIN-PROPERTYS") ?? lastElement;

                    // A plural GLOBAL-TIME-DOMAIN-PROPERTYS is turned into the singular
                    // GLOBAL-TIME-DOMAIN-PROPS by renaming the wrapper.
                    XElement? globalTimeDomainPropertyS = element.ElementNamed("GLOBAL-TIME-DOMAIN-PROPERTYS");
                    if (globalTimeDomainPropertyS != null)
                    {
                        XElement? globalTimeDomainProperty = element.ElementNamed("GLOBAL-TIME-DOMAIN-PROPS");
                        // The rename happens only when no singular element exists yet and the
                        // wrapper has exactly one child, so that child becomes the content of the
                        // renamed element. Two children, or an existing singular, cause the
                        // wrapper to be removed as Breaking, and lastElement then prefers the
                        // existing singular.
                        if (globalTimeDomainProperty == null && globalTimeDomainPropertyS.Elements().Count() == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            globalTimeDomainPropertyS.Name = XName.Get("GLOBAL-TIME-DOMAIN-PROPS", element.Name.NamespaceName);
                            lastElement = globalTimeDomainPropertyS;
                        }
                        else
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, globalTimeDomainPropertyS.Name.LocalName, globalTimeDomainPropertyS.Parent.Name.LocalName), globalTimeDomainPropertyS));
                            elementToExclude = globalTimeDomainPropertyS;
                            globalTimeDomainPropertyS.Remove();
                            lastElement = globalTimeDomainProperty ?? lastElement;
                        }
                    }

                    // GLOBAL-TIME-MASTERS is handled the same way, except that a new MASTER
                    // element is built to hold the wrapper's children and the wrapper is always
                    // removed.
                    XElement? globalTimeMasters = element.ElementNamed("GLOBAL-TIME-MASTERS");
                    if (globalTimeMasters != null)
                    {
                        elementToExclude = globalTimeMasters;
                        XElement? master = element.ElementNamed("MASTER");
                        // For example, a GLOBAL-TIME-MASTERS with one master child and no existing
                        // MASTER yields a MASTER containing that child. Two children, or an
                        // existing MASTER, drop the wrapper with a warning.
                        if (master == null && globalTimeMasters.Elements().Count() == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            master = new XElement(XName.Get("MASTER", element.Name.NamespaceName), globalTimeMasters.Elements());
                            // The anchor starts at the wrapper itself, and later probes override
                            // it: GLOBAL-TIME-SUB-DOMAINS wins over
                            // GLOBAL-TIME-PDU-TRIGGERING-REF, which wins over GLOBAL-TIME-PDU-REF.
                            // With none of them present, MASTER goes right after
                            // GLOBAL-TIME-MASTERS, which is then removed, so MASTER takes its
                            // place.
                            XElement anotherLastElement = element.ElementNamed("GLOBAL-TIME-PDU-REF") ?? globalTimeMasters;
                            anotherLastElement = element.ElementNamed("GLOBAL-TIME-PDU-TRIGGERING-REF") ?? anotherLastElement;
                            anotherLastElement = element.ElementNamed("GLOBAL-TIME-SUB-DOMAINS") ?? anotherLastElement;
                            anotherLastElement.AddAfterSelf(master);
                            globalTimeMasters.Remove();
                        }
                        else
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, globalTimeMasters.Name.LocalName, globalTimeMasters.Parent.Name.LocalName), globalTimeMasters));
                            globalTimeMasters.Remove();
                            // Do not update lastElement because Master was removed!
                        }
                    }

                    // lastElement is advanced after the masters step because GLOBAL-TIME-PDU-REF
                    // comes after the names probed earlier.
                    lastElement = element.ElementNamed("GLOBAL-TIME-PDU-REF") ?? lastElement;

                    // A PDU-TRIGGERINGS wrapper is collapsed into one reference placed after
                    // lastElement, under the same one-child, no-existing-reference rule used
                    // above.
                    XElement? pduTriggerings1 = element.ElementNamed("PDU-TRIGGERINGS");
                    if (pduTriggerings1 != null)
                    {
                        elementToExclude = pduTriggerings1;
                        XElement? globalTimePduTriggeringRef = element.ElementNamed("GLOBAL-TIME-PDU-TRIGGERING-REF");
                        // The reference is taken from PDU-TRIGGERING-REF-CONDITIONAL inside the
                        // single child. The wrapper is then removed, whether or not the branch
                        // succeeds.
                        if (globalTimePduTriggeringRef == null && pduTriggerings1.Elements().Count() == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            globalTimePduTriggeringRef = pduTriggerings1.ElementNamed("PDU-TRIGGERING-REF-CONDITIONAL").ElementNamed("PDU-TRIGGERING-REF");
                            lastElement.AddAfterSelf(globalTimePduTriggeringRef);
                            pduTriggerings1.Remove();
                        }
                        else
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, pduTriggerings1.Name.LocalName, pduTriggerings1.Parent.Name.LocalName), pduTriggerings1));
                            pduTriggerings1.Remove();
                            // Do not update lastElement because PDU-TRIGGERINGS was removed!
                        }
                    }

                    // The anchor is recomputed over the later names in alphabetical order, which
                    // now include any MASTER or PDU reference just inserted. For example, if
                    // SLAVES is present, SUB-DOMAIN-REFS will follow SLAVES.
                    lastElement = element.ElementNamed("GLOBAL-TIME-PDU-TRIGGERING-REF") ?? lastElement;
                    lastElement = element.ElementNamed("GLOBAL-TIME-SUB-DOMAINS") ?? lastElement;
                    lastElement = element.ElementNamed("MASTER") ?? lastElement;
                    lastElement = element.ElementNamed("OFFSET-TIME-DOMAIN-REF") ?? lastElement;
                    lastElement = element.ElementNamed("PDU-TRIGGERINGS") ?? lastElement;
                    lastElement = element.ElementNamed("SLAVES") ?? lastElement;

                    // The remaining steps run only when sub-domains exist; otherwise the break
                    // leaves the domain for the child walk.
                    XElement? globalTimeSubDomain = element.ElementNamed("GLOBAL-TIME-SUB-DOMAINS");
                    if (globalTimeSubDomain == null)
                    {
                        break;
                    }

                    XElement? subDomainRefs = element.ElementNamed("SUB-DOMAIN-REFS");
                    // An existing SUB-DOMAIN-REFS is reused. A missing one is created empty after
                    // lastElement and reported NonBreaking, even if no references end up inside
                    // it.
                    if (subDomainRefs == null)
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        subDomainRefs = new XElement(XName.Get("SUB-DOMAIN-REFS", element.Name.NamespaceName));
                        lastElement.AddAfterSelf(subDomainRefs);
                    }

                    // Each sub-domain contributes its GLOBAL-TIME-DOMAIN-REF, renamed to
                    // SUB-DOMAIN-REF, to the list. A sub-domain without that reference contributes
                    // nothing.
                    foreach (XElement globalTimeDomain in globalTimeSubDomain.Elements())
                    {
                        XElement? globalTimeSubDomainChild = globalTimeDomain.ElementNamed("GLOBAL-TIME-DOMAIN-REF");
                        if (globalTimeSubDomainChild != null)
                        {
                            globalTimeSubDomainChild.Name = XName.Get("SUB-DOMAIN-REF", element.Name.NamespaceName);
                            subDomainRefs.Add(globalTimeSubDomainChild);
                        }
                    }

                    // The sub-domains wrapper is removed with everything else it held apart from
                    // the moved references, which is why the change is reported as Breaking.
                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, globalTimeSubDomain.Name.LocalName, globalTimeSubDomain.Parent.Name.LocalName), globalTimeSubDomain));
                    elementToExclude = globalTimeSubDomain;
                    globalTimeSubDomain.Remove();
                    break;

                case "DIAGNOSTIC-TEST-RESULT-REFS":
                    if (element.Elements().Count() == 1 && element.Parent.ElementNamed("TEST-RESULT-REF") == null)
                    {
                        element.Parent.Add(new XElement(XName.Get("TEST-RESULT-REF", element.Name.NamespaceName)), element.ElementNamed("DIAGNOSTIC-TEST-RESULT-REFS").ElementNamed("DIAGNOSTIC-TEST-RESULT-REF"));
                        element.Remove();
                    }
                    else
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                        element.Remove();
                        return;
                    }
                    break;

                // A LIN-ERROR-RESPONSE loses its RESPONSE-ERROR-REF and instead gains a
                // RESPONSE-ERROR-POSITION and FRAME-TRIGGERING-REF elements. These are derived by
                // following references through the cluster. Every step that cannot be resolved
                // removes the whole LIN-ERROR-RESPONSE as Breaking and returns, so its children
                // are not walked.
                case "LIN-ERROR-RESPONSE":
                    XDocument document = element.Document;
                    XElement? responseError1 = element.ElementNamed("RESPONSE-ERROR-REF");
                    XElement? responseError = null;
                    if (responseError1 != null)
                    {
                        // The reference text is resolved to an element with FindElementByARPath. A
                        // null result is treated as unresolved.
                        responseError = document.FindElementByARPath(responseError1.Value);
                    }

                    if (responseError == null)
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                        element.Remove();
                        return;
                    }

                    // The cluster is taken as the grandparent of the resolved element, two Parent
                    // steps up. The code then expects PDU-TRIGGERINGS and FRAME-TRIGGERINGS
                    // directly under it.
                    XElement clusterElement = responseError.Parent.Parent;
                    if (clusterElement.ElementNamed("PDU-TRIGGERINGS") == null || clusterElement.ElementNamed("PDU-TRIGGERINGS").Elements().Any() == false)
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                        element.Remove();
                        return;
                    }

                    XElement pduTriggeringElement = null;

                    // Searches the PDU triggerings for one whose I-SIGNAL-TRIGGERINGS entries
                    // resolve to the same element as the response error reference. Matching
                    // compares resolved elements by reference, not path strings.
                    foreach (var item in clusterElement.ElementNamed("PDU-TRIGGERINGS").ElementsNamed("PDU-TRIGGERING"))
                    {
                        if (item.ElementNamed("I-SIGNAL-TRIGGERINGS") != null && item.ElementNamed("I-SIGNAL-TRIGGERINGS").ElementsNamed("I-SIGNAL-TRIGGERING-REF-CONDITIONAL") != null)
                        {
                            foreach (var item2 in item.ElementNamed("I-SIGNAL-TRIGGERINGS").ElementsNamed("I-SIGNAL-TRIGGERING-REF-CONDITIONAL"))
                            {
                                if (document.FindElementByARPath(item2.ElementNamed("I-SIGNAL-TRIGGERING-REF")?.Value) == responseError)
                                {
                                    // The loops do not stop at a match, so the last matching
                                    // PDU-TRIGGERING in document order is the one used.
                                    pduTriggeringElement = item;
                                }
                            }
                        }
                    }

                    // The chosen triggering must also carry an I-PDU-REF; otherwise the response
                    // cannot be traced further.
                    if (pduTriggeringElement == null || pduTriggeringElement.ElementNamed("I-PDU-REF") == null)
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                        element.Remove();
                        return;
                    }

                    // The PDU is resolved from that reference and must contain
                    // I-SIGNAL-TO-PDU-MAPPINGS for the position lookup.
                    XElement iPduElement = document.FindElementByARPath(pduTriggeringElement.ElementNamed("I-PDU-REF").Value);
                    if (iPduElement == null || iPduElement.ElementNamed("I-SIGNAL-TO-PDU-MAPPINGS") == null)
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                        element.Remove();
                        return;
                    }

                    // Mappings are matched by comparing I-SIGNAL-REF text strings exactly, not by
                    // resolving them. Each match that has a START-POSITION appends its own
                    // RESPONSE-ERROR-POSITION, so two matching mappings give two positions.
                    foreach (var item in iPduElement.ElementNamed("I-SIGNAL-TO-PDU-MAPPINGS").ElementsNamed("I-SIGNAL-TO-I-PDU-MAPPING"))
                    {
                        string iSignalToIPduMappingCandidateRef = item.ElementNamed("I-SIGNAL-REF")?.Value;
                        string responseIsignalRef = responseError.ElementNamed("I-SIGNAL-REF")?.Value;
                        if (iSignalToIPduMappingCandidateRef != null && iSignalToIPduMappingCandidateRef == responseIsignalRef)
                        {
                            XElement startPosition = item.ElementNamed("START-POSITION");
                            if (startPosition != null)
                            {
                                // The position is appended at the end of LIN-ERROR-RESPONSE,
                                // copying the START-POSITION text unchanged.
                                element.Add(new XElement(XName.Get("RESPONSE-ERROR-POSITION", element.Name.NamespaceName), startPosition.Value));
                            }
                        }
                    }

                    // This check runs after the positions were added. If it fails, the whole
                    // element, including those new positions, is removed.
                    if (clusterElement.ElementNamed("FRAME-TRIGGERINGS") == null || clusterElement.ElementNamed("FRAME-TRIGGERINGS").Elements().Any() == false)
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                        element.Remove();
                        return;
                    }

                    // Every child of FRAME-TRIGGERINGS is considered, whatever its element name.
                    // Frames are matched when one of their PDU-TRIGGERING-REF entries resolves to
                    // the chosen PDU triggering.
                    foreach (var item in clusterElement.ElementNamed("FRAME-TRIGGERINGS").Elements())
                    {
                        if (item.ElementNamed("PDU-TRIGGERINGS") != null)
                        {
                            foreach (var item2 in item.ElementNamed("PDU-TRIGGERINGS").ElementsNamed("PDU-TRIGGERING-REF-CONDITIONAL"))
                            {
                                if (document.FindElementByARPath(item2.ElementNamed("PDU-TRIGGERING-REF")?.Value) == pduTriggeringElement)
                                {
                                    XElement frameTriggering = new XElement(XName.Get("FRAME-TRIGGERING-REF", element.Name.NamespaceName));
                                    // DEST is set to the frame triggering's local element name,
                                    // and the text to the path returned by GetAutosarPath for that
                                    // element.
                                    frameTriggering.SetAttributeValue("DEST", item.Name.LocalName);
                                    frameTriggering.Value = item.GetAutosarPath();

                                    // AddFirst puts each new reference at the front, so several
                                    // matches end up in reverse order of discovery. For example,
                                    // frames A then B matching yields B's reference before A's.
                                    element.AddFirst(frameTriggering);
                                }
                            }
                        }
                    }

                    // Only after all lookups succeed is the original RESPONSE-ERROR-REF removed.
                    // The LIN-ERROR-RESPONSE itself stays, and the message is built before Remove
                    // clears the parent.
                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, responseError1.Name.LocalName, responseError1.Parent.Name.LocalName), responseError1));
                    elementToExclude = responseError1;
                    responseError1.Remove();
                    break;
            }

            // The children are copied with ToList before recursing, because recursive calls
            // remove, rename or move children of this element. A live enumeration could skip
            // siblings when a child removes itself, while the snapshot visits each original child
            // exactly once.
            foreach (var item in element.Elements().ToList())
            {
                // The comparison is by node identity, so only the single element held in
                // elementToExclude is skipped.
                if (item != elementToExclude)
                {
                    RecurseElements(item);
                }
            }
        }
    }
}
