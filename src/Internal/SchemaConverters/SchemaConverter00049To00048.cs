/*
 * Rewrites an AUTOSAR XML element tree in place so that it fits the 00048 schema returned by
 * GetSchemaLocation, and reports each step through RegisterChange as either breaking (with a
 * warning message) or non-breaking. RecurseElements visits a parent before its children. It first
 * drops any element whose local name is in elementNamesToRemove. It then runs three switches on
 * the local name: one strips unsupported children, one screens references and enumeration values
 * against the per-base subtype lists, and one renames and reorders content. Finally it recurses
 * into a snapshot of the remaining children. The subtype lists and subTypeEnumMapping are
 * read-only state shared by these switches, and a DEST attribute or value is translated through
 * the mapping before it is checked against a list. ConvertSoftwareClusterDependencyFormula and
 * ConvertDdsDeployment are helpers that the third switch calls for nested dependency formulas and
 * DDS event or field deployments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Every field is a readonly collection that is filled by an initializer and never modified in
    /// this class, so the lookup state is the same for every call of RecurseElements on any
    /// document.
    /// </summary>
    internal class SchemaConverter00049To00048 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Pairs a subtype or element name (key) with the name that replaces it (value). Lookups
        /// use the default string comparer, so they are exact and case-sensitive, and a value that
        /// is not a key is left alone. For example, DEST="PERSISTENCY-KEY-VALUE-STORAGE" becomes
        /// DEST="PERSISTENCY-KEY-VALUE-DATABASE". The AR-PACKAGE renames, the
        /// TIME-BASE-RESOURCE-REF case and the TIME-SYNC-MODULE-INSTANTIATION case write the same
        /// pairs out in code instead of reading this table, so a pair changed here is not picked up
        /// by those cases.
        /// </summary>
        private readonly Dictionary<string, string> subTypeEnumMapping = new Dictionary<string, string>
        {
            {"PERSISTENCY-FILE-ELEMENT", "PERSISTENCY-FILE-PROXY"},
            {"PERSISTENCY-FILE-STORAGE", "PERSISTENCY-FILE-ARRAY"},
            {"PERSISTENCY-FILE-STORAGE-INTERFACE", "PERSISTENCY-FILE-PROXY-INTERFACE"},
            {"PERSISTENCY-KEY-VALUE-STORAGE", "PERSISTENCY-KEY-VALUE-DATABASE"},
            {"PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE", "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE"},
            {"PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING", "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING"},
            {
                "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING",
                "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING"
            },
            {"SYNCHRONIZED-TIME-BASE-CONSUMER", "SYNCHRONIZED-SLAVE-TIME-BASE"},
            {"SYNCHRONIZED-TIME-BASE-CONSUMER-INTERFACE", "TIME-SYNCHRONIZATION-SLAVE-INTERFACE"},
            {"SYNCHRONIZED-TIME-BASE-PROVIDER", "SYNCHRONIZED-MASTER-TIME-BASE"},
            {"SYNCHRONIZED-TIME-BASE-PROVIDER-INTERFACE", "TIME-SYNCHRONIZATION-MASTER-INTERFACE"}
        };

        /// <summary>
        /// Subtype names screened in the EVENT-REF under EOC-EVENT-REF and in the members of
        /// SOURCE-EVENT-REFS and TARGET-EVENT-REFS. A reference whose DEST equals one of them is
        /// handed to RemoveIfDestValueInArray. Both names are also in elementNamesToRemove, which
        /// drops the event elements themselves; this list covers the references that name them.
        /// </summary>
        private readonly string[] new_ABSTRACT_EVENT__SUBTYPES_ENUM =
        {
            "BSW-OS-TASK-EXECUTION-EVENT",
            "OS-TASK-EXECUTION-EVENT"
        };

        /// <summary>
        /// Read only by the MODULE-INSTANTIATION-REF case, which ignores the result of
        /// RemoveIfDestValueInArray, so the call does not stop recursion into that reference.
        /// new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM holds the same two names but is used with
        /// doReturn.
        /// </summary>
        private readonly string[] new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM =
        {
            "IDSM-MODULE-INSTANTIATION",
            "IDS-PLATFORM-INSTANTIATION"
        };

        /// <summary>
        /// Its single name is screened in the TYPE-TREF inside ELEMENT of an
        /// APPLICATION-ARRAY-DATA-TYPE, inside KEY and VALUE of an APPLICATION-ASSOC-MAP-DATA-TYPE,
        /// and inside an APPLICATION-RECORD-ELEMENT. It is also screened in the
        /// APPLICATION-DATA-TYPE-REF under DATA-TYPE-MAP and OBD-MONITOR-SERVICE-NEEDS. The same
        /// name is in elementNamesToRemove, so the data type element itself is dropped as well.
        /// </summary>
        private readonly string[] new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM =
        {
            "APPLICATION-DEFERRED-DATA-TYPE"
        };

        /// <summary>
        /// Screened for CONTAINED-AR-ELEMENT-REF and REQUIRED-AR-ELEMENT-REF after their DEST has
        /// gone through subTypeEnumMapping. None of the mapping's replacement names is in this
        /// list, so a renamed reference never matches here. DEST="CP-SOFTWARE-CLUSTER" matches,
        /// while DEST="PERSISTENCY-FILE-STORAGE" first becomes PERSISTENCY-FILE-ARRAY and then does
        /// not match.
        /// </summary>
        private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM =
        {
            "ABSTRACT-IAM-REMOTE-SUBJECT",
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "COM-CERTIFICATE-TO-CRYPTO-CERTIFICATE-MAPPING",
            "COM-GRANT",
            "COM-GRANT-DESIGN",
            "COM-KEY-TO-CRYPTO-KEY-SLOT-MAPPING",
            "COM-SEC-OC-TO-CRYPTO-KEY-SLOT-MAPPING",
            "CP-SOFTWARE-CLUSTER",
            "CP-SOFTWARE-CLUSTER-BINARY-MANIFEST-DESCRIPTOR",
            "CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "CP-SOFTWARE-CLUSTER-RESOURCE-POOL",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "DIAGNOSTIC-EVENT-TO-SECURITY-EVENT-MAPPING",
            "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING",
            "DIAGNOSTIC-SECURITY-EVENT-REPORTING-MODE-MAPPING",
            "DIAGNOSTIC-SERVICE-GENERIC-MAPPING",
            "DLT-LOG-CHANNEL-DESIGN",
            "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
            "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
            "E-2-E-PROFILE-COMPATIBILITY-PROPS",
            "ETH-IP-PROPS",
            "ETH-TCP-IP-ICMP-PROPS",
            "ETH-TCP-IP-PROPS",
            "EXECUTABLE-TIMING",
            "FUNCTIONAL-CLUSTER-INTERACTS-WITH-FUNCTIONAL-CLUSTER-MAPPING",
            "FUNCTION-GROUP-SET",
            "IDS-COMMON-ELEMENT",
            "IDS-DESIGN",
            "IDS-MAPPING",
            "IDSM-INSTANCE",
            "IDSM-PROPERTIES",
            "IP-IAM-REMOTE-SUBJECT",
            "IP-SEC-IAM-REMOTE-SUBJECT",
            "MACHINE-TIMING",
            "PERSISTENCY-DEPLOYMENT-ELEMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
            "PERSISTENCY-PORT-PROTOTYPE-TO-DEPLOYMENT-MAPPING",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "PLATFORM-MODULE-ENDPOINT-CONFIGURATION",
            "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION",
            "PROCESS-EXECUTION-ERROR",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "RECOVERY-NOTIFICATION-TO-P-PORT-PROTOTYPE-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING-APPLICATION",
            "SECURITY-EVENT-CONTEXT-MAPPING-BSW-MODULE",
            "SECURITY-EVENT-CONTEXT-MAPPING-COMM-CONNECTOR",
            "SECURITY-EVENT-CONTEXT-MAPPING-FUNCTIONAL-CLUSTER",
            "SECURITY-EVENT-DEFINITION",
            "SECURITY-EVENT-FILTER-CHAIN",
            "SECURITY-EVENT-MAPPING",
            "SECURITY-EVENT-REPORT-INTERFACE",
            "SECURITY-EVENT-REPORT-TO-SECURITY-EVENT-DEFINITION-MAPPING",
            "SERVICE-TIMING",
            "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "TIME-BASE-PROVIDER-TO-PERSISTENCY-MAPPING",
            "TLS-IAM-REMOTE-SUBJECT",
            "UPLOADABLE-EXCLUSIVE-PACKAGE-ELEMENT"
        };

        /// <summary>
        /// Used only for DERIVED-OBJECT-REF, after DEST mapping. It holds the same fifteen names in
        /// the same order as new_ATP_BLUEPRINT__SUBTYPES_ENUM, but the two are separate arrays, so
        /// an edit to one does not change the other.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM =
        {
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "SECURITY-EVENT-REPORT-INTERFACE"
        };

        /// <summary>
        /// Used for BLUEPRINT-REF and DERIVED-FROM-BLUEPRINT-REF after DEST mapping. For example,
        /// DEST="SYNCHRONIZED-TIME-BASE-CONSUMER-INTERFACE" becomes
        /// TIME-SYNCHRONIZATION-SLAVE-INTERFACE and is not listed, whereas DEST="CRYPTO-INTERFACE"
        /// is unmapped and matches.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM =
        {
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "SECURITY-EVENT-REPORT-INTERFACE"
        };

        /// <summary>
        /// Screened in the TARGET-REF children of the ten instance-reference kinds grouped with
        /// FEATURE-IREF, where the result is ignored. It is also screened directly on
        /// CONTEXT-ELEMENT-REF, where a true result sets doReturn. No DEST mapping runs before
        /// either check.
        /// </summary>
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM =
        {
            "OS-TASK-EXECUTION-EVENT"
        };

        /// <summary>
        /// Screened in the TYPE-TREF of data prototypes and NV blocks (ARGUMENT-DATA-PROTOTYPE
        /// through VARIABLE-DATA-PROTOTYPE). It is also screened directly on DATA-TYPE-REF and
        /// AUTOSAR-DATA-TYPE-REF, whose result sets doReturn.
        /// </summary>
        private readonly string[] new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM =
        {
            "APPLICATION-DEFERRED-DATA-TYPE"
        };

        /// <summary>
        /// Used only for EVALUATED-ELEMENT-REF after DEST mapping, with the result stored in
        /// doReturn. Its contents are close to new_AR_ELEMENT__SUBTYPES_ENUM but not identical, so
        /// each list has to be edited on its own.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM =
        {
            "ABSTRACT-IAM-REMOTE-SUBJECT",
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "COM-CERTIFICATE-TO-CRYPTO-CERTIFICATE-MAPPING",
            "COM-GRANT",
            "COM-GRANT-DESIGN",
            "COM-KEY-TO-CRYPTO-KEY-SLOT-MAPPING",
            "COM-SEC-OC-TO-CRYPTO-KEY-SLOT-MAPPING",
            "CP-SOFTWARE-CLUSTER",
            "CP-SOFTWARE-CLUSTER-BINARY-MANIFEST-DESCRIPTOR",
            "CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "CP-SOFTWARE-CLUSTER-RESOURCE-POOL",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "DIAGNOSTIC-EVENT-TO-SECURITY-EVENT-MAPPING",
            "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING",
            "DIAGNOSTIC-SECURITY-EVENT-REPORTING-MODE-MAPPING",
            "DIAGNOSTIC-SERVICE-GENERIC-MAPPING",
            "DLT-LOG-CHANNEL-DESIGN",
            "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
            "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
            "E-2-E-PROFILE-COMPATIBILITY-PROPS",
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG-SET",
            "ETH-IP-PROPS",
            "ETH-TCP-IP-ICMP-PROPS",
            "ETH-TCP-IP-PROPS",
            "EXECUTABLE-TIMING",
            "FUNCTIONAL-CLUSTER-INTERACTS-WITH-FUNCTIONAL-CLUSTER-MAPPING",
            "FUNCTION-GROUP-SET",
            "IDS-COMMON-ELEMENT",
            "IDS-DESIGN",
            "IDS-MAPPING",
            "IDSM-INSTANCE",
            "IDSM-PROPERTIES",
            "IP-IAM-REMOTE-SUBJECT",
            "IP-SEC-IAM-REMOTE-SUBJECT",
            "MACHINE-TIMING",
            "PERSISTENCY-DEPLOYMENT-ELEMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
            "PERSISTENCY-PORT-PROTOTYPE-TO-DEPLOYMENT-MAPPING",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "PLATFORM-MODULE-ENDPOINT-CONFIGURATION",
            "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION",
            "PROCESS-EXECUTION-ERROR",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "RECOVERY-NOTIFICATION-TO-P-PORT-PROTOTYPE-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING-APPLICATION",
            "SECURITY-EVENT-CONTEXT-MAPPING-BSW-MODULE",
            "SECURITY-EVENT-CONTEXT-MAPPING-COMM-CONNECTOR",
            "SECURITY-EVENT-CONTEXT-MAPPING-FUNCTIONAL-CLUSTER",
            "SECURITY-EVENT-DEFINITION",
            "SECURITY-EVENT-FILTER-CHAIN",
            "SECURITY-EVENT-MAPPING",
            "SECURITY-EVENT-REPORT-INTERFACE",
            "SECURITY-EVENT-REPORT-TO-SECURITY-EVENT-DEFINITION-MAPPING",
            "SERVICE-TIMING",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "TIME-BASE-PROVIDER-TO-PERSISTENCY-MAPPING",
            "TLS-IAM-REMOTE-SUBJECT",
            "UPLOADABLE-EXCLUSIVE-PACKAGE-ELEMENT"
        };

        /// <summary>
        /// Used for DIAGNOSTIC-COMMON-ELEMENT-REF. DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING appears
        /// here because the first switch's AR-PACKAGE case strips those mappings from package
        /// ELEMENTS, which leaves references that still name them.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM =
        {
            "DIAGNOSTIC-EVENT-TO-SECURITY-EVENT-MAPPING",
            "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING",
            "DIAGNOSTIC-SECURITY-EVENT-REPORTING-MODE-MAPPING",
            "DIAGNOSTIC-SERVICE-GENERIC-MAPPING"
        };

        /// <summary>
        /// Compared with the text of TRIGGER elements, not with a DEST attribute. The match is
        /// exact, so a TRIGGER of "TEST-FAILED-THIS-OPERATION-CYCLE" is removed, while the same
        /// text with surrounding spaces is kept.
        /// </summary>
        private readonly string[] new_DIAGNOSTIC_RECORD_TRIGGER_ENUM__SIMPLE =
        {
            "TEST-FAILED-THIS-OPERATION-CYCLE"
        };

        /// <summary>
        /// Compared with the full text of PHYSICAL-LAYER-TYPE. Only the exact value "10BASE-T1S"
        /// leads to removal; every other value passes through unchanged.
        /// </summary>
        private readonly string[] new_ETHERNET_PHYSICAL_LAYER_TYPE_ENUM__SIMPLE =
        {
            "10BASE-T1S"
        };

        /// <summary>
        /// Used for FIBEX-ELEMENT-REF and its CONTAINED- and REQUIRED- variants, with the result
        /// stored in doReturn. No DEST mapping runs before this check.
        /// </summary>
        private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM =
        {
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG-SET"
        };

        /// <summary>
        /// Used for GRANT-REF. The COM-GRANT element itself is not in elementNamesToRemove, so only
        /// the reference is screened here.
        /// </summary>
        private readonly string[] new_GRANT__SUBTYPES_ENUM =
        {
            "COM-GRANT"
        };

        /// <summary>
        /// Screened in IDENTIFIABLE-REF under ALIAS-NAME-ASSIGNMENT and DOCUMENTATION-CONTEXT, in
        /// each ELEMENT-REF of ELEMENT-REFS, and on SOURCE-ELEMENT-REF. DEST mapping runs before
        /// each check. The list is a superset of many of the narrower lists because an identifiable
        /// reference may point at any of those kinds.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM =
        {
            "ABSTRACT-DO-IP-LOGIC-ADDRESS-PROPS",
            "ABSTRACT-IAM-REMOTE-SUBJECT",
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SECURITY-EVENT-FILTER",
            "ABSTRACT-SECURITY-IDSM-INSTANCE-FILTER",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "BINARY-MANIFEST-ADDRESSABLE-OBJECT",
            "BINARY-MANIFEST-ITEM",
            "BINARY-MANIFEST-ITEM-DEFINITION",
            "BINARY-MANIFEST-META-DATA-FIELD",
            "BINARY-MANIFEST-PROVIDE-RESOURCE",
            "BINARY-MANIFEST-REQUIRE-RESOURCE",
            "BINARY-MANIFEST-RESOURCE",
            "BINARY-MANIFEST-RESOURCE-DEFINITION",
            "BLOCK-STATE",
            "BSW-OS-TASK-EXECUTION-EVENT",
            "COM-CERTIFICATE-TO-CRYPTO-CERTIFICATE-MAPPING",
            "COM-GRANT",
            "COM-GRANT-DESIGN",
            "COM-KEY-TO-CRYPTO-KEY-SLOT-MAPPING",
            "COM-SEC-OC-TO-CRYPTO-KEY-SLOT-MAPPING",
            "CP-SOFTWARE-CLUSTER",
            "CP-SOFTWARE-CLUSTER-BINARY-MANIFEST-DESCRIPTOR",
            "CP-SOFTWARE-CLUSTER-COMMUNICATION-RESOURCE",
            "CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "CP-SOFTWARE-CLUSTER-RESOURCE",
            "CP-SOFTWARE-CLUSTER-RESOURCE-POOL",
            "CP-SOFTWARE-CLUSTER-RESOURCE-TO-APPLICATION-PARTITION-MAPPING",
            "CP-SOFTWARE-CLUSTER-SERVICE-RESOURCE",
            "CP-SOFTWARE-CLUSTER-TO-ECU-INSTANCE-MAPPING",
            "CP-SOFTWARE-CLUSTER-TO-RESOURCE-MAPPING",
            "CRYPTO-CERTIFICATE",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-CERTIFICATE-KEY-SLOT-NEEDS",
            "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-MANAGEMENT-NEEDS",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-NEEDS",
            "CRYPTO-PROVIDER",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "DIAGNOSTIC-EVENT-TO-SECURITY-EVENT-MAPPING",
            "DIAGNOSTIC-SECURITY-EVENT-REPORTING-MODE-MAPPING",
            "DIAGNOSTIC-SERVICE-GENERIC-MAPPING",
            "DLT-LOG-CHANNEL-DESIGN",
            "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
            "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
            "DO-IP-LOGIC-TARGET-ADDRESS-PROPS",
            "DO-IP-LOGIC-TESTER-ADDRESS-PROPS",
            "DO-IP-ROUTING-ACTIVATION",
            "E-2-E-PROFILE-COMPATIBILITY-PROPS",
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG",
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG-SET",
            "ETH-IP-PROPS",
            "ETH-TCP-IP-ICMP-PROPS",
            "ETH-TCP-IP-PROPS",
            "EXECUTABLE-TIMING",
            "FUNCTIONAL-CLUSTER-INTERACTS-WITH-FUNCTIONAL-CLUSTER-MAPPING",
            "FUNCTION-GROUP-SET",
            "IDS-COMMON-ELEMENT",
            "IDS-DESIGN",
            "IDS-MAPPING",
            "IDS-MGR-CUSTOM-TIMESTAMP-NEEDS",
            "IDS-MGR-NEEDS",
            "IDSM-INSTANCE",
            "IDSM-MODULE-INSTANTIATION",
            "IDSM-PROPERTIES",
            "IDSM-RATE-LIMITATION",
            "IDSM-TRAFFIC-LIMITATION",
            "IDS-PLATFORM-INSTANTIATION",
            "IP-IAM-REMOTE-SUBJECT",
            "IP-SEC-IAM-REMOTE-SUBJECT",
            "J-1939-DCM-DM-19-SUPPORT",
            "MACHINE-TIMING",
            "OS-TASK-EXECUTION-EVENT",
            "PERSISTENCY-DEPLOYMENT-ELEMENT",
            "PERSISTENCY-DEPLOYMENT-ELEMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
            "PERSISTENCY-INTERFACE-ELEMENT",
            "PERSISTENCY-PORT-PROTOTYPE-TO-DEPLOYMENT-MAPPING",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "PLATFORM-MODULE-ENDPOINT-CONFIGURATION",
            "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION",
            "PORT-ELEMENT-TO-COMMUNICATION-RESOURCE-MAPPING",
            "PROCESS-EXECUTION-ERROR",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "RECOVERY-NOTIFICATION",
            "RECOVERY-NOTIFICATION-TO-P-PORT-PROTOTYPE-MAPPING",
            "SECURITY-EVENT-AGGREGATION-FILTER",
            "SECURITY-EVENT-CONTEXT-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING-APPLICATION",
            "SECURITY-EVENT-CONTEXT-MAPPING-BSW-MODULE",
            "SECURITY-EVENT-CONTEXT-MAPPING-COMM-CONNECTOR",
            "SECURITY-EVENT-CONTEXT-MAPPING-FUNCTIONAL-CLUSTER",
            "SECURITY-EVENT-CONTEXT-PROPS",
            "SECURITY-EVENT-DEFINITION",
            "SECURITY-EVENT-FILTER-CHAIN",
            "SECURITY-EVENT-MAPPING",
            "SECURITY-EVENT-ONE-EVERY-N-FILTER",
            "SECURITY-EVENT-REPORT-INTERFACE",
            "SECURITY-EVENT-REPORT-TO-SECURITY-EVENT-DEFINITION-MAPPING",
            "SECURITY-EVENT-STATE-FILTER",
            "SECURITY-EVENT-THRESHOLD-FILTER",
            "SERVICE-TIMING",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "TD-CP-SOFTWARE-CLUSTER-RESOURCE-MAPPING",
            "TD-EVENT-SERVICE-INSTANCE",
            "TD-EVENT-SERVICE-INSTANCE-DISCOVERY",
            "TD-EVENT-SERVICE-INSTANCE-EVENT",
            "TD-EVENT-SERVICE-INSTANCE-FIELD",
            "TD-EVENT-SERVICE-INSTANCE-METHOD",
            "TIME-BASE-PROVIDER-TO-PERSISTENCY-MAPPING",
            "TLS-IAM-REMOTE-SUBJECT",
            "UPLOADABLE-EXCLUSIVE-PACKAGE-ELEMENT"
        };

        /// <summary>
        /// Used for NON-OS-MODULE-INSTANTIATION-REF with the result stored in doReturn. Its content
        /// equals new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM.
        /// </summary>
        private readonly string[] new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM =
        {
            "IDSM-MODULE-INSTANTIATION",
            "IDS-PLATFORM-INSTANTIATION"
        };

        /// <summary>
        /// Screened in PORT-INTERFACE-REF under ELEMENT-IN-IMPL-DATATYPE and
        /// PORT-INTERFACE-TO-DATA-TYPE-MAPPING, and on the six interface reference kinds grouped
        /// with INTERFACE-REF. Mapping runs first, so
        /// DEST="SYNCHRONIZED-TIME-BASE-PROVIDER-INTERFACE" becomes
        /// TIME-SYNCHRONIZATION-MASTER-INTERFACE and is not matched.
        /// </summary>
        private readonly string[] new_PORT_INTERFACE__SUBTYPES_ENUM =
        {
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "SECURITY-EVENT-REPORT-INTERFACE"
        };

        /// <summary>
        /// The widest list. It is used both as DEST values (OBJECT-REF, REFERRABLE-REF, SDX-REF and
        /// similar) and as element text (ACL-OBJECT-CLASS, GLOBAL-ELEMENT). For text,
        /// PerformSubTypeEnumMappingForElementValue runs before the Contains check.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM =
        {
            "ABSTRACT-DO-IP-LOGIC-ADDRESS-PROPS",
            "ABSTRACT-IAM-REMOTE-SUBJECT",
            "ABSTRACT-RAW-DATA-STREAM-INTERFACE",
            "ABSTRACT-SECURITY-EVENT-FILTER",
            "ABSTRACT-SECURITY-IDSM-INSTANCE-FILTER",
            "ABSTRACT-SYNCHRONIZED-TIME-BASE-INTERFACE",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "BINARY-MANIFEST-ADDRESSABLE-OBJECT",
            "BINARY-MANIFEST-ITEM",
            "BINARY-MANIFEST-ITEM-DEFINITION",
            "BINARY-MANIFEST-META-DATA-FIELD",
            "BINARY-MANIFEST-PROVIDE-RESOURCE",
            "BINARY-MANIFEST-REQUIRE-RESOURCE",
            "BINARY-MANIFEST-RESOURCE",
            "BINARY-MANIFEST-RESOURCE-DEFINITION",
            "BLOCK-STATE",
            "BSW-OS-TASK-EXECUTION-EVENT",
            "COM-CERTIFICATE-TO-CRYPTO-CERTIFICATE-MAPPING",
            "COM-GRANT",
            "COM-GRANT-DESIGN",
            "COM-KEY-TO-CRYPTO-KEY-SLOT-MAPPING",
            "COM-SEC-OC-TO-CRYPTO-KEY-SLOT-MAPPING",
            "CP-SOFTWARE-CLUSTER",
            "CP-SOFTWARE-CLUSTER-BINARY-MANIFEST-DESCRIPTOR",
            "CP-SOFTWARE-CLUSTER-COMMUNICATION-RESOURCE",
            "CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "CP-SOFTWARE-CLUSTER-RESOURCE",
            "CP-SOFTWARE-CLUSTER-RESOURCE-POOL",
            "CP-SOFTWARE-CLUSTER-RESOURCE-TO-APPLICATION-PARTITION-MAPPING",
            "CP-SOFTWARE-CLUSTER-SERVICE-RESOURCE",
            "CP-SOFTWARE-CLUSTER-TO-ECU-INSTANCE-MAPPING",
            "CP-SOFTWARE-CLUSTER-TO-RESOURCE-MAPPING",
            "CRYPTO-CERTIFICATE",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-CERTIFICATE-KEY-SLOT-NEEDS",
            "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-INTERFACE",
            "CRYPTO-KEY-MANAGEMENT-NEEDS",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-NEEDS",
            "CRYPTO-PROVIDER",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "DIAGNOSTIC-EVENT-TO-SECURITY-EVENT-MAPPING",
            "DIAGNOSTIC-SECURITY-EVENT-REPORTING-MODE-MAPPING",
            "DIAGNOSTIC-SERVICE-GENERIC-MAPPING",
            "DLT-LOG-CHANNEL-DESIGN",
            "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
            "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
            "DO-IP-LOGIC-TARGET-ADDRESS-PROPS",
            "DO-IP-LOGIC-TESTER-ADDRESS-PROPS",
            "DO-IP-ROUTING-ACTIVATION",
            "E-2-E-PROFILE-COMPATIBILITY-PROPS",
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG",
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG-SET",
            "ETH-IP-PROPS",
            "ETH-TCP-IP-ICMP-PROPS",
            "ETH-TCP-IP-PROPS",
            "EXECUTABLE-TIMING",
            "FUNCTIONAL-CLUSTER-INTERACTS-WITH-FUNCTIONAL-CLUSTER-MAPPING",
            "FUNCTION-GROUP-SET",
            "IDS-COMMON-ELEMENT",
            "IDS-DESIGN",
            "IDS-MAPPING",
            "IDS-MGR-CUSTOM-TIMESTAMP-NEEDS",
            "IDS-MGR-NEEDS",
            "IDSM-INSTANCE",
            "IDSM-MODULE-INSTANTIATION",
            "IDSM-PROPERTIES",
            "IDSM-RATE-LIMITATION",
            "IDSM-TRAFFIC-LIMITATION",
            "IDS-PLATFORM-INSTANTIATION",
            "IP-IAM-REMOTE-SUBJECT",
            "IP-SEC-IAM-REMOTE-SUBJECT",
            "J-1939-DCM-DM-19-SUPPORT",
            "MACHINE-TIMING",
            "OS-TASK-EXECUTION-EVENT",
            "PERSISTENCY-DEPLOYMENT-ELEMENT",
            "PERSISTENCY-DEPLOYMENT-ELEMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
            "PERSISTENCY-INTERFACE-ELEMENT",
            "PERSISTENCY-PORT-PROTOTYPE-TO-DEPLOYMENT-MAPPING",
            "PHM-ABSTRACT-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "PLATFORM-MODULE-ENDPOINT-CONFIGURATION",
            "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION",
            "PORT-ELEMENT-TO-COMMUNICATION-RESOURCE-MAPPING",
            "PROCESS-EXECUTION-ERROR",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "RECOVERY-NOTIFICATION",
            "RECOVERY-NOTIFICATION-TO-P-PORT-PROTOTYPE-MAPPING",
            "SECURITY-EVENT-AGGREGATION-FILTER",
            "SECURITY-EVENT-CONTEXT-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING-APPLICATION",
            "SECURITY-EVENT-CONTEXT-MAPPING-BSW-MODULE",
            "SECURITY-EVENT-CONTEXT-MAPPING-COMM-CONNECTOR",
            "SECURITY-EVENT-CONTEXT-MAPPING-FUNCTIONAL-CLUSTER",
            "SECURITY-EVENT-CONTEXT-PROPS",
            "SECURITY-EVENT-DEFINITION",
            "SECURITY-EVENT-FILTER-CHAIN",
            "SECURITY-EVENT-MAPPING",
            "SECURITY-EVENT-ONE-EVERY-N-FILTER",
            "SECURITY-EVENT-REPORT-INTERFACE",
            "SECURITY-EVENT-REPORT-TO-SECURITY-EVENT-DEFINITION-MAPPING",
            "SECURITY-EVENT-STATE-FILTER",
            "SECURITY-EVENT-THRESHOLD-FILTER",
            "SERVICE-TIMING",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "TD-CP-SOFTWARE-CLUSTER-RESOURCE-MAPPING",
            "TD-EVENT-SERVICE-INSTANCE",
            "TD-EVENT-SERVICE-INSTANCE-DISCOVERY",
            "TD-EVENT-SERVICE-INSTANCE-EVENT",
            "TD-EVENT-SERVICE-INSTANCE-FIELD",
            "TD-EVENT-SERVICE-INSTANCE-METHOD",
            "TIME-BASE-PROVIDER-TO-PERSISTENCY-MAPPING",
            "TLS-IAM-REMOTE-SUBJECT",
            "UPLOADABLE-EXCLUSIVE-PACKAGE-ELEMENT"
        };

        /// <summary>
        /// Screened in the TARGET-EVENT-REF of REFINED-EVENT-IREF, on TARGET-RTE-EVENT-REF, and in
        /// the TRIGGER-REF of WAIT-POINT. Only the TARGET-RTE-EVENT-REF case uses the result to set
        /// doReturn.
        /// </summary>
        private readonly string[] new_RTE_EVENT__SUBTYPES_ENUM =
        {
            "OS-TASK-EXECUTION-EVENT"
        };

        /// <summary>
        /// Used only for CALLBACK-HEADER-REF. Most of its names are also in elementNamesToRemove,
        /// which drops the needs elements themselves.
        /// </summary>
        private readonly string[] new_SERVICE_NEEDS__SUBTYPES_ENUM =
        {
            "CRYPTO-CERTIFICATE-KEY-SLOT-NEEDS",
            "CRYPTO-KEY-MANAGEMENT-NEEDS",
            "CRYPTO-NEEDS",
            "IDS-MGR-CUSTOM-TIMESTAMP-NEEDS",
            "IDS-MGR-NEEDS",
            "J-1939-DCM-DM-19-SUPPORT"
        };

        /// <summary>
        /// Compared with the full text of SERVICE-KIND. A listed value removes the SERVICE-KIND
        /// element with a breaking warning, and any other value is left unchanged.
        /// </summary>
        private readonly string[] new_SERVICE_PROVIDER_ENUM__SIMPLE =
        {
            "ERROR-TRACER",
            "HARDWARE-TEST-MANAGER",
            "J-1939-DCM",
            "V-2-X-FACILITIES",
            "V-2-X-MANAGEMENT"
        };

        /// <summary>
        /// Screened in the event references of OCCURRENCE-EXPRESSION formulas,
        /// OFFSET-TIMING-CONSTRAINT, TIMING-CONDITION-FORMULA, TIMING-DESCRIPTION-EVENT-CHAIN, the
        /// five event-triggering kinds and AGE-CONSTRAINT. It is also screened directly on
        /// STIMULUS-REF, TRIGGERING-EVENT-REF and SCOPE-EVENT-REF.
        /// </summary>
        private readonly string[] new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM =
        {
            "TD-EVENT-SERVICE-INSTANCE",
            "TD-EVENT-SERVICE-INSTANCE-DISCOVERY",
            "TD-EVENT-SERVICE-INSTANCE-EVENT",
            "TD-EVENT-SERVICE-INSTANCE-FIELD",
            "TD-EVENT-SERVICE-INSTANCE-METHOD"
        };

        /// <summary>
        /// Used for CONTAINED-PACKAGE-ELEMENT-REF and REQUIRED-PACKAGE-ELEMENT-REF after DEST
        /// mapping, with the result stored in doReturn.
        /// </summary>
        private readonly string[] new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM =
        {
            "COM-CERTIFICATE-TO-CRYPTO-CERTIFICATE-MAPPING",
            "COM-KEY-TO-CRYPTO-KEY-SLOT-MAPPING",
            "COM-SEC-OC-TO-CRYPTO-KEY-SLOT-MAPPING",
            "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING",
            "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
            "FUNCTIONAL-CLUSTER-INTERACTS-WITH-FUNCTIONAL-CLUSTER-MAPPING",
            "PERSISTENCY-DEPLOYMENT-ELEMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
            "PERSISTENCY-PORT-PROTOTYPE-TO-DEPLOYMENT-MAPPING",
            "PROCESS-EXECUTION-ERROR",
            "RECOVERY-NOTIFICATION-TO-P-PORT-PROTOTYPE-MAPPING",
            "SECURITY-EVENT-MAPPING",
            "TIME-BASE-PROVIDER-TO-PERSISTENCY-MAPPING",
            "UPLOADABLE-EXCLUSIVE-PACKAGE-ELEMENT"
        };

        /// <summary>
        /// Local names that are removed outright wherever they occur, checked before any switch.
        /// The set mixes package-level elements (for example CP-SOFTWARE-CLUSTER) with child
        /// properties (for example NODE-PORTS or SCHEDULING-POLICY), so a listed child is dropped
        /// under any parent. HashSet lookups are exact and case-sensitive, and adding a name that
        /// is already present during initialization leaves the set unchanged.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string>
        {
            "RETURN-VALUE-PROVISION",
            "CRYPTO-R-PORT-COM-SPEC",
            "APPLICATION-DEFERRED-DATA-TYPE",
            "COM-CERTIFICATE-TO-CRYPTO-CERTIFICATE-MAPPING",
            "COM-KEY-TO-CRYPTO-KEY-SLOT-MAPPING",
            "COM-SEC-OC-TO-CRYPTO-KEY-SLOT-MAPPING",
            "CP-SOFTWARE-CLUSTER",
            "CP-SOFTWARE-CLUSTER-BINARY-MANIFEST-DESCRIPTOR",
            "CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "CP-SOFTWARE-CLUSTER-RESOURCE-POOL",
            "CRYPTO-CERTIFICATE-INTERFACE",
            "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-KEY-SLOT-INTERFACE",
            "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-PROVIDER-INTERFACE",
            "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING",
            "CRYPTO-TRUST-MASTER-INTERFACE",
            "DIAGNOSTIC-ECU-RESET-INTERFACE",
            "DIAGNOSTIC-EVENT-TO-SECURITY-EVENT-MAPPING",
            "DIAGNOSTIC-SECURITY-EVENT-REPORTING-MODE-MAPPING",
            "DIAGNOSTIC-SERVICE-GENERIC-MAPPING",
            "DLT-LOG-CHANNEL-DESIGN",
            "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
            "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
            "E-2-E-PROFILE-COMPATIBILITY-PROPS",
            "ETHERNET-WAKEUP-SLEEP-ON-DATALINE-CONFIG-SET",
            "ETH-IP-PROPS",
            "ETH-TCP-IP-ICMP-PROPS",
            "ETH-TCP-IP-PROPS",
            "EXECUTABLE-TIMING",
            "FUNCTION-GROUP-SET",
            "IDS-DESIGN",
            "IDSM-INSTANCE",
            "IDSM-PROPERTIES",
            "IP-IAM-REMOTE-SUBJECT",
            "IP-SEC-IAM-REMOTE-SUBJECT",
            "MACHINE-TIMING",
            "PERSISTENCY-DEPLOYMENT-ELEMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-CRYPTO-KEY-SLOT-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
            "PHM-HEALTH-CHANNEL-RECOVERY-NOTIFICATION-INTERFACE",
            "PHM-SUPERVISION-RECOVERY-NOTIFICATION-INTERFACE",
            "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION",
            "PROCESS-EXECUTION-ERROR",
            "RAW-DATA-STREAM-CLIENT-INTERFACE",
            "RAW-DATA-STREAM-SERVER-INTERFACE",
            "RECOVERY-NOTIFICATION-TO-P-PORT-PROTOTYPE-MAPPING",
            "SECURITY-EVENT-CONTEXT-MAPPING-APPLICATION",
            "SECURITY-EVENT-CONTEXT-MAPPING-BSW-MODULE",
            "SECURITY-EVENT-CONTEXT-MAPPING-COMM-CONNECTOR",
            "SECURITY-EVENT-CONTEXT-MAPPING-FUNCTIONAL-CLUSTER",
            "SECURITY-EVENT-DEFINITION",
            "SECURITY-EVENT-FILTER-CHAIN",
            "SECURITY-EVENT-MAPPING",
            "SECURITY-EVENT-REPORT-INTERFACE",
            "SECURITY-EVENT-REPORT-TO-SECURITY-EVENT-DEFINITION-MAPPING",
            "SERVICE-TIMING",
            "TD-CP-SOFTWARE-CLUSTER-MAPPING-SET",
            "TIME-BASE-PROVIDER-TO-PERSISTENCY-MAPPING",
            "TLS-IAM-REMOTE-SUBJECT",
            "BSW-OS-TASK-EXECUTION-EVENT",
            "CRYPTO-CERTIFICATE-KEY-SLOT-NEEDS",
            "CRYPTO-KEY-MANAGEMENT-NEEDS",
            "IDS-MGR-CUSTOM-TIMESTAMP-NEEDS",
            "IDS-MGR-NEEDS",
            "J-1939-DCM-DM-19-SUPPORT",
            "DYNAMIC-PNC-TO-CHANNEL-MAPPING-ENABLED",
            "PLCA-PROPS",
            "WAKEUP-SLEEP-ON-DATALINE-CONFIG-REF",
            "NODE-PORTS",
            "PLCA-LOCAL-NODE-COUNT",
            "PLCA-TRANSMIT-OPPORTUNITY-TIMER",
            "CERTIFICATE-TO-KEY-SLOT-MAPPINGS",
            "CRYPTO-CERTIFICATES",
            "CRYPTO-PROVIDERS",
            "ASSOCIATED-EVENT-IDENTIFICATION",
            "CONFIRMATION-THRESHOLD",
            "DO-IP-ROUTING-ACTIVATIONS",
            "DO-IP-LOGIC-ADDRESS-PROPS",
            "NETWORK-CONFIGURATION-REF",
            "E-2-E-PROFILE-COMPATIBILITY-PROPS-REF",
            "TCP-IP-ICMP-PROPS-REF",
            "TCP-IP-PROPS-REF",
            "SOURCE-ID",
            "DISABLE-END-TO-END-STATE-MACHINE",
            "COUPLING-PORT-STARTUP-ACTIVE-TIME",
            "ETH-IP-PROPS-REF",
            "SLAVE-ACT-AS-PASSIVE-COMMUNICATION-SLAVE",
            "SLAVE-QUALIFIED-UNEXPECTED-LINK-DOWN-TIME",
            "RECOVERY-NOTIFICATION",
            "HEALTH-CHANNEL-IREF",
            "NOTIFIED-STATUSS",
            "LOCAL-COM-ACCESS-CONTROL-ENABLED",
            "REMOTE-ACCESS-CONTROL-ENABLED",
            "ARRAY-IMPL-POLICY",
            "SCHEDULE-CHANGE-NEXT-TIME-BASE",
            "IDSM-MODULE-INSTANTIATION",
            "DEFAULT-PATTERN",
            "TRIGGERS-RECOVERY-NOTIFICATION",
            "DYNAMIC-PNC-MAPPING-PDU-GROUP-REFS",
            "RELEVANT-FOR-DYNAMIC-PNC-MAPPING-REFS",
            "FUNCTION-CLUSTER-AFFILIATION",
            "SECURITY-EVENT-REFS",
            "ASSOCIATED-CROSS-SW-CLUSTER-COM-RTE-PLUGIN-REF",
            "SENDER-TO-SIGNAL-TEXT-TABLE-MAPPING",
            "SIGNAL-TO-RECEIVER-TEXT-TABLE-MAPPING",
            "CLAIMED-FUNCTION-GROUP-REFS",
            "DELTA-PACKAGE-APPLICABLE-VERSION",
            "SIZE-OF-STRING-LENGTH-FIELDS",
            "EXECUTION-ERROR-REF",
            "SCHEDULING-POLICY",
            "SCHEDULING-PRIORITY",
            "TERMINATION-BEHAVIOR",
            "OS-TASK-EXECUTION-EVENT",
            "INTERPOLATION-ROUTINE-MAPPING-SET-REFS",
            "SW-CLUSTERS",
            "TIME-SYNC-P-PORT-PROTOTYPE-IREF",
            "TD-EVENT-SERVICE-INSTANCE-DISCOVERY",
            "TD-EVENT-SERVICE-INSTANCE-EVENT",
            "TD-EVENT-SERVICE-INSTANCE-FIELD",
            "TD-EVENT-SERVICE-INSTANCE-METHOD",
            "REQUIRED-TRIGGER-IREF",
            "MAX-NUMBER-OF-PARALLEL-TRANSFERS",
            "NM-PN-HANDLE-MULTIPLE-NETWORK-REQUESTS",
            "REMOTE-SUBJECT-REFS",
            "REMOTE-SUBJECT-REF",
            "RAW-DATA-STREAM-INTERFACE-REF",
            "RAW-DATA-STREAM-REF",
            "DELTA-PACKAGE-APPLICABLE-VERSION"
        };

        public SchemaConverter00049To00048(SchemaConverterInput input) : base(input)
        {
        }

        /// <summary>
        /// The returned string is a namespace and a schema file name separated by one space, which
        /// is the pair form of an xsi:schemaLocation attribute; the file part names the 00048
        /// schema.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_00048.xsd";
        }

        /// <summary>
        /// Pre-order walk: all three switches run on element before any child is visited. A parent
        /// can therefore rename, move or delete its children, and those children are later visited
        /// under their new names; the persistency SCOPE case depends on this when it reads ancestor
        /// names. Any step that detaches element must end the call through return or doReturn.
        /// Later steps read element.Parent, which is null on a detached XElement.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // Matched on LocalName only, so the namespace does not matter and the element is
            // removed under any parent.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // Parent is read for the warning before Remove, because after removal it would be
                // null.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName,
                        element.Parent.Name.LocalName), element));

                element.Remove();
                // Returning here skips the switches and the children, which leave together with
                // the removed subtree and get no change entries of their own.
                return;
            }

            // First pass: each case passes element, or one of its child containers, to
            // RemoveElementsNamed with the name of a child to drop. No case here detaches element
            // itself, so control always continues to the second switch.
            switch (element.Name.LocalName)
            {
                case "AR-PACKAGE":
                    // Runs before the third switch's AR-PACKAGE case renames package elements.
                    // Only mappings directly inside an ELEMENTS container are targeted; references
                    // to them are handled by the DIAGNOSTIC-COMMON-ELEMENT-REF list.
                    foreach (var elements in element.ElementsNamed("ELEMENTS"))
                    {
                        RemoveElementsNamed(elements, "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING");
                    }

                    break;
                case "ALLOCATOR":
                    // ALLOCATOR and STD-CPP-IMPLEMENTATION-DATA-TYPE lose HEADER-FILE, whereas
                    // CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE keeps it and has it moved in the third
                    // switch.
                    RemoveElementsNamed(element, "HEADER-FILE");
                    break;
                // Seven crypto key slot properties are stripped one name at a time; a name that is
                // not present is simply not matched by the call.
                case "CRYPTO-KEY-SLOT":
                    RemoveElementsNamed(element, "ALLOCATE-SHADOW-COPY");
                    RemoveElementsNamed(element, "CRYPTO-ALG-ID");
                    RemoveElementsNamed(element, "CRYPTO-OBJECT-TYPE");
                    RemoveElementsNamed(element, "KEY-SLOT-ALLOWED-MODIFICATION");
                    RemoveElementsNamed(element, "KEY-SLOT-CONTENT-ALLOWED-USAGES");
                    RemoveElementsNamed(element, "SLOT-CAPACITY");
                    RemoveElementsNamed(element, "SLOT-TYPE");
                    break;
                case "STD-CPP-IMPLEMENTATION-DATA-TYPE":
                    RemoveElementsNamed(element, "HEADER-FILE");
                    break;
                // Here the whole TRANSPORT-PROTOCOLS container is dropped from service interface
                // deployments. DDS event and field deployments keep theirs, and
                // ConvertDdsDeployment filters the individual entries instead.
                case "DDS-SERVICE-INTERFACE-DEPLOYMENT":
                    RemoveElementsNamed(element, "FIELD-REPLY-TOPIC-NAME");
                    RemoveElementsNamed(element, "FIELD-REQUEST-TOPIC-NAME");
                    RemoveElementsNamed(element, "METHOD-REPLY-TOPIC-NAME");
                    RemoveElementsNamed(element, "METHOD-REQUEST-TOPIC-NAME");
                    RemoveElementsNamed(element, "TRANSPORT-PROTOCOLS");
                    break;
                // Mirror and user-defined destinations share three removals. The primary
                // destination below drops the same three plus TYPE-OF-DTC-SUPPORTED, so a change
                // to the shared three has to be made in both places.
                case "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR":
                case "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED":
                    RemoveElementsNamed(element, "EVENT-DISPLACEMENT-STRATEGY");
                    RemoveElementsNamed(element, "MAX-NUMBER-OF-EVENT-ENTRIES");
                    RemoveElementsNamed(element, "MEMORY-ENTRY-STORAGE-TRIGGER");
                    break;
                case "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY":
                    RemoveElementsNamed(element, "EVENT-DISPLACEMENT-STRATEGY");
                    RemoveElementsNamed(element, "MAX-NUMBER-OF-EVENT-ENTRIES");
                    RemoveElementsNamed(element, "MEMORY-ENTRY-STORAGE-TRIGGER");
                    RemoveElementsNamed(element, "TYPE-OF-DTC-SUPPORTED");
                    break;
                case "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING":
                    RemoveElementsNamed(element, "DIAGNOSTIC-DATA-ELEMENT-REF");
                    break;
                case "DLT-LOG-CHANNEL":
                    RemoveElementsNamed(element, "DLT-LOG-CHANNEL-DESIGN-REF");
                    RemoveElementsNamed(element, "ENDPOINT-CONFIGURATION-REF");
                    RemoveElementsNamed(element, "LOG-TRACE-DEFAULT-LOG-LEVEL");
                    RemoveElementsNamed(element, "LOG-TRACE-FILE-PATH");
                    RemoveElementsNamed(element, "LOG-TRACE-LOG-MODES");
                    RemoveElementsNamed(element, "NON-VERBOSE-MODE");
                    RemoveElementsNamed(element, "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING-REF");
                    break;
                case "GLOBAL-TIME-DOMAIN":
                    RemoveElementsNamed(element, "NETWORK-SEGMENT-ID");
                    break;
                case "IP-SEC-RULE":
                    RemoveElementsNamed(element, "LOCAL-CERTIFICATE-REFS");
                    RemoveElementsNamed(element, "LOCAL-ID");
                    RemoveElementsNamed(element, "PRE-SHARED-KEY-REF");
                    RemoveElementsNamed(element, "REMOTE-CERTIFICATE-REFS");
                    RemoveElementsNamed(element, "REMOTE-ID");
                    break;
                case "LOG-AND-TRACE-INSTANTIATION":
                    RemoveElementsNamed(element, "DLT-ECU-ID");
                    RemoveElementsNamed(element, "DLT-LOG-CHANNELS");
                    RemoveElementsNamed(element, "QUEUE-SIZE");
                    RemoveElementsNamed(element, "SESSION-ID-SUPPORT");
                    break;
                case "MACHINE-DESIGN":
                    RemoveElementsNamed(element, "PNC-PREPARE-SLEEP-TIMER");
                    break;
                case "NONQUEUED-SENDER-COM-SPEC":
                    RemoveElementsNamed(element, "DATA-FILTER");
                    break;
                case "PERSISTENCY-FILE-STORAGE":
                case "PERSISTENCY-KEY-VALUE-STORAGE":
                    // Only PERSISTENCY-REDUNDANCY-HASH entries go. CRC and M-OUT-OF-N entries
                    // stay, and the second switch rewrites their SCOPE when recursion reaches
                    // them.
                    foreach (var redundancyHandling in element.ElementsNamed("REDUNDANCY-HANDLINGS"))
                    {
                        RemoveElementsNamed(redundancyHandling, "PERSISTENCY-REDUNDANCY-HASH");
                    }

                    break;
                case "PERSISTENCY-FILE-STORAGE-INTERFACE":
                case "PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE":
                    // Unlike the storages above, interfaces lose the whole REDUNDANCY-HANDLINGS
                    // container, including CRC and M-OUT-OF-N entries.
                    RemoveElementsNamed(element, "REDUNDANCY-HANDLINGS");
                    break;
                case "SERVER-COM-SPEC":
                    RemoveElementsNamed(element, "GETTER-REF");
                    RemoveElementsNamed(element, "SETTER-REF");
                    break;
                case "SOMEIP-TRANSFORMATION-PROPS":
                    RemoveElementsNamed(element, "SIZE-OF-STRING-LENGTH-FIELD");
                    break;
                case "SUPERVISION-CHECKPOINT":
                    RemoveElementsNamed(element, "CHECKPOINT-ID");
                    break;
                case "SYSTEM-MAPPING":
                    // Four mapping collections are removed from SYSTEM-MAPPING; any other children
                    // remain for recursion.
                    RemoveElementsNamed(element, "PORT-ELEMENT-TO-COM-RESOURCE-MAPPINGS");
                    RemoveElementsNamed(element, "RESOURCE-TO-APPLICATION-PARTITION-MAPPINGS");
                    RemoveElementsNamed(element, "SOFTWARE-CLUSTER-TO-RESOURCE-MAPPINGS");
                    RemoveElementsNamed(element, "SW-CLUSTER-MAPPINGS");
                    break;
                // Reached only by mappings that are not direct children of a package ELEMENTS
                // container, because those were removed by the AR-PACKAGE case before recursion
                // got to them.
                case "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING":
                    RemoveElementsNamed(element, "VARIATION-POINT");
                    break;
                // For SOFTWARE-CLUSTER, the third switch also converts CONFLICTS-TO and
                // DEPENDS-ON. Compare conditions inside those are renamed there and lose VERSION
                // inside ConvertSoftwareClusterDependencyFormula, so this label only meets compare
                // conditions that were not converted first.
                case "SOFTWARE-CLUSTER":
                case "SOFTWARE-CLUSTER-DEPENDENCY-COMPARE-CONDITION":
                case "EXECUTABLE":
                    RemoveElementsNamed(element, "VERSION");
                    break;
            }

            // Set only by second-switch cases whose step may have detached element. When true, the
            // third switch and the recursion into children are skipped.
            bool doReturn = false;
            switch (element.Name.LocalName)
            {
                // The child references are screened from their parent because names such as
                // EVENT-REF, SOURCE-EVENT-REF and TARGET-EVENT-REF have no case of their own. The
                // results are ignored, so recursion still descends into this container.
                case "EOC-EVENT-REF":
                    foreach (var eventRef in element.ElementsNamed("EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(eventRef, new_ABSTRACT_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "SOURCE-EVENT-REFS":
                    foreach (var sourceEventRef in element.ElementsNamed("SOURCE-EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(sourceEventRef, new_ABSTRACT_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "TARGET-EVENT-REFS":
                    foreach (var targetEventRef in element.ElementsNamed("TARGET-EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(targetEventRef, new_ABSTRACT_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "MODULE-INSTANTIATION-REF":
                    // The result is ignored here, unlike NON-OS-MODULE-INSTANTIATION-REF, so the
                    // third switch and recursion still run for this reference.
                    RemoveIfDestValueInArray(element, new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                    break;
                case "APPLICATION-ARRAY-DATA-TYPE":
                    // Only TYPE-TREF children of ELEMENT are screened; other array properties are
                    // untouched by this case.
                    foreach (var eventRef in element.ElementsNamed("ELEMENT"))
                    {
                        foreach (var typeRef in eventRef.ElementsNamed("TYPE-TREF"))
                        {
                            RemoveIfDestValueInArray(typeRef, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                        }
                    }

                    break;
                case "APPLICATION-ASSOC-MAP-DATA-TYPE":
                    // Both the key and the value type references of an associative map are
                    // screened against the same single-name list.
                    foreach (var eventRef in element.ElementsNamed("KEY"))
                    {
                        foreach (var typeRef in eventRef.ElementsNamed("TYPE-TREF"))
                        {
                            RemoveIfDestValueInArray(typeRef, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                        }
                    }

                    foreach (var eventRef in element.ElementsNamed("VALUE"))
                    {
                        foreach (var typeRef in eventRef.ElementsNamed("TYPE-TREF"))
                        {
                            RemoveIfDestValueInArray(typeRef, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                        }
                    }

                    break;
                case "APPLICATION-RECORD-ELEMENT":
                    foreach (var typeRef in element.ElementsNamed("TYPE-TREF"))
                    {
                        RemoveIfDestValueInArray(typeRef, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                    }

                    break;
                case "DATA-TYPE-MAP":
                    // DATA-TYPE-MAP and OBD-MONITOR-SERVICE-NEEDS run identical loops on
                    // APPLICATION-DATA-TYPE-REF, kept as two cases.
                    foreach (var appDataTypeRef in element.ElementsNamed("APPLICATION-DATA-TYPE-REF"))
                    {
                        RemoveIfDestValueInArray(appDataTypeRef, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                    }

                    break;
                case "OBD-MONITOR-SERVICE-NEEDS":
                    foreach (var appDataTypeRef in element.ElementsNamed("APPLICATION-DATA-TYPE-REF"))
                    {
                        RemoveIfDestValueInArray(appDataTypeRef, new_APPLICATION_DATA_TYPE__SUBTYPES_ENUM);
                    }

                    break;
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    // Mapping before screening means a renamed subtype is tested under its new
                    // name, and no new name is in the list, so DEST="PERSISTENCY-FILE-STORAGE"
                    // becomes PERSISTENCY-FILE-ARRAY and is not matched. The same order holds in
                    // every case that pairs these two calls.
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_AR_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "DERIVED-OBJECT-REF":
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                    break;
                case "BLUEPRINT-REF":
                case "DERIVED-FROM-BLUEPRINT-REF":
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);
                    break;
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "FEATURE-IREF":
                case "RPT-AR-HOOK-IREF":
                case "BY-PASS-POINT-IREF":
                case "COLLECTED-INSTANCE-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "VALUE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                case "FIRST-ELEMENT-INSTANCE-IREF":
                    // The same TARGET-REF tag is screened against a different list under
                    // OFFSET-TIMING-CONSTRAINT, which is why TARGET-REF is handled through its
                    // parent and not as a case of its own.
                    foreach (var targetRef in element.ElementsNamed("TARGET-REF"))
                    {
                        RemoveIfDestValueInArray(targetRef, new_ATP_FEATURE__SUBTYPES_ENUM);
                    }

                    break;
                case "CONTEXT-ELEMENT-REF":
                    // No DEST mapping here: the feature list holds only OS-TASK-EXECUTION-EVENT,
                    // which is not a mapping key.
                    doReturn = RemoveIfDestValueInArray(element, new_ATP_FEATURE__SUBTYPES_ENUM);
                    break;
                case "ARGUMENT-DATA-PROTOTYPE":
                case "BULK-NV-BLOCK":
                case "FIELD":
                case "PARAMETER-DATA-PROTOTYPE":
                case "PERSISTENCY-DATA-ELEMENT":
                case "RAM-BLOCK":
                case "ROM-BLOCK":
                case "VARIABLE-DATA-PROTOTYPE":
                    // Each listed data-prototype kind has its TYPE-TREF screened; the prototype
                    // itself is kept, and the result is ignored.
                    foreach (var typeRef in element.ElementsNamed("TYPE-TREF"))
                    {
                        RemoveIfDestValueInArray(typeRef, new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM);
                    }

                    break;
                case "DATA-TYPE-REF":
                case "AUTOSAR-DATA-TYPE-REF":
                    doReturn = RemoveIfDestValueInArray(element, new_AUTOSAR_DATA_TYPE__SUBTYPES_ENUM);
                    break;
                case "EVALUATED-ELEMENT-REF":
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                    doReturn = RemoveIfDestValueInArray(element, new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "DIAGNOSTIC-EXTENDED-DATA-RECORD":
                case "DIAGNOSTIC-FREEZE-FRAME":
                    // Only TRIGGER children whose whole text equals a listed value are removed,
                    // each with its own breaking warning, and other triggers stay. With two
                    // TRIGGER children, "TEST-FAILED-THIS-OPERATION-CYCLE" and another value, only
                    // the first goes.
                    foreach (var trigger in element.ElementsNamed("TRIGGER"))
                    {
                        if (new_DIAGNOSTIC_RECORD_TRIGGER_ENUM__SIMPLE.Contains(trigger.Value))
                        {
                            // The warning is registered before Remove so that trigger.Parent can
                            // still be read for the message.
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                    trigger.Name.LocalName, trigger.Parent.Name.LocalName, trigger.Value), trigger));

                            trigger.Remove();
                        }
                    }

                    break;
                case "PHYSICAL-LAYER-TYPE":
                    // When the value is not listed, break keeps the element and lets the third
                    // switch and recursion run as normal.
                    if (!new_ETHERNET_PHYSICAL_LAYER_TYPE_ENUM__SIMPLE.Contains(element.Value))
                    {
                        break;
                    }

                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                            element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));

                    element.Remove();
                    // The element is now detached, so doReturn prevents the third switch and
                    // recursion from reading its null Parent.
                    doReturn = true;
                    break;
                case "FIBEX-ELEMENT-REF":
                case "CONTAINED-FIBEX-ELEMENT-REF":
                case "REQUIRED-FIBEX-ELEMENT-REF":
                    doReturn = RemoveIfDestValueInArray(element, new_FIBEX_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "GRANT-REF":
                    doReturn = RemoveIfDestValueInArray(element, new_GRANT__SUBTYPES_ENUM);
                    break;
                case "ALIAS-NAME-ASSIGNMENT":
                case "DOCUMENTATION-CONTEXT":
                    foreach (var identifiableRef in element.ElementsNamed("IDENTIFIABLE-REF"))
                    {
                        // Each IDENTIFIABLE-REF is mapped and then screened individually; the
                        // container case ignores the results, so recursion still visits the
                        // references.
                        PerformSubTypeEnumMappingForDestAttribute(identifiableRef);
                        RemoveIfDestValueInArray(identifiableRef, new_IDENTIFIABLE__SUBTYPES_ENUM);
                    }

                    break;
                case "ELEMENT-REFS":
                    foreach (var elementRef in element.ElementsNamed("ELEMENT-REF"))
                    {
                        PerformSubTypeEnumMappingForDestAttribute(elementRef);
                        RemoveIfDestValueInArray(elementRef, new_IDENTIFIABLE__SUBTYPES_ENUM);
                    }

                    break;
                case "SOURCE-ELEMENT-REF":
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                    break;
                case "NON-OS-MODULE-INSTANTIATION-REF":
                    doReturn = RemoveIfDestValueInArray(element, new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                    break;
                case "REDUNDANCY":
                    // Only the exact value REDUNDANT-PER-ELEMENT is rewritten; every other
                    // REDUNDANCY value is left as it is and registers nothing.
                    if (element.Value != "REDUNDANT-PER-ELEMENT")
                    {
                        break;
                    }

                    RegisterChange(ChangeType.NonBreaking, null);
                    element.Value = "REDUNDANT-PER-KEY";
                    break;
                case "PERSISTENCY-REDUNDANCY-CRC":
                case "PERSISTENCY-REDUNDANCY-HASH":
                case "PERSISTENCY-REDUNDANCY-M-OUT-OF-N":
                    // A redundancy entry may hold SCOPE children; each one is rewritten according
                    // to its current text, and values not named below are left unchanged.
                    foreach (var scope in element.ElementsNamed("SCOPE"))
                    {
                        switch (scope.Value)
                        {
                            case "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-ELEMENT":
                                // Records whether any ancestor gave the ELEMENT scope a file or
                                // key scope; without one, the SCOPE is removed below.
                                bool hasTransformed = false;
                                // Walks every ancestor up to the root, not just the nearest. After
                                // the first match the loop keeps going, and a second matching
                                // ancestor would set the value again and register another change.
                                // Both old and new container names are listed because the
                                // AR-PACKAGE case has already renamed top-level storages before
                                // recursion reaches this entry. Example: a CRC entry with SCOPE
                                // PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-ELEMENT under a
                                // PERSISTENCY-KEY-VALUE-DATABASE becomes
                                // PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-KEY.
                                foreach (var parentElement in element.Ancestors())
                                {
                                    switch (parentElement.Name.LocalName)
                                    {
                                        case "PERSISTENCY-FILE-STORAGE-INTERFACE":
                                        case "PERSISTENCY-FILE-PROXY-INTERFACE":
                                        case "PERSISTENCY-FILE-STORAGE":
                                        case "PERSISTENCY-FILE-ARRAY":
                                            RegisterChange(ChangeType.NonBreaking, null);
                                            scope.Value =
                                                "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-FILE";
                                            hasTransformed = true;
                                            // This break leaves only the switch on the ancestor's
                                            // name; the ancestor loop continues.
                                            break;
                                        case "PERSISTENCY-KEY-VALUE-STORAGE":
                                        case "PERSISTENCY-KEY-VALUE-DATABASE":
                                        case "PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE":
                                        case "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE":
                                            RegisterChange(ChangeType.NonBreaking, null);
                                            scope.Value =
                                                "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-KEY";
                                            hasTransformed = true;
                                            break;
                                    }
                                }

                                if (hasTransformed)
                                {
                                    // This break leaves the switch on scope.Value, skipping the
                                    // removal below.
                                    break;
                                }

                                // Reached when no listed file or key-value ancestor was found.
                                // Only the SCOPE child is removed; the redundancy entry that held
                                // it stays.
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                        scope.Name.LocalName, scope.Parent.Name.LocalName, scope.Value), scope));

                                scope.Remove();

                                break;
                            case "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-STORAGE":
                                // STORAGE scope is renamed to DATABASE scope without looking at
                                // ancestors.
                                RegisterChange(ChangeType.NonBreaking, null);
                                scope.Value = "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-DATABASE";
                                break;
                        }
                    }

                    break;
                case "ELEMENT-IN-IMPL-DATATYPE":
                case "PORT-INTERFACE-TO-DATA-TYPE-MAPPING":
                    foreach (var portInterfaceRef in element.ElementsNamed("PORT-INTERFACE-REF"))
                    {
                        // Port interface references under these two parents get the same
                        // map-then-screen treatment as the direct interface references below, but
                        // the results are ignored.
                        PerformSubTypeEnumMappingForDestAttribute(portInterfaceRef);
                        RemoveIfDestValueInArray(portInterfaceRef, new_PORT_INTERFACE__SUBTYPES_ENUM);
                    }

                    break;
                case "INTERFACE-REF":
                case "PROVIDED-INTERFACE-TREF":
                case "REQUIRED-INTERFACE-TREF":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                    // For a direct interface reference, a true result ends processing through
                    // doReturn.
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_PORT_INTERFACE__SUBTYPES_ENUM);
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // Here the mapping and the screening apply to the element's text, not to a
                    // DEST attribute. GLOBAL-ELEMENT "PERSISTENCY-FILE-STORAGE" becomes
                    // "PERSISTENCY-FILE-ARRAY" and stays, while "CRYPTO-PROVIDER" is removed with
                    // a breaking warning.
                    PerformSubTypeEnumMappingForElementValue(element);
                    if (!new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        break;
                    }

                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                            element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));

                    element.Remove();
                    // The element is detached at this point, so doReturn keeps the later steps
                    // from touching it.
                    doReturn = true;
                    break;
                case "ACL-OBJECT-SET":
                    // Each OBJECT-REF inside each OBJECT-REFS container is mapped and screened;
                    // the nesting is two levels deep, and results are ignored.
                    foreach (var treeElement in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (var elementRef in treeElement.ElementsNamed("OBJECT-REF"))
                        {
                            PerformSubTypeEnumMappingForDestAttribute(elementRef);
                            RemoveIfDestValueInArray(elementRef, new_REFERRABLE__SUBTYPES_ENUM);
                        }
                    }

                    break;
                case "XREF":
                case "SDXF":
                    // XREF and SDXF hold REFERRABLE-REF children, which are screened against the
                    // referrable list.
                    foreach (var portInterfaceRef in element.ElementsNamed("REFERRABLE-REF"))
                    {
                        PerformSubTypeEnumMappingForDestAttribute(portInterfaceRef);
                        RemoveIfDestValueInArray(portInterfaceRef, new_REFERRABLE__SUBTYPES_ENUM);
                    }

                    break;
                case "SDX-REF":
                case "LC-OBJECT-REF":
                case "FIRST-ELEMENT-REF":
                case "SECOND-ELEMENT-REF":
                case "VALUE-REF":
                case "USE-INSTEAD-REF":
                    // These reference kinds are mapped and screened directly, but the result is
                    // not used for doReturn, so the third switch and recursion still run for them.
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    RemoveIfDestValueInArray(element, new_REFERRABLE__SUBTYPES_ENUM);
                    break;
                case "REFINED-EVENT-IREF":
                    // Only TARGET-EVENT-REF inside REFINED-EVENT-IREF is screened against RTE
                    // events; the same tag name under TARGET-EVENT-REFS is screened against
                    // abstract events instead.
                    foreach (var targetEventRef in element.ElementsNamed("TARGET-EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(targetEventRef, new_RTE_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "TARGET-RTE-EVENT-REF":
                    // A direct RTE event reference stores its result in doReturn, unlike the
                    // WAIT-POINT trigger references below.
                    doReturn = RemoveIfDestValueInArray(element, new_RTE_EVENT__SUBTYPES_ENUM);
                    break;
                case "WAIT-POINT":
                    foreach (var triggerRef in element.ElementsNamed("TRIGGER-REF"))
                    {
                        RemoveIfDestValueInArray(triggerRef, new_RTE_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "CALLBACK-HEADER-REF":
                    // Callback header references whose DEST names one of the listed service needs
                    // kinds are handed to RemoveIfDestValueInArray.
                    doReturn = RemoveIfDestValueInArray(element, new_SERVICE_NEEDS__SUBTYPES_ENUM);
                    break;
                case "SERVICE-KIND":
                    // Exact text comparison: for example, SERVICE-KIND "J-1939-DCM" is removed,
                    // while any value not listed is kept.
                    if (!new_SERVICE_PROVIDER_ENUM__SIMPLE.Contains(element.Value))
                    {
                        break;
                    }

                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                            element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));

                    element.Remove();
                    doReturn = true;
                    break;
                case "LOG-AND-TRACE-INSTANTIATION":
                case "TIME-BASE-RESOURCE-REF-CONDITIONAL":
                case "TIME-SYNC-PORT-PROTOTYPE-TO-TIME-BASE-MAPPING":
                    // The time base resource reference is renamed in code here rather than through
                    // subTypeEnumMapping, and only its two time-base pairs are handled.
                    foreach (var eclRef in element.ElementsNamed("TIME-BASE-RESOURCE-REF"))
                    {
                        var dest = eclRef.GetValueOfAttribute("DEST");
                        // A string switch on a null value matches no case, so a reference with no
                        // DEST, or with any other DEST, is left unchanged.
                        switch (dest)
                        {
                            case "SYNCHRONIZED-TIME-BASE-CONSUMER":
                                RegisterChange(ChangeType.NonBreaking, null);
                                eclRef.SetAttributeValue("DEST", "SYNCHRONIZED-SLAVE-TIME-BASE");
                                break;
                            case "SYNCHRONIZED-TIME-BASE-PROVIDER":
                                RegisterChange(ChangeType.NonBreaking, null);
                                eclRef.SetAttributeValue("DEST", "SYNCHRONIZED-MASTER-TIME-BASE");
                                break;
                        }
                    }

                    break;
                case "OCCURRENCE-EXPRESSION":
                    // Only EVENT-REF inside each FORMULA is screened; the expression's other
                    // children are untouched.
                    foreach (var elementRef in element.ElementsNamed("FORMULA"))
                    {
                        foreach (var eventRef in elementRef.ElementsNamed("EVENT-REF"))
                        {
                            RemoveIfDestValueInArray(eventRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                        }
                    }

                    break;
                case "OFFSET-TIMING-CONSTRAINT":
                    // Both SOURCE-REF and TARGET-REF of an offset timing constraint point at
                    // timing description events and are screened the same way.
                    foreach (var elementRef in element.ElementsNamed("SOURCE-REF"))
                    {
                        RemoveIfDestValueInArray(elementRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    }

                    foreach (var elementRef in element.ElementsNamed("TARGET-REF"))
                    {
                        RemoveIfDestValueInArray(elementRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "TIMING-CONDITION-FORMULA":
                    foreach (var elementRef in element.ElementsNamed("TIMING-EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(elementRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "TIMING-DESCRIPTION-EVENT-CHAIN":
                    foreach (var elementRef in element.ElementsNamed("RESPONSE-REF"))
                    {
                        RemoveIfDestValueInArray(elementRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "BURST-PATTERN-EVENT-TRIGGERING":
                case "CONCRETE-PATTERN-EVENT-TRIGGERING":
                case "PERIODIC-EVENT-TRIGGERING":
                case "SPORADIC-EVENT-TRIGGERING":
                case "ARBITRARY-EVENT-TRIGGERING":
                    // The five event-triggering kinds share one loop over their EVENT-REF
                    // children, and the results are ignored.
                    foreach (var elementRef in element.ElementsNamed("EVENT-REF"))
                    {
                        RemoveIfDestValueInArray(elementRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "STIMULUS-REF":
                case "TRIGGERING-EVENT-REF":
                case "SCOPE-EVENT-REF":
                    // Direct timing event references use the result to set doReturn.
                    doReturn = RemoveIfDestValueInArray(element, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    break;
                case "AGE-CONSTRAINT":
                    foreach (var scopeRef in element.ElementsNamed("SCOPE-REF"))
                    {
                        RemoveIfDestValueInArray(scopeRef, new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                    }

                    break;
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                    // Package element references are mapped first, so a reference to a renamed
                    // persistency element keeps its new name and is not matched by the uploadable
                    // list.
                    PerformSubTypeEnumMappingForDestAttribute(element);
                    doReturn = RemoveIfDestValueInArray(element, new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM);
                    break;
            }

            // Stops here when a second-switch step reported true or detached element, so the third
            // switch and recursion are skipped.
            if (doReturn)
            {
                return;
            }

            // Third pass: renames, moves and restructures content that survives the first two
            // passes. Several cases move a child with Remove followed by AddBeforeSelf or
            // AddAfterSelf.
            switch (element.Name.LocalName)
            {
                case "CONSUMED-SERVICE-INSTANCE":
                    foreach (var instanceIdentifier in element.ElementsNamed("INSTANCE-IDENTIFIER"))
                    {
                        // Only an exact "ALL" is changed to "ANY"; other instance identifiers
                        // stay.
                        if (instanceIdentifier.Value == "ALL")
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            instanceIdentifier.Value = "ANY";
                        }
                    }

                    break;
                case "REQUIRED-SERVICE-INSTANCE-ID":
                    // Same ALL-to-ANY rewrite as for consumed service instances, applied to the
                    // element's own text.
                    if (element.Value != "ALL")
                    {
                        break;
                    }

                    RegisterChange(ChangeType.NonBreaking, null);
                    element.Value = "ANY";
                    break;
                // Package elements are renamed here, before recursion reaches them. Later
                // per-element cases therefore see the 00048 names. This is why the first switch's
                // PERSISTENCY-FILE-STORAGE and PERSISTENCY-KEY-VALUE-STORAGE cases do not fire for
                // elements that sit directly under ELEMENTS, and why the hash removal is repeated
                // below.
                case "AR-PACKAGE":
                    // Only Name changes at this level; nothing is added to or removed from
                    // elements, so the Elements() sequence being iterated keeps its length while
                    // the loop runs.
                    foreach (var elements in element.ElementsNamed("ELEMENTS"))
                    {
                        foreach (var packageElement in elements.Elements())
                        {
                            switch (packageElement.Name.LocalName)
                            {
                                case "PERSISTENCY-FILE-STORAGE":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    // The namespace is copied from the old name so that the
                                    // renamed element stays in the document's namespace.
                                    packageElement.Name = XName.Get("PERSISTENCY-FILE-ARRAY",
                                        packageElement.Name.NamespaceName);

                                    foreach (var redundancyHandling in packageElement.ElementsNamed("REDUNDANCY-HANDLINGS"))
                                    {
                                        RemoveElementsNamed(redundancyHandling, "PERSISTENCY-REDUNDANCY-HASH");
                                    }

                                    // Without FILES there is nothing to reorder, and the rename
                                    // above is the only change.
                                    var files = packageElement.ElementNamed("FILES");
                                    if (files == null)
                                    {
                                        break;
                                    }

                                    // Each file's UPDATE-STRATEGY is moved to sit directly after
                                    // FILE-NAME, or after CONTENT-URI when FILE-NAME is absent;
                                    // with neither, it stays in place. Example: children
                                    // UPDATE-STRATEGY, CONTENT-URI, FILE-NAME end up as
                                    // CONTENT-URI, FILE-NAME, UPDATE-STRATEGY.
                                    foreach (var file in files.ElementsNamed("PERSISTENCY-FILE"))
                                    {
                                        var updateStrategy = file.ElementNamed("UPDATE-STRATEGY");
                                        if (updateStrategy == null)
                                        {
                                            continue;
                                        }

                                        var updateStrategyLocation = file.ElementNamed("FILE-NAME") ??
                                                                     file.ElementNamed("CONTENT-URI");
                                        if (updateStrategyLocation != null)
                                        {
                                            // Remove comes first because LINQ to XML clones a node
                                            // that still has a parent when it is added elsewhere,
                                            // which would leave two copies.
                                            updateStrategy.Remove();
                                            updateStrategyLocation.AddAfterSelf(updateStrategy);
                                        }
                                    }

                                    break;
                                case "PERSISTENCY-FILE-STORAGE-INTERFACE":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    packageElement.Name = XName.Get("PERSISTENCY-FILE-PROXY-INTERFACE",
                                        packageElement.Name.NamespaceName);
                                    // Interfaces lose the whole REDUNDANCY-HANDLINGS container,
                                    // matching the first switch's interface case.
                                    RemoveElementsNamed(packageElement, "REDUNDANCY-HANDLINGS");

                                    var fileElements = packageElement.ElementNamed("FILE-ELEMENTS");
                                    if (fileElements == null)
                                    {
                                        break;
                                    }

                                    // The container is renamed first and then each
                                    // PERSISTENCY-FILE-ELEMENT inside it. Children with other
                                    // names keep their names.
                                    fileElements.Name = XName.Get("FILE-PROXYS", fileElements.Name.NamespaceName);
                                    foreach (var fileElement in fileElements.ElementsNamed("PERSISTENCY-FILE-ELEMENT"))
                                    {
                                        fileElement.Name = XName.Get("PERSISTENCY-FILE-PROXY",
                                            fileElement.Name.NamespaceName);

                                        // The same UPDATE-STRATEGY reordering as for files in the
                                        // FILE-ARRAY case, applied to each renamed proxy.
                                        var updateStrategy = fileElement.ElementNamed("UPDATE-STRATEGY");
                                        if (updateStrategy == null)
                                        {
                                            continue;
                                        }

                                        var updateStrategyLocation = fileElement.ElementNamed("FILE-NAME") ??
                                                                     fileElement.ElementNamed("CONTENT-URI");
                                        if (updateStrategyLocation != null)
                                        {
                                            updateStrategy.Remove();
                                            updateStrategyLocation.AddAfterSelf(updateStrategy);
                                        }
                                    }

                                    break;
                                case "PERSISTENCY-KEY-VALUE-STORAGE":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    packageElement.Name = XName.Get("PERSISTENCY-KEY-VALUE-DATABASE",
                                        packageElement.Name.NamespaceName);

                                    foreach (var redundancyHandling in packageElement.ElementsNamed("REDUNDANCY-HANDLINGS"))
                                    {
                                        RemoveElementsNamed(redundancyHandling, "PERSISTENCY-REDUNDANCY-HASH");
                                    }

                                    // Without KEY-VALUE-PAIRS, only the rename and the hash
                                    // removal apply.
                                    var keyValuePairs = packageElement.ElementNamed("KEY-VALUE-PAIRS");
                                    if (keyValuePairs == null)
                                    {
                                        break;
                                    }

                                    foreach (var keyValuePair in keyValuePairs.ElementsNamed("PERSISTENCY-KEY-VALUE-PAIR"))
                                    {
                                        var updateStrategy = keyValuePair.ElementNamed("UPDATE-STRATEGY");
                                        if (updateStrategy == null)
                                        {
                                            continue;
                                        }

                                        // In key-value pairs, UPDATE-STRATEGY is placed directly
                                        // after INIT-VALUE; a pair without INIT-VALUE keeps its
                                        // order.
                                        var initValue = keyValuePair.ElementNamed("INIT-VALUE");
                                        if (initValue != null)
                                        {
                                            updateStrategy.Remove();
                                            initValue.AddAfterSelf(updateStrategy);
                                        }
                                    }

                                    break;
                                case "PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    packageElement.Name = XName.Get("PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE",
                                        packageElement.Name.NamespaceName);
                                    // The interface is renamed and loses REDUNDANCY-HANDLINGS;
                                    // nothing is reordered.
                                    RemoveElementsNamed(packageElement, "REDUNDANCY-HANDLINGS");
                                    break;
                                case "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    packageElement.Name = XName.Get("PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING",
                                        packageElement.Name.NamespaceName);

                                    var fileStorageRef = packageElement.ElementNamed("FILE-STORAGE-REF");
                                    if (fileStorageRef == null)
                                    {
                                        break;
                                    }

                                    // The reference element gets a new name, and its DEST is set
                                    // to the new array type regardless of its previous value.
                                    fileStorageRef.Name = XName.Get("PERSISTENCY-FILE-ARRAY-REF",
                                        fileStorageRef.Name.NamespaceName);
                                    // SetAttributeValue also creates DEST when the reference has
                                    // none.
                                    fileStorageRef.SetAttributeValue("DEST", "PERSISTENCY-FILE-ARRAY");

                                    // The reference is placed before PORT-PROTOTYPE-IREF, or
                                    // before PROCESS-REF when there is no IREF; with neither, it
                                    // stays where it is.
                                    var fileStorageRefLocation = packageElement.ElementNamed("PORT-PROTOTYPE-IREF") ??
                                                                 packageElement.ElementNamed("PROCESS-REF");
                                    if (fileStorageRefLocation == null)
                                    {
                                        break;
                                    }

                                    fileStorageRef.Remove();
                                    fileStorageRefLocation.AddBeforeSelf(fileStorageRef);
                                    break;
                                case "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    packageElement.Name = XName.Get(
                                        "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING",
                                        packageElement.Name.NamespaceName);

                                    var keyValueStorageRef = packageElement.ElementNamed("KEY-VALUE-STORAGE-REF");
                                    if (keyValueStorageRef == null)
                                    {
                                        break;
                                    }

                                    // Unlike the file mapping, the key-value reference keeps the
                                    // name KEY-VALUE-STORAGE-REF; only its DEST is replaced.
                                    keyValueStorageRef.SetAttributeValue("DEST", "PERSISTENCY-KEY-VALUE-DATABASE");

                                    // Same placement rule as for the file array reference: before
                                    // PORT-PROTOTYPE-IREF, else before PROCESS-REF, else
                                    // unchanged.
                                    var keyValueStorageRefLocation = packageElement.ElementNamed("PORT-PROTOTYPE-IREF") ??
                                                                     packageElement.ElementNamed("PROCESS-REF");
                                    if (keyValueStorageRefLocation == null)
                                    {
                                        break;
                                    }

                                    keyValueStorageRef.Remove();
                                    keyValueStorageRefLocation.AddBeforeSelf(keyValueStorageRef);
                                    break;
                                case "SYNCHRONIZED-TIME-BASE-CONSUMER-INTERFACE":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    // Only the interface is renamed here; time base elements and
                                    // references are handled by the TIME-SYNC-MODULE-INSTANTIATION
                                    // and TIME-BASE-RESOURCE-REF cases.
                                    packageElement.Name = XName.Get("TIME-SYNCHRONIZATION-SLAVE-INTERFACE",
                                        packageElement.Name.NamespaceName);
                                    break;
                                case "SYNCHRONIZED-TIME-BASE-PROVIDER-INTERFACE":
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    packageElement.Name = XName.Get("TIME-SYNCHRONIZATION-MASTER-INTERFACE",
                                        packageElement.Name.NamespaceName);
                                    break;
                            }
                        }
                    }

                    break;
                case "CLIENT-INTENT":
                    RegisterChange(ChangeType.NonBreaking, null);
                    // A plain rename that keeps the children and the namespace.
                    element.Name = XName.Get("CLIENT-CAPABILITY", element.Name.NamespaceName);
                    break;
                case "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE":
                    // This data type keeps its HEADER-FILE, unlike ALLOCATOR and
                    // STD-CPP-IMPLEMENTATION-DATA-TYPE, which lose it in the first switch.
                    var headerFile = element.ElementNamed("HEADER-FILE");
                    if (headerFile == null)
                    {
                        break;
                    }

                    // HEADER-FILE goes after the first sibling found in this order:
                    // TYPE-REFERENCE-REF, TYPE-EMITTER, TEMPLATE-ARGUMENTS, SUB-ELEMENTS,
                    // NAMESPACES. When none is present it keeps its position.
                    var insertLocation = element.ElementNamed("TYPE-REFERENCE-REF") ??
                                         element.ElementNamed("TYPE-EMITTER") ??
                                         element.ElementNamed("TEMPLATE-ARGUMENTS") ??
                                         element.ElementNamed("SUB-ELEMENTS") ??
                                         element.ElementNamed("NAMESPACES");
                    if (insertLocation == null)
                    {
                        break;
                    }

                    headerFile.Remove();
                    insertLocation.AddAfterSelf(headerFile);

                    break;
                case "DATA-PROTOTYPE-TRANSFORMATION-PROPS":
                    var typo = element.ElementNamed("DATA-PROTOTYPE-IN-PORT-INTERFACE-REF");
                    if (typo == null)
                    {
                        break;
                    }

                    // The element is renamed to the target spelling only when no sibling already
                    // has that spelling. Otherwise the source-spelled element is dropped, so the
                    // parent never ends up with two of them.
                    if (element.ElementNamed("DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF") == null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        typo.Name = XName.Get("DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF", typo.Name.NamespaceName);
                    }
                    else
                    {
                        RemoveElementsNamed(element, "DATA-PROTOTYPE-IN-PORT-INTERFACE-REF");
                    }

                    break;
                case "DDS-EVENT-DEPLOYMENT":
                    // An event deployment is converted itself, while a field deployment converts
                    // each NOTIFIER child, so the same topic and protocol checks cover both.
                    ConvertDdsDeployment(element);
                    break;
                case "DDS-FIELD-DEPLOYMENT":
                    foreach (var notifier in element.ElementsNamed("NOTIFIER"))
                    {
                        ConvertDdsDeployment(notifier);
                    }

                    break;
                case "CLEAR-EVENT-ALLOWED-BEHAVIOR":
                    // The element is renamed when it would not collide with an existing
                    // CLEAR-EVENT-BEHAVIOR; when it would, it is removed with a breaking warning.
                    if (element.Parent.ElementNamed("CLEAR-EVENT-BEHAVIOR") == null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        element.Name = XName.Get("CLEAR-EVENT-BEHAVIOR", element.Name.NamespaceName);
                        break;
                    }

                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1Element,
                            element.Name.LocalName, element.Parent.Name.LocalName), element));

                    // Parent is still set here because the warning above was built before Remove.
                    element.Remove();
                    break;
                case "DIAGNOSTIC-IUMPR-GROUP":
                    var iumprGroupIdentifiers = element.ElementNamed("IUMPR-GROUP-IDENTIFIERS");
                    if (iumprGroupIdentifiers == null)
                    {
                        break;
                    }

                    bool didReturn = false;
                    // The list is collapsed into one GROUP-IDENTIFIER only when no
                    // GROUP-IDENTIFIER exists yet, the list holds exactly one
                    // DIAGNOSTIC-IUMPR-GROUP-IDENTIFIER, and that entry has GROUP-ID but no
                    // VARIATION-POINT. For example, one entry with GROUP-ID "X" becomes
                    // GROUP-IDENTIFIER "X". Two entries, or one with a VARIATION-POINT, fall
                    // through to RemoveElementsNamed below.
                    if (element.ElementNamed("GROUP-IDENTIFIER") == null)
                    {
                        var groupIdentifiers = iumprGroupIdentifiers.ElementsNamed("DIAGNOSTIC-IUMPR-GROUP-IDENTIFIER");
                        if (groupIdentifiers.Count == 1)
                        {
                            var groupId = groupIdentifiers[0].ElementNamed("GROUP-ID");
                            var variationPoint = groupIdentifiers[0].ElementNamed("VARIATION-POINT");
                            if (groupId != null && variationPoint == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);

                                var groupIdentifier =
                                    new XElement(XName.Get("GROUP-IDENTIFIER", groupId.Name.NamespaceName));
                                groupIdentifier.Value = groupId.Value;
                                // Inserted before the list and then the list is removed, so the
                                // new element takes the list's position among the siblings.
                                iumprGroupIdentifiers.AddBeforeSelf(groupIdentifier);
                                iumprGroupIdentifiers.Remove();
                                didReturn = true;
                            }
                        }
                    }

                    if (didReturn)
                    {
                        break;
                    }

                    // Any case that could not be collapsed hands the whole list container to
                    // RemoveElementsNamed.
                    RemoveElementsNamed(element, "IUMPR-GROUP-IDENTIFIERS");
                    break;
                case "DIAGNOSTIC-TROUBLE-CODE-OBD":
                    var eventReadinessGroups = element.ElementNamed("EVENT-READINESS-GROUPS");
                    if (eventReadinessGroups == null)
                    {
                        break;
                    }

                    bool didReturn2 = false;
                    // Same collapse rule as the IUMPR group: no existing
                    // EVENT-OBD-READINESS-GROUP, exactly one list entry, and that entry holds an
                    // EVENT-OBD-READINESS-GROUP child and no VARIATION-POINT. The value is read
                    // from that child of the single entry.
                    if (element.ElementNamed("EVENT-OBD-READINESS-GROUP") == null)
                    {
                        var eventObdReadinessGroups = eventReadinessGroups.ElementsNamed("EVENT-OBD-READINESS-GROUP");
                        if (eventObdReadinessGroups.Count == 1)
                        {
                            var group = eventObdReadinessGroups[0].ElementNamed("EVENT-OBD-READINESS-GROUP");
                            var variationPoint = eventObdReadinessGroups[0].ElementNamed("VARIATION-POINT");
                            if (group != null && variationPoint == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);

                                var obdReadinessGroup =
                                    new XElement(XName.Get("EVENT-OBD-READINESS-GROUP", group.Name.NamespaceName));
                                obdReadinessGroup.Value = group.Value;
                                // The new element takes the list's position, and the list is then
                                // removed.
                                eventReadinessGroups.AddBeforeSelf(obdReadinessGroup);
                                eventReadinessGroups.Remove();
                                didReturn2 = true;
                            }
                        }
                    }

                    if (didReturn2)
                    {
                        break;
                    }

                    RemoveElementsNamed(element, "EVENT-READINESS-GROUPS");
                    break;
                case "DISPLAY-FORMAT":
                    // Accepts one printf-style conversion: %, at most one flag from space, -, + or
                    // #, any number of width digits, an optional dot with exactly one digit, and
                    // one conversion letter. "%5.2f" and "%-08d" pass. "%8.10f" (two precision
                    // digits) and "%+-5d" (two flags) fail and are removed with a breaking
                    // warning.
                    var regex = new Regex(@"^(%[ \-+#]?[0-9]*(\.[0-9])?[diouxXfeEgGcs])$");
                    if (regex.IsMatch(element.Value))
                    {
                        break;
                    }

                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                            element.Name.LocalName, element.Parent.Name.LocalName, element.Value,
                            @"%[ \-+#]?[0-9]*(\.[0-9])?[diouxXfeEgGcs]"), element));

                    element.Remove();

                    break;
                case "NONQUEUED-RECEIVER-COM-SPEC":
                case "QUEUED-RECEIVER-COM-SPEC":
                    // RECEIVER-INTENT is renamed first, so that the insert-location chain below
                    // can find it as RECEIVER-CAPABILITY.
                    var receiverIntent = element.ElementNamed("RECEIVER-INTENT");
                    if (receiverIntent != null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        receiverIntent.Name = XName.Get("RECEIVER-CAPABILITY", receiverIntent.Name.NamespaceName);
                    }

                    var receptionProps = element.ElementNamed("RECEPTION-PROPS");
                    if (receptionProps == null)
                    {
                        break;
                    }

                    var receptionDataUpdatePeriod = receptionProps.ElementNamed("DATA-UPDATE-PERIOD");
                    // DATA-UPDATE-PERIOD moves out of RECEPTION-PROPS only when the com spec has
                    // none of its own, so it is never duplicated.
                    if (receptionDataUpdatePeriod != null && element.ElementNamed("DATA-UPDATE-PERIOD") == null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        // The period goes before the first sibling found in this order; if none
                        // exists, it goes before RECEPTION-PROPS itself.
                        var dataUpdatePeriodLocation =
                            element.ElementNamed("EXTERNAL-REPLACEMENT-REF") ??
                            element.ElementNamed("HANDLE-OUT-OF-RANGE") ??
                            element.ElementNamed("HANDLE-OUT-OF-RANGE-STATUS") ??
                            element.ElementNamed("MAX-DELTA-COUNTER-INIT") ??
                            element.ElementNamed("MAX-NO-NEW-OR-REPEATED-DATA") ??
                            element.ElementNamed("NETWORK-REPRESENTATION") ??
                            element.ElementNamed("RECEIVER-CAPABILITY") ?? receptionProps;
                        receptionDataUpdatePeriod.Remove();
                        dataUpdatePeriodLocation.AddBeforeSelf(receptionDataUpdatePeriod);
                    }

                    // Props that become empty after the move are dropped as a non-breaking change.
                    // Props with other children left are handed to RemoveElementsNamed. Example:
                    // RECEPTION-PROPS holding only DATA-UPDATE-PERIOD becomes empty and is removed
                    // silently.
                    if (receptionProps.Elements().Any())
                    {
                        RemoveElementsNamed(element, "RECEPTION-PROPS");
                    }
                    else
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        receptionProps.Remove();
                    }

                    break;
                case "REQUIRED-SERVICE-INSTANCE-REF":
                    RegisterChange(ChangeType.NonBreaking, null);
                    // DEST is overwritten and a change registered on every visit, even when DEST
                    // already has this value.
                    element.SetAttributeValue("DEST", "PROVIDED-AP-SERVICE-INSTANCE");
                    break;
                case "FIELD-SENDER-COM-SPEC":
                case "NONQUEUED-SENDER-COM-SPEC":
                case "QUEUED-SENDER-COM-SPEC":
                    // Sender specs follow the receiver pattern: the intent is renamed to a
                    // capability, DATA-UPDATE-PERIOD is lifted out of TRANSMISSION-PROPS, and the
                    // props are then dropped.
                    var senderIntent = element.ElementNamed("SENDER-INTENT");
                    if (senderIntent != null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        senderIntent.Name = XName.Get("SENDER-CAPABILITY", senderIntent.Name.NamespaceName);
                    }

                    var transmissionProps = element.ElementNamed("TRANSMISSION-PROPS");
                    if (transmissionProps == null)
                    {
                        break;
                    }

                    var transmissionDataUpdatePeriod = transmissionProps.ElementNamed("DATA-UPDATE-PERIOD");
                    if (transmissionDataUpdatePeriod != null && element.ElementNamed("DATA-UPDATE-PERIOD") == null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        // The period goes before HANDLE-OUT-OF-RANGE, NETWORK-REPRESENTATION,
                        // SENDER-CAPABILITY or TRANSMISSION-ACKNOWLEDGE, whichever is found first
                        // in that order, or else before TRANSMISSION-PROPS.
                        var dataUpdatePeriodLocation =
                            element.ElementNamed("HANDLE-OUT-OF-RANGE") ??
                            element.ElementNamed("NETWORK-REPRESENTATION") ??
                            element.ElementNamed("SENDER-CAPABILITY") ??
                            element.ElementNamed("TRANSMISSION-ACKNOWLEDGE") ?? transmissionProps;
                        transmissionDataUpdatePeriod.Remove();
                        dataUpdatePeriodLocation.AddBeforeSelf(transmissionDataUpdatePeriod);
                    }

                    // An empty TRANSMISSION-PROPS is removed with a non-breaking change, while one
                    // that still has children goes to RemoveElementsNamed.
                    if (transmissionProps.Elements().Any())
                    {
                        RemoveElementsNamed(element, "TRANSMISSION-PROPS");
                    }
                    else
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        transmissionProps.Remove();
                    }

                    break;
                case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
                    // The existing PROCESS-REF must be removed before PROCESS-DESIGN-REF is
                    // renamed. In the reverse order, this call would delete the element just
                    // renamed.
                    RemoveElementsNamed(element, "PROCESS-REF");
                    var processDesignRef = element.ElementNamed("PROCESS-DESIGN-REF");
                    if (processDesignRef == null)
                    {
                        break;
                    }

                    RegisterChange(ChangeType.NonBreaking, null);
                    processDesignRef.Name = XName.Get("PROCESS-REF", processDesignRef.Name.NamespaceName);

                    break;
                case "SOFTWARE-CLUSTER":
                    var conflictsTo = element.ElementNamed("CONFLICTS-TO");
                    if (conflictsTo != null)
                    {
                        // CONFLICTS-TO is converted in place; only DEPENDS-ON is also moved.
                        ConvertSoftwareClusterDependencyFormula(conflictsTo);
                    }

                    var dependsOn = element.ElementNamed("DEPENDS-ON");
                    if (dependsOn == null)
                    {
                        break;
                    }

                    // DEPENDS-ON is moved before the first contained-reference list found in this
                    // order; with none present, it keeps its position but is still converted.
                    var containedElement = element.ElementNamed("CONTAINED-AR-ELEMENT-REFS") ??
                                           element.ElementNamed("CONTAINED-FIBEX-ELEMENT-REFS") ??
                                           element.ElementNamed("CONTAINED-PACKAGE-ELEMENT-REFS") ??
                                           element.ElementNamed("CONTAINED-PROCESS-REFS");
                    if (containedElement != null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        dependsOn.Remove();
                        containedElement.AddBeforeSelf(dependsOn);
                    }

                    // The conversion runs after the move; moving a node with Remove and
                    // AddBeforeSelf keeps its content, so the order of the two steps does not
                    // change the result.
                    ConvertSoftwareClusterDependencyFormula(dependsOn);
                    break;
                case "SOFTWARE-CLUSTER-DESIGN":
                    var dependsOnRefs = element.ElementNamed("DEPENDS-ON-REFS");
                    if (dependsOnRefs == null)
                    {
                        break;
                    }

                    RegisterChange(ChangeType.NonBreaking, null);

                    // The new container is inserted right after DEPENDS-ON-REFS, and the old
                    // container is removed at the end, so DEPENDS-ONS ends up in its position. An
                    // empty DEPENDS-ON-REFS yields an empty DEPENDS-ONS.
                    var softwareClusterDependencies =
                        new XElement(XName.Get("DEPENDS-ONS", dependsOnRefs.Name.NamespaceName));
                    dependsOnRefs.AddAfterSelf(softwareClusterDependencies);

                    // Each reference is renamed, detached and wrapped in its own
                    // SOFTWARE-CLUSTER-DESIGN-DEPENDENCY, in the original order. For example, two
                    // DEPENDS-ON-REF children become two dependency wrappers, each holding one
                    // DEPENDENT-SOFTWARE-CLUSTER-DESIGN-REF.
                    foreach (var dependsOnRef in dependsOnRefs.ElementsNamed("DEPENDS-ON-REF"))
                    {
                        dependsOnRef.Name = XName.Get("DEPENDENT-SOFTWARE-CLUSTER-DESIGN-REF",
                            dependsOnRef.Name.NamespaceName);
                        // The reference is detached before Add so that it is moved into the
                        // wrapper and not cloned.
                        dependsOnRef.Remove();
                        var softwareClusterDependency =
                            new XElement(XName.Get("SOFTWARE-CLUSTER-DESIGN-DEPENDENCY", dependsOnRef.Name.NamespaceName));
                        softwareClusterDependency.Add(dependsOnRef);
                        softwareClusterDependencies.Add(softwareClusterDependency);
                    }

                    dependsOnRefs.Remove();
                    break;
                case "SOMEIP-TRANSFORMATION-I-SIGNAL-PROPS-CONDITIONAL":
                    var tlvDataIdDefinitionRefs = element.ElementNamed("TLV-DATA-ID-DEFINITION-REFS");
                    if (tlvDataIdDefinitionRefs == null)
                    {
                        break;
                    }

                    // The container and its references are renamed only when the com spec has no
                    // TLV-DATA-ID-0-REFS yet; otherwise the old container is dropped.
                    if (element.ElementNamed("TLV-DATA-ID-0-REFS") == null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        tlvDataIdDefinitionRefs.Name = XName.Get("TLV-DATA-ID-0-REFS",
                            tlvDataIdDefinitionRefs.Name.NamespaceName);

                        foreach (var tlvDataIdDefinitionRef in tlvDataIdDefinitionRefs.ElementsNamed(
                            "TLV-DATA-ID-DEFINITION-REF"))
                            tlvDataIdDefinitionRef.Name = XName.Get("TLV-DATA-ID-0-REF",
                                tlvDataIdDefinitionRef.Name.NamespaceName);
                    }
                    else
                    {
                        RemoveElementsNamed(element, "TLV-DATA-ID-DEFINITION-REFS");
                    }

                    break;
                case "STARTUP-CONFIG":
                    var schedulingPolicy = element.ElementNamed("SCHEDULING-POLICY");
                    // The match is exact against three policy values; any other value is removed
                    // with a breaking warning. SCHEDULING-POLICY and SCHEDULING-PRIORITY are both
                    // in elementNamesToRemove, so recursion later removes any that remain.
                    if (schedulingPolicy != null &&
                        !new Regex(
                                @"^(SCHEDULING-POLICY-FIFO|SCHEDULING-POLICY-OTHER|SCHEDULING-POLICY-ROUND-ROBIN)$")
                            .IsMatch(schedulingPolicy.Value))
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                            string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                                schedulingPolicy.Name.LocalName, element.Name.LocalName, schedulingPolicy.Value,
                                @"SCHEDULING-POLICY-FIFO|SCHEDULING-POLICY-OTHER|SCHEDULING-POLICY-ROUND-ROBIN"),
                            schedulingPolicy));

                        schedulingPolicy.Remove();
                    }

                    var processArguments = element.ElementNamed("PROCESS-ARGUMENTS");
                    if (processArguments == null)
                    {
                        break;
                    }

                    RegisterChange(ChangeType.NonBreaking, null);
                    processArguments.Name = XName.Get("STARTUP-OPTIONS", processArguments.Name.NamespaceName);
                    // STARTUP-OPTIONS is placed after SCHEDULING-PRIORITY, or after
                    // SCHEDULING-POLICY when there is no priority. This runs before recursion
                    // removes those two, so their position decides where STARTUP-OPTIONS ends up
                    // among the remaining siblings.
                    var insertionLocationAfter = element.ElementNamed("SCHEDULING-PRIORITY") ??
                                        element.ElementNamed("SCHEDULING-POLICY");
                    if (insertionLocationAfter != null)
                    {
                        processArguments.Remove();
                        insertionLocationAfter.AddAfterSelf(processArguments);
                    }

                    // Each PROCESS-ARGUMENT becomes STARTUP-OPTION, and its ARGUMENT child becomes
                    // OPTION-ARGUMENT; entries with other names are left as they are.
                    foreach (var processArgument in processArguments.ElementsNamed("PROCESS-ARGUMENT"))
                    {
                        processArgument.Name =
                            XName.Get("STARTUP-OPTION", processArgument.Name.NamespaceName);
                        var argument = processArgument.ElementNamed("ARGUMENT");
                        if (argument != null)
                        {
                            argument.Name =
                                XName.Get("OPTION-ARGUMENT", argument.Name.NamespaceName);
                        }
                    }

                    break;
                case "ALLOW-PROVIDER-RATE-CORRECTION":
                    RegisterChange(ChangeType.NonBreaking, null);
                    // A plain rename that follows the provider-to-master naming used for time
                    // bases in this class.
                    element.Name = XName.Get("ALLOW-MASTER-RATE-CORRECTION", element.Name.NamespaceName);
                    break;
                case "TIME-SYNC-MODULE-INSTANTIATION":
                    var timeBases = element.ElementNamed("TIME-BASES");
                    if (timeBases == null)
                    {
                        break;
                    }

                    // Each consumer time base becomes a slave time base and each provider becomes
                    // a master, and their network time references are renamed to match. A change
                    // is registered per time base.
                    foreach (var timeBase in timeBases.ElementsNamed("SYNCHRONIZED-TIME-BASE-CONSUMER"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        timeBase.Name = XName.Get("SYNCHRONIZED-SLAVE-TIME-BASE", timeBase.Name.NamespaceName);

                        var networkTimeRef = timeBase.ElementNamed("NETWORK-TIME-CONSUMER-REF");
                        if (networkTimeRef != null)
                        {
                            networkTimeRef.Name =
                                XName.Get("NETWORK-TIME-SLAVE-REF", networkTimeRef.Name.NamespaceName);
                        }
                    }

                    foreach (var timeBase in timeBases.ElementsNamed("SYNCHRONIZED-TIME-BASE-PROVIDER"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        timeBase.Name = XName.Get("SYNCHRONIZED-MASTER-TIME-BASE", timeBase.Name.NamespaceName);

                        var networkTimeRef = timeBase.ElementNamed("NETWORK-TIME-PROVIDER-REF");
                        if (networkTimeRef != null)
                        {
                            networkTimeRef.Name = XName.Get("NETWORK-TIME-MASTER-REF", networkTimeRef.Name.NamespaceName);
                        }
                    }

                    break;
                case "TIME-SYNC-R-PORT-PROTOTYPE-IREF":
                    RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("TIME-SYNC-PORT-PROTOTYPE-IREF", element.Name.NamespaceName);
                    break;
                case "COM-EVENT-GRANT":
                case "COM-FIELD-GRANT":
                case "COM-METHOD-GRANT":
                    var serviceInstanceRefInsert = element.ElementNamed("SERVICE-INSTANCE-REF");
                    // SERVICE-INSTANCE-REF is moved to be the last child, and only when it has a
                    // following sibling, so a grant already in that order registers no change.
                    if (serviceInstanceRefInsert != null && serviceInstanceRefInsert.ElementsAfterSelf().Any())
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        serviceInstanceRefInsert.Remove();
                        element.Add(serviceInstanceRefInsert);
                    }

                    break;
            }

            if (doReturn)
            {
                return;
            }

            // The children are copied to a list first, because visiting a child may remove or
            // replace it, and enumerating Elements() live while the tree changes can skip nodes.
            foreach (var childElement in element.Elements().ToList())
            {
                RecurseElements(childElement);
            }
        }

        /// <summary>
        /// Converts one dependency formula node and recurses into nested formulas, so the recursion
        /// depth follows the nesting depth. CATEGORY is removed at every level. A formula without
        /// PARTS loses only its CATEGORY.
        /// </summary>
        private void ConvertSoftwareClusterDependencyFormula(XElement element)
        {
            RemoveElementsNamed(element, "CATEGORY");

            var parts = element.ElementNamed("PARTS");
            if (parts == null)
            {
                return;
            }

            // Compare conditions are renamed and their SOFTWARE-CLUSTER-REF becomes
            // SOFTWARE-ACTIVATION-DEPENDENCY-REF. VERSION is removed here because the renamed
            // condition no longer matches the first switch's VERSION case when recursion reaches
            // it.
            foreach (var compareCondition in parts.ElementsNamed("SOFTWARE-CLUSTER-DEPENDENCY-COMPARE-CONDITION"))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                compareCondition.Name = XName.Get("SOFTWARE-ACTIVATION-DEPENDENCY-COMPARE-CONDITION",
                    compareCondition.Name.NamespaceName);

                var softwareClusterRef = compareCondition.ElementNamed("SOFTWARE-CLUSTER-REF");
                if (softwareClusterRef != null)
                {
                    softwareClusterRef.Name = XName.Get("SOFTWARE-ACTIVATION-DEPENDENCY-REF",
                        softwareClusterRef.Name.NamespaceName);
                }

                RemoveElementsNamed(compareCondition, "VERSION");
            }

            // Nested formulas are renamed and then converted by the same method, so a formula two
            // levels deep also has its CATEGORY removed and its conditions renamed.
            foreach (var formula in parts.ElementsNamed("SOFTWARE-CLUSTER-DEPENDENCY-FORMULA"))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                formula.Name = XName.Get("SOFTWARE-ACTIVATION-DEPENDENCY-FORMULA", formula.Name.NamespaceName);
                ConvertSoftwareClusterDependencyFormula(formula);
            }
        }

        /// <summary>
        /// Checks the topic name and the transport protocol entries of one DDS event deployment or
        /// field NOTIFIER. Each value that fails its pattern is removed with a breaking warning
        /// naming the pattern.
        /// </summary>
        private void ConvertDdsDeployment(XElement element)
        {
            var topicName = element.ElementNamed("TOPIC-NAME");
            // The topic name must start with a letter and continue with letters, digits or
            // hyphens. "Topic-1" passes, while "1topic" and "my_topic" are removed.
            if (topicName != null && !new Regex(@"^([a-zA-Z][a-zA-Z0-9-]*)$").IsMatch(topicName.Value))
            {
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                        topicName.Name.LocalName, element.Name.LocalName, topicName.Value,
                        "[a-zA-Z][a-zA-Z0-9-]*"), topicName));

                topicName.Remove();
            }

            var transportProtocols = element.ElementNamed("TRANSPORT-PROTOCOLS");
            if (transportProtocols != null)
            {
                foreach (var transportProtocol in transportProtocols.ElementsNamed("TRANSPORT-PROTOCOL"))
                {
                    // Only the exact uppercase values TCP and UDP pass; "tcp" or "SCTP" are
                    // removed, while their container stays even if it becomes empty.
                    if (new Regex(@"^(TCP|UDP)$").IsMatch(transportProtocol.Value))
                    {
                        continue;
                    }

                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                            transportProtocol.Name.LocalName, transportProtocols.Name.LocalName,
                            transportProtocol.Value,
                            "TCP|UDP"), transportProtocol));

                    transportProtocol.Remove();
                }
            }
        }

        /// <summary>
        /// Replaces the element's text when it is a key of subTypeEnumMapping. XElement.Value is
        /// never null, and an empty string is not a key, so an empty element is left unchanged.
        /// </summary>
        private void PerformSubTypeEnumMappingForElementValue(XElement element)
        {
            string newSubType;
            if (!subTypeEnumMapping.TryGetValue(element.Value, out newSubType))
            {
                return;
            }

            RegisterChange(ChangeType.NonBreaking, null);
            element.Value = newSubType;
        }

        /// <summary>
        /// Replaces the DEST attribute value through subTypeEnumMapping and registers a
        /// non-breaking change only when a key matches. The callers run it before
        /// RemoveIfDestValueInArray, and none of the replacement names is in any list checked
        /// afterwards, so a mapped reference is never matched by those lists.
        /// </summary>
        private void PerformSubTypeEnumMappingForDestAttribute(XElement element)
        {
            var dest = element.AttributeNamed("DEST");
            string newSubType;
            if (!subTypeEnumMapping.TryGetValue(dest.Value, out newSubType))
            {
                return;
            }

            RegisterChange(ChangeType.NonBreaking, null);
            dest.Value = newSubType;
        }
    }
}
