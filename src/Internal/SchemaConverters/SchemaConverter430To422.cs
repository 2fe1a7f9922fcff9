/*
 * Rewrites an AUTOSAR XML tree in place into the form the AUTOSAR 4.2.2 schema accepts. It walks
 * every element depth first and drops, renames, moves or reformats content that the older schema
 * lacks or writes differently. RecurseElements handles each element in a fixed order: removal by
 * name, removal of named children, reference and enumeration checks that may remove the element
 * itself, then structural and numeric rewrites, and last the INDEX attribute and the children.
 * Each edit is reported through RegisterChange. Two nested helpers restructure partition mappings
 * and BSW module entries, and the containers the second one empties wait in deleteWhenFinished
 * until the root is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
   /// <summary>
   /// Converter built on AbstractAutosar4SchemaConverter. The base supplies RegisterChange and the
   /// static helpers called here, which remove named children or attributes and filter references
   /// by DEST. This class only overrides GetSchemaLocation and the per-element RecurseElements
   /// step.
   /// </summary>
   internal class SchemaConverter430To422 : AbstractAutosar4SchemaConverter
   {
      /// <summary>
      /// DEST types for BLUEPRINT-REF and DERIVED-FROM-BLUEPRINT-REF. Each array ending in
      /// __SUBTYPES_ENUM is handed to RemoveIfDestValueInArray. When a direct-reference case gets
      /// true back, it sets removed, so the third switch and the children are skipped for that
      /// element.
      /// </summary>
      private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[] { "BSW-ENTRY-RELATIONSHIP-SET", "CLIENT-SERVER-INTERFACE-TO-BSW-MODULE-ENTRY-BLUEPRINT-MAPPING" };
      /// <summary>
      /// Used only by the DERIVED-OBJECT-REF case.
      /// </summary>
      private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[] { "BSW-ENTRY-RELATIONSHIP-SET" };
      /// <summary>
      /// Used by the case that carries both OBJECT-DEFINITION-REF and OBJECT-DEFINTION-REF as
      /// labels, so either element name is checked against the same two types.
      /// </summary>
      private readonly string[] new_ATP_DEFINITION__SUBTYPES_ENUM = new string[] { "ECUC-ABSTRACT-EXTERNAL-REFERENCE-DEF", "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF" };
      /// <summary>
      /// Checked for CONTEXT-ELEMENT-REF directly, and for the TARGET-REF children of the ten
      /// instance-reference cases such as FEATURE-IREF and VALUE-IREF.
      /// </summary>
      private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = new string[] { "ABSTRACT-ACCESS-POINT", "IMPLEMENTATION-DATA-TYPE-ELEMENT" };
      /// <summary>
      /// Used by EVALUATED-ELEMENT-REF. If the call reports no removal, the same case still renames
      /// an ABSTRACT-ETHERNET-FRAME DEST.
      /// </summary>
      private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[] { "APPLICATION-PARTITION", "BSW-ENTRY-RELATIONSHIP-SET", "CLIENT-SERVER-INTERFACE-TO-BSW-MODULE-ENTRY-BLUEPRINT-MAPPING", "DATA-EXCHANGE-POINT", "DIAGNOSTIC-ABSTRACT-ALIAS-EVENT", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO-CLASS", "DIAGNOSTIC-ECU-INSTANCE-PROPS", "DIAGNOSTIC-ENVIRONMENTAL-CONDITION", "DIAGNOSTIC-FIM-ALIAS-EVENT", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP-MAPPING", "DIAGNOSTIC-FIM-ALIAS-EVENT-MAPPING", "DIAGNOSTIC-FIM-EVENT-GROUP", "DIAGNOSTIC-FIM-FUNCTION-MAPPING", "DIAGNOSTIC-FUNCTION-IDENTIFIER", "DIAGNOSTIC-FUNCTION-IDENTIFIER-INHIBIT", "DIAGNOSTIC-INFO-TYPE", "DIAGNOSTIC-INHIBIT-SOURCE-EVENT-MAPPING", "DIAGNOSTIC-IUMPR", "DIAGNOSTIC-IUMPR-DENOMINATOR-GROUP", "DIAGNOSTIC-IUMPR-GROUP", "DIAGNOSTIC-J-1939-EXPANDED-FREEZE-FRAME", "DIAGNOSTIC-J-1939-FREEZE-FRAME", "DIAGNOSTIC-J-1939-NODE", "DIAGNOSTIC-J-1939-SPN", "DIAGNOSTIC-J-1939-SPN-MAPPING", "DIAGNOSTIC-J-1939-SW-MAPPING", "DIAGNOSTIC-MEASUREMENT-IDENTIFIER", "DIAGNOSTIC-PARAMETER-IDENTIFIER", "DIAGNOSTIC-POWERTRAIN-FREEZE-FRAME", "DIAGNOSTIC-PROTOCOL", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS-CLASS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-CLASS", "DIAGNOSTIC-REQUEST-VEHICLE-INFO", "DIAGNOSTIC-REQUEST-VEHICLE-INFO-CLASS", "DIAGNOSTIC-TEST-RESULT", "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-TROUBLE-CODE-OBD-MAPPING", "ENUMERATION-MAPPING-TABLE", "I-PV-6-EXT-HEADER-FILTER-SET", "J-1939-CONTROLLER-APPLICATION", "SDG-DEF", "SECURE-COMMUNICATION-PROPS-SET", "SOMEIP-TP-CONFIG", "TCP-OPTION-FILTER-SET", "TRANSFORMATION-PROPS-SET" };
      /// <summary>
      /// Used only by DIAGNOSTIC-COMMON-ELEMENT-REF.
      /// </summary>
      private readonly string[] new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM = new string[] { "DIAGNOSTIC-ABSTRACT-ALIAS-EVENT", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO-CLASS", "DIAGNOSTIC-ECU-INSTANCE-PROPS", "DIAGNOSTIC-ENVIRONMENTAL-CONDITION", "DIAGNOSTIC-FIM-ALIAS-EVENT", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP-MAPPING", "DIAGNOSTIC-FIM-ALIAS-EVENT-MAPPING", "DIAGNOSTIC-FIM-EVENT-GROUP", "DIAGNOSTIC-FIM-FUNCTION-MAPPING", "DIAGNOSTIC-FUNCTION-IDENTIFIER", "DIAGNOSTIC-FUNCTION-IDENTIFIER-INHIBIT", "DIAGNOSTIC-INFO-TYPE", "DIAGNOSTIC-INHIBIT-SOURCE-EVENT-MAPPING", "DIAGNOSTIC-IUMPR", "DIAGNOSTIC-IUMPR-DENOMINATOR-GROUP", "DIAGNOSTIC-IUMPR-GROUP", "DIAGNOSTIC-J-1939-EXPANDED-FREEZE-FRAME", "DIAGNOSTIC-J-1939-FREEZE-FRAME", "DIAGNOSTIC-J-1939-NODE", "DIAGNOSTIC-J-1939-SPN", "DIAGNOSTIC-J-1939-SPN-MAPPING", "DIAGNOSTIC-J-1939-SW-MAPPING", "DIAGNOSTIC-MEASUREMENT-IDENTIFIER", "DIAGNOSTIC-PARAMETER-IDENTIFIER", "DIAGNOSTIC-POWERTRAIN-FREEZE-FRAME", "DIAGNOSTIC-PROTOCOL", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS-CLASS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-CLASS", "DIAGNOSTIC-REQUEST-VEHICLE-INFO", "DIAGNOSTIC-REQUEST-VEHICLE-INFO-CLASS", "DIAGNOSTIC-TEST-RESULT", "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-TROUBLE-CODE-OBD-MAPPING" };
      /// <summary>
      /// Applied to SERVICE-INSTANCE-REF children in two places: directly under
      /// DIAGNOSTIC-SERVICE-SW-MAPPING, and one level deeper under SERVICE-INSTANCE-REFS in
      /// DIAGNOSTIC-SERVICE-TABLE.
      /// </summary>
      private readonly string[] new_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM = new string[] { "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA", "DIAGNOSTIC-REQUEST-VEHICLE-INFO" };
      /// <summary>
      /// This and the next two arrays are empty, yet still passed in the ECUC cases. Those cases
      /// test the returned bool first and only then rewrite the two abstract ECUC reference DEST
      /// values to ECUC-ABSTRACT-REFERENCE-DEF.
      /// </summary>
      private readonly string[] new_ECUC_ABSTRACT_REFERENCE_DEF__SUBTYPES_ENUM = Array.Empty<string>();
      private readonly string[] new_ECUC_COMMON_ATTRIBUTES__SUBTYPES_ENUM = Array.Empty<string>();
      private readonly string[] new_ECUC_DEFINITION_ELEMENT__SUBTYPES_ENUM = Array.Empty<string>();
      /// <summary>
      /// Used by FIBEX-ELEMENT-REF, which otherwise renames an ABSTRACT-ETHERNET-FRAME DEST to
      /// ETHERNET-FRAME.
      /// </summary>
      private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = new string[] { "SECURE-COMMUNICATION-PROPS-SET", "SOMEIP-TP-CONFIG" };
      /// <summary>
      /// Empty list passed for each FRAME-REF child of the frame-triggering cases, ahead of the
      /// same ABSTRACT-ETHERNET-FRAME rename.
      /// </summary>
      private readonly string[] new_FRAME__SUBTYPES_ENUM = Array.Empty<string>();
      /// <summary>
      /// MASTER-REF and SLAVE-REF, in the next array, each check against a single user-defined
      /// global time type.
      /// </summary>
      private readonly string[] new_GLOBAL_TIME_MASTER__SUBTYPES_ENUM = new string[] { "USER-DEFINED-GLOBAL-TIME-MASTER" };
      private readonly string[] new_GLOBAL_TIME_SLAVE__SUBTYPES_ENUM = new string[] { "USER-DEFINED-GLOBAL-TIME-SLAVE" };
      /// <summary>
      /// Used for SOURCE-ELEMENT-REF, IDENTIFIABLE-REF and ELEMENT-REF. It differs from the
      /// referrable list below by a few entries, so these three reference kinds are filtered
      /// against a slightly smaller set.
      /// </summary>
      private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[] { "ABSTRACT-ACCESS-POINT", "ABSTRACT-CLASS-TAILORING", "AGGREGATION-TAILORING", "APPLICATION-PARTITION", "APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING", "ATTRIBUTE-TAILORING", "BSW-ENTRY-RELATIONSHIP-SET", "CLASS-CONTENT-CONDITIONAL", "CLIENT-SERVER-INTERFACE-TO-BSW-MODULE-ENTRY-BLUEPRINT-MAPPING", "CONCRETE-CLASS-TAILORING", "CONSTRAINT-TAILORING", "DATA-EXCHANGE-POINT", "DATA-FORMAT-ELEMENT-REFERENCE", "DATA-FORMAT-ELEMENT-SCOPE", "DEVELOPMENT-ERROR", "DIAGNOSTIC-ABSTRACT-ALIAS-EVENT", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO-CLASS", "DIAGNOSTIC-COMPONENT-NEEDS", "DIAGNOSTIC-CONTROL-NEEDS", "DIAGNOSTIC-ECU-INSTANCE-PROPS", "DIAGNOSTIC-ENVIRONMENTAL-CONDITION", "DIAGNOSTIC-FIM-ALIAS-EVENT", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP-MAPPING", "DIAGNOSTIC-FIM-ALIAS-EVENT-MAPPING", "DIAGNOSTIC-FIM-EVENT-GROUP", "DIAGNOSTIC-FIM-FUNCTION-MAPPING", "DIAGNOSTIC-FUNCTION-IDENTIFIER", "DIAGNOSTIC-FUNCTION-IDENTIFIER-INHIBIT", "DIAGNOSTIC-FUNCTION-INHIBIT-SOURCE", "DIAGNOSTIC-INFO-TYPE", "DIAGNOSTIC-INHIBIT-SOURCE-EVENT-MAPPING", "DIAGNOSTIC-IUMPR", "DIAGNOSTIC-IUMPR-DENOMINATOR-GROUP", "DIAGNOSTIC-IUMPR-GROUP", "DIAGNOSTIC-J-1939-EXPANDED-FREEZE-FRAME", "DIAGNOSTIC-J-1939-FREEZE-FRAME", "DIAGNOSTIC-J-1939-NODE", "DIAGNOSTIC-J-1939-SPN", "DIAGNOSTIC-J-1939-SPN-MAPPING", "DIAGNOSTIC-J-1939-SW-MAPPING", "DIAGNOSTIC-MEASUREMENT-IDENTIFIER", "DIAGNOSTIC-PARAMETER-IDENTIFIER", "DIAGNOSTIC-POWERTRAIN-FREEZE-FRAME", "DIAGNOSTIC-PROTOCOL", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS-CLASS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-CLASS", "DIAGNOSTIC-REQUEST-VEHICLE-INFO", "DIAGNOSTIC-REQUEST-VEHICLE-INFO-CLASS", "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS", "DIAGNOSTIC-TEST-RESULT", "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-TROUBLE-CODE-OBD-MAPPING", "DOCUMENT-ELEMENT-SCOPE", "ECUC-ABSTRACT-EXTERNAL-REFERENCE-DEF", "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF", "ENUMERATION-MAPPING-TABLE", "ERROR-TRACER-NEEDS", "GLOBAL-SUPERVISION-NEEDS", "I-PV-6-EXT-HEADER-FILTER-LIST", "I-PV-6-EXT-HEADER-FILTER-SET", "J-1939-CONTROLLER-APPLICATION", "J-1939-RM-INCOMING-REQUEST-SERVICE-NEEDS", "J-1939-RM-OUTGOING-REQUEST-SERVICE-NEEDS", "J-1939-SHARED-ADDRESS-CLUSTER", "LIN-NM-CLUSTER", "POSSIBLE-ERROR-REACTION", "PRIMITIVE-ATTRIBUTE-TAILORING", "REFERENCE-TAILORING", "RPT-COMPONENT", "RPT-EXECUTABLE-ENTITY", "RPT-EXECUTABLE-ENTITY-EVENT", "RPT-EXECUTION-CONTEXT", "RPT-PROFILE", "RPT-SERVICE-POINT", "RUNTIME-ERROR", "SOMEIP-TRANSFORMATION-PROPS", "SDG-ABSTRACT-FOREIGN-REFERENCE", "SDG-AGGREGATION-WITH-VARIATION", "SDG-ATTRIBUTE", "SDG-CLASS", "SDG-DEF", "SDG-FOREIGN-REFERENCE", "SDG-FOREIGN-REFERENCE-WITH-VARIATION", "SDG-PRIMITIVE-ATTRIBUTE", "SDG-PRIMITIVE-ATTRIBUTE-WITH-VARIATION", "SDG-REFERENCE", "SDG-TAILORING", "SECURE-COMMUNICATION-AUTHENTICATION-PROPS", "SECURE-COMMUNICATION-FRESHNESS-PROPS", "SECURE-COMMUNICATION-PROPS-SET", "SECURE-ON-BOARD-COMMUNICATION-NEEDS", "SOMEIP-TP-CONFIG", "SPEC-ELEMENT-REFERENCE", "SPEC-ELEMENT-SCOPE", "SPECIFICATION-DOCUMENT-SCOPE", "SUPERVISED-ENTITY-CHECKPOINT-NEEDS", "SWC-TO-APPLICATION-PARTITION-MAPPING", "TD-EVENT-FRAME-ETHERNET", "TCP-OPTION-FILTER-LIST", "TCP-OPTION-FILTER-SET", "TIMING-CONDITION", "TIMING-EXTENSION-RESOURCE", "TIMING-MODE-INSTANCE", "TRACED-FAILURE", "TRANSFORMATION-PROPS", "TRANSFORMATION-PROPS-SET", "TRANSIENT-FAULT", "USER-DEFINED-GLOBAL-TIME-MASTER", "USER-DEFINED-GLOBAL-TIME-SLAVE", "V-2-X-FAC-USER-NEEDS", "V-2-X-M-USER-NEEDS", "VENDOR-SPECIFIC-SERVICE-NEEDS" };
      /// <summary>
      /// Serves two roles. It filters the DEST of the generic referrable references such as
      /// OBJECT-REF and SDX-REF. It is also compared with the element text, not an attribute, for
      /// ACL-OBJECT-CLASS and GLOBAL-ELEMENT.
      /// </summary>
      private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[] { "ABSTRACT-ACCESS-POINT", "ABSTRACT-CLASS-TAILORING", "AGGREGATION-TAILORING", "APPLICATION-PARTITION", "APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING", "ATTRIBUTE-TAILORING", "BSW-ENTRY-RELATIONSHIP-SET", "CLASS-CONTENT-CONDITIONAL", "CLIENT-SERVER-INTERFACE-TO-BSW-MODULE-ENTRY-BLUEPRINT-MAPPING", "CONCRETE-CLASS-TAILORING", "CONSTRAINT-TAILORING", "DATA-EXCHANGE-POINT", "DATA-FORMAT-ELEMENT-REFERENCE", "DATA-FORMAT-ELEMENT-SCOPE", "DEVELOPMENT-ERROR", "DIAGNOSTIC-ABSTRACT-ALIAS-EVENT", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO-CLASS", "DIAGNOSTIC-COMPONENT-NEEDS", "DIAGNOSTIC-CONTROL-NEEDS", "DIAGNOSTIC-ECU-INSTANCE-PROPS", "DIAGNOSTIC-ENV-BSW-MODE-ELEMENT", "DIAGNOSTIC-ENV-MODE-ELEMENT", "DIAGNOSTIC-ENV-SWC-MODE-ELEMENT", "DIAGNOSTIC-ENVIRONMENTAL-CONDITION", "DIAGNOSTIC-FIM-ALIAS-EVENT", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP-MAPPING", "DIAGNOSTIC-FIM-ALIAS-EVENT-MAPPING", "DIAGNOSTIC-FIM-EVENT-GROUP", "DIAGNOSTIC-FIM-FUNCTION-MAPPING", "DIAGNOSTIC-FUNCTION-IDENTIFIER", "DIAGNOSTIC-FUNCTION-IDENTIFIER-INHIBIT", "DIAGNOSTIC-FUNCTION-INHIBIT-SOURCE", "DIAGNOSTIC-INFO-TYPE", "DIAGNOSTIC-INHIBIT-SOURCE-EVENT-MAPPING", "DIAGNOSTIC-IUMPR", "DIAGNOSTIC-IUMPR-DENOMINATOR-GROUP", "DIAGNOSTIC-IUMPR-GROUP", "DIAGNOSTIC-J-1939-EXPANDED-FREEZE-FRAME", "DIAGNOSTIC-J-1939-FREEZE-FRAME", "DIAGNOSTIC-J-1939-NODE", "DIAGNOSTIC-J-1939-SPN", "DIAGNOSTIC-J-1939-SPN-MAPPING", "DIAGNOSTIC-J-1939-SW-MAPPING", "DIAGNOSTIC-MEASUREMENT-IDENTIFIER", "DIAGNOSTIC-PARAMETER-IDENTIFIER", "DIAGNOSTIC-POWERTRAIN-FREEZE-FRAME", "DIAGNOSTIC-PROTOCOL", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS-CLASS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-CLASS", "DIAGNOSTIC-REQUEST-VEHICLE-INFO", "DIAGNOSTIC-REQUEST-VEHICLE-INFO-CLASS", "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS", "DIAGNOSTIC-TEST-RESULT", "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-TROUBLE-CODE-OBD-MAPPING", "DOCUMENT-ELEMENT-SCOPE", "ECUC-ABSTRACT-EXTERNAL-REFERENCE-DEF", "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF", "ENUMERATION-MAPPING-TABLE", "ERROR-TRACER-NEEDS", "GLOBAL-SUPERVISION-NEEDS", "I-PV-6-EXT-HEADER-FILTER-LIST", "I-PV-6-EXT-HEADER-FILTER-SET", "J-1939-CONTROLLER-APPLICATION", "J-1939-RM-INCOMING-REQUEST-SERVICE-NEEDS", "J-1939-RM-OUTGOING-REQUEST-SERVICE-NEEDS", "J-1939-SHARED-ADDRESS-CLUSTER", "LIN-NM-CLUSTER", "PNC-MAPPING-IDENT", "POSSIBLE-ERROR-REACTION", "PRIMITIVE-ATTRIBUTE-TAILORING", "REFERENCE-TAILORING", "RPT-COMPONENT", "RPT-EXECUTABLE-ENTITY", "RPT-EXECUTABLE-ENTITY-EVENT", "RPT-EXECUTION-CONTEXT", "RPT-PROFILE", "RPT-SERVICE-POINT", "RUNTIME-ERROR", "SOMEIP-TRANSFORMATION-PROPS", "SDG-ABSTRACT-FOREIGN-REFERENCE", "SDG-ABSTRACT-PRIMITIVE-ATTRIBUTE", "SDG-AGGREGATION-WITH-VARIATION", "SDG-ATTRIBUTE", "SDG-CLASS", "SDG-DEF", "SDG-FOREIGN-REFERENCE", "SDG-FOREIGN-REFERENCE-WITH-VARIATION", "SDG-PRIMITIVE-ATTRIBUTE", "SDG-PRIMITIVE-ATTRIBUTE-WITH-VARIATION", "SDG-REFERENCE", "SDG-TAILORING", "SECURE-COMMUNICATION-AUTHENTICATION-PROPS", "SECURE-COMMUNICATION-FRESHNESS-PROPS", "SECURE-COMMUNICATION-PROPS-SET", "SECURE-ON-BOARD-COMMUNICATION-NEEDS", "SOMEIP-TP-CONFIG", "SPEC-ELEMENT-REFERENCE", "SPEC-ELEMENT-SCOPE", "SPECIFICATION-DOCUMENT-SCOPE", "SUPERVISED-ENTITY-CHECKPOINT-NEEDS", "SWC-TO-APPLICATION-PARTITION-MAPPING", "TD-EVENT-FRAME-ETHERNET", "TCP-OPTION-FILTER-LIST", "TCP-OPTION-FILTER-SET", "TIMING-CONDITION", "TIMING-EXTENSION-RESOURCE", "TIMING-MODE-INSTANCE", "TRACED-FAILURE", "TRANSFORMATION-PROPS", "TRANSFORMATION-PROPS-SET", "TRANSIENT-FAULT", "USER-DEFINED-GLOBAL-TIME-MASTER", "USER-DEFINED-GLOBAL-TIME-SLAVE", "V-2-X-FAC-USER-NEEDS", "V-2-X-M-USER-NEEDS", "VENDOR-SPECIFIC-SERVICE-NEEDS" };
      /// <summary>
      /// Used only by CALLBACK-HEADER-REF.
      /// </summary>
      private readonly string[] new_SERVICE_NEEDS__SUBTYPES_ENUM = new string[] { "DIAGNOSTIC-COMPONENT-NEEDS", "DIAGNOSTIC-CONTROL-NEEDS", "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS", "ERROR-TRACER-NEEDS", "GLOBAL-SUPERVISION-NEEDS", "J-1939-RM-INCOMING-REQUEST-SERVICE-NEEDS", "J-1939-RM-OUTGOING-REQUEST-SERVICE-NEEDS", "SECURE-ON-BOARD-COMMUNICATION-NEEDS", "SUPERVISED-ENTITY-CHECKPOINT-NEEDS", "V-2-X-FAC-USER-NEEDS", "V-2-X-M-USER-NEEDS", "VENDOR-SPECIFIC-SERVICE-NEEDS" };
      /// <summary>
      /// Shared by every timing case: direct TRIGGERING-EVENT-REF, STIMULUS-REF and SCOPE-EVENT-REF
      /// elements, and event references nested in constraints, triggerings, formulas and event
      /// chains.
      /// </summary>
      private readonly string[] new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM = new string[] { "TD-EVENT-FRAME-ETHERNET" };
      /// <summary>
      /// The __SIMPLE arrays hold element text values, not DEST values. A matching element is
      /// removed with a breaking warning that names the value. This one is empty, so CALL-TYPE is
      /// in practice only rewritten from CALLOUT to CALLBACK.
      /// </summary>
      private readonly string[] new_BSW_CALL_TYPE__SIMPLE = Array.Empty<string>();
      /// <summary>
      /// JUMP-TO-BOOT-LOADER text values that cause the element to be removed.
      /// </summary>
      private readonly string[] new_DIAGNOSTIC_JUMP_TO_BOOT_LOADER_ENUM__SIMPLE = new string[] { "OEM-BOOT-RESP-APP", "SYSTEM-SUPPLIER-BOOT-RESP-APP" };
      private readonly string[] new_DIAGNOSTIC_PROCESSING_STYLE_ENUM__SIMPLE = new string[] { "PROCESSING-STYLE-ASYNCHRONOUS-WITH-ERROR" };
      /// <summary>
      /// PHYSICAL-LAYER-TYPE values that cause removal; any other value is left untouched.
      /// </summary>
      private readonly string[] new_ETHERNET_PHYSICAL_LAYER_TYPE_ENUM__SIMPLE = new string[] { "1000BASE-T", "1000BASE-T1", "100BASE-T1", "100BASE-TX", "IEEE802-11P" };
      private readonly string[] new_GLOBAL_TIME_CRC_VALIDATION_ENUM__SIMPLE = new string[] { "CRC-OPTIONAL" };
      private readonly string[] new_HANDLE_TIMEOUT_ENUM__SIMPLE = new string[] { "REPLACE-BY-TIMEOUT-SUBSTITUTION-VALUE" };
      /// <summary>
      /// SERVICE-KIND values that cause removal. Unlike the other enum cases, its test is positive,
      /// with the break after the if.
      /// </summary>
      private readonly string[] new_SERVICE_PROVIDER_ENUM__SIMPLE = new string[] { "J-1939-REQUEST-MANAGER", "SECURE-ON-BOARD-COMMUNICATION" };

      /// <summary>
      /// Local names removed as whole elements, subtree included, before any other handling. It
      /// mixes top-level element types, child properties and reference elements. The check returns
      /// at once, so a listed name never reaches the three switches and its children are never
      /// visited.
      /// </summary>
      private readonly HashSet<string> elementNamesToRemove = new()
      {
         "APPLICATION-PARTITION", "BSW-ENTRY-RELATIONSHIP-SET", "CLIENT-SERVER-INTERFACE-TO-BSW-MODULE-ENTRY-BLUEPRINT-MAPPING", "DATA-EXCHANGE-POINT", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO", "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO-CLASS", "DIAGNOSTIC-ECU-INSTANCE-PROPS", "DIAGNOSTIC-ENVIRONMENTAL-CONDITION", "DIAGNOSTIC-FIM-ALIAS-EVENT", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP", "DIAGNOSTIC-FIM-ALIAS-EVENT-GROUP-MAPPING", "DIAGNOSTIC-FIM-ALIAS-EVENT-MAPPING", "DIAGNOSTIC-FIM-EVENT-GROUP", "DIAGNOSTIC-FIM-FUNCTION-MAPPING", "DIAGNOSTIC-FUNCTION-IDENTIFIER", "DIAGNOSTIC-FUNCTION-IDENTIFIER-INHIBIT", "DIAGNOSTIC-INFO-TYPE", "DIAGNOSTIC-INHIBIT-SOURCE-EVENT-MAPPING", "DIAGNOSTIC-IUMPR", "DIAGNOSTIC-IUMPR-DENOMINATOR-GROUP", "DIAGNOSTIC-IUMPR-GROUP", "DIAGNOSTIC-J-1939-EXPANDED-FREEZE-FRAME", "DIAGNOSTIC-J-1939-FREEZE-FRAME", "DIAGNOSTIC-J-1939-NODE", "DIAGNOSTIC-J-1939-SPN", "DIAGNOSTIC-J-1939-SPN-MAPPING", "DIAGNOSTIC-J-1939-SW-MAPPING", "DIAGNOSTIC-MEASUREMENT-IDENTIFIER", "DIAGNOSTIC-PARAMETER-IDENTIFIER", "DIAGNOSTIC-POWERTRAIN-FREEZE-FRAME", "DIAGNOSTIC-PROTOCOL", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE", "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA", "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-CLASS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS", "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS-CLASS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS", "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA", "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-CLASS", "DIAGNOSTIC-REQUEST-VEHICLE-INFO", "DIAGNOSTIC-REQUEST-VEHICLE-INFO-CLASS", "DIAGNOSTIC-TEST-RESULT", "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER", "DIAGNOSTIC-TROUBLE-CODE-UDS-TO-TROUBLE-CODE-OBD-MAPPING", "ENUMERATION-MAPPING-TABLE", "I-PV-6-EXT-HEADER-FILTER-SET", "J-1939-CONTROLLER-APPLICATION", "SDG-DEF", "SECURE-COMMUNICATION-PROPS-SET", "SOMEIP-TP-CONFIG", "TCP-OPTION-FILTER-SET", "TRANSFORMATION-PROPS-SET", "INDEX-DATA-TYPE-REF", "FUNCTION-PROTOTYPE-EMITTER", "BSW-ENTRY-KIND", "DIAGNOSTIC-COMPONENT-NEEDS", "DIAGNOSTIC-CONTROL-NEEDS", "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS", "ERROR-TRACER-NEEDS", "GLOBAL-SUPERVISION-NEEDS", "J-1939-RM-INCOMING-REQUEST-SERVICE-NEEDS", "J-1939-RM-OUTGOING-REQUEST-SERVICE-NEEDS", "SECURE-ON-BOARD-COMMUNICATION-NEEDS", "SUPERVISED-ENTITY-CHECKPOINT-NEEDS", "V-2-X-FAC-USER-NEEDS", "V-2-X-M-USER-NEEDS", "VENDOR-SPECIFIC-SERVICE-NEEDS", "COUPLING-PORT-ROLE", "MAC-LAYER-TYPE", "PNC-MAPPING-REFS", "RECEIVE-ACTIVITY", "GLOBAL-TIME-PROPS", "RATE-POLICYS", "MINIMUM-FIFO-LENGTH", "DATA-TRANSFORMATION-KIND", "COUNTER-BASED-FDC-THRESHOLD-STORAGE-VALUE", "TIME-BASED-FDC-THRESHOLD-STORAGE-VALUE", "ENVIRONMENTAL-CONDITION-REF", "DID-SIZE", "SUBFUNCTIONS", "MEMORY-HIGH-ADDRESS-LABEL", "MEMORY-LOW-ADDRESS-LABEL", "SUPPORT-INFO", "PERIODIC-RATE-CATEGORY", "ROUTINE-INFO", "FMI", "WWH-OBD-DTC-CLASS", "ETH-SWITCH-PORT-GROUP-DERIVATION", "V-2-X-SUPPORTED", "COUPLING-PORT-SWITCHOFF-DELAY", "NEIGHBOR-CACHE-SIZE", "DEBOUNCE-TIME", "GLOBAL-TIME-DOMAIN-PROPS", "GLOBAL-TIME-PDU-TRIGGERING-REF", "USER-DEFINED-GLOBAL-TIME-MASTER", "USER-DEFINED-GLOBAL-TIME-SLAVE", "IMMEDIATE-RESUME-TIME", "TIME-LEAP-FUTURE-THRESHOLD", "TIME-LEAP-HEALING-COUNTER", "TIME-LEAP-PAST-THRESHOLD", "USE-AUTH-DATA-FRESHNESS", "I-SIGNAL-TYPE", "TIMEOUT-SUBSTITUTION-VALUE", "FIRST-TIMEOUT", "ENABLE-ANYCAST", "NETWORK-ID", "REQUEST-2-SUPPORT", "USES-ADDRESS-ARBITRATION", "RESULTING-RPT-SW-PROTOTYPING-ACCESS", "RPT-IMPL-POLICY", "RPT-SUPPORT-DATA", "NM-PNC-PARTICIPATION", "LIN-NM-CLUSTER", "MODE-SWITCH-EVENT-TRIGGERED-ACTIVITYS", "SELECT-BLOCK-FOR-FIRST-INIT-ALL", "SUPPORTED-FEATURES", "RPT-PROFILES", "ACCESS-COUNT-SETS", "EXPLICIT-RPT-PROFILE-SELECTION-REFS", "RPT-SW-PROTOTYPING-ACCESS", "IMPLEMENTS-SOMEIP-STRING-HANDLING", "AUTH-DATA-FRESHNESS-LENGTH", "AUTH-DATA-FRESHNESS-START-POSITION", "AUTHENTICATION-BUILD-ATTEMPTS", "MESSAGE-LINK-LENGTH", "MESSAGE-LINK-POSITION", "AUTHENTICATION-PROPS-REF", "FRESHNESS-PROPS-REF", "USE-AS-CRYPTOGRAPHIC-I-PDU", "ALLOWED-I-PV-6-EXT-HEADERS-REF", "ALLOWED-TCP-OPTIONS-REF", "DIFFERENTIATED-SERVICE-FIELD", "FLOW-LABEL", "PATH-MTU-DISCOVERY-ENABLED", "UDP-CHECKSUM-HANDLING", "PDU-COLLECTION-SEMANTICS", "APPLIES-TO-DEPENDENCIES", "CHECKPOINTSS", "J-1939-SHARED-ADDRESS-CLUSTERS", "J-1939-CONTROLLER-APPLICATION-TO-J-1939-NM-NODE-MAPPINGS", "MODES", "MODE-REF", "RECEIVE-WINDOW-MIN", "TIMING-CONDITIONS", "TIMING-RESOURCE", "TD-EVENT-FRAME-ETHERNET", "DATA-PROTOTYPE-TRANSFORMATION-PROPSS", "HAS-INTERNAL-STATE", "COMPOSITE-RULE-BASED-VALUE-SPECIFICATION", "REQUIRES-SYMBOLIC-NAME-VALUE"
      };

      /// <summary>
      /// Filled from BswModuleDescriptionEntriesConverter results and emptied only when the root's
      /// recursion ends. Other BSW-MODULE-DESCRIPTIONs still query these containers through XPath
      /// while they are converted later in the same walk. The set lives on the instance, so it
      /// spans the whole walk of one document.
      /// </summary>
      private ISet<XElement> deleteWhenFinished = new HashSet<XElement>();

      public SchemaConverter430To422(SchemaConverterInput input)
          : base(input)
      {
      }

      /// <summary>
      /// The value is the AUTOSAR 4 namespace URI and the schema file name separated by a space,
      /// the pair form used in an xsi:schemaLocation attribute.
      /// </summary>
      protected override string GetSchemaLocation()
      {
         return @"http://autosar.org/schema/r4.0 AUTOSAR_4-2-2.xsd";
      }

      /// <summary>
      /// Recursive step for one element. The three switches run in sequence on the element's local
      /// name, so a name listed in several switches gets each matching treatment in order. The
      /// invocation on the document root is the one that ends by deleting the deferred BSW
      /// containers.
      /// </summary>
      protected override void RecurseElements(XElement element)
      {
         // The warning text uses the parent's local name, so this path expects the element to have
         // a parent. Returning here skips the whole subtree, including INDEX handling and
         // children.
         if (this.elementNamesToRemove.Contains(element.Name.LocalName))
         {
            this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
            element.Remove();
            return;
         }

         // First switch: removes named child elements or attributes from the current element and
         // never removes the element itself, so it leaves removed untouched.
         switch (element.Name.LocalName)
         {
            case "ASSIGN-FRAME-ID":
            case "UNASSIGN-FRAME-ID":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "MESSAGE-ID");
               break;
            }

            // These four element kinds lose only their VARIATION-POINT child; the rest of their
            // content is kept.
            case "AUTOSAR-OPERATION-ARGUMENT-INSTANCE":
            case "AUTOSAR-VARIABLE-INSTANCE":
            case "COUPLING-PORT-CONNECTION":
            case "COUPLING-PORT":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "VARIATION-POINT");
               break;
            }

            case "BSW-EXCLUSIVE-AREA-POLICY":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "API-PRINCIPLE");
               break;
            }

            case "BSW-INTERNAL-BEHAVIOR":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "AR-TYPED-PER-INSTANCE-MEMORYS");
               break;
            }

            case "CLIENT-SERVER-OPERATION-MAPPING":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "FIRST-TO-SECOND-DATA-TRANSFORMATION-REF");
               break;
            }

            case "DIAGNOSTIC-DATA-IDENTIFIER":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "SUPPORT-INFO-BYTE");
               break;
            }

            // J-1939 trouble codes lose four children here: DTC-PROPS-REF, KIND, NODE-REF and
            // SPN-REF. The OBD and UDS variants below each lose a different set.
            case "DIAGNOSTIC-TROUBLE-CODE-J-1939":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "DTC-PROPS-REF");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "KIND");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "NODE-REF");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "SPN-REF");
               break;
            }

            case "DIAGNOSTIC-TROUBLE-CODE-OBD":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "DTC-PROPS-REF");
               break;
            }

            case "DIAGNOSTIC-TROUBLE-CODE-UDS":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "CONSIDER-PTO-STATUS");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "EVENT-OBD-READINESS-GROUP");
               break;
            }

            case "GLOBAL-TIME-ETH-MASTER":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "CRC-SECURED");
               break;
            }

            case "GLOBAL-TIME-ETH-SLAVE":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "CRC-VALIDATED");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "FOLLOW-UP-TIMEOUT-VALUE");
               break;
            }

            // USER-DEFINED-GLOBAL-TIME-SLAVE is also in elementNamesToRemove, and that check
            // returns earlier. Only the CAN and FlexRay slaves can reach this case.
            case "GLOBAL-TIME-CAN-SLAVE":
            case "USER-DEFINED-GLOBAL-TIME-SLAVE":
            case "GLOBAL-TIME-FR-SLAVE":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "FOLLOW-UP-TIMEOUT-VALUE");
               break;
            }

            case "LIN-SLAVE-CONFIG":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "INITIAL-NAD");
               break;
            }

            case "PNC-MAPPING":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "IDENT");
               break;
            }

            case "ROLE-BASED-MC-DATA-ASSIGNMENT":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "EXECUTION-CONTEXT-REFS");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "VARIATION-POINT");
               break;
            }

            case "RPT-CONTAINER":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "RPT-EXECUTABLE-ENTITY-PROPERTIES");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "RPT-IMPL-POLICY");
               break;
            }

            case "SW-AXIS-GROUPED":
            case "SW-AXIS-INDIVIDUAL":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "MAX-GRADIENT");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "MONOTONY");
               break;
            }

            case "SWC-INTERNAL-BEHAVIOR":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "EXCLUSIVE-AREA-POLICYS");
               break;
            }

            // These timing constraint and event-triggering names appear again in the second
            // switch. Both switches run, so TIMING-CONDITION-REF is removed here first, and the
            // event references are filtered there afterwards.
            case "EXECUTION-TIME-CONSTRAINT":
            case "LATENCY-TIMING-CONSTRAINT":
            case "PERIODIC-EVENT-TRIGGERING":
            case "SPORADIC-EVENT-TRIGGERING":
            case "OFFSET-TIMING-CONSTRAINT":
            case "ARBITRARY-EVENT-TRIGGERING":
            case "EXECUTION-ORDER-CONSTRAINT":
            case "BURST-PATTERN-EVENT-TRIGGERING":
            case "AGE-CONSTRAINT":
            case "CONCRETE-PATTERN-EVENT-TRIGGERING":
            case "SYNCHRONIZATION-TIMING-CONSTRAINT":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "TIMING-CONDITION-REF");
               break;
            }

            // Works on an attribute rather than a child element: TEX-RENDER is dropped from TT
            // elements.
            case "TT":
            {
               AbstractAutosar4SchemaConverter.RemoveAttributesNamed(this, element, "TEX-RENDER");
               break;
            }

            // UDP-NM-CLUSTER loses three children. NM-IMMEDIATE-NM-TRANSMISSIONS is also a case
            // label in the numeric third switch, but by then it has been removed from this parent.
            case "UDP-NM-CLUSTER":
            {
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "NM-IMMEDIATE-NM-CYCLE-TIME");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "NM-IMMEDIATE-NM-TRANSMISSIONS");
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "VLAN-REF");
               break;
            }
         }

         // Set by the second and third switches once the current element has been detached. After
         // that only the early returns run, so a removed element's children are never converted.
         bool removed = false;
         switch (element.Name.LocalName)
         {
            // Direct references: the element is itself the reference, so a true result removes it
            // and ends its handling.
            case "DERIVED-FROM-BLUEPRINT-REF":
            case "BLUEPRINT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINT__SUBTYPES_ENUM);
               break;
            }

            case "DERIVED-OBJECT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
               break;
            }

            // Both labels share one case, so either element name is filtered against the ATP
            // definition subtypes.
            case "OBJECT-DEFINITION-REF":
            case "OBJECT-DEFINTION-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_ATP_DEFINITION__SUBTYPES_ENUM);
               break;
            }

            case "CONTEXT-ELEMENT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_ATP_FEATURE__SUBTYPES_ENUM);
               break;
            }

            // Instance references hold their target in TARGET-REF children. Only those children
            // are filtered, and the result is ignored, because the IREF element itself stays and
            // must still be visited.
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
            {
               foreach (XElement targetRef in element.ElementsNamed("TARGET-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, targetRef, this.new_ATP_FEATURE__SUBTYPES_ENUM);
               }

               break;
            }

            // Removal takes priority. Only a surviving reference has its DEST rewritten, for
            // example DEST="ABSTRACT-ETHERNET-FRAME" becomes DEST="ETHERNET-FRAME" with a
            // non-breaking change. A missing DEST or any other value is left alone.
            case "EVALUATED-ELEMENT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
               if (removed)
               {
                  break;
               }

               XAttribute destAttribute = element.AttributeNamed("DEST");
               if (destAttribute == null || destAttribute.Value != "ABSTRACT-ETHERNET-FRAME")
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               destAttribute.Value = "ETHERNET-FRAME";
               break;
            }

            case "DIAGNOSTIC-COMMON-ELEMENT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
               break;
            }

            // The SERVICE-INSTANCE-REF children sit directly under the mapping. In the table case
            // below they sit one level deeper under SERVICE-INSTANCE-REFS, hence the nested loop
            // there.
            case "DIAGNOSTIC-SERVICE-SW-MAPPING":
            {
               foreach (XElement serviceInstanceRef in element.ElementsNamed("SERVICE-INSTANCE-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, serviceInstanceRef, this.new_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
               }

               break;
            }

            case "DIAGNOSTIC-SERVICE-TABLE":
            {
               foreach (XElement serviceInstanceRefs in element.ElementsNamed("SERVICE-INSTANCE-REFS"))
               {
                  foreach (XElement serviceInstanceRef in serviceInstanceRefs.ElementsNamed("SERVICE-INSTANCE-REF"))
                  {
                     AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, serviceInstanceRef, this.new_DIAGNOSTIC_SERVICE_INSTANCE__SUBTYPES_ENUM);
                  }
               }

               break;
            }

            // Each DEFINITION-REF child is handled on its own. A removed one is skipped with
            // continue. A surviving one with either abstract ECUC reference DEST gets
            // ECUC-ABSTRACT-REFERENCE-DEF, for example ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF
            // becomes ECUC-ABSTRACT-REFERENCE-DEF.
            case "ECUC-REFERENCE-VALUE":
            case "ECUC-INSTANCE-REFERENCE-VALUE":
            {
               foreach (XElement definitionRef in element.ElementsNamed("DEFINITION-REF"))
               {
                  if (AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, definitionRef, this.new_ECUC_ABSTRACT_REFERENCE_DEF__SUBTYPES_ENUM))
                  {
                     continue;
                  }

                  XAttribute destAttribute = definitionRef.AttributeNamed("DEST");
                  if (destAttribute != null)
                  {
                     if (destAttribute.Value == "ECUC-ABSTRACT-EXTERNAL-REFERENCE-DEF" || destAttribute.Value == "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF")
                     {
                        this.RegisterChange(ChangeType.NonBreaking);
                        destAttribute.Value = "ECUC-ABSTRACT-REFERENCE-DEF";
                     }
                  }
               }

               break;
            }

            // Same DEST rewrite as the ECUC reference values, applied to the AFFECTED-REF element
            // itself. The condition breaks unless the DEST is one of the two abstract ECUC
            // reference types.
            case "AFFECTED-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_ECUC_COMMON_ATTRIBUTES__SUBTYPES_ENUM);
               if (removed)
               {
                  break;
               }

               XAttribute destAttribute = element.AttributeNamed("DEST");
               if (destAttribute == null || (destAttribute.Value != "ECUC-ABSTRACT-EXTERNAL-REFERENCE-DEF" && destAttribute.Value != "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF"))
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               destAttribute.Value = "ECUC-ABSTRACT-REFERENCE-DEF";
               break;
            }

            // Four reference element names share the ECUC definition check and the same rewrite to
            // ECUC-ABSTRACT-REFERENCE-DEF.
            case "ECUC-DEFINITION-REF":
            case "CONFIG-ELEMENT-DEF-LOCAL-REF":
            case "CONFIG-ELEMENT-DEF-GLOBAL-REF":
            case "ECUC-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_ECUC_DEFINITION_ELEMENT__SUBTYPES_ENUM);
               if (removed)
               {
                  break;
               }

               XAttribute destAttribute = element.AttributeNamed("DEST");
               if (destAttribute == null || (destAttribute.Value != "ECUC-ABSTRACT-EXTERNAL-REFERENCE-DEF" && destAttribute.Value != "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF"))
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               destAttribute.Value = "ECUC-ABSTRACT-REFERENCE-DEF";
               break;
            }

            case "FIBEX-ELEMENT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_FIBEX_ELEMENT__SUBTYPES_ENUM);
               if (removed)
               {
                  break;
               }

               XAttribute destAttribute = element.AttributeNamed("DEST");
               if (destAttribute == null || destAttribute.Value != "ABSTRACT-ETHERNET-FRAME")
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               destAttribute.Value = "ETHERNET-FRAME";
               break;
            }

            // Each FRAME-REF child is filtered, and a survivor has ABSTRACT-ETHERNET-FRAME renamed
            // to ETHERNET-FRAME. The triggering element itself is never removed here.
            case "CAN-FRAME-TRIGGERING":
            case "LIN-FRAME-TRIGGERING":
            case "FLEXRAY-FRAME-TRIGGERING":
            case "ETHERNET-FRAME-TRIGGERING":
            case "TD-EVENT-FRAME":
            {
               foreach (XElement frameRef in element.ElementsNamed("FRAME-REF"))
               {
                  if (AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, frameRef, this.new_FRAME__SUBTYPES_ENUM))
                  {
                     continue;
                  }

                  XAttribute destAttribute = frameRef.AttributeNamed("DEST");
                  if (destAttribute != null)
                  {
                     if (destAttribute.Value == "ABSTRACT-ETHERNET-FRAME")
                     {
                        this.RegisterChange(ChangeType.NonBreaking);
                        destAttribute.Value = "ETHERNET-FRAME";
                     }
                  }
               }

               break;
            }

            case "MASTER-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_GLOBAL_TIME_MASTER__SUBTYPES_ENUM);
               break;
            }

            case "SLAVE-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_GLOBAL_TIME_SLAVE__SUBTYPES_ENUM);
               break;
            }

            // Three reference names checked against the identifiable subtypes, with the same
            // Ethernet frame rename as a fallback.
            case "SOURCE-ELEMENT-REF":
            case "IDENTIFIABLE-REF":
            case "ELEMENT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
               if (removed)
               {
                  break;
               }

               XAttribute destAttribute = element.AttributeNamed("DEST");
               if (destAttribute == null || destAttribute.Value != "ABSTRACT-ETHERNET-FRAME")
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               destAttribute.Value = "ETHERNET-FRAME";
               break;
            }

            // These elements carry a type name as text. A listed name removes the element with a
            // breaking warning. The text ABSTRACT-ETHERNET-FRAME is replaced by ETHERNET-FRAME,
            // and any other text stays.
            case "ACL-OBJECT-CLASS":
            case "GLOBAL-ELEMENT":
            {
               if (this.new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
               {
                  this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                  element.Remove();
                  removed = true;
                  break;
               }

               if (element.Value != "ABSTRACT-ETHERNET-FRAME")
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               element.Value = "ETHERNET-FRAME";
               break;
            }

            // Generic referrable references. DEST is checked against the widest list, then the
            // Ethernet frame fallback applies.
            case "LC-OBJECT-REF":
            case "SECOND-ELEMENT-REF":
            case "OBJECT-REF":
            case "FIRST-ELEMENT-REF":
            case "REFERRABLE-REF":
            case "VALUE-REF":
            case "USE-INSTEAD-REF":
            case "SDX-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_REFERRABLE__SUBTYPES_ENUM);
               if (removed)
               {
                  break;
               }

               XAttribute destAttribute = element.AttributeNamed("DEST");
               if (destAttribute == null || destAttribute.Value != "ABSTRACT-ETHERNET-FRAME")
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               destAttribute.Value = "ETHERNET-FRAME";
               break;
            }

            case "CALLBACK-HEADER-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_SERVICE_NEEDS__SUBTYPES_ENUM);
               break;
            }

            // AGE-CONSTRAINT filters its SCOPE-REF children. The other constraint kinds below
            // filter EVENT-REF, SOURCE-REF, TARGET-REF or RESPONSE-REF children. The constraint
            // element itself is never removed here.
            case "AGE-CONSTRAINT":
            {
               foreach (XElement eventRef in element.ElementsNamed("SCOPE-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, eventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               }

               break;
            }

            case "ARBITRARY-EVENT-TRIGGERING":
            case "PERIODIC-EVENT-TRIGGERING":
            case "SPORADIC-EVENT-TRIGGERING":
            case "BURST-PATTERN-EVENT-TRIGGERING":
            case "CONCRETE-PATTERN-EVENT-TRIGGERING":
            {
               foreach (XElement eventRef in element.ElementsNamed("EVENT-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, eventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               }

               break;
            }

            case "OFFSET-TIMING-CONSTRAINT":
            {
               foreach (XElement eventRef in element.ElementsNamed("SOURCE-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, eventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               }

               foreach (XElement eventRef in element.ElementsNamed("TARGET-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, eventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               }

               break;
            }

            // The event references sit two levels down, under FORMULA, so two nested loops are
            // needed.
            case "OCCURRENCE-EXPRESSION":
            {
               foreach (XElement formula in element.ElementsNamed("FORMULA"))
               {
                  foreach (XElement eventRef in formula.ElementsNamed("EVENT-REF"))
                  {
                     AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, eventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
                  }
               }

               break;
            }

            case "TIMING-CONDITION-FORMULA":
            {
               foreach (XElement timingEventRef in element.ElementsNamed("TIMING-EVENT-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, timingEventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               }

               break;
            }

            case "TIMING-DESCRIPTION-EVENT-CHAIN":
            {
               foreach (XElement eventRef in element.ElementsNamed("RESPONSE-REF"))
               {
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, eventRef, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               }

               break;
            }

            // These reference names are themselves timing event references, so their result sets
            // removed.
            case "TRIGGERING-EVENT-REF":
            case "STIMULUS-REF":
            case "SCOPE-EVENT-REF":
            {
               removed = AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, this.new_TIMING_DESCRIPTION_EVENT__SUBTYPES_ENUM);
               break;
            }

            // The array check comes first, then the value CALLOUT is rewritten to CALLBACK.
            // BswModuleDescriptionEntriesConverter accepts both values, so its outcome does not
            // depend on whether an entry's CALL-TYPE was already rewritten.
            case "CALL-TYPE":
            {
               if (this.new_BSW_CALL_TYPE__SIMPLE.Contains(element.Value))
               {
                  this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                  element.Remove();
                  removed = true;
                  break;
               }

               if (element.Value != "CALLOUT")
               {
                  break;
               }

               this.RegisterChange(ChangeType.NonBreaking);
               element.Value = "CALLBACK";
               break;
            }

            // The enum cases from here to HANDLE-TIMEOUT-TYPE share one shape. Text found in the
            // matching __SIMPLE array removes the element with a breaking warning and sets
            // removed. Any other text leaves the element untouched.
            case "JUMP-TO-BOOT-LOADER":
            {
               if (!this.new_DIAGNOSTIC_JUMP_TO_BOOT_LOADER_ENUM__SIMPLE.Contains(element.Value))
               {
                  break;
               }

               this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
               element.Remove();
               removed = true;
               break;
            }

            case "PROCESSING-STYLE":
            {
               if (!this.new_DIAGNOSTIC_PROCESSING_STYLE_ENUM__SIMPLE.Contains(element.Value))
               {
                  break;
               }

               this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
               element.Remove();
               removed = true;
               break;
            }

            case "PHYSICAL-LAYER-TYPE":
            {
               if (!this.new_ETHERNET_PHYSICAL_LAYER_TYPE_ENUM__SIMPLE.Contains(element.Value))
               {
                  break;
               }

               this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
               element.Remove();
               removed = true;
               break;
            }

            case "CRC-VALIDATED":
            {
               if (!this.new_GLOBAL_TIME_CRC_VALIDATION_ENUM__SIMPLE.Contains(element.Value))
               {
                  break;
               }

               this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
               element.Remove();
               removed = true;
               break;
            }

            case "HANDLE-TIMEOUT-TYPE":
            {
               if (!this.new_HANDLE_TIMEOUT_ENUM__SIMPLE.Contains(element.Value))
               {
                  break;
               }

               this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
               element.Remove();
               removed = true;
               break;
            }

            case "SERVICE-KIND":
            {
               if (this.new_SERVICE_PROVIDER_ENUM__SIMPLE.Contains(element.Value))
               {
                  this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                  element.Remove();
                  removed = true;
               }

               break;
            }
         }

         // The element was detached by the second switch, so the structural rewrites, the INDEX
         // attribute and the child walk are all skipped.
         if (removed)
         {
            return;
         }

         // Third switch: structural moves and renames, numeric text normalisation, and the two
         // nested converters. Cases that remove the current element set removed again so the child
         // walk is skipped.
         switch (element.Name.LocalName)
         {
            case "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER":
            case "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER":
            {
               foreach (XElement dataIdentifierRef in element.ElementsNamed("DATA-IDENTIFIER-REF"))
               {
                  // This list is built inline: DATA-IDENTIFIER-REF children pointing at either
                  // data identifier type are filtered. The parent service stays.
                  AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, dataIdentifierRef, new[] {"DIAGNOSTIC-ABSTRACT-DATA-IDENTIFIER", "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER"});
               }

               break;
            }

            // RESPOND-TO-RESET moves from the reset class to each DIAGNOSTIC-ECU-RESET that
            // references the class. If no reset references it, the value is simply dropped.
            case "DIAGNOSTIC-ECU-RESET-CLASS":
            {
               XElement respondToReset = element.ElementNamed("RESPOND-TO-RESET");
               if (respondToReset == null)
               {
                  break;
               }

               XmlNamespaceManager namespaceManager = new(new NameTable());
               namespaceManager.AddNamespace(@"AR", @"http://autosar.org/schema/r4.0");
               // Searches the whole document for DIAGNOSTIC-ECU-RESET elements whose
               // ECU-RESET-CLASS-REF text equals this class's path from GetAutosarPath. The AR
               // prefix is bound to the AUTOSAR 4 namespace, so only elements in that namespace
               // match.
               XElement[] diagnosticEcuResetEntities = element.Document.XPathSelectElements($"//AR:DIAGNOSTIC-ECU-RESET[child::AR:ECU-RESET-CLASS-REF/text() = '{element.GetAutosarPath()}']", namespaceManager).ToArray();
               if (diagnosticEcuResetEntities.Length == 0)
               {
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "RESPOND-TO-RESET");
                  break;
               }

               // Each referencing reset without its own RESPOND-TO-RESET gets a separate deep copy
               // made by the XElement copy constructor. A reset that already has one keeps it.
               foreach (XElement diagnosticEcuResetEntity in diagnosticEcuResetEntities)
               {
                  if (diagnosticEcuResetEntity.ElementNamed("RESPOND-TO-RESET") == null)
                  {
                     diagnosticEcuResetEntity.Add(new XElement(respondToReset));
                  }
               }

               // Reported as breaking even when every reset already had a value and nothing was
               // copied. The original is then removed from the class.
               this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(Resources.MessageMovedRespondToResetToDiagnosticEcuReset, element));
               respondToReset.Remove();
               break;
            }

            // An in-system instance ref only survives when its parent has no plain
            // SWC-SERVICE-DEPENDENCY-IREF. It then loses BASE-REF and takes the plain name, and
            // CONTEXT-ROOT-SW-COMPOSITION-REF becomes ROOT-CONTEXT-REF. The switch already ran, so
            // the new name gets no further case handling, but the children are still visited.
            case "SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF":
            {
               if (element.Parent.ElementNamed("SWC-SERVICE-DEPENDENCY-IREF") == null)
               {
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "BASE-REF");
                  this.RegisterChange(ChangeType.NonBreaking);
                  element.Name = XName.Get(@"SWC-SERVICE-DEPENDENCY-IREF", element.Name.NamespaceName);
                  XElement contextRootSwCompositionRef = element.ElementNamed("CONTEXT-ROOT-SW-COMPOSITION-REF");
                  if (contextRootSwCompositionRef == null)
                  {
                     break;
                  }
                  
                  contextRootSwCompositionRef.Name = XName.Get("ROOT-CONTEXT-REF", element.Name.NamespaceName);
                  break;
               }

               // Both forms are present, so the plain one is kept. Every in-system sibling is
               // removed from the parent, and removed stops the walk into this detached element.
               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element.Parent, "SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF");
               removed = true;
               break;
            }

            // Same rule as the unmapped variant, for the MAPPED- prefixed instance references.
            case "MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF":
            {
               if (element.Parent.ElementNamed("MAPPED-SWC-SERVICE-DEPENDENCY-IREF") == null)
               {
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "BASE-REF");
                  this.RegisterChange(ChangeType.NonBreaking);
                  element.Name = XName.Get(@"MAPPED-SWC-SERVICE-DEPENDENCY-IREF", element.Name.NamespaceName);
                  XElement contextRootSwCompositionRef = element.ElementNamed("CONTEXT-ROOT-SW-COMPOSITION-REF");
                  if (contextRootSwCompositionRef == null)
                  {
                     break;
                  }

                  contextRootSwCompositionRef.Name = XName.Get("ROOT-CONTEXT-REF", element.Name.NamespaceName);
                  break;
               }

               AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element.Parent, "MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF");
               removed = true;
               break;
            }

            // Turns a BGCOLOR attribute into a BGCOLOR child placed first in the ENTRY, carrying
            // the attribute's text. If such a child already exists, the attribute is only dropped,
            // so the existing child value wins.
            case "ENTRY":
            {
               // This conversion has to be made because of a schema change from the source
               // to the target version
               XAttribute bgcolor = element.AttributeNamed("BGCOLOR");
               if (bgcolor == null)
               {
                  break;
               }

               if (element.ElementNamed("BGCOLOR") == null)
               {
                  this.RegisterChange(ChangeType.NonBreaking);
                  XElement bgcolorElement = new(XName.Get("BGCOLOR", element.Name.NamespaceName), bgcolor.Value);
                  element.AddFirst(bgcolorElement);
                  bgcolor.Remove();
               }
               else
               {
                  AbstractAutosar4SchemaConverter.RemoveAttributesNamed(this, element, "BGCOLOR");
               }

               break;
            }

            // Converts PATH-MTU-ENABLED and PATH-MTU-TIMEOUT into their IP-V-6 names and moves
            // them into place. When the IP-V-6 element already exists, the old one is removed
            // instead, so the existing value wins.
            case "ETHERNET-COMMUNICATION-CONNECTOR":
            {
               XElement pathMtuEnabled = element.ElementNamed("PATH-MTU-ENABLED");
               if (pathMtuEnabled != null)
               {
                  if (element.ElementNamed("IP-V-6-PATH-MTU-ENABLED") == null)
                  {
                     this.RegisterChange(ChangeType.NonBreaking);
                     pathMtuEnabled.Name = XName.Get(@"IP-V-6-PATH-MTU-ENABLED", pathMtuEnabled.Name.NamespaceName);

                     // The chain keeps the last match in list order. IP-V-6-PATH-MTU-TIMEOUT has
                     // the highest priority, then MAXIMUM-TRANSMISSION-UNIT, then
                     // NETWORK-ENDPOINT-REFS. With only NETWORK-ENDPOINT-REFS present, the renamed
                     // element moves before it. With none present, it stays in its old position
                     // under the new name.
                     XElement last = element.ElementNamed(@"NETWORK-ENDPOINT-REFS");
                     last = element.ElementNamed(@"MAXIMUM-TRANSMISSION-UNIT") ?? last;
                     last = element.ElementNamed(@"IP-V-6-PATH-MTU-TIMEOUT") ?? last;
                     if (last != null)
                     {
                        pathMtuEnabled.Remove();
                        last.AddBeforeSelf(pathMtuEnabled);
                     }
                  }
                  else
                  {
                     AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "PATH-MTU-ENABLED");
                  }
               }

               XElement pathMtuTimeout = element.ElementNamed("PATH-MTU-TIMEOUT");
               if (pathMtuTimeout != null)
               {
                  if (element.ElementNamed("IP-V-6-PATH-MTU-TIMEOUT") == null)
                  {
                     this.RegisterChange(ChangeType.NonBreaking);
                     pathMtuTimeout.Name = XName.Get(@"IP-V-6-PATH-MTU-TIMEOUT", pathMtuTimeout.Name.NamespaceName);

                     // Same last-wins chain for the timeout: MAXIMUM-TRANSMISSION-UNIT first, then
                     // NETWORK-ENDPOINT-REFS, then PATH-MTU-ENABLED. Without any of them the break
                     // leaves the renamed timeout where it was.
                     XElement succeeding = element.ElementNamed(@"PATH-MTU-ENABLED");
                     succeeding = element.ElementNamed(@"NETWORK-ENDPOINT-REFS") ?? succeeding;
                     succeeding = element.ElementNamed(@"MAXIMUM-TRANSMISSION-UNIT") ?? succeeding;
                     if (succeeding == null)
                     {
                        break;
                     }

                     pathMtuTimeout.Remove();
                     succeeding.AddBeforeSelf(pathMtuTimeout);
                  }
                  else
                  {
                     AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "PATH-MTU-TIMEOUT");
                  }
               }

               break;
            }

            // The numeric cases from here on pass selected child elements to
            // ChangeToAr422NumericFormat. That lowercases hex and binary prefixed values and
            // uppercases the exponent letter. The parent's name decides which children hold
            // numbers.
            case "VALUE-RESTRICTION":
            case "FM-FEATURE-DECOMPOSITION":
            {
               foreach (XElement element1 in element.ElementsNamed("MAX"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MIN"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "CAN-TP-ADDRESS":
            case "TP-ADDRESS":
            {
               foreach (XElement element1 in element.ElementsNamed("TP-ADDRESS"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "CYCLE-COUNTER":
            {
               foreach (XElement element1 in element.ElementsNamed("CYCLE-COUNTER"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "FLEXRAY-FIFO-CONFIGURATION":
            case "TD-EVENT-FR-CLUSTER-CYCLE-START":
            case "TD-EVENT-TT-CAN-CYCLE-START":
            {
               foreach (XElement element1 in element.ElementsNamed("CYCLE-REPETITION"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "NODE-NAME":
            {
               foreach (XElement element1 in element.ElementsNamed("ECU-INSTANCE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "SEGMENT-POSITION":
            {
               foreach (XElement element1 in element.ElementsNamed("SEGMENT-POSITION"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "CLIENT-ID-DEFINITION":
            {
               foreach (XElement element1 in element.ElementsNamed("CLIENT-ID"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            // Every V child of these value containers is normalised. For example, <V>1.5e3</V>
            // becomes <V>1.5E3</V>.
            case "COMPU-DEFAULT-VALUE":
            case "COMPU-INVERSE-VALUE":
            case "COMPU-CONST":
            case "RULE-ARGUMENTS":
            case "SW-VALUES-PHYS":
            case "VG":
            case "SW-ARRAYSIZE":
            {
               foreach (XElement element1 in element.ElementsNamed("V"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "FM-ATTRIBUTE-DEF":
            {
               foreach (XElement element1 in element.ElementsNamed("MAX"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MIN"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("DEFAULT-VALUE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "FM-ATTRIBUTE-VALUE":
            {
               foreach (XElement element1 in element.ElementsNamed("VALUE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "INTERNAL-CONSTRS":
            case "PHYS-CONSTRS":
            {
               foreach (XElement element1 in element.ElementsNamed("MAX-GRADIENT"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MAX-DIFF"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "PRM-CHAR":
            {
               foreach (XElement element1 in element.ElementsNamed("MIN"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("TYP"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MAX"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "AGGREGATION-CONDITION":
            case "MULTIPLICITY-RESTRICTION":
            case "REFERENCE-CONDITION":
            case "SDG-AGGREGATION-WITH-VARIATION":
            case "SDG-FOREIGN-REFERENCE":
            case "SDG-FOREIGN-REFERENCE-WITH-VARIATION":
            case "SDG-REFERENCE":
            {
               foreach (XElement element1 in element.ElementsNamed("LOWER-MULTIPLICITY"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("UPPER-MULTIPLICITY"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "PRIMITIVE-ATTRIBUTE-CONDITION":
            case "SDG-PRIMITIVE-ATTRIBUTE":
            case "SDG-PRIMITIVE-ATTRIBUTE-WITH-VARIATION":
            {
               foreach (XElement element1 in element.ElementsNamed("MAX"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MIN"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("LOWER-MULTIPLICITY"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("UPPER-MULTIPLICITY"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            // Only the ID child of these identifier and error elements is normalised, for example
            // 0XAB becomes 0xab.
            case "CONDITIONAL-CHANGE-NAD":
            case "DIAGNOSTIC-DATA-IDENTIFIER":
            case "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER":
            case "DIAGNOSTIC-INFO-TYPE":
            case "DIAGNOSTIC-MEMORY-IDENTIFIER":
            case "DIAGNOSTIC-PARAMETER-IDENTIFIER":
            case "DIAGNOSTIC-SESSION":
            case "TEST-IDENTIFIER":
            case "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER":
            case "DEVELOPMENT-ERROR":
            case "RUNTIME-ERROR":
            case "TRANSIENT-FAULT":
            {
               foreach (XElement element1 in element.ElementsNamed("ID"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "DATA-FILTER":
            case "FILTER":
            {
               foreach (XElement element1 in element.ElementsNamed("MAX"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MIN"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("PERIOD"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "DIAGNOSTIC-DATA-ELEMENT":
            {
               foreach (XElement element1 in element.ElementsNamed("MAX-NUMBER-OF-ELEMENTS"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "DIAGNOSTIC-EXTENDED-DATA-RECORD":
            {
               foreach (XElement element1 in element.ElementsNamed("RECORD-NUMBER"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "SUPPORT-INFO-BYTE":
            {
               foreach (XElement element1 in element.ElementsNamed("POSITION"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("SIZE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "END-TO-END-PROFILE":
            {
               foreach (XElement element1 in element.ElementsNamed("DATA-ID-MODE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("MAX-DELTA-COUNTER-INIT"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "IEEE-1722-TP":
            case "IEEE-1722-TP-ETHERNET-FRAME":
            {
               foreach (XElement element1 in element.ElementsNamed("VERSION"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "MC-DATA-INSTANCE":
            {
               foreach (XElement element1 in element.ElementsNamed("ARRAY-SIZE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "MODE-DECLARATION":
            {
               foreach (XElement element1 in element.ElementsNamed("VALUE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            case "PER-INSTANCE-MEMORY-SIZE":
            case "SOMEIP-TRANSFORMATION-DESCRIPTION":
            case "SOMEIP-TRANSFORMATION-PROPS":
            {
               foreach (XElement element1 in element.ElementsNamed("ALIGNMENT"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            // TGROUP keeps its column count in the COLS attribute, so the attribute overload of
            // the numeric formatter is used.
            case "TGROUP":
            {
               foreach (XAttribute element1 in element.AttributesNamed("COLS"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               break;
            }

            // Elements whose own text is the number are normalised directly. The label set
            // includes names of numeric leaves under many different parents.
            case "ERROR-CODE":
            case "START-INDEX":
            case "NEW-NAD":
            case "HEADER-LENGTH":
            case "PROP-SEG":
            case "SYNC-JUMP-WIDTH":
            case "TIME-SEG-1":
            case "TIME-SEG-2":
            case "MAX-NUMBER-OF-TIME-QUANTA-PER-BIT":
            case "IDENTIFIER":
            case "NM-CBV-POSITION":
            case "NM-NID-POSITION":
            case "NM-USER-DATA-LENGTH":
            case "TP-ADDRESS-EXTENSION-VALUE":
            case "MAX-BLOCK-SIZE":
            case "MAX-FC-WAIT":
            case "SPEED":
            case "BYTE":
            case "INVERT":
            case "MASK":
            case "BASE-CYCLE":
            case "CONSTR-LEVEL":
            case "BYTE-VALUE":
            case "ELEMENT-BYTE-VALUE":
            case "ELEMENT-POSITION":
            case "COUNTER-BASED-FDC-THRESHOLD-STORAGE-VALUE":
            case "COUNTER-DECREMENT-STEP-SIZE":
            case "COUNTER-FAILED-THRESHOLD":
            case "COUNTER-INCREMENT-STEP-SIZE":
            case "COUNTER-JUMP-DOWN-VALUE":
            case "COUNTER-JUMP-UP-VALUE":
            case "COUNTER-PASSED-THRESHOLD":
            case "ADDRESS":
            case "SELECTOR-FIELD-CODE":
            case "MAX-CYCLES":
            case "MAX-SLOTS":
            case "DIAGNOSTIC-ADDRESS":
            case "DATA-OFFSET":
            case "MAXIMUM-RECEIVE-BUFFER-LENGTH":
            case "MAXIMUM-TRANSMIT-BUFFER-LENGTH":
            case "NUMBER-OF-REPETITIONS":
            case "MAX-AR":
            case "MAX-AS":
            case "MAX-BS":
            case "MAX-BUFFER-REQUEST":
            case "MAX-FR-IF":
            case "MAX-RETRIES":
            case "CONNECTION-PRIO-PDUS":
            case "ACTION-POINT-OFFSET":
            case "CAS-RX-LOW-MAX":
            case "COLD-START-ATTEMPTS":
            case "CYCLE-COUNT-MAX":
            case "DYNAMIC-SLOT-IDLE-PHASE":
            case "IGNORE-AFTER-TX":
            case "LISTEN-NOISE":
            case "MACRO-PER-CYCLE":
            case "MAX-WITHOUT-CLOCK-CORRECTION-FATAL":
            case "MAX-WITHOUT-CLOCK-CORRECTION-PASSIVE":
            case "MINISLOT-ACTION-POINT-OFFSET":
            case "MINISLOT-DURATION":
            case "NETWORK-IDLE-TIME":
            case "NETWORK-MANAGEMENT-VECTOR-LENGTH":
            case "NUMBER-OF-MINISLOTS":
            case "NUMBER-OF-STATIC-SLOTS":
            case "OFFSET-CORRECTION-START":
            case "PAYLOAD-LENGTH-STATIC":
            case "SAFETY-MARGIN":
            case "STATIC-SLOT-DURATION":
            case "SYMBOL-WINDOW":
            case "SYMBOL-WINDOW-ACTION-POINT-OFFSET":
            case "SYNC-FRAME-ID-COUNT-MAX":
            case "TRANSMISSION-START-SEQUENCE-DURATION":
            case "WAKEUP-RX-IDLE":
            case "WAKEUP-RX-LOW":
            case "WAKEUP-RX-WINDOW":
            case "WAKEUP-TX-ACTIVE":
            case "WAKEUP-TX-IDLE":
            case "ACCEPTED-STARTUP-RANGE":
            case "ALLOW-PASSIVE-TO-ACTIVE":
            case "CLUSTER-DRIFT-DAMPING":
            case "DECODING-CORRECTION":
            case "DELAY-COMPENSATION-A":
            case "DELAY-COMPENSATION-B":
            case "EXTERN-OFFSET-CORRECTION":
            case "EXTERN-RATE-CORRECTION":
            case "LATEST-TX":
            case "LISTEN-TIMEOUT":
            case "MACRO-INITIAL-OFFSET-A":
            case "MACRO-INITIAL-OFFSET-B":
            case "MAXIMUM-DYNAMIC-PAYLOAD-LENGTH":
            case "MICRO-INITIAL-OFFSET-A":
            case "MICRO-INITIAL-OFFSET-B":
            case "MICRO-PER-CYCLE":
            case "OFFSET-CORRECTION-OUT":
            case "RATE-CORRECTION-OUT":
            case "SAMPLES-PER-MICROTICK":
            case "WAKE-UP-PATTERN":
            case "FIFO-DEPTH":
            case "MSG-ID-MASK":
            case "MSG-ID-MATCH":
            case "RANGE-MAX":
            case "RANGE-MIN":
            case "NM-DATA-CYCLE":
            case "NM-READY-SLEEP-COUNT":
            case "NM-REPETITION-CYCLE":
            case "NM-VOTING-CYCLE":
            case "MAX-BUFFER-SIZE":
            case "MAX-NUMBER-OF-NPDU-PER-CYCLE":
            case "SEPARATION-CYCLE-EXPONENT":
            case "FRAME-LENGTH":
            case "INDEX":
            case "PIN-NUMBER":
            case "LENGTH":
            case "UNUSED-BIT-PATTERN":
            case "START-POSITION":
            case "UPDATE-INDICATION-BIT-POSITION":
            case "FUNCTION":
            case "FUNCTION-INSTANCE":
            case "IDENTITIY-NUMBER":
            case "INDUSTRY-GROUP":
            case "MANUFACTURER-CODE":
            case "VEHICLE-SYSTEM":
            case "VEHICLE-SYSTEM-INSTANCE":
            case "PGN":
            case "INITIAL-NAD":
            case "RESPONSE-ERROR-POSITION":
            case "CONFIGURED-NAD":
            case "MAX-NUMBER-OF-RESP-PENDING-FRAMES":
            case "CSE-CODE-FACTOR":
            case "SELECTOR-FIELD-LENGTH":
            case "SELECTOR-FIELD-START-POSITION":
            case "NM-NODE-ID":
            case "RELATIVE":
            case "MAX-SIZE-TO-FILL":
            case "POSITION-IN-TABLE":
            case "SEGMENT-LENGTH":
            case "PDU-COUNTER-SIZE":
            case "PDU-COUNTER-START-POSITION":
            case "PDU-COUNTER-THRESHOLD":
            case "PDU-REPLICATION-VOTING":
            case "PORT-ADDRESS":
            case "BIT-POSITION":
            case "NUMBER-OF-BITS":
            case "SW-RECORD-LAYOUT-GROUP-STEP":
            case "SW-RECORD-LAYOUT-V-FIX-VALUE":
            case "SW-FILL-CHARACTER":
            case "MAX-HEADER-ID":
            case "MIN-HEADER-ID":
            case "TIME-MARK":
            case "BASIC-CYCLE-LENGTH":
            case "APPL-WATCHDOG-LIMIT":
            case "EXPECTED-TX-TRIGGER":
            case "INITIAL-REF-OFFSET":
            case "TIME-MASTER-PRIORITY":
            case "TIME-TRIGGERED-CAN-LEVEL":
            case "TX-ENABLE-WINDOW-LENGTH":
            case "LENGTH-EXP":
            case "MASS-EXP":
            case "TIME-EXP":
            case "CURRENT-EXP":
            case "TEMPERATURE-EXP":
            case "MOLAR-AMOUNT-EXP":
            case "LUMINOUS-INTENSITY-EXP":
            case "ABS":
            case "TOL":
            case "SW-INTENDED-RESOLUTION":
            case "MAX-LENGTH":
            case "MIN-LENGTH":
            case "PRIORITY":
            case "MESSAGE-ID":
            case "BASE-TYPE-SIZE":
            case "MAX-BASE-TYPE-SIZE":
            case "MEM-ALIGNMENT":
            case "QUEUE-LENGTH":
            case "TARGET-MODULE-ID":
            case "MODULE-ID":
            case "SERVICE-ID":
            case "MAX-NUMBER-OF-OCCURRENCES":
            case "MIN-NUMBER-OF-OCCURRENCES":
            case "BOR-COUNTER-L-1-TO-L-2":
            case "PNC-WAKEUP-CAN-ID":
            case "PNC-WAKEUP-CAN-ID-MASK":
            case "PNC-WAKEUP-DLC":
            case "PADDING-VALUE":
            case "RX-MASK":
            case "TX-MASK":
            case "FUP-DATA-ID-LIST":
            case "OFNS-DATA-ID-LIST":
            case "OFS-DATA-ID-LIST":
            case "SYNC-DATA-ID-LIST":
            case "NM-CAR-WAKE-UP-BIT-POSITION":
            case "NM-CAR-WAKE-UP-FILTER-NODE-ID":
            case "NM-IMMEDIATE-NM-TRANSMISSIONS":
            case "LOWER-CAN-ID":
            case "UPPER-CAN-ID":
            case "CHANNEL-ID":
            case "LENGTH-CLIENT-ID":
            case "LENGTH-SEQUENCE-COUNTER":
            case "EVENT-GROUP-IDENTIFIER":
            case "INSTANCE-IDENTIFIER":
            case "HEADER-ID-LONG-HEADER":
            case "HEADER-ID-SHORT-HEADER":
            case "THRESHOLD-SIZE":
            case "COUPLING-PORT-SPEED":
            case "ASSIGNED-TRAFFIC-CLASS":
            case "MINIMUM-FIFO-LENGTH":
            case "DATA-LENGTH":
            case "IDLE-SLOPE":
            case "TRAFFIC-CLASS":
            case "MAXIMUM-KEY-LENGTH":
            case "OFFSET":
            case "SECURITY-ACCESS-LEVEL":
            case "CUSTOM-SUB-FUNCTION-NUMBER":
            case "SUBNET-NUMBER":
            case "SUB-NODE-NUMBER":
            case "DTC-STATUS-AVAILABILITY-MASK":
            case "MAX-NUMBER-OF-EVENT-ENTRIES":
            case "MAX-NUMBER-OF-REQUEST-CORRECTLY-RECEIVED-RESPONSE-PENDING":
            case "DTC-SETTING-PARAMETER":
            case "CUSTOM-SERVICE-ID":
            case "DID-SIZE":
            case "MAX-SOURCE-ELEMENT":
            case "NRC-VALUE":
            case "DTC-NUMBER":
            case "OBD-DTC-NUMBER":
            case "UDS-DTC-NUMBER":
            case "DID-NUMBER":
            case "SPN":
            case "OBD-MID":
            case "MEMORY-ID":
            case "MEMORY-HIGH-ADDRESS":
            case "MEMORY-LOW-ADDRESS":
            case "BIT-OFFSET":
            case "PID-SIZE":
            case "SUPPORT-INFO-BIT":
            case "MAX-DID-TO-READ":
            case "MAX-PERIODIC-DID-TO-READ":
            case "SCHEDULER-MAX-NUMBER":
            case "ROUTINE-INFO":
            case "RID-NUMBER":
            case "REQUEST-SEED-ID":
            case "ACCESS-DATA-RECORD-SIZE":
            case "KEY-SIZE":
            case "NUM-FAILED-SECURITY-ACCESS":
            case "SEED-SIZE":
            case "UAS-ID":
            case "REQUEST-DATA-SIZE":
            case "RESPONSE-DATA-SIZE":
            case "FMI":
            case "FDC-THRESHOLD-STORAGE-VALUE":
            case "MAX-NUMBER-FREEZE-FRAME-RECORDS":
            case "FUNCTIONAL-UNIT":
            case "UDS-DTC-VALUE":
            case "DATA-LENGTH-REQUEST":
            case "DATA-LENGTH-RESPONSE":
            case "DATA-ID":
            case "CRC-OFFSET":
            case "COUNTER-OFFSET":
            case "MAX-NO-NEW-OR-REPEATED-DATA":
            case "SYNC-COUNTER-INIT":
            case "DATA-ID-NIBBLE-OFFSET":
            case "MAX-DELTA-COUNTER":
            case "MAX-ERROR-STATE-INIT":
            case "MAX-ERROR-STATE-INVALID":
            case "MAX-ERROR-STATE-VALID":
            case "MIN-OK-STATE-INIT":
            case "MIN-OK-STATE-INVALID":
            case "MIN-OK-STATE-VALID":
            case "WINDOW-SIZE":
            case "UPPER-HEADER-BITS-TO-SHIFT":
            case "MAX-DATA-LENGTH":
            case "MIN-DATA-LENGTH":
            case "NUMERICAL-VALUE":
            case "VLAN-PRIORITY":
            case "MAXIMUM-TRANSMISSION-UNIT":
            case "NEIGHBOR-CACHE-SIZE":
            case "INGRESS-PRIORITY":
            case "REGENERATED-PRIORITY":
            case "MULTICAST-THRESHOLD":
            case "SLOT-ID":
            case "KEY-SLOT-ID":
            case "SECOND-KEY-SLOT-ID":
            case "NM-INSTANCE-ID":
            case "PID":
            case "SEQUENCE-COUNTER-JUMP-WIDTH":
            case "DOMAIN-ID":
            case "TIME-LEAP-HEALING-COUNTER":
            case "PDUR-TP-CHUNK-SIZE":
            case "KEY-ID":
            case "ALLOWED-I-PV-6-EXT-HEADER":
            case "STREAM-IDENTIFIER":
            case "SUB-TYPE":
            case "VENDOR-ID":
            case "INITIAL-REPETITIONS-MAX":
            case "ASSIGNMENT-PRIORITY":
            case "TTL":
            case "HOP-COUNT":
            case "IP-ADDRESS-PREFIX-LENGTH":
            case "NETWORK-ID":
            case "FUNCTION-ID":
            case "DIAGNOSTIC-MESSAGE-TYPE":
            case "BUFFER-RATIO":
            case "MAX-EXP-BS":
            case "SUPPLIER-ID":
            case "VARIANT-ID":
            case "AVERAGE-MEMORY-CONSUMPTION":
            case "MAXIMUM-MEMORY-CONSUMPTION":
            case "MINIMUM-MEMORY-CONSUMPTION":
            case "ON-TRANSITION-VALUE":
            case "NM-CHANNEL-ID":
            case "NM-COORD-CLUSTER":
            case "N-DATA-SETS":
            case "N-ROM-BLOCKS":
            case "WRITING-FREQUENCY":
            case "TEST-ID":
            case "INFO-TYPE":
            case "ON-BOARD-MONITOR-ID":
            case "UNIT-AND-SCALING-ID":
            case "PARAMETER-ID":
            case "META-DATA-LENGTH":
            case "PNC-IDENTIFIER":
            case "REACTION-CODE":
            case "SERVICE-IDENTIFIER":
            case "MEMORY-CONSUMPTION":
            case "RPT-EVENT-ID":
            case "MAX-RPT-EVENT-ID":
            case "MIN-RPT-EVENT-ID":
            case "MAX-SERVICE-POINT-ID":
            case "MIN-SERVICE-POINT-ID":
            case "SSRC":
            case "INTERFACE-VERSION":
            case "SIZE-OF-ARRAY-LENGTH-FIELDS":
            case "SIZE-OF-STRUCT-LENGTH-FIELDS":
            case "SIZE-OF-UNION-LENGTH-FIELDS":
            case "SIZE-OF-ARRAY-LENGTH-FIELD":
            case "SIZE-OF-STRUCT-LENGTH-FIELD":
            case "SIZE-OF-UNION-LENGTH-FIELD":
            case "CLIENT-SERVICE-MAJOR-VERSION":
            case "CLIENT-SERVICE-MINOR-VERSION":
            case "SERVER-SERVICE-MAJOR-VERSION":
            case "SERVER-SERVICE-MINOR-VERSION":
            case "AUTH-INFO-TX-LENGTH":
            case "FRESHNESS-COUNTER-SYNC-ATTEMPTS":
            case "FRESHNESS-TIMESTAMP-TIME-PERIOD-FACTOR":
            case "FRESHNESS-VALUE-LENGTH":
            case "FRESHNESS-VALUE-TX-LENGTH":
            case "AUTH-DATA-FRESHNESS-LENGTH":
            case "AUTH-DATA-FRESHNESS-START-POSITION":
            case "AUTHENTICATION-BUILD-ATTEMPTS":
            case "AUTHENTICATION-RETRIES":
            case "FRESHNESS-VALUE-ID":
            case "MESSAGE-LINK-LENGTH":
            case "MESSAGE-LINK-POSITION":
            case "SECONDARY-FRESHNESS-VALUE-ID":
            case "PDU-COLLECTION-MAX-BUFFER-SIZE":
            case "DIFFERENTIATED-SERVICE-FIELD":
            case "FLOW-LABEL":
            case "HEADER-ID":
            case "TOLERATED-FAILED-CYCLES":
            case "PNC-VECTOR-LENGTH":
            case "PNC-VECTOR-OFFSET":
            case "ALLOWED-TCP-OPTION":
            case "KEEP-ALIVE-PROBES-MAX":
            case "RECEIVE-WINDOW-MIN":
            case "PORT-NUMBER":
            case "VLAN-IDENTIFIER":
            case "DEFAULT-PRIORITY":
            case "CAN-FD-BAUDRATE":
            case "PNC-WAKEUP-DATA-MASK":
            case "BAUDRATE":
            case "PNC-FILTER-DATA-MASK":
            case "X":
            {
               this.ChangeToAr422NumericFormat(element);
               break;
            }

            // SIZE gets the plain numeric rule. ALIGNMENT gets the alignment rule, which may
            // remove it when its value is PTR. That bool is ignored because only the child is gone
            // and the section itself stays.
            case "MEMORY-SECTION":
            {
               foreach (XElement element1 in element.ElementsNamed("SIZE"))
               {
                  this.ChangeToAr422NumericFormat(element1);
               }

               foreach (XElement element1 in element.ElementsNamed("ALIGNMENT"))
               {
                  this.ChangeToAr422AlignmentTypeFormat(element1);
               }

               break;
            }

            // Here the element itself is the alignment, so removal by the value PTR sets removed
            // and skips its children.
            case "SW-ALIGNMENT":
            {
               removed = this.ChangeToAr422AlignmentTypeFormat(element);
               break;
            }

            // An FT without an L attribute gets L="FOR-ALL". The attribute is created in no
            // namespace.
            case "FT":
            {
               if (element.AttributeNamed("L") == null)
               {
                  this.RegisterChange(ChangeType.NonBreaking);
                  element.Add(new XAttribute(XName.Get("L"), @"FOR-ALL"));
               }

               break;
            }

            // An address whose text is exactly ANY is removed with a breaking warning. Literal
            // addresses pass through unchanged.
            case "DEFAULT-GATEWAY":
            case "DNS-SERVER-ADDRESS":
            case "IPV-4-ADDRESS":
            case "NETWORK-MASK":
            case "ADDRESS-RANGE-LOWER-BOUND":
            case "ADDRESS-RANGE-UPPER-BOUND":
            case "DEFAULT-ROUTER":
            case "IPV-6-ADDRESS":
            {
               if (element.Value == @"ANY")
               {
                  this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                  element.Remove();
                  removed = true;
               }

               break;
            }

            // MAC addresses are uppercased invariantly, for example 0a:1b:2c:3d:4e:5f becomes
            // 0A:1B:2C:3D:4E:5F. A change is only registered when the text differs.
            case "MAC-UNICAST-ADDRESS":
            case "MAC-MULTICAST-ADDRESS":
            {
               if (element.Value != element.Value.ToUpperInvariant())
               {
                  this.RegisterChange(ChangeType.NonBreaking);
                  element.Value = element.Value.ToUpperInvariant();
               }

               break;
            }

            // Three outcomes. If only one of the two partition mapping containers has entries,
            // both are dropped as incomplete. If neither has entries, empty containers are dropped
            // silently. Otherwise, the mappings are folded into SW-MAPPINGS and a breaking warning
            // is registered.
            case "SYSTEM-MAPPING":
            {
               SwcEcuPartitionMappingConverter converter = new(element);
               if (converter.AreMappingsIncomplete())
               {
                  this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(Resources.MessageRemovedIncompleteApplicationPartitionMapping, element));
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS");
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "SWC-TO-APPLICATION-PARTITION-MAPPINGS");
               }
               else if (converter.HasNoMappings())
               {
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS");
                  AbstractAutosar4SchemaConverter.RemoveElementsNamed(this, element, "SWC-TO-APPLICATION-PARTITION-MAPPINGS");
               }
               else
               {
                  converter.PerformConversion();
                  this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(Resources.MessageRemovedApplicationPartitionMappingAndPreservedSwcEcuPartitionMapping, element));
               }

               break;
            }

            // Runs only if the description has EXPECTED-ENTRYS or IMPLEMENTED-ENTRYS. Entries are
            // copied into their new containers now, while the old containers are queued in
            // deleteWhenFinished.
            case "BSW-MODULE-DESCRIPTION":
               {
                  BswModuleDescriptionEntriesConverter converter = new(element);
                  if (converter.MustConvert())
                  {
                     converter.PerformConversion(out IEnumerable<Tuple<XElement, string>> successfulElements, out IEnumerable<Tuple<XElement, string, string>> failedElements, out IEnumerable<XElement> elementsToDeleteAtTheEnd);
                     foreach (XElement element1 in elementsToDeleteAtTheEnd)
                     {
                        this.deleteWhenFinished.Add(element1);
                     }

                     // A single non-breaking change is registered, however many entries were
                     // moved.
                     if (successfulElements.Any())
                     {
                        this.RegisterChange(ChangeType.NonBreaking);
                     }

                     // Failures are grouped under one parent warning with a child message per
                     // entry. An empty path from GetModuleEntry, recorded when
                     // BSW-MODULE-ENTRY-REF is missing or empty, is shown as <null>.
                     if (failedElements.Any())
                     {
                        RawMessage parent = AutosarSerializerMessages.SchemaConverterWarningMessage(Resources.MessageCouldNotConvertBswModuleEntryRefs, element);
                        foreach (Tuple<XElement, string, string> failedElement in failedElements)
                        {
                           parent.AddChild(AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageCouldNotConvertReferenceWithReason, string.IsNullOrEmpty(failedElement.Item2) ? @"<null>" : failedElement.Item2, failedElement.Item3), failedElement.Item1));
                        }

                        this.RegisterChange(ChangeType.Breaking, parent);
                     }
                  }

                  break;
               }
         }

         // Covers removals made by the third switch, such as SW-ALIGNMENT with PTR or an IP
         // address of ANY.
         if (removed)
         {
            return;
         }

         // INDEX attributes are normalised on any element that reaches this point, whatever its
         // name.
         XAttribute indexAttribute = element.AttributeNamed("INDEX");
         if (indexAttribute != null)
         {
            this.ChangeToAr422NumericFormat(indexAttribute);
         }

         // The child list is copied with ToList first, because children can remove themselves or
         // their siblings while the loop runs.
         foreach (XElement childElement in element.Elements().ToList())
         {
            this.RecurseElements(childElement);
         }

         // Only the root's invocation gets here after every descendant is done. Every queued BSW
         // entry container is removed at this point, after every description's XPath lookups have
         // run.
         if (element == element.Document.Root)
         {
            foreach (XElement xElement in this.deleteWhenFinished)
            {
               xElement.Remove();
            }
         }
      }

      /// <summary>
      /// Normalises numeric text. Values starting with 0x, 0X or 0B are lowercased in full, for
      /// example 0XFF becomes 0xff and 0B101 becomes 0b101. Any other value has every e replaced by
      /// E, for example 2.5e-3 becomes 2.5E-3.
      /// </summary>
      private void ChangeToAr422NumericFormat(XElement element)
      {
         if (element.Value.StartsWith(@"0x") || element.Value.StartsWith(@"0X") || element.Value.StartsWith(@"0B"))
         {
            this.RegisterChange(ChangeType.NonBreaking);
            element.Value = element.Value.ToLowerInvariant();
            // The early return matters for hex. After lowercasing, 0x1E is 0x1e, and the e
            // replacement below would turn it back into 0x1E.
            return;
         }

         // A value without e, such as 42, yields an equal string, so no change is registered.
         string format = element.Value.Replace('e', 'E');
         if (format != element.Value)
         {
            this.RegisterChange(ChangeType.NonBreaking);
            element.Value = format;
         }
      }

      /// <summary>
      /// Same rules as the element overload, applied to attribute text such as INDEX or COLS.
      /// </summary>
      private void ChangeToAr422NumericFormat(XAttribute attribute)
      {
         if (attribute.Value.StartsWith(@"0x") || attribute.Value.StartsWith(@"0X") || attribute.Value.StartsWith(@"0B"))
         {
            this.RegisterChange(ChangeType.NonBreaking);
            attribute.Value = attribute.Value.ToLowerInvariant();
            return;
         }

         string format = attribute.Value.Replace('e', 'E');
         if (format != attribute.Value)
         {
            this.RegisterChange(ChangeType.NonBreaking);
            attribute.Value = format;
         }
      }

      /// <summary>
      /// Alignment values are lowercased when prefixed like hex. The value PTR is removed with a
      /// breaking warning and returns true. Anything else, such as 8, is left as is and returns
      /// false. The return value tells the caller whether the element was detached.
      /// </summary>
      private bool ChangeToAr422AlignmentTypeFormat(XElement element)
      {
         if (element.Value.StartsWith(@"0x") || element.Value.StartsWith(@"0X") || element.Value.StartsWith(@"0B"))
         {
            this.RegisterChange(ChangeType.NonBreaking);
            element.Value = element.Value.ToLowerInvariant();
            return false;
         }

         if (element.Value == @"PTR")
         {
            this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
            element.Remove();
            return true;
         }

         return false;
      }

      /// <summary>
      /// Converts application-partition mappings into SWC-TO-ECU-MAPPING entries under SW-MAPPINGS.
      /// Each SWC instance is joined to its ECU partition via its application partition, and
      /// instances are grouped per ECU partition. A matching existing mapping is reused, or else a
      /// new one is created. The two source containers are removed at the end.
      /// </summary>
      private class SwcEcuPartitionMappingConverter
      {
         /// <summary>
         /// Value and optional BASE attribute of a reference element, compared by value. It is used
         /// as a dictionary key and for comparing instance-ref parts.
         /// </summary>
         private class Ref
         {
            public string Value { get; }

            public string Base { get; }

            /// <summary>
            /// A null element is allowed and gives a Ref with both properties null. Two missing
            /// references therefore compare equal, which SwcIrefsEqual relies on when an optional
            /// ref is absent on both sides.
            /// </summary>
            public Ref(XElement refElement)
            {
               Value = refElement?.Value;
               Base = refElement?.AttributeNamed(@"BASE")?.Value;
            }

            /// <summary>
            /// Equal only when both Value and Base match, so the same path under different BASE
            /// values counts as different.
            /// </summary>
            public override bool Equals(object obj)
            {
               if (obj is not Ref otherRef)
               {
                  return false;
               }

               return otherRef.Value == Value && otherRef.Base == Base;
            }

            /// <summary>
            /// The hash combines the same two strings that Equals compares. Equal Refs land in the
            /// same group in GetEcuPartitionMapping.
            /// </summary>
            public override int GetHashCode()
            {
               return new Tuple<string, string>(Value, Base).GetHashCode();
            }

            /// <summary>
            /// For example, Base Sys and Value /Ecu/P1 give (Sys) /Ecu/P1. Without a base, only the
            /// value is returned.
            /// </summary>
            public override string ToString()
            {
               return Base == null ? Value : @"(" + Base + @") " + Value;
            }
         }

         private readonly XElement systemMappingElement;
         private readonly string namespaceName;
         /// <summary>
         /// Snapshots of the children of the two source containers, taken at construction. They are
         /// empty arrays when a container is missing.
         /// </summary>
         private readonly XElement[] appPartitionToEcuPartitionMappingElements;
         private readonly XElement[] swcToAppPartitionMappingElements;

         /// <summary>
         /// Set by PerformConversion. existingMappings is the SW-MAPPINGS content before any
         /// additions. reusedMappings and modifiedMappings track which of those were matched or
         /// stripped.
         /// </summary>
         private XElement swMappingElement;
         private XElement[] existingMappings;
         private ISet<XElement> modifiedMappings;
         private ISet<XElement> reusedMappings;

         public SwcEcuPartitionMappingConverter(XElement systemMappingElement)
         {
            this.systemMappingElement = systemMappingElement;
            namespaceName = this.systemMappingElement.Name.NamespaceName;
            appPartitionToEcuPartitionMappingElements = this.systemMappingElement.ElementNamed(@"APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS")?.Elements().ToArray() ?? Array.Empty<XElement>();
            swcToAppPartitionMappingElements = this.systemMappingElement.ElementNamed(@"SWC-TO-APPLICATION-PARTITION-MAPPINGS")?.Elements().ToArray() ?? Array.Empty<XElement>();
         }

         /// <summary>
         /// True if either container has at least one child of any name.
         /// </summary>
         public bool HasMappings()
         {
            return appPartitionToEcuPartitionMappingElements.Any() || swcToAppPartitionMappingElements.Any();
         }

         public bool HasNoMappings()
         {
            return appPartitionToEcuPartitionMappingElements.Length == 0 && swcToAppPartitionMappingElements.Length == 0;
         }

         /// <summary>
         /// True when exactly one side has entries. For example, three partition-to-ECU mappings
         /// with no SWC-to-partition mappings count as incomplete. Both empty gives false, which is
         /// the HasNoMappings case.
         /// </summary>
         public bool AreMappingsIncomplete()
         {
            return HasMappings() && appPartitionToEcuPartitionMappingElements.Any() != swcToAppPartitionMappingElements.Any();
         }

         /// <summary>
         /// Call only after AreMappingsIncomplete and HasNoMappings are both false. The method
         /// creates SW-MAPPINGS if needed even when no SWC instance joins to an ECU partition, and
         /// it always removes both source containers.
         /// </summary>
         public void PerformConversion()
         {
            Dictionary<Ref, List<XElement>> ecuPartitionMapping = GetEcuPartitionMapping();

            // Creating SW-MAPPINGS first means the lookup below always finds it. The snapshot
            // taken afterwards excludes mappings added later in this method.
            CreateSwMappingsElementIfNotExist();
            swMappingElement = systemMappingElement.ElementNamed(@"SW-MAPPINGS");
            existingMappings = swMappingElement.Elements().ToArray();

            modifiedMappings = new HashSet<XElement>();
            reusedMappings = new HashSet<XElement>();

            // Groups are processed in ordinal order of the ECU partition path. The sequence of new
            // SwMapping names therefore follows the paths, not document order.
            foreach (KeyValuePair<Ref, List<XElement>> currentGroup in ecuPartitionMapping.OrderBy(e => e.Key.Value))
            {
               Ref ecuPartitionRef = currentGroup.Key;
               List<XElement> swcIrefs = currentGroup.Value;

               // GetEcuPartitionMapping creates each list with one element, so this guard only
               // protects against empty groups.
               if (swcIrefs.Count == 0)
               {
                  continue;
               }

               // A candidate must not have been reused or stripped already. Its COMPONENT-IREFS
               // must be non-empty, hold as many children as the group, and each group iref must
               // match exactly one child. Order does not matter: group {A,B} matches irefs {B,A},
               // but not {A,A}.
               XElement reusableMapping = (from existingMapping in existingMappings.Except(reusedMappings).Except(modifiedMappings)
                                           let componentIrefs = existingMapping.ElementNamed(@"COMPONENT-IREFS")
                                           where componentIrefs != null && componentIrefs.Elements().Any()
                                                                                       && swcIrefs.Count == componentIrefs.Elements().Count()
                                                                                       && swcIrefs.All(swcIref => componentIrefs.Elements().Count(swcIref2 => SwcIrefsEqual(swcIref, swcIref2)) == 1) // equal & each element only once
                                           select existingMapping).FirstOrDefault();
               // A reused mapping keeps its contents. It only gains a PARTITION-REF if it has
               // none, placed before PROCESSING-UNIT-REF or else VARIATION-POINT, or appended. An
               // existing PARTITION-REF is left as it is.
               if (reusableMapping != null)
               {
                  reusedMappings.Add(reusableMapping);

                  if (reusableMapping.ElementNamed(@"PARTITION-REF") == null)
                  {
                     XElement partitionRefElement = CreatePartitionRefElement(ecuPartitionRef);
                     XElement succeeding = reusableMapping.ElementNamed(@"PROCESSING-UNIT-REF") ?? reusableMapping.ElementNamed(@"VARIATION-POINT");
                     if (succeeding != null)
                     {
                        succeeding.AddBeforeSelf(partitionRefElement);
                     }
                     else
                     {
                        reusableMapping.Add(partitionRefElement);
                     }
                  }
               }
               else
               {
                  // SW-MAPPING with SWC-TO-ECU-MAPPING with SHORT-NAME (unique), COMPONENT-IREFS (from mappings) and PARTITION-REF

                  XElement swcToEcuMapping = new(XName.Get(@"SWC-TO-ECU-MAPPING", namespaceName));

                  // The name is checked against the short names from GetChildShortNames of the
                  // system mapping, starting again from SwMapping1 on each call.
                  string uniqueSwMappingName = GetUniqueSwMappingName();
                  swcToEcuMapping.Add(new XElement(XName.Get(@"SHORT-NAME", namespaceName), uniqueSwMappingName));

                  XElement componentIrefs = new(XName.Get(@"COMPONENT-IREFS", namespaceName));
                  swcToEcuMapping.Add(componentIrefs);
                  // Each SWC instance ref is deep-copied and renamed to COMPONENT-IREF. The
                  // original stays in the source container until that container is removed at the
                  // end.
                  foreach (XElement swcIref in swcIrefs)
                  {
                     XElement componentIref = new(swcIref);
                     componentIref.Name = XName.Get(@"COMPONENT-IREF", namespaceName);
                     componentIrefs.Add(componentIref);
                  }

                  // add ECU-INSTANCE-REF only if ECU part specified
                  if (ecuPartitionRef.Value.Contains(@"/"))
                  {
                     // The ECU instance path is everything before the last slash of the partition
                     // path. For example, /Ecus/Ecu1/Part1 gives /Ecus/Ecu1, with DEST
                     // ECU-INSTANCE and the same BASE. A path without a slash gets no
                     // ECU-INSTANCE-REF.
                     XElement ecuInstanceRef = new XElement(XName.Get(@"ECU-INSTANCE-REF", namespaceName), ecuPartitionRef.Value.Substring(0, ecuPartitionRef.Value.LastIndexOf(@"/", StringComparison.Ordinal)));
                     ecuInstanceRef.Add(new XAttribute(XName.Get(@"DEST"), @"ECU-INSTANCE"));
                     if (ecuPartitionRef.Base != null)
                     {
                        ecuInstanceRef.Add(new XAttribute(XName.Get(@"BASE"), ecuPartitionRef.Base));
                     }

                     swcToEcuMapping.Add(ecuInstanceRef);
                  }

                  XElement partitionRefElement = CreatePartitionRefElement(ecuPartitionRef);
                  swcToEcuMapping.Add(partitionRefElement);

                  swMappingElement.Add(swcToEcuMapping);

                  // Only on this path are the group's instances stripped from the other
                  // pre-existing, non-reused mappings, so each instance ends up only in its new
                  // mapping. The reuse path does not strip.
                  RemoveSwcInstanceRefsFromExistingMappings(swcIrefs);
               }
            }

            // remove SwcToEcuMappings that become empty through the process above
            RemoveMappingsThatBecameEmpty();

            // The two source containers are removed last. Both the join and the instance-ref
            // copies rely on their content until this point.
            systemMappingElement.ElementNamed(@"APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS")?.Remove();
            systemMappingElement.ElementNamed(@"SWC-TO-APPLICATION-PARTITION-MAPPINGS")?.Remove();
         }

         /// <summary>
         /// Deletes stripped mappings left without any COMPONENT-IREFS child, or without the
         /// container. Reused and untouched mappings are not examined.
         /// </summary>
         private void RemoveMappingsThatBecameEmpty()
         {
            foreach (XElement modifiedMapping in modifiedMappings)
            {
               XElement componentIrefs = modifiedMapping.ElementNamed(@"COMPONENT-IREFS");
               if (componentIrefs == null || !componentIrefs.Elements().Any())
               {
                  modifiedMapping.Remove();
               }
            }
         }

         /// <summary>
         /// Visits every snapshot mapping except the reused ones, including ones already stripped.
         /// Each COMPONENT-IREF equal to one of the given instance refs is removed, and its mapping
         /// is marked modified.
         /// </summary>
         private void RemoveSwcInstanceRefsFromExistingMappings(List<XElement> ecuPartitionSwcs)
         {
            foreach (XElement existingMapping in existingMappings.Except(reusedMappings))
            {
               XElement existingComponentIrefs = existingMapping.ElementNamed(@"COMPONENT-IREFS");
               if (existingComponentIrefs != null)
               {
                  foreach (XElement existingComponentIref in existingComponentIrefs.ElementsNamed(@"COMPONENT-IREF"))
                  {
                     foreach (XElement ecuPartitionSwc in ecuPartitionSwcs)
                     {
                        if (SwcIrefsEqual(existingComponentIref, ecuPartitionSwc))
                        {
                           modifiedMappings.Add(existingMapping);
                           existingComponentIref.Remove();
                           break;
                        }
                     }
                  }
               }
            }
         }

         /// <summary>
         /// Counts up from 1 and returns the first free name. For example, if SwMapping1 and
         /// SwMapping2 exist, it returns SwMapping3.
         /// </summary>
         private string GetUniqueSwMappingName()
         {
            int i = 0;
            string name;
            do
            {
               i++;
               name = @"SwMapping" + i;
            }
            while (systemMappingElement.GetChildShortNames().Contains(name));

            return name;
         }

         /// <summary>
         /// Builds PARTITION-REF with DEST ECU-PARTITION. The BASE attribute is added only when the
         /// source reference had one.
         /// </summary>
         private XElement CreatePartitionRefElement(Ref ecuPartition)
         {
            XElement partitionRefElement = new(XName.Get(@"PARTITION-REF", namespaceName));
            partitionRefElement.Value = ecuPartition.Value;
            partitionRefElement.Add(new XAttribute(XName.Get(@"DEST"), @"ECU-PARTITION"));
            if (ecuPartition.Base != null)
            {
               partitionRefElement.Add(new XAttribute(XName.Get(@"BASE"), ecuPartition.Base));
            }

            return partitionRefElement;
         }

         /// <summary>
         /// A new SW-MAPPINGS is placed before SWC-TO-APPLICATION-PARTITION-MAPPINGS, or else
         /// before VARIATION-POINT, or appended.
         /// </summary>
         private void CreateSwMappingsElementIfNotExist()
         {
            if (systemMappingElement.ElementNamed(@"SW-MAPPINGS") == null)
            {
               XElement swMappings = new(XName.Get(@"SW-MAPPINGS", namespaceName));
               XElement succeeding = systemMappingElement.ElementNamed(@"SWC-TO-APPLICATION-PARTITION-MAPPINGS") ?? systemMappingElement.ElementNamed(@"VARIATION-POINT");
               if (succeeding != null)
               {
                  succeeding.AddBeforeSelf(swMappings);
               }
               else
               {
                  systemMappingElement.Add(swMappings);
               }
            }
         }

         /// <summary>
         /// Joins in two steps. First, each SWC-to-partition mapping with both an
         /// APPLICATION-PARTITION-REF and a SW-COMPONENT-PROTOTYPE-IREF gives an (iref, app
         /// partition) pair. Then each app partition is looked up in the partition-to-ECU pairs.
         /// </summary>
         private List<Tuple<XElement, Ref>> ExtractSwcToEcuPartitionMapping()
         {
            List<Tuple<XElement, Ref>> swcAppPartMappings = new();
            foreach (XElement swcToAppPartitionMappingElement in swcToAppPartitionMappingElements)
            {
               XElement appPartitionRefElement = swcToAppPartitionMappingElement.ElementNamed(@"APPLICATION-PARTITION-REF");
               XElement swcIref = swcToAppPartitionMappingElement.ElementNamed(@"SW-COMPONENT-PROTOTYPE-IREF");

               if (appPartitionRefElement != null && swcIref != null)
               {
                  swcAppPartMappings.Add(new Tuple<XElement, Ref>(swcIref, new Ref(appPartitionRefElement)));
               }
            }

            List<Tuple<Ref, Ref>> appEcuPartMappings = new();
            foreach (XElement appPartitionToEcuPartitionMappingElement in appPartitionToEcuPartitionMappingElements)
            {
               XElement appPartitionRefsElement = appPartitionToEcuPartitionMappingElement.ElementNamed(@"APPLICATION-PARTITION-REFS");
               XElement ecuPartitionRefElement = appPartitionToEcuPartitionMappingElement.ElementNamed(@"ECU-PARTITION-REF");

               // A partition-to-ECU mapping with no APPLICATION-PARTITION-REFS children or no
               // ECU-PARTITION-REF adds nothing. Otherwise it adds one pair per app partition
               // reference.
               if (appPartitionRefsElement != null && appPartitionRefsElement.Elements().Any() && ecuPartitionRefElement != null)
               {
                  foreach (XElement appPartitionRefElement in appPartitionRefsElement.Elements())
                  {
                     appEcuPartMappings.Add(new Tuple<Ref, Ref>(new Ref(appPartitionRefElement), new Ref(ecuPartitionRefElement)));
                  }
               }
            }

            List<Tuple<XElement, Ref>> swcEcuPartMappings = new();
            foreach (Tuple<XElement, Ref> swcToAppPartition in swcAppPartMappings)
            {
               // The first pair with an equal app partition Ref wins, so an app partition listed
               // for two ECU partitions maps to the earlier one. An SWC whose app partition has no
               // pair is dropped from the result.
               Ref ecuPartition = appEcuPartMappings.FirstOrDefault(appPartitionToEcuPartition => appPartitionToEcuPartition.Item1.Equals(swcToAppPartition.Item2))?.Item2;
               if (ecuPartition != null)
               {
                  swcEcuPartMappings.Add(new Tuple<XElement, Ref>(swcToAppPartition.Item1, ecuPartition));
               }
            }

            return swcEcuPartMappings;
         }

         /// <summary>
         /// Groups SWC instance refs by ECU partition Ref, in join order, so each key holds at
         /// least one iref.
         /// </summary>
         private Dictionary<Ref, List<XElement>> GetEcuPartitionMapping()
         {
            List<Tuple<XElement, Ref>> swcToEcuPartitionMapping = ExtractSwcToEcuPartitionMapping();

            Dictionary<Ref, List<XElement>> partitionGroups = new();
            foreach (Tuple<XElement, Ref> mapping in swcToEcuPartitionMapping)
            {
               if (partitionGroups.TryGetValue(mapping.Item2, out List<XElement> mappings))
               {
                  mappings.Add(mapping.Item1);
               }
               else
               {
                  partitionGroups[mapping.Item2] = new List<XElement> { mapping.Item1 };
               }
            }

            return partitionGroups;
         }

         /// <summary>
         /// Two instance refs are equal when CONTEXT-COMPOSITION-REF and TARGET-COMPONENT-REF match
         /// by value and BASE. The CONTEXT-COMPONENT-REF children must also match one by one, in
         /// the same order. A ref missing on both sides counts as equal.
         /// </summary>
         private static bool SwcIrefsEqual(XElement swcIref, XElement swcIref2)
         {
            // CONTEXT-COMPOSITION-REF
            Ref contextCompositionRef1 = new(swcIref.ElementNamed(@"CONTEXT-COMPOSITION-REF"));
            Ref contextCompositionRef2 = new(swcIref2.ElementNamed(@"CONTEXT-COMPOSITION-REF"));
            if (!contextCompositionRef1.Equals(contextCompositionRef2))
            {
               return false;
            }

            // TARGET-COMPONENT-REF
            Ref targetComponentRef1 = new(swcIref.ElementNamed(@"TARGET-COMPONENT-REF"));
            Ref targetComponentRef2 = new(swcIref2.ElementNamed(@"TARGET-COMPONENT-REF"));
            if (!targetComponentRef1.Equals(targetComponentRef2))
            {
               return false;
            }

            // CONTEXT-COMPONENT-REFS
            List<XElement> contextComponentRefs1 = swcIref.ElementsNamed(@"CONTEXT-COMPONENT-REF");
            List<XElement> contextComponentRefs2 = swcIref2.ElementsNamed(@"CONTEXT-COMPONENT-REF");
            // Different counts of context component refs mean different instances, which also
            // keeps the index loop below within bounds.
            if (contextComponentRefs1.Count != contextComponentRefs2.Count)
            {
               return false;
            }

            for (int i = 0; i < contextComponentRefs1.Count; i++)
            {
               XElement contextComponentRef1 = contextComponentRefs1[i];
               XElement contextComponentRef2 = contextComponentRefs2[i];

               if (!new Ref(contextComponentRef1).Equals(new Ref(contextComponentRef2)))
               {
                  return false;
               }
            }

            return true;
         }
      }

      /// <summary>
      /// Redistributes a BSW module description's EXPECTED-ENTRYS and IMPLEMENTED-ENTRYS by the
      /// CALL-TYPE of each referenced BSW-MODULE-ENTRY. Each entry is copied into
      /// OUTGOING-CALLBACKS, PROVIDED-ENTRYS, or into REQUIRED-ENTRYS or EXPECTED-CALLBACKS of a
      /// matching BSW-MODULE-DEPENDENCY. Results are collected as success and failure tuples for
      /// the caller.
      /// </summary>
      private class BswModuleDescriptionEntriesConverter
      {
         private XElement bswModuleDescriptionElement;
         private XElement expectedEntrys;
         private XElement implementedEntrys;
         /// <summary>
         /// successful holds (entry element, module entry path). failed holds (entry element,
         /// reference text or empty string, reason message). Both are recreated by
         /// PerformConversion.
         /// </summary>
         private List<Tuple<XElement, string>> successful;
         private List<Tuple<XElement, string, string>> failed;

         /// <summary>
         /// Binds the AR prefix to the AUTOSAR 4 namespace for the XPath lookups in
         /// GetAssociatedBswModuleDependencies.
         /// </summary>
         private XmlNamespaceManager namespaceManager;

         public BswModuleDescriptionEntriesConverter(XElement bswModuleDescriptionElement)
         {
            this.bswModuleDescriptionElement = bswModuleDescriptionElement;
            expectedEntrys = this.bswModuleDescriptionElement.ElementNamed(@"EXPECTED-ENTRYS");
            implementedEntrys = this.bswModuleDescriptionElement.ElementNamed(@"IMPLEMENTED-ENTRYS");
            namespaceManager = new XmlNamespaceManager(new NameTable());
            namespaceManager.AddNamespace(@"AR", @"http://autosar.org/schema/r4.0");
         }

         /// <summary>
         /// Conversion is needed when at least one of the two containers exists, even an empty one.
         /// </summary>
         public bool MustConvert()
         {
            return expectedEntrys != null || implementedEntrys != null;
         }

         /// <summary>
         /// Expected entries are converted before implemented ones. Each entry is copied, not
         /// moved. The source containers are returned for deletion and are not removed here,
         /// because other descriptions' lookups still query them.
         /// </summary>
         public void PerformConversion(out IEnumerable<Tuple<XElement, string>> successfulElements, out IEnumerable<Tuple<XElement, string, string>> failedElements, out IEnumerable<XElement> elementsToDeleteAtTheEnd)
         {
            successfulElements = successful = new List<Tuple<XElement, string>>();
            failedElements = failed = new List<Tuple<XElement, string, string>>();
            List<XElement> toDeleteAtTheEnd = new();
            if (expectedEntrys != null) // convert EXPECTED-ENTRYs
            {
               toDeleteAtTheEnd.Add(expectedEntrys);
               // Iterates over a list copy of the children. The copies are added to other
               // containers while the loop runs.
               foreach (XElement expectedEntry in expectedEntrys.Elements().ToList())
               {
                  ConvertExpectedEntry(expectedEntry);
               }
            }

            if (implementedEntrys != null) // convert IMPLEMENTED-ENTRYS
            {
               toDeleteAtTheEnd.Add(implementedEntrys);
               foreach (XElement implementedEntry in implementedEntrys.Elements().ToList())
               {
                  ConvertImplementedEntry(implementedEntry);
               }
            }

            elementsToDeleteAtTheEnd = toDeleteAtTheEnd;
         }

         /// <summary>
         /// An implemented CALLBACK or CALLOUT entry is copied into EXPECTED-CALLBACKS of each of
         /// this description's dependencies on a module that expects the entry. Any other call type
         /// goes to this description's PROVIDED-ENTRYS.
         /// </summary>
         private void ConvertImplementedEntry(XElement implementedEntry)
         {
            if (!GetModuleEntry(implementedEntry, out XElement bswModuleEntry, out string callType))
            {
               return;
            }

            // Both CALLBACK and CALLOUT count as callbacks, because RecurseElements may or may not
            // have rewritten CALLOUT by the time this runs.
            if (callType == @"CALLBACK" | callType == @"CALLOUT") // BSW-MODULE-DESCRIPTIONs with an implemented callback have this callback as EXPECTED-CALLBACK
            {
               if (!GetAssociatedBswModuleDependencies(bswModuleEntry, @"EXPECTED-ENTRYS", out List<XElement> bswModuleDependenciesExpected))
               {
                  // No dependency of this description targets a module that lists the entry as
                  // expected. The entry is recorded as failed and not copied anywhere.
                  failed.Add(new Tuple<XElement, string, string>(implementedEntry, bswModuleEntry.GetAutosarPath(), Resources.MessageFoundNoSuitableBswModuleDependency));
                  return;
               }

               foreach (XElement bswModuleDependency in bswModuleDependenciesExpected)
               {
                  XElement expectedCallbacks = GetOrCreateExpectedCallbacks(bswModuleDependency);
                  expectedCallbacks.Add(new XElement(implementedEntry));
                  // One success tuple is added per dependency. An entry copied into two
                  // dependencies is therefore counted twice.
                  successful.Add(new Tuple<XElement, string>(implementedEntry, bswModuleEntry.GetAutosarPath()));
               }
            }
            else // BSW-MODULE-DESCRIPTIONs that have REQUIRED-ENTRYS have the implemented entry as PROVIDED
            {
               XElement providedEntrys = GetOrCreateProvidedEntrys();
               providedEntrys.Add(new XElement(implementedEntry));
               successful.Add(new Tuple<XElement, string>(implementedEntry, bswModuleEntry.GetAutosarPath()));
            }
         }

         /// <summary>
         /// An expected CALLBACK or CALLOUT entry is copied into this description's
         /// OUTGOING-CALLBACKS. Any other call type goes into REQUIRED-ENTRYS of each dependency on
         /// a module that implements the entry.
         /// </summary>
         private void ConvertExpectedEntry(XElement expectedEntry)
         {
            if (!GetModuleEntry(expectedEntry, out XElement bswModuleEntry, out string callType))
            {
               return;
            }

            // BSW-MODULE-DESCRIPTIONs with an expected callback have this callback as OUTGOING-CALLBACKS:
            if (callType == @"CALLBACK" | callType == @"CALLOUT")
            {
               XElement outgoingCallbacks = GetOrCreateOutgoingCallbacks();
               outgoingCallbacks.Add(new XElement(expectedEntry));

               successful.Add(new Tuple<XElement, string>(expectedEntry, bswModuleEntry.GetAutosarPath()));
            }
            else // BSW-MODULE-DESCRIPTIONs with a required entry have this entry as REQUIRED-ENTRYS
            {
               if (!GetAssociatedBswModuleDependencies(bswModuleEntry, @"IMPLEMENTED-ENTRYS", out List<XElement> bswModuleDependenciesImplemented))
               {
                  failed.Add(new Tuple<XElement, string, string>(expectedEntry, bswModuleEntry.GetAutosarPath(), Resources.MessageFoundNoSuitableBswModuleDependency));
                  return;
               }

               foreach (XElement bswModuleDependency in bswModuleDependenciesImplemented)
               {
                  XElement requiredEntrys = GetOrCreateRequiredEntrys(bswModuleDependency);
                  requiredEntrys.Add(new XElement(expectedEntry));

                  successful.Add(new Tuple<XElement, string>(expectedEntry, bswModuleEntry.GetAutosarPath()));
               }
            }
         }

         /// <summary>
         /// Collects this description's dependencies on every module that lists the entry under the
         /// given role. For example, if module B implements entry E and this description has a
         /// dependency whose TARGET-MODULE-REFS names B's path, that dependency is returned.
         /// Returns false when none are found.
         /// </summary>
         private bool GetAssociatedBswModuleDependencies(XElement bswModuleEntry, string role, out List<XElement> bswModuleDependencies)
         {
            bswModuleDependencies = new List<XElement>();
            // The entry path becomes a literal in the XPath predicate. The text of each
            // BSW-MODULE-ENTRY-REF must equal it exactly.
            string bswModuleEntryPath = bswModuleEntry.GetAutosarPath();
            // select all module-descriptions that have bswModuleEntry as a specific role
            foreach (XElement bswModuleDescription in bswModuleEntry.Document.XPathSelectElements($"//AR:BSW-MODULE-DESCRIPTION[child::AR:" + role + "/child::AR:BSW-MODULE-ENTRY-REF-CONDITIONAL/child::AR:BSW-MODULE-ENTRY-REF/text() = '" + bswModuleEntryPath + "']", namespaceManager).ToArray())
            {
               // against all associated module-descriptions, get their dependencies as they have bswModuleDescriptionElement as a target
               string entryDescriptionPath = bswModuleDescription.GetAutosarPath();
               // Searches only this description's own BSW-MODULE-DEPENDENCYS. XPathSelectElement
               // yields the first match, so at most one dependency per matching module.
               XElement bswModuleDependency = bswModuleDescriptionElement.XPathSelectElement("./AR:BSW-MODULE-DEPENDENCYS/AR:BSW-MODULE-DEPENDENCY[child::AR:TARGET-MODULE-REFS/child::AR:BSW-MODULE-DESCRIPTION-REF-CONDITIONAL/child::AR:BSW-MODULE-DESCRIPTION-REF/text() = '" + entryDescriptionPath + "']", namespaceManager);
               if (bswModuleDependency != null)
               {
                  bswModuleDependencies.Add(bswModuleDependency);
               }
            }

            return bswModuleDependencies.Count > 0;
         }

         /// <summary>
         /// A new EXPECTED-CALLBACKS goes before SERVICE-ITEMS, or else before VARIATION-POINT, or
         /// is appended. Here the first name found in the chain wins.
         /// </summary>
         private XElement GetOrCreateExpectedCallbacks(XElement bswModuleDependency)
         {
            XElement expectedCallbacks = bswModuleDependency.ElementNamed(@"EXPECTED-CALLBACKS");
            if (expectedCallbacks != null)
            {
               return expectedCallbacks;
            }

            expectedCallbacks = new XElement(XName.Get(@"EXPECTED-CALLBACKS", bswModuleDependency.Name.NamespaceName));

            XElement last = bswModuleDependency.ElementNamed(@"SERVICE-ITEMS");
            last = last ?? bswModuleDependency.ElementNamed(@"VARIATION-POINT");
            if (last != null)
            {
               last.AddBeforeSelf(expectedCallbacks);
            }
            else
            {
               bswModuleDependency.Add(expectedCallbacks);
            }

            return expectedCallbacks;
         }

         /// <summary>
         /// A new REQUIRED-ENTRYS goes before EXPECTED-CALLBACKS, then SERVICE-ITEMS, then
         /// VARIATION-POINT, or is appended. Converting expected entries first can create
         /// EXPECTED-CALLBACKS before this runs.
         /// </summary>
         private XElement GetOrCreateRequiredEntrys(XElement bswModuleDependency)
         {
            XElement requiredEntrys = bswModuleDependency.ElementNamed(@"REQUIRED-ENTRYS");
            if (requiredEntrys != null)
            {
               return requiredEntrys;
            }

            requiredEntrys = new XElement(XName.Get(@"REQUIRED-ENTRYS", bswModuleDependency.Name.NamespaceName));

            XElement last = bswModuleDependency.ElementNamed(@"EXPECTED-CALLBACKS");
            last = last ?? bswModuleDependency.ElementNamed(@"SERVICE-ITEMS");
            last = last ?? bswModuleDependency.ElementNamed(@"VARIATION-POINT");
            if (last != null)
            {
               last.AddBeforeSelf(requiredEntrys);
            }
            else
            {
               bswModuleDependency.Add(requiredEntrys);
            }

            return requiredEntrys;
         }

         /// <summary>
         /// A new PROVIDED-ENTRYS is inserted before the first present sibling from the list,
         /// OUTGOING-CALLBACKS first and INTERNAL-BEHAVIORS last. If none is present, it is
         /// appended.
         /// </summary>
         private XElement GetOrCreateProvidedEntrys()
         {
            XElement providedEntrys = bswModuleDescriptionElement.ElementNamed(@"PROVIDED-ENTRYS");
            if (providedEntrys != null)
            {
               return providedEntrys;
            }

            providedEntrys = new XElement(XName.Get(@"PROVIDED-ENTRYS", bswModuleDescriptionElement.Name.NamespaceName));

            XElement last = bswModuleDescriptionElement.ElementNamed(@"OUTGOING-CALLBACKS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"BSW-MODULE-DEPENDENCYS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"PROVIDED-MODE-GROUPS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-MODE-GROUPS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"RELEASED-TRIGGERS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-TRIGGERS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"PROVIDED-CLIENT-SERVER-ENTRYS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-CLIENT-SERVER-ENTRYS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"PROVIDED-DATAS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-DATAS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"INTERNAL-BEHAVIORS");
            if (last != null)
            {
               last.AddBeforeSelf(providedEntrys);
            }
            else
            {
               bswModuleDescriptionElement.Add(providedEntrys);
            }

            return providedEntrys;
         }

         /// <summary>
         /// Same placement scheme as PROVIDED-ENTRYS, starting at BSW-MODULE-DEPENDENCYS. The
         /// container therefore lands before the dependencies and after any PROVIDED-ENTRYS.
         /// </summary>
         private XElement GetOrCreateOutgoingCallbacks()
         {
            XElement outgoingCallbacks = bswModuleDescriptionElement.ElementNamed(@"OUTGOING-CALLBACKS");
            if (outgoingCallbacks != null)
            {
               return outgoingCallbacks;
            }

            outgoingCallbacks = new XElement(XName.Get(@"OUTGOING-CALLBACKS", bswModuleDescriptionElement.Name.NamespaceName));

            XElement last = bswModuleDescriptionElement.ElementNamed(@"BSW-MODULE-DEPENDENCYS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"PROVIDED-MODE-GROUPS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-MODE-GROUPS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"RELEASED-TRIGGERS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-TRIGGERS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"PROVIDED-CLIENT-SERVER-ENTRYS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-CLIENT-SERVER-ENTRYS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"PROVIDED-DATAS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"REQUIRED-DATAS");
            last = last ?? bswModuleDescriptionElement.ElementNamed(@"INTERNAL-BEHAVIORS");
            if (last != null)
            {
               last.AddBeforeSelf(outgoingCallbacks);
            }
            else
            {
               bswModuleDescriptionElement.Add(outgoingCallbacks);
            }

            return outgoingCallbacks;
         }

         /// <summary>
         /// Validates one BSW-MODULE-ENTRY-REF-CONDITIONAL in four steps, recording a failure tuple
         /// and returning false at the first problem. The ref must be present and non-empty, and
         /// absolute. It must resolve to a BSW-MODULE-ENTRY in the same document, and that entry
         /// must have a non-empty CALL-TYPE.
         /// </summary>
         private bool GetModuleEntry(XElement bswModuleEntryRefConditional, out XElement bswModuleEntry, out string callType)
         {
            XElement bswModuleEntryRef = bswModuleEntryRefConditional.ElementNamed(@"BSW-MODULE-ENTRY-REF");
            if (string.IsNullOrEmpty(bswModuleEntryRef?.Value))
            {
               failed.Add(new Tuple<XElement, string, string>(bswModuleEntryRefConditional, string.Empty, Resources.MessageNoBswModuleEntryRef));
               bswModuleEntry = null;
               callType = null;
               return false;
            }

            // Only absolute paths are resolved. A value such as Pkg/Entry fails here, while
            // /Pkg/Entry goes on to the search.
            if (!bswModuleEntryRef.Value.StartsWith(@"/"))
            {
               failed.Add(new Tuple<XElement, string, string>(bswModuleEntryRefConditional, bswModuleEntryRef.Value, Resources.MessageBswModuleEntryRefContainsRelativeAutosarPath));
               bswModuleEntry = null;
               callType = null;
               return false;
            }

            // TryFindElement searches the description's own document, limited to BSW-MODULE-ENTRY
            // elements.
            if (!AutosarXmlSearcher.TryFindElement(bswModuleDescriptionElement.Document, bswModuleEntryRef.Value, out bswModuleEntry, new[] { @"BSW-MODULE-ENTRY" }))
            {
               failed.Add(new Tuple<XElement, string, string>(bswModuleEntryRefConditional, bswModuleEntryRef.Value, Resources.MessageCouldNotFindBswModuleEntryInFile));
               callType = null;
               return false;
            }

            // A missing or empty CALL-TYPE fails the entry. Both conversion methods need the call
            // type to choose the target container.
            callType = bswModuleEntry.ElementNamed(@"CALL-TYPE")?.Value;
            if (string.IsNullOrEmpty(callType))
            {
               failed.Add(new Tuple<XElement, string, string>(bswModuleEntryRefConditional, bswModuleEntryRef.Value, Resources.MessageBswModuleEntryDoesNotDefineCallType));
               return false;
            }

            return true;
         }
      }
   }
}
