/*
 * Rewrites an AUTOSAR XML tree so that it targets the AUTOSAR_00051 schema, working one XElement
 * at a time. The element's local name picks what to drop or rewrite. Two lookup tables drive the
 * generic work: a set of element names to delete, and lists of subtype or enum names that the
 * older schema lacks, grouped by the kind of reference that may point at them. Three hook
 * overrides handle specific cases: they remove child elements, drop references or values naming
 * deleted types, and rewrite a few structures. Each rewrite is reported through RegisterChange as
 * breaking (with a warning that names the element) or non-breaking.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;

/// <summary>
/// The converter keeps no mutable fields of its own; everything it uses is in the read-only table
/// properties below or comes from the base class, which receives the constructor input.
/// </summary>
internal class SchemaConverter00052To00051 : AbstractAutosar4SchemaConverter2
{
    /// <summary>
    /// Overridden as an empty dictionary, so this step supplies no enum-value renames of its own;
    /// deleted values are handled through DeletedEnumValuesMapping instead.
    /// </summary>
    protected override Dictionary<string, string?> EnumValueMapping { get; } = [];

    /// <summary>
    /// Each key names a group of referable types, or a simple enum type (the two keys ending in
    /// --SIMPLE). Its array lists the names in that group that are to be treated as gone. Every key
    /// read in RemoveElementsWithEnumValues is present here. Because lookups use the indexer,
    /// renaming a key without updating its readers throws KeyNotFoundException during conversion.
    /// Example: an EVENT-REF checked against ABSTRACT-EVENT--SUBTYPES-ENUM is compared with the
    /// one-entry array ["BSW-INTERRUPT-EVENT"].
    /// </summary>
    private Dictionary<string, string[]?> DeletedEnumValuesMapping { get; } = new()
    {
        { "ABSTRACT-EVENT--SUBTYPES-ENUM", ["BSW-INTERRUPT-EVENT"] },
        {
            "ABSTRACT-SERVICE-INSTANCE--SUBTYPES-ENUM",
            [ "DDS-CP-CONSUMED-SERVICE-INSTANCE", "DDS-CP-PROVIDED-SERVICE-INSTANCE", "DDS-CP-SERVICE-INSTANCE" ]
        },
        {
            "AR-ELEMENT--SUBTYPES-ENUM",
            [
                "ABSTRACT-CAN-CLUSTER", "APPLICABILITY-INFO-SET", "CAN-CLUSTER", "COM-TRIGGER-GRANT",
                "COMMUNICATION-CLUSTER", "CONTAINER-I-PDU", "DCM-I-PDU", "DDS-CP-CONFIG",
                "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-MAPPING",
                "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE", "DIAGNOSTIC-MULTIPLE-CONDITION-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE", "DIAGNOSTIC-MULTIPLE-EVENT-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE", "DIAGNOSTIC-MULTIPLE-MONITOR-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE", "DIAGNOSTIC-MULTIPLE-RESOURCE-PORT-MAPPING",
                "DIAGNOSTIC-SECURE-CODING-MAPPING", "DIAGNOSTIC-SOVD-BULK-DATA", "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE",
                "DIAGNOSTIC-SOVD-BULK-DATA-PORT-MAPPING", "DIAGNOSTIC-SOVD-CONFIGURATION",
                "DIAGNOSTIC-SOVD-CONFIGURATION-BULK-DATA", "DIAGNOSTIC-SOVD-CONFIGURATION-DATA-IDENTIFIER-MAPPING",
                "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-PARAMETER",
                "DIAGNOSTIC-SOVD-CONFIGURATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOG", "DIAGNOSTIC-SOVD-METHOD",
                "DIAGNOSTIC-SOVD-SERVICE-INSTANCE", "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-UPDATE",
                "DIAGNOSTIC-SOVD-UPDATE-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-PORT-MAPPING", "ETHERNET-CLUSTER",
                "FLEXRAY-CLUSTER", "FUNCTIONAL-CLUSTER-TO-SECURITY-EVENT-DEFINITION-MAPPING",
                "GENERAL-PURPOSE-I-PDU", "GENERAL-PURPOSE-PDU", "GLOBAL-TIME-DOMAIN", "I-PDU", "I-SIGNAL",
                "I-SIGNAL-GROUP", "I-SIGNAL-I-PDU", "IDSM-ABSTRACT-PORT-INTERFACE", "IDSM-CONTEXT-PROVIDER-INTERFACE",
                "IDSM-CONTEXT-PROVIDER-MAPPING", "IDSM-TIMESTAMP-PROVIDER-INTERFACE", "IDSM-TIMESTAMP-PROVIDER-MAPPING",
                "IEEE-1722-TP-AAF-CONNECTION", "IEEE-1722-TP-ACF-CONNECTION", "IEEE-1722-TP-AV-CONNECTION",
                "IEEE-1722-TP-CONNECTION", "IEEE-1722-TP-CRF-CONNECTION", "IEEE-1722-TP-IIDC-CONNECTION",
                "IEEE-1722-TP-RVF-CONNECTION", "IMPOSITION-TIME-DEFINITION-GROUP", "J-1939-CLUSTER",
                "J-1939-DCM-I-PDU", "LIN-CLUSTER", "MACHINE-DESIGN", "MULTIPLEXED-I-PDU", "N-PDU",
                "NETWORK-HANDLE-PORT-MAPPING", "NETWORK-MANAGEMENT-PORT-INTERFACE", "NM-CONFIG",
                "NM-INTERACTS-WITH-SM-MAPPING", "NM-PDU", "PDU", "SECURED-I-PDU", "SM-INTERACTS-WITH-NM-MAPPING",
                "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET", "TTCAN-CLUSTER", "UPLOADABLE-DEPLOYMENT-ELEMENT",
                "UPLOADABLE-DESIGN-ELEMENT", "USER-DEFINED-CLUSTER", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU",
                "XCP-PDU"
            ]
        },
        {
            "ATP-BLUEPRINT--SUBTYPES-ENUM",
            [
                "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE", "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE", "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE",
                "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-INTERFACE",
                "IDSM-ABSTRACT-PORT-INTERFACE", "IDSM-CONTEXT-PROVIDER-INTERFACE", "IDSM-TIMESTAMP-PROVIDER-INTERFACE",
                "IMPOSITION-TIME", "IMPOSITION-TIME-DEFINITION-GROUP", "NETWORK-MANAGEMENT-PORT-INTERFACE"
            ]
        },
        {
            "ATP-BLUEPRINTABLE--SUBTYPES-ENUM",
            [
                "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE", "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE", "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE",
                "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-INTERFACE",
                "IDSM-ABSTRACT-PORT-INTERFACE", "IDSM-CONTEXT-PROVIDER-INTERFACE", "IDSM-TIMESTAMP-PROVIDER-INTERFACE",
                "IMPOSITION-TIME", "IMPOSITION-TIME-DEFINITION-GROUP", "NETWORK-MANAGEMENT-PORT-INTERFACE"
            ]
        },
        {
            "COLLECTABLE-ELEMENT--SUBTYPES-ENUM",
            [
                "UPLOADABLE-DESIGN-ELEMENT", "UPLOADABLE-DEPLOYMENT-ELEMENT", "SM-INTERACTS-WITH-NM-MAPPING",
                "NM-INTERACTS-WITH-SM-MAPPING", "NETWORK-MANAGEMENT-PORT-INTERFACE", "NETWORK-HANDLE-PORT-MAPPING",
                "IMPOSITION-TIME-DEFINITION-GROUP", "IEEE-1722-TP-RVF-CONNECTION", "IEEE-1722-TP-IIDC-CONNECTION",
                "IEEE-1722-TP-CRF-CONNECTION", "IEEE-1722-TP-CONNECTION", "IEEE-1722-TP-CONFIG",
                "IEEE-1722-TP-AV-CONNECTION", "IEEE-1722-TP-ACF-CONNECTION", "IEEE-1722-TP-AAF-CONNECTION",
                "IDSM-TIMESTAMP-PROVIDER-MAPPING", "IDSM-TIMESTAMP-PROVIDER-INTERFACE", "IDSM-CONTEXT-PROVIDER-MAPPING",
                "IDSM-CONTEXT-PROVIDER-INTERFACE", "IDSM-ABSTRACT-PORT-INTERFACE",
                "FUNCTIONAL-CLUSTER-TO-SECURITY-EVENT-DEFINITION-MAPPING", "DIAGNOSTIC-SOVD-UPDATE-PORT-MAPPING",
                "DIAGNOSTIC-SOVD-UPDATE-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE",
                "DIAGNOSTIC-SOVD-SERVICE-INSTANCE", "DIAGNOSTIC-SOVD-METHOD", "DIAGNOSTIC-SOVD-LOG",
                "DIAGNOSTIC-SOVD-CONFIGURATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-CONFIGURATION-PARAMETER",
                "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-DATA-IDENTIFIER-MAPPING",
                "DIAGNOSTIC-SOVD-CONFIGURATION-BULK-DATA", "DIAGNOSTIC-SOVD-CONFIGURATION",
                "DIAGNOSTIC-SOVD-BULK-DATA-PORT-MAPPING", "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE",
                "DIAGNOSTIC-SOVD-BULK-DATA", "DIAGNOSTIC-SECURE-CODING-MAPPING",
                "DIAGNOSTIC-MULTIPLE-RESOURCE-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-MONITOR-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-EVENT-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE",
                "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-MAPPING", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE",
                "DDS-CP-CONFIG", "COM-TRIGGER-GRANT", "APPLICABILITY-INFO-SET"
            ]
        },
        { "DIAGNOSTIC-AUTHENTICATION--SUBTYPES-ENUM", ["DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE"] },
        {
            "DIAGNOSTIC-COMMON-ELEMENT--SUBTYPES-ENUM",
            [
                "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-MAPPING",
                "DIAGNOSTIC-MULTIPLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-EVENT-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-MONITOR-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-RESOURCE-PORT-MAPPING",
                "DIAGNOSTIC-SECURE-CODING-MAPPING", "DIAGNOSTIC-SOVD-BULK-DATA", "DIAGNOSTIC-SOVD-BULK-DATA-PORT-MAPPING",
                "DIAGNOSTIC-SOVD-CONFIGURATION", "DIAGNOSTIC-SOVD-CONFIGURATION-BULK-DATA",
                "DIAGNOSTIC-SOVD-CONFIGURATION-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-SOVD-CONFIGURATION-PARAMETER",
                "DIAGNOSTIC-SOVD-CONFIGURATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOG", "DIAGNOSTIC-SOVD-METHOD",
                "DIAGNOSTIC-SOVD-SERVICE-INSTANCE", "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-PORT-MAPPING",
                "DIAGNOSTIC-SOVD-UPDATE", "DIAGNOSTIC-SOVD-UPDATE-PORT-MAPPING"
            ]
        },
        { "DIAGNOSTIC-SERVICE-INSTANCE--SUBTYPES-ENUM", ["DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE"] },
        { "FIBEX-ELEMENT--SUBTYPES-ENUM", ["IEEE-1722-TP-CONFIG"] },
        { "GRANT--SUBTYPES-ENUM", ["COM-TRIGGER-GRANT"] },
        {
            "IDENTIFIABLE--SUBTYPES-ENUM",
            [
                "APPLICABILITY-INFO-SET", "APPLIED-STANDARD", "BSW-INTERRUPT-EVENT", "COM-TRIGGER-GRANT",
                "COUPLING-ELEMENT-ABSTRACT-DETAILS", "COUPLING-ELEMENT-SWITCH-DETAILS", "COUPLING-PORT-ABSTRACT-SHAPER",
                "COUPLING-PORT-ASYNCHRONOUS-TRAFFIC-SHAPER", "COUPLING-PORT-CREDIT-BASED-SHAPER",
                "CP-SOFTWARE-CLUSTER-TO-APPLICATION-PARTITION-MAPPING", "DDS-CP-CONFIG",
                "DDS-CP-CONSUMED-SERVICE-INSTANCE", "DDS-CP-DOMAIN", "DDS-CP-PARTITION",
                "DDS-CP-PROVIDED-SERVICE-INSTANCE", "DDS-CP-QOS-PROFILE", "DDS-CP-SERVICE-INSTANCE", "DDS-CP-TOPIC",
                "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-EVALUATION",
                "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-MAPPING", "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-EVENT-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-MONITOR-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-RESOURCE-PORT-MAPPING", "DIAGNOSTIC-SECURE-CODING-MAPPING", "DIAGNOSTIC-SOVD-BULK-DATA",
                "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE", "DIAGNOSTIC-SOVD-BULK-DATA-PORT-MAPPING",
                "DIAGNOSTIC-SOVD-CONFIGURATION", "DIAGNOSTIC-SOVD-CONFIGURATION-BULK-DATA",
                "DIAGNOSTIC-SOVD-CONFIGURATION-DATA-IDENTIFIER-MAPPING", "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE",
                "DIAGNOSTIC-SOVD-CONFIGURATION-PARAMETER", "DIAGNOSTIC-SOVD-CONFIGURATION-PORT-MAPPING",
                "DIAGNOSTIC-SOVD-LOG", "DIAGNOSTIC-SOVD-METHOD", "DIAGNOSTIC-SOVD-METHOD-PRIMITIVE",
                "DIAGNOSTIC-SOVD-SERVICE-INSTANCE", "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-UPDATE",
                "DIAGNOSTIC-SOVD-UPDATE-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-PORT-MAPPING",
                "FUNCTIONAL-CLUSTER-TO-SECURITY-EVENT-DEFINITION-MAPPING", "IDSM-ABSTRACT-PORT-INTERFACE",
                "IDSM-CONTEXT-PROVIDER-INTERFACE", "IDSM-CONTEXT-PROVIDER-MAPPING", "IDSM-TIMESTAMP-PROVIDER-INTERFACE",
                "IDSM-TIMESTAMP-PROVIDER-MAPPING", "IEEE-1722-TP-AAF-CONNECTION", "IEEE-1722-TP-ACF-BUS",
                "IEEE-1722-TP-ACF-BUS-PART", "IEEE-1722-TP-ACF-CAN", "IEEE-1722-TP-ACF-CAN-PART",
                "IEEE-1722-TP-ACF-CONNECTION", "IEEE-1722-TP-ACF-LIN", "IEEE-1722-TP-ACF-LIN-PART",
                "IEEE-1722-TP-AV-CONNECTION", "IEEE-1722-TP-CONFIG", "IEEE-1722-TP-CONNECTION",
                "IEEE-1722-TP-CRF-CONNECTION", "IEEE-1722-TP-IIDC-CONNECTION", "IEEE-1722-TP-RVF-CONNECTION",
                "IMPOSITION-TIME", "IMPOSITION-TIME-DEFINITION-GROUP", "NETWORK-HANDLE-PORT-MAPPING",
                "NETWORK-MANAGEMENT-PORT-INTERFACE", "NM-INTERACTS-WITH-SM-MAPPING", "SM-INTERACTS-WITH-NM-MAPPING",
                "STATE-MANAGEMENT-NM-ACTION-ITEM", "STATE-MANAGEMENT-SLEEP-ACTION-ITEM",
                "SWITCH-ASYNCHRONOUS-TRAFFIC-SHAPER-GROUP-ENTRY", "SWITCH-FLOW-METERING-ENTRY",
                "SWITCH-STREAM-FILTER-ACTION-DEST-PORT-MODIFICATION", "SWITCH-STREAM-FILTER-ENTRY",
                "SWITCH-STREAM-FILTER-RULE", "SWITCH-STREAM-GATE-ENTRY", "SWITCH-STREAM-IDENTIFICATION",
                "SYSTEM-SIGNAL-GROUP-TO-COMMUNICATION-RESOURCE-MAPPING",
                "SYSTEM-SIGNAL-TO-COMMUNICATION-RESOURCE-MAPPING", "UPLOADABLE-DEPLOYMENT-ELEMENT",
                "UPLOADABLE-DESIGN-ELEMENT"
            ]
        },
        {
            "PORT-INTERFACE--SUBTYPES-ENUM",
            [
                "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE", "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE",
                "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE", "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE",
                "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-INTERFACE",
                "IDSM-ABSTRACT-PORT-INTERFACE", "IDSM-CONTEXT-PROVIDER-INTERFACE", "IDSM-TIMESTAMP-PROVIDER-INTERFACE",
                "NETWORK-MANAGEMENT-PORT-INTERFACE"
            ]
        },
        {
            "REFERRABLE--SUBTYPES-ENUM",
            [
                "APPLICABILITY-INFO-SET", "APPLIED-STANDARD", "BSW-INTERRUPT-EVENT", "COM-TRIGGER-GRANT",
                "COUPLING-ELEMENT-ABSTRACT-DETAILS", "COUPLING-ELEMENT-SWITCH-DETAILS", "COUPLING-PORT-ABSTRACT-SHAPER",
                "COUPLING-PORT-ASYNCHRONOUS-TRAFFIC-SHAPER", "COUPLING-PORT-CREDIT-BASED-SHAPER",
                "CP-SOFTWARE-CLUSTER-TO-APPLICATION-PARTITION-MAPPING", "DDS-CP-CONFIG", "DDS-CP-CONSUMED-SERVICE-INSTANCE",
                "DDS-CP-DOMAIN", "DDS-CP-PARTITION", "DDS-CP-PROVIDED-SERVICE-INSTANCE", "DDS-CP-QOS-PROFILE",
                "DDS-CP-SERVICE-INSTANCE", "DDS-CP-TOPIC", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE",
                "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-EVALUATION", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-MAPPING",
                "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE", "DIAGNOSTIC-MULTIPLE-CONDITION-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE", "DIAGNOSTIC-MULTIPLE-EVENT-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE", "DIAGNOSTIC-MULTIPLE-MONITOR-PORT-MAPPING",
                "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE", "DIAGNOSTIC-MULTIPLE-RESOURCE-PORT-MAPPING",
                "DIAGNOSTIC-SECURE-CODING-MAPPING", "DIAGNOSTIC-SOVD-BULK-DATA", "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE",
                "DIAGNOSTIC-SOVD-BULK-DATA-PORT-MAPPING", "DIAGNOSTIC-SOVD-CONFIGURATION",
                "DIAGNOSTIC-SOVD-CONFIGURATION-BULK-DATA", "DIAGNOSTIC-SOVD-CONFIGURATION-DATA-IDENTIFIER-MAPPING",
                "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-PARAMETER",
                "DIAGNOSTIC-SOVD-CONFIGURATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOG", "DIAGNOSTIC-SOVD-METHOD",
                "DIAGNOSTIC-SOVD-METHOD-PRIMITIVE", "DIAGNOSTIC-SOVD-SERVICE-INSTANCE",
                "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE", "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-PORT-MAPPING",
                "DIAGNOSTIC-SOVD-UPDATE", "DIAGNOSTIC-SOVD-UPDATE-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-PORT-MAPPING",
                "FUNCTIONAL-CLUSTER-TO-SECURITY-EVENT-DEFINITION-MAPPING", "IDSM-ABSTRACT-PORT-INTERFACE",
                "IDSM-CONTEXT-PROVIDER-INTERFACE", "IDSM-CONTEXT-PROVIDER-MAPPING", "IDSM-TIMESTAMP-PROVIDER-INTERFACE",
                "IDSM-TIMESTAMP-PROVIDER-MAPPING", "IEEE-1722-TP-AAF-CONNECTION", "IEEE-1722-TP-ACF-BUS",
                "IEEE-1722-TP-ACF-BUS-PART", "IEEE-1722-TP-ACF-CAN", "IEEE-1722-TP-ACF-CAN-PART",
                "IEEE-1722-TP-ACF-CONNECTION", "IEEE-1722-TP-ACF-LIN", "IEEE-1722-TP-ACF-LIN-PART",
                "IEEE-1722-TP-AV-CONNECTION", "IEEE-1722-TP-CONFIG", "IEEE-1722-TP-CONNECTION",
                "IEEE-1722-TP-CRF-CONNECTION", "IEEE-1722-TP-IIDC-CONNECTION", "IEEE-1722-TP-RVF-CONNECTION",
                "IMPOSITION-TIME", "IMPOSITION-TIME-DEFINITION-GROUP", "NETWORK-HANDLE-PORT-MAPPING",
                "NETWORK-MANAGEMENT-PORT-INTERFACE", "NM-INTERACTS-WITH-SM-MAPPING", "SM-INTERACTS-WITH-NM-MAPPING",
                "STATE-MANAGEMENT-NM-ACTION-ITEM", "STATE-MANAGEMENT-SLEEP-ACTION-ITEM",
                "SWITCH-ASYNCHRONOUS-TRAFFIC-SHAPER-GROUP-ENTRY", "SWITCH-FLOW-METERING-ENTRY",
                "SWITCH-STREAM-FILTER-ACTION-DEST-PORT-MODIFICATION", "SWITCH-STREAM-FILTER-ENTRY",
                "SWITCH-STREAM-FILTER-RULE", "SWITCH-STREAM-GATE-ENTRY", "SWITCH-STREAM-IDENTIFICATION",
                "SYSTEM-SIGNAL-GROUP-TO-COMMUNICATION-RESOURCE-MAPPING",
                "SYSTEM-SIGNAL-TO-COMMUNICATION-RESOURCE-MAPPING", "UPLOADABLE-DEPLOYMENT-ELEMENT",
                "UPLOADABLE-DESIGN-ELEMENT"
            ]
        },
        {
            "UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM",
            [
                "ABSTRACT-CAN-CLUSTER", "ABSTRACT-IAM-REMOTE-SUBJECT", "CAN-CLUSTER", "CAN-XL-PROPS", "COM-EVENT-GRANT",
                "COM-FIELD-GRANT", "COM-FIND-SERVICE-GRANT", "COM-GRANT", "COM-METHOD-GRANT", "COM-OFFER-SERVICE-GRANT",
                "COM-TRIGGER-GRANT", "COMMUNICATION-CLUSTER", "CONTAINER-I-PDU", "CRYPTO-SERVICE-CERTIFICATE",
                "CRYPTO-SERVICE-KEY", "CRYPTO-SERVICE-PRIMITIVE", "DCM-I-PDU", "DDS-SECURE-COM-PROPS", "DLT-CONTEXT",
                "DLT-ECU", "DOCUMENTATION", "E-2-E-PROFILE-COMPATIBILITY-PROPS", "E-2-E-PROFILE-CONFIGURATION-SET",
                "ETH-IP-PROPS", "ETH-TCP-IP-ICMP-PROPS", "ETH-TCP-IP-PROPS", "ETHERNET-CLUSTER",
                "ETHERNET-RAW-DATA-STREAM-GRANT", "EXECUTABLE", "FIREWALL-RULE", "FLEXRAY-CLUSTER",
                "FUNCTION-GROUP-SET", "FUNCTIONAL-CLUSTER-TO-SECURITY-EVENT-DEFINITION-MAPPING", "GENERAL-PURPOSE-I-PDU",
                "GENERAL-PURPOSE-PDU", "GLOBAL-TIME-DOMAIN", "GRANT", "I-PDU", "I-SIGNAL", "I-SIGNAL-GROUP",
                "I-SIGNAL-I-PDU", "IDS-COMMON-ELEMENT", "IDS-DESIGN", "IDS-MAPPING", "IDSM-CONTEXT-PROVIDER-MAPPING",
                "IDSM-INSTANCE", "IDSM-PROPERTIES", "IDSM-TIMESTAMP-PROVIDER-MAPPING", "IP-IAM-REMOTE-SUBJECT",
                "IP-SEC-CONFIG-PROPS", "IP-SEC-IAM-REMOTE-SUBJECT", "J-1939-CLUSTER", "J-1939-DCM-I-PDU", "LIN-CLUSTER",
                "LOG-AND-TRACE-MESSAGE-COLLECTION-SET", "MAC-SEC-GLOBAL-KAY-PROPS", "MAC-SEC-PARTICIPANT-SET", "MACHINE",
                "MACHINE-DESIGN", "MODE-DECLARATION-GROUP", "MULTIPLEXED-I-PDU", "N-PDU", "NETWORK-HANDLE-PORT-MAPPING",
                "NM-CONFIG", "NM-INTERACTS-WITH-SM-MAPPING", "NM-PDU", "PDU", "PHM-CONTRIBUTION-TO-MACHINE-MAPPING",
                "RAW-DATA-STREAM-GRANT", "SEC-OC-SECURE-COM-PROPS", "SECURE-COM-PROPS", "SECURED-I-PDU",
                "SECURITY-EVENT-CONTEXT-MAPPING", "SECURITY-EVENT-CONTEXT-MAPPING-APPLICATION",
                "SECURITY-EVENT-CONTEXT-MAPPING-BSW-MODULE", "SECURITY-EVENT-CONTEXT-MAPPING-COMM-CONNECTOR",
                "SECURITY-EVENT-CONTEXT-MAPPING-FUNCTIONAL-CLUSTER", "SECURITY-EVENT-DEFINITION",
                "SECURITY-EVENT-FILTER-CHAIN", "SECURITY-EVENT-REPORT-TO-SECURITY-EVENT-DEFINITION-MAPPING",
                "SERVICE-INSTANCE-TO-SIGNAL-MAPPING", "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
                "SM-INTERACTS-WITH-NM-MAPPING", "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET", "SOFTWARE-CLUSTER",
                "SOFTWARE-PACKAGE", "SOMEIP-DATA-PROTOTYPE-TRANSFORMATION-PROPS", "SOMEIP-REMOTE-MULTICAST-CONFIG",
                "SOMEIP-REMOTE-UNICAST-CONFIG", "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG",
                "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG", "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG",
                "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG", "STARTUP-CONFIG", "STATE-DEPENDENT-FIREWALL", "SYSTEM",
                "TLS-IAM-REMOTE-SUBJECT", "TLS-SECURE-COM-PROPS", "TLV-DATA-ID-DEFINITION-SET", "TRANSFORMATION-PROPS-SET",
                "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING", "TTCAN-CLUSTER", "UPLOADABLE-DEPLOYMENT-ELEMENT",
                "UPLOADABLE-DESIGN-ELEMENT", "USER-DEFINED-CLUSTER", "USER-DEFINED-I-PDU", "USER-DEFINED-PDU",
                "VEHICLE-PACKAGE", "XCP-PDU"
            ]
        },
        { "DATA-TYPE-POLICY-ENUM--SIMPLE", ["DDS-SERVICE", "DDS-SIGNAL"] },
        { "DIAGNOSTIC-DENOMINATOR-CONDITION-ENUM--SIMPLE", ["EVAPPURGEFLOW"] }
    };

    /// <summary>
    /// Local element names handed to the base class as a set, so duplicates collapse and lookups
    /// use the default ordinal, case-sensitive string comparison. The set mixes top-level element
    /// kinds, such as COM-TRIGGER-GRANT, with child property names, such as MAX-SLOTS-PER-CYCLE or
    /// DIAGNOSTIC-ADDRESSES. Any element with such a name is a candidate regardless of its parent.
    /// </summary>
    protected override HashSet<string> ElementNamesToRemove { get; } =
    [
        "APPLICABILITY-INFO-SET", "COM-TRIGGER-GRANT", "DDS-CP-CONFIG", "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE",
        "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE-MAPPING", "DIAGNOSTIC-MULTIPLE-CONDITION-INTERFACE",
        "DIAGNOSTIC-MULTIPLE-CONDITION-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-EVENT-INTERFACE",
        "DIAGNOSTIC-MULTIPLE-EVENT-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-MONITOR-INTERFACE",
        "DIAGNOSTIC-MULTIPLE-MONITOR-PORT-MAPPING", "DIAGNOSTIC-MULTIPLE-RESOURCE-INTERFACE",
        "DIAGNOSTIC-MULTIPLE-RESOURCE-PORT-MAPPING", "DIAGNOSTIC-SECURE-CODING-MAPPING", "DIAGNOSTIC-SOVD-BULK-DATA",
        "DIAGNOSTIC-SOVD-BULK-DATA-INTERFACE", "DIAGNOSTIC-SOVD-BULK-DATA-PORT-MAPPING",
        "DIAGNOSTIC-SOVD-CONFIGURATION-BULK-DATA", "DIAGNOSTIC-SOVD-CONFIGURATION-DATA-IDENTIFIER-MAPPING",
        "DIAGNOSTIC-SOVD-CONFIGURATION-INTERFACE", "DIAGNOSTIC-SOVD-CONFIGURATION-PARAMETER",
        "DIAGNOSTIC-SOVD-CONFIGURATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOG", "DIAGNOSTIC-SOVD-METHOD",
        "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-INTERFACE", "DIAGNOSTIC-SOVD-SERVICE-VALIDATION-PORT-MAPPING",
        "DIAGNOSTIC-SOVD-UPDATE", "DIAGNOSTIC-SOVD-UPDATE-INTERFACE", "DIAGNOSTIC-SOVD-UPDATE-PORT-MAPPING",
        "FUNCTIONAL-CLUSTER-TO-SECURITY-EVENT-DEFINITION-MAPPING", "IDSM-CONTEXT-PROVIDER-INTERFACE",
        "IDSM-CONTEXT-PROVIDER-MAPPING", "IDSM-TIMESTAMP-PROVIDER-INTERFACE", "IDSM-TIMESTAMP-PROVIDER-MAPPING",
        "IEEE-1722-TP-AAF-CONNECTION", "IEEE-1722-TP-ACF-CONNECTION", "IEEE-1722-TP-CONFIG",
        "IEEE-1722-TP-CRF-CONNECTION", "IEEE-1722-TP-IIDC-CONNECTION", "IEEE-1722-TP-RVF-CONNECTION",
        "IMPOSITION-TIME-DEFINITION-GROUP", "NETWORK-HANDLE-PORT-MAPPING", "NETWORK-MANAGEMENT-PORT-INTERFACE",
        "NM-INTERACTS-WITH-SM-MAPPING", "SM-INTERACTS-WITH-NM-MAPPING", "BSW-INTERRUPT-EVENT", "MIRRORING-PROTOCOL",
        "PHYSICAL-DIMENSION-MAPPING-REF", "A-2-L-DISPLAY-TEXT", "ALLOWED-SERVICE-PROVIDERS",
        "COUPLING-ELEMENT-DETAILS", "SHAPER", "SOFTWARE-CLUSTER-TO-APPLICATION-PARTITION-MAPPING",
        "AUTHENTICATION-ENABLED", "ALL-PHYSICAL-CHANNELS", "SPECIFIC-PHYSICAL-CHANNEL-REF",
        "SUB-NODE-PHYSICAL-CHANNEL-REF", "DIAGNOSTIC-ADDRESSES", "RESET-PENDING-BIT-ON-OVERFLOW", 
        "SOVD-VALIDATION-ORDER-REFS", "S-3-SERVER-TIMEOUT", "CHANNEL-SYNCHRONOUS-WAKEUP",
        "LET-DATA-EXCHANGE-PARADIGM", "MAX-CYCLE-REPETITIONS", "MAX-SLOTS-PER-CYCLE", "GLOBAL-TIME-PORT-ROLE",
        "GLOBAL-TIME-TX-PERIOD", "TRACE-SWITCH-CONFIGURATIONS", "MATCHING-EGRESS-RULE-REFS",
        "MATCHING-INGRESS-RULE-REFS", "CONTRACT-VERSION", "HOLD-OVER-TIME", "FUNCTION-NAMES",
        "PACKAGING-PIN-NAME", "DDS-QOS-PROFILE-REF", "USES-DYNAMIC-ADDRESSING", "ADDRESS-CONFIGURATION-CAPABILITY",
        "OS-ARTI-ADAPTER-LAUNCH-BEHAVIOR", "PREVIOUS-CONTRACT-VERSION", "ALLOWED-SERVICE-CONSUMERS",
        "DDS-CP-CONSUMED-SERVICE-INSTANCE", "DDS-CP-PROVIDED-SERVICE-INSTANCE", "REQUIRED-DESIGN-ELEMENT-REFS",
        "EVENT-RECEPTION-DEFAULT-VALUE", "PERMISSION-TO-CREATE-CHILD-PROCESS", "FIREWALL-STATE-MODE-DECLARATION-REFS",
        "STATE-MANAGEMENT-NM-ACTION-ITEM", "STATE-MANAGEMENT-SLEEP-ACTION-ITEM", "OVERRIDE-INITIAL-STATE-IREF",
        "START-STATE-MACHINE-REF", "STOP-STATE-MACHINE-REF", "DDS-I-SIGNAL-TO-TOPIC-MAPPINGS",
        "SOFTWARE-CLUSTER-TO-APPLICATION-PARTITION-MAPPINGS", "SYSTEM-SIGNAL-GROUP-TO-COM-RESOURCE-MAPPINGS",
        "SYSTEM-SIGNAL-TO-COM-RESOURCE-MAPPINGS", "METHOD-CALL-REFS", "METHOD-RETURN-REFS",
        "MAX-AVAILABLE-PERSISTENCY-STORAGE-SPACE", "DIAGNOSTIC-UDS-SEVERITY-ENUM-VALUE-VARIATION-POINT",
        "MAXIMUM-DURATION-OF-CAMPAIGN", "VIOLATED-SAFETY-CONDITION-BEHAVIOR"
    ];

    /// <summary>
    /// Only forwards the input to the base class; this type adds no construction-time state.
    /// </summary>
    public SchemaConverter00052To00051(SchemaConverterInput input) : base(input)
    {
    }

    /// <summary>
    /// Supplies the schema location that identifies the target schema of this step.
    /// </summary>
    protected override string GetSchemaLocation()
    {
        // Two space-separated tokens: a namespace URI followed by the schema file name. This is
        // the pair form xsi:schemaLocation uses. The file name is what marks the target as release
        // 00051.
        return "http://autosar.org/schema/r4.0 AUTOSAR_00051.xsd";
    }

    /// <summary>
    /// Removes children that exist only in the newer schema, but only under specific parent kinds.
    /// Keying on the parent keeps an unrelated element with the same child name elsewhere
    /// untouched. Element names with no case here are left unchanged.
    /// </summary>
    protected override void RemoveSpecificChildElements(XElement element)
    {
        // Matches on LocalName only, so the namespace of the element does not affect which case
        // runs.
        switch (element.Name.LocalName)
        {
            // Both authentication children are dropped from the conditional diagnostic props; the
            // element itself stays.
            case "DIAGNOSTIC-COMMON-PROPS-CONDITIONAL":
                RemoveElementsNamed(element, "AUTHENTICATION-TIMEOUT");
                RemoveElementsNamed(element, "EXTERNAL-AUTHENTICATIONS");
                break;

            // Only the OBD-DTC-VALUE-3-BYTE child is dropped here. Other parts of the same
            // DIAGNOSTIC-TROUBLE-CODE-UDS element are handled later by the matching case in
            // ComplexConvertElements.
            case "DIAGNOSTIC-TROUBLE-CODE-UDS":
                RemoveElementsNamed(element, "OBD-DTC-VALUE-3-BYTE");
                break;

            // Looks exactly two levels down from the package, at its ELEMENTS lists and then the
            // ECU-INSTANCE entries in them. An ECU-INSTANCE placed anywhere else is not reached by
            // this case.
            case "AR-PACKAGE":
                foreach (var elements in element.ElementsNamed("ELEMENTS"))
                {
                    foreach (var ecu in elements.ElementsNamed("ECU-INSTANCE"))
                    {
                        // Each ECU instance loses its FIREWALL-RULE-REFS children; the instance
                        // itself is kept.
                        RemoveElementsNamed(ecu, "FIREWALL-RULE-REFS");
                    }
                }
                break;

            // Both secure-com references are removed, so neither the TCP nor the UDP variant
            // survives on an endpoint configuration.
            case "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION":
                RemoveElementsNamed(element, "SECURE-COM-PROPS-FOR-TCP-REF");
                RemoveElementsNamed(element, "SECURE-COM-PROPS-FOR-UDP-REF");
                break;

            // These three mapping kinds share one fix: the context-root reference is stripped from
            // each of their PORT-PROTOTYPE-IREF children. The iref itself and its other children
            // stay.
            case "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING":
            case "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING":
            case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
                foreach (var portPrototypeIRef in element.ElementsNamed("PORT-PROTOTYPE-IREF"))
                {
                    RemoveElementsNamed(portPrototypeIRef, "CONTEXT-ROOT-SW-COMPONENT-PROTOTYPE-REF");
                }
                break;

            // VARIATION-POINT children are dropped from all of these deployment and accessor
            // elements. NOTIFIER, GET and SET are matched by name alone, so any element with one
            // of those local names loses its VARIATION-POINT children, whatever its parent.
            case "DDS-EVENT-DEPLOYMENT":
            case "DDS-FIELD-DEPLOYMENT":
            case "SOMEIP-EVENT-DEPLOYMENT":
            case "SOMEIP-FIELD-DEPLOYMENT":
            case "USER-DEFINED-EVENT-DEPLOYMENT":
            case "USER-DEFINED-FIELD-DEPLOYMENT":
            case "NOTIFIER":
            case "GET":
            case "SET":
            case "SOMEIP-METHOD-DEPLOYMENT":
            case "USER-DEFINED-METHOD-DEPLOYMENT":
                RemoveElementsNamed(element, "VARIATION-POINT");
                break;

            // Iterates the children named DIAGNOSTIC-ADDRESSS, exactly as spelled here, and
            // removes the SOFTWARE-CLUSTER-UDS-DIAGNOSTIC-ADDRESS entries inside each one.
            case "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS":
                foreach (var diagnosticAddress in element.ElementsNamed("DIAGNOSTIC-ADDRESSS"))
                {
                    RemoveElementsNamed(diagnosticAddress, "SOFTWARE-CLUSTER-UDS-DIAGNOSTIC-ADDRESS");
                }
                break;
        }
    }

    /// <summary>
    /// Drops references and values that name types or enum literals listed in
    /// DeletedEnumValuesMapping. There are two shapes. A case that matches the reference element
    /// itself returns the helper's result directly. A case that matches a container walks its
    /// reference children, ignores each helper result and falls through to return false. Example: a
    /// CONTAINED-AR-ELEMENT-REF is tested against the AR-ELEMENT list and its outcome is returned,
    /// while an EOC-EVENT-REF only has its EVENT-REF children tested and always yields false.
    /// </summary>
    protected override bool RemoveElementsWithEnumValues(XElement element)
    {
        switch (element.Name.LocalName)
        {
            // The three event-reference cases differ only in the child name they scan (EVENT-REF,
            // SOURCE-EVENT-REF, TARGET-EVENT-REF). All test against the one deleted event subtype.
            case "EOC-EVENT-REF":
                foreach (var eventRef in element.ElementsNamed("EVENT-REF"))
                {
                    RemoveIfDestValueInArray(eventRef, DeletedEnumValuesMapping["ABSTRACT-EVENT--SUBTYPES-ENUM"]);
                }
                break;

            case "SOURCE-EVENT-REFS":
                foreach (var eventRef in element.ElementsNamed("SOURCE-EVENT-REF"))
                {
                    RemoveIfDestValueInArray(eventRef, DeletedEnumValuesMapping["ABSTRACT-EVENT--SUBTYPES-ENUM"]);
                }
                break;

            case "TARGET-EVENT-REFS":
                foreach (var eventRef in element.ElementsNamed("TARGET-EVENT-REF"))
                {
                    RemoveIfDestValueInArray(eventRef, DeletedEnumValuesMapping["ABSTRACT-EVENT--SUBTYPES-ENUM"]);
                }
                break;

            // All six signal-mapping kinds carry a SERVICE-INSTANCE-REFS list. Each
            // SERVICE-INSTANCE-REF in it is tested against the deleted service-instance subtypes.
            case "CLIENT-SERVER-TO-SIGNAL-GROUP-MAPPING":
            case "CLIENT-SERVER-TO-SIGNAL-MAPPING":
            case "SENDER-RECEIVER-COMPOSITE-ELEMENT-TO-SIGNAL-MAPPING":
            case "SENDER-RECEIVER-TO-SIGNAL-GROUP-MAPPING":
            case "SENDER-RECEIVER-TO-SIGNAL-MAPPING":
            case "TRIGGER-TO-SIGNAL-MAPPING":
                foreach (var serviceInstanceRefs in element.ElementsNamed("SERVICE-INSTANCE-REFS"))
                {
                    foreach (var serviceInstanceRef in serviceInstanceRefs.ElementsNamed("SERVICE-INSTANCE-REF"))
                    {
                        RemoveIfDestValueInArray(serviceInstanceRef,
                            DeletedEnumValuesMapping["ABSTRACT-SERVICE-INSTANCE--SUBTYPES-ENUM"]);
                    }
                }
                break;

            // The element is itself the reference, so the helper's boolean is passed straight back
            // to the caller.
            case "CONTAINED-AR-ELEMENT-REF":
            case "REQUIRED-AR-ELEMENT-REF":
                return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["AR-ELEMENT--SUBTYPES-ENUM"]);

            // Blueprint references use the ATP-BLUEPRINT list, while DERIVED-OBJECT-REF below uses
            // ATP-BLUEPRINTABLE. The two arrays currently hold the same names but are looked up
            // separately.
            case "BLUEPRINT-REF":
            case "DERIVED-FROM-BLUEPRINT-REF":
                return RemoveIfDestValueInArray(element,
                    DeletedEnumValuesMapping["ATP-BLUEPRINT--SUBTYPES-ENUM"]);

            case "DERIVED-OBJECT-REF":
                return RemoveIfDestValueInArray(element,
                    DeletedEnumValuesMapping["ATP-BLUEPRINTABLE--SUBTYPES-ENUM"]);

            // Evaluated elements are tested against the collectable-element list, which includes
            // many of the diagnostic, IDSM and IEEE 1722 names also found in ElementNamesToRemove.
            case "EVALUATED-ELEMENT-REF":
                return RemoveIfDestValueInArray(element,
                    DeletedEnumValuesMapping["COLLECTABLE-ELEMENT--SUBTYPES-ENUM"]);

            // Both authentication port mappings test their DIAGNOSTIC-AUTHENTICATION-REF children
            // against the single deleted authentication subtype.
            case "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING":
            case "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING":
                foreach (var authenticationRef in element.ElementsNamed("DIAGNOSTIC-AUTHENTICATION-REF"))
                {
                    RemoveIfDestValueInArray(authenticationRef,
                        DeletedEnumValuesMapping["DIAGNOSTIC-AUTHENTICATION--SUBTYPES-ENUM"]);
                }
                break;

            // A direct reference, so the result is returned; it is tested against the diagnostic
            // common-element list.
            case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                return RemoveIfDestValueInArray(element,
                    DeletedEnumValuesMapping["DIAGNOSTIC-COMMON-ELEMENT--SUBTYPES-ENUM"]);

            // The same DIAGNOSTIC-SERVICE-INSTANCE list is used here and by the two container
            // cases that follow. Only the way the reference is reached differs.
            case "DIAGNOSTIC-SERVICE-INSTANCE-REF":
                return RemoveIfDestValueInArray(element,
                    DeletedEnumValuesMapping["DIAGNOSTIC-SERVICE-INSTANCE--SUBTYPES-ENUM"]);

            // A SERVICE-INSTANCE-REF directly under the software mapping is tested, but the
            // helper's result is not returned.
            case "DIAGNOSTIC-SERVICE-SW-MAPPING":
                foreach (var serviceInstanceRef in element.ElementsNamed("SERVICE-INSTANCE-REF"))
                {
                    RemoveIfDestValueInArray(serviceInstanceRef,
                        DeletedEnumValuesMapping["DIAGNOSTIC-SERVICE-INSTANCE--SUBTYPES-ENUM"]);
                }
                break;

            // Service tables hold their references one level deeper, inside SERVICE-INSTANCE-REFS,
            // so two nested loops are needed.
            case "DIAGNOSTIC-SERVICE-TABLE":
                foreach (var serviceInstanceRefs in element.ElementsNamed("SERVICE-INSTANCE-REFS"))
                {
                    foreach (var serviceInstanceRef in serviceInstanceRefs.ElementsNamed("SERVICE-INSTANCE-REF"))
                    {
                        RemoveIfDestValueInArray(serviceInstanceRef,
                            DeletedEnumValuesMapping["DIAGNOSTIC-SERVICE-INSTANCE--SUBTYPES-ENUM"]);
                    }
                }
                break;

            // Three FIBEX reference names share the FIBEX-ELEMENT list, whose single entry is
            // IEEE-1722-TP-CONFIG.
            case "FIBEX-ELEMENT-REF":
            case "REQUIRED-FIBEX-ELEMENT-REF":
            case "CONTAINED-FIBEX-ELEMENT-REF":
                return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["FIBEX-ELEMENT--SUBTYPES-ENUM"]);

            // Grant references are tested against the one deleted grant subtype,
            // COM-TRIGGER-GRANT.
            case "GRANT-REF":
                return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["GRANT--SUBTYPES-ENUM"]);

            // Alias assignments and documentation contexts keep their own element; only their
            // IDENTIFIABLE-REF children are tested against the identifiable list.
            case "ALIAS-NAME-ASSIGNMENT":
            case "DOCUMENTATION-CONTEXT":
                foreach (var identifiableRef in element.ElementsNamed("IDENTIFIABLE-REF"))
                {
                    RemoveIfDestValueInArray(identifiableRef,
                        DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);
                }
                break;

            // These references point at any identifiable, so the broad IDENTIFIABLE list applies
            // and the result is returned.
            case "SOURCE-ELEMENT-REF":
            case "REPRESENTED-MODEL-ELEMENT-REF":
            case "ELEMENT-REF":
                return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);

            // All interface references, including the TREF variants, are tested against the
            // port-interface list.
            case "INTERFACE-REF":
            case "REQUIRED-INTERFACE-TREF":
            case "PROVIDED-INTERFACE-TREF":
            case "DERIVED-PORT-INTERFACE-REF":
            case "PORT-INTERFACE-BLUEPRINT-REF":
            case "PROVIDED-REQUIRED-INTERFACE-TREF":
                return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["PORT-INTERFACE--SUBTYPES-ENUM"]);

            // Both containers test their PORT-INTERFACE-REF children; the helper results are
            // ignored.
            case "ELEMENT-IN-IMPL-DATATYPE":
            case "PORT-INTERFACE-TO-DATA-TYPE-MAPPING":
                foreach (var portInterfaceRef in element.ElementsNamed("PORT-INTERFACE-REF"))
                {
                    RemoveIfDestValueInArray(portInterfaceRef,
                        DeletedEnumValuesMapping["PORT-INTERFACE--SUBTYPES-ENUM"]);
                }
                break;

            // Unlike the reference cases, these two go through RemoveIfElementValueInArray. That
            // helper is handed the element itself with the REFERRABLE list, rather than a
            // reference to it.
            case "ACL-OBJECT-CLASS":
            case "GLOBAL-ELEMENT":
                return RemoveIfElementValueInArray(element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);

            // Seven reference names share the REFERRABLE list, the broadest one here apart from
            // UPLOADABLE-PACKAGE-ELEMENT.
            case "LC-OBJECT-REF":
            case "FIRST-ELEMENT-REF":
            case "SECOND-ELEMENT-REF":
            case "VALUE-REF":
            case "OBJECT-REF":
            case "SDX-REF":
            case "USE-INSTEAD-REF":
                return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);

            // SDXF and XREF test their REFERRABLE-REF children rather than themselves.
            case "SDXF":
            case "XREF":
                foreach (var referrableRef in element.ElementsNamed("REFERRABLE-REF"))
                {
                    RemoveIfDestValueInArray(referrableRef,
                        DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                }
                break;

            // Package-element references are tested against the UPLOADABLE-PACKAGE-ELEMENT list,
            // which covers grants, PDUs, clusters and many deployment types.
            case "CONTAINED-PACKAGE-ELEMENT-REF":
            case "REQUIRED-PACKAGE-ELEMENT-REF":
                return RemoveIfDestValueInArray(element,
                    DeletedEnumValuesMapping["UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM"]);

            // A simple enum value: DDS-SERVICE and DDS-SIGNAL are the two policy literals listed
            // for removal.
            case "DATA-TYPE-POLICY":
                return RemoveIfElementValueInArray(element,
                    DeletedEnumValuesMapping["DATA-TYPE-POLICY-ENUM--SIMPLE"]);

            // Both denominator elements compare their own value with the single listed literal
            // EVAPPURGEFLOW.
            case "DENOMINATOR-GROUP":
            case "DENOMINATOR-CONDITION":
                return RemoveIfElementValueInArray(element,
                    DeletedEnumValuesMapping["DIAGNOSTIC-DENOMINATOR-CONDITION-ENUM--SIMPLE"]);
        }

        // Reached by every container case and by unmatched names; the result never reflects what
        // the loops removed.
        return false;
    }

    /// <summary>
    /// Handles rewrites that need more than a plain removal: moving items out of lists, capping
    /// list lengths, validating values against patterns, renaming an element, and normalising text.
    /// Cases that return pass on the helper's result; all other cases end with false.
    /// </summary>
    protected override bool ComplexConvertElements(XElement element)
    {
        switch (element.Name.LocalName)
        {
            // The list wrapper is handed to MoveOutOfList, which is given the list-item name and a
            // second name, STATE-DEPENDENT-FIREWALL-REF.
            case "STATE-DEP-FIREWALL-REFS":
                return MoveOutOfList(element, "STATE-DEP-FIREWALL-REF", "STATE-DEPENDENT-FIREWALL-REF");

            // Caps the BYTE-VALUES lists inside a data dump entry at five items. Example: a list
            // with 6 BYTE-VALUE children is removed whole with a breaking warning, while one with
            // 5 stays. The result is ignored, so this case returns false.
            case "DATA-DUMP-ENTRY":
                RemoveListIfItHasTooManyChildElements(element, "BYTE-VALUES", "BYTE-VALUE", 5);
                break;

            // Same pattern as the firewall case: AUTH-ROLE-REF items are passed with the name
            // AUTHENTICATION-ROLE-REF.
            case "AUTH-ROLE-REFS":
                return MoveOutOfList(element, "AUTH-ROLE-REF", "AUTHENTICATION-ROLE-REF");

            case "DIAGNOSTIC-TROUBLE-CODE-UDS":
                // The pattern lists the four boolean spellings. The attributes are stripped only
                // when RemoveElementIfNoMatch returns false, so an element it removes is never
                // touched afterwards.
                foreach (var consider in element.ElementsNamed("CONSIDER-PTO-STATUS"))
                {
                    if (!RemoveElementIfNoMatch(consider, "0|1|true|false"))
                    {
                        RemoveAttributesNamed(consider, "BINDING-TIME");
                        RemoveAttributesNamed(consider, "BLUEPRINT-VALUE");
                        RemoveAttributesNamed(consider, "SD");
                        RemoveAttributesNamed(consider, "SHORT-LABEL");
                    }
                }

                // A readiness-group list is collapsed into its single entry, or else dropped. It
                // is kept only when it has exactly one EVENT-OBD-READINESS-GROUP item, that item
                // has an inner EVENT-OBD-READINESS-GROUP, and the item has no VARIATION-POINT.
                // Example: a list with two items, or one item carrying a VARIATION-POINT, goes
                // through RemoveElement.
                foreach (var eventReadinessGroups in element.ElementsNamed("EVENT-READINESS-GROUPS"))
                {
                    var eventObdReadinessGroups = eventReadinessGroups.ElementsNamed("EVENT-OBD-READINESS-GROUP");
                    if (eventObdReadinessGroups.Count == 1 &&
                        eventObdReadinessGroups[0].ElementNamed("EVENT-OBD-READINESS-GROUP") != null &&
                        eventObdReadinessGroups[0].ElementNamed("VARIATION-POINT") == null)
                    {
                        // The non-breaking change is recorded before the inner element replaces
                        // its list.
                        RegisterChange(ChangeType.NonBreaking);
                        // The inner element is fetched again; the condition above already required
                        // it to exist, so the null check is a formality.
                        var eventObdReadinessGroup = eventObdReadinessGroups[0].ElementNamed("EVENT-OBD-READINESS-GROUP");
                        if (eventObdReadinessGroup != null)
                        {
                            // Detaching first makes AddBeforeSelf move this same node. In LINQ to
                            // XML, adding an element that still has a parent adds a clone instead.
                            // Inserting before the list, and then removing the list, leaves the
                            // inner element at the list's old position among its siblings.
                            eventObdReadinessGroup.Remove();
                            eventReadinessGroups.AddBeforeSelf(eventObdReadinessGroup);
                            eventReadinessGroups.Remove();
                        }
                    }
                    else
                    {
                        RemoveElement(eventReadinessGroups);
                    }
                }

                foreach (var function in element.ElementsNamed("FUNCTIONAL-UNIT"))
                {
                    // Accepted forms are 0, decimal with an optional plus and no leading zero, 0x
                    // or 0X hex, 0b or 0B binary, and leading-zero octal. Example: "0x1F" and
                    // "+12" are in the pattern; "-3" and "1.5" are not. Attributes are stripped
                    // only when the element is kept.
                    if (!RemoveElementIfNoMatch(function, "0|[\\+]?[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]+"))
                    {
                        RemoveAttributesNamed(function, "BINDING-TIME");
                        RemoveAttributesNamed(function, "BLUEPRINT-VALUE");
                        RemoveAttributesNamed(function, "SD");
                        RemoveAttributesNamed(function, "SHORT-LABEL");
                    }
                }

                // Severity must be one of the four listed literals. A kept value loses two more
                // attributes than the other two checks, BASE and ENUM-TABLE.
                foreach (var severity in element.ElementsNamed("SEVERITY"))
                {
                    if (!RemoveElementIfNoMatch(severity,
                            "CHECK-AT-NEXT-HALT|IMMEDIATELY|MAINTENANCE-ONLY|NO-SEVERITY"))
                    {
                        RemoveAttributesNamed(severity, "BINDING-TIME");
                        RemoveAttributesNamed(severity, "BLUEPRINT-VALUE");
                        RemoveAttributesNamed(severity, "SD");
                        RemoveAttributesNamed(severity, "SHORT-LABEL");
                        RemoveAttributesNamed(severity, "BASE");
                        RemoveAttributesNamed(severity, "ENUM-TABLE");
                    }
                }

                break;

            case "FREE-FORMAT":
                // Free-format byte lists are capped at eight items. Example: 9 BYTE-VALUE children
                // remove the whole BYTE-VALUES list; 8 keep it.
                RemoveListIfItHasTooManyChildElements(element, "BYTE-VALUES", "BYTE-VALUE", 8);
                break;

            case "TCP-IP-NDP-DELAY-FIRST-PROBE-TIME-VALUE":
                // Only a whole, non-negative number survives under the older element name.
                // Example: "3.0" is written out as "3". Values like "2.5", "-1" or non-numeric
                // text are dropped with a breaking-change warning instead. Parsing is
                // culture-invariant, so the decimal separator is always a dot on every machine.
                if (double.TryParse(element.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) && value >= 0 && value % 1 == 0)
                {
                    // If parsing yields infinity, infinity % 1 is NaN, which fails the
                    // whole-number test and takes the breaking branch instead.
                    RegisterChange(ChangeType.NonBreaking);
                    // The replacement is built in the original element's namespace so it stays in
                    // the document's namespace. Adding it after the original, then removing the
                    // original, keeps its position. "F0" adds no rounding here because the value
                    // is already whole; 1e20 becomes "100000000000000000000".
                    element.AddAfterSelf(new XElement(XName.Get("TCP-IP-NDP-DELAY-FIRST-PROBE-TIME", element.Name.NamespaceName))
                    {
                        Value = value.ToString("F0", CultureInfo.InvariantCulture)
                    });
                    element.Remove();
                }
                else
                {
                    // The warning names the element, its parent and the raw text, so the dropped
                    // value can be traced in the output messages.
                    RegisterChange(ChangeType.Breaking,
                        AutosarSerializerMessages.SchemaConverterWarningMessage(
                            string.Format(
                                Resources.MessageRemoved0ElementFrom1ElementValue2IsNotPositiveInteger,
                                element.Name.LocalName, element.Parent.Name.LocalName, element.Value),
                            element));
                    // Removal happens in both branches, so no element with the old name is left
                    // behind.
                    element.Remove();
                }

                break;

            case "OPERATION-IREFS":
                // Here the element is the list itself, so the three-argument private overload is
                // chosen. More than two OPERATION-IREF children removes it and returns true.
                return RemoveListIfItHasTooManyChildElements(element, "OPERATION-IREF", 2);

            case "DATA-ELEMENT-IREFS":
                // Same rule as OPERATION-IREFS: three or more DATA-ELEMENT-IREF items remove the
                // list and return true.
                return RemoveListIfItHasTooManyChildElements(element, "DATA-ELEMENT-IREF", 2);

            // Addresses in the three binary-manifest kinds are lower-cased, e.g. "0xABCD" becomes
            // "0xabcd". The invariant culture keeps the result the same on every machine. No
            // change is registered for this rewrite.
            case "BINARY-MANIFEST-ITEM":
            case "BINARY-MANIFEST-ITEM-POINTER-VALUE":
            case "BINARY-MANIFEST-META-DATA-FIELD":
                foreach (var address in element.ElementsNamed("ADDRESS"))
                {
                    address.Value = address.Value.ToLowerInvariant();
                }

                break;
        }

        // Every case that breaks lands here, including those that did modify the tree.
        return false;
    }

    /// <summary>
    /// Applies the limit to each child list named listElementName under the parent. Each list is
    /// judged on its own count, and the per-list results are discarded. The four-argument signature
    /// is what separates this overload from the private one below.
    /// </summary>
    protected void RemoveListIfItHasTooManyChildElements(XElement listParentElement, string listElementName,
        string childElementName, int maxCount)
    {
        // Every matching list is visited, so a parent holding two BYTE-VALUES lists can lose one
        // and keep the other.
        foreach (var list in listParentElement.ElementsNamed(listElementName))
        {
            RemoveListIfItHasTooManyChildElements(list, childElementName, maxCount);
        }
    }

    /// <summary>
    /// Removes a list that holds more than maxCount children with the given name, and reports true
    /// when it does. The comparison is strict: with maxCount 2, two children keep the list and
    /// three remove it.
    /// </summary>
    private bool RemoveListIfItHasTooManyChildElements(XElement listElement, string childElementName, int maxCount)
    {
        if (listElement.ElementsNamed(childElementName).Count > maxCount)
        {
            // The message and its location both read listElement.Parent, so they must be built
            // before Remove, which detaches the element and leaves Parent null. Parent is read
            // with ?. for the message; a null value is formatted as empty text.
            RegisterChange(ChangeType.Breaking,
                AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(
                        Resources
                            .MessageRemoved0ElementFrom1ElementItCannotHaveMoreThan2ChildElementsNamed3,
                        listElement.Name.LocalName, listElement.Parent?.Name.LocalName, maxCount,
                        childElementName),
                    listElement.Parent));
            // The whole list goes, including children below the limit; nothing is trimmed item by
            // item.
            listElement.Remove();
            return true;
        }

        // No change is registered when the count is within the limit.
        return false;
    }
}
