/*
 * Converts an AUTOSAR XML tree from schema 4.1.1 down to schema 4.0.3. It walks every element
 * recursively and deletes, trims or rewrites the content that 4.0.3 cannot hold. For each element,
 * RecurseElements runs four stages in a fixed order: drop the whole element by name, strip named
 * children or attributes, then remove or convert by value, which can end the visit early. After
 * that it rewrites DEST attributes and renames one element, then recurses into a snapshot of the
 * children. Edits made directly in this class are reported through RegisterChange, either as
 * Breaking with a warning message or as NonBreaking with null. The readonly string arrays hold the
 * values that the value stage rejects for each kind of reference. ProcessNumericalValue and
 * ReadAr411PositiveUnlimitedInteger normalise numeric text along the way.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Describes the conversion from schema 4.1.1 to schema 4.0.3.
    /// </summary>
    internal class SchemaConverter411To403 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// The atp blueprint C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[]{"ACL-OBJECT-SET", "ACL-OPERATION", "ACL-PERMISSION", "ACL-ROLE", "BUILD-ACTION", "BUILD-ACTION-ENTITY", "BUILD-ACTION-ENVIRONMENT", "BUILD-ACTION-MANIFEST", "CLIENT-SERVER-INTERFACE-MAPPING", "CONSISTENCY-NEEDS", "KEYWORD-SET", "LIFE-CYCLE-STATE", "LIFE-CYCLE-STATE-DEFINITION-GROUP", "MODE-INTERFACE-MAPPING", "PORT-INTERFACE-MAPPING", "PORT-INTERFACE-MAPPING-SET", "SW-ADDR-METHOD", "TRIGGER-INTERFACE-MAPPING", "VARIABLE-AND-PARAMETER-INTERFACE-MAPPING", "VFB-TIMING" };
        /// <summary>
        /// The atp blueprintable C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[]{"ABSTRACT-PROVIDED-PORT-PROTOTYPE", "ABSTRACT-REQUIRED-PORT-PROTOTYPE", "ACL-OBJECT-SET", "ACL-OPERATION", "ACL-PERMISSION", "ACL-ROLE", "BUILD-ACTION", "BUILD-ACTION-ENTITY", "BUILD-ACTION-ENVIRONMENT", "BUILD-ACTION-MANIFEST", "CLIENT-SERVER-INTERFACE-MAPPING", "CONSISTENCY-NEEDS", "KEYWORD-SET", "LIFE-CYCLE-STATE", "LIFE-CYCLE-STATE-DEFINITION-GROUP", "MODE-INTERFACE-MAPPING", "PR-PORT-PROTOTYPE", "PORT-INTERFACE-MAPPING", "PORT-INTERFACE-MAPPING-SET", "SW-ADDR-METHOD", "TRIGGER-INTERFACE-MAPPING", "VARIABLE-AND-PARAMETER-INTERFACE-MAPPING", "VFB-TIMING" };
        /// <summary>
        /// The atp feature C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = new string[]{"ABSTRACT-PROVIDED-PORT-PROTOTYPE", "ABSTRACT-REQUIRED-PORT-PROTOTYPE", "ASYNCHRONOUS-SERVER-CALL-POINT", "ASYNCHRONOUS-SERVER-CALL-RESULT-POINT", "DATA-PROTOTYPE-GROUP", "IDENT-CAPTION", "INIT-EVENT", "INTERNAL-TRIGGERING-POINT", "MODE-DECLARATION-MAPPING", "MODE-SWITCH-POINT", "MODE-TRANSITION", "PR-PORT-PROTOTYPE", "PARAMETER-ACCESS", "PASS-THROUGH-SW-CONNECTOR", "RUNNABLE-ENTITY-GROUP", "SERVER-CALL-POINT", "SWC-MODE-MANAGER-ERROR-EVENT", "SYNCHRONOUS-SERVER-CALL-POINT", "VARIABLE-ACCESS" };
        /// <summary>
        /// The collectable element C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[]{"ACL-OBJECT-SET", "ACL-OPERATION", "ACL-PERMISSION", "ACL-ROLE", "BUILD-ACTION-MANIFEST", "CONSISTENCY-NEEDS-BLUEPRINT-SET", "COUPLING-ELEMENT", "FM-FEATURE", "FM-FEATURE-MAP", "FM-FEATURE-MODEL", "FM-FEATURE-SELECTION-SET", "J-1939-CLUSTER", "J-1939-DCM-I-PDU", "LIFE-CYCLE-INFO-SET", "LIFE-CYCLE-STATE-DEFINITION-GROUP", "MC-FUNCTION", "MODE-DECLARATION-MAPPING-SET", "PHYSICAL-DIMENSION-MAPPING-SET", "RAPID-PROTOTYPING-SCENARIO", "SERIALIZATION-TECHNOLOGY", "SO-AD-ROUTING-GROUP", "USER-DEFINED-CLUSTER", "VIEW-MAP-SET" };
        /// <summary>
        /// The communication cluster C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_COMMUNICATION_CLUSTER__SUBTYPES_ENUM = new string[]{"J-1939-CLUSTER", "USER-DEFINED-CLUSTER" };
        /// <summary>
        /// The communication connector C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_COMMUNICATION_CONNECTOR__SUBTYPES_ENUM = new string[]{"USER-DEFINED-COMMUNICATION-CONNECTOR" };
        /// <summary>
        /// The communication controller C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_COMMUNICATION_CONTROLLER__SUBTYPES_ENUM = new string[]{"USER-DEFINED-COMMUNICATION-CONTROLLER" };
        /// <summary>
        /// The fibex element C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = new string[]{"COUPLING-ELEMENT", "J-1939-CLUSTER", "J-1939-DCM-I-PDU", "SO-AD-ROUTING-GROUP", "USER-DEFINED-CLUSTER" };
        /// <summary>
        /// The i pdu C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_I_PDU__SUBTYPES_ENUM = new string[]{"J-1939-DCM-I-PDU", "XCP-PDU" };
        /// <summary>
        /// The identifiable C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[]{"ABSTRACT-EVENT", "ABSTRACT-PROVIDED-PORT-PROTOTYPE", "ABSTRACT-REQUIRED-PORT-PROTOTYPE", "ABSTRACT-SERVICE-INSTANCE", "ACL-OBJECT-SET", "ACL-OPERATION", "ACL-PERMISSION", "ACL-ROLE", "APPLICATION-ENDPOINT", "BSW-ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT", "BSW-DATA-RECEIVED-EVENT", "BSW-MODE-MANAGER-ERROR-EVENT", "BSW-OPERATION-INVOKED-EVENT", "BSW-SCHEDULE-EVENT", "BUILD-ACTION", "BUILD-ACTION-ENTITY", "BUILD-ACTION-ENVIRONMENT", "BUILD-ACTION-MANIFEST", "CONSISTENCY-NEEDS", "CONSISTENCY-NEEDS-BLUEPRINT-SET", "CONSUMED-EVENT-GROUP", "CONSUMED-SERVICE-INSTANCE", "COUPLING-ELEMENT", "COUPLING-PORT", "DATA-PROTOTYPE-GROUP", "DIAGNOSTIC-EVENT-INFO-NEEDS", "DO-IP-ACTIVATION-LINE-NEEDS", "DO-IP-GID-NEEDS", "DO-IP-GID-SYNCHRONIZATION-NEEDS", "DO-IP-POWER-MODE-STATUS-NEEDS", "DO-IP-ROUTING-ACTIVATION-AUTHENTICATION-NEEDS", "DO-IP-ROUTING-ACTIVATION-CONFIRMATION-NEEDS", "DO-IP-SERVICE-NEEDS", "EOC-EXECUTABLE-ENTITY-REF-ABSTRACT", "EOC-EXECUTABLE-ENTITY-REF-GROUP", "ECUC-VALIDATION-CONDITION", "FM-ATTRIBUTE-DEF", "FM-FEATURE", "FM-FEATURE-MAP", "FM-FEATURE-MAP-ASSERTION", "FM-FEATURE-MAP-CONDITION", "FM-FEATURE-MAP-ELEMENT", "FM-FEATURE-MODEL", "FM-FEATURE-RELATION", "FM-FEATURE-RESTRICTION", "FM-FEATURE-SELECTION", "FM-FEATURE-SELECTION-SET", "IDENT-CAPTION", "INIT-EVENT", "J-1939-CLUSTER", "J-1939-DCM-I-PDU", "J-1939-NM-CLUSTER", "J-1939-NM-NODE", "LIFE-CYCLE-INFO-SET", "LIFE-CYCLE-STATE", "LIFE-CYCLE-STATE-DEFINITION-GROUP", "MAC-MULTICAST-GROUP", "MC-FUNCTION", "MODE-DECLARATION-MAPPING", "MODE-DECLARATION-MAPPING-SET", "MODE-TRANSITION", "NETWORK-ENDPOINT", "PR-PORT-PROTOTYPE", "PASS-THROUGH-SW-CONNECTOR", "PHYSICAL-DIMENSION-MAPPING-SET", "PROVIDED-SERVICE-INSTANCE", "RAPID-PROTOTYPING-SCENARIO", "RPT-CONTAINER", "RUNNABLE-ENTITY-GROUP", "SERIALIZATION-TECHNOLOGY", "SO-AD-ROUTING-GROUP", "SWC-MODE-MANAGER-ERROR-EVENT", "TD-EVENT-SWC", "TD-EVENT-SWC-INTERNAL-BEHAVIOR-REFERENCE", "TD-EVENT-TRIGGER", "TD-EVENT-VFB-PORT", "TD-EVENT-VFB-REFERENCE", "USER-DEFINED-CLUSTER", "USER-DEFINED-COMMUNICATION-CONNECTOR", "USER-DEFINED-COMMUNICATION-CONTROLLER", "USER-DEFINED-PHYSICAL-CHANNEL", "VIEW-MAP", "VIEW-MAP-SET", "VLAN-CONFIG", "WARNING-INDICATOR-REQUESTED-BIT-NEEDS" };
        /// <summary>
        /// The nm node C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_NM_NODE__SUBTYPES_ENUM = new string[]{"J-1939-NM-NODE" };
        /// <summary>
        /// The pdu C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_PDU__SUBTYPES_ENUM = new string[]{"J-1939-DCM-I-PDU" };
        /// <summary>
        /// The physical channel C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_PHYSICAL_CHANNEL__SUBTYPES_ENUM = new string[]{"USER-DEFINED-PHYSICAL-CHANNEL" };
        /// <summary>
        /// The port prototype C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_PORT_PROTOTYPE__SUBTYPES_ENUM = new string[]{"ABSTRACT-PROVIDED-PORT-PROTOTYPE", "ABSTRACT-REQUIRED-PORT-PROTOTYPE", "PR-PORT-PROTOTYPE" };
        /// <summary>
        /// The rte event C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_RTE_EVENT__SUBTYPES_ENUM = new string[]{"INIT-EVENT", "SWC-MODE-MANAGER-ERROR-EVENT" };
        /// <summary>
        /// The referrable C# subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[]{"ABSTRACT-EVENT", "ABSTRACT-PROVIDED-PORT-PROTOTYPE", "ABSTRACT-REQUIRED-PORT-PROTOTYPE", "ABSTRACT-SERVICE-INSTANCE", "ACL-OBJECT-SET", "ACL-OPERATION", "ACL-PERMISSION", "ACL-ROLE", "APPLICATION-ENDPOINT", "ATP-DEFINITION", "BSW-ASYNCHRONOUS-SERVER-CALL-POINT", "BSW-ASYNCHRONOUS-SERVER-CALL-RESULT-POINT", "BSW-ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT", "BSW-DATA-RECEIVED-EVENT", "BSW-DIRECT-CALL-POINT", "BSW-DISTINGUISHED-PARTITION", "BSW-MODE-MANAGER-ERROR-EVENT", "BSW-MODULE-CALL-POINT", "BSW-MODULE-CLIENT-SERVER-ENTRY", "BSW-OPERATION-INVOKED-EVENT", "BSW-SCHEDULE-EVENT", "BSW-SYNCHRONOUS-SERVER-CALL-POINT", "BSW-VARIABLE-ACCESS", "BUILD-ACTION", "BUILD-ACTION-ENTITY", "BUILD-ACTION-ENVIRONMENT", "BUILD-ACTION-MANIFEST", "CONSISTENCY-NEEDS", "CONSISTENCY-NEEDS-BLUEPRINT-SET", "CONSUMED-EVENT-GROUP", "CONSUMED-SERVICE-INSTANCE", "COUPLING-ELEMENT", "COUPLING-PORT", "DATA-PROTOTYPE-GROUP", "DIAGNOSTIC-EVENT-INFO-NEEDS", "DO-IP-ACTIVATION-LINE-NEEDS", "DO-IP-GID-NEEDS", "DO-IP-GID-SYNCHRONIZATION-NEEDS", "DO-IP-POWER-MODE-STATUS-NEEDS", "DO-IP-ROUTING-ACTIVATION-AUTHENTICATION-NEEDS", "DO-IP-ROUTING-ACTIVATION-CONFIRMATION-NEEDS", "DO-IP-SERVICE-NEEDS", "EOC-EXECUTABLE-ENTITY-REF-ABSTRACT", "EOC-EXECUTABLE-ENTITY-REF-GROUP", "ECUC-VALIDATION-CONDITION", "EVENT-HANDLER", "EXCLUSIVE-AREA-NESTING-ORDER", "EXECUTABLE-ENTITY-ACTIVATION-REASON", "FM-ATTRIBUTE-DEF", "FM-FEATURE", "FM-FEATURE-MAP", "FM-FEATURE-MAP-ASSERTION", "FM-FEATURE-MAP-CONDITION", "FM-FEATURE-MAP-ELEMENT", "FM-FEATURE-MODEL", "FM-FEATURE-RELATION", "FM-FEATURE-RESTRICTION", "FM-FEATURE-SELECTION", "FM-FEATURE-SELECTION-SET", "IDENT-CAPTION", "INIT-EVENT", "J-1939-CLUSTER", "J-1939-DCM-I-PDU", "J-1939-NM-CLUSTER", "J-1939-NM-NODE", "LIFE-CYCLE-INFO-SET", "LIFE-CYCLE-STATE", "LIFE-CYCLE-STATE-DEFINITION-GROUP", "MAC-MULTICAST-GROUP", "MC-FUNCTION", "MODE-DECLARATION-MAPPING", "MODE-DECLARATION-MAPPING-SET", "MODE-TRANSITION", "NETWORK-ENDPOINT", "PR-PORT-PROTOTYPE", "PASS-THROUGH-SW-CONNECTOR", "PHYSICAL-DIMENSION-MAPPING-SET", "PROVIDED-SERVICE-INSTANCE", "RAPID-PROTOTYPING-SCENARIO", "RPT-CONTAINER", "RUNNABLE-ENTITY-GROUP", "SERIALIZATION-TECHNOLOGY", "SO-AD-ROUTING-GROUP", "SOCKET-CONNECTION-BUNDLE", "SWC-MODE-MANAGER-ERROR-EVENT", "TD-EVENT-SWC", "TD-EVENT-SWC-INTERNAL-BEHAVIOR-REFERENCE", "TD-EVENT-TRIGGER", "TD-EVENT-VFB-PORT", "TD-EVENT-VFB-REFERENCE", "TIME-SYNC-SERVER-CONFIGURATION", "USER-DEFINED-CLUSTER", "USER-DEFINED-COMMUNICATION-CONNECTOR", "USER-DEFINED-COMMUNICATION-CONTROLLER", "USER-DEFINED-PHYSICAL-CHANNEL", "VIEW-MAP", "VIEW-MAP-SET", "VLAN-CONFIG", "WARNING-INDICATOR-REQUESTED-BIT-NEEDS" };
        /// <summary>
        /// The timing description event subtyps for AUTOSAR 4.1.1
        /// </summary>
        private readonly string[] new_TIMING_DESCRIPTION_EVENT_SUBTYPES_ENUM = new string[]{"TD-EVENT-SWC", "TD-EVENT-SWC-INTERNAL-BEHAVIOR-REFERENCE", "TD-EVENT-TRIGGER", "TD-EVENT-VFB-PORT", "TD-EVENT-VFB-REFERENCE" };
        /// <summary>
        /// The can tp addressing format type simple for AUTOSAR 4.1.1 
        /// </summary>
        private readonly string[] new_CAN_TP_ADDRESSING_FORMAT_TYPE__SIMPLE = new string[]{"MIXED-29-BIT", "NORMALFIXED" };
        /// <summary>
        /// The td event swc internal behavior type enum simple for AUTOSAR 4.1.1 
        /// </summary>
        private readonly string[] new_TD_EVENT_SWC_INTERNAL_BEHAVIOR_TYPE_ENUM__SIMPLE = new string[]{"RUNNABLE-ENTITY-VARIABLE-ACCESS" };

        /// <summary>
        /// Fallback list for ELEMENT-REF only. It is consulted after
        /// new_IDENTIFIABLE__SUBTYPES_ENUM has not matched, so an ELEMENT-REF is dropped if either
        /// list matches. No other reference kind in this class uses this list. Membership is
        /// checked by linear array search through RemoveIfDestValueInArray, so the order of the
        /// entries does not affect the result.
        /// </summary>
        private readonly string[] invalidElementRefValues = new string[] { "ABSTRACT-CAN-COMMUNICATION-CONNECTOR", "ABSTRACT-CAN-COMMUNICATION-CONTROLLER", "ABSTRACT-CAN-PHYSICAL-CHANNEL", "ABSTRACT-EVENT", "ABSTRACT-PROVIDED-PORT-PROTOTYPE", "ABSTRACT-REQUIRED-PORT-PROTOTYPE", "ABSTRACT-SERVICE-INSTANCE", "ACL-OBJECT-SET", "ACL-OPERATION", "ACL-PERMISSION", "ACL-ROLE", "AGE-CONSTRAINT", "ANALYZED-EXECUTION-TIME", "APPLICATION-ARRAY-ELEMENT", "APPLICATION-COMPOSITE-ELEMENT-DATA-PROTOTYPE", "APPLICATION-ENDPOINT", "APPLICATION-ERROR", "APPLICATION-RECORD-ELEMENT", "ARBITRARY-EVENT-TRIGGERING", "ARGUMENT-DATA-PROTOTYPE", "ASSEMBLY-SW-CONNECTOR", "ASYNCHRONOUS-SERVER-CALL-POINT", "ASYNCHRONOUS-SERVER-CALL-RESULT-POINT", "ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT", "ATP-BLUEPRINT", "ATP-BLUEPRINTABLE", "ATP-CLASSIFIER", "ATP-FEATURE", "ATP-PROTOTYPE", "ATP-STRUCTURE-ELEMENT", "ATP-TYPE", "AUTOSAR-DATA-PROTOTYPE", "AUTOSAR-OPERATION-ARGUMENT-INSTANCE", "AUTOSAR-VARIABLE-INSTANCE", "BACKGROUND-EVENT", "BSW-ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT", "BSW-BACKGROUND-EVENT", "BSW-CALLED-ENTITY", "BSW-DATA-RECEIVED-EVENT", "BSW-DEBUG-INFO", "BSW-EVENT", "BSW-EXTERNAL-TRIGGER-OCCURRED-EVENT", "BSW-INTERNAL-BEHAVIOR", "BSW-INTERNAL-TRIGGER-OCCURRED-EVENT", "BSW-INTERNAL-TRIGGERING-POINT", "BSW-INTERRUPT-ENTITY", "BSW-MGR-NEEDS", "BSW-MODE-MANAGER-ERROR-EVENT", "BSW-MODE-SWITCH-EVENT", "BSW-MODE-SWITCHED-ACK-EVENT", "BSW-MODULE-DEPENDENCY", "BSW-MODULE-ENTITY", "BSW-OPERATION-INVOKED-EVENT", "BSW-SCHEDULABLE-ENTITY", "BSW-SCHEDULE-EVENT", "BSW-TIMING-EVENT", "BUILD-ACTION", "BUILD-ACTION-ENTITY", "BUILD-ACTION-ENVIRONMENT", "BUILD-ACTION-MANIFEST", "BURST-PATTERN-EVENT-TRIGGERING", "CAN-COMMUNICATION-CONNECTOR", "CAN-COMMUNICATION-CONTROLLER", "CAN-FRAME-TRIGGERING", "CAN-NM-CLUSTER", "CAN-NM-NODE", "CAN-PHYSICAL-CHANNEL", "CAN-TP-ADDRESS", "CAN-TP-CHANNEL", "CAN-TP-NODE", "CHAPTER", "CLIENT-SERVER-INTERFACE-MAPPING", "CLIENT-SERVER-OPERATION", "CODE", "COM-MGR-USER-NEEDS", "COMM-CONNECTOR-PORT", "COMMUNICATION-CONNECTOR", "COMMUNICATION-CONTROLLER", "COMPILER", "CONCRETE-PATTERN-EVENT-TRIGGERING", "CONSISTENCY-NEEDS", "CONSISTENCY-NEEDS-BLUEPRINT-SET", "CONSUMED-EVENT-GROUP", "CONSUMED-SERVICE-INSTANCE", "COUPLING-ELEMENT", "COUPLING-PORT", "CRYPTO-SERVICE-NEEDS", "DATA-PROTOTYPE", "DATA-PROTOTYPE-GROUP", "DATA-RECEIVE-ERROR-EVENT", "DATA-RECEIVED-EVENT", "DATA-SEND-COMPLETED-EVENT", "DATA-WRITE-COMPLETED-EVENT", "DELEGATION-SW-CONNECTOR", "DEPENDENCY-ON-ARTIFACT", "DIAG-EVENT-DEBOUNCE-ALGORITHM", "DIAG-EVENT-DEBOUNCE-COUNTER-BASED", "DIAG-EVENT-DEBOUNCE-MONITOR-INTERNAL", "DIAG-EVENT-DEBOUNCE-TIME-BASED", "DIAGNOSTIC-CAPABILITY-ELEMENT", "DIAGNOSTIC-COMMUNICATION-MANAGER-NEEDS", "DIAGNOSTIC-EVENT-INFO-NEEDS", "DIAGNOSTIC-EVENT-MANAGER-NEEDS", "DIAGNOSTIC-EVENT-NEEDS", "DIAGNOSTIC-IO-CONTROL-NEEDS", "DIAGNOSTIC-ROUTINE-NEEDS", "DIAGNOSTIC-VALUE-NEEDS", "DLT-USER-NEEDS", "DO-IP-ACTIVATION-LINE-NEEDS", "DO-IP-GID-NEEDS", "DO-IP-GID-SYNCHRONIZATION-NEEDS", "DO-IP-POWER-MODE-STATUS-NEEDS", "DO-IP-ROUTING-ACTIVATION-AUTHENTICATION-NEEDS", "DO-IP-ROUTING-ACTIVATION-CONFIRMATION-NEEDS", "DO-IP-SERVICE-NEEDS", "ECU-MAPPING", "EOC-EXECUTABLE-ENTITY-REF", "EOC-EXECUTABLE-ENTITY-REF-ABSTRACT", "EOC-EXECUTABLE-ENTITY-REF-GROUP", "ECU-PARTITION", "ECU-STATE-MGR-USER-NEEDS", "ECUC-ABSTRACT-REFERENCE-DEF", "ECUC-ABSTRACT-STRING-PARAM-DEF", "ECUC-ADD-INFO-PARAM-DEF", "ECUC-BOOLEAN-PARAM-DEF", "ECUC-CHOICE-CONTAINER-DEF", "ECUC-CHOICE-REFERENCE-DEF", "ECUC-COMMON-ATTRIBUTES", "ECUC-CONTAINER-DEF", "ECUC-CONTAINER-VALUE", "ECUC-DEFINITION-ELEMENT", "ECUC-ENUMERATION-LITERAL-DEF", "ECUC-ENUMERATION-PARAM-DEF", "ECUC-FLOAT-PARAM-DEF", "ECUC-FOREIGN-REFERENCE-DEF", "ECUC-FUNCTION-NAME-DEF", "ECUC-INSTANCE-REFERENCE-DEF", "ECUC-INTEGER-PARAM-DEF", "ECUC-LINKER-SYMBOL-DEF", "ECUC-MULTILINE-STRING-PARAM-DEF", "ECUC-PARAM-CONF-CONTAINER-DEF", "ECUC-PARAMETER-DEF", "ECUC-QUERY", "ECUC-REFERENCE-DEF", "ECUC-STRING-PARAM-DEF", "ECUC-SYMBOLIC-NAME-REFERENCE-DEF", "ECUC-VALIDATION-CONDITION", "END-TO-END-PROTECTION", "ETHERNET-COMMUNICATION-CONNECTOR", "ETHERNET-COMMUNICATION-CONTROLLER", "ETHERNET-FRAME-TRIGGERING", "ETHERNET-PHYSICAL-CHANNEL", "EVENT-TRIGGERING-CONSTRAINT", "EXCLUSIVE-AREA", "EXECUTABLE-ENTITY", "EXECUTION-ORDER-CONSTRAINT", "EXECUTION-TIME", "EXECUTION-TIME-CONSTRAINT", "EXTERNAL-TRIGGER-OCCURRED-EVENT", "FM-ATTRIBUTE-DEF", "FM-FEATURE", "FM-FEATURE-MAP", "FM-FEATURE-MAP-ASSERTION", "FM-FEATURE-MAP-CONDITION", "FM-FEATURE-MAP-ELEMENT", "FM-FEATURE-MODEL", "FM-FEATURE-RELATION", "FM-FEATURE-RESTRICTION", "FM-FEATURE-SELECTION", "FM-FEATURE-SELECTION-SET", "FLAT-INSTANCE-DESCRIPTOR", "FLEXRAY-AR-TP-NODE", "FLEXRAY-COMMUNICATION-CONNECTOR", "FLEXRAY-COMMUNICATION-CONTROLLER", "FLEXRAY-FRAME-TRIGGERING", "FLEXRAY-NM-CLUSTER", "FLEXRAY-NM-NODE", "FLEXRAY-PHYSICAL-CHANNEL", "FLEXRAY-TP-CONNECTION-CONTROL", "FLEXRAY-TP-NODE", "FLEXRAY-TP-PDU-POOL", "FRAME-PORT", "FRAME-TRIGGERING", "FUNCTION-INHIBITION-NEEDS", "GENERAL-PARAMETER", "HEAP-USAGE", "HW-ATTRIBUTE-DEF", "HW-ATTRIBUTE-LITERAL-DEF", "HW-PIN", "HW-PIN-GROUP", "I-PDU-PORT", "I-SIGNAL-PORT", "I-SIGNAL-TO-I-PDU-MAPPING", "I-SIGNAL-TRIGGERING", "IDENT-CAPTION", "IDENTIFIABLE", "IMPLEMENTATION-DATA-TYPE-ELEMENT", "INIT-EVENT", "INTERNAL-BEHAVIOR", "INTERNAL-TRIGGER-OCCURRED-EVENT", "INTERNAL-TRIGGERING-POINT", "J-1939-CLUSTER", "J-1939-DCM-I-PDU", "J-1939-NM-CLUSTER", "J-1939-NM-NODE", "J-1939-TP-NODE", "KEYWORD", "LATENCY-TIMING-CONSTRAINT", "LIFE-CYCLE-INFO-SET", "LIFE-CYCLE-STATE", "LIFE-CYCLE-STATE-DEFINITION-GROUP", "LIN-COMMUNICATION-CONNECTOR", "LIN-COMMUNICATION-CONTROLLER", "LIN-FRAME-TRIGGERING", "LIN-MASTER", "LIN-PHYSICAL-CHANNEL", "LIN-SCHEDULE-TABLE", "LIN-SLAVE", "LIN-TP-NODE", "LINKER", "LOGIC-ADDRESS", "MAC-MULTICAST-GROUP", "MC-DATA-INSTANCE", "MC-FUNCTION", "MEASURED-EXECUTION-TIME", "MEASURED-HEAP-USAGE", "MEASURED-STACK-USAGE", "MEMORY-SECTION", "MODE-DECLARATION", "MODE-DECLARATION-GROUP-PROTOTYPE", "MODE-DECLARATION-MAPPING", "MODE-DECLARATION-MAPPING-SET", "MODE-INTERFACE-MAPPING", "MODE-SWITCH-POINT", "MODE-SWITCHED-ACK-EVENT", "MODE-TRANSITION", "NETWORK-ENDPOINT", "NM-CLUSTER", "NM-ECU", "NM-NODE", "NV-BLOCK-DESCRIPTOR", "NV-BLOCK-NEEDS", "OBD-CONTROL-SERVICE-NEEDS", "OBD-INFO-SERVICE-NEEDS", "OBD-MONITOR-SERVICE-NEEDS", "OBD-PID-SERVICE-NEEDS", "OBD-RATIO-SERVICE-NEEDS", "OFFSET-TIMING-CONSTRAINT", "OPERATION-INVOKED-EVENT", "P-PORT-PROTOTYPE", "PR-PORT-PROTOTYPE", "PARAMETER-ACCESS", "PARAMETER-DATA-PROTOTYPE", "PASS-THROUGH-SW-CONNECTOR", "PDU-TO-FRAME-MAPPING", "PDU-TRIGGERING", "PER-INSTANCE-MEMORY", "PERIODIC-EVENT-TRIGGERING", "PHYSICAL-CHANNEL", "PHYSICAL-DIMENSION-MAPPING-SET", "PORT-GROUP", "PORT-INTERFACE-MAPPING", "PORT-PROTOTYPE", "PROVIDED-SERVICE-INSTANCE", "R-PORT-PROTOTYPE", "RTE-EVENT", "RAPID-PROTOTYPING-SCENARIO", "RESOURCE-CONSUMPTION", "ROOT-SW-COMPOSITION-PROTOTYPE", "ROUGH-ESTIMATE-HEAP-USAGE", "ROUGH-ESTIMATE-OF-EXECUTION-TIME", "ROUGH-ESTIMATE-STACK-USAGE", "RPT-CONTAINER", "RUNNABLE-ENTITY", "RUNNABLE-ENTITY-GROUP", "SERIALIZATION-TECHNOLOGY", "SERVER-CALL-POINT", "SERVICE-NEEDS", "SIMULATED-EXECUTION-TIME", "SO-AD-ROUTING-GROUP", "SOCKET-ADDRESS", "SPORADIC-EVENT-TRIGGERING", "STACK-USAGE", "SUPERVISED-ENTITY-NEEDS", "SW-COMPONENT-PROTOTYPE", "SW-CONNECTOR", "SW-GENERIC-AXIS-PARAM-TYPE", "SW-SERVICE-ARG", "SWC-INTERNAL-BEHAVIOR", "SWC-MODE-MANAGER-ERROR-EVENT", "SWC-MODE-SWITCH-EVENT", "SWC-SERVICE-DEPENDENCY", "SWC-TO-ECU-MAPPING", "SWC-TO-IMPL-MAPPING", "SYNC-TIME-BASE-MGR-USER-NEEDS", "SYNCHRONIZATION-TIMING-CONSTRAINT", "SYNCHRONOUS-SERVER-CALL-POINT", "SYSTEM-MAPPING", "TD-EVENT-BSW", "TD-EVENT-BSW-INTERNAL-BEHAVIOR", "TD-EVENT-BSW-MODE-DECLARATION", "TD-EVENT-BSW-MODULE", "TD-EVENT-COM", "TD-EVENT-COMPLEX", "TD-EVENT-CYCLE-START", "TD-EVENT-FR-CLUSTER-CYCLE-START", "TD-EVENT-FRAME", "TD-EVENT-I-PDU", "TD-EVENT-I-SIGNAL", "TD-EVENT-MODE-DECLARATION", "TD-EVENT-OPERATION", "TD-EVENT-SWC", "TD-EVENT-SWC-INTERNAL-BEHAVIOR", "TD-EVENT-SWC-INTERNAL-BEHAVIOR-REFERENCE", "TD-EVENT-TT-CAN-CYCLE-START", "TD-EVENT-TRIGGER", "TD-EVENT-VARIABLE-DATA-PROTOTYPE", "TD-EVENT-VFB", "TD-EVENT-VFB-PORT", "TD-EVENT-VFB-REFERENCE", "TIMING-CONSTRAINT", "TIMING-DESCRIPTION", "TIMING-DESCRIPTION-EVENT", "TIMING-DESCRIPTION-EVENT-CHAIN", "TIMING-EVENT", "TOPIC-1", "TP-ADDRESS", "TRIGGER", "TRIGGER-INTERFACE-MAPPING", "TTCAN-COMMUNICATION-CONNECTOR", "TTCAN-COMMUNICATION-CONTROLLER", "TTCAN-PHYSICAL-CHANNEL", "UDP-NM-CLUSTER", "UDP-NM-NODE", "USER-DEFINED-CLUSTER", "USER-DEFINED-COMMUNICATION-CONNECTOR", "USER-DEFINED-COMMUNICATION-CONTROLLER", "USER-DEFINED-PHYSICAL-CHANNEL", "VARIABLE-ACCESS", "VARIABLE-AND-PARAMETER-INTERFACE-MAPPING", "VARIABLE-DATA-PROTOTYPE", "VARIATION-POINT-PROXY", "VIEW-MAP", "VIEW-MAP-SET", "VLAN-CONFIG", "WAIT-POINT", "WARNING-INDICATOR-REQUESTED-BIT-NEEDS", "WORST-CASE-HEAP-USAGE", "WORST-CASE-STACK-USAGE" };
        /// <summary>
        /// Local names of elements that RecurseElements deletes outright, together with their whole
        /// subtree, wherever they occur in the document. The check runs before any other handling,
        /// so a name listed here never reaches the switch stages below, even if a case label for it
        /// exists. The set mixes type element names with plural wrapper and role names such as
        /// PROVIDED-DATAS. Lookup is by local name only, so the namespace is ignored. A repeated
        /// entry in the initializer is simply not added twice, so duplicates have no effect.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string>()
        {
            "ACL-OBJECT-SET",
            "ACL-OPERATION",
            "ACL-PERMISSION",
            "ACL-ROLE",
            "BUILD-ACTION-MANIFEST",
            "CONSISTENCY-NEEDS-BLUEPRINT-SET",
            "COUPLING-ELEMENT",
            "FM-FEATURE",
            "FM-FEATURE-MAP",
            "FM-FEATURE-MODEL",
            "FM-FEATURE-SELECTION-SET",
            "J-1939-CLUSTER",
            "J-1939-DCM-I-PDU",
            "LIFE-CYCLE-INFO-SET",
            "LIFE-CYCLE-STATE-DEFINITION-GROUP",
            "MODE-DECLARATION-MAPPING-SET",
            "PHYSICAL-DIMENSION-MAPPING-SET",
            "RAPID-PROTOTYPING-SCENARIO",
            "SERIALIZATION-TECHNOLOGY",
            "SO-AD-ROUTING-GROUP",
            "USER-DEFINED-CLUSTER",
            "VIEW-MAP-SET",
            "CAN-FD-BAUDRATE",
            "CAN-CONTROLLER-FD-ATTRIBUTES",
            "TYPE-BLUEPRINTS",
            "APPLICATION-RULE-BASED-VALUE-SPECIFICATION",
            "NUMERICAL-RULE-BASED-VALUE-SPECIFICATION",
            "BSW-ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT",
            "BSW-DATA-RECEIVED-EVENT",
            "BSW-MODE-MANAGER-ERROR-EVENT",
            "BSW-OPERATION-INVOKED-EVENT",
            "RECEPTION-POLICYS",
            "DISTINGUISHED-PARTITIONS",
            "TARGET-MODULE-REFS",
            "DIAGNOSTIC-EVENT-INFO-NEEDS",
            "DO-IP-ACTIVATION-LINE-NEEDS",
            "DO-IP-GID-NEEDS",
            "DO-IP-GID-SYNCHRONIZATION-NEEDS",
            "DO-IP-POWER-MODE-STATUS-NEEDS",
            "DO-IP-ROUTING-ACTIVATION-AUTHENTICATION-NEEDS",
            "DO-IP-ROUTING-ACTIVATION-CONFIRMATION-NEEDS",
            "WARNING-INDICATOR-REQUESTED-BIT-NEEDS",
            "PROVIDED-CLIENT-SERVER-ENTRYS",
            "REQUIRED-CLIENT-SERVER-ENTRYS",
            "PROVIDED-DATAS",
            "REQUIRED-DATAS",
            "CALL-POINTS",
            "DATA-RECEIVE-POINTS",
            "CAN-FD-FRAME-SUPPORT",
            "RX-MASK",
            "TX-MASK",
            "ERROR-MAPPINGS",
            "AUTO-COLLECT",
            "ELEMENT-ROLE",
            "SOURCE-ELEMENT-REFS",
            "COLLECTED-INSTANCE-IREFS",
            "SOURCE-INSTANCE-IREFS",
            "USER-DEFINED-PHYSICAL-CHANNEL",
            "PASS-THROUGH-SW-CONNECTOR",
            "INSTANTIATION-RTE-EVENT-PROPSS",
            "EVENT-GROUP-REFS",
            "EVENT-HANDLER-REFS",
            "SERVICE-INSTANCE-REFS",
            "USER-DEFINED-COMMUNICATION-CONTROLLER",
            "USER-DEFINED-COMMUNICATION-CONNECTOR",
            "ECUC-VALIDATION-CONDS",
            "MAX-NO-NEW-OR-REPEATED-DATA",
            "SYNC-COUNTER-INIT",
            "DATA-ID-NIBBLE-OFFSET",
            "COUPLING-PORT-CONNECTIONS",
            "MAC-MULTICAST-GROUPS",
            "NETWORK-ENDPOINT-REFS",
            "COUPLING-PORTS",
            "MAC-UNICAST-ADDRESS",
            "MAXIMUM-TRANSMISSION-UNIT",
            "NETWORK-ENDPOINTS",
            "VLAN",
            "ACTIVATION-REASONS",
            "EXCLUSIVE-AREA-NESTING-ORDER-REFS",
            "REENTRANCY-LEVEL",
            "EOC-EXECUTABLE-ENTITY-REF-GROUP",
            "MINIMUM-MULTICAST-SEPERATION-TIME",
            "CONNECTION-PRIO-PDUS",
            "TRANCEIVER-STANDBY-DELAY",
            "NM-READY-SLEEP-TIME",
            "BUILD-ACTION-MANIFESTS",
            "EXCLUSIVE-AREA-NESTING-ORDERS",
            "BUFFER-RATIO",
            "CANCELLATION",
            "DYNAMIC-BS",
            "MAX-EXP-BS",
            "RETRY",
            "TP-PGS",
            "LIN-SLAVES",
            "MC-DATA-ACCESS-DETAILS",
            "MC-DATA-ASSIGNMENTS",
            "MEM-CLASS-SYMBOL",
            "MODE-MANAGER-ERROR-BEHAVIOR",
            "MODE-TRANSITIONS",
            "MODE-USER-ERROR-BEHAVIOR",
            "MODE-DECLARATION-MAPPING-SET-REF",
            "J-1939-NM-NODE",
            "J-1939-NM-CLUSTER",
            "J-1939-NM-ECU",
            "WRITTEN-READ-NV-DATA",
            "RAM-BLOCK-STATUS-CONTROL",
            "META-DATA-LENGTH",
            "COMPOSITE-NETWORK-REPRESENTATIONS",
            "MAX-NO-NEW-OR-REPEATED-DATA",
            "SYNC-COUNTER-INIT",
            "GLOBAL-IN-PACKAGE-REFS",
            "IMPLEMENTED-IN-REF",
            "CONNECTION-BUNDLES",
            "APPLICATION-ENDPOINT",
            "CLIENT-PORT-REF",
            "ROUTING-GROUP-REFS",
            "CONSISTENCY-NEEDSS",
            "UNIT-GROUP-REFS",
            "PR-PORT-PROTOTYPE",
            "VTF",
            "INIT-EVENT",
            "SWC-MODE-MANAGER-ERROR-EVENT",
            "EVENT-OCCURRENCE-KIND",
            "SCOPE-EVENT-REFS",
            "CALLED-FROM-WITHIN-EXCLUSIVE-AREA-REF",
            "CLIENT-SERVER-TO-SIGNAL-MAPPING",
            "SENDER-RECEIVER-COMPOSITE-ELEMENT-TO-SIGNAL-MAPPING",
            "TRIGGER-TO-SIGNAL-MAPPING",
            "PHYSICAL-PROPS",
            "VARIABLE-ACCESS-REF",
            "TD-EVENT-SWC-INTERNAL-BEHAVIOR-REFERENCE",
            "TD-EVENT-TRIGGER",
            "TD-EVENT-VFB-REFERENCE",
            "POST-BUILD-VALUE-ACCESS-REF",
            "ACTIVATION-REASON-REPRESENTATION-REF",
            "DIRECT-SUCCESSOR-REFS"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="SchemaConverter411To403"/> class.
        /// </summary>
        /// <param name="input">The input.</param>
        public SchemaConverter411To403(SchemaConverterInput input) : base(input)
        {
        }

        /// <summary>
        /// Gets the schema location.
        /// </summary>
        /// <returns>The schema location.</returns>
        protected override string GetSchemaLocation()
        {
            // Returns the namespace URI and the 4.0.3 schema file name separated by one space,
            // which is the pair form that an xsi:schemaLocation value uses. The base class takes
            // this string as the schema location of the converted document.
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-0-3.xsd";
        }

        /// <summary>
        /// Converts the given element and its children in recursive manner
        /// </summary>
        /// <param name="element">The element.</param>
        protected override void RecurseElements(XElement element)
        {
            // Stage one: an element whose local name is in elementNamesToRemove is deleted whole.
            // Because the method returns right after the delete, none of its descendants are
            // visited and none of the later stages run for it.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // Reports a breaking change naming both the removed element and its parent. The
                // parent name must be read here, before Remove, because after Remove the element
                // no longer has a parent.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    String.Format(
                        Resources.MessageRemoved0ElementFrom1Element,
                        element.Name.LocalName,
                        element.Parent.Name.LocalName),
                    element));
                // Detaching the element takes its entire subtree with it. The early return that
                // follows stops the switches below from working on a node that is no longer in the
                // document.
                element.Remove();
                return;
            }

            // Stage two only prunes child elements or attributes that 4.0.3 does not allow under
            // the given parent. No case here returns or sets a flag, so every element also goes on
            // to the value stage and to recursion. Several element names here also appear in the
            // second switch, and both sets of edits apply, in this order.
            switch (element.Name.LocalName)
            {
                case "AR-PACKAGE":
                    {
                        // MC-FUNCTION is pruned only from ELEMENTS containers that sit directly
                        // under an AR-PACKAGE. Nested packages are reached separately, because
                        // recursion visits each AR-PACKAGE on its own.
                        foreach (XElement elements in element.ElementsNamed("ELEMENTS"))
                        {
                            RemoveElementsNamed(elements, "MC-FUNCTION");
                        }

                        break;
                    }
                case "SW-BASE-TYPE":
                    {
                        // The two size children are handled as a pair. MAX-BASE-TYPE-SIZE is
                        // dropped only when BASE-TYPE-SIZE is also present. A base type that
                        // carries only MAX-BASE-TYPE-SIZE keeps it unchanged.
                        if (element.ElementNamed("BASE-TYPE-SIZE") != null)
                        {
                            RemoveElementsNamed(element, "MAX-BASE-TYPE-SIZE");
                        }

                        break;
                    }
                // Instance-reference and prototype elements that lose their VARIATION-POINT child.
                // The IREF names in this group also appear in the second switch, where their
                // TARGET-REF children are then checked against the feature subtypes.
                case "VALUE-IREF":
                case "FEATURE-IREF":
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "ARGUMENT-DATA-PROTOTYPE":
                case "SOURCE-INSTANCE-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "BY-PASS-POINT-IREF":
                case "RPT-AR-HOOK-IREF":
                case "MODE-DECLARATION":
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                case "LOGIC-ADDRESS":
                case "SOCKET-ADDRESS":
                case "SW-SERVICE-ARG":
                case "RETURN-TYPE":
                    {
                        RemoveElementsNamed(element, "VARIATION-POINT");
                        break;
                    }
                // Every listed BSW event kind loses CONTEXT-LIMITATION-REFS. Four of these names
                // are also in elementNamesToRemove, so in practice those four are deleted whole
                // before this switch is reached.
                case "BSW-DATA-RECEIVED-EVENT":
                case "BSW-BACKGROUND-EVENT":
                case "BSW-TIMING-EVENT":
                case "BSW-MODE-SWITCHED-ACK-EVENT":
                case "BSW-OPERATION-INVOKED-EVENT":
                case "BSW-MODE-MANAGER-ERROR-EVENT":
                case "BSW-ASYNCHRONOUS-SERVER-CALL-RETURNS-EVENT":
                case "BSW-EXTERNAL-TRIGGER-OCCURRED-EVENT":
                case "BSW-INTERNAL-TRIGGER-OCCURRED-EVENT":
                case "BSW-MODE-SWITCH-EVENT":
                    {
                        RemoveElementsNamed(element, "CONTEXT-LIMITATION-REFS");
                        break;
                    }
                // BSW executable entities lose their DATA-SEND-POINTS children. The other child
                // elements of these entities stay in place and are converted later through
                // recursion.
                case "BSW-INTERRUPT-ENTITY":
                case "BSW-CALLED-ENTITY":
                case "BSW-SCHEDULABLE-ENTITY":
                    {
                        RemoveElementsNamed(element, "DATA-SEND-POINTS");
                        break;
                    }
                case "CAN-CONTROLLER-CONFIGURATION":
                    {
                        RemoveElementsNamed(element, "PROP-SEG");
                        break;
                    }
                // Mapping elements lose their COMMUNICATION-DIRECTION child. For a mapping name
                // that is also in elementNamesToRemove, the whole element has already been deleted
                // by stage one, so this case does not run for it.
                case "CLIENT-SERVER-TO-SIGNAL-GROUP-MAPPING":
                case "CLIENT-SERVER-TO-SIGNAL-MAPPING":
                case "SENDER-RECEIVER-COMPOSITE-ELEMENT-TO-SIGNAL-MAPPING":
                case "SENDER-RECEIVER-TO-SIGNAL-GROUP-MAPPING":
                case "SENDER-RECEIVER-TO-SIGNAL-MAPPING":
                case "TRIGGER-TO-SIGNAL-MAPPING":
                    {
                        RemoveElementsNamed(element, "COMMUNICATION-DIRECTION");
                        break;
                    }
                // Hardware connectors and DHCP server configurations lose their CATEGORY and
                // ADMIN-DATA children. Their other children are kept and visited later by the
                // recursion step.
                case "HW-ELEMENT-CONNECTOR":
                case "HW-PIN-CONNECTOR":
                case "HW-PIN-GROUP-CONNECTOR":
                case "IPV-4-DHCP-SERVER-CONFIGURATION":
                case "IPV-6-DHCP-SERVER-CONFIGURATION":
                    {
                        RemoveElementsNamed(element, "CATEGORY");
                        RemoveElementsNamed(element, "ADMIN-DATA");
                        break;
                    }
                // Container definitions drop both REQUIRES-INDEX and SCOPE. The parameter and
                // reference definitions below drop only SCOPE.
                case "ECUC-CHOICE-CONTAINER-DEF":
                case "ECUC-PARAM-CONF-CONTAINER-DEF":
                    {
                        RemoveElementsNamed(element, "REQUIRES-INDEX");
                        RemoveElementsNamed(element, "SCOPE");
                        break;
                    }
                case "ECUC-ADD-INFO-PARAM-DEF":
                case "ECUC-ENUMERATION-PARAM-DEF":
                case "ECUC-FOREIGN-REFERENCE-DEF":
                case "ECUC-REFERENCE-DEF":
                case "ECUC-INSTANCE-REFERENCE-DEF":
                case "ECUC-STRING-PARAM-DEF":
                case "ECUC-BOOLEAN-PARAM-DEF":
                case "ECUC-FUNCTION-NAME-DEF":
                case "ECUC-INTEGER-PARAM-DEF":
                case "ECUC-LINKER-SYMBOL-DEF":
                case "ECUC-MULTILINE-STRING-PARAM-DEF":
                case "ECUC-CHOICE-REFERENCE-DEF":
                case "ECUC-MODULE-DEF":
                case "ECUC-SYMBOLIC-NAME-REFERENCE-DEF":
                    {
                        RemoveElementsNamed(element, "SCOPE");
                        break;
                    }
                case "ECUC-FLOAT-PARAM-DEF":
                    {
                        RemoveElementsNamed(element, "SCOPE");
                        // INTERVAL-TYPE is removed as an attribute of the MIN and MAX child
                        // elements. The MIN and MAX elements and their text values stay in the
                        // document. SCOPE is removed from the float definition itself, just before
                        // this step.
                        foreach (XElement max in element.ElementsNamed("MAX"))
                        {
                            RemoveAttributesNamed(max, "INTERVAL-TYPE");
                        }
                        foreach (XElement min in element.ElementsNamed("MIN"))
                        {
                            RemoveAttributesNamed(min, "INTERVAL-TYPE");
                        }
                        break;
                    }
                // A FlexRay AR TP channel loses its MAX-FC-WAIT and N-PDU-REFS children. Each name
                // is removed by its own RemoveElementsNamed call, and both calls run one after the
                // other.
                case "FLEXRAY-AR-TP-CHANNEL":
                    {
                        RemoveElementsNamed(element, "MAX-FC-WAIT");
                        RemoveElementsNamed(element, "N-PDU-REFS");
                        break;
                    }
                case "FLEXRAY-TP-ECU":
                    {
                        RemoveElementsNamed(element, "TRANSMIT-CANCELLATION");
                        break;
                    }
                case "IO-HW-ABSTRACTION-SERVER-ANNOTATION":
                    {
                        RemoveElementsNamed(element, "TRIGGER-REF");
                        break;
                    }
                case "J-1939-TP-CONNECTION":
                    {
                        RemoveElementsNamed(element, "MAX-BS");
                        break;
                    }
                case "MC-DATA-INSTANCE":
                    {
                        RemoveElementsNamed(element, "ROLE");
                        break;
                    }
                case "L-2":
                case "L-1":
                    {
                        RemoveElementsNamed(element, "TRACE-REF");
                        break;
                    }
                case "PER-INSTANCE-MEMORY":
                    {
                        // Only the NAME-PATTERN attribute is removed from each TYPE child of a
                        // per-instance memory. The text of the type reference itself is left as it
                        // is.
                        foreach (XElement type in element.ElementsNamed("TYPE"))
                        {
                            RemoveAttributesNamed(type, "NAME-PATTERN");
                        }

                        break;
                    }
                // Removes the attribute passed as space from SD elements; the element's text
                // content is kept.
                case "SD":
                    {
                        RemoveAttributesNamed(element, "space");
                        break;
                    }
                case "SOCKET-CONNECTION":
                    {
                        // A socket connection loses all six of its descriptive children. These are
                        // the short label, variation point, description, category, introduction
                        // and admin data.
                        RemoveElementsNamed(element, "SHORT-LABEL");
                        RemoveElementsNamed(element, "VARIATION-POINT");
                        RemoveElementsNamed(element, "DESC");
                        RemoveElementsNamed(element, "CATEGORY");
                        RemoveElementsNamed(element, "INTRODUCTION");
                        RemoveElementsNamed(element, "ADMIN-DATA");
                        break;
                    }
                // Timing description events for operations, mode declarations and variable data
                // prototypes lose their PORT-PROTOTYPE-BLUEPRINT-REF child.
                case "TD-EVENT-OPERATION":
                case "TD-EVENT-MODE-DECLARATION":
                case "TD-EVENT-VARIABLE-DATA-PROTOTYPE":
                    {
                        RemoveElementsNamed(element, "PORT-PROTOTYPE-BLUEPRINT-REF");
                        break;
                    }
                // A variation point proxy loses its IMPLEMENTATION-DATA-TYPE-REF and
                // POST-BUILD-VARIANT-CONDITIONS children.
                case "VARIATION-POINT-PROXY":
                    {
                        RemoveElementsNamed(element, "IMPLEMENTATION-DATA-TYPE-REF");
                        RemoveElementsNamed(element, "POST-BUILD-VARIANT-CONDITIONS");
                        break;
                    }
                // Blueprint-style elements lose SHORT-NAME-PATTERN. The interface mapping kinds in
                // the next case also lose VARIATION-POINT.
                case "VFB-TIMING":
                case "PORT-INTERFACE-MAPPING-SET":
                case "SW-ADDR-METHOD":
                case "KEYWORD-SET":
                    {
                        RemoveElementsNamed(element, "SHORT-NAME-PATTERN");
                        break;
                    }
                case "MODE-INTERFACE-MAPPING":
                case "CLIENT-SERVER-INTERFACE-MAPPING":
                case "TRIGGER-INTERFACE-MAPPING":
                case "VARIABLE-AND-PARAMETER-INTERFACE-MAPPING":
                    {
                        RemoveElementsNamed(element, "VARIATION-POINT");
                        RemoveElementsNamed(element, "SHORT-NAME-PATTERN");
                        break;
                    }
                // Timing and PNC mapping elements keep their identity but lose the descriptive
                // children DESC, CATEGORY, INTRODUCTION and ADMIN-DATA.
                case "I-PDU-TIMING":
                case "EVENT-CONTROLLED-TIMING":
                case "CYCLIC-TIMING":
                case "PNC-MAPPING":
                    {
                        RemoveElementsNamed(element, "DESC");
                        RemoveElementsNamed(element, "CATEGORY");
                        RemoveElementsNamed(element, "INTRODUCTION");
                        RemoveElementsNamed(element, "ADMIN-DATA");
                        break;
                    }
                // Each ECUC container value loses its INDEX child. Nested container values get the
                // same treatment when the recursion reaches them.
                case "ECUC-CONTAINER-VALUE":
                    {
                        RemoveElementsNamed(element, "INDEX");
                        break;
                    }
            }

            // Set to true when stage three has removed the current element or replaced it with
            // something else. In that case the DEST rewrites and the recursion into children are
            // both skipped. The loops over child references below leave this flag false even when
            // they remove a child, so the parent is still fully processed.
            bool isValueConverted = false;
            switch (element.Name.LocalName)
            {
                // Single-reference cases pass the element itself to RemoveIfDestValueInArray, each
                // with the subtype array that belongs to that reference role. The helper's boolean
                // result becomes isValueConverted, so a true result ends the visit to this
                // element.
                case "BLUEPRINT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);
                        break;
                    }
                case "DERIVED-OBJECT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                        break;
                    }
                case "CONTEXT-ELEMENT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_ATP_FEATURE__SUBTYPES_ENUM);
                        break;
                    }
                case "BY-PASS-POINT-IREF":
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "FEATURE-IREF":
                case "VALUE-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "RPT-AR-HOOK-IREF":
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                    {
                        // For instance references, each TARGET-REF child is checked against the
                        // feature subtypes. The IREF itself stays in place and is recursed into,
                        // because the helper's result is not stored here.
                        foreach (XElement tref in element.ElementsNamed("TARGET-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_ATP_FEATURE__SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "EVALUATED-ELEMENT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                        break;
                    }
                case "CAN-TP-CONFIG":
                case "LIN-TP-CONFIG":
                case "FLEXRAY-NM-CLUSTER":
                case "FLEXRAY-AR-TP-CONFIG":
                case "J-1939-TP-CONFIG":
                case "CAN-NM-CLUSTER":
                case "UDP-NM-CLUSTER":
                case "J-1939-NM-CLUSTER":
                case "FLEXRAY-TP-CONFIG":
                    {
                        // Every cluster-owned configuration checks its COMMUNICATION-CLUSTER-REF
                        // children against the two cluster kinds that exist only in 4.1.1.
                        // J-1939-NM-CLUSTER is listed here too, but stage one deletes it before
                        // this point.
                        foreach (XElement tref in element.ElementsNamed("COMMUNICATION-CLUSTER-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_COMMUNICATION_CLUSTER__SUBTYPES_ENUM);
                        }
                        break;
                    }
                case "FLEXRAY-TP-NODE":
                    {
                        // For a FlexRay TP node, connector references are nested one level deeper,
                        // under CONNECTOR-REFS. So each CONNECTOR-REF is reached through its
                        // wrapper, unlike the TP nodes in the case further down.
                        foreach (XElement connectorRefs in element.ElementsNamed("CONNECTOR-REFS"))
                        {
                            foreach (XElement tref in connectorRefs.ElementsNamed("CONNECTOR-REF"))
                            {
                                RemoveIfDestValueInArray(tref, new_COMMUNICATION_CONNECTOR__SUBTYPES_ENUM);
                            }
                        }

                        break;
                    }
                case "HW-PORT-MAPPING":
                case "COMMUNICATION-CONNECTOR-REF-CONDITIONAL":
                    {
                        // Hardware port mappings and conditional connector references check their
                        // COMMUNICATION-CONNECTOR-REF children against the user-defined connector
                        // subtype. The parent element itself is kept in every case.
                        foreach (XElement tref in element.ElementsNamed("COMMUNICATION-CONNECTOR-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_COMMUNICATION_CONNECTOR__SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "J-1939-TP-NODE":
                case "CAN-TP-NODE":
                case "LIN-TP-NODE":
                    {
                        // For these TP nodes, CONNECTOR-REF is a direct child of the node. Each
                        // one is checked against the user-defined connector subtype, and the node
                        // itself is never removed here.
                        foreach (XElement tref in element.ElementsNamed("CONNECTOR-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_COMMUNICATION_CONNECTOR__SUBTYPES_ENUM);
                        }

                        break;
                    }
                // Controller references are checked directly against the user-defined controller
                // subtype. A match ends the visit to the reference, which then has no children
                // left to process.
                case "COMM-CONTROLLER-REF":
                case "COMMUNICATION-CONTROLLER-REF":
                case "CONTROLLER-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_COMMUNICATION_CONTROLLER__SUBTYPES_ENUM);
                        break;
                    }
                case "FIBEX-ELEMENT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_FIBEX_ELEMENT__SUBTYPES_ENUM);
                        break;
                    }
                case "REVERSED-TP-SDU-REF":
                case "TP-SDU-REF":
                case "LIN-TP-N-SDU-REF":
                case "DIRECT-TP-SDU-REF":
                    {
                        // Transport SDU references are checked against the I-PDU subtypes.
                        // TD-EVENT-I-PDU, in the next case, applies the same list to its I-PDU-REF
                        // children instead of to itself.
                        isValueConverted = RemoveIfDestValueInArray(element, new_I_PDU__SUBTYPES_ENUM);
                        break;
                    }
                case "TD-EVENT-I-PDU":
                    {
                        foreach (XElement tref in element.ElementsNamed("I-PDU-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_I_PDU__SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "IDENTIFIABLE-REF":
                case "VALUE-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                        break;
                    }
                // Two-stage check. The identifiable subtypes are tried first, and only if that
                // finds nothing is the broader invalidElementRefValues list tried. For example, an
                // ELEMENT-REF whose value is in neither list is kept and then goes on to the DEST
                // stage and to recursion.
                case "ELEMENT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                        if (!isValueConverted)
                        {
                            isValueConverted = RemoveIfDestValueInArray(element, invalidElementRefValues);
                        }

                        break;
                    }
                case "NM-NODE-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_NM_NODE__SUBTYPES_ENUM);
                        break;
                    }
                // PDU-REF itself is checked against new_PDU__SUBTYPES_ENUM. PDU-TRIGGERING, in the
                // next case, applies the same list only to its I-PDU-REF children.
                case "PDU-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_PDU__SUBTYPES_ENUM);
                        break;
                    }
                case "PDU-TRIGGERING":
                    {
                        foreach (XElement tref in element.ElementsNamed("I-PDU-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_PDU__SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "PHYSICAL-CHANNEL-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_PHYSICAL_CHANNEL__SUBTYPES_ENUM);
                        break;
                    }
                // Port references in all their roles are checked against the three port prototype
                // kinds that 4.1.1 adds. A match removes the reference and ends the visit.
                case "PORT-PROTOTYPE-REF":
                case "CONTEXT-PORT-PROTOTYPE-REF":
                case "DERIVED-PORT-PROTOTYPE-REF":
                case "OUTER-PORT-REF":
                case "FAILURE-MONITORING-REF":
                case "PORT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_PORT_PROTOTYPE__SUBTYPES_ENUM);
                        break;
                    }
                case "CLIENT-SERVER-OPERATION-IREF":
                case "MAPPED-OPERATION-IREF":
                    {
                        // Operation instance references keep their own element and check only the
                        // CONTEXT-PORT-REF children against the port prototype subtypes.
                        foreach (XElement tref in element.ElementsNamed("CONTEXT-PORT-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_PORT_PROTOTYPE__SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "SWC-TO-SWC-OPERATION-ARGUMENTS":
                    {
                        // The context port references sit three levels down in this case:
                        // OPERATION-IREFS, then OPERATION-IREF, then CONTEXT-PORT-REF. Each level
                        // is iterated explicitly so that only references on this exact path are
                        // checked.
                        foreach (XElement opirefs in element.ElementsNamed("OPERATION-IREFS"))
                        {
                            foreach (XElement opiref in opirefs.ElementsNamed("OPERATION-IREF"))
                            {
                                foreach (XElement tref in opiref.ElementsNamed("CONTEXT-PORT-REF"))
                                {
                                    RemoveIfDestValueInArray(tref, new_PORT_PROTOTYPE__SUBTYPES_ENUM);
                                }
                            }
                        }

                        break;
                    }
                case "TRIGGER-TO-SIGNAL-MAPPING":
                    {
                        // Trigger mappings check the CONTEXT-PORT-REF inside each TRIGGER-IREF.
                        // This case is reached only if the name is not in elementNamesToRemove,
                        // which it is, so stage one normally deletes the mapping first.
                        foreach (XElement triref in element.ElementsNamed("TRIGGER-IREF"))
                        {
                            foreach (XElement tref in triref.ElementsNamed("CONTEXT-PORT-REF"))
                            {
                                RemoveIfDestValueInArray(tref, new_PORT_PROTOTYPE__SUBTYPES_ENUM);
                            }
                        }

                        break;
                    }
                case "RECEIVER-IREF":
                case "DATA-ELEMENT-IREF":
                case "SENDER-IREF":
                    {
                        foreach (XElement tref in element.ElementsNamed("CONTEXT-PORT-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_PORT_PROTOTYPE__SUBTYPES_ENUM);
                        }

                        break;
                    }
                // References to RTE events are checked against the two event kinds that 4.1.1
                // adds. WAIT-POINT, in the next case, applies the same list to its TRIGGER-REF
                // children.
                case "TARGET-RTE-EVENT-REF":
                case "TARGET-EVENT-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_RTE_EVENT__SUBTYPES_ENUM);
                        break;
                    }
                case "WAIT-POINT":
                    {
                        foreach (XElement tref in element.ElementsNamed("TRIGGER-REF"))
                        {
                            RemoveIfDestValueInArray(tref, new_RTE_EVENT__SUBTYPES_ENUM);
                        }

                        break;
                    }
                // General references to referrables are checked against the full referrable
                // subtype list. This is the widest list used for a single reference, apart from
                // the ELEMENT-REF fallback.
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "OBJECT-REF":
                case "REFERRABLE-REF":
                case "FIRST-ELEMENT-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                    {
                        isValueConverted = RemoveIfDestValueInArray(element, new_REFERRABLE__SUBTYPES_ENUM);
                        break;
                    }
                case "GLOBAL-ELEMENT":
                    {
                        // Unlike the reference cases, this case tests the element's text content
                        // and not an attribute. A GLOBAL-ELEMENT whose text is one of the 4.1.1
                        // referrable subtypes is removed, with a warning that quotes the rejected
                        // value.
                        if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                String.Format(
                                    Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                    element.Name.LocalName,
                                    element.Parent.Name.LocalName,
                                    element.Value),
                                element));
                            element.Remove();
                            isValueConverted = true;
                        }
                        break;
                    }
                case "AGE-CONSTRAINT":
                    {
                        // An age constraint first checks each SCOPE-REF against the timing
                        // description event subtypes. The flag stays false, so the DEST rewrite in
                        // the last switch still runs for this constraint.
                        foreach (XElement scopeRef in element.ElementsNamed("SCOPE-REF"))
                        {
                            RemoveIfDestValueInArray(scopeRef, new_TIMING_DESCRIPTION_EVENT_SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "OFFSET-TIMING-CONSTRAINT":
                    {
                        // An offset timing constraint applies the same check to both ends of the
                        // constraint, first the SOURCE-REF children and then the TARGET-REF
                        // children.
                        foreach (XElement sourceRef in element.ElementsNamed("SOURCE-REF"))
                        {
                            RemoveIfDestValueInArray(sourceRef, new_TIMING_DESCRIPTION_EVENT_SUBTYPES_ENUM);
                        }
                        foreach (XElement targetRef in element.ElementsNamed("TARGET-REF"))
                        {
                            RemoveIfDestValueInArray(targetRef, new_TIMING_DESCRIPTION_EVENT_SUBTYPES_ENUM);
                        }

                        break;
                    }
                case "TRIGGERING-EVENT-REF":
                case "STIMULUS-REF":
                case "RESPONSE-REF":
                case "SCOPE-EVENT-REF":
                case "EVENT-REF":
                    {
                        // Direct event references in timing constraints are checked against the
                        // five timing description event kinds that 4.1.1 adds. A match removes the
                        // reference and ends the visit.
                        isValueConverted = RemoveIfDestValueInArray(element, new_TIMING_DESCRIPTION_EVENT_SUBTYPES_ENUM);
                        break;
                    }
                case "ADDRESSING-FORMAT":
                    {
                        // Text-value check on the addressing format. Only the exact strings in
                        // new_CAN_TP_ADDRESSING_FORMAT_TYPE__SIMPLE cause removal. Any other
                        // format text is left unchanged.
                        if (new_CAN_TP_ADDRESSING_FORMAT_TYPE__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                String.Format(
                                    Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                    element.Name.LocalName,
                                    element.Parent.Name.LocalName,
                                    element.Value),
                                element));
                            element.Remove();
                            isValueConverted = true;
                        }

                        break;
                    }
                case "TD-EVENT-SWC-INTERNAL-BEHAVIOR-TYPE":
                    {
                        // Same text-value pattern for the internal behavior type. If the text
                        // equals the single 4.1.1-only literal, the element is removed and the
                        // visit ends.
                        if (new_TD_EVENT_SWC_INTERNAL_BEHAVIOR_TYPE_ENUM__SIMPLE.Contains(element.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                String.Format(
                                    Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                    element.Name.LocalName,
                                    element.Parent.Name.LocalName,
                                    element.Value),
                                element));
                            element.Remove();
                            isValueConverted = true;
                        }

                        break;
                    }
                case "MC-DATA-INSTANCE":
                    {
                        foreach (XElement symbol in element.ElementsNamed("SYMBOL"))
                        {
                            // The symbol must be a whole identifier: a letter or underscore, then
                            // letters, digits or underscores, anchored at both ends. For example,
                            // my_sym1 is kept, while 1sym or a.b fails the match. A failing SYMBOL
                            // child is removed, and the MC-DATA-INSTANCE itself stays. A new Regex
                            // is built for every SYMBOL visited.
                            if (!(new Regex(@"^([a-zA-Z_][a-zA-Z0-9_]*)$").IsMatch(symbol.Value)))
                            {
                                // The warning names the removed SYMBOL, its MC-DATA-INSTANCE
                                // parent, the rejected text and the pattern it failed. It is
                                // attached to the instance element, not to the symbol.
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    String.Format(
                                        Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                                        symbol.Name.LocalName,
                                        element.Name.LocalName,
                                        symbol.Value,
                                        @"[a-zA-Z_][a-zA-Z0-9_]*"),
                                    element));
                                symbol.Remove();
                            }
                        }

                        break;
                    }
                case "CONTEXT-P-PORT-REF":
                case "TARGET-P-PORT-REF":
                    {
                        // A provided-port reference must point to exactly P-PORT-PROTOTYPE. Any
                        // other DEST value, such as PR-PORT-PROTOTYPE, causes the reference to be
                        // removed, and the DEST value is quoted in the warning. This is an exact
                        // string comparison on the attribute value.
                        if (element.AttributeNamed("DEST").Value != "P-PORT-PROTOTYPE")
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                String.Format(
                                    Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported,
                                    element.Name.LocalName,
                                    element.Parent.Name.LocalName,
                                    element.AttributeNamed("DEST").Value),
                                element));
                            element.Remove();
                            isValueConverted = true;
                        }
                        break;
                    }
                case "CONTEXT-R-PORT-REF":
                case "TARGET-R-PORT-REF":
                    {
                        // Mirror of the provided-port rule. A required-port reference is kept only
                        // when DEST is exactly R-PORT-PROTOTYPE, and any other value removes it.
                        if (element.AttributeNamed("DEST").Value != "R-PORT-PROTOTYPE")
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                String.Format(
                                    Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported,
                                    element.Name.LocalName,
                                    element.Parent.Name.LocalName,
                                    element.AttributeNamed("DEST").Value),
                                element));
                            element.Remove();
                            isValueConverted = true;
                        }
                        break;
                    }
                case "DISABLED-MODE-IREF":
                    {
                        foreach (XElement contextPortRef in element.ElementsNamed("CONTEXT-PORT-REF"))
                        {
                            // Applies the required-port DEST rule to each CONTEXT-PORT-REF under a
                            // disabled mode instance reference. The DISABLED-MODE-IREF itself is
                            // always kept and still recursed into.
                            if (contextPortRef.AttributeNamed("DEST").Value != "R-PORT-PROTOTYPE")
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    String.Format(
                                        Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported,
                                        contextPortRef.Name.LocalName,
                                        element.Name.LocalName,
                                        contextPortRef.AttributeNamed("DEST").Value),
                                    contextPortRef));
                                contextPortRef.Remove();
                            }
                        }

                        break;
                    }
                case "SWC-MODE-SWITCH-EVENT":
                    {
                        // For a mode switch event, the same DEST rule reaches context port
                        // references through MODE-IREFS and then MODE-IREF. Only failing
                        // CONTEXT-PORT-REF elements are removed, and the event itself stays.
                        foreach (XElement modeIREFS in element.ElementsNamed("MODE-IREFS"))
                        {
                            foreach (XElement modeIREF in modeIREFS.ElementsNamed("MODE-IREF"))
                            {
                                foreach (XElement contextPortRef in modeIREF.ElementsNamed("CONTEXT-PORT-REF"))
                                {
                                    if (contextPortRef.AttributeNamed("DEST").Value != "R-PORT-PROTOTYPE")
                                    {
                                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                            String.Format(
                                                Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported,
                                                contextPortRef.Name.LocalName,
                                                contextPortRef.Parent.Name.LocalName,
                                                contextPortRef.AttributeNamed("DEST").Value),
                                            contextPortRef));
                                        contextPortRef.Remove();
                                    }
                                }
                            }
                        }

                        break;
                    }
                case "SW-GENERIC-AXIS-PARAM":
                    {
                        // A 4.1.1 generic axis parameter may carry several VF values, and only the
                        // first survives here. A single breaking warning is registered before the
                        // trimming starts, regardless of how many VF elements are dropped.
                        List<XElement> vfElements = element.ElementsNamed("VF");
                        if (vfElements.Count > 1)
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                Resources.MessageRemovingAllButTheFirstVFElementFromSWGENERICAXISPARAMElement,
                                element));

                            // find last vfElement and remove it
                            for (int i = 10000;i-- > 0;)
                            {
                                // Each pass detaches the current last VF and then re-queries the
                                // element, because the earlier list still holds the detached node.
                                // For example, with 3 VF elements, the third is removed and 2
                                // remain, then the second is removed and 1 remains, so the loop
                                // stops. The counter caps the loop at 10000 removals.
                                vfElements.Last().Remove();

                                vfElements = element.ElementsNamed("VF");

                                if (vfElements.Count <= 1)
                                {
                                    break;
                                }
                            }
                        }

                        break;
                    }
                case "COMPU-DEFAULT-VALUE":
                case "COMPU-INVERSE-VALUE":
                case "SW-ARRAYSIZE":
                case "RULE-ARGUMENTS":
                case "SW-VALUES-PHYS":
                case "COMPU-CONST":
                case "VG":
                    {
                        // Numeric containers pass each V child through ProcessNumericalValue. A V
                        // holding INF, -INF or NaN is removed, while the container itself stays
                        // and is recursed into.
                        foreach (XElement vElement in element.ElementsNamed("V"))
                        {
                            ProcessNumericalValue(vElement);
                        }

                        break;
                    }
                case "FM-ATTRIBUTE-DEF":
                    {
                        // Feature model attribute definitions and values normalise their
                        // DEFAULT-VALUE or VALUE children the same way. The return value is
                        // ignored, because only the child can be removed here.
                        foreach (XElement defaultValue in element.ElementsNamed("DEFAULT-VALUE"))
                        {
                            ProcessNumericalValue(defaultValue);
                        }

                        break;
                    }
                case "FM-ATTRIBUTE-VALUE":
                    {
                        foreach (XElement valueElement in element.ElementsNamed("VALUE"))
                        {
                            ProcessNumericalValue(valueElement);
                        }

                        break;
                    }
                case "VTF":
                    {
                        foreach (XElement vf in element.ElementsNamed("VF"))
                        {
                            ProcessNumericalValue(vf);
                        }

                        break;
                    }
                case "PRM-CHAR":
                    {
                        // A PRM-CHAR normalises its MIN, TYP and MAX children, in that order. Each
                        // one is processed independently, so any of them can be fixed or dropped
                        // without affecting the others.
                        foreach (XElement minElement in element.ElementsNamed("MIN"))
                        {
                            ProcessNumericalValue(minElement);
                        }
                        foreach (XElement typElement in element.ElementsNamed("TYP"))
                        {
                            ProcessNumericalValue(typElement);
                        }
                        foreach (XElement maxElement in element.ElementsNamed("MAX"))
                        {
                            ProcessNumericalValue(maxElement);
                        }

                        break;
                    }
                case "MAX-GRADIENT":
                case "LENGTH-EXP":
                case "MOLAR-AMOUNT-EXP":
                case "TEMPERATURE-EXP":
                case "CURRENT-EXP":
                case "LUMINOUS-INTENSITY-EXP":
                case "SW-INTENDED-RESOLUTION":
                case "TIME-EXP":
                case "MAX-DIFF":
                case "MASS-EXP":
                case "ABS":
                case "TOL":
                    {
                        // Here the numeric element is processed itself, and its result becomes the
                        // flag. If the value was INF, -INF or NaN, the element is gone and the
                        // visit ends. A value that was only given a leading zero keeps going.
                        isValueConverted = ProcessNumericalValue(element);
                        break;
                    }
                case "BAUDRATE":
                    {
                        // If the parent already has a SPEED element, every BAUDRATE under that
                        // parent is dropped, this one included, and no conversion happens.
                        // Otherwise the value is converted to kilo-units and written as a new
                        // SPEED element.
                        if (element.Parent.ElementNamed("SPEED") != null)
                        {
                            RemoveElementsNamed(element.Parent, "BAUDRATE");
                            isValueConverted = true;
                        }
                        else
                        {
                            // The baud rate may be written in binary, hex, octal or decimal form,
                            // so it is parsed with ReadAr411PositiveUnlimitedInteger. A plain
                            // ulong parse would reject the binary and octal forms.
                            ulong baudRateValue = ReadAr411PositiveUnlimitedInteger(element.Value);
                            int val;
                            // A remainder means the value is not a whole number of thousands. It
                            // is divided by 1000 and rounded up, with a breaking warning. For
                            // example, 125500 becomes 125.5, which rounds up to 126. An exact
                            // value such as 500000 takes the else branch and becomes 500 with no
                            // warning.
                            if (baudRateValue % 1000 != 0)
                            {
                                val = (int)Math.Ceiling(System.Convert.ToDouble(baudRateValue) / 1000);
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    String.Format(
                                        Resources.MessageBAUDRATEValueCannotBeEvenlyDividedRoundingUp,
                                        baudRateValue,
                                        val),
                                    element.Parent));
                            }
                            else
                            {
                                val = (int)(baudRateValue / 1000);
                            }
                            // A non-breaking change is registered for every conversion. This
                            // happens even when a breaking rounding warning was just registered
                            // for the same BAUDRATE.
                            RegisterChange(ChangeType.NonBreaking, null);
                            // Picks the sibling after which SPEED is inserted. Each later
                            // assignment overrides the earlier ones, so the order of preference is
                            // PROTOCOL-VERSION, then PROTOCOL-NAME, then PHYSICAL-CHANNELS. If
                            // none of those exists, SPEED is inserted after the BAUDRATE element
                            // itself, just before that element is removed.
                            XElement insertAfter = element;
                            insertAfter = element.Parent.ElementNamed("PHYSICAL-CHANNELS") ?? insertAfter;
                            insertAfter = element.Parent.ElementNamed("PROTOCOL-NAME") ?? insertAfter;
                            insertAfter = element.Parent.ElementNamed("PROTOCOL-VERSION") ?? insertAfter;
                            // The new SPEED element uses the BAUDRATE element's namespace so that
                            // it belongs to the same document vocabulary. Its number is formatted
                            // with the invariant culture so that no locale-specific digits or
                            // separators appear.
                            insertAfter.AddAfterSelf(new XElement(
                                XName.Get("SPEED", element.Name.NamespaceName),
                                val.ToString(CultureInfo.InvariantCulture)));
                            element.Remove();
                            isValueConverted = true;
                        }
                        break;
                    }
            }

            // When the value stage removed or replaced the element, it must not be processed any
            // further. This skips both the DEST rewrites and the recursion into children of a node
            // that is detached or has been superseded.
            if (isValueConverted)
            {
                return;
            }

            // Stage four rewrites DEST attributes to values that 4.0.3 accepts, and renames or
            // removes BUS-DEPENDENT-NM-ECUS. Each DEST listed here is set to a fixed value,
            // whatever the attribute held before.
            switch (element.Name.LocalName)
            {
                case "AGE-CONSTRAINT":
                    {
                        // Set DEST from REFERRABLE to VARIABLE_DATA_PROTOTYPE
                        foreach (XElement scoperef in element.ElementsNamed("SCOPE-REF"))
                        {
                            SetValueOfAttribute(
                                scoperef,
                                "DEST",
                                "TD-EVENT-VARIABLE-DATA-PROTOTYPE");
                        }
                        break;
                    }
                case "STARTS-ON-EVENT-REF":
                    {
                        // Every STARTS-ON-EVENT-REF gets its DEST overwritten with
                        // BSW-SCHEDULABLE-ENTITY. The rewrite happens without checking what value
                        // was there before.
                        SetValueOfAttribute(
                            element,
                            "DEST",
                            "BSW-SCHEDULABLE-ENTITY");
                        break;
                    }
                case "ECUC-REFERENCE-DEF":
                    {
                        // For reference definitions, the DEST of each DESTINATION-REF child is
                        // overwritten with ECUC-PARAM-CONF-CONTAINER-DEF. SCOPE was already pruned
                        // from the same element in stage two.
                        foreach (XElement scoperef in element.ElementsNamed("DESTINATION-REF"))
                        {
                            SetValueOfAttribute(
                                scoperef,
                                "DEST",
                                "ECUC-PARAM-CONF-CONTAINER-DEF");
                        }

                        break;
                    }
                case "BUS-DEPENDENT-NM-ECUS":
                    {
                        XElement node = element;
                        // The element is renamed to the singular BUS-SPECIFIC-NM-ECU only when two
                        // conditions hold. The parent must not already have that element, since
                        // otherwise there would be two of them. The element must also contain at
                        // most one child element, since the singular form holds a single entry. If
                        // either condition fails, the element is removed with a breaking warning.
                        if (element.Parent.ElementNamed("BUS-SPECIFIC-NM-ECU") == null && node.Elements().Count() <= 1)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            // Only the local name changes. The namespace and all child elements
                            // are kept, so the single entry moves over unchanged.
                            node.Name = XName.Get("BUS-SPECIFIC-NM-ECU", node.Name.NamespaceName);
                        }
                        else
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                String.Format(
                                    Resources.MessageRemoved0ElementFrom1Element,
                                    node.Name.LocalName,
                                    node.Parent.Name.LocalName),
                                element));
                            node.Remove();
                        }

                        break;
                    }
            }

            // Recursion runs over a list built from the current children. Visiting a child can
            // remove that child, replace it or add a sibling. Iterating the live Elements sequence
            // while those changes happen would be altered by them, so the snapshot is used
            // instead.
            foreach (var childElement in element.Elements().ToList())
            {
                RecurseElements(childElement);
            }
        }

        /// <summary>
        /// Processes the numerical value in the given element, specifically handling cases where the value starts with a decimal point
        /// or where the value is a special case indicating infinity or NaN.
        /// </summary>
        /// <param name="element">The XML element that potentially contains a numerical value to process.</param>
        /// <returns>
        /// True if the element was modified or removed; otherwise, false.
        /// </returns>
        private bool ProcessNumericalValue(XElement element)
        {
            // Only a value whose first character is a dot is padded. For example, .5 becomes 0.5,
            // which is registered as non-breaking, and the method returns false so the caller
            // keeps processing. Values with a sign before the dot do not start with a dot and are
            // left unchanged.
            if (element.Value.StartsWith("."))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                element.Value = "0" + element.Value;
            }
            else if (new Regex(@"^(INF|-INF|NaN)$").IsMatch(element.Value))
            {
                // The exact texts INF, -INF and NaN are matched as whole values, so a string like
                // INFINITY does not match. A matching element is removed with a breaking warning
                // that is attached to its parent. Returning true tells a caller that processed the
                // element itself that the element is gone.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    String.Format(
                        Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                        element.Name.LocalName,
                        element.Parent.Name.LocalName,
                        element.Value,
                        @"[a-zA-Z_][a-zA-Z0-9_]*"),
                    element.Parent));
                element.Remove();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the Ar411 positive unlimited integer from tmp
        /// </summary>
        /// <param name="tmp">The tmp.</param>
        /// <returns>The read ar411 positive unlimited integer</returns>
        private static ulong ReadAr411PositiveUnlimitedInteger(string tmp)
        {
            ulong result;
            // A one-character value can only be a single decimal digit, such as 7, which is parsed
            // directly. Values of two characters or more that start with 0 are examined for a
            // radix prefix. An empty string is not of length 1, reaches tmp[0] and throws there.
            if (tmp.Length == 1)
            {
                result = ulong.Parse(tmp);
            }
            else if (tmp[0] == '0')
            {
                // The second character selects the radix. For b or B, the rest is parsed as
                // binary, so 0b101 gives 5. For x or X, the whole string goes to base-16 parsing,
                // which accepts the 0x prefix, so 0x1F gives 31. Any other character means octal
                // after the leading zero, so 017 gives 15.
                switch (tmp[1])
                {
                    case 'b':
                    case 'B':
                        result = System.Convert.ToUInt64(tmp.Substring(2, tmp.Length - 2), 2);
                        break;

                    case 'x':
                    case 'X':
                        result = System.Convert.ToUInt64(tmp, 16);
                        break;

                    default:
                        result = System.Convert.ToUInt64(tmp.Substring(1, tmp.Length - 1), 8);
                        break;
                }
            }
            else
            {
                // A value with no leading zero is a plain decimal number, such as 500000, and is
                // parsed with ulong.Parse.
                result = ulong.Parse(tmp);
            }

            return result;
        }
    }
}
