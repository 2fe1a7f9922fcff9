/*
 * Lists, per AUTOSAR enumeration or subtype enumeration, the literals that are no longer valid at
 * the AUTOSAR_00052 schema level, together with the element names this converter level is
 * concerned with and the schema location it reports. Everything here is instance data: string
 * arrays, a set of element names, a fixed schema location string, and a set of already-seen XML
 * elements. Field initializers fill these before the constructor body runs, so they are ready as
 * soon as the converter exists.
 */
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
  internal partial class ArFileCleaner00052 : AbstractAutosar4SchemaConverter
  {
    //MARK The following removed literals will be removed from any file affected by this converter level
    //     except files from external packages. This can be done by simply switching to other versions
    //     of the same file.
    //     We recommend to do this because files changed outside of SystemDesk will no longer
    //     be handled correctly in SystemDesk (compare different CL Workflow mode).
    private readonly string[] removed_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = { "COM-FIND-SERVICE-GRANT", "COM-FIND-SERVICE-GRANT-DESIGN", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DLT-MESSAGE-COLLECTION-SET", "SERIALIZATION-TECHNOLOGY", "XCP-PDU" };
    /// <summary>
    /// Only the "PENDING" literal is listed for this enumeration; any other value of it is not in
    /// this list.
    /// </summary>
    private readonly string[] removed_DIAGNOSTIC_MEMORY_ENTRY_STORAGE_TRIGGER_ENUM__SIMPLE = { "PENDING" };
    private readonly string[] removed_FIBEX_ELEMENT__SUBTYPES_ENUM = { "DLT-MESSAGE-COLLECTION-SET", "XCP-PDU" };
    /// <summary>
    /// An empty initializer gives a zero-length array, so no literal of this enumeration is listed
    /// for removal.
    /// </summary>
    private readonly string[] removed_FRAME__SUBTYPES_ENUM = {  };
    private readonly string[] removed_I_PDU__SUBTYPES_ENUM = { "XCP-PDU" };
    /// <summary>
    /// Holds the same twelve literals as the referrable subtype list, in the same order.
    /// </summary>
    private readonly string[] removed_IDENTIFIABLE__SUBTYPES_ENUM = { "BSW-DEBUG-INFO", "COM-FIND-SERVICE-GRANT", "COM-FIND-SERVICE-GRANT-DESIGN", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS", "DLT-MESSAGE-COLLECTION-SET", "LIN-NM-CLUSTER", "LOGIC-ADDRESS", "SERIALIZATION-TECHNOLOGY", "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING", "XCP-PDU" };
    private readonly string[] removed_PDU__SUBTYPES_ENUM = { "XCP-PDU" };
    private readonly string[] removed_REFERRABLE__SUBTYPES_ENUM = { "BSW-DEBUG-INFO", "COM-FIND-SERVICE-GRANT", "COM-FIND-SERVICE-GRANT-DESIGN", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS", "DLT-MESSAGE-COLLECTION-SET", "LIN-NM-CLUSTER", "LOGIC-ADDRESS", "SERIALIZATION-TECHNOLOGY", "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING", "XCP-PDU" };
    private readonly string[] removed_SERVICE_NEEDS__SUBTYPES_ENUM = { "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS" };
    /// <summary>
    /// Both the hyphenated and the underscored spelling are listed, because a string comparison
    /// against one spelling would not match the other.
    /// </summary>
    private readonly string[] removed_CALPRM_AXIS_CATEGORY_ENUM__SIMPLE = { "CURVE-AXIS", "CURVE_AXIS" };
    private readonly string[] removed_DATA_TYPE_POLICY_ENUM__SIMPLE = {  };
    private readonly string[] removed_DIAGNOSTIC_ACCESS_PERMISSION_VALIDITY_ENUM__SIMPLE = {  };
    private readonly string[] removed_DIAGNOSTIC_AUDIENCE_ENUM__SIMPLE = {  };
    private readonly string[] removed_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM = { "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR" };
    private readonly string[] removed_DIAGNOSTIC_EVENT_CLEAR_ALLOWED_ENUM__SIMPLE = { "NEVER" };
    /// <summary>
    /// All three event window literals are listed, so none of this enumeration's literals is kept
    /// by this list.
    /// </summary>
    private readonly string[] removed_DIAGNOSTIC_EVENT_WINDOW_TIME_ENUM__SIMPLE = { "EVENT-WINDOW-CURRENT-AND-FOLLOWING-CYCLE", "EVENT-WINDOW-CURRENT-CYCLE", "EVENT-WINDOW-INFINITE" };
    private readonly string[] removed_DIAGNOSTIC_MEMORY_DESTINATION__SUBTYPES_ENUM = { "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR" };
    /// <summary>
    /// Only the two post-build variant literals are listed here.
    /// </summary>
    private readonly string[] removed_ECUC_CONFIGURATION_VARIANT_ENUM__SIMPLE = { "VARIANT-POST-BUILD-LOADABLE", "VARIANT-POST-BUILD-SELECTABLE" };
    private readonly string[] removed_ETHERNET_PHYSICAL_LAYER_TYPE_ENUM__SIMPLE = { "BASE-T", "BROAD-R-REACH", "RTPGE", "X-MII", "X-MMI" };
    private readonly string[] removed_IPV4_ADDRESS_SOURCE_ENUM__SIMPLE = { "AUTO-IPDHCPV-4" };
    private readonly string[] removed_MEMORY_SECTION_TYPE__SIMPLE = { "USER-DEFINED", "VAR-FAST", "VAR-NO-INIT", "VAR-POWER-ON-INIT" };
    private readonly string[] removed_NETWORK_TARGET_ADDRESS_TYPE__SIMPLE = {  };
    private readonly string[] removed_SERVICE_PROVIDER_ENUM__SIMPLE = {  };
    /// <summary>
    /// Lists six element types. Each of them also appears in the identifiable and referrable lists
    /// above.
    /// </summary>
    private readonly string[] removed_AR_ELEMENT__SUBTYPES_ENUM = { "COM-FIND-SERVICE-GRANT", "COM-FIND-SERVICE-GRANT-DESIGN", "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET", "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR", "SERIALIZATION-TECHNOLOGY", "XCP-PDU" };
    private readonly string[] removed_ATP_DEFINITION__SUBTYPES_ENUM = {  };
    private readonly string[] removed_ECUC_ABSTRACT_REFERENCE_DEF__SUBTYPES_ENUM = {  };
    private readonly string[] removed_ECUC_COMMON_ATTRIBUTES__SUBTYPES_ENUM = {  };
    private readonly string[] removed_ECUC_DEFINITION_ELEMENT__SUBTYPES_ENUM = {  };
    /// <summary>
    /// Written with an underscore, so an exact comparison matches only that spelling and not the
    /// hyphenated "LOGIC-ADDRESS" used in the identifiable list.
    /// </summary>
    private readonly string[] removed_LOGIC_ADDRESS__SUBTYPES_ENUM = { "LOGIC_ADDRESS" };
    private readonly string[] removed_SERIALIZATION_TECHNOLOGY__SUBTYPES_ENUM = { "SERIALIZATION-TECHNOLOGY" };
    private readonly string[] removed_DIAGNOSTIC_OPERATION_CYCLE_TYPE_ENUM__SIMPLE = { "POWER", "TIME" };
    private readonly string[] removed_SOMEIP_MESSAGE_TYPE_ENUM__SIMPLE = { "ERROR" };
    private readonly string[] removed_SERVER_ARGUMENT_IMPL_POLICY_ENUM__SIMPLE = { "USE-ARRAY-BASE-TYPE" };
    /// <summary>
    /// Holds the single concrete type of this abstract mapping, which is also listed among the
    /// identifiable subtypes.
    /// </summary>
    private readonly string[] removed_ABSTRACT_SIGNAL_BASED_TO_I_SIGNAL_TRIGGERING_MAPPING_SUBTYPES_ENUM = { "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING" };
    private readonly string[] removed_COM_FIND_SERVICE_GRANT_DESIGN__SUBTYPES_ENUM = { "COM-FIND-SERVICE-GRANT-DESIGN" };
    private readonly string[] removed_GRANT__SUBTYPES_ENUM = { "COM-FIND-SERVICE-GRANT" };
    private readonly string[] removed_UPLOADABLE_DESIGN_ELEMENT__SUBTYPES_ENUM = { "XCP-PDU" };
    private readonly string[] removed_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM = { "COM-FIND-SERVICE-GRANT", "XCP-PDU" };
    /// <summary>
    /// All three driver notification literals are listed, so none of them is kept by this list.
    /// </summary>
    private readonly string[] removed_VEHICLE_DRIVER_NOTIFICATION_ENUM__SIMPLE = { "CANCEL", "FINISH", "ROLL-BACK" };

    /// <summary>
    /// Passes the input straight to the base converter and sets up no state of its own.
    /// </summary>
    public ArFileCleaner00052(SchemaConverterInput input) : base(input)
    {
    }

    /// <summary>
    /// Returns a pair separated by a space, with the namespace URI first and the schema file name
    /// second, which is the form an xsi:schemaLocation attribute value takes.
    /// </summary>
    protected override string GetSchemaLocation()
    {
      return "http://autosar.org/schema/r4.0 AUTOSAR_00052.xsd"; 
    }

    /// <summary>
    /// Mixes the tags of whole element types with the tags of child properties. A HashSet with the
    /// default string comparer matches case-sensitively and exactly, so each entry must be spelled
    /// exactly as the tag it targets. A repeated entry in the initializer would simply be ignored,
    /// because HashSet.Add returns false for an item already present.
    /// </summary>
    private readonly HashSet<string> elementNamesToRemove = new HashSet<string> {
      "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING-SET",
      "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR",
      "DLT-MESSAGE-COLLECTION-SET",
      "SERIALIZATION-TECHNOLOGY",
      "XCP-PDU",
      "DISCOVERY-TECHNOLOGY",
      "REMOTING-TECHNOLOGY",
      "SERIALIZATION-TECHNOLOGY-REF",
      "TYPE-BLUEPRINTS",
      "SHORT-NAME-PATTERN",
      "MAX-BASE-TYPE-SIZE",
      "DEBUG-INFOS",
      "SERVICE-ITEMS",
      "CALLED-ENTRYS",
      "BUFFER-COMPUTATION",
      "MODEL-OBJECT-REFERENCE",
      "TRCV-DELAY-COMPENSATION-OFFSET",
      "CAN-FD-FRAME-SUPPORT",
      "NM-REPEAT-MSG-INDICATION-ENABLED",
      "NM-RANGE-CONFIG",
      "CHANNEL-MODE",
      "LENGTH-CLIENT-ID",
      "LENGTH-SEQUENCE-COUNTER",
      "SERIALIZER-REF",
      "COUPLING-PORT-SPEED",
      "DTC-SETTING-PARAMETER",
      "DTC-NUMBER",
      "CYCLE-AUTOSTART",
      "J-1939-DTC-VALUE",
      "CONFIGURATION-CLASS-AFFECTION",
      "IMPLEMENTATION-CONFIG-CLASSES",
      "POST-BUILD-CHANGEABLE",
      "MULTIPLE-CONFIGURATION-CONTAINER",
      "MAX-BUFFER-REQUEST",
      "NM-CONTROL-BIT-VECTOR-ACTIVE",
      "NM-DATA-ENABLED",
      "NM-DETECTION-LOCK",
      "NM-READY-SLEEP-COUNT",
      "NM-REPEAT-MESSAGE-BIT-ACTIVE",
      "NM-CONTROL-BIT-VECTOR-ENABLED",
      "NM-DATA-DISABLED",
      "NM-REPEAT-MESSAGE-BIT-ENABLE",
      "NM-INSTANCE-ID",
      "FOLLOW-UP-OFFSET",
      "TIME-HARDWARE-CORRECTION-THRESHOLD",
      "KEY-ID",
      "DHCP-SERVER-CONFIGURATION",
      "LIN-SLAVE-ECU-REF",
      "SAVE-CONFIGURATION",
      "NM-CHANNEL-ID",
      "LIN-NM-CLUSTER",
      "NM-ACTIVE-COORDINATOR",
      "NM-SHUTDOWN-DELAY-TIMER",
      "META-DATA-LENGTH",
      "EXTERNAL-REPLACEMENT-REF",
      "SDG-CAPTION-REF",
      "LOGIC-ADDRESSS",
      "IP-ADDRESS",
      "PORT-ADDRESS",
      "SW-NUMBER-OF-AXIS-POINTS",
      "CLIENT-SERVER-TO-SIGNAL-GROUP-MAPPING",
      "SWC-TO-ECU-MAPPING-CONSTRAINT",
      "NM-BUS-LOAD-REDUCTION-ENABLED",
      "NM-SYNCHRONIZATION-POINT-ENABLED",
      "FORMAL-BLUEPRINT-CONDITION",
      "NAME-TOKEN-VALUE-VARIATION-POINT",
    };

    /// <summary>
    /// XElement does not override equality, so this set compares by reference: two distinct
    /// elements with identical content count as separate entries. The field is not readonly and
    /// lives as long as the converter instance, so its contents carry over between calls made on
    /// the same instance.
    /// </summary>
    private ISet<System.Xml.Linq.XElement> processedSystemMappings = new HashSet<System.Xml.Linq.XElement>();
  }
}
