/*
 * Rewrites an AUTOSAR XML document so that it fits the 00049 schema, by filling in the hooks of
 * AbstractAutosar4SchemaConverter2 with name tables and per-element switches. The tables name
 * whole elements to drop, enum values to rename, and the target types or text values that cause a
 * reference or value element to be dropped. The switches strip named children, filter references
 * by target type, and restructure constructs, such as wrapping package elements into new sets or
 * replacing port references with the port number they lead to. Elements moved into new sets are
 * registered with one ReferenceMapper, which PerformPostProcessing applies to the whole document
 * after the base post-processing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Converter for SCHEMA-CONVERTER-00050-TO-00049
    /// </summary>
    internal class SchemaConverter00050To00049 : AbstractAutosar4SchemaConverter2
    {
        /// <summary>
        /// Shared by MoveToSet and the PORT-INTERFACE-MAPPING-SET case. Each element is registered
        /// here before it is moved under a newly created set, and PerformPostProcessing hands the
        /// finished Document to it once. Registrations therefore build up over the whole
        /// conversion, and an element moved without being registered takes no part in that final
        /// mapping step.
        /// </summary>
        private readonly ReferenceMapper referenceMapper = new ReferenceMapper();

        /// <summary>
        /// Old-to-new value pairs behind the PerformEnumValueMappingForDestAttribute and
        /// PerformEnumValueMappingForElementValue calls below. The first two keys are the same
        /// renames that ConvertPackageableElement applies to package elements. A DEST of
        /// APPLICATION-INTERFACE is therefore rewritten to COMPOSITE-INTERFACE and keeps naming its
        /// element after the rename. The last three pairs serve the text values of SEARCH-INTENTION
        /// and ACTIVATION-ACTION.
        /// </summary>
        protected override Dictionary<string, string> EnumValueMapping { get; } = new Dictionary<string, string>
        {
            { "APPLICATION-INTERFACE", "COMPOSITE-INTERFACE" }, 
            { "DIAGNOSTIC-DATA-PORT-MAPPING", "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING" }, 
            { "SEARCH-FOR-ALL-INSTANCES", "SEARCH-FOR-ALL" }, 
            { "SEARCH-FOR-SPECIFIC-INSTANCE", "SEARCH-FOR-ID" }, 
            { "NOTHING", "WAIT-FOR-REBOOT" }
        };

        /// <summary>
        /// Bare local names with no parent attached, so an entry applies to an element of that name
        /// wherever the base class meets it. The list mixes whole package elements, many of which
        /// also appear in remove_AR_ELEMENT__SUBTYPES_ENUM so that references to them are filtered
        /// too, with child properties such as IS-UNUSED or PROPS. Entries must be spelled exactly
        /// as the schema writes them, including plural forms ending in S.
        /// </summary>
        protected override HashSet<string> ElementNamesToRemove { get; } = new HashSet<string>
        {
            "FAILED-REFERENCE-CYCLES-TOLERANCE",
            "ARTIFACT-CHECKSUM-TO-CRYPTO-PROVIDER-MAPPING",
            "COM-TRIGGER-GRANT-DESIGN",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-DATA-ELEM-MAPPING",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-FUNCTION-ID-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-EVENT-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-ROUTINE-SUBFUNCTION-MAPPING",
            "CRYPTO-ELLIPTIC-CURVE-PROPS",
            "CRYPTO-SIGNATURE-SCHEME",
            "DDS-SECURE-COM-PROPS",
            "DDS-SECURE-GOVERNANCE",
            "DDS-TOPIC-ACCESS-RULE",
            "DIAGNOSTIC-AUTH-ROLE",
            "DIAGNOSTIC-AUTHENTICATION-CLASS",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-IUMPR-TO-FUNCTION-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-MONITOR-PORT-MAPPING",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-SERVICE-VALIDATION-MAPPING",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
            "DLT-APPLICATION-TO-PROCESS-MAPPING",
            "DLT-CONTEXT",
            "DLT-ECU",
            "DLT-LOG-SINK",
            "DLT-LOG-SINK-TO-PORT-PROTOTYPE-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
            "LOG-AND-TRACE-INTERFACE",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET",
            "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING",
            "OS-TASK-PROXY",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-SINK-MAPPING",
            "SERVICE-INTERFACE-TRIGGER-MAPPING",
            "SW-COMPONENT-MAPPING-CONSTRAINTS",
            "TLS-CONNECTION-GROUP",
            "IS-UNUSED",
            "PNC-FILTER-ARRAY-MASKS",
            "COMPOUND-PRIMITIVE-ARGUMENTS",
            "EVENT-MULTICAST-SUBSCRIPTION-ADDRESSS",
            "CONTAINED-I-PDU-TRIGGERING-PROPSS",
            "SERVER-NAME-IDENTIFICATION",
            "EVENT-TOPIC-ACCESS-RULE-REF",
            "DISCOVERY-TYPE",
            "RESOURCE-IDENTIFIER-TYPE",
            "SECURE-COM-PROPS-FOR-DDS-REF",
            "FIELD-TOPICS-ACCESS-RULE-REF",
            "METHOD-TOPICS-ACCESS-RULE-REF",
            "AUTHENTICATION-ROLE-REFS",
            "EVENT-COMBINATION-REPORTING-BEHAVIOR",
            "TYPE-OF-EVENT-COMBINATION-SUPPORTED",
            "RATIO-KIND",
            "PROVIDER-SOFTWARE-CLUSTER-REF",
            "REQUESTER-SOFTWARE-CLUSTER-REF",
            "MAX-NUM-CHANGE-OF-DATA-IDENTFIER-EVENTS",
            "MAX-NUM-COMPARISION-OF-VALUE-EVENTS",
            "MAX-NUMBER-OF-STORED-DTC-STATUS-CHANGED-EVENTS",
            "MAX-SUPPORTED-DID-LENGTH",
            "RESPONSE-ON-EVENT-SCHEDULER-RATE",
            "OBD-DTC-VALUE-3-BYTE",
            "DLT-ARGUMENT-ENTRYS",
            "OPTIONAL",
            "PREDEFINED-TEXT",
            "VARIABLE-LENGTH",
            "DLT-ECU-REF",
            "APPLICATION-CONTEXT-REFS",
            "LOG-TRACE-DEFAULT-LOG-THRESHOLD",
            "ECU-TASK-PROXY-REFS",
            "LOCAL-ENDPOINT-CONFIG",
            "TLS-SECURE-COM-PROPS-REF",
            "ALIVE-SUPERVISIONS",
            "DEADLINE-SUPERVISIONS",
            "LOGICAL-SUPERVISIONS",
            "NO-SUPERVISIONS",
            "SUPERVISION-MODES",
            "TRANSITIONS",
            "LOG-SINK-REFS",
            "PNC-CLUSTER-VECTOR-LENGTH",
            "SUPERVISION-MODE-CONDITIONS",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET-REF",
            "PERSISTENCY-CENTRAL-STORAGE-URI",
            "REMOTE-MULTICAST-SUBSCRIPTION-ADDRESSS",
            "MAY-BE-UNCONNECTED",
            "VERIFICATION-STATUS-INDICATION-MODE",
            "DIAGNOSTIC-RELEVANCE",
            "ARTIFACT-CHECKSUMS",
            "ACTIVATION-ACTION",
            "ESTIMATED-DURATION-OF-OPERATION",
            "PURPOSE-OF-UPDATE-REF",
            "BURST-SIZE",
            "BURST-SIZE-REQUEST",
            "BURST-SIZE-RESPONSE",
            "TCP-CONNECT-TIMEOUT",
            "SWC-MAPPING-CONSTRAINT-REFS",
            "APP-OS-TASK-PROXY-TO-ECU-TASK-PROXY-MAPPINGS",
            "SEQUENCE-OFFSET",
            "CIPHER-SUITE-ID",
            "CIPHER-SUITE-SHORT-LABEL",
            "ELLIPTIC-CURVE-REFS",
            "KEY-EXCHANGE-AUTHENTICATION-REFS",
            "PROPS",
            "SIGNATURE-SCHEME-REFS",
            "USE-CLIENT-AUTHENTICATION-REQUEST",
            "USE-SECURITY-EXTENSION-RECORD-SIZE-LIMIT",
            "TRIGGER-REFS",
            "UCM-SOFTWARE-VERSION",
            "ESTIMATED-DURATION-OF-CAMPAIGN",
            "MAXIMUM-SUPPORTED-UCM-MASTER-VERSION",
            "MINIMUM-SUPPORTED-UCM-MASTER-VERSION",
            "STORE-ON-CHANGE",
            "SERVICE-INTERFACE-ELEMENT-MAPPING-REFS"
        };

        /// <summary>
        /// DEST values that make a SERVICE-ELEMENT-MAPPING-REF go to RemoveIfDestValueInArray as
        /// removable. For this case the value is checked as written, with no mapping step first.
        /// </summary>
        private readonly string[] remove_ABSTRACT_SIGNAL_BASED_TO_I_SIGNAL_TRIGGERING_MAPPING__SUBTYPES_ENUM =
        {
            "SIGNAL-BASED-TRIGGER-TO-I-SIGNAL-TRIGGERING-MAPPING",
        };

        /// <summary>
        /// Checked for CONTAINED-AR-ELEMENT-REF and REQUIRED-AR-ELEMENT-REF after their DEST value
        /// has been mapped. Besides names from ElementNamesToRemove, it lists INTERFACE-MAPPING,
        /// the SERVICE-INTERFACE-*-MAPPING types, STARTUP-CONFIG and the secure-com-props types
        /// that ConvertPackageableElement wraps into sets. APPLICATION-INTERFACE needs no entry:
        /// mapping first turns it into COMPOSITE-INTERFACE, which is not listed, so such a
        /// reference is kept.
        /// </summary>
        private readonly string[] remove_AR_ELEMENT__SUBTYPES_ENUM =
        {
            "ARTIFACT-CHECKSUM-TO-CRYPTO-PROVIDER-MAPPING",
            "COM-TRIGGER-GRANT-DESIGN",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-DATA-ELEM-MAPPING",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-FUNCTION-ID-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-EVENT-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-ROUTINE-SUBFUNCTION-MAPPING",
            "CRYPTO-ELLIPTIC-CURVE-PROPS",
            "CRYPTO-SIGNATURE-SCHEME",
            "DDS-SECURE-COM-PROPS",
            "DDS-SECURE-GOVERNANCE",
            "DDS-TOPIC-ACCESS-RULE",
            "DIAGNOSTIC-AUTH-ROLE",
            "DIAGNOSTIC-AUTHENTICATION",
            "DIAGNOSTIC-AUTHENTICATION-CLASS",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-IUMPR-TO-FUNCTION-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-MONITOR-PORT-MAPPING",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-SERVICE-VALIDATION-MAPPING",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
            "DLT-APPLICATION-TO-PROCESS-MAPPING",
            "DLT-CONTEXT",
            "DLT-ECU",
            "DLT-LOG-SINK",
            "DLT-LOG-SINK-TO-PORT-PROTOTYPE-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
            "INTERFACE-MAPPING",
            "LOG-AND-TRACE-INTERFACE",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET",
            "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING",
            "OS-TASK-PROXY",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-SINK-MAPPING",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING",
            "SEC-OC-SECURE-COM-PROPS",
            "SECURE-COM-PROPS",
            "SERVICE-INSTANCE-TO-SIGNAL-MAPPING",
            "SERVICE-INTERFACE-ELEMENT-MAPPING",
            "SERVICE-INTERFACE-EVENT-MAPPING",
            "SERVICE-INTERFACE-FIELD-MAPPING",
            "SERVICE-INTERFACE-METHOD-MAPPING",
            "SERVICE-INTERFACE-TRIGGER-MAPPING",
            "STARTUP-CONFIG",
            "SW-COMPONENT-MAPPING-CONSTRAINTS",
            "TLS-CONNECTION-GROUP",
            "TLS-SECURE-COM-PROPS",
            "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING",
        };

        /// <summary>
        /// Targets filtered for BLUEPRINT-REF and DERIVED-FROM-BLUEPRINT-REF after mapping. It has
        /// the same entries as the next array, which serves DERIVED-OBJECT-REF, so a type added to
        /// one array is not picked up by the other.
        /// </summary>
        private readonly string[] remove_ATP_BLUEPRINT__SUBTYPES_ENUM =
        {
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "LOG-AND-TRACE-INTERFACE",
            "SERVICE-INTERFACE-MAPPING",
        };

        /// <summary>
        /// Targets filtered for DERIVED-OBJECT-REF after its DEST value has been mapped.
        /// </summary>
        private readonly string[] remove_ATP_BLUEPRINTABLE__SUBTYPES_ENUM =
        {
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "LOG-AND-TRACE-INTERFACE",
            "SERVICE-INTERFACE-MAPPING",
        };

        /// <summary>
        /// Targets filtered for EVALUATED-ELEMENT-REF after mapping. Its entries match
        /// remove_AR_ELEMENT__SUBTYPES_ENUM one for one, but the two arrays are separate, so
        /// editing one leaves the other as it is.
        /// </summary>
        private readonly string[] remove_COLLECTABLE_ELEMENT__SUBTYPES_ENUM =
        {
            "ARTIFACT-CHECKSUM-TO-CRYPTO-PROVIDER-MAPPING",
            "COM-TRIGGER-GRANT-DESIGN",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-DATA-ELEM-MAPPING",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-FUNCTION-ID-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-EVENT-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-ROUTINE-SUBFUNCTION-MAPPING",
            "CRYPTO-ELLIPTIC-CURVE-PROPS",
            "CRYPTO-SIGNATURE-SCHEME",
            "DDS-SECURE-COM-PROPS",
            "DDS-SECURE-GOVERNANCE",
            "DDS-TOPIC-ACCESS-RULE",
            "DIAGNOSTIC-AUTH-ROLE",
            "DIAGNOSTIC-AUTHENTICATION",
            "DIAGNOSTIC-AUTHENTICATION-CLASS",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-IUMPR-TO-FUNCTION-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-MONITOR-PORT-MAPPING",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-SERVICE-VALIDATION-MAPPING",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
            "DLT-APPLICATION-TO-PROCESS-MAPPING",
            "DLT-CONTEXT",
            "DLT-ECU",
            "DLT-LOG-SINK",
            "DLT-LOG-SINK-TO-PORT-PROTOTYPE-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
            "INTERFACE-MAPPING",
            "LOG-AND-TRACE-INTERFACE",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET",
            "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING",
            "OS-TASK-PROXY",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-SINK-MAPPING",
            "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING",
            "SEC-OC-SECURE-COM-PROPS",
            "SECURE-COM-PROPS",
            "SERVICE-INSTANCE-TO-SIGNAL-MAPPING",
            "SERVICE-INTERFACE-ELEMENT-MAPPING",
            "SERVICE-INTERFACE-EVENT-MAPPING",
            "SERVICE-INTERFACE-FIELD-MAPPING",
            "SERVICE-INTERFACE-METHOD-MAPPING",
            "SERVICE-INTERFACE-TRIGGER-MAPPING",
            "STARTUP-CONFIG",
            "SW-COMPONENT-MAPPING-CONSTRAINTS",
            "TLS-CONNECTION-GROUP",
            "TLS-SECURE-COM-PROPS",
            "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING",
        };

        /// <summary>
        /// Targets filtered for DIAGNOSTIC-COMMON-ELEMENT-REF after mapping.
        /// DIAGNOSTIC-DATA-PORT-MAPPING need not be listed, since the mapping step has already
        /// turned it into DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING, which passes.
        /// </summary>
        private readonly string[] remove_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM =
        {
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-DATA-ELEM-MAPPING",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-FUNCTION-ID-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-EVENT-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-ROUTINE-SUBFUNCTION-MAPPING",
            "DIAGNOSTIC-AUTH-ROLE",
            "DIAGNOSTIC-AUTHENTICATION",
            "DIAGNOSTIC-AUTHENTICATION-CLASS",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-IUMPR-TO-FUNCTION-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-MONITOR-PORT-MAPPING",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-SERVICE-VALIDATION-MAPPING",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
        };

        /// <summary>
        /// Serves three shapes of service-instance reference: a bare
        /// DIAGNOSTIC-SERVICE-INSTANCE-REF, the SERVICE-INSTANCE-REF children of
        /// DIAGNOSTIC-SERVICE-SW-MAPPING, and the ones nested in SERVICE-INSTANCE-REFS under
        /// DIAGNOSTIC-SERVICE-TABLE. None of these cases maps the DEST value first.
        /// </summary>
        private readonly string[] remove_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM =
        {
            "DIAGNOSTIC-AUTHENTICATION",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
        };

        /// <summary>
        /// Used for ETHERNET-RAW-DATA-STREAM-MAPPING-REF without value mapping. Both entries also
        /// appear in ElementNamesToRemove.
        /// </summary>
        private readonly string[] remove_ETHERNET_RAW_DATA_STREAM_MAPPING__SUBTYPES_ENUM =
        {
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
        };

        /// <summary>
        /// Used for the IDENTIFIABLE-REF children of ALIAS-NAME-ASSIGNMENT and
        /// DOCUMENTATION-CONTEXT, and for SOURCE-ELEMENT-REF and ELEMENT-REF. It also lists
        /// EVENT-HANDLER, DIAGNOSTIC-DEBOUNCE-ALGORITHM-PROPS, PDU-ACTIVATION-ROUTING-GROUP and
        /// END-2-END-METHOD-PROTECTION-PROPS. RemoveSpecificChildElements strips the identity
        /// children and UUID of those types, so references to them are filtered along with that
        /// identity.
        /// </summary>
        private readonly string[] remove_IDENTIFIABLE__SUBTYPES_ENUM =
        {
            "AP-APPLICATION-ENDPOINT",
            "APP-OS-TASK-PROXY-TO-ECU-TASK-PROXY-MAPPING",
            "ARTIFACT-CHECKSUM",
            "ARTIFACT-CHECKSUM-TO-CRYPTO-PROVIDER-MAPPING",
            "COM-TRIGGER-GRANT-DESIGN",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-DATA-ELEM-MAPPING",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-FUNCTION-ID-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-EVENT-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-ROUTINE-SUBFUNCTION-MAPPING",
            "CRYPTO-ELLIPTIC-CURVE-PROPS",
            "CRYPTO-SIGNATURE-SCHEME",
            "DDS-DOMAIN-RANGE",
            "DDS-SECURE-COM-PROPS",
            "DDS-SECURE-GOVERNANCE",
            "DDS-TOPIC-ACCESS-RULE",
            "DIAGNOSTIC-AUTH-ROLE",
            "DIAGNOSTIC-AUTHENTICATION",
            "DIAGNOSTIC-AUTHENTICATION-CLASS",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-DEBOUNCE-ALGORITHM-PROPS",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-IUMPR-TO-FUNCTION-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-MONITOR-PORT-MAPPING",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-SERVICE-VALIDATION-MAPPING",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
            "DLT-APPLICATION",
            "DLT-APPLICATION-TO-PROCESS-MAPPING",
            "DLT-CONTEXT",
            "DLT-ECU",
            "DLT-LOG-SINK",
            "DLT-LOG-SINK-TO-PORT-PROTOTYPE-MAPPING",
            "END-2-END-METHOD-PROTECTION-PROPS",
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
            "EVENT-HANDLER",
            "LOG-AND-TRACE-INTERFACE",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET",
            "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING",
            "NO-SUPERVISION",
            "OS-TASK-PROXY",
            "PDU-ACTIVATION-ROUTING-GROUP",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-SINK-MAPPING",
            "RTE-EVENT-IN-COMPOSITION-SEPARATION",
            "RTE-EVENT-IN-COMPOSITION-TO-OS-TASK-PROXY-MAPPING",
            "RTE-EVENT-IN-SYSTEM-SEPARATION",
            "RTE-EVENT-IN-SYSTEM-TO-OS-TASK-PROXY-MAPPING",
            "SERVICE-INTERFACE-TRIGGER-MAPPING",
            "SIGNAL-BASED-TRIGGER-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "SUPERVISION-MODE",
            "SUPERVISION-MODE-CONDITION",
            "SW-COMPONENT-MAPPING-CONSTRAINTS",
            "TLS-CONNECTION-GROUP",
            "TLS-CRYPTO-CIPHER-SUITE-PROPS",
        };

        /// <summary>
        /// The four interface types filtered for the interface references and for
        /// PORT-INTERFACE-REF children. It is the blueprint list without SERVICE-INTERFACE-MAPPING.
        /// A DEST of APPLICATION-INTERFACE is mapped to COMPOSITE-INTERFACE before this check, so
        /// it passes.
        /// </summary>
        private readonly string[] remove_PORT_INTERFACE__SUBTYPES_ENUM =
        {
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "LOG-AND-TRACE-INTERFACE",
        };

        /// <summary>
        /// Checked only for MAPPING-REF, with the DEST value taken as it stands.
        /// </summary>
        private readonly string[] remove_PORT_INTERFACE_MAPPING__SUBTYPES_ENUM =
        {
            "SERVICE-INTERFACE-MAPPING",
        };

        /// <summary>
        /// Used both for DEST checks, such as OBJECT-REF, VALUE-REF and REFERRABLE-REF children,
        /// and for the text content of ACL-OBJECT-CLASS and GLOBAL-ELEMENT. It matches the
        /// identifiable list except that EVENT-HANDLER, DIAGNOSTIC-DEBOUNCE-ALGORITHM-PROPS and
        /// PDU-ACTIVATION-ROUTING-GROUP are not in it.
        /// </summary>
        private readonly string[] remove_REFERRABLE__SUBTYPES_ENUM =
        {
            "AP-APPLICATION-ENDPOINT",
            "APP-OS-TASK-PROXY-TO-ECU-TASK-PROXY-MAPPING",
            "ARTIFACT-CHECKSUM",
            "ARTIFACT-CHECKSUM-TO-CRYPTO-PROVIDER-MAPPING",
            "COM-TRIGGER-GRANT-DESIGN",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-DATA-ELEM-MAPPING",
            "CP-SW-CLUSTER-RESOURCE-TO-DIAG-FUNCTION-ID-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-EVENT-MAPPING",
            "CP-SW-CLUSTER-TO-DIAG-ROUTINE-SUBFUNCTION-MAPPING",
            "CRYPTO-ELLIPTIC-CURVE-PROPS",
            "CRYPTO-SIGNATURE-SCHEME",
            "DDS-DOMAIN-RANGE",
            "DDS-SECURE-COM-PROPS",
            "DDS-SECURE-GOVERNANCE",
            "DDS-TOPIC-ACCESS-RULE",
            "DIAGNOSTIC-AUTH-ROLE",
            "DIAGNOSTIC-AUTHENTICATION",
            "DIAGNOSTIC-AUTHENTICATION-CLASS",
            "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION",
            "DIAGNOSTIC-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-COM-CONTROL-INTERFACE",
            "DIAGNOSTIC-DE-AUTHENTICATION",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-INTERFACE",
            "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING",
            "DIAGNOSTIC-IUMPR-TO-FUNCTION-IDENTIFIER-MAPPING",
            "DIAGNOSTIC-MONITOR-PORT-MAPPING",
            "DIAGNOSTIC-PROOF-OF-OWNERSHIP",
            "DIAGNOSTIC-SERVICE-VALIDATION-MAPPING",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL",
            "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL",
            "DLT-APPLICATION",
            "DLT-APPLICATION-TO-PROCESS-MAPPING",
            "DLT-CONTEXT",
            "DLT-ECU",
            "DLT-LOG-SINK",
            "DLT-LOG-SINK-TO-PORT-PROTOTYPE-MAPPING",
            "END-2-END-METHOD-PROTECTION-PROPS",
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
            "LOG-AND-TRACE-INTERFACE",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET",
            "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING",
            "NO-SUPERVISION",
            "OS-TASK-PROXY",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-SINK-MAPPING",
            "RTE-EVENT-IN-COMPOSITION-SEPARATION",
            "RTE-EVENT-IN-COMPOSITION-TO-OS-TASK-PROXY-MAPPING",
            "RTE-EVENT-IN-SYSTEM-SEPARATION",
            "RTE-EVENT-IN-SYSTEM-TO-OS-TASK-PROXY-MAPPING",
            "SERVICE-INTERFACE-TRIGGER-MAPPING",
            "SIGNAL-BASED-TRIGGER-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "SUPERVISION-MODE",
            "SUPERVISION-MODE-CONDITION",
            "SW-COMPONENT-MAPPING-CONSTRAINTS",
            "TLS-CONNECTION-GROUP",
            "TLS-CRYPTO-CIPHER-SUITE-PROPS",
        };

        /// <summary>
        /// Used for the four secure-com-props reference names. SECURE-COM-PROPS-FOR-TCP-REF and
        /// SECURE-COM-PROPS-FOR-UDP-REF are also wrapped into plural lists by
        /// ConvertSecureComPropsRef under four parent types.
        /// </summary>
        private readonly string[] remove_SECURE_COM_PROPS__SUBTYPES_ENUM =
        {
            "DDS-SECURE-COM-PROPS",
        };

        /// <summary>
        /// Targets filtered for CONTAINED-PACKAGE-ELEMENT-REF and REQUIRED-PACKAGE-ELEMENT-REF,
        /// without value mapping.
        /// </summary>
        private readonly string[] remove_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM =
        {
            "ARTIFACT-CHECKSUM-TO-CRYPTO-PROVIDER-MAPPING",
            "DDS-SECURE-GOVERNANCE",
            "DDS-TOPIC-ACCESS-RULE",
            "DLT-APPLICATION-TO-PROCESS-MAPPING",
            "DLT-LOG-SINK",
            "DLT-LOG-SINK-TO-PORT-PROTOTYPE-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-CLIENT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-SERVER-MAPPING",
            "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING",
            "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-SINK-MAPPING",
        };

        /// <summary>
        /// The __SIMPLE arrays hold enum literals that RemoveIfElementValueInArray compares against
        /// an element's text content rather than against a DEST attribute. For example, an
        /// EVENT-WINDOW-TIME whose text is POWER-WINDOW-TIME is handed over for removal, while any
        /// other value passes.
        /// </summary>
        private readonly string[] remove_DIAGNOSTIC_EVENT_WINDOW_TIME_ENUM__SIMPLE =
        {
            "INFINITE-TIME-TO-RESPONSE",
            "POWER-WINDOW-TIME",
        };

        /// <summary>
        /// Literals checked against the text of RESPONSE-ON-EVENT-ACTION.
        /// </summary>
        private readonly string[] remove_DIAGNOSTIC_RESPONSE_ON_EVENT_ACTION_ENUM__SIMPLE =
        {
            "ON-CHANGE-OF-DATA-IDENTIFIER",
            "ON-COMPARISON-OF-VALUES",
            "ON-DTC-STATUS-CHANGE",
            "REPORT-DTC-RECORD-INFORMATION-ON-DTC-STATUS-CHANGE",
            "REPORT-MOST-RECENT-DTC-ON-STATUS-CHANGE",
        };

        /// <summary>
        /// OFF is checked for both DEFAULT-LOG-THRESHOLD and LOG-TRACE-DEFAULT-LOG-THRESHOLD; the
        /// second name is also in ElementNamesToRemove.
        /// </summary>
        private readonly string[] remove_LOG_TRACE_DEFAULT_LOG_LEVEL_ENUM__SIMPLE =
        {
            "OFF"
        };

        /// <summary>
        /// Literals checked against the text of SERVICE-KIND.
        /// </summary>
        private readonly string[] remove_SERVICE_PROVIDER_ENUM__SIMPLE =
        {
            "CRYPTO-KEY-MANAGEMENT",
            "INTRUSION-DETECTION-SECURITY-MANAGEMENT",
        };

        /// <summary>
        /// Literal checked against the text of NOTIFICATION-STATE.
        /// </summary>
        private readonly string[] remove_VEHICLE_DRIVER_NOTIFICATION_ENUM__SIMPLE =
        {
            "CANCEL",
        };

        /// <summary>
        /// Element kinds used by RemoveAbstractIdtElementValues for the data-prototype, context,
        /// TLV and target references handled in ComplexConvertElements.
        /// </summary>
        private readonly string[] remove_ABSTRACT_IDT_ELEMENT_TO_IDT_ELEMENT =
        {
            "ABSTRACT-IMPLEMENTATION-DATA-TYPE-ELEMENT",
            "CPP-IMPLEMENTATION-DATA-TYPE-ELEMENT",
        };

        /// <summary>
        /// Data type kinds used by RemoveAbstractIdtValues, which runs only for
        /// IMPLEMENTATION-DATA-TYPE-REF under VARIATION-POINT-PROXY.
        /// </summary>
        private readonly string[] remove_ABSTRACT_IDT_TO_IDT =
        {
            "ABSTRACT-IMPLEMENTATION-DATA-TYPE",
            "CPP-IMPLEMENTATION-DATA-TYPE",
            "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE",
            "STD-CPP-IMPLEMENTATION-DATA-TYPE",
        };

        /// <summary>
        /// All of this class's own state comes from field initializers; the input goes to the base
        /// class unchanged.
        /// </summary>
        public SchemaConverter00050To00049(SchemaConverterInput input) : base(input)
        {

        }

        /// <summary>
        /// Returns a namespace URI and the 00049 schema file name separated by one space, the pair
        /// form that an xsi:schemaLocation value takes.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return
                "http://autosar.org/schema/r4.0 AUTOSAR_00049.xsd";
        }

        /// <summary>
        /// Strips children, and in two cases the UUID attribute, by name from the element types
        /// listed, chosen by local name only. Names that are not listed fall through and leave the
        /// element untouched. Several types share a case because each of them drops the same child.
        /// </summary>
        protected override void RemoveSpecificChildElements(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "BINARY-MANIFEST-ITEM-DEFINITION":
                    RemoveElementsNamed(element, "IS-OPTIONAL");
                    break;
                case "BSW-INTERNAL-BEHAVIOR":
                    RemoveElementsNamed(element, "INCLUDED-MODE-DECLARATION-GROUP-SETS");
                    break;
                case "COLLECTION":
                    RemoveElementsNamed(element, "COLLECTION-SEMANTICS");
                    break;
                case "CONTAINED-I-PDU-PROPS":
                    RemoveElementsNamed(element, "CONTAINED-PDU-TRIGGERING-REF");
                    break;
                // Each of these port mappings loses its R-PORT-PROTOTYPE-IN-EXECUTABLE-IREF child;
                // the P-port counterpart is handled further down.
                case "DIAGNOSTIC-CLEAR-CONDITION-PORT-MAPPING":
                case "DIAGNOSTIC-OPERATION-CYCLE-PORT-MAPPING":
                case "DIAGNOSTIC-ENABLE-CONDITION-PORT-MAPPING":
                case "DIAGNOSTIC-EVENT-PORT-MAPPING":
                case "DIAGNOSTIC-INDICATOR-PORT-MAPPING":
                case "DIAGNOSTIC-MEMORY-DESTINATION-PORT-MAPPING":
                    RemoveElementsNamed(element, "R-PORT-PROTOTYPE-IN-EXECUTABLE-IREF");
                    break;
                case "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR":
                case "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY":
                    RemoveElementsNamed(element, "AGING-REQUIRES-TESTED-CYCLE");
                    RemoveElementsNamed(element, "CLEAR-DTC-LIMITATION");
                    RemoveElementsNamed(element, "STATUS-BIT-HANDLING-TEST-FAILED-SINCE-LAST-CLEAR");
                    RemoveElementsNamed(element, "STATUS-BIT-STORAGE-TEST-FAILED");
                    break;
                // The user-defined destination drops the same four children as mirror and primary,
                // plus the singular AUTHENTICATION-ROLE-REF; the plural AUTHENTICATION-ROLE-REFS
                // is in ElementNamesToRemove.
                case "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED":
                    RemoveElementsNamed(element, "AGING-REQUIRES-TESTED-CYCLE");
                    RemoveElementsNamed(element, "CLEAR-DTC-LIMITATION");
                    RemoveElementsNamed(element, "STATUS-BIT-HANDLING-TEST-FAILED-SINCE-LAST-CLEAR");
                    RemoveElementsNamed(element, "STATUS-BIT-STORAGE-TEST-FAILED");
                    RemoveElementsNamed(element, "AUTHENTICATION-ROLE-REF");
                    break;
                case "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS":
                    RemoveElementsNamed(element, "STORE-EVENT-SUPPORT");
                    break;
                case "DIAGNOSTIC-SECURITY-ACCESS":
                    RemoveElementsNamed(element, "SECURITY-DELAY-TIME-ON-BOOT");
                    break;
                case "DIAGNOSTIC-SERVICE-GENERIC-MAPPING":
                case "DIAGNOSTIC-SECURITY-LEVEL-PORT-MAPPING":
                    RemoveElementsNamed(element, "P-PORT-PROTOTYPE-IN-EXECUTABLE-IREF");
                    break;
                case "DLT-ARGUMENT":
                    RemoveElementsNamed(element, "LENGTH");
                    break;
                case "DLT-LOG-CHANNEL":
                    RemoveElementsNamed(element, "DEFAULT-TRACE-STATE");
                    RemoveElementsNamed(element, "LOG-CHANNEL-ID");
                    break;
                case "DLT-MESSAGE":
                    RemoveElementsNamed(element, "VARIATION-POINT");
                    break;
                // Every ECUC reference definition kind loses WITH-AUTO, and the two reference
                // value kinds below lose IS-AUTO-VALUE, so definitions and values are stripped in
                // step.
                case "ECUC-FOREIGN-REFERENCE-DEF":
                case "ECUC-CHOICE-REFERENCE-DEF":
                case "ECUC-INSTANCE-REFERENCE-DEF":
                case "ECUC-REFERENCE-DEF":
                case "ECUC-SYMBOLIC-NAME-REFERENCE-DEF":
                case "ECUC-URI-REFERENCE-DEF":
                    RemoveElementsNamed(element, "WITH-AUTO");
                    break;
                case "ECUC-INSTANCE-REFERENCE-VALUE":
                case "ECUC-REFERENCE-VALUE":
                    RemoveElementsNamed(element, "IS-AUTO-VALUE");
                    break;
                case "ETHERNET-COMMUNICATION-CONNECTOR":
                    // Queued with AddPostProcessingStep instead of being removed now. The lambda
                    // captures this element, so AP-APPLICATION-ENDPOINTS stays in the tree for the
                    // rest of the pass and is taken out when the queued steps run.
                    AddPostProcessingStep(() =>
                    {
                        RemoveElementsNamed(element, "AP-APPLICATION-ENDPOINTS");
                    });
                    break;
                case "LIN-SLAVE-CONFIG":
                    RemoveElementsNamed(element, "LIN-CONFIGURABLE-FRAMES");
                    RemoveElementsNamed(element, "LIN-ORDERED-CONFIGURABLE-FRAMES");
                    break;
                case "LIN-TP-NODE":
                    RemoveElementsNamed(element, "DROP-NOT-REQUESTED-NAD");
                    break;
                case "PERSISTENCY-KEY-VALUE-STORAGE":
                case "PERSISTENCY-FILE-STORAGE":
                    RemoveElementsNamed(element, "VERSION");
                    break;
                // PRIORITY is removed only from these four types; an element of any other type
                // keeps it.
                case "NETWORK-CONFIGURATION":
                case "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG":
                case "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG":
                case "PROVIDED-SOMEIP-SERVICE-INSTANCE":
                    RemoveElementsNamed(element, "PRIORITY");
                    break;
                case "USER-DEFINED-EVENT-DEPLOYMENT":
                case "DDS-EVENT-DEPLOYMENT":
                case "SOMEIP-EVENT-DEPLOYMENT":
                case "NOTIFIER":
                    RemoveElementsNamed(element, "TRIGGER-REF");
                    break;
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    RemoveElementsNamed(element, "TRIGGER-MAPPINGS");
                    break;
                case "SERVICE-INTERFACE":
                    RemoveElementsNamed(element, "TRIGGERS");
                    break;
                case "SYSTEM-MAPPING":
                    RemoveElementsNamed(element, "RTE-EVENT-SEPARATIONS");
                    RemoveElementsNamed(element, "RTE-EVENT-TO-OS-TASK-PROXY-MAPPINGS");
                    break;
                case "TCP-TP":
                case "TCP-TP-CONFIG":
                    RemoveElementsNamed(element, "TCP-RETRANSMISSION-TIMEOUT");
                    break;
                case "TLS-CRYPTO-CIPHER-SUITE":
                    RemoveElementsNamed(element, "REMOTE-CERTIFICATE-REF");
                    break;
                // These three types keep only SHORT-NAME of their identity; the documentation and
                // admin children and the UUID attribute go. They are also listed in
                // remove_IDENTIFIABLE__SUBTYPES_ENUM, so references to them are filtered in
                // RemoveElementsWithEnumValues.
                case "EVENT-HANDLER":
                case "DIAGNOSTIC-DEBOUNCE-ALGORITHM-PROPS":
                case "PDU-ACTIVATION-ROUTING-GROUP":
                    RemoveElementsNamed(element, "LONG-NAME");
                    RemoveElementsNamed(element, "DESC");
                    RemoveElementsNamed(element, "CATEGORY");
                    RemoveElementsNamed(element, "ADMIN-DATA");
                    RemoveElementsNamed(element, "INTRODUCTION");
                    RemoveElementsNamed(element, "ANNOTATIONS");
                    RemoveAttributesNamed(element, "UUID");
                    break;
                // Unlike the case above, SHORT-NAME and SHORT-NAME-FRAGMENTS go as well, leaving
                // this props element with no identity at all.
                case "END-2-END-METHOD-PROTECTION-PROPS":
                    RemoveElementsNamed(element, "SHORT-NAME");
                    RemoveElementsNamed(element, "SHORT-NAME-FRAGMENTS");
                    RemoveElementsNamed(element, "LONG-NAME");
                    RemoveElementsNamed(element, "DESC");
                    RemoveElementsNamed(element, "CATEGORY");
                    RemoveElementsNamed(element, "ADMIN-DATA");
                    RemoveElementsNamed(element, "INTRODUCTION");
                    RemoveElementsNamed(element, "ANNOTATIONS");
                    RemoveAttributesNamed(element, "UUID");
                    break;
                // The mapping itself survives here and only its blueprint children go. The
                // PORT-INTERFACE-MAPPING-SET case in ComplexConvertElements then moves each such
                // mapping into a set of its own.
                case "SERVICE-INTERFACE-MAPPING":
                    RemoveElementsNamed(element, "BLUEPRINT-POLICYS");
                    RemoveElementsNamed(element, "SHORT-NAME-PATTERN");
                    break;
            }
        }

        /// <summary>
        /// Decides the fate of elements by a target type or enum literal rather than by their name
        /// alone. Most single-reference cases first map their DEST value through the value table,
        /// then return the result of RemoveIfDestValueInArray, so the caller learns what that check
        /// decided. Container cases loop over child references, ignore each child's result and
        /// return false, leaving the container in place.
        /// </summary>
        protected override bool RemoveElementsWithEnumValues(XElement element)
        {
            switch (element.Name.LocalName)
            {
                // This reference is checked with its DEST value as written; no mapping step runs
                // first.
                case "SERVICE-ELEMENT-MAPPING-REF":
                    return RemoveIfDestValueInArray(element, remove_ABSTRACT_SIGNAL_BASED_TO_I_SIGNAL_TRIGGERING_MAPPING__SUBTYPES_ENUM);
                // Mapping runs before the check so that a DEST naming a type renamed by
                // ConvertPackageableElement is tested under its new name.
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_AR_ELEMENT__SUBTYPES_ENUM);
                case "BLUEPRINT-REF":
                case "DERIVED-FROM-BLUEPRINT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_ATP_BLUEPRINT__SUBTYPES_ENUM);
                case "DERIVED-OBJECT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                case "EVALUATED-ELEMENT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
                // Checked without mapping. The next two cases apply the same array to
                // service-instance references nested one and two levels down.
                case "DIAGNOSTIC-SERVICE-INSTANCE-REF":
                    return RemoveIfDestValueInArray(element, remove_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
                case "DIAGNOSTIC-SERVICE-SW-MAPPING":
                    // Each SERVICE-INSTANCE-REF child is checked on its own. The results are
                    // dropped and the case breaks to return false, so the mapping element is never
                    // reported as removed.
                    foreach (XElement serviceInstanceRefElement in element.ElementsNamed("SERVICE-INSTANCE-REF"))
                    {
                        RemoveIfDestValueInArray(serviceInstanceRefElement, remove_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
                    }
                    break;
                case "DIAGNOSTIC-SERVICE-TABLE":
                    // Walks each SERVICE-INSTANCE-REFS list and then each reference in it. A table
                    // with two lists of three references each gets six separate checks.
                    foreach (XElement serviceInstanceRefsElement in element.ElementsNamed("SERVICE-INSTANCE-REFS"))
                    {
                        foreach (XElement serviceInstanceRefElement in serviceInstanceRefsElement.ElementsNamed("SERVICE-INSTANCE-REF"))
                        {
                            RemoveIfDestValueInArray(serviceInstanceRefElement, remove_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
                        }
                    }
                    break;
                case "ETHERNET-RAW-DATA-STREAM-MAPPING-REF":
                    return RemoveIfDestValueInArray(element, remove_ETHERNET_RAW_DATA_STREAM_MAPPING__SUBTYPES_ENUM);
                case "ALIAS-NAME-ASSIGNMENT":
                case "DOCUMENTATION-CONTEXT":
                    // The IDENTIFIABLE-REF children are mapped and checked one at a time; the
                    // container is kept whatever they yield.
                    foreach (XElement identifiableRef in element.ElementsNamed("IDENTIFIABLE-REF"))
                    {
                        PerformEnumValueMappingForDestAttribute(identifiableRef);
                        RemoveIfDestValueInArray(identifiableRef, remove_IDENTIFIABLE__SUBTYPES_ENUM);
                    }
                    break;
                case "SOURCE-ELEMENT-REF":
                case "ELEMENT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_IDENTIFIABLE__SUBTYPES_ENUM);
                // Interface references of every kind listed here are mapped first and then checked
                // against the four interface types.
                case "REQUIRED-INTERFACE-TREF":
                case "PROVIDED-INTERFACE-TREF":
                case "INTERFACE-REF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_PORT_INTERFACE__SUBTYPES_ENUM);
                case "ELEMENT-IN-IMPL-DATATYPE":
                case "PORT-INTERFACE-TO-DATA-TYPE-MAPPING":
                    // Only the PORT-INTERFACE-REF children are examined, each one mapped and then
                    // checked; the parent stays.
                    foreach (XElement portInterfaceRef in element.ElementsNamed("PORT-INTERFACE-REF"))
                    {
                        PerformEnumValueMappingForDestAttribute(portInterfaceRef);
                        RemoveIfDestValueInArray(portInterfaceRef, remove_PORT_INTERFACE__SUBTYPES_ENUM);
                    }
                    break;
                case "MAPPING-REF":
                    return RemoveIfDestValueInArray(element, remove_PORT_INTERFACE_MAPPING__SUBTYPES_ENUM);
                // These two elements carry a type name as text content, so the element-value
                // variants of mapping and checking are used instead of the DEST ones. A
                // GLOBAL-ELEMENT whose text is DLT-ECU is passed on for removal.
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    PerformEnumValueMappingForElementValue(element);
                    return RemoveIfElementValueInArray(element, remove_REFERRABLE__SUBTYPES_ENUM);
                // These references name any referrable target in DEST, so they are mapped and then
                // checked against the broad referrable list.
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "FIRST-ELEMENT-REF":
                case "OBJECT-REF":
                case "SDX-REF":
                case "USE-INSTEAD-REF":
                case "VALUE-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, remove_REFERRABLE__SUBTYPES_ENUM);
                case "SDXF":
                case "XREF":
                    // SDXF and XREF hold their target in REFERRABLE-REF children, which are mapped
                    // and checked one by one.
                    foreach (XElement referrableRef in element.ElementsNamed("REFERRABLE-REF"))
                    {
                        PerformEnumValueMappingForDestAttribute(referrableRef);
                        RemoveIfDestValueInArray(referrableRef, remove_REFERRABLE__SUBTYPES_ENUM);
                    }
                    break;
                case "SECURE-COM-PROPS-FOR-TCP-REF":
                case "SECURE-COM-PROPS-FOR-UDP-REF":
                case "UNICAST-SECURE-COM-PROPS-REF":
                case "MULTICAST-SECURE-COM-PROPS-REF":
                    return RemoveIfDestValueInArray(element, remove_SECURE_COM_PROPS__SUBTYPES_ENUM);
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                    return RemoveIfDestValueInArray(element, remove_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM);
                // Literal checks on text content; no mapping runs before them.
                case "EVENT-WINDOW-TIME":
                    return RemoveIfElementValueInArray(element, remove_DIAGNOSTIC_EVENT_WINDOW_TIME_ENUM__SIMPLE);
                case "RESPONSE-ON-EVENT-ACTION":
                    return RemoveIfElementValueInArray(element, remove_DIAGNOSTIC_RESPONSE_ON_EVENT_ACTION_ENUM__SIMPLE);
                case "DEFAULT-LOG-THRESHOLD":
                case "LOG-TRACE-DEFAULT-LOG-THRESHOLD":
                    return RemoveIfElementValueInArray(element, remove_LOG_TRACE_DEFAULT_LOG_LEVEL_ENUM__SIMPLE);
                case "SEARCH-INTENTION":
                    // A value rename only, with no removal. By the table, SEARCH-FOR-ALL-INSTANCES
                    // becomes SEARCH-FOR-ALL and SEARCH-FOR-SPECIFIC-INSTANCE becomes
                    // SEARCH-FOR-ID.
                    PerformEnumValueMappingForElementValue(element);
                    break;
                case "SERVICE-KIND":
                    return RemoveIfElementValueInArray(element, remove_SERVICE_PROVIDER_ENUM__SIMPLE);
                case "ACTIVATION-ACTION":
                    // A value rename only; the table pairs NOTHING with WAIT-FOR-REBOOT.
                    PerformEnumValueMappingForElementValue(element);
                    break;
                case "NOTIFICATION-STATE":
                    return RemoveIfElementValueInArray(element, remove_VEHICLE_DRIVER_NOTIFICATION_ENUM__SIMPLE);
            }

            // Reached by unmatched names, by the container loops and by the two rename-only cases.
            return false;
        }

        /// <summary>
        /// Restructures constructs whose shape differs between the schemas: wrappers are dissolved
        /// or created, children are renamed and moved, and some values are pulled in from elsewhere
        /// in the document. Most cases change the tree in place and return false. True comes from a
        /// few branches that drop the visited element through RemoveElement, from WRITING-STRATEGYS
        /// in both branches, and from the TLV and target data type reference check.
        /// </summary>
        protected override bool ComplexConvertElements(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "AR-PACKAGE":
                    foreach (XElement elementsElement in element.ElementsNamed("ELEMENTS"))
                    {
                        // The children are copied to a list first, so the loop covers only the
                        // original children, and a set inserted by ConvertPackageableElement
                        // during the loop is not converted again.
                        foreach (XElement child in elementsElement.Elements().ToList())
                        {
                            ConvertPackageableElement(child);
                        }
                    }
                    break;
                case "COMMUNICATION-RESOURCE-PROPS":
                    // When the parent has no COM-PROPS yet, the wrapper is dissolved. Its first
                    // child is renamed COM-PROPS and moved before the wrapper, which is then
                    // removed with any other children. For example, a wrapper holding A and B
                    // leaves a COM-PROPS built from A, and B goes; an empty wrapper just
                    // disappears. If COM-PROPS already exists, the wrapper is dropped through
                    // RemoveElement and true is returned.
                    if (element.Parent.ElementNamed("COM-PROPS") == null)
                    {
                        RegisterChange(ChangeType.NonBreaking);
                        XElement comPropsElement = element.Elements().FirstOrDefault();
                        if (comPropsElement != null)
                        {
                            RenameElement(comPropsElement, "COM-PROPS");
                            // The child is detached before AddBeforeSelf because adding an
                            // XElement that still has a parent inserts a copy and leaves the
                            // original inside the wrapper.
                            comPropsElement.Remove();
                            element.AddBeforeSelf(comPropsElement);
                        }
                        element.Remove();
                    }
                    else
                    {
                        RemoveElement(element);
                        return true;
                    }
                    break;
                // A single reference is converted in place. The next two cases find the same
                // structure as DATA-PROTOTYPE-IN-PORT-INTERFACE-REF children or as ELEMENT
                // children and convert each of them.
                case "DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF":
                    ConvertDataPrototypeInPortInterfaceRef(element);
                    break;
                case "DATA-PROTOTYPE-TRANSFORMATION-PROPS":
                    foreach (XElement dataPrototypeInPortInterfaceRefElement in element.ElementsNamed("DATA-PROTOTYPE-IN-PORT-INTERFACE-REF"))
                    {
                        ConvertDataPrototypeInPortInterfaceRef(dataPrototypeInPortInterfaceRefElement);
                    }
                    break;
                case "SIGNAL-SERVICE-TRANSLATION-ELEMENT-PROPS":
                    foreach (XElement dataPrototypeInPortInterfaceRefElement in element.ElementsNamed("ELEMENT"))
                    {
                        ConvertDataPrototypeInPortInterfaceRef(dataPrototypeInPortInterfaceRefElement);
                    }
                    break;
                case "DEADLINE-SUPERVISION":
                    // The transition reference is renamed, then placed by MoveElementUp relative
                    // to its MAX-DEADLINE and MIN-DEADLINE siblings. A supervision without
                    // TRANSITION-REF is left as it is.
                    XElement transitionRefElement = element.ElementNamed("TRANSITION-REF");
                    if (transitionRefElement != null)
                    {
                        RenameElement(transitionRefElement, "CHECKPOINT-TRANSITION-REF");
                        MoveElementUp(transitionRefElement, "MAX-DEADLINE", "MIN-DEADLINE");
                    }

                    break;
                case "DIAGNOSTIC-TROUBLE-CODE-PROPS":
                    // A single DIAGNOSTIC-MEMORY-REF becomes a MEMORY-DESTINATION-REF inside a new
                    // MEMORY-DESTINATION-REFS list. If such a list already exists, the reference
                    // is dropped instead.
                    XElement diagnosticMemoryRefElement = element.ElementNamed("DIAGNOSTIC-MEMORY-REF");
                    if (diagnosticMemoryRefElement != null)
                    {
                        if (element.ElementNamed("MEMORY-DESTINATION-REFS") == null)
                        {
                            RenameElement(diagnosticMemoryRefElement, "MEMORY-DESTINATION-REF");
                            // The list takes the reference's namespace and is inserted right after
                            // it while the reference is still attached. It therefore starts at the
                            // reference's position before MoveElementDown shifts it past the
                            // listed siblings.
                            XElement memoryDestinationRefsElement = new XElement(XName.Get("MEMORY-DESTINATION-REFS", diagnosticMemoryRefElement.Name.NamespaceName));
                            diagnosticMemoryRefElement.AddAfterSelf(memoryDestinationRefsElement);
                            MoveElementDown(memoryDestinationRefsElement,
                                "ENVIRONMENT-CAPTURE-TO-REPORTING",
                                "EXTENDED-DATA-RECORDS",
                                "FDC-THRESHOLD-STORAGE-VALUE",
                                "FREEZE-FRAMES",
                                "FREEZE-FRAME-CONTENT-REF",
                                "FREEZE-FRAME-CONTENT-WWH-OBD-REF",
                                "IMMEDIATE-NV-DATA-STORAGE",
                                "LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS",
                                "LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS",
                                "MAX-NUMBER-FREEZE-FRAME-RECORDS");

                            // The reference is moved last, so the renamed reference becomes the
                            // list's only child. Detaching it first keeps a copy from being left
                            // behind.
                            diagnosticMemoryRefElement.Remove();
                            memoryDestinationRefsElement.Add(diagnosticMemoryRefElement);
                        }
                        else
                        {
                            RemoveElement(diagnosticMemoryRefElement);
                        }
                    }

                    // This step is separate from the memory step: UDS-OBDS takes the WWH-OBDS name
                    // when that name is free, and is dropped otherwise.
                    XElement legislatedFreezeFrameContentUdsObdsElement = element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS");
                    if (legislatedFreezeFrameContentUdsObdsElement != null)
                    {
                        if (element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS") == null)
                        {
                            RenameElement(legislatedFreezeFrameContentUdsObdsElement, "LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS");
                        }
                        else
                        {
                            RemoveElement(legislatedFreezeFrameContentUdsObdsElement);
                        }
                    }
                    break;
                case "BSW-INTERRUPT-ENTITY":
                case "BSW-CALLED-ENTITY":
                case "BSW-SCHEDULABLE-ENTITY":
                case "RUNNABLE-ENTITY":
                    // CAN-ENTERS and RUNS-INSIDES hold one wrapper per entry, and each is
                    // flattened into a plain list of renamed EXCLUSIVE-AREA-REF elements. For
                    // example, two entries, each with a VARIATION-POINT and an EXCLUSIVE-AREA-REF,
                    // become a CAN-ENTER-EXCLUSIVE-AREA-REFS with two CAN-ENTER-EXCLUSIVE-AREA-REF
                    // children. Variation points and any other content of the entries are lost. If
                    // the flat list already exists, the nested form is dropped instead.
                    XElement canEntersElement = element.ElementNamed("CAN-ENTERS");
                    if (canEntersElement != null)
                    {
                        if (element.ElementNamed("CAN-ENTER-EXCLUSIVE-AREA-REFS") == null)
                        {
                            // The new list uses the entity's namespace and is inserted right after
                            // CAN-ENTERS, so it takes that position once CAN-ENTERS is removed.
                            XElement canEnterExclusiveAreaRefsElement = new XElement(XName.Get("CAN-ENTER-EXCLUSIVE-AREA-REFS", element.Name.NamespaceName));
                            canEntersElement.AddAfterSelf(canEnterExclusiveAreaRefsElement);
                            foreach (XElement childElement in canEntersElement.Elements())
                            {
                                // The entry's VARIATION-POINT is removed first, so only the
                                // reference is carried over. An entry without EXCLUSIVE-AREA-REF
                                // contributes nothing.
                                RemoveElementsNamed(childElement, "VARIATION-POINT");
                                XElement exclusiveAreaRefElement = childElement.ElementNamed("EXCLUSIVE-AREA-REF");
                                if (exclusiveAreaRefElement != null)
                                {
                                    RenameElement(exclusiveAreaRefElement, "CAN-ENTER-EXCLUSIVE-AREA-REF");
                                    exclusiveAreaRefElement.Remove();
                                    canEnterExclusiveAreaRefsElement.Add(exclusiveAreaRefElement);
                                }
                            }

                            canEntersElement.Remove();
                        }
                        else
                        {
                            RemoveElement(canEntersElement);
                        }
                    }

                    // The same flattening turns RUNS-INSIDES into RUNS-INSIDE-EXCLUSIVE-AREA-REFS.
                    // It runs independently of the CAN-ENTERS result.
                    XElement runsInsideElement = element.ElementNamed("RUNS-INSIDES");
                    if (runsInsideElement != null)
                    {
                        if (element.ElementNamed("RUNS-INSIDE-EXCLUSIVE-AREA-REFS") == null)
                        {
                            XElement runsInsideExclusiveAreaRefsElement = new XElement(XName.Get("RUNS-INSIDE-EXCLUSIVE-AREA-REFS", element.Name.NamespaceName));
                            runsInsideElement.AddAfterSelf(runsInsideExclusiveAreaRefsElement);
                            foreach (XElement childElement in runsInsideElement.Elements())
                            {
                                RemoveElementsNamed(childElement, "VARIATION-POINT");
                                XElement exclusiveAreaRefElement = childElement.ElementNamed("EXCLUSIVE-AREA-REF") ;
                                if (exclusiveAreaRefElement != null)
                                {
                                    RenameElement(exclusiveAreaRefElement, "RUNS-INSIDE-EXCLUSIVE-AREA-REF");
                                    exclusiveAreaRefElement.Remove();
                                    runsInsideExclusiveAreaRefsElement.Add(exclusiveAreaRefElement);
                                }
                            }

                            runsInsideElement.Remove();
                        }
                        else
                        {
                            RemoveElement(runsInsideElement);
                        }
                    }
                    break;
                case "HW-ELEMENT-CONNECTOR":
                    XElement hwElementRefsElement = element.ElementNamed("HW-ELEMENT-REFS");
                    // More than two HW-ELEMENT-REF children make the whole list go. Three
                    // references are dropped together, while two or fewer are kept as they are.
                    if (hwElementRefsElement != null && hwElementRefsElement.ElementsNamed("HW-ELEMENT-REF").Count > 2)
                    {
                        RemoveElement(hwElementRefsElement);
                    }
                    break;
                case "HW-PIN-REFS":
                    // The same two-reference limit applies, but here the visited element itself is
                    // dropped and true is returned. Two pin references stay; three remove the
                    // list.
                    if (element.ElementsNamed("HW-PIN-REF").Count > 2)
                    {
                        RemoveElement(element);
                        return true;
                    }
                    break;
                case "HW-PIN-GROUP-REFS":
                    if (element.ElementsNamed("HW-PIN-GROUP-REF").Count > 2)
                    {
                        RemoveElement(element);
                        return true;
                    }
                    break;
                case "SERVICE-DISCOVERY-CONFIGS":
                    // A plain rename of the list element; its children are untouched.
                    RenameElement(element, "SERVICE-DISCOVER-CONFIGS");
                    break;
                case "WRITING-STRATEGYS":
                    // With exactly one strategy and no WRITING-STRATEGY-ROLE beside the list, that
                    // strategy is renamed and replaces the list. Zero or several strategies, or an
                    // existing role, drop the list. Both branches return true.
                    if (element.Elements().Count() == 1 && element.Parent.ElementNamed("WRITING-STRATEGY-ROLE") == null)
                    {
                        XElement writingStrategyRoleElement = element.Elements().First();
                        RenameElement(writingStrategyRoleElement, "WRITING-STRATEGY-ROLE");
                        // The child is still attached when AddAfterSelf runs, so the node inserted
                        // is a copy of the renamed child, and the original goes away with
                        // element.Remove(). Renaming before this call is what gives the copy its
                        // new name.
                        element.AddAfterSelf(writingStrategyRoleElement);
                        element.Remove();
                    }
                    else
                    {
                        RemoveElement(element);
                    }

                    return true;
                case "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION":
                case "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                    // The secure-com references are wrapped first; then each port reference is
                    // replaced by the port number it leads to.
                    ConvertSecureComPropsRef(element);

                    XElement tcpPortRefElement = element.ElementNamed("TCP-PORT-REF");
                    if (tcpPortRefElement != null)
                    {
                        // The reference text is resolved as a path in the same document and
                        // followed through TP-CONFIGURATION, TCP-TP and TCP-TP-PORT to
                        // PORT-NUMBER; a missing step anywhere yields null. If that number reads
                        // 30501, a TCP-PORT with text 30501 takes the reference's place. If the
                        // path fails, the reference is dropped.
                        XElement tcpTpPortNumberElement = element.Document.FindElementByARPath(tcpPortRefElement.Value)?.ElementNamed("TP-CONFIGURATION")?.ElementNamed("TCP-TP")?.ElementNamed("TCP-TP-PORT")?.ElementNamed("PORT-NUMBER");
                        if (tcpTpPortNumberElement != null)
                        {
                            XElement newTcpPortElement = new XElement(XName.Get("TCP-PORT", tcpPortRefElement.Name.NamespaceName))
                                                         {
                                                             Value = tcpTpPortNumberElement.Value
                                                         };
                            tcpPortRefElement.AddAfterSelf(newTcpPortElement);
                            tcpPortRefElement.Remove();
                        }
                        else
                        {
                            RemoveElement(tcpPortRefElement);
                        }
                    }

                    XElement udpPortRefElement = element.ElementNamed("UDP-PORT-REF");
                    if (udpPortRefElement != null)
                    {
                        // The same lookup runs for UDP through UDP-TP and UDP-TP-PORT. The TCP and
                        // UDP results are independent, so one reference can be replaced while the
                        // other is dropped.
                        XElement udpTpPortNumberElement = element.Document.FindElementByARPath(udpPortRefElement.Value)?.ElementNamed("TP-CONFIGURATION")?.ElementNamed("UDP-TP")?.ElementNamed("UDP-TP-PORT")?.ElementNamed("PORT-NUMBER");
                        if (udpTpPortNumberElement != null)
                        {
                            XElement newUdpPortElement = new XElement(XName.Get("UDP-PORT", udpPortRefElement.Name.NamespaceName))
                                                         {
                                                             Value = udpTpPortNumberElement.Value
                                                         };
                            udpPortRefElement.AddAfterSelf(newUdpPortElement);
                            udpPortRefElement.Remove();
                        }
                        else
                        {
                            RemoveElement(udpPortRefElement);
                        }
                    }

                    break;
                case "PORT-INTERFACE-MAPPING-SET":
                    // Each SERVICE-INTERFACE-MAPPING inside the set is moved into a
                    // SERVICE-INTERFACE-MAPPING-SET of its own, appended to the original set's
                    // parent. Other mapping kinds stay where they are.
                    XElement portInterfaceMappingsElement = element.ElementNamed("PORT-INTERFACE-MAPPINGS");
                    if (portInterfaceMappingsElement != null)
                    {
                        foreach (XElement portInterfaceMapping in portInterfaceMappingsElement.ElementsNamed("SERVICE-INTERFACE-MAPPING"))
                        {
                            // Registered before anything moves, so the mapper sees the mapping at
                            // its original place.
                            referenceMapper.RegisterElement(portInterfaceMapping);
                            RegisterChange(ChangeType.NonBreaking);
                            XElement newPortInterfaceMappingSetElement = new XElement(XName.Get("SERVICE-INTERFACE-MAPPING-SET", element.Name.NamespaceName));
                            // The new set starts with the mapping's own short name.
                            // AssignUniqueShortName is then given the original set's grandparent
                            // and ServiceInterfaceMappingSet as its name base.
                            XElement shortNameElement = new XElement(XName.Get("SHORT-NAME", element.Name.NamespaceName), portInterfaceMapping.ElementNamed("SHORT-NAME").Value);
                            newPortInterfaceMappingSetElement.Add(shortNameElement);
                            AssignUniqueShortName(newPortInterfaceMappingSetElement, element.Parent.Parent, "ServiceInterfaceMappingSet");
                            element.Parent.Add(newPortInterfaceMappingSetElement);
                            // A VARIATION-POINT on the mapping moves to the new set, so it now
                            // sits on the set rather than on the mapping inside it.
                            XElement variationPoint = portInterfaceMapping.ElementNamed("VARIATION-POINT");
                            if (variationPoint != null)
                            {
                                variationPoint.Remove();
                                newPortInterfaceMappingSetElement.Add(variationPoint);
                            }
                            XElement serviceInterfaceMappings = new XElement(XName.Get("INTERFACE-MAPPINGS", element.Name.NamespaceName));
                            portInterfaceMapping.Remove();
                            serviceInterfaceMappings.Add(portInterfaceMapping);
                            newPortInterfaceMappingSetElement.Add(serviceInterfaceMappings);

                            // The mapping's subtree is passed to RecurseElements straight after
                            // the move, at its new location.
                            RecurseElements(portInterfaceMapping);
                        }
                    }
                    break;
                case "PORT-PROTOTYPE-PROPS":
                    // An outer PORT-PROTOTYPE-PROPS holding an R-PORT-PROTOTYPE-PROPS is replaced
                    // by that inner element under the outer name; only the first inner element is
                    // taken. Without one, the outer element is dropped through RemoveElement.
                    XElement portPrototypesPropsElement = element.ElementNamed("R-PORT-PROTOTYPE-PROPS");
                    if (portPrototypesPropsElement != null)
                    {
                        portPrototypesPropsElement.Remove();
                        RenameElement(portPrototypesPropsElement, "PORT-PROTOTYPE-PROPS");
                        element.AddAfterSelf(portPrototypesPropsElement);
                        element.Remove();
                        // The promoted element's children are recursed from a copied list, so
                        // changes made by the recursion do not disturb the loop.
                        foreach (var childElement in portPrototypesPropsElement.Elements().ToList())
                        {
                            RecurseElements(childElement);
                        }
                    }
                    else
                    {
                        RemoveElement(element);
                    }
                    break;
                case "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                case "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                    ConvertSecureComPropsRef(element);
                    break;
                case "SOFTWARE-CLUSTER":
                    // DIAGNOSTIC-ADDRESSS is lifted out of DIAGNOSTIC-PROPS to the cluster level,
                    // just before the props element, and then placed by MoveElementUp relative to
                    // DIAGNOSTIC-EXTRACT-REF. The props element is removed either way: through
                    // RemoveElement if other children remain, or with a plain Remove when it is
                    // empty.
                    XElement diagnosticPropsElement = element.ElementNamed("DIAGNOSTIC-PROPS");
                    if (diagnosticPropsElement != null)
                    {
                        XElement diagnosticAddressElement = diagnosticPropsElement.ElementNamed("DIAGNOSTIC-ADDRESSS");
                        if (diagnosticAddressElement != null)
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            diagnosticAddressElement.Remove();
                            diagnosticPropsElement.AddBeforeSelf(diagnosticAddressElement);
                            MoveElementUp(diagnosticAddressElement, "DIAGNOSTIC-EXTRACT-REF");
                        }

                        if (diagnosticPropsElement.Elements().Any())
                        {
                            RemoveElement(diagnosticPropsElement);
                        }
                        else
                        {
                            diagnosticPropsElement.Remove();
                        }
                    }
                    break;
                case "SAFETY-CONDITIONS":
                    // With zero or one child, a single child is renamed SAFETY-POLICY and replaces
                    // the list, while an empty list is left in place. With two or more children,
                    // the list is dropped and true is returned.
                    if (element.Elements().Count() <= 1)
                    {
                        XElement onlyElement = element.Elements().FirstOrDefault();
                        if (onlyElement != null)
                        {
                            RenameElement(onlyElement, "SAFETY-POLICY");
                            onlyElement.Remove();
                            element.AddAfterSelf(onlyElement);
                            element.Remove();
                        }
                    }
                    else
                    {
                        RemoveElement(element);
                        return true;
                    }
                    break;
                case "PARAMETER-IMPLEMENTATION-DATA-TYPE-ELEMENT":
                case "AUTOSAR-VARIABLE-IN-IMPL-DATATYPE":
                    // Checks the context and target data prototype references of these elements
                    // against the abstract and C++ element kinds; the result for each reference is
                    // ignored.
                    foreach (var contextDataPrototypeRefsElement in element.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REFS"))
                    {
                        foreach (var contextDataPrototypeRefElement in contextDataPrototypeRefsElement.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                        {
                            RemoveAbstractIdtElementValues(contextDataPrototypeRefElement);
                        }
                    }
                    foreach (var targetDataPrototypeRefElement in element.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                    {
                        RemoveAbstractIdtElementValues(targetDataPrototypeRefElement);
                    }
                    break;
                case "IMPLEMENTATION-DATA-TYPE-SUB-ELEMENT-REF":
                    // The same checks run one level deeper, inside each
                    // IMPLEMENTATION-DATA-TYPE-ELEMENT child of the sub-element reference.
                    foreach (var implementationDataTypeElement in element.ElementsNamed("IMPLEMENTATION-DATA-TYPE-ELEMENT"))
                    {
                        foreach (var contextDataPrototypeRefsElement in implementationDataTypeElement.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REFS"))
                        {
                            foreach (var contextDataPrototypeRefElement in contextDataPrototypeRefsElement.ElementsNamed("CONTEXT-DATA-PROTOTYPE-REF"))
                            {
                                RemoveAbstractIdtElementValues(contextDataPrototypeRefElement);
                            }
                        }

                        foreach (var targetDataPrototypeRefElement in implementationDataTypeElement.ElementsNamed("TARGET-DATA-PROTOTYPE-REF"))
                        {
                            RemoveAbstractIdtElementValues(targetDataPrototypeRefElement);
                        }
                    }
                    break;
                case "CONTEXT-IMPLEMENTATION-DATA-ELEMENT-REFS":
                    // Each CONTEXT-IMPLEMENTATION-DATA-ELEMENT-REF in the list is checked; the
                    // list itself is kept.
                    foreach (var contextImplementationDataElementRefElement in element.ElementsNamed("CONTEXT-IMPLEMENTATION-DATA-ELEMENT-REF"))
                    {
                        RemoveAbstractIdtElementValues(contextImplementationDataElementRefElement);
                    }
                    break;

                // These are single references, so the check's result is returned directly.
                case "TLV-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF":
                case "TARGET-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF":
                    return RemoveAbstractIdtElementValues(element);
                case "INSTANCE-IN-MEMORY":
                    foreach (var targetRefElement in element.ElementsNamed("TARGET-REF"))
                    {
                        RemoveAbstractIdtElementValues(targetRefElement);
                    }
                    break;
                case "VARIATION-POINT-PROXY":
                    // Uses the data type array rather than the element array, because these
                    // references name a data type.
                    foreach (var implementationDataTypeRefElement in element.ElementsNamed("IMPLEMENTATION-DATA-TYPE-REF"))
                    {
                        RemoveAbstractIdtValues(implementationDataTypeRefElement);
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Handles each direct child of an AR-PACKAGE's ELEMENTS: it renames two types and moves
        /// others into new set elements through MoveToSet. Unmatched types are left alone. The set
        /// and collection names passed here go into the output exactly as written, including
        /// SECURE-COM-PROPSS.
        /// </summary>
        private void ConvertPackageableElement(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "APPLICATION-INTERFACE":
                    // ATTRIBUTES is removed before the rename; EnumValueMapping holds the same
                    // rename, so references follow the element.
                    RemoveElementsNamed(element, "ATTRIBUTES");
                    RenameElement(element, "COMPOSITE-INTERFACE");
                    break;

                case "DIAGNOSTIC-DATA-PORT-MAPPING":
                    // The executable port IREF goes before the rename, matching the
                    // DIAGNOSTIC-DATA-PORT-MAPPING entry in EnumValueMapping.
                    RemoveElementsNamed(element, "P-PORT-PROTOTYPE-IN-EXECUTABLE-IREF");
                    RenameElement(element, "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING");
                    break;
                case "INTERFACE-MAPPING":
                    // Passing false keeps VARIATION-POINT inside the mapping, and it is then moved
                    // to the end of the mapping's children. For example, SHORT-NAME,
                    // VARIATION-POINT, X becomes SHORT-NAME, X, VARIATION-POINT.
                    MoveToSet(element, "INTERFACE-MAPPING-SET", "INTERFACE-MAPPINGS", false);
                    XElement variationPoint = element.ElementNamed("VARIATION-POINT");
                    if (variationPoint != null)
                    {
                        variationPoint.Remove();
                        element.Add(variationPoint);
                    }
                    break;
                case "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING":
                    MoveToSet(element, "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET", "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPINGS", true);
                    break;
                // Each call builds a new set, so two TLS-SECURE-COM-PROPS in one package end up in
                // two separate SECURE-COM-PROPS-SET elements.
                case "SEC-OC-SECURE-COM-PROPS":
                case "TLS-SECURE-COM-PROPS":
                    MoveToSet(element, "SECURE-COM-PROPS-SET", "SECURE-COM-PROPSS", true);
                    break;
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    // TRIGGER-MAPPINGS is removed before the move, so it is not carried into the
                    // set.
                    RemoveElementsNamed(element, "TRIGGER-MAPPINGS");
                    MoveToSet(element, "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET", "SERVICE-INSTANCE-TO-SIGNAL-MAPPINGS", true);
                    break;
                case "SERVICE-INTERFACE-EVENT-MAPPING":
                case "SERVICE-INTERFACE-FIELD-MAPPING":
                case "SERVICE-INTERFACE-METHOD-MAPPING":
                    MoveToSet(element, "SERVICE-INTERFACE-MAPPING-SET", "ELEMENT-MAPPINGS", true);
                    break;
                case "STARTUP-CONFIG":
                    MoveToSet(element, "STARTUP-CONFIG-SET", "STARTUP-CONFIGS", true);
                    break;
                case "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING":
                    RemoveElementsNamed(element, "TRIGGER-REFS");
                    // TRIGGER-REFS is stripped before the element moves into its set under the
                    // MAPPINGS collection.
                    MoveToSet(element, "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET", "MAPPINGS", true);
                    break;
            }
        }

        /// <summary>
        /// The base post-processing runs first and the reference mapping last, so the mapping works
        /// on the tree as those steps leave it, with every registration from MoveToSet already
        /// made.
        /// </summary>
        protected override void PerformPostProcessing()
        {
            base.PerformPostProcessing();
            referenceMapper.PerformMapping(Document);
        }

        /// <summary>
        /// Gathers the three interface-specific IREF children. Exactly one, with no
        /// DATA-PROTOTYPE-IREF present, is renamed DATA-PROTOTYPE-IREF without its S and T
        /// attributes. Any other count, or an existing DATA-PROTOTYPE-IREF, drops every gathered
        /// IREF. For example, a sender-receiver IREF plus a service IREF both go, and zero IREFs
        /// change nothing.
        /// </summary>
        private void ConvertDataPrototypeInPortInterfaceRef(XElement dataPrototypeInPortInterfaceRefElement)
        {
            List<XElement> prototypeInInterface = new List<XElement>();
            prototypeInInterface.AddRange(dataPrototypeInPortInterfaceRefElement.ElementsNamed("DATA-PROTOTYPE-IN-CLIENT-SERVER-INTERFACE-IREF"));
            prototypeInInterface.AddRange(dataPrototypeInPortInterfaceRefElement.ElementsNamed("DATA-PROTOTYPE-IN-SENDER-RECEIVER-INTERFACE-IREF"));
            prototypeInInterface.AddRange(dataPrototypeInPortInterfaceRefElement.ElementsNamed("DATA-PROTOTYPE-IN-SERVICE-INTERFACE-IREF"));

            if (prototypeInInterface.Count == 1 && dataPrototypeInPortInterfaceRefElement.ElementNamed("DATA-PROTOTYPE-IREF") == null)
            {
                XElement singleInIRef = prototypeInInterface[0];
                RemoveAttributesNamed(singleInIRef, "S"); // Absent in 00049
                RemoveAttributesNamed(singleInIRef, "T"); // Absent in 00049
                RenameElement(singleInIRef, "DATA-PROTOTYPE-IREF");
            }
            else
            {
                foreach (XElement onlyExistingElement in prototypeInInterface)
                {
                    RemoveElement(onlyExistingElement);
                }
            }
        }

        /// <summary>
        /// Wraps the first SECURE-COM-PROPS-FOR-TCP-REF and the first SECURE-COM-PROPS-FOR-UDP-REF
        /// each into its plural list at the same position. Each list is inserted after its
        /// reference before the reference is detached, so the anchor is still in the tree. An
        /// element with neither reference is left unchanged and registers no change.
        /// </summary>
        private void ConvertSecureComPropsRef(XElement element)
        {
            XElement sixSecureComPropsRefElement = element.ElementNamed("SECURE-COM-PROPS-FOR-TCP-REF");
            if (sixSecureComPropsRefElement != null)
            {
                RegisterChange(ChangeType.NonBreaking);
                XElement sixSecureComPropsRefsElement = new XElement(XName.Get("SECURE-COM-PROPS-FOR-TCP-REFS", element.Name.NamespaceName));
                sixSecureComPropsRefElement.AddAfterSelf(sixSecureComPropsRefsElement);
                sixSecureComPropsRefElement.Remove();
                sixSecureComPropsRefsElement.Add(sixSecureComPropsRefElement);
            }

            XElement fourSecureComPropsRefElement = element.ElementNamed("SECURE-COM-PROPS-FOR-UDP-REF");
            if (fourSecureComPropsRefElement != null)
            {
                RegisterChange(ChangeType.NonBreaking);
                XElement fourSecureComPropsRefsElement = new XElement(XName.Get("SECURE-COM-PROPS-FOR-UDP-REFS", element.Name.NamespaceName));
                fourSecureComPropsRefElement.AddAfterSelf(fourSecureComPropsRefsElement);
                fourSecureComPropsRefElement.Remove();
                fourSecureComPropsRefsElement.Add(fourSecureComPropsRefElement);
            }
        }

        /// <summary>
        /// Passes through the true or false from RemoveIfDestValueInArray; only the TLV and target
        /// reference case returns it to its own caller.
        /// </summary>
        private bool RemoveAbstractIdtElementValues(XElement reference)
        {
            return RemoveIfDestValueInArray(reference, remove_ABSTRACT_IDT_ELEMENT_TO_IDT_ELEMENT);
        }

        /// <summary>
        /// The data type counterpart of the helper above, used for IMPLEMENTATION-DATA-TYPE-REF.
        /// </summary>
        private bool RemoveAbstractIdtValues(XElement reference)
        {
            return RemoveIfDestValueInArray(reference, remove_ABSTRACT_IDT_TO_IDT);
        }

        /// <summary>
        /// Wraps one package element into a new element named setName. The set copies the element's
        /// SHORT-NAME, can take its VARIATION-POINT, and holds the element inside a collectionName
        /// child. The set goes in right after the element, and the element then moves into the
        /// collection, so the set takes the element's old position. For example,
        /// TLS-SECURE-COM-PROPS named A becomes SECURE-COM-PROPS-SET A, then SECURE-COM-PROPSS,
        /// then TLS-SECURE-COM-PROPS A.
        /// </summary>
        private void MoveToSet(XElement element, string setName, string collectionName, bool moveVariationPoint)
        {
            // Registered while the element is still at its original place.
            referenceMapper.RegisterElement(element);
            RegisterChange(ChangeType.NonBreaking);
            XElement newElementSet = new XElement(XName.Get(setName, element.Name.NamespaceName));
            // The XElement copy constructor duplicates SHORT-NAME, so the set and the moved
            // element both carry the same name.
            newElementSet.Add(new XElement(element.ElementNamed("SHORT-NAME")));
            if (moveVariationPoint)
            {
                var variationPoint = element.ElementNamed("VARIATION-POINT");
                if (variationPoint != null)
                {
                    variationPoint.Remove();
                    newElementSet.Add(variationPoint);
                }
            }
            XElement addToCollectionElement = new XElement(XName.Get(collectionName, newElementSet.Name.NamespaceName));
            newElementSet.Add(addToCollectionElement);
            // Order matters here: inserting the set before detaching the element keeps the
            // position, and detaching the element before adding it to the collection keeps a copy
            // from being inserted.
            element.AddAfterSelf(newElementSet);
            element.Remove();
            addToCollectionElement.Add(element);
        }
    }
}
