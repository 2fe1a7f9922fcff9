/*
 * Rewrites an AUTOSAR XML tree, held as System.Xml.Linq elements, so that it fits the
 * AUTOSAR_00050 schema named by GetSchemaLocation. Most of the class is data: a table of value
 * renames, a table of deleted values grouped by enum or subtype-enum name, and a set of element
 * names to drop, all passed to or read alongside the base class AbstractAutosar4SchemaConverter2.
 * Three overrides each receive one element and switch on its local name. One prunes specific
 * children, one drops references or values that name deleted types, and one restructures, renames
 * or validates elements. Some names, such as SERVICE-INSTANCE-TO-SIGNAL-MAPPING, are handled by
 * more than one of these overrides.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Every table below is an instance property with an initializer, so each converter instance
    /// builds its own copies when it is constructed; the constructor only forwards its input to the
    /// base class.
    /// </summary>
    internal class SchemaConverter00051To00050 : AbstractAutosar4SchemaConverter2
    {
        /// <summary>
        /// Value renames exposed to the base class through this override; this class never reads
        /// the property itself. There are element-level counterparts: ComplexConvertElements
        /// renames MEMORY-USAGE elements to SYSTEM-MEMORY-USAGE and FIRE-AND-FORGET-METHOD-MAPPING
        /// elements to FIRE-AND-FORGET-MAPPING.
        /// </summary>
        protected override Dictionary<string, string> EnumValueMapping { get; } = new()
        {
            { "FIRE-AND-FORGET-METHOD-MAPPING", "FIRE-AND-FORGET-MAPPING" },
            { "MEMORY-USAGE", "SYSTEM-MEMORY-USAGE" }
        };

        /// <summary>
        /// Values that do not exist in the target schema, keyed by the enum they belong to. Keys
        /// ending in --SUBTYPES-ENUM list element type names and are mostly checked against the
        /// DEST attribute of a reference; keys ending in --SIMPLE list plain literals and are
        /// checked against element text. RemoveElementsWithEnumValues is the only reader, and it
        /// always uses the indexer with a literal key. A key renamed here without its lookup would
        /// throw KeyNotFoundException during conversion, and a duplicated key would throw
        /// ArgumentException when the converter is built.
        /// </summary>
        private Dictionary<string, string[]> DeletedEnumValuesMapping { get; } = new()
        {
            { "ABSTRACT-SIGNAL-BASED-TO-I-SIGNAL-TRIGGERING-MAPPING--SUBTYPES-ENUM", ["SIGNAL-BASED-FIRE-AND-FORGET-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING"] },
            { "ADAPTIVE-MODULE-INSTANTIATION--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-MODULE-INSTANTIATION", "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "SOVD-GATEWAY-INSTANTIATION", "SOVD-MODULE-INSTANTIATION", "SOVD-SERVER-INSTANTIATION", "STATE-MANAGEMENT-MODULE-INSTANTIATION", "UCM-MASTER-MODULE-INSTANTIATION", "UCM-SUBORDINATE-MODULE-INSTANTIATION"] },
            { "AR-ELEMENT--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-TO-PORT-PROTOTYPE-MAPPING", "CAN-XL-PROPS", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING", "DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOCK", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-PORT-MAPPING", "FIREWALL-RULE", "FIREWALL-STATE-SWITCH-INTERFACE", "FUNCTIONAL-CLUSTER-INTERACTS-WITH-PERSISTENCY-DEPLOYMENT-MAPPING", "LT-MESSAGE-COLLECTION-TO-PORT-PROTOTYPE-MAPPING", "MAC-SEC-GLOBAL-KAY-PROPS", "MAC-SEC-PARTICIPANT-SET", "RECOVERY-NOTIFICATION", "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS", "SOMEIP-REMOTE-MULTICAST-CONFIG", "SOMEIP-REMOTE-UNICAST-CONFIG", "STATE-DEPENDENT-FIREWALL", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-TRIGGER-INTERFACE", "UCM-TO-TIME-BASE-RESOURCE-MAPPING"] },
            { "ATP-BLUEPRINT--SUBTYPES-ENUM", ["DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "FIREWALL-STATE-SWITCH-INTERFACE", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-TRIGGER-INTERFACE"] },
            { "ATP-BLUEPRINTABLE--SUBTYPES-ENUM", ["DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "FIREWALL-STATE-SWITCH-INTERFACE", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-TRIGGER-INTERFACE"] },
            { "ATP-FEATURE--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-MODULE-INSTANTIATION", "ADAPTIVE-MODULE-INSTANTIATION", "CRYPTO-MODULE-INSTANTIATION", "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "DIAGNOSTIC-PARAMETER-IDENT", "DO-IP-INSTANTIATION", "GENERIC-MODULE-INSTANTIATION", "IAM-MODULE-INSTANTIATION", "IDS-PLATFORM-INSTANTIATION", "IDSM-MODULE-INSTANTIATION", "LOG-AND-TRACE-INSTANTIATION", "NM-INSTANTIATION", "NON-OS-MODULE-INSTANTIATION", "OS-MODULE-INSTANTIATION", "SOVD-GATEWAY-INSTANTIATION", "SOVD-MODULE-INSTANTIATION", "SOVD-SERVER-INSTANTIATION", "STATE-MANAGEMENT-MODULE-INSTANTIATION", "TIME-SYNC-MODULE-INSTANTIATION", "UCM-MASTER-MODULE-INSTANTIATION", "UCM-MODULE-INSTANTIATION", "UCM-SUBORDINATE-MODULE-INSTANTIATION"] },
            { "COLLECTABLE-ELEMENT--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-TO-PORT-PROTOTYPE-MAPPING", "CAN-XL-PROPS", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING", "DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOCK", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-PORT-MAPPING", "FIREWALL-RULE", "FIREWALL-STATE-SWITCH-INTERFACE", "FUNCTIONAL-CLUSTER-INTERACTS-WITH-PERSISTENCY-DEPLOYMENT-MAPPING", "LT-MESSAGE-COLLECTION-TO-PORT-PROTOTYPE-MAPPING", "MAC-SEC-GLOBAL-KAY-PROPS", "MAC-SEC-PARTICIPANT-SET", "RECOVERY-NOTIFICATION", "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS", "SOMEIP-REMOTE-MULTICAST-CONFIG", "SOMEIP-REMOTE-UNICAST-CONFIG", "STATE-DEPENDENT-FIREWALL", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-TRIGGER-INTERFACE", "UCM-TO-TIME-BASE-RESOURCE-MAPPING"] },
            { "DIAGNOSTIC-COMMON-ELEMENT--SUBTYPES-ENUM", ["DIAGNOSTIC-SOVD-AUTHORIZATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOCK", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-PORT-MAPPING"] },
            { "IDENTIFIABLE--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-MODULE-INSTANTIATION", "ADAPTIVE-FIREWALL-TO-PORT-PROTOTYPE-MAPPING", "ARTIFACT-LOCATOR", "CAN-XL-PROPS", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING", "DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-PARAMETER-ELEMENT", "DIAGNOSTIC-PARAMETER-IDENT", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOCK", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-PORT-MAPPING", "FIREWALL-RULE", "FIREWALL-STATE-SWITCH-INTERFACE", "FUNCTIONAL-CLUSTER-INTERACTS-WITH-PERSISTENCY-DEPLOYMENT-MAPPING", "LT-MESSAGE-COLLECTION-TO-PORT-PROTOTYPE-MAPPING", "MAC-SEC-GLOBAL-KAY-PROPS", "MAC-SEC-KAY-PARTICIPANT", "MAC-SEC-PARTICIPANT-SET", "NO-CHECKPOINT-SUPERVISION", "SIGNAL-BASED-FIRE-AND-FORGET-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING", "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS", "SOMEIP-REMOTE-MULTICAST-CONFIG", "SOMEIP-REMOTE-UNICAST-CONFIG", "SOVD-GATEWAY-INSTANTIATION", "SOVD-MODULE-INSTANTIATION", "SOVD-SERVER-INSTANTIATION", "STATE-DEPENDENT-FIREWALL", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-ACTION-ITEM", "STATE-MANAGEMENT-ACTION-LIST", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-MODULE-INSTANTIATION", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-ERROR", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-REQUEST-TRIGGER", "STATE-MANAGEMENT-SET-FUNCTION-GROUP-STATE-ACTION-ITEM", "STATE-MANAGEMENT-STATE-MACHINE-ACTION-ITEM", "STATE-MANAGEMENT-STATE-NOTIFICATION", "STATE-MANAGEMENT-STATE-REQUEST", "STATE-MANAGEMENT-SYNC-ACTION-ITEM", "STATE-MANAGEMENT-TRIGGER-INTERFACE", "TD-EVENT-SLLET", "TD-EVENT-SLLET-PORT", "TDLET-ZONE-CLOCK", "TIMING-CLOCK", "TIMING-CLOCK-SYNC-ACCURACY", "UCM-MASTER-MODULE-INSTANTIATION", "UCM-RETRY-STRATEGY", "UCM-SUBORDINATE-MODULE-INSTANTIATION", "UCM-TO-TIME-BASE-RESOURCE-MAPPING", "V-2-X-DATA-MANAGER-NEEDS"] },
            { "NON-OS-MODULE-INSTANTIATION--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-MODULE-INSTANTIATION", "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "SOVD-GATEWAY-INSTANTIATION", "SOVD-MODULE-INSTANTIATION", "SOVD-SERVER-INSTANTIATION", "STATE-MANAGEMENT-MODULE-INSTANTIATION", "UCM-MASTER-MODULE-INSTANTIATION", "UCM-SUBORDINATE-MODULE-INSTANTIATION"] },
            { "PHM-SUPERVISION--SUBTYPES-ENUM", ["NO-CHECKPOINT-SUPERVISION"] },
            { "PORT-INTERFACE--SUBTYPES-ENUM", ["DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "FIREWALL-STATE-SWITCH-INTERFACE", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-TRIGGER-INTERFACE"] },
            { "REFERRABLE--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-MODULE-INSTANTIATION", "ADAPTIVE-FIREWALL-TO-PORT-PROTOTYPE-MAPPING", "ARTIFACT-LOCATOR", "CAN-XL-PROPS", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING", "DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE", "DIAGNOSTIC-PARAMETER-ELEMENT", "DIAGNOSTIC-PARAMETER-IDENT", "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE", "DIAGNOSTIC-SOVD-AUTHORIZATION-PORT-MAPPING", "DIAGNOSTIC-SOVD-LOCK", "DIAGNOSTIC-SOVD-PORT-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE", "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-PORT-MAPPING", "FIREWALL-RULE", "FIREWALL-STATE-SWITCH-INTERFACE", "FUNCTIONAL-CLUSTER-INTERACTS-WITH-PERSISTENCY-DEPLOYMENT-MAPPING", "LT-MESSAGE-COLLECTION-TO-PORT-PROTOTYPE-MAPPING", "MAC-SEC-GLOBAL-KAY-PROPS", "MAC-SEC-KAY-PARTICIPANT", "MAC-SEC-PARTICIPANT-SET", "NO-CHECKPOINT-SUPERVISION", "SIGNAL-BASED-FIRE-AND-FORGET-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING", "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS", "SOMEIP-REMOTE-MULTICAST-CONFIG", "SOMEIP-REMOTE-UNICAST-CONFIG", "SOVD-GATEWAY-INSTANTIATION", "SOVD-MODULE-INSTANTIATION", "SOVD-SERVER-INSTANTIATION", "STATE-DEPENDENT-FIREWALL", "STATE-MANAGEMEN-PHM-ERROR-INTERFACE", "STATE-MANAGEMENT-ACTION-ITEM", "STATE-MANAGEMENT-ACTION-LIST", "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE", "STATE-MANAGEMENT-EM-ERROR-INTERFACE", "STATE-MANAGEMENT-ERROR-INTERFACE", "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-MODULE-INSTANTIATION", "STATE-MANAGEMENT-NOTIFICATION-INTERFACE", "STATE-MANAGEMENT-PORT-INTERFACE", "STATE-MANAGEMENT-REQUEST-ERROR", "STATE-MANAGEMENT-REQUEST-INTERFACE", "STATE-MANAGEMENT-REQUEST-TRIGGER", "STATE-MANAGEMENT-SET-FUNCTION-GROUP-STATE-ACTION-ITEM", "STATE-MANAGEMENT-STATE-MACHINE-ACTION-ITEM", "STATE-MANAGEMENT-STATE-NOTIFICATION", "STATE-MANAGEMENT-STATE-REQUEST", "STATE-MANAGEMENT-SYNC-ACTION-ITEM", "STATE-MANAGEMENT-TRIGGER-INTERFACE", "TD-EVENT-SLLET", "TD-EVENT-SLLET-PORT", "TDLET-ZONE-CLOCK", "TIMING-CLOCK", "TIMING-CLOCK-SYNC-ACCURACY", "UCM-MASTER-MODULE-INSTANTIATION", "UCM-RETRY-STRATEGY", "UCM-SUBORDINATE-MODULE-INSTANTIATION", "UCM-TO-TIME-BASE-RESOURCE-MAPPING", "V-2-X-DATA-MANAGER-NEEDS"] },
            { "SERVICE-NEEDS--SUBTYPES-ENUM", ["V-2-X-DATA-MANAGER-NEEDS"] },
            { "TIMING-DESCRIPTION--SUBTYPES-ENUM", ["TD-EVENT-SLLET", "TD-EVENT-SLLET-PORT"] },
            { "TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM", ["TD-EVENT-SLLET", "TD-EVENT-SLLET-PORT"] },
            { "UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM", ["ADAPTIVE-FIREWALL-TO-PORT-PROTOTYPE-MAPPING", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING", "FUNCTIONAL-CLUSTER-INTERACTS-WITH-PERSISTENCY-DEPLOYMENT-MAPPING", "RECOVERY-NOTIFICATION", "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS", "UCM-TO-TIME-BASE-RESOURCE-MAPPING"] },
            { "DIAGNOSTIC-DENOMINATOR-CONDITION-ENUM--SIMPLE", ["CSERS"] },
            { "DIAGNOSTIC-RECORD-TRIGGER-ENUM--SIMPLE", ["TEST-PASSED"] },
            { "SIGNAL-SERVICE-TRANSLATION-CONTROL-ENUM--SIMPLE", ["ALL-PARTIAL-NETWORKS-ACTIVE", "ANY-PARTIAL-NETWORK-ACTIVE"] },
            { "UCM-MODULE-INSTANTIATION--SUBTYPES-ENUM", ["UCM-MASTER-MODULE-INSTANTIATION", "UCM-SUBORDINATE-MODULE-INSTANTIATION"] }
        };

        /// <summary>
        /// Element names passed to the base class through this override, as bare names with no
        /// parent attached, unlike the per-parent removals in RemoveSpecificChildElements. Because
        /// this is a HashSet, adding a name that is already present is silently ignored rather than
        /// raising an error.
        /// </summary>
        protected override HashSet<string> ElementNamesToRemove { get; } = new()
        {
            "CAN-XL-BAUDRATE",
            "CAN-CONTROLLER-XL-ATTRIBUTES",
            "CAN-CONTROLLER-XL-REQUIREMENTS",
            "TERMINATING-CHECKPOINT-REF",
            "TERMINATING-CHECKPOINT-TIMEOUT-UNTIL-TERMINATION",
            "V-2-X-DATA-MANAGER-NEEDS",
            "CAN-XL-FRAME-TRIGGERING-PROPS",
            "CAN-XL-NM-PROPS",
            "FIREWALL-RULE-REFS",
            "MAC-SEC-PROPSS",
            "CLIENT-SERVER-OPERATION-COM-PROPS",
            "MACHINE-ID",
            "DATA-CONSISTENCY-POLICY",
            "SOVD-LOCK-REF",
            "INDICATOR-FAILURE-CYCLE-COUNTER-THRESHOLD",
            "DIAGNOSTIC-ENV-DATA-ELEMENT-CONDITION",
            "STORE-EVENT-ENABLED",
            "ACCESSED-DATA-PROTOTYPE-IREF",
            "DIAGNOSTIC-PARAMETER-REF",
            "PARAMETER-ELEMENT-ACCESS",
            "SEGMENTATION-SUPPORTED",
            "PRIVACY-LEVEL",
            "NOTIFICATION-TIME",
            "PNC-NM-REQUEST",
            "CAN-XL-PROPS-REFS",
            "CAN-XL-CONFIG-REF",
            "IMPLEMENTATION-PROPSS",
            "NO-CHECKPOINT-SUPERVISIONS",
            "ICV-SECURED",
            "ICV-VERIFICATION",
            "RECOVERY-NOTIFICATION-REFS",
            "HEALTH-CHANNEL-IREF",
            "COMMUNICATION-CONTROLLERS",
            "DEPLOYMENT-URIS",
            "CRYPTO-ALGORITHM-STRING",
            "DATA-TYPE-MAPPING",
            "DYNAMIC-RUNTIME-LENGTH-HANDLING",
            "SECURED-RX-VERIFICATION",
            "ARTIFACT-LOCATORS",
            "DIAGNOSTIC-DEPLOYMENT-PROPS-REF",
            "INSTALLATION-BEHAVIOR",
            "CYCLIC-BACKUP-INTERVAL",
            "CLOCK-REFERENCE-REF",
            "IS-PIPELINING-PERMITTED",
            "TIMING-CLOCKS",
            "TIMING-CLOCK-SYNC-ACCURACYS",
            "TD-EVENT-SLLET-PORT"
        };

        public SchemaConverter00051To00050(SchemaConverterInput input) : base(input) { }

        /// <summary>
        /// The value follows the xsi:schemaLocation form from the XML Schema standard: a namespace
        /// URI, a space, then the location of the schema file, here AUTOSAR_00050.xsd.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_00050.xsd";
        }

        /// <summary>
        /// Prunes children whose removal depends on the parent. Each case names a parent by local
        /// name and then the children to drop from it; names not listed pass through the switch
        /// untouched. These removals are scoped to the given parent element, so the same child name
        /// under another parent is not targeted here. For example, IDENT is dropped only for
        /// DIAGNOSTIC-PARAMETER.
        /// </summary>
        protected override void RemoveSpecificChildElements(XElement element)
        {
            string elementName = element.Name.LocalName;
            // Matching uses LocalName, so the namespace of the element plays no part in choosing a
            // case.
            switch (elementName)
            {
                // Drops package-level elements whose types are absent from the target schema.
                // Every name removed here also appears in the AR-ELEMENT--SUBTYPES-ENUM list.
                // RemoveElementsWithEnumValues uses that list to check CONTAINED-AR-ELEMENT-REF
                // and REQUIRED-AR-ELEMENT-REF, so references of those two kinds that name these
                // types are handled there.
                case "AR-PACKAGE":
                    {
                        XElement elements = element.ElementNamed("ELEMENTS");
                        // A package without an ELEMENTS child has nothing to prune, and this check
                        // leaves the switch before any RemoveElementsNamed call would receive it.
                        if (elements == null)
                            break;
                        RemoveElementsNamed(elements, "ADAPTIVE-FIREWALL-TO-PORT-PROTOTYPE-MAPPING");
                        RemoveElementsNamed(elements, "CAN-XL-PROPS");
                        RemoveElementsNamed(elements, "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-DO-IP-ENTITY-IDENTIFICATION-INTERFACE");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-REQUEST-FILE-TRANSFER-INTERFACE");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-SOVD-AUTHORIZATION-INTERFACE");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-SOVD-AUTHORIZATION-PORT-MAPPING");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-SOVD-LOCK");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-INTERFACE");
                        RemoveElementsNamed(elements, "DIAGNOSTIC-SOVD-PROXIMITY-CHALLENGE-PORT-MAPPING");
                        RemoveElementsNamed(elements, "FIREWALL-RULE");
                        RemoveElementsNamed(elements, "FIREWALL-STATE-SWITCH-INTERFACE");
                        RemoveElementsNamed(elements, "FUNCTIONAL-CLUSTER-INTERACTS-WITH-PERSISTENCY-DEPLOYMENT-MAPPING");
                        RemoveElementsNamed(elements, "LT-MESSAGE-COLLECTION-TO-PORT-PROTOTYPE-MAPPING");
                        RemoveElementsNamed(elements, "MAC-SEC-GLOBAL-KAY-PROPS");
                        RemoveElementsNamed(elements, "MAC-SEC-PARTICIPANT-SET");
                        RemoveElementsNamed(elements, "RECOVERY-NOTIFICATION");
                        RemoveElementsNamed(elements, "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS");
                        RemoveElementsNamed(elements, "SOMEIP-REMOTE-MULTICAST-CONFIG");
                        RemoveElementsNamed(elements, "SOMEIP-REMOTE-UNICAST-CONFIG");
                        RemoveElementsNamed(elements, "STATE-DEPENDENT-FIREWALL");
                        RemoveElementsNamed(elements, "STATE-MANAGEMEN-PHM-ERROR-INTERFACE");
                        RemoveElementsNamed(elements, "STATE-MANAGEMENT-DIAG-TRIGGER-INTERFACE");
                        RemoveElementsNamed(elements, "STATE-MANAGEMENT-EM-ERROR-INTERFACE");
                        RemoveElementsNamed(elements, "STATE-MANAGEMENT-FUNCTION-GROUP-SWITCH-NOTIFICATION-INTERFACE");
                        RemoveElementsNamed(elements, "UCM-TO-TIME-BASE-RESOURCE-MAPPING");
                        break;
                    }
                // Each of the following cases removes one or two fixed child names from a single
                // parent kind and is independent of the others.
                case "CP-SOFTWARE-CLUSTER":
                    RemoveElementsNamed(element, "SOFTWARE-CLUSTER-ID");
                    break;
                case "MAPPED-DATA-ELEMENT-IREF":
                    RemoveElementsNamed(element, "ROOT-DATA-PROTOTYPE-REF");
                    break;
                case "DETERMINISTIC-CLIENT":
                    RemoveElementsNamed(element, "DETERMINISTIC-SYNC-MASTER-REF");
                    break;
                // Both mapping kinds lose the same pair of software-cluster references; the
                // stacked case labels share one body.
                case "DIAGNOSTIC-J-1939-SW-MAPPING":
                case "DIAGNOSTIC-MASTER-TO-SLAVE-EVENT-MAPPING":
                    RemoveElementsNamed(element, "PROVIDER-SOFTWARE-CLUSTER-REF");
                    RemoveElementsNamed(element, "REQUESTER-SOFTWARE-CLUSTER-REF");
                    break;
                case "DIAGNOSTIC-PARAMETER":
                    RemoveElementsNamed(element, "IDENT");
                    RemoveElementsNamed(element, "PARAMETER-SIZE");
                    break;
                // Both container definition kinds drop ORIGIN through one shared body.
                case "ECUC-CHOICE-CONTAINER-DEF":
                case "ECUC-PARAM-CONF-CONTAINER-DEF":
                    RemoveElementsNamed(element, "ORIGIN");
                    break;
                // A MACHINE may hold several MODULE-INSTANTIATIONS children, so each one is
                // visited and pruned of the same eight instantiation kinds. RemoveElementsNamed is
                // called on each wrapper, not on the MACHINE, so the set of wrappers being
                // enumerated is not changed by the loop.
                case "MACHINE":
                    {
                        foreach (XElement moduleInstantiations in element.ElementsNamed("MODULE-INSTANTIATIONS"))
                        {
                            RemoveElementsNamed(moduleInstantiations, "ADAPTIVE-FIREWALL-MODULE-INSTANTIATION");
                            RemoveElementsNamed(moduleInstantiations, "DETERMINISTIC-CLIENT");
                            RemoveElementsNamed(moduleInstantiations, "DETERMINISTIC-SYNC-MASTER");
                            RemoveElementsNamed(moduleInstantiations, "SOVD-GATEWAY-INSTANTIATION");
                            RemoveElementsNamed(moduleInstantiations, "SOVD-SERVER-INSTANTIATION");
                            RemoveElementsNamed(moduleInstantiations, "STATE-MANAGEMENT-MODULE-INSTANTIATION");
                            RemoveElementsNamed(moduleInstantiations, "UCM-MASTER-MODULE-INSTANTIATION");
                            RemoveElementsNamed(moduleInstantiations, "UCM-SUBORDINATE-MODULE-INSTANTIATION");
                        }
                        break;
                    }
                // ComplexConvertElements also handles this element name and renames its
                // FUNCTION-GROUP-STATE-IREFS; the two overrides work on different children.
                case "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING":
                    RemoveElementsNamed(element, "MAPPING-DIRECTION");
                    break;
                case "SEC-OC-SECURE-COM-PROPS":
                    RemoveElementsNamed(element, "AUTHENTICATION-REF");
                    RemoveElementsNamed(element, "AUTHENTICATION-VERIFY-ATTEMPTS");
                    break;
                // Under this parent, fire-and-forget method mappings are dropped outright, whereas
                // under INTERFACE-MAPPING ComplexConvertElements renames them to
                // FIRE-AND-FORGET-MAPPINGS. ComplexConvertElements also handles this parent, for
                // its METHOD-MAPPINGS.
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    RemoveElementsNamed(element, "FIRE-AND-FORGET-METHOD-MAPPINGS");
                    break;
                // The two reference lists dropped here are named after
                // SOMEIP-REMOTE-MULTICAST-CONFIG and SOMEIP-REMOTE-UNICAST-CONFIG, the package
                // elements that the AR-PACKAGE case removes.
                case "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                    RemoveElementsNamed(element, "REMOTE-MULTICAST-CONFIG-REFS");
                    RemoveElementsNamed(element, "REMOTE-UNICAST-CONFIG-REFS");
                    break;
            }
        }

        /// <summary>
        /// Drops references, and a few text values, that point at types or literals absent from the
        /// target schema, choosing the deletion list by local name. A case that tests the element
        /// itself returns the result of RemoveIfDestValueInArray or RemoveIfElementValueInArray. A
        /// case that loops over children ignores each child result and breaks to the final false.
        /// So true can only come from a case that tests the element itself, and names not listed
        /// also yield false.
        /// </summary>
        protected override bool RemoveElementsWithEnumValues(XElement element)
        {
            string elementName = element.Name.LocalName;
            switch (elementName)
            {
                // Each DEST-attribute case pairs a reference name with the subtype list of the
                // type it may point to. Here that list holds a single type, the signal-based
                // fire-and-forget mapping.
                case "SERVICE-ELEMENT-MAPPING-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ABSTRACT-SIGNAL-BASED-TO-I-SIGNAL-TRIGGERING-MAPPING--SUBTYPES-ENUM"]);

                // The ADAPTIVE-MODULE-INSTANTIATION list holds the same ten names as the
                // NON-OS-MODULE-INSTANTIATION list used further down, each reached through its own
                // key.
                case "MODULE-INSTANTIATION-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ADAPTIVE-MODULE-INSTANTIATION--SUBTYPES-ENUM"]);

                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["AR-ELEMENT--SUBTYPES-ENUM"]);

                // The ATP-BLUEPRINT, ATP-BLUEPRINTABLE and PORT-INTERFACE lists hold the same
                // fifteen interface types. So these blueprint references, DERIVED-OBJECT-REF and
                // the port-interface references below are all pruned by the same set.
                case "BLUEPRINT-REF":
                case "DERIVED-FROM-BLUEPRINT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ATP-BLUEPRINT--SUBTYPES-ENUM"]);

                case "DERIVED-OBJECT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ATP-BLUEPRINTABLE--SUBTYPES-ENUM"]);

                // Instance references of many kinds share one body: their CONTEXT-ELEMENT-REF and
                // TARGET-REF children are each checked against the ATP-FEATURE list. The instance
                // reference itself is not passed to any removal call, and the case returns false.
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "BY-PASS-POINT-IREF":
                case "FEATURE-IREF":
                case "RPT-AR-HOOK-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "VALUE-IREF":
                    {
                        foreach (XElement contextElementRef in element.ElementsNamed("CONTEXT-ELEMENT-REF"))
                            RemoveIfDestValueInArray(contextElementRef, DeletedEnumValuesMapping["ATP-FEATURE--SUBTYPES-ENUM"]);

                        foreach (XElement targetRef in element.ElementsNamed("TARGET-REF"))
                            RemoveIfDestValueInArray(targetRef, DeletedEnumValuesMapping["ATP-FEATURE--SUBTYPES-ENUM"]);

                        break;
                    }
                // Evaluated elements use the COLLECTABLE-ELEMENT list, which holds the same names
                // as the AR-ELEMENT list above.
                case "EVALUATED-ELEMENT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["COLLECTABLE-ELEMENT--SUBTYPES-ENUM"]);

                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["DIAGNOSTIC-COMMON-ELEMENT--SUBTYPES-ENUM"]);

                // Only the IDENTIFIABLE-REF children are examined. For each one, the rename runs
                // first and the deletion check second, so the check sees the DEST value as the
                // rename left it.
                case "ALIAS-NAME-ASSIGNMENT":
                case "DOCUMENTATION-CONTEXT":
                    {
                        foreach (XElement identifiableRef in element.ElementsNamed("IDENTIFIABLE-REF"))
                        {
                            PerformEnumValueMappingForDestAttribute(identifiableRef);
                            RemoveIfDestValueInArray(identifiableRef, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);
                        }
                        break;
                    }
                // Same rename-then-check order as above, but applied to the element itself, and
                // here the check result is returned.
                case "SOURCE-ELEMENT-REF":
                case "REPRESENTED-MODEL-ELEMENT-REF":
                case "ELEMENT-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);

                case "FUNCTIONAL-CLUSTER-REF":
                case "NON-OS-MODULE-INSTANTIATION-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["NON-OS-MODULE-INSTANTIATION--SUBTYPES-ENUM"]);

                case "ACTIVE-SUPERVISION-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["PHM-SUPERVISION--SUBTYPES-ENUM"]);

                case "REQUIRED-INTERFACE-TREF":
                case "PROVIDED-INTERFACE-TREF":
                case "INTERFACE-REF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["PORT-INTERFACE--SUBTYPES-ENUM"]);

                case "ELEMENT-IN-IMPL-DATATYPE":
                case "PORT-INTERFACE-TO-DATA-TYPE-MAPPING":
                    {
                        foreach (XElement portInterfaceRef in element.ElementsNamed("PORT-INTERFACE-REF"))
                            RemoveIfDestValueInArray(portInterfaceRef, DeletedEnumValuesMapping["PORT-INTERFACE--SUBTYPES-ENUM"]);

                        break;
                    }
                case "SDXF":
                case "XREF":
                    {
                        foreach (XElement referrableRef in element.ElementsNamed("REFERRABLE-REF"))
                        {
                            PerformEnumValueMappingForDestAttribute(referrableRef);
                            RemoveIfDestValueInArray(referrableRef, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                        }
                        break;
                    }
                // Generic references that may point at any referrable element use
                // REFERRABLE--SUBTYPES-ENUM after the rename step. That list holds the same
                // entries as the IDENTIFIABLE list.
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "OBJECT-REF":
                case "FIRST-ELEMENT-REF":
                case "SDX-REF":
                case "USE-INSTEAD-REF":
                case "VALUE-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);

                // These two hold a type name as element text rather than in a DEST attribute, so
                // the element-value forms of the rename and the check are used, with the same
                // REFERRABLE list.
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    PerformEnumValueMappingForElementValue(element);
                    return RemoveIfElementValueInArray(element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);

                case "CALLBACK-HEADER-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["SERVICE-NEEDS--SUBTYPES-ENUM"]);

                // Timing-description references under the two software-cluster mapping kinds are
                // checked against the two TD-EVENT-SLLET types; the mapping element itself stays.
                case "TD-CP-SOFTWARE-CLUSTER-MAPPING":
                case "TD-CP-SOFTWARE-CLUSTER-RESOURCE-MAPPING":
                    {
                        foreach (XElement timingDescriptionRef in element.ElementsNamed("TIMING-DESCRIPTION-REF"))
                            RemoveIfDestValueInArray(timingDescriptionRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION--SUBTYPES-ENUM"]);

                        break;
                    }
                // From here through TIMING-DESCRIPTION-EVENT-CHAIN, timing references are checked
                // against the TIMING-DESCRIPTION-EVENT list. It holds the same two TD-EVENT-SLLET
                // types as the TIMING-DESCRIPTION list; only the child names and nesting differ
                // from parent to parent.
                case "AGE-CONSTRAINT":
                    {
                        foreach (XElement scopeRef in element.ElementsNamed("SCOPE-REF"))
                            RemoveIfDestValueInArray(scopeRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        break;
                    }
                case "ARBITRARY-EVENT-TRIGGERING":
                case "BURST-PATTERN-EVENT-TRIGGERING":
                case "CONCRETE-PATTERN-EVENT-TRIGGERING":
                case "PERIODIC-EVENT-TRIGGERING":
                case "SPORADIC-EVENT-TRIGGERING":
                    {
                        foreach (XElement eventRef in element.ElementsNamed("EVENT-REF"))
                            RemoveIfDestValueInArray(eventRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        break;
                    }
                // Event references here sit one level deeper, inside each FORMULA, so both levels
                // are walked. An OCCURRENCE-EXPRESSION without FORMULA children is left as it is.
                case "OCCURRENCE-EXPRESSION":
                    {
                        foreach (XElement formula in element.ElementsNamed("FORMULA"))
                            foreach (XElement eventRef in formula.ElementsNamed("EVENT-REF"))
                                RemoveIfDestValueInArray(eventRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        break;
                    }
                // Both SOURCE-REF and TARGET-REF are checked. TARGET-REF also appears in the
                // instance-reference case above, but there it is checked against the ATP-FEATURE
                // list, so the parent name decides which list applies.
                case "OFFSET-TIMING-CONSTRAINT":
                    {
                        foreach (XElement sourceRef in element.ElementsNamed("SOURCE-REF"))
                            RemoveIfDestValueInArray(sourceRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        foreach (XElement targetRef in element.ElementsNamed("TARGET-REF"))
                            RemoveIfDestValueInArray(targetRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        break;
                    }
                // These timing references are tested themselves, so their removal result is
                // returned rather than discarded.
                case "STIMULUS-REF":
                case "TRIGGERING-EVENT-REF":
                case "SCOPE-EVENT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                case "TIMING-CONDITION-FORMULA":
                    {
                        foreach (XElement timingEventRef in element.ElementsNamed("TIMING-EVENT-REF"))
                            RemoveIfDestValueInArray(timingEventRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        break;
                    }
                case "TIMING-DESCRIPTION-EVENT-CHAIN":
                    {
                        foreach (XElement responseRef in element.ElementsNamed("RESPONSE-REF"))
                            RemoveIfDestValueInArray(responseRef, DeletedEnumValuesMapping["TIMING-DESCRIPTION-EVENT--SUBTYPES-ENUM"]);

                        break;
                    }
                // References of uploadable packages use their own shorter list of six types.
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM"]);

                // Simple enum cases compare element text, not a DEST attribute. For example, a
                // DENOMINATOR-CONDITION or DENOMINATOR-GROUP whose text is CSERS matches the only
                // entry of its list.
                case "DENOMINATOR-CONDITION":
                case "DENOMINATOR-GROUP":
                    return RemoveIfElementValueInArray(element, DeletedEnumValuesMapping["DIAGNOSTIC-DENOMINATOR-CONDITION-ENUM--SIMPLE"]);

                // Each TRIGGER child is tested, and one holding TEST-PASSED matches its list. The
                // freeze frame or data record itself stays, and the case returns false.
                case "DIAGNOSTIC-FREEZE-FRAME":
                case "DIAGNOSTIC-EXTENDED-DATA-RECORD":
                    {
                        foreach (XElement trigger in element.ElementsNamed("TRIGGER"))
                            RemoveIfElementValueInArray(trigger, DeletedEnumValuesMapping["DIAGNOSTIC-RECORD-TRIGGER-ENUM--SIMPLE"]);

                        break;
                    }
                // SERVICE-CONTROL is compared against two literals, ALL-PARTIAL-NETWORKS-ACTIVE
                // and ANY-PARTIAL-NETWORK-ACTIVE, and the result is returned.
                case "SERVICE-CONTROL":
                    return RemoveIfElementValueInArray(element, DeletedEnumValuesMapping["SIGNAL-SERVICE-TRANSLATION-CONTROL-ENUM--SIMPLE"]);

                case "UCM-MODULE-INSTANTIATION-REF":
                    return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["UCM-MODULE-INSTANTIATION--SUBTYPES-ENUM"]);

            }

            // Reached by names not listed and by every child-looping case after its break.
            return false;
        }

        /// <summary>
        /// Restructures elements whose shape differs in the target schema. It hands wrapper lists
        /// to MoveOutOfList, renames elements and their children, rebuilds one reference list,
        /// turns an enum into a boolean, and checks two texts against regular expressions. Only
        /// IS-SERVICE and DISPLAY-FORMAT can return anything but false, and both pass on the result
        /// of RemoveElementIfNoMatch.
        /// </summary>
        protected override bool ComplexConvertElements(XElement element)
        {
            string elementName = element.Name.LocalName;
            switch (elementName)
            {
                // The four grant-design kinds share one body that passes their REMOTE-SUBJECT-REFS
                // wrapper and its item name to MoveOutOfList; the same wrapper-plus-item pattern
                // recurs below for other reference lists.
                case "COM-EVENT-GRANT-DESIGN":
                case "COM-FIELD-GRANT-DESIGN":
                case "COM-METHOD-GRANT-DESIGN":
                case "COM-TRIGGER-GRANT-DESIGN":
                    MoveOutOfList(element.ElementNamed("REMOTE-SUBJECT-REFS"), "REMOTE-SUBJECT-REF");
                    break;

                case "CONSUMED-SERVICE-INSTANCE":
                    {
                        XElement oldElement = element.ElementNamed("BLOCKLISTED-VERSIONS");
                        // If a BLACKLISTED-VERSIONS is already present, it is kept and
                        // BLOCKLISTED-VERSIONS is removed, so the rename in the other branch
                        // cannot produce a second element with that name. Otherwise,
                        // BLOCKLISTED-VERSIONS is renamed to BLACKLISTED-VERSIONS.
                        if (element.ElementNamed("BLACKLISTED-VERSIONS") != null)
                            RemoveElement(oldElement);
                        else
                            RenameElement(oldElement, "BLACKLISTED-VERSIONS");
                        break;
                    }
                // Flattens conditional cluster references. Each CP-SOFTWARE-CLUSTER-REF inside a
                // CP-SOFTWARE-CLUSTER-REF-CONDITIONAL becomes a SW-CLUSTER-REF in a new
                // SW-CLUSTER-REFS list, and the SW-CLUSTERS wrapper is dropped. For example, two
                // conditionals holding references to clusters A and B become one SW-CLUSTER-REFS
                // with two SW-CLUSTER-REF children, in the order the loop visits them, and their
                // variation points are gone.
                case "CP-SOFTWARE-CLUSTER-TO-ECU-INSTANCE-MAPPING":
                    {
                        XElement swClusters = element.ElementNamed("SW-CLUSTERS");
                        if (swClusters == null)
                            break;
                        // The new list is created before the loop, next to SW-CLUSTERS, so it
                        // exists even when no conditional holds a reference; in that case it stays
                        // empty.
                        XElement swClusterRefs = CreateElementAfter(swClusters, "SW-CLUSTER-REFS");
                        foreach (XElement cpSoftwareClusterRefConditional in swClusters.ElementsNamed("CP-SOFTWARE-CLUSTER-REF-CONDITIONAL"))
                        {
                            XElement cpSoftwareClusterRef = cpSoftwareClusterRefConditional.ElementNamed("CP-SOFTWARE-CLUSTER-REF");
                            if (cpSoftwareClusterRef != null)
                            {
                                // After the rename, the reference is detached before it is added.
                                // LINQ to XML copies an element that still has a parent when it is
                                // added elsewhere, so without Remove the old reference would
                                // remain inside the conditional.
                                RenameElement(cpSoftwareClusterRef, "SW-CLUSTER-REF");
                                cpSoftwareClusterRef.Remove();
                                swClusterRefs.Add(cpSoftwareClusterRef);
                            }
                            // The variation point of each conditional is removed, and its
                            // condition does not carry over into the new list.
                            RemoveElementsNamed(cpSoftwareClusterRefConditional, "VARIATION-POINT");
                        }
                        // Removing SW-CLUSTERS last drops the emptied conditionals and anything
                        // else it held. The wrappers stay in place while the loop is still
                        // enumerating them.
                        swClusters.Remove();
                        break;
                    }
                // For all three crypto mapping kinds, the TARGET-R-PORT-PROTOTYPE-REF inside every
                // PORT-PROTOTYPE-IREF is renamed to TARGET-PORT-PROTOTYPE-REF.
                case "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING":
                case "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING":
                case "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING":
                    {
                        foreach (XElement portPrototypeIref in element.ElementsNamed("PORT-PROTOTYPE-IREF"))
                            RenameElement(portPrototypeIref.ElementNamed("TARGET-R-PORT-PROTOTYPE-REF"), "TARGET-PORT-PROTOTYPE-REF");
                        break;
                    }
                // For these two kinds, BLOCKLISTED-VERSIONS is simply renamed to
                // BLACKLISTED-VERSIONS.
                case "DDS-REQUIRED-SERVICE-INSTANCE":
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                    RenameElement(element.ElementNamed("BLOCKLISTED-VERSIONS"), "BLACKLISTED-VERSIONS");
                    break;

                // Turns the EID-RETRIEVAL enum into an EID-USE-MAC flag, then hands the
                // NETWORK-CONFIGURATION-REFS wrapper to MoveOutOfList. The second step runs
                // whether or not EID-RETRIEVAL exists.
                case "DO-IP-NETWORK-CONFIGURATION":
                    {
                        XElement eidRetrieval = element.ElementNamed("EID-RETRIEVAL");
                        if (eidRetrieval != null)
                        {
                            // The full element text is compared exactly. EID-USE-MAC becomes an
                            // EID-USE-MAC element with text true, and EID-USE-CONFIG-VALUE becomes
                            // one with text false. The new element is created right after the old
                            // one before the old one is removed, so the flag takes its place. Any
                            // other text, including a different case or surrounding whitespace,
                            // goes to RemoveElement, and no flag is created.
                            switch (eidRetrieval.Value)
                            {
                                case "EID-USE-MAC":
                                    XElement newEidUseMac = CreateElementAfter(eidRetrieval, "EID-USE-MAC");
                                    newEidUseMac.Value = "true";
                                    eidRetrieval.Remove();
                                    break;
                                case "EID-USE-CONFIG-VALUE":
                                    XElement newEidUseMac2 = CreateElementAfter(eidRetrieval, "EID-USE-MAC");
                                    newEidUseMac2.Value = "false";
                                    eidRetrieval.Remove();
                                    break;
                                default:
                                    RemoveElement(eidRetrieval);
                                    break;
                            }
                        }
                        MoveOutOfList(element.ElementNamed("NETWORK-CONFIGURATION-REFS"), "NETWORK-CONFIGURATION-REF");
                        break;
                    }
                case "ETHERNET-COMMUNICATION-CONNECTOR":
                    MoveOutOfList(element.ElementNamed("UNICAST-NETWORK-ENDPOINT-REFS"), "UNICAST-NETWORK-ENDPOINT-REF");
                    break;

                case "IDSM-MODULE-INSTANTIATION":
                    MoveOutOfList(element.ElementNamed("NETWORK-INTERFACE-REFS"), "NETWORK-INTERFACE-REF");
                    break;

                // The FIRE-AND-FORGET-METHOD-MAPPINGS wrapper and each
                // FIRE-AND-FORGET-METHOD-MAPPING item inside it both drop the word METHOD from
                // their names, the wrapper first.
                case "INTERFACE-MAPPING":
                    {
                        foreach (XElement fireAndForgetMethodMappings in element.ElementsNamed("FIRE-AND-FORGET-METHOD-MAPPINGS"))
                        {
                            RenameElement(fireAndForgetMethodMappings, "FIRE-AND-FORGET-MAPPINGS");
                            foreach (XElement fireAndForgetMethodMapping in fireAndForgetMethodMappings.ElementsNamed("FIRE-AND-FORGET-METHOD-MAPPING"))
                                RenameElement(fireAndForgetMethodMapping, "FIRE-AND-FORGET-MAPPING");
                        }
                        break;
                    }
                case "LOG-AND-TRACE-INSTANTIATION":
                    MoveOutOfList(element.ElementNamed("TIME-BASE-RESOURCE-REFS"), "TIME-BASE-RESOURCE-REF");
                    break;

                // A MACHINE-DESIGN carries three separate reference wrappers, and each is handed
                // to MoveOutOfList with its own item name.
                case "MACHINE-DESIGN":
                    MoveOutOfList(element.ElementNamed("ETH-IP-PROPS-REFS"), "ETH-IP-PROPS-REF");
                    MoveOutOfList(element.ElementNamed("TCP-IP-ICMP-PROPS-REFS"), "TCP-IP-ICMP-PROPS-REF");
                    MoveOutOfList(element.ElementNamed("TCP-IP-PROPS-REFS"), "TCP-IP-PROPS-REF");
                    break;

                // Both the wrapper and its items lose the word STATE. FUNCTION-GROUP-STATE-IREFS
                // becomes FUNCTION-GROUP-IREFS, and each FUNCTION-GROUP-STATE-IREF inside it
                // becomes FUNCTION-GROUP-IREF.
                case "NM-HANDLE-TO-FUNCTION-GROUP-STATE-MAPPING":
                    {
                        foreach (XElement functionGroupState in element.ElementsNamed("FUNCTION-GROUP-STATE-IREFS"))
                        {
                            RenameElement(functionGroupState, "FUNCTION-GROUP-IREFS");
                            foreach (var functionGroupSate in functionGroupState.ElementsNamed("FUNCTION-GROUP-STATE-IREF"))
                                RenameElement(functionGroupSate, "FUNCTION-GROUP-IREF");
                        }
                        break;
                    }
                case "IS-SERVICE":
                    {
                        // RemoveElementIfNoMatch is given the pattern 0|1|true|false. When it
                        // reports a removal, the method returns true at once and the attribute
                        // removals below are skipped. A value such as true keeps the element,
                        // which then loses its BINDING-TIME, BLUEPRINT-VALUE, SD and SHORT-LABEL
                        // attributes.
                        if (RemoveElementIfNoMatch(element, "0|1|true|false"))
                            return true;
                        RemoveAttributesNamed(element, "BINDING-TIME");
                        RemoveAttributesNamed(element, "BLUEPRINT-VALUE");
                        RemoveAttributesNamed(element, "SD");
                        RemoveAttributesNamed(element, "SHORT-LABEL");
                        break;
                    }
                // The pattern describes a printf-style format: a percent sign, an optional flag
                // from space, minus, plus or hash, optional width digits, an optional dot with
                // precision digits, then one conversion letter. For example, %5.2f fits with width
                // 5, precision 2 and conversion f. %lu does not fit, because l is not one of the
                // conversion letters and no length modifier is allowed.
                case "DISPLAY-FORMAT":
                    return RemoveElementIfNoMatch(element, @"%[ \-+#]?[0-9]*(\.[0-9]+)?[diouxXfeEgGcs]");

                case "PROCESS-DESIGN":
                case "PROCESS":
                    MoveOutOfList(element.ElementNamed("EXECUTABLE-REFS"), "EXECUTABLE-REF");
                    break;

                // Renames the wrapper to SYSTEM-MEMORY-USAGES and each MEMORY-USAGE item to
                // SYSTEM-MEMORY-USAGE, matching the MEMORY-USAGE value rename in EnumValueMapping.
                case "MEMORY-USAGES":
                    {
                        RenameElement(element, "SYSTEM-MEMORY-USAGES");
                        foreach (XElement memoryUsages in element.ElementsNamed("MEMORY-USAGE"))
                            RenameElement(memoryUsages, "SYSTEM-MEMORY-USAGE");

                        // MoveElementDown runs last, after the wrapper and its items have their
                        // new names, and receives SECTION-NAME-PREFIXS and STACK-USAGES.
                        MoveElementDown(element, "SECTION-NAME-PREFIXS", "STACK-USAGES");
                        break;
                    }
                // The application type reference is renamed from its TREF form to its REF form.
                case "ROOT-COMPOSITION":
                    RenameElement(element.ElementNamed("APPLICATION-TYPE-TREF"), "APPLICATION-TYPE-REF");
                    break;

                // This call passes three names: the wrapper METHOD-MAPPINGS, the item kind
                // SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING, and METHOD-MAPPING. The
                // other MoveOutOfList calls pass only a wrapper and an item name.
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    MoveOutOfList(element.ElementNamed("METHOD-MAPPINGS"), "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING", "METHOD-MAPPING");
                    break;

                case "SOFTWARE-CLUSTER-DESIGN":
                    MoveOutOfList(element.ElementNamed("INTENDED-TARGET-MACHINE-REFS"), "INTENDED-TARGET-MACHINE-REF");
                    break;
            }

            // Every case that breaks, and every name not listed, ends here with false.
            return false;
        }
    }
}
