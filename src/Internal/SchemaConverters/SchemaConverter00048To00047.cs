/*
 * Rewrites an XML model in place so that it fits the 00047 schema, walking the tree once from the
 * root through RecurseElements. For each element it runs four passes in a fixed order. The first
 * drops whole elements or listed children. The second drops references whose target type is listed
 * as unavailable. The third strips a leading plus sign from integer text and reference INDEX
 * attributes. The fourth renames, moves, merges or validates content. Edits are reported through
 * RegisterChange: as Breaking with a warning message where content is dropped, and as NonBreaking
 * where content is only reshaped. TLV-DATA-ID-DEFINITION-SET elements stay in the tree until the
 * root finishes, so references to them can still be resolved and copied inline.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Holds the lookup tables that the switches in RecurseElements consult by name, plus two
    /// pieces of mutable state: the XPath namespace binding, set up in the constructor, and the set
    /// of elements whose removal waits until the root element is done.
    /// </summary>
    internal class SchemaConverter00048To00047 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Resolves the AR prefix in the XPath queries of RecurseElements. In XPath 1.0 a name
        /// without a prefix only matches elements in no namespace, so descendants in the model's
        /// namespace can be reached only through this prefix binding.
        /// </summary>
        private XmlNamespaceManager namespaceManager;
        /// <summary>
        /// Target types checked for CONTAINED-AR-ELEMENT-REF and REQUIRED-AR-ELEMENT-REF. The
        /// reference and this list go to RemoveIfDestValueInArray, and its result becomes
        /// elementRemoved, so a true result makes RecurseElements return before the reference gets
        /// any further conversion. The same names reappear in several lists below, because each
        /// reference kind is checked only against its own array.
        /// </summary>
        private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM = new string[] {
            "COMPOSITE-INTERFACE",
            "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
            "COMPOSITION-PORT-TO-EXECUTABLE-PORT-MAPPING",
            "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
            "CRYPTO-SERVICE-QUEUE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "ETHERNET-RAW-DATA-STREAM-GRANT",
            "ETHERNET-RAW-DATA-STREAM-MAPPING",
            "IP-SEC-CONFIG-PROPS",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
            "RAW-DATA-STREAM-DEPLOYMENT",
            "RAW-DATA-STREAM-GRANT",
            "RAW-DATA-STREAM-GRANT-DESIGN",
            "RAW-DATA-STREAM-INTERFACE",
            "RAW-DATA-STREAM-MAPPING",
            "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
            "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INTERFACE-PEDIGREE",
            "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
            "SOFTWARE-ACTIVATION-DEPENDENCY",
            "TLV-DATA-ID-DEFINITION-SET",
            "VEHICLE-PACKAGE"
        };
        /// <summary>
        /// Checked for MODULE-INSTANTIATION-REF only. It has a single entry, so only references to
        /// that one type are affected.
        /// </summary>
        private readonly string[] new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM = new string[] { "CRYPTO-MODULE-INSTANTIATION" };
        /// <summary>
        /// Used for DERIVED-FROM-BLUEPRINT-REF and BLUEPRINT-REF. It holds the same five interface
        /// types as new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM and new_PORT_INTERFACE__SUBTYPES_ENUM.
        /// They are separate arrays, so editing one leaves the other two reference families
        /// unchanged.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[] {
            "COMPOSITE-INTERFACE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "RAW-DATA-STREAM-INTERFACE"
        };
        /// <summary>
        /// Used for DERIVED-OBJECT-REF; its content matches new_ATP_BLUEPRINT__SUBTYPES_ENUM.
        /// </summary>
        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[] {
            "COMPOSITE-INTERFACE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "RAW-DATA-STREAM-INTERFACE"
        };
        /// <summary>
        /// Checked for CONTEXT-ELEMENT-REF directly, and also for the TARGET-REF children of the
        /// ten instance-reference containers in the second switch of RecurseElements, such as
        /// FEATURE-IREF and VALUE-IREF.
        /// </summary>
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = new string[] {
            "BULK-NV-DATA-DESCRIPTOR",
            "ROOT-SW-CLUSTER-DESIGN-COMPONENT-PROTOTYPE"
        };
        /// <summary>
        /// Used only for EVALUATED-ELEMENT-REF. Its entries are exactly those of
        /// new_AR_ELEMENT__SUBTYPES_ENUM plus the four of new_FIBEX_ELEMENT__SUBTYPES_ENUM, so an
        /// evaluated element may point at neither family of removed types.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[] {
            "COMPOSITE-INTERFACE",
            "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
            "COMPOSITION-PORT-TO-EXECUTABLE-PORT-MAPPING",
            "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
            "CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUP",
            "CRYPTO-SERVICE-QUEUE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "DLT-MESSAGE-COLLECTION-SET",
            "ETHERNET-RAW-DATA-STREAM-GRANT",
            "ETHERNET-RAW-DATA-STREAM-MAPPING",
            "IP-SEC-CONFIG-PROPS",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
            "RAW-DATA-STREAM-DEPLOYMENT",
            "RAW-DATA-STREAM-GRANT",
            "RAW-DATA-STREAM-GRANT-DESIGN",
            "RAW-DATA-STREAM-INTERFACE",
            "RAW-DATA-STREAM-MAPPING",
            "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
            "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INSTANCE-COLLECTION-SET",
            "SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INTERFACE-PEDIGREE",
            "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
            "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET",
            "SOFTWARE-ACTIVATION-DEPENDENCY",
            "TLV-DATA-ID-DEFINITION-SET",
            "VEHICLE-PACKAGE"
        };
        /// <summary>
        /// Used for REQUIRED-FIBEX-ELEMENT-REF, CONTAINED-FIBEX-ELEMENT-REF and FIBEX-ELEMENT-REF.
        /// All four entries are also in elementNamesToRemove, so the elements themselves disappear
        /// from the model as well.
        /// </summary>
        private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = new string[] {
            "CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUP",
            "DLT-MESSAGE-COLLECTION-SET",
            "SERVICE-INSTANCE-COLLECTION-SET",
            "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET"
        };
        /// <summary>
        /// Used for GRANT-REF: both raw data stream grant types.
        /// </summary>
        private readonly string[] new_GRANT__SUBTYPES_ENUM = new string[] {
            "ETHERNET-RAW-DATA-STREAM-GRANT",
            "RAW-DATA-STREAM-GRANT"
        };
        /// <summary>
        /// Used for IDENTIFIABLE-REF, and for each ELEMENT-REF and SOURCE-ELEMENT-REF inside a
        /// COLLECTION. It equals new_REFERRABLE__SUBTYPES_ENUM without PDU-ACTIVATION-ROUTING-GROUP
        /// and SO-CON-I-PDU-IDENTIFIER, so those two stay valid targets for identifiable
        /// references.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[] {
            "ABSTRACT-SIGNAL-BASED-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "BULK-NV-DATA-DESCRIPTOR",
            "COMPOSITE-INTERFACE",
            "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
            "COMPOSITION-PORT-TO-EXECUTABLE-PORT-MAPPING",
            "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
            "CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUP",
            "CRYPTO-KEY-SLOT",
            "CRYPTO-MODULE-INSTANTIATION",
            "CRYPTO-SERVICE-QUEUE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "DLT-ARGUMENT",
            "DLT-LOG-CHANNEL",
            "DLT-MESSAGE",
            "DLT-MESSAGE-COLLECTION-SET",
            "DO-IP-INTERFACE",
            "ETHERNET-RAW-DATA-STREAM-GRANT",
            "ETHERNET-RAW-DATA-STREAM-MAPPING",
            "IP-SEC-CONFIG-PROPS",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
            "RAW-DATA-STREAM-DEPLOYMENT",
            "RAW-DATA-STREAM-GRANT",
            "RAW-DATA-STREAM-GRANT-DESIGN",
            "RAW-DATA-STREAM-INTERFACE",
            "RAW-DATA-STREAM-MAPPING",
            "RAW-DATA-STREAM-METHOD-DEPLOYMENT",
            "RECOVERY-VIA-APPLICATION-ACTION",
            "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
            "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
            "ROOT-SW-CLUSTER-DESIGN-COMPONENT-PROTOTYPE",
            "SERVICE-INSTANCE-COLLECTION-SET",
            "SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INTERFACE-PEDIGREE",
            "SIGNAL-BASED-EVENT-ELEMENT-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "SIGNAL-SERVICE-TRANSLATION-ELEMENT-PROPS",
            "SIGNAL-SERVICE-TRANSLATION-EVENT-PROPS",
            "SIGNAL-SERVICE-TRANSLATION-PROPS",
            "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
            "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET",
            "SOFTWARE-ACTIVATION-DEPENDENCY",
            "SOFTWARE-PACKAGE-STEP",
            "STATIC-SOCKET-CONNECTION",
            "SYSTEM-MEMORY-USAGE",
            "TLV-DATA-ID-DEFINITION-SET",
            "TRACEABLE-TABLE",
            "UCM-DESCRIPTION",
            "UCM-STEP",
            "VEHICLE-PACKAGE",
            "VEHICLE-ROLLOUT-STEP"
        };
        /// <summary>
        /// Used for NON-OS-MODULE-INSTANTIATION-REF; same single type as
        /// new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM.
        /// </summary>
        private readonly string[] new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM = new string[] { "CRYPTO-MODULE-INSTANTIATION" };
        /// <summary>
        /// Used for ACTION-LIST-ITEM-REF. RECOVERY-VIA-APPLICATION-ACTION is also in
        /// elementNamesToRemove, so both the action and the list items pointing at it go.
        /// </summary>
        private readonly string[] new_PHM_ACTION_ITEM__SUBTYPES_ENUM = new string[] { "RECOVERY-VIA-APPLICATION-ACTION" };
        /// <summary>
        /// Used for the seven interface reference kinds, including the TREF forms
        /// REQUIRED-INTERFACE-TREF, PROVIDED-INTERFACE-TREF and PROVIDED-REQUIRED-INTERFACE-TREF,
        /// so port prototypes typed by one of these five interfaces lose their interface reference.
        /// </summary>
        private readonly string[] new_PORT_INTERFACE__SUBTYPES_ENUM = new string[] {
            "COMPOSITE-INTERFACE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "RAW-DATA-STREAM-INTERFACE"
        };
        /// <summary>
        /// The widest list. It is used for the reference kinds that may point at any referrable
        /// element and for OBJECT-REF children of ACL-OBJECT-SET. It is also compared with the text
        /// of ACL-OBJECT-CLASS and GLOBAL-ELEMENT rather than with a DEST attribute, because those
        /// elements carry a type name as their value.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[] {
            "ABSTRACT-SIGNAL-BASED-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "BULK-NV-DATA-DESCRIPTOR",
            "COMPOSITE-INTERFACE",
            "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
            "COMPOSITION-PORT-TO-EXECUTABLE-PORT-MAPPING",
            "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
            "CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUP",
            "CRYPTO-KEY-SLOT",
            "CRYPTO-MODULE-INSTANTIATION",
            "CRYPTO-SERVICE-QUEUE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "DLT-ARGUMENT",
            "DLT-LOG-CHANNEL",
            "DLT-MESSAGE",
            "DLT-MESSAGE-COLLECTION-SET",
            "DO-IP-INTERFACE",
            "ETHERNET-RAW-DATA-STREAM-GRANT",
            "ETHERNET-RAW-DATA-STREAM-MAPPING",
            "IP-SEC-CONFIG-PROPS",
            "PDU-ACTIVATION-ROUTING-GROUP",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
            "RAW-DATA-STREAM-DEPLOYMENT",
            "RAW-DATA-STREAM-GRANT",
            "RAW-DATA-STREAM-GRANT-DESIGN",
            "RAW-DATA-STREAM-INTERFACE",
            "RAW-DATA-STREAM-MAPPING",
            "RAW-DATA-STREAM-METHOD-DEPLOYMENT",
            "RECOVERY-VIA-APPLICATION-ACTION",
            "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
            "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
            "ROOT-SW-CLUSTER-DESIGN-COMPONENT-PROTOTYPE",
            "SERVICE-INSTANCE-COLLECTION-SET",
            "SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INTERFACE-PEDIGREE",
            "SIGNAL-BASED-EVENT-ELEMENT-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING",
            "SIGNAL-SERVICE-TRANSLATION-ELEMENT-PROPS",
            "SIGNAL-SERVICE-TRANSLATION-EVENT-PROPS",
            "SIGNAL-SERVICE-TRANSLATION-PROPS",
            "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
            "SO-CON-I-PDU-IDENTIFIER",
            "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET",
            "SOFTWARE-ACTIVATION-DEPENDENCY",
            "SOFTWARE-PACKAGE-STEP",
            "STATIC-SOCKET-CONNECTION",
            "SYSTEM-MEMORY-USAGE",
            "TLV-DATA-ID-DEFINITION-SET",
            "TRACEABLE-TABLE",
            "UCM-DESCRIPTION",
            "UCM-STEP",
            "VEHICLE-PACKAGE",
            "VEHICLE-ROLLOUT-STEP"
        };
        /// <summary>
        /// Used for CUSTOM-DOCUMENT-ELEMENT-REF, TRACE-REF, TESTED-ITEM-REF and
        /// RELATED-TRACE-ITEM-REF. TRACEABLE-TABLE is also in elementNamesToRemove, so references
        /// of these kinds that point at a removed table are handed to RemoveIfDestValueInArray.
        /// </summary>
        private readonly string[] new_TRACEABLE__SUBTYPES_ENUM = new string[] { "TRACEABLE-TABLE" };
        /// <summary>
        /// Used for REQUIRED-PACKAGE-ELEMENT-REF and CONTAINED-PACKAGE-ELEMENT-REF; every entry is
        /// one of the mapping or deployment types.
        /// </summary>
        private readonly string[] new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM = new string[] {
            "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
            "COMPOSITION-PORT-TO-EXECUTABLE-PORT-MAPPING",
            "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
            "ETHERNET-RAW-DATA-STREAM-MAPPING",
            "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
            "RAW-DATA-STREAM-DEPLOYMENT",
            "RAW-DATA-STREAM-MAPPING",
            "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
            "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-PORT-PROTOTYPE-MAPPING"
        };
        /// <summary>
        /// Text values of a REDUNDANCY element that cause its removal with a Breaking change. The
        /// comparison is against the element text, so a REDUNDANCY holding REDUNDANT-PER-KEY is
        /// dropped and any other value stays.
        /// </summary>
        private readonly string[] new_PERSISTENCY_REDUNDANCY_ENUM__SIMPLE = new string[] { "REDUNDANT-PER-KEY" };
        private readonly string[] TLS_VERSION_ENUM__SIMPLE = new string[0];
        /// <summary>
        /// Local names of elements that are removed outright, with a Breaking change, at the very
        /// start of RecurseElements. The lookup uses only the local name, so an entry is removed
        /// wherever it appears, at any depth and under any parent. None of its descendants are
        /// visited, so an entry overrides every case in the switches below. Generic entries such as
        /// MODE, POLICY or RULES therefore remove every element of that name in the document, not
        /// just one context.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string> {
            "COMPOSITE-INTERFACE",
            "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
            "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
            "CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUP",
            "CRYPTO-SERVICE-QUEUE",
            "DIAGNOSTIC-DO-IP-ACTIVATION-LINE-INTERFACE",
            "DIAGNOSTIC-DO-IP-TRIGGER-VEHICLE-ANNOUNCEMENT-INTERFACE",
            "DLT-MESSAGE-COLLECTION-SET",
            "ETHERNET-RAW-DATA-STREAM-GRANT",
            "ETHERNET-RAW-DATA-STREAM-MAPPING",
            "IP-SEC-CONFIG-PROPS",
            "PHM-RECOVERY-ACTION-INTERFACE",
            "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
            "RAW-DATA-STREAM-DEPLOYMENT",
            "RAW-DATA-STREAM-GRANT-DESIGN",
            "RAW-DATA-STREAM-INTERFACE",
            "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
            "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
            "SERVICE-INSTANCE-COLLECTION-SET",
            "SERVICE-INTERFACE-PEDIGREE",
            "SIGNAL-SERVICE-TRANSLATION-PROPS-SET",
            "SOCKET-CONNECTION-IPDU-IDENTIFIER-SET",
            "VEHICLE-PACKAGE",
            "E-2-E-METHOD-PROTECTION-PROPSS",
            "MAX-NUMBER-OF-CONNECTIONS",
            "INTENDED-PARTIAL-INITIALIZATION-COUNT",
            "CAT-2-ISR",
            "ALL-NM-MESSAGES-KEEP-AWAKE",
            "END-TO-END-CALL-RESPONSE-TIMEOUT",
            "DIAG-ARG-INTEGRITY",
            "DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF",
            "CONTROL-ENABLE-MASK-BITS",
            "DIAGNOSTIC-EVENTS",
            "NETWORK-INTERFACE-ID",
            "CLEAR-FROM-VALID-TO-INVALID",
            "ASSOCIATED-CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUPS",
            "DLT-CONFIG",
            "DO-IP-CONFIG",
            "PNC-SYNCHRONOUS-WAKEUP",
            "LOGGING-BEHAVIOR",
            "REPORTING-BEHAVIOR",
            "IP-SEC-CONFIG-PROPS-REF",
            "PDU-MAX-LENGTH",
            "CRYPTO-MODULE-INSTANTIATION",
            "TRUSTED-PLATFORM-EXECUTABLE-LAUNCH-BEHAVIOR",
            "BITFIELD-TEXT-TABLE-MASK-NV-BLOCK-DESCRIPTOR",
            "BITFIELD-TEXT-TABLE-MASK-PORT-PROTOTYPE",
            "WRITING-STRATEGY-ROLE",
            "BULK-NV-DATA-DESCRIPTORS",
            "LOGICAL-EXPRESSIONS",
            "RULES",
            "ACTION-LISTS",
            "APPLICATION-MODE-REQUEST-PHM-ACTION-ITEM",
            "FUNCTION-GROUP-MODE-REQUEST-PHM-ACTION-ITEM",
            "PLATFORM-PHM-ACTION-ITEM",
            "PROCESS-PHM-ACTION-ITEM",
            "RECOVERY-VIA-APPLICATION-ACTION",
            "WATCHDOG-PHM-ACTION-ITEM",
            "PNC-CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUPS",
            "PNC-PDUR-GROUP-REFS",
            "PNC-WAKEUP-ENABLE",
            "TRANSFORMER-STATUS-FORWARDING",
            "NUMBER-OF-RESTART-ATTEMPTS",
            "KEY-REF",
            "SYSTEM-MEMORY-USAGES",
            "TLV-DATA-ID-0-REFS",
            "CRYPTO-SERVICE-QUEUE-REF",
            "META-DATA-ITEM-SETS",
            "TYPE-APPROVAL",
            "ROOT-COMPOSITION",
            "POST-VERIFICATION-REBOOT",
            "PRE-ACTIVATE-IREFS",
            "PRE-ACTIVATION-REBOOT",
            "VERIFY-IREFS",
            "SERIALIZER",
            "SUBSCRIBE-EVENTGROUP-RETRY-DELAY",
            "SUBSCRIBE-EVENTGROUP-RETRY-MAX",
            "STATIC-SOCKET-CONNECTION-REF",
            "TRACEABLE-TABLE",
            "DIAGNOSTIC-DEBOUNCE-BEHAVIOR-ENUM-VALUE-VARIATION-POINT",
            "DIAGNOSTIC-INDICATOR-TYPE-ENUM-VALUE-VARIATION-POINT",
            "DIAGNOSTIC-TEST-RESULT-UPDATE-ENUM-VALUE-VARIATION-POINT",
            "DIAGNOSTIC-WWH-OBD-DTC-CLASS-ENUM-VALUE-VARIATION-POINT",
            "NAME-TOKEN-VALUE-VARIATION-POINT",
            "TIME-VALUE-VALUE-VARIATION-POINT",
            "METHOD-ACTIVATION-ROUTING-GROUPS",
            "CREATE-ECU-WAKEUP-SOURCE",
            "AUTO-REQUIRE",
            "EVENT-MULTICAST-ADDRESSS",
            "PDU-ACTIVATION-ROUTING-GROUPS",
            "SD-CLIENT-TIMER-CONFIGS",
            "BLACKLISTED-VERSIONS",
            "LOCAL-UNICAST-ADDRESSS",
            "REMOTE-UNICAST-ADDRESSS",
            "VERSION-DRIVEN-FIND-BEHAVIOR",
            "SD-SERVER-EG-TIMING-CONFIGS",
            "IP-PROTOCOL",
            "LOCAL-PORT-RANGE-END",
            "LOCAL-PORT-RANGE-START",
            "MODE",
            "POLICY",
            "REMOTE-PORT-RANGE-END",
            "REMOTE-PORT-RANGE-START",
            "AUTO-AVAILABLE",
            "SD-SERVER-TIMER-CONFIGS",
            "STATIC-SOCKET-CONNECTIONS",
            "EVENT-MULTICAST-UDP-PORT"
        };
        /// <summary>
        /// Elements whose removal waits until the root element has been fully walked; the walk
        /// fills it with TLV-DATA-ID-DEFINITION-SET elements. A HashSet of XElement compares by
        /// reference, so one node is held only once even if it is recorded twice.
        /// </summary>
        private ISet<XElement> deleteWhenFinished = new HashSet<XElement>();
        /// <summary>
        /// Hands the converter input to the base class and prepares the namespace manager. Every
        /// XPath lookup in RecurseElements relies on that manager.
        /// </summary>
        public SchemaConverter00048To00047(SchemaConverterInput input) : base(input)
        {
            namespaceManager = new XmlNamespaceManager(new NameTable());
            // Binds AR to the same namespace that GetSchemaLocation pairs with the 00047 schema
            // file; every XPath expression here spells its element names with this prefix.
            namespaceManager.AddNamespace("AR", "http://autosar.org/schema/r4.0");
        }
        /// <summary>
        /// Supplies the schemaLocation value for the converted document: the namespace and the
        /// 00047 schema file name, separated by a space as the xsi:schemaLocation pair form
        /// requires.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_00047.xsd";
        }
#pragma warning disable SA1009
        /// <summary>
        /// Converts one element and then its subtree, depth first. For each element it first checks
        /// elementNamesToRemove, then runs four switches on the local name, returning early after
        /// the second and the fourth if the element itself was removed. It then recurses into a
        /// snapshot of the children and, only at the document root, performs the deferred
        /// deletions. The switches run before the recursion, so a child renamed here is later
        /// visited under its new name; METHOD-IREF's CONTEXT-R-PORT-PROTOTYPE-REF, for example,
        /// becomes CONTEXT-PORT-PROTOTYPE-REF and still gets its INDEX attribute converted as a
        /// reference.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // An element named in elementNamesToRemove is dropped with its whole subtree, and
            // returning at once means no switch and no recursion run for it. Example: a
            // VEHICLE-PACKAGE under ELEMENTS is reported as removed from ELEMENTS and then
            // detached.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The message quotes the parent's name, so it has to be built before Remove
                // detaches the element and its Parent becomes null.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                element.Remove();
                return;
            }
            // Set by the second and fourth switches only when the current element itself has been
            // removed or replaced. Children removed inside those switches leave it false, because
            // the current element is still in the tree and its remaining content must still be
            // walked.
            var elementRemoved = false;
            // First pass: for specific element types, drop child elements that the target schema
            // does not take. It runs before the integer and reference passes for the same element,
            // so those passes see only the children that are left.
            switch (element.Name.LocalName)
            {
                // element removal
                case "TLV-DATA-ID-DEFINITION-SET":
                    // TLV-DATA-ID-DEFINITION-SET stays in place until the root finishes.
                    // TLV-DATA-ID-DEFINITION-REFS elements met later in the walk look it up by
                    // path and copy its definitions, and removing it now would make those lookups
                    // fail. The walk still descends into the set.
                    deleteWhenFinished.Add(element);
                    break;

                case "AP-SOMEIP-TRANSFORMATION-PROPS":
                    // Only the AP-SOMEIP variant loses this flag outright. Under
                    // SOMEIP-TRANSFORMATION-I-SIGNAL-PROPS-CONDITIONAL the fourth switch renames
                    // and inverts the same flag instead of dropping it.
                    RemoveElementsNamed(element, "IMPLEMENTS-LEGACY-STRING-SERIALIZATION");
                    break;
                case "TTCAN-COMMUNICATION-CONTROLLER":
                case "CAN-COMMUNICATION-CONNECTOR":
                case "LIN-COMMUNICATION-CONNECTOR":
                case "ETHERNET-COMMUNICATION-CONNECTOR":
                case "FLEXRAY-COMMUNICATION-CONTROLLER":
                case "FLEXRAY-COMMUNICATION-CONNECTOR":
                case "TTCAN-COMMUNICATION-CONNECTOR":
                case "USER-DEFINED-COMMUNICATION-CONNECTOR":
                case "CAN-COMMUNICATION-CONTROLLER":
                case "ETHERNET-COMMUNICATION-CONTROLLER":
                case "LIN-MASTER":
                case "LIN-SLAVE":
                case "USER-DEFINED-COMMUNICATION-CONTROLLER":
                case "CONSUMED-EVENT-GROUP":
                case "TAG-WITH-OPTIONAL-VALUE":
                    // For these controller, connector, event group and tag types only the
                    // VARIATION-POINT child goes; the element and its other content stay.
                    // CONSUMED-EVENT-GROUP also has its PRIORITY and INSTANCE-IDENTIFIER converted
                    // in the third switch, since all matching cases of the independent switches
                    // run.
                    RemoveElementsNamed(element, "VARIATION-POINT");
                    break;


                // A consumed service instance loses its versions, identifiers, capability records
                // and variation point. PROVIDED-SERVICE-INSTANCE below loses the same set except
                // INSTANCE-IDENTIFIER and SERVICE-IDENTIFIER.
                case "CONSUMED-SERVICE-INSTANCE":
                    RemoveElementsNamed(element, "CAPABILITY-RECORDS");
                    RemoveElementsNamed(element, "MAJOR-VERSION");
                    RemoveElementsNamed(element, "VARIATION-POINT");
                    RemoveElementsNamed(element, "INSTANCE-IDENTIFIER");
                    RemoveElementsNamed(element, "MINOR-VERSION");
                    RemoveElementsNamed(element, "SERVICE-IDENTIFIER");
                    break;
                case "DIAGNOSTIC-CONNECTED-INDICATOR":
                    // Only the healing threshold is dropped from a connected indicator; its other
                    // children stay untouched by this pass.
                    RemoveElementsNamed(element, "HEALING-CYCLE-COUNTER-THRESHOLD");
                    break;
                case "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR":
                case "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY":
                case "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED":
                    // The three memory destination kinds share the same two removals: the
                    // availability mask and the freeze frame numbering kind.
                    RemoveElementsNamed(element, "DTC-STATUS-AVAILABILITY-MASK");
                    RemoveElementsNamed(element, "TYPE-OF-FREEZE-FRAME-RECORD-NUMERATION");
                    break;
                case "EVENT-HANDLER":
                    RemoveElementsNamed(element, "EVENT-GROUP-IDENTIFIER");
                    RemoveElementsNamed(element, "VARIATION-POINT");
                    break;
                case "FM-FEATURE-RELATION":
                    // A feature relation keeps everything except its RESTRICTION.
                    RemoveElementsNamed(element, "RESTRICTION");
                    break;
                case "IP-SEC-RULE":
                    // IP-SEC-RULE loses HEADER-TYPE and PRIORITY here; its PRIORITY also appears
                    // in the third switch's list for this type, which runs later for the same
                    // element.
                    RemoveElementsNamed(element, "HEADER-TYPE");
                    RemoveElementsNamed(element, "PRIORITY");
                    break;
                case "I-SIGNAL-PORT":
                    // Only HANDLE-INVALID is dropped from an I-SIGNAL-PORT.
                    RemoveElementsNamed(element, "HANDLE-INVALID");
                    break;
                case "PERSISTENCY-REDUNDANCY-CRC":
                case "PERSISTENCY-REDUNDANCY-M-OUT-OF-N":
                    // Both persistency redundancy kinds lose SCOPE. PERSISTENCY-REDUNDANCY-CRC
                    // also has its LENGTH child converted in the third switch, because each switch
                    // matches independently and all matching cases run.
                    RemoveElementsNamed(element, "SCOPE");
                    break;
                case "PROVIDED-SERVICE-INSTANCE":
                    // A provided service instance keeps its INSTANCE-IDENTIFIER, which the third
                    // switch later normalises as a positive integer.
                    RemoveElementsNamed(element, "CAPABILITY-RECORDS");
                    RemoveElementsNamed(element, "MAJOR-VERSION");
                    RemoveElementsNamed(element, "VARIATION-POINT");
                    RemoveElementsNamed(element, "MINOR-VERSION");
                    break;
                case "SERVICE-INTERFACE":
                    // A service interface loses both version numbers here.
                    RemoveElementsNamed(element, "MAJOR-VERSION");
                    RemoveElementsNamed(element, "MINOR-VERSION");
                    break;
                case "SIGNAL-BASED-FIELD-TO-I-SIGNAL-TRIGGERING-MAPPING":
                    // The field mapping loses only its filter and transmission trigger, unlike the
                    // event element mapping further down, which also loses its identity.
                    RemoveElementsNamed(element, "FILTER");
                    RemoveElementsNamed(element, "TRANSMISSION-TRIGGER");
                    break;
                case "SOCKET-ADDRESS":
                    // SOCKET-ADDRESS loses eight children: two reference lists for allowed
                    // extension headers and TCP options, plus several transport settings such as
                    // FLOW-LABEL and UDP-CHECKSUM-HANDLING.
                    RemoveElementsNamed(element, "ALLOWED-I-PV-6-EXT-HEADERS-REF");
                    RemoveElementsNamed(element, "ALLOWED-TCP-OPTIONS-REF");
                    RemoveElementsNamed(element, "DIFFERENTIATED-SERVICE-FIELD");
                    RemoveElementsNamed(element, "FLOW-LABEL");
                    RemoveElementsNamed(element, "PATH-MTU-DISCOVERY-ENABLED");
                    RemoveElementsNamed(element, "PDU-COLLECTION-MAX-BUFFER-SIZE");
                    RemoveElementsNamed(element, "PDU-COLLECTION-TIMEOUT");
                    RemoveElementsNamed(element, "UDP-CHECKSUM-HANDLING");
                    break;
                case "SOMEIP-PROVIDED-EVENT-GROUP":
                    // Both multicast address kinds are dropped from a provided SOME/IP event
                    // group.
                    RemoveElementsNamed(element, "IPV-4-MULTICAST-IP-ADDRESS");
                    RemoveElementsNamed(element, "IPV-6-MULTICAST-IP-ADDRESS");
                    break;
                case "STARTUP-CONFIG":
                    RemoveElementsNamed(element, "TIMEOUT");
                    break;
                case "STATE-DEPENDENT-STARTUP-CONFIG":
                    RemoveElementsNamed(element, "RESOURCE-CONSUMPTION");
                    break;
                case "TLS-CRYPTO-CIPHER-SUITE":
                    // TLS-CRYPTO-CIPHER-SUITE appears in three switches. Here PSK-IDENTITY is
                    // dropped, the second switch rewrites its VERSION text and the third strips a
                    // plus sign from PRIORITY, all for the same element and in that order.
                    RemoveElementsNamed(element, "PSK-IDENTITY");
                    break;
                case "UDP-NM-CLUSTER":
                    RemoveElementsNamed(element, "NETWORK-CONFIGURATION");
                    break;
                case "SDG-FOREIGN-REFERENCE-WITH-VARIATION":
                case "SDG-FOREIGN-REFERENCE":
                    // Both SDG foreign reference kinds lose GID. DO-IP-INSTANTIATION keeps its GID
                    // and has it normalised as a positive integer in the third switch instead.
                    RemoveElementsNamed(element, "GID");
                    break;
                // This mapping loses every child that makes it identifiable, from SHORT-NAME to
                // ANNOTATIONS, and its UUID attribute, besides FILTER and TRANSMISSION-TRIGGER.
                // Its type name is in new_IDENTIFIABLE__SUBTYPES_ENUM and
                // new_REFERRABLE__SUBTYPES_ENUM, so references naming it as DEST go through
                // RemoveIfDestValueInArray in the second switch.
                case "SIGNAL-BASED-EVENT-ELEMENT-TO-I-SIGNAL-TRIGGERING-MAPPING":
                    RemoveElementsNamed(element, "FILTER");
                    RemoveElementsNamed(element, "TRANSMISSION-TRIGGER");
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
                // The same identity stripping, applied to each METHOD-MAPPING child rather than to
                // the mapping itself. The helpers receive the child, so the
                // SERVICE-INSTANCE-TO-SIGNAL-MAPPING keeps its own SHORT-NAME and UUID.
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    foreach (var method in element.ElementsNamed("METHOD-MAPPING"))
                    {
                        RemoveElementsNamed(method, "SHORT-NAME");
                        RemoveElementsNamed(method, "SHORT-NAME-FRAGMENTS");
                        RemoveElementsNamed(method, "LONG-NAME");
                        RemoveElementsNamed(method, "DESC");
                        RemoveElementsNamed(method, "CATEGORY");
                        RemoveElementsNamed(method, "ADMIN-DATA");
                        RemoveElementsNamed(method, "INTRODUCTION");
                        RemoveElementsNamed(method, "ANNOTATIONS");
                        RemoveAttributesNamed(method, "UUID");
                    }
                    break;

                // A SOFTWARE-CLUSTER-DESIGN loses CONFLICTS-TO and DEPENDS-ON completely, whereas
                // a SOFTWARE-CLUSTER keeps both and has them reshaped in the fourth switch.
                case "SOFTWARE-CLUSTER-DESIGN":
                    RemoveElementsNamed(element, "CONFLICTS-TO");
                    RemoveElementsNamed(element, "DEPENDS-ON");
                    break;
            }

            // Second pass: references whose target type appears in the matching list are handed to
            // RemoveIfDestValueInArray. For a reference element, the result goes into
            // elementRemoved, so a removed reference skips all later conversion. For containers,
            // the matching children are checked instead and the result is discarded, because the
            // container stays and is walked further.
            switch (element.Name.LocalName)
            {
                // reference type convertion

                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    // Example: a CONTAINED-AR-ELEMENT-REF whose DEST is VEHICLE-PACKAGE matches
                    // the list. If RemoveIfDestValueInArray returns true, RecurseElements returns
                    // straight after this switch.
                    elementRemoved = RemoveIfDestValueInArray(element, new_AR_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "MODULE-INSTANTIATION-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_ADAPTIVE_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                    break;
                case "DERIVED-FROM-BLUEPRINT-REF":
                case "BLUEPRINT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);
                    break;
                case "DERIVED-OBJECT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                    break;
                case "CONTEXT-ELEMENT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_ATP_FEATURE__SUBTYPES_ENUM);
                    break;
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
                    // For the instance-reference containers only their TARGET-REF children are
                    // checked, against new_ATP_FEATURE__SUBTYPES_ENUM. ToList takes a snapshot,
                    // because removing elements while a LINQ to XML query is still being
                    // enumerated can skip the following sibling.
                    foreach (var targetRef in element.ElementsNamed("TARGET-REF").ToList())
                    {
                        RemoveIfDestValueInArray(targetRef, new_ATP_FEATURE__SUBTYPES_ENUM);
                    }
                    break;
                case "EVALUATED-ELEMENT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "REQUIRED-FIBEX-ELEMENT-REF":
                case "CONTAINED-FIBEX-ELEMENT-REF":
                case "FIBEX-ELEMENT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_FIBEX_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "GRANT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_GRANT__SUBTYPES_ENUM);
                    break;
                case "IDENTIFIABLE-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                    break;
                case "COLLECTION":
                    // A COLLECTION holds two reference lists. Each ELEMENT-REF and
                    // SOURCE-ELEMENT-REF in them is checked against the identifiable types, and
                    // the list elements themselves stay even if every reference inside is removed.
                    foreach (var refs in element.ElementsNamed("ELEMENT-REFS"))
                    {
                        foreach (var refEl in refs.ElementsNamed("ELEMENT-REF").ToList())
                        {
                            RemoveIfDestValueInArray(refEl, new_IDENTIFIABLE__SUBTYPES_ENUM);
                        }
                    }
                    foreach (var refs in element.ElementsNamed("SOURCE-ELEMENT-REFS"))
                    {
                        foreach (var refEl in refs.ElementsNamed("SOURCE-ELEMENT-REF").ToList())
                        {
                            RemoveIfDestValueInArray(refEl, new_IDENTIFIABLE__SUBTYPES_ENUM);
                        }
                    }
                    break;
                case "NON-OS-MODULE-INSTANTIATION-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                    break;
                case "ACTION-LIST-ITEM-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_PHM_ACTION_ITEM__SUBTYPES_ENUM);
                    break;
                case "REQUIRED-INTERFACE-TREF":
                case "PROVIDED-INTERFACE-TREF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "INTERFACE-REF":
                case "PORT-INTERFACE-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_PORT_INTERFACE__SUBTYPES_ENUM);
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // Here the type name is the element's text, not a DEST attribute, so the test
                    // is an exact, case-sensitive Contains on the array. Example: a GLOBAL-ELEMENT
                    // with text VEHICLE-PACKAGE is removed, and the message quotes that value; one
                    // with text SYSTEM stays.
                    if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                        element.Remove();
                        elementRemoved = true;
                    }
                    break;
                case "ACL-OBJECT-SET":
                    // Each OBJECT-REF in the OBJECT-REFS lists of an ACL-OBJECT-SET is checked
                    // against the referrable types; the set itself is kept and walked.
                    foreach (var refs in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (var refEl in refs.ElementsNamed("OBJECT-REF").ToList())
                        {
                            RemoveIfDestValueInArray(refEl, new_REFERRABLE__SUBTYPES_ENUM);
                        }
                    }
                    break;
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "FIRST-ELEMENT-REF":
                case "VALUE-REF":
                case "REFERRABLE-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_REFERRABLE__SUBTYPES_ENUM);
                    break;
                case "CUSTOM-DOCUMENT-ELEMENT-REF":
                case "TRACE-REF":
                case "TESTED-ITEM-REF":
                case "RELATED-TRACE-ITEM-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_TRACEABLE__SUBTYPES_ENUM);
                    break;
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                    elementRemoved = RemoveIfDestValueInArray(element, new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "REDUNDANCY":
                    // REDUNDANCY is compared on its text; only REDUNDANT-PER-KEY triggers removal,
                    // and any other value passes unchanged to the later switches.
                    if (new_PERSISTENCY_REDUNDANCY_ENUM__SIMPLE.Contains(element.Value))
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                        element.Remove();
                        elementRemoved = true;
                    }
                    break;
                case "TLS-CRYPTO-CIPHER-SUITE":
                    // A VERSION child whose text is exactly TLS-13 gets the text LTS-13, and a
                    // NonBreaking change is recorded once per such child; any other VERSION text
                    // is left alone.
                    foreach (var version in element.ElementsNamed("VERSION"))
                    {
                        if (version.Value == "TLS-13")
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            version.Value = "LTS-13";
                        }
                    }
                    break;
            }

            // A reference removed in the second switch is neither normalised nor walked, so its
            // INDEX attribute is never touched.
            if (elementRemoved)
            {
                return;
            }

            // Third pass: lexical clean-up. For the reference kinds listed first, only the INDEX
            // attribute is normalised; for the integer kinds that follow, the element text loses a
            // leading plus sign. The later cases name a parent and convert only its children of a
            // generic name, such as ID, INDEX, LENGTH or PRIORITY, so such an element is
            // normalised only under the parents listed for it.
            switch (element.Name.LocalName)
            {
                case "ACCESS-PERMISSION-REF":
                case "ACCESS-POINT-REF":
                case "ACCESSED-VARIABLE-REF":
                case "ACL-OBJECT-REF":
                case "ACL-OPERATION-REF":
                case "ACL-ROLE-REF":
                case "ACTION-LIST-ITEM-REF":
                case "ACTIVATION-REASON-REPRESENTATION-REF":
                case "ACTUAL-EVENT-REF":
                case "AFFECTED-REF":
                case "AGGREGATION-REF":
                case "AGING-REF":
                case "ALIAS-EVENT-REF":
                case "ALL-CHANNELS-REF":
                case "ALLOCATOR-REF":
                case "ALLOWED-I-PV-6-EXT-HEADERS-REF":
                case "ALLOWED-TCP-OPTIONS-REF":
                case "AP-APPLICATION-ERROR-REF":
                case "APPL-CONSTANT-REF":
                case "APPLICATION-ARRAY-ELEMENT-REF":
                case "APPLICATION-DATA-TYPE-REF":
                case "APPLICATION-ENDPOINT-REF":
                case "APPLICATION-PARTITION-REF":
                case "APPLICATION-RECORD-ELEMENT-REF":
                case "APPLICATION-TYPE-REF":
                case "APPLICATION-TYPE-TREF":
                case "AR-TYPED-PER-INSTANCE-MEMORY-REF":
                case "ARGUMENT-REF":
                case "ASSIGNED-CONTROLLER-REF":
                case "ASSIGNED-ENTRY-REF":
                case "ASSIGNED-FRAME-TRIGGERING-REF":
                case "ASSIGNED-LIN-SLAVE-CONFIG-REF":
                case "ASSOCIATED-COM-I-PDU-GROUP-REF":
                case "ASSOCIATED-PDUR-I-PDU-GROUP-REF":
                case "ASSOCIATED-RTE-PLUGIN-REF":
                case "ASYNCHRONOUS-SERVER-CALL-POINT-REF":
                case "ATTRIBUTE-REF":
                case "AUTHENTICATION-PROPS-REF":
                case "AUTHENTICATION-REF":
                case "AUTOSAR-DATA-TYPE-REF":
                case "BASE-COMPOSITION-REF":
                case "BASE-REF":
                case "BASE-REFERENCE-REF":
                case "BASE-TYPE-REF":
                case "BEHAVIOR-REF":
                case "BLUEPRINT-REF":
                case "BSW-BEHAVIOR-REF":
                case "BSW-ENTITY-REF":
                case "BSW-INTERNAL-TRIGGERING-POINT-REF":
                case "BSW-MODE-GROUP-REF":
                case "BSW-MODULE-DESCRIPTION-REF":
                case "BSW-MODULE-ENTITY-REF":
                case "BSW-MODULE-ENTRY-REF":
                case "BSW-MODULE-INSTANCE-REF":
                case "BSW-SERVICE-DEPENDENCY-REF":
                case "BSW-TRIGGER-REF":
                case "BUILD-ACTION-MANIFEST-REF":
                case "CALIBRATION-PARAMETER-VALUE-SET-REF":
                case "CALL-SIGNAL-REF":
                case "CALL-SIGNAL-TRIGGERING-REF":
                case "CALLBACK-HEADER-REF":
                case "CALLED-ENTRY-REF":
                case "CALLED-FROM-WITHIN-EXCLUSIVE-AREA-REF":
                case "CAN-ENTER-EXCLUSIVE-AREA-REF":
                case "CAN-TP-ADDRESS-REF":
                case "CAN-TP-CHANNEL-REF":
                case "CERTIFICATE-REF":
                case "CHANNEL-REF":
                case "CHECKPOINT-REF":
                case "CHECKPOINT-TRANSITION-REF":
                case "CLEAR-CONDITION-GROUP-REF":
                case "CLEAR-CONDITION-REF":
                case "CLEAR-DIAGNOSTIC-INFORMATION-CLASS-REF":
                case "CLEAR-RESET-EMISSION-RELATED-DIAGNOSTIC-INFO-CLASS-REF":
                case "CLIENT-ID-DEFINITION-SET-REF":
                case "CLIENT-PORT-REF":
                case "CLIENT-SERVER-INTERFACE-REF":
                case "CLIENT-SERVER-OPERATION-REF":
                case "COLLECTION-REF":
                case "COLLISION-RESOLVING-SCHEDULE-REF":
                case "COM-CONTROL-CLASS-REF":
                case "COM-MANAGEMENT-GROUP-REF":
                case "COMM-CONTROLLER-REF":
                case "COMMUNICATION-CLUSTER-REF":
                case "COMMUNICATION-CONNECTOR-REF":
                case "COMMUNICATION-CONTROLLER-REF":
                case "COMPONENT-IMPLEMENTATION-REF":
                case "COMPONENT-REF":
                case "COMPOSITE-SERVICE-INTERFACE-REF":
                case "COMPU-METHOD-REF":
                case "CONFIG-ELEMENT-DEF-GLOBAL-REF":
                case "CONFIG-ELEMENT-DEF-LOCAL-REF":
                case "CONNECTOR-REF":
                case "CONSTANT-MAPPING-REF":
                case "CONSTANT-REF":
                case "CONSTANT-VALUE-MAPPING-REF":
                case "CONSTRAINT-REF":
                case "CONSUMED-EVENT-GROUP-REF":
                case "CONSUMED-PROVIDED-SERVICE-INSTANCE-GROUP-REF":
                case "CONSUMED-SERVICE-INSTANCE-REF":
                case "CONTAINED-AR-ELEMENT-REF":
                case "CONTAINED-FIBEX-ELEMENT-REF":
                case "CONTAINED-I-SIGNAL-I-PDU-GROUP-REF":
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                case "CONTAINED-PDU-TRIGGERING-REF":
                case "CONTAINED-PROCESS-REF":
                case "CONTEXT-ATOMIC-COMPONENT-REF":
                case "CONTEXT-BSW-IMPLEMENTATION-REF":
                case "CONTEXT-COMPONENT-PROTOTYPE-REF":
                case "CONTEXT-COMPONENT-REF":
                case "CONTEXT-COMPOSITION-REF":
                case "CONTEXT-DATA-PROTOTYPE-IN-CS-REF":
                case "CONTEXT-DATA-PROTOTYPE-IN-SR-REF":
                case "CONTEXT-DATA-PROTOTYPE-REF":
                case "CONTEXT-ELEMENT-REF":
                case "CONTEXT-IMPLEMENTATION-DATA-ELEMENT-REF":
                case "CONTEXT-LIMITATION-REF":
                case "CONTEXT-MODE-DECLARATION-GROUP-PROTOTYPE-REF":
                case "CONTEXT-MODE-DECLARATION-GROUP-REF":
                case "CONTEXT-OPERATION-REF":
                case "CONTEXT-P-PORT-PROTOTYPE-REF":
                case "CONTEXT-P-PORT-REF":
                case "CONTEXT-PORT-PROTOTYPE-REF":
                case "CONTEXT-PORT-REF":
                case "CONTEXT-R-PORT-PROTOTYPE-REF":
                case "CONTEXT-R-PORT-REF":
                case "CONTEXT-REF":
                case "CONTEXT-ROOT-COMPONENT-REF":
                case "CONTEXT-ROOT-COMPOSITION-REF":
                case "CONTEXT-ROOT-SW-CLUSTER-DESIGN-COMPONENT-PROTOTYPE-REF":
                case "CONTEXT-ROOT-SW-COMPONENT-PROTOTYPE-REF":
                case "CONTEXT-ROOT-SW-COMPOSITION-REF":
                case "CONTEXT-SW-COMPONENT-PROTOTYPE-REF":
                case "CONTEXT-SWC-PROTOTYPE-REF":
                case "CONTROL-CONSUMED-EVENT-GROUP-REF":
                case "CONTROL-PNC-REF":
                case "CONTROL-PROVIDED-EVENT-GROUP-REF":
                case "CONTROLLED-DATA-ELEMENT-REF":
                case "CONTROLLED-FID-REF":
                case "CONTROLLED-HW-ELEMENT-REF":
                case "CONTROLLER-REF":
                case "COUPLED-CLUSTER-REF":
                case "COUPLING-PORT-REF":
                case "CRYPTO-KEY-SLOT-REF":
                case "CRYPTO-SERVICE-KEY-REF":
                case "CRYPTO-SERVICE-QUEUE-REF":
                case "CURRENT-VALUE-REF":
                case "CUSTOM-DOCUMENT-ELEMENT-REF":
                case "CUSTOM-DOCUMENTATION-REF":
                case "CUSTOM-SDG-DEF-REF":
                case "CUSTOM-SERVICE-CLASS-REF":
                case "CUSTOM-SPECIFICATION-REF":
                case "DATA-CONSTR-REF":
                case "DATA-ELEMENT-REF":
                case "DATA-IDENTIFIER-REF":
                case "DATA-PDU-REF":
                case "DATA-PROTOTYPE-REF":
                case "DATA-REF":
                case "DATA-TRANSFER-CLASS-REF":
                case "DATA-TRANSFORMATION-REF":
                case "DATA-TYPE-FOR-SERIALIZATION-REF":
                case "DATA-TYPE-MAPPING-REF":
                case "DATA-TYPE-MAPPING-SET-REF":
                case "DATA-TYPE-REF":
                case "DDS-RPC-SERVICE-REF":
                case "DEBOUNCE-ALGORITHM-REF":
                case "DEFAULT-LC-STATE-REF":
                case "DEFAULT-MODE-REF":
                case "DEFAULT-VLAN-REF":
                case "DEFERRING-FID-REF":
                case "DEFINITION-REF":
                case "DEPENDENT-SOFTWARE-CLUSTER-DESIGN-REF":
                case "DEPLOYMENT-REF":
                case "DERIVED-FROM-BLUEPRINT-REF":
                case "DERIVED-OBJECT-REF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "DERIVED-PORT-PROTOTYPE-REF":
                case "DESIGN-REF":
                case "DEST-SDG-REF":
                case "DESTINATION-REF":
                case "DESTINATION-URI-REF":
                case "DETERMINISTIC-CLIENT-REF":
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                case "DIAGNOSTIC-CONNECTION-REF":
                case "DIAGNOSTIC-CONTRIBUTION-REF":
                case "DIAGNOSTIC-DATA-ELEMENT-REF":
                case "DIAGNOSTIC-DATA-IDENTIFIER-REF":
                case "DIAGNOSTIC-DATA-IDENTIFIER-SET-REF":
                case "DIAGNOSTIC-ENABLE-CONDITION-REF":
                case "DIAGNOSTIC-EVENT-REF":
                case "DIAGNOSTIC-EXTENDED-DATA-RECORD-REF":
                case "DIAGNOSTIC-EXTRACT-REF":
                case "DIAGNOSTIC-FREEZE-FRAME-REF":
                case "DIAGNOSTIC-OPERATION-CYCLE-REF":
                case "DIAGNOSTIC-SERVICE-TABLE-REF":
                case "DIAGNOSTIC-SESSION-REF":
                case "DIAGNOSTIC-STORAGE-CONDITION-REF":
                case "DIAGNOSTIC-TEST-RESULT-REF":
                case "DIAGNOSTIC-TROUBLE-CODE-REF":
                case "DIRECT-PDU-REF":
                case "DIRECT-SUCCESSOR-REF":
                case "DIRECT-TP-SDU-REF":
                case "DLT-MESSAGE-REF":
                case "DO-IP-SOURCE-ADDRESS-REF":
                case "DO-IP-TARGET-ADDRESS-REF":
                case "DOIP-CHANNEL-COLLECTION-REF":
                case "DOIP-CONNECTION-REF":
                case "DTC-PROPS-REF":
                case "DTC-SETTING-CLASS-REF":
                case "DYNAMIC-ACTION-REF":
                case "DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS-REF":
                case "E-2-E-PROFILE-CONFIGURATION-REF":
                case "ECU-CONFIGURATION-REF":
                case "ECU-EXTRACT-REF":
                case "ECU-INSTANCE-REF":
                case "ECU-PARTITION-REF":
                case "ECU-REF":
                case "ECU-RESET-CLASS-REF":
                case "ECUC-DEFINITION-REF":
                case "ECUC-MODULE-CONFIGURATION-VALUES-REF":
                case "ECUC-QUERY-REF":
                case "ECUC-QUERY-STRING-REF":
                case "ECUC-REF":
                case "ELEMENT-REF":
                case "ENABLE-CONDITION-GROUP-REF":
                case "ENABLE-CONDITION-REF":
                case "ENCAPSULATED-ENTRY-REF":
                case "ENCRYPTION-REF":
                case "ENTERED-MODE-REF":
                case "ENTRY-MODE-DECLARATION-REF":
                case "ENTRY-REF":
                case "ENVIRONMENTAL-CONDITION-REF":
                case "ERROR-DOMAIN-REF":
                case "ETHERNET-RAW-DATA-STREAM-MAPPING-REF":
                case "EVALUATED-ELEMENT-REF":
                case "EVALUATED-VARIANT-REF":
                case "EVENT-GROUP-REF":
                case "EVENT-HANDLER-REF":
                case "EVENT-NEEDS-REF":
                case "EVENT-REF":
                case "EVENT-SOURCE-REF":
                case "EXCLUSIVE-AREA-NESTING-ORDER-REF":
                case "EXCLUSIVE-AREA-REF":
                case "EXECUTABLE-ENTITY-REF":
                case "EXECUTABLE-REF":
                case "EXECUTION-CONTEXT-REF":
                case "EXIT-MODE-DECLARATION-REF":
                case "EXITED-MODE-REF":
                case "EXPLICIT-RPT-PROFILE-SELECTION-REF":
                case "EXPRESSION-REF":
                case "EXTERNAL-REPLACEMENT-REF":
                case "FAILURE-MONITORING-REF":
                case "FALSE-ACTION-LIST-REF":
                case "FEATURE-MODEL-REF":
                case "FEATURE-REF":
                case "FIBEX-ELEMENT-REF":
                case "FIELD-NOTIFIER-REF":
                case "FIELD-REF":
                case "FINAL-CHECKPOINT-REF":
                case "FIRST-APPLICATION-ERROR-REF":
                case "FIRST-DATA-PROTOTYPE-REF":
                case "FIRST-ELEMENT-REF":
                case "FIRST-MODE-GROUP-REF":
                case "FIRST-MODE-REF":
                case "FIRST-OPERATION-REF":
                case "FIRST-PHYSICAL-DIMENSION-REF":
                case "FIRST-PORT-REF":
                case "FIRST-TO-SECOND-DATA-TRANSFORMATION-REF":
                case "FIRST-TRIGGER-REF":
                case "FLAT-INSTANCE-REF":
                case "FLAT-MAP-ENTRY-REF":
                case "FLAT-MAP-REF":
                case "FLOW-CONTROL-PDU-REF":
                case "FLOW-CONTROL-REF":
                case "FOLLOW-UP-ACTION-REF":
                case "FR-CLUSTER-REF":
                case "FRAME-PORT-REF":
                case "FRAME-REF":
                case "FRAME-TRIGGERING-REF":
                case "FREEZE-FRAME-CONTENT-REF":
                case "FREEZE-FRAME-CONTENT-WWH-OBD-REF":
                case "FREEZE-FRAME-REF":
                case "FRESHNESS-PROPS-REF":
                case "FROM-REF":
                case "FUNCTION-IDENTIFIER-REF":
                case "FUNCTION-POINTER-SIGNATURE-REF":
                case "FUNCTIONAL-REQUEST-REF":
                case "GETTER-CALL-REF":
                case "GETTER-CALL-SIGNAL-REF":
                case "GETTER-OPERATION-REF":
                case "GETTER-REF":
                case "GETTER-RETURN-REF":
                case "GETTER-RETURN-SIGNAL-REF":
                case "GLOBAL-IN-PACKAGE-REF":
                case "GLOBAL-TIME-DOMAIN-REF":
                case "GLOBAL-TIME-PDU-REF":
                case "GLOBAL-TIME-PDU-TRIGGERING-REF":
                case "GRANT-REF":
                case "GROUPED-ALIAS-EVENT-REF":
                case "HARDWARE-ELEMENT-REF":
                case "HEALING-CYCLE-REF":
                case "HEALTH-CHANNEL-ARGUMENT-REF":
                case "HOST-REF":
                case "HOST-SYSTEM-REF":
                case "HW-ATTRIBUTE-DEF-REF":
                case "HW-CATEGORY-REF":
                case "HW-COMMUNICATION-CONTROLLER-REF":
                case "HW-COMMUNICATION-PORT-REF":
                case "HW-ELEMENT-REF":
                case "HW-PIN-GROUP-REF":
                case "HW-PIN-REF":
                case "HW-TYPE-REF":
                case "I-PDU-IDENTIFIER-TCP-REF":
                case "I-PDU-IDENTIFIER-UDP-REF":
                case "I-PDU-PORT-REF":
                case "I-PDU-REF":
                case "I-SIGNAL-GROUP-REF":
                case "I-SIGNAL-I-PDU-REF":
                case "I-SIGNAL-IN-I-PDU-REF":
                case "I-SIGNAL-PORT-REF":
                case "I-SIGNAL-REF":
                case "I-SIGNAL-TRIGGERING-REF":
                case "IDENTIFIABLE-REF":
                case "IMPL-CONSTANT-REF":
                case "IMPLEMENTATION-ARRAY-ELEMENT-REF":
                case "IMPLEMENTATION-DATA-TYPE-REF":
                case "IMPLEMENTATION-RECORD-ELEMENT-REF":
                case "IMPLEMENTATION-REF":
                case "IMPLEMENTED-ENTRY-REF":
                case "IMPLEMENTED-IN-REF":
                case "IMPLIED-OPERATION-REF":
                case "INCLUDE-REF":
                case "INCLUDED-LIBRARY-REF":
                case "INCLUDED-VARIANT-REF":
                case "INDEX-DATA-TYPE-REF":
                case "INDICATOR-REF":
                case "INFO-TYPE-REF":
                case "INHIBITING-FID-REF":
                case "INHIBITING-SECONDARY-FID-REF":
                case "INHIBITION-SOURCE-REF":
                case "INITIAL-CHECKPOINT-REF":
                case "INITIAL-MODE-REF":
                case "INITIALIZED-PARAMETER-REF":
                case "INPUT-VARIABLE-TYPE-REF":
                case "INTENDED-TARGET-MACHINE-REF":
                case "INTERFACE-REF":
                case "INTERPOLATION-ROUTINE-REF":
                case "IO-CONTROL-CLASS-REF":
                case "IP-SEC-CONFIG-PROPS-REF":
                case "IUMPR-REF":
                case "J-1939-CONTROLLER-APPLICATION-REF":
                case "J-1939-NM-NODE-REF":
                case "KEY-EXCHANGE-REF":
                case "KEY-REF":
                case "KEY-VALUE-STORAGE-REF":
                case "LAST-EGRESS-SCHEDULER-REF":
                case "LC-OBJECT-REF":
                case "LC-STATE-REF":
                case "LET-INTERVAL-REF":
                case "LICENSE-REF":
                case "LIN-SLAVE-ECU-REF":
                case "LIN-TP-N-SDU-REF":
                case "LIN-UNCONDITIONAL-FRAME-REF":
                case "LOCAL-PARAMETER-REF":
                case "LOCAL-PORT-REF":
                case "LOCAL-SUPERVISION-REF":
                case "LOCAL-VARIABLE-REF":
                case "LOGICAL-EXPRESSION-ARGUMENT-REF":
                case "MAC-MULTICAST-ADDRESS-REF":
                case "MAC-MULTICAST-GROUP-REF":
                case "MACHINE-DESIGN-REF":
                case "MACHINE-REF":
                case "MANAGED-PHYSICAL-CHANNEL-REF":
                case "MAPPED-BSW-SERVICE-DEPENDENCY-REF":
                case "MAPPED-FLAT-SWC-SERVICE-DEPENDENCY-REF":
                case "MAPPED-FUNCTION-REF":
                case "MAPPING-REF":
                case "MASTER-EVENT-REF":
                case "MASTER-REF":
                case "MASTERED-TRIGGER-REF":
                case "MATCHING-CRITERION-REF":
                case "MC-DATA-INSTANCE-REF":
                case "MC-DATA-INSTANCE-VAR-REF":
                case "MC-FUNCTION-REF":
                case "MEASURABLE-SYSTEM-CONSTANT-VALUES-REF":
                case "MEMORY-DESTINATION-REF":
                case "MEMORY-RANGE-REF":
                case "METHOD-CALL-REF":
                case "METHOD-REF":
                case "METHOD-RETURN-REF":
                case "MODE-DECLARATION-GROUP-PROTOTYPE-REF":
                case "MODE-DECLARATION-GROUP-REF":
                case "MODE-DECLARATION-MAPPING-SET-REF":
                case "MODE-DECLARATION-REF":
                case "MODE-ELEMENT-REF":
                case "MODE-GROUP-REF":
                case "MODE-REF":
                case "MODULE-DESCRIPTION-REF":
                case "MODULE-INSTANTIATION-REF":
                case "MODULE-REF":
                case "MONITORED-IDENTIFIER-REF":
                case "MULTICAST-CONNECTOR-REF":
                case "MULTICAST-REF":
                case "MULTICAST-SD-IP-ADDRESS-REF":
                case "MULTICAST-SECURE-COM-PROPS-REF":
                case "N-PDU-REF":
                case "NESTED-ELEMENT-REF":
                case "NETWORK-ENDPOINT-REF":
                case "NETWORK-TIME-MASTER-REF":
                case "NETWORK-TIME-SLAVE-REF":
                case "NEXT-HIGHER-CERTIFICATE-REF":
                case "NM-IF-ECU-REF":
                case "NM-NODE-REF":
                case "NM-PDU-REF":
                case "NODE-REF":
                case "NON-OS-MODULE-INSTANTIATION-REF":
                case "NOTIFIER-DATA-ELEMENT-REF":
                case "NOTIFIER-SIGNAL-TRIGGERING-REF":
                case "OBJECT-DEFINITION-REF":
                case "OBJECT-DEFINTION-REF":
                case "OBJECT-REF":
                case "OFFSET-TIME-DOMAIN-REF":
                case "OPERATION-CYCLE-REF":
                case "OPERATION-REF":
                case "OUTER-PORT-REF":
                case "PACKAGE-REF":
                case "PACKAGER-SIGNATURE-REF":
                case "PARAMETER-ACCESSED-FOR-DEBUG-REF":
                case "PARAMETER-REF":
                case "PARTIAL-NETWORK-REF":
                case "PARTICIPATING-J-1939-CLUSTER-REF":
                case "PARTITION-REF":
                case "PAYLOAD-REF":
                case "PDU-REF":
                case "PDU-TRIGGERING-REF":
                case "PER-INSTANCE-MEMORY-REF":
                case "PER-INSTANCE-PARAMETER-REF":
                case "PERIODIC-RESPONSE-UUDT-REF":
                case "PERSISTENCY-FILE-ARRAY-REF":
                case "PHM-CONTRIBUTION-REF":
                case "PHYSICAL-CHANNEL-REF":
                case "PHYSICAL-DIMENSION-REF":
                case "PHYSICAL-REQUEST-REF":
                case "PID-REF":
                case "PNC-GROUP-REF":
                case "PNC-MAPPING-REF":
                case "PNC-PDUR-GROUP-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                case "PORT-INTERFACE-REF":
                case "PORT-PROTOTYPE-BLUEPRINT-REF":
                case "PORT-PROTOTYPE-REF":
                case "PORT-REF":
                case "POSSIBLE-AP-ERROR-REF":
                case "POSSIBLE-AP-ERROR-SET-REF":
                case "POSSIBLE-ERROR-REF":
                case "POST-BUILD-VALUE-ACCESS-REF":
                case "POST-BUILD-VARIANT-CRITERION-VALUE-SET-REF":
                case "PRE-ACTIVATE-REF":
                case "PRE-SHARED-KEY-REF":
                case "PRECONFIGURED-CONFIGURATION-REF":
                case "PREDECESSOR-ACTION-REF":
                case "PREDECESSOR-FIFO-REF":
                case "PREDECESSOR-REF":
                case "PREFIX-REF":
                case "PROCESS-DESIGN-REF":
                case "PROCESS-REF":
                case "PROCESSING-UNIT-REF":
                case "PROVIDED-DATA-REF":
                case "PROVIDED-INTERFACE-TREF":
                case "PROVIDED-MEMORY-REF":
                case "PROVIDED-MODE-GROUP-REF":
                case "PROVIDED-OUTER-PORT-REF":
                case "PROVIDED-REQUIRED-INTERFACE-TREF":
                case "PROVIDED-SERVICE-INSTANCE-REF":
                case "PROVIEDE-DATA-REF":
                case "RAM-LOCATION-REF":
                case "RATE-BASED-MONITORED-EVENT-REF":
                case "RAW-DATA-STREAM-INTERFACE-REF":
                case "RAW-DATA-STREAM-REF":
                case "READ-CLASS-REF":
                case "READ-DATA-CLASS-REF":
                case "READ-DTC-INFORMATION-CLASS-REF":
                case "READ-SCALING-DATA-CLASS-REF":
                case "RECEIVED-DATA-REF":
                case "RECEIVER-REF":
                case "RECOMMENDED-CONFIGURATION-REF":
                case "RECOVERY-VIA-APPLICATION-ACTION-REF":
                case "REF":
                case "REFERENCE-REF":
                case "REFERENCE-TABLE-REF":
                case "REFERENCE-VALUE-REF":
                case "REFERENCED-TD-EVENT-SWC-REF":
                case "REFERENCED-TD-EVENT-VFB-REF":
                case "REFERRABLE-REF":
                case "REFINED-MODULE-DEF-REF":
                case "RELATED-TRACE-ITEM-REF":
                case "RELEASE-NOTES-REF":
                case "RELEASED-TRIGGER-REF":
                case "REMOTE-IP-ADDRESS-REF":
                case "REMOTE-PORT-REF":
                case "REPLICA-PDUS-REF":
                case "REPRESENTED-PORT-GROUP-REF":
                case "REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS-REF":
                case "REQUEST-CURRENT-POWERTRAIN-DIAGNOSTIC-DATA-CLASS-REF":
                case "REQUEST-DOWNLOAD-CLASS-REF":
                case "REQUEST-EMISSION-RELATED-DTC-CLASS-PERMANENT-STATUS-REF":
                case "REQUEST-EMISSION-RELATED-DTC-CLASS-REF":
                case "REQUEST-FILE-TRANSFER-CLASS-REF":
                case "REQUEST-GROUP-REF":
                case "REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS-REF":
                case "REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-REF":
                case "REQUEST-UPLOAD-CLASS-REF":
                case "REQUEST-VEHICLE-INFORMATION-CLASS-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                case "REQUIRED-CLIENT-SERVER-ENTRY-REF":
                case "REQUIRED-ENVIRONMENT-REF":
                case "REQUIRED-FIBEX-ELEMENT-REF":
                case "REQUIRED-INTERFACE-TREF":
                case "REQUIRED-MODE-GROUP-REF":
                case "REQUIRED-OUTER-PORT-REF":
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                case "REQUIRED-SERVICE-INSTANCE-REF":
                case "RESOURCE-GROUP-REF":
                case "RESPONSE-ERROR-REF":
                case "RESPONSE-GROUP-REF":
                case "RESPONSE-ON-EVENT-CLASS-REF":
                case "RESPONSE-ON-EVENT-REF":
                case "RESPONSE-REF":
                case "RETURN-SIGNAL-REF":
                case "RETURN-SIGNAL-TRIGGERING-REF":
                case "REVERSED-TP-SDU-REF":
                case "ROM-LOCATION-REF":
                case "ROOT-ARGUMENT-DATA-PROTOTYPE-REF":
                case "ROOT-CONTEXT-REF":
                case "ROOT-DATA-PROTOTYPE-IN-CS-REF":
                case "ROOT-DATA-PROTOTYPE-IN-SR-REF":
                case "ROOT-DATA-PROTOTYPE-REF":
                case "ROOT-PARAMETER-DATA-PROTOTYPE-REF":
                case "ROOT-REF":
                case "ROOT-VARIABLE-DATA-PROTOTYPE-REF":
                case "ROUTINE-CONTROL-CLASS-REF":
                case "ROUTINE-REF":
                case "ROUTING-GROUP-REF":
                case "RPT-SERVICE-POINT-POST-REF":
                case "RPT-SERVICE-POINT-PRE-REF":
                case "RPT-SYSTEM-REF":
                case "RUNNABLE-REF":
                case "RUNS-INSIDE-EXCLUSIVE-AREA-REF":
                case "RX-NM-PDU-REF":
                case "RX-PDU-POOL-REF":
                case "RX-PDU-TRIGGERING-REF":
                case "SCHEDULER-NAME-PREFIX-REF":
                case "SCOPE-EVENT-REF":
                case "SCOPE-REF":
                case "SD-CLIENT-CONFIG-REF":
                case "SD-CLIENT-EVENT-GROUP-TIMING-CONFIG-REF":
                case "SD-SERVER-CONFIG-REF":
                case "SD-SERVER-EVENT-GROUP-TIMING-CONFIG-REF":
                case "SDG-CAPTION-REF":
                case "SDG-CLASS-REF":
                case "SDG-CONSTRAINT-REF":
                case "SDU-REF":
                case "SDX-REF":
                case "SEC-OC-COM-PROPS-FOR-MULTICAST-REF":
                case "SEC-OC-CRYPTO-MAPPING-REF":
                case "SEC-OC-JOB-REQUIREMENT-REF":
                case "SECOND-APPLICATION-ERROR-REF":
                case "SECOND-DATA-PROTOTYPE-REF":
                case "SECOND-ELEMENT-REF":
                case "SECOND-MODE-GROUP-REF":
                case "SECOND-MODE-REF":
                case "SECOND-OPERATION-REF":
                case "SECOND-PHYSICAL-DIMENSION-REF":
                case "SECOND-PORT-REF":
                case "SECOND-TO-FIRST-DATA-TRANSFORMATION-REF":
                case "SECOND-TRIGGER-REF":
                case "SECURE-COM-CONFIG-REF":
                case "SECURE-COM-PROPS-FOR-TCP-REF":
                case "SECURE-COM-PROPS-FOR-UDP-REF":
                case "SECURITY-ACCESS-CLASS-REF":
                case "SECURITY-LEVEL-REF":
                case "SEGMENT-REF":
                case "SENDING-NODE-REF":
                case "SENSOR-ACTUATOR-REF":
                case "SERIALIZATION-TECHNOLOGY-REF":
                case "SERIALIZER-REF":
                case "SERVER-PORT-REF":
                case "SERVICE-DEPLOYMENT-REF":
                case "SERVICE-ELEMENT-MAPPING-REF":
                case "SERVICE-INTERFACE-DEPLOYMENT-REF":
                case "SERVICE-INSTANCE-REF":
                case "SERVICE-INTERFACE-REF":
                case "SESSION-CONTROL-CLASS-REF":
                case "SETTER-CALL-REF":
                case "SETTER-CALL-SIGNAL-REF":
                case "SETTER-OPERATION-REF":
                case "SETTER-REF":
                case "SETTER-RETURN-REF":
                case "SETTER-RETURN-SIGNAL-REF":
                case "SHALL-NOT-RUN-ON-REF":
                case "SHALL-RUN-ON-REF":
                case "SHARED-AXIS-TYPE-REF":
                case "SIGNAL-GROUP-REF":
                case "SLAVE-EVENT-REF":
                case "SLAVE-REF":
                case "SO-CON-I-PDU-IDENTIFIER-REF":
                case "SOCKET-ADDRESS-REF":
                case "SOCKET-CONNECTION-BUNDLE-REF":
                case "SOCKET-CONNECTION-REF":
                case "SOFTWARE-ACTIVATION-DEPENDENCY-REF":
                case "SOFTWARE-CLUSTER-REF":
                case "SOFTWARE-COMPOSITION-TREF":
                case "SOFTWARE-MEMORY-SECTION-REF":
                case "SOMEIP-SD-CLIENT-EVENT-GROUP-TIMING-CONFIG-REF":
                case "SOMEIP-SD-CLIENT-SERVICE-INSTANCE-CONFIG-REF":
                case "SOMEIP-SD-SERVER-EVENT-GROUP-TIMING-CONFIG-REF":
                case "SOMEIP-SD-SERVER-SERVICE-INSTANCE-CONFIG-REF":
                case "SOMEIP-TRANSFORMATION-PROPS-REF":
                case "SOUCE-CAN-ID-REF":
                case "SOURCE-EEC-REF":
                case "SOURCE-ELEMENT-REF":
                case "SOURCE-EVENT-REF":
                case "SOURCE-FIELD-REF":
                case "SOURCE-FRAME-REF":
                case "SOURCE-I-PDU-REF":
                case "SOURCE-LIN-PID-REF":
                case "SOURCE-METHOD-REF":
                case "SOURCE-REF":
                case "SOURCE-SERVICE-INTERFACE-REF":
                case "SOURCE-SIGNAL-REF":
                case "SPECIFIC-CHANNEL-REF":
                case "SPN-REF":
                case "START-ACTION-REF":
                case "START-ON-EVENT-REF":
                case "STARTS-ON-EVENT-REF":
                case "STARTUP-CONFIG-REF":
                case "STATIC-SOCKET-CONNECTION-REF":
                case "STIMULUS-REF":
                case "STORAGE-CONDITION-GROUP-REF":
                case "SUB-DOMAIN-REF":
                case "SUB-FUNCTION-REF":
                case "SUB-GROUP-REF":
                case "SUB-NODE-CHANNEL-REF":
                case "SUB-SDG-REF":
                case "SUB-SOFTWARE-CLUSTER-REF":
                case "SUBSTITUTED-FRAME-REF":
                case "SUCCESSOR-REF":
                case "SUPERVISED-ENTITY-CHECKPOINT-NEEDS-REF":
                case "SUPERVISION-REF":
                case "SW-ADDR-METHOD-REF":
                case "SW-ADDRMETHOD-REF":
                case "SW-AXIS-TYPE-REF":
                case "SW-COMP-TO-ECU-MAPPING-REF":
                case "SW-GENERIC-AXIS-PARAM-TYPE-REF":
                case "SW-RECORD-LAYOUT-REF":
                case "SW-SYSTEMCONST-REF":
                case "SW-SYSTEMCONSTANT-VALUE-SET-REF":
                case "SWC-BEHAVIOR-REF":
                case "SWC-BSW-MAPPING-REF":
                case "SWC-FLAT-SERVICE-DEPENDENCY-REF":
                case "SWC-MODE-SWITCH-EVENT-REF":
                case "SWC-RUNNABLE-REF":
                case "SYSC-REF":
                case "SYSC-STRING-REF":
                case "SYSTEM-REF":
                case "SYSTEM-SIGNAL-GROUP-REF":
                case "SYSTEM-SIGNAL-REF":
                case "TAILORING-REF":
                case "TARGET-COMPONENT-REF":
                case "TARGET-DATA-ELEMENT-REF":
                case "TARGET-DATA-PROTOTYPE-GROUP-REF":
                case "TARGET-DATA-PROTOTYPE-IN-CS-REF":
                case "TARGET-DATA-PROTOTYPE-IN-SR-REF":
                case "TARGET-DATA-PROTOTYPE-REF":
                case "TARGET-DATA-PROTOYPE-REF":
                case "TARGET-EEC-REF":
                case "TARGET-EVENT-REF":
                case "TARGET-FIELD-REF":
                case "TARGET-FRAME-REF":
                case "TARGET-I-PDU-REF":
                case "TARGET-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF":
                case "TARGET-METHOD-REF":
                case "TARGET-MODE-DECLARATION-REF":
                case "TARGET-MODE-GROUP-REF":
                case "TARGET-MODE-REF":
                case "TARGET-OPERATION-REF":
                case "TARGET-P-PORT-PROTOTYPE-REF":
                case "TARGET-P-PORT-REF":
                case "TARGET-PHM-CHECKPOINT-REF":
                case "TARGET-PORT-PROTOTYPE-REF":
                case "TARGET-PROVIDED-OPERATION-REF":
                case "TARGET-R-PORT-PROTOTYPE-REF":
                case "TARGET-R-PORT-REF":
                case "TARGET-REF":
                case "TARGET-REQUIRED-OPERATION-REF":
                case "TARGET-RTE-EVENT-REF":
                case "TARGET-RUNNABLE-ENTITY-GROUP-REF":
                case "TARGET-RUNNABLE-ENTITY-REF":
                case "TARGET-SIGNAL-REF":
                case "TARGET-STATUS-REF":
                case "TARGET-SWC-SERVICE-DEPENDENCY-REF":
                case "TARGET-TRIGGER-REF":
                case "TARGET-VARIABLE-ACCESS-REF":
                case "TARGET-VARIABLE-DATA-PROTOTYPE-REF":
                case "TD-PDU-TRIGGERING-FILTER-REF":
                case "TEAR-DOWN-ACTION-REF":
                case "TEMPLATE-TYPE-REF":
                case "TEST-ID-REF":
                case "TEST-RESULT-REF":
                case "TESTED-ITEM-REF":
                case "TIME-BASE-RESOURCE-REF":
                case "TIME-SYNC-SERVER-REF":
                case "TIMING-ARGUMENT-REF":
                case "TIMING-CONDITION-REF":
                case "TIMING-EVENT-REF":
                case "TIMING-MODE-REF":
                case "TIMING-VARIABLE-REF":
                case "TLS-CRYPTO-MAPPING-REF":
                case "TLS-SECURE-COM-PROPS-REF":
                case "TLV-ARGUMENT-REF":
                case "TLV-DATA-ID-0-REF":
                case "TLV-DATA-ID-DEFINITION-REF":
                case "TLV-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF":
                case "TLV-RECORD-ELEMENT-REF":
                case "TLV-SUB-ELEMENT-REF":
                case "TO-REF":
                case "TP-ADDRESS-REF":
                case "TP-CHANNEL-REF":
                case "TP-CONNECTION-CONTROL-REF":
                case "TP-SDU-REF":
                case "TRACE-REF":
                case "TRANSFER-EXIT-CLASS-REF":
                case "TRANSFER-REF":
                case "TRANSFORMATION-PROPS-REF":
                case "TRANSFORMER-CHAIN-REF":
                case "TRANSFORMER-REF":
                case "TRANSFORMING-SYSTEM-SIGNAL-REF":
                case "TRANSITION-REF":
                case "TRANSMIT-PDU-REF":
                case "TRANSMITTER-REF":
                case "TRANSPORT-PDU-REF":
                case "TRIGGER-REF":
                case "TRIGGERING-EVENT-REF":
                case "TROUBLE-CODE-J-1939-REF":
                case "TROUBLE-CODE-OBD-REF":
                case "TROUBLE-CODE-UDS-REF":
                case "TRUE-ACTION-LIST-REF":
                case "TT-CAN-CLUSTER-REF":
                case "TX-NM-PDU-REF":
                case "TX-PDU-POOL-REF":
                case "TX-PDU-TRIGGERING-REF":
                case "TYPE-REFERENCE-REF":
                case "TYPE-TREF":
                case "UCM-MASTER-FALLBACK-REF":
                case "UCM-MODULE-INSTANTIATION-REF":
                case "UCM-REF":
                case "UNASSIGNED-FRAME-TRIGGERING-REF":
                case "UNICAST-NETWORK-ENDPOINT-REF":
                case "UNICAST-SECURE-COM-PROPS-REF":
                case "UNIT-GROUP-REF":
                case "UNIT-REF":
                case "USE-INSTEAD-REF":
                case "USED-FID-REF":
                case "USED-IMPLEMENTATION-DATA-TYPE-REF":
                case "USED-LIFE-CYCLE-STATE-DEFINITION-GROUP-REF":
                case "USED-PIM-REF":
                case "USED-SECONDARY-FID-REF":
                case "V-LAN-REF":
                case "VALUE-AXIS-DATA-TYPE-REF":
                case "VALUE-DATA-TYPE-REF":
                case "VALUE-REF":
                case "VALUE-TYPE-REF":
                case "VALUE-TYPE-TREF":
                case "VARIABLE-ACCESS-REF":
                case "VARIABLE-ACCESSED-FOR-DEBUG-REF":
                case "VARIABLE-REF":
                case "VARIANT-CRITERION-REF":
                case "VEHICLE-DESCRIPTION-REF":
                case "VENDOR-SIGNATURE-REF":
                case "VENDOR-SPECIFIC-MODULE-DEF-REF":
                case "VERIFY-REF":
                case "VLAN-MODIFIER-REF":
                case "VLAN-REF":
                case "WAKEUP-FRAME-REF":
                case "WRITE-CLASS-REF":
                    // Example: a DATA-TYPE-REF with INDEX +3 ends up with INDEX 3, while its text,
                    // the reference path, is left as it is; a reference without an INDEX attribute
                    // is not changed at all.
                    ConvertReference(element);
                    break;
                case "ACCESS-DATA-RECORD-SIZE":
                case "ALLOWED-I-PV-6-EXT-HEADER":
                case "ALLOWED-TCP-OPTION":
                case "ASSIGNED-TRAFFIC-CLASS":
                case "AUTH-DATA-FRESHNESS-LENGTH":
                case "AUTH-DATA-FRESHNESS-START-POSITION":
                case "AUTHENTICATION-BUILD-ATTEMPTS":
                case "AUTHENTICATION-RETRIES":
                case "BASE-TYPE-SIZE":
                case "BITFIELD-TEXT-TABLE-MASK-NV-BLOCK-DESCRIPTOR":
                case "BITFIELD-TEXT-TABLE-MASK-PORT-PROTOTYPE":
                case "BIT-NUMBER":
                case "BIT-OFFSET":
                case "BOR-COUNTER-L-1-TO-L-2":
                case "BUFFER-RATIO":
                case "BUS-MIRROR-NETWORK-ID":
                case "CHANNEL-ID":
                case "CHECKPOINT-ID":
                case "CLIENT-SERVICE-MAJOR-VERSION":
                case "CLIENT-SERVICE-MINOR-VERSION":
                case "COMPRESSED-SOFTWARE-PACKAGE-SIZE":
                case "CORE-ID":
                case "COUPLING-PORT-SPEED":
                case "CPU-USAGE":
                case "CUSTOM-SERVICE-ID":
                case "DEFAULT-PRIORITY":
                case "DESTINATION-BASE-ID":
                case "DIAGNOSTIC-MESSAGE-TYPE":
                case "DID-SIZE":
                case "DTC-SETTING-PARAMETER":
                case "DTC-STATUS-MASK":
                case "END-ADDRESS":
                case "EVENT-GROUP-ID":
                case "EVENT-ID":
                case "EVENT-MULTICAST-UDP-PORT":
                case "EXPECTED-ALIVE-INDICATIONS":
                case "EXPIRED-SUPERVISION-CYCLES-TOLERANCE":
                case "FAILED-SUPERVISION-CYCLES-TOLERANCE":
                case "FDC-THRESHOLD-STORAGE-VALUE":
                case "FMI":
                case "FUNCTIONAL-UNIT":
                case "GID-INVALIDITY-PATTERN":
                case "HEADER-ID-LONG-HEADER":
                case "HEADER-ID-SHORT-HEADER":
                case "HOP-COUNT":
                case "IDLE-SLOPE":
                case "IKE-RAND-TIME":
                case "INFO-TYPE":
                case "INGRESS-PRIORITY":
                case "INITIAL-REPETITIONS-MAX":
                case "INTENDED-PARTIAL-INITIALIZATION-COUNT":
                case "IP-ADDRESS-PREFIX-LENGTH":
                case "KEEP-ALIVE-PROBES-MAX":
                case "KEY-ID":
                case "KEY-SIZE":
                case "KEY-SLOT-ID":
                case "LENGTH-CLIENT-ID":
                case "LENGTH-SEQUENCE-COUNTER":
                case "LOCAL-PORT-RANGE-END":
                case "LOCAL-PORT-RANGE-START":
                case "LOGICAL-ADDRESS":
                case "M":
                case "MAX-BASE-TYPE-SIZE":
                case "MAX-DID-TO-READ":
                case "MAX-EXP-BS":
                case "MAXIMUM-KEY-LENGTH":
                case "MAXIMUM-LENGTH":
                case "MAXIMUM-SEGMENT-LENGTH":
                case "MAXIMUM-SEGMENT-LENGTH-REQUEST":
                case "MAXIMUM-SEGMENT-LENGTH-RESPONSE":
                case "MAX-MARGIN":
                case "MAX-NUMBER-FREEZE-FRAME-RECORDS":
                case "MAX-NUMBER-OF-CONNECTIONS":
                case "MAX-NUMBER-OF-EVENT-ENTRIES":
                case "MAX-NUMBER-OF-FILES":
                case "MAX-NUMBER-OF-OCCURRENCES":
                case "MAX-NUMBER-OF-REQUEST-CORRECTLY-RECEIVED-RESPONSE-PENDING":
                case "MAX-PERIODIC-DID-TO-READ":
                case "MAX-REQUEST-BYTES":
                case "MAX-RPT-EVENT-ID":
                case "MAX-SERVICE-POINT-ID":
                case "MAX-SOURCE-ELEMENT":
                case "MEM-ALIGNMENT":
                case "MEMORY-HIGH-ADDRESS":
                case "MEMORY-ID":
                case "MEMORY-LOW-ADDRESS":
                case "MEM-USAGE":
                case "MESSAGE-LINE-NUMBER":
                case "MESSAGE-LINK-LENGTH":
                case "MESSAGE-LINK-POSITION":
                case "META-DATA-LENGTH":
                case "METHOD-ID":
                case "MINIMUM-FIFO-LENGTH":
                case "MINIMUM-RX-CONTAINER-QUEUE-SIZE":
                case "MINIMUM-TX-CONTAINER-QUEUE-SIZE":
                case "MIN-MARGIN":
                case "MIN-NUMBER-OF-OCCURRENCES":
                case "MIN-RPT-EVENT-ID":
                case "MIN-SERVICE-POINT-ID":
                case "MIRROR-SOURCE-LIN-TO-CAN-RANGE-BASE-ID":
                case "MIRROR-STATUS-CAN-ID":
                case "MODULE-ID":
                case "MULTICAST-UDP-PORT":
                case "N":
                case "N-DATA-SETS":
                case "NEIGHBOR-CACHE-SIZE":
                case "NETWORK-ID":
                case "NETWORK-INTERFACE-ID":
                case "NM-CHANNEL-ID":
                case "NM-COORD-CLUSTER":
                case "NM-INSTANCE-ID":
                case "NM-USER-DATA-OFFSET":
                case "NRC-VALUE":
                case "N-ROM-BLOCKS":
                case "NUMBER-OF-RESTART-ATTEMPTS":
                case "NUMBER-OF-WORKERS":
                case "NUMERICAL-VALUE":
                case "NUM-FAILED-SECURITY-ACCESS":
                case "OFNS-DATA-ID-LIST":
                case "ON-BOARD-MONITOR-ID":
                case "ON-TRANSITION-VALUE":
                case "PACKAGER-ID":
                case "PARAMETER-ID":
                case "PDU-MAX-LENGTH":
                case "PDUR-TP-CHUNK-SIZE":
                case "PID":
                case "PID-SIZE":
                case "PNC-IDENTIFIER":
                case "PNC-VECTOR-LENGTH":
                case "PNC-VECTOR-OFFSET":
                case "PNC-WAKEUP-CAN-ID":
                case "PNC-WAKEUP-CAN-ID-MASK":
                case "PNC-WAKEUP-DLC":
                case "PORT-NUMBER":
                case "QUEUE-SIZE":
                case "REACTION-CODE":
                case "RECEIVE-WINDOW-MIN":
                case "REGENERATED-PRIORITY":
                case "REMOTE-PORT-RANGE-END":
                case "REMOTE-PORT-RANGE-START":
                case "REQUEST-DATA-SIZE":
                case "REQUEST-SEED-ID":
                case "RESPONSE-DATA-SIZE":
                case "RID-NUMBER":
                case "ROUTINE-INFO":
                case "RPT-EVENT-ID":
                case "RX-MASK":
                case "SA-OVER-TIME":
                case "SCALING-INFO-SIZE":
                case "SCHEDULER-MAX-NUMBER":
                case "SECONDARY-FRESHNESS-VALUE-ID":
                case "SECOND-KEY-SLOT-ID":
                case "SECURED-AREA-LENGTH":
                case "SECURED-AREA-OFFSET":
                case "SECURITY-ACCESS-LEVEL":
                case "SEED-SIZE":
                case "SERVER-SERVICE-MAJOR-VERSION":
                case "SERVER-SERVICE-MINOR-VERSION":
                case "SERVICE-FIND-TIME-TO-LIVE":
                case "SERVICE-OFFER-TIME-TO-LIVE":
                case "SESSION-ID":
                case "SIZE-OF-ARRAY-LENGTH-FIELDS":
                case "SIZE-OF-STRING-LENGTH-FIELD":
                case "SIZE-OF-STRUCT-LENGTH-FIELDS":
                case "SIZE-OF-UNION-LENGTH-FIELDS":
                case "SIZE-OF-UNION-TYPE-SELECTOR-FIELD":
                case "SLOT-ID":
                case "SOMEIP-SERVICE-DISCOVERY-PORT":
                case "SOURCE-CAN-ID-CODE":
                case "SOURCE-CAN-ID-MASK":
                case "SPN":
                case "SSP-OFFSET":
                case "SSRC":
                case "START-ADDRESS":
                case "STATUS-ID":
                case "SUBNET-NUMBER":
                case "SUB-NODE-NUMBER":
                case "SUBSCRIBE-EVENTGROUP-RETRY-MAX":
                case "SUPPORT-INFO-BIT":
                case "TARGET-MODULE-ID":
                case "THRESHOLD-SIZE":
                case "TIME-LEAP-HEALING-COUNTER":
                case "TIME-TO-LIVE":
                case "TOLERATED-FAILED-CYCLES":
                case "TRAFFIC-CLASS":
                case "TX-MASK":
                case "UDP-COLLECTION-BUFFER-SIZE-THRESHOLD":
                case "UNCOMPRESSED-SOFTWARE-CLUSTER-SIZE":
                case "UNIT-AND-SCALING-ID":
                case "UPPER-HEADER-BITS-TO-SHIFT":
                case "VIN-INVALIDITY-PATTERN":
                case "VLAN-IDENTIFIER":
                case "VLAN-PRIORITY":
                case "WRITING-FREQUENCY":
                case "ASSIGNMENT-PRIORITY":
                case "AUTH-INFO-TX-LENGTH":
                case "AVERAGE-MEMORY-CONSUMPTION":
                case "COUNTER-OFFSET":
                case "CRC-OFFSET":
                case "CUSTOM-SUB-FUNCTION-NUMBER":
                case "DATA-ID":
                case "DATA-ID-NIBBLE-OFFSET":
                case "DATA-LENGTH":
                case "DATA-LENGTH-REQUEST":
                case "DATA-LENGTH-RESPONSE":
                case "DID-NUMBER":
                case "DIFFERENTIATED-SERVICE-FIELD":
                case "DTC-NUMBER":
                case "DTC-STATUS-AVAILABILITY-MASK":
                case "EVENT-GROUP-IDENTIFIER":
                case "FLOW-LABEL":
                case "FRESHNESS-COUNTER-SYNC-ATTEMPTS":
                case "FRESHNESS-TIMESTAMP-TIME-PERIOD-FACTOR":
                case "FRESHNESS-VALUE-ID":
                case "FRESHNESS-VALUE-LENGTH":
                case "FRESHNESS-VALUE-TX-LENGTH":
                case "FUNCTION-ID":
                case "FUP-DATA-ID-LIST":
                case "HEADER-ID":
                case "INTERFACE-VERSION":
                case "LOAD-BALANCING-PRIORITY":
                case "LOAD-BALANCING-WEIGHT":
                case "LOWER-CAN-ID":
                case "MAJOR-VERSION":
                case "MAX-DATA-LENGTH":
                case "MAX-DELTA-COUNTER":
                case "MAX-ERROR-STATE-INIT":
                case "MAX-ERROR-STATE-INVALID":
                case "MAX-ERROR-STATE-VALID":
                case "MAXIMUM-MEMORY-CONSUMPTION":
                case "MAXIMUM-TRANSMISSION-UNIT":
                case "MAX-LENGTH":
                case "MAX-NO-NEW-OR-REPEATED-DATA":
                case "MAX-TESTER-CONNECTIONS":
                case "MEMORY-CONSUMPTION":
                case "MESSAGE-ID":
                case "MIN-DATA-LENGTH":
                case "MINIMUM-MEMORY-CONSUMPTION":
                case "MINIMUM-SUSTAINED-SIZE":
                case "MIN-LENGTH":
                case "MIN-OK-STATE-INIT":
                case "MIN-OK-STATE-INVALID":
                case "MIN-OK-STATE-VALID":
                case "MULTICAST-THRESHOLD":
                case "NM-CAR-WAKE-UP-BIT-POSITION":
                case "NM-CAR-WAKE-UP-FILTER-NODE-ID":
                case "NM-IMMEDIATE-NM-TRANSMISSIONS":
                case "OBD-DTC-NUMBER":
                case "OFS-DATA-ID-LIST":
                case "PADDING-VALUE":
                case "PDU-COLLECTION-MAX-BUFFER-SIZE":
                case "QUEUE-LENGTH":
                case "RATE-CORRECTIONS-PER-MEASUREMENT-DURATION":
                case "REMAPPED-CAN-ID":
                case "SEQUENCE-COUNTER-JUMP-WIDTH":
                case "SERVICE-ID":
                case "SERVICE-IDENTIFIER":
                case "SERVICE-INSTANCE-ID":
                case "SIZE-OF-ARRAY-LENGTH-FIELD":
                case "SIZE-OF-STRUCT-LENGTH-FIELD":
                case "SIZE-OF-UNION-LENGTH-FIELD":
                case "STREAM-IDENTIFIER":
                case "SUB-TYPE":
                case "SUPPLIER-ID":
                case "SYNC-COUNTER-INIT":
                case "SYNC-DATA-ID-LIST":
                case "TAG-ID":
                case "TCP-PORT":
                case "TEST-ID":
                case "TTL":
                case "UDP-PORT":
                case "UDS-DTC-NUMBER":
                case "UPPER-CAN-ID":
                case "VARIANT-ID":
                case "VEHICLE-ANNOUNCEMENT-COUNT":
                case "VENDOR-ID":
                case "WINDOW-SIZE":
                case "WINDOW-SIZE-INIT":
                case "WINDOW-SIZE-INVALID":
                case "WINDOW-SIZE-VALID":
                case "BAUDRATE":
                case "CAN-FD-BAUDRATE":
                case "EID":
                case "MAXIMUM-ALLOWED-SIZE":
                case "PNC-WAKEUP-DATA-MASK":
                case "PNC-FILTER-DATA-MASK":
                    // Example: a UDP-PORT with text +42 becomes 42. Text without a leading plus is
                    // left alone and records no change, so values that are already in the target
                    // form cost nothing.
                    ConvertAr00048PositiveInteger(element);
                    break;
                case "AP-SOMEIP-TRANSFORMATION-PROPS":
                case "PER-INSTANCE-MEMORY-SIZE":
                case "SOMEIP-TRANSFORMATION-DESCRIPTION":
                case "SOMEIP-TRANSFORMATION-PROPS":
                    // ALIGNMENT is normalised only where ElementsNamed finds it under one of these
                    // four parents. An ALIGNMENT element itself is not in the list above, so
                    // elsewhere it passes unchanged.
                    foreach (var subElement in element.ElementsNamed("ALIGNMENT"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "MC-DATA-INSTANCE":
                    foreach (var subElement in element.ElementsNamed("ARRAY-SIZE"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "EXECUTABLE-ENTITY-ACTIVATION-REASON":
                    foreach (var subElement in element.ElementsNamed("BIT-POSITION"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "END-TO-END-PROFILE":
                    foreach (var subElement in element.ElementsNamed("DATA-ID-MODE"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("MAX-DELTA-COUNTER-INIT"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "ECU-INSTANCE-PROPS":
                case "SOFTWARE-CLUSTER-DOIP-DIAGNOSTIC-ADDRESS":
                    foreach (var subElement in element.ElementsNamed("DIAGNOSTIC-ADDRESS"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "GLOBAL-TIME-DOMAIN":
                    foreach (var subElement in element.ElementsNamed("DOMAIN-ID"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "CONDITIONAL-CHANGE-NAD":
                case "DEVELOPMENT-ERROR":
                case "DIAGNOSTIC-INFO-TYPE":
                case "DIAGNOSTIC-MEMORY-IDENTIFIER":
                case "DIAGNOSTIC-PARAMETER-IDENTIFIER":
                case "DIAGNOSTIC-SESSION":
                case "DIAGNOSTIC-TEST-ROUTINE-IDENTIFIER":
                case "RUNTIME-ERROR":
                case "TLV-DATA-ID-DEFINITION":
                case "TRANSIENT-FAULT":
                    // ID is handled per parent. Under these ten it is normalised as a plain
                    // positive integer; under DIAGNOSTIC-DATA-IDENTIFIER,
                    // DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER and TEST-IDENTIFIER the fourth switch
                    // treats it as a variation point instead.
                    foreach (var subElement in element.ElementsNamed("ID"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "ECUC-ADD-INFO-PARAM-VALUE":
                case "ECUC-CONTAINER-VALUE":
                case "ECUC-INSTANCE-REFERENCE-VALUE":
                case "ECUC-NUMERICAL-PARAM-VALUE":
                case "ECUC-REFERENCE-VALUE":
                case "ECUC-TEXTUAL-PARAM-VALUE":
                case "ORDERED-MASTER":
                    // Here INDEX is a child element whose text is normalised, unlike the INDEX
                    // attribute of reference elements that ConvertReference handles.
                    foreach (var subElement in element.ElementsNamed("INDEX"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "CRYPTO-KEY-SLOT":
                case "CRYPTO-SERVICE-KEY":
                case "META-DATA-ITEM":
                case "PERSISTENCY-REDUNDANCY-CRC":
                    foreach (var subElement in element.ElementsNamed("LENGTH"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "AGGREGATION-CONDITION":
                case "MULTIPLICITY-RESTRICTION":
                case "PRIMITIVE-ATTRIBUTE-CONDITION":
                case "REFERENCE-CONDITION":
                case "SDG-AGGREGATION-WITH-VARIATION":
                case "SDG-FOREIGN-REFERENCE":
                case "SDG-FOREIGN-REFERENCE-WITH-VARIATION":
                case "SDG-PRIMITIVE-ATTRIBUTE":
                case "SDG-PRIMITIVE-ATTRIBUTE-WITH-VARIATION":
                case "SDG-REFERENCE":
                    // Both multiplicity bounds are normalised under the ten condition and SDG
                    // definition types; other elements that happen to carry the same names are not
                    // touched.
                    foreach (var subElement in element.ElementsNamed("LOWER-MULTIPLICITY"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("UPPER-MULTIPLICITY"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "BUFFER-COMPUTATION":
                case "COMPU-SCALE":
                    foreach (var subElement in element.ElementsNamed("MASK"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "FM-FEATURE-DECOMPOSITION":
                    foreach (var subElement in element.ElementsNamed("MAX"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("MIN"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "J-1939-TP-CONNECTION":
                    foreach (var subElement in element.ElementsNamed("MAX-BS"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "FLEXRAY-AR-TP-CHANNEL":
                    foreach (var subElement in element.ElementsNamed("MAX-FC-WAIT"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "DIAGNOSTIC-DATA-ELEMENT":
                    foreach (var subElement in element.ElementsNamed("MAX-NUMBER-OF-ELEMENTS"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "LIN-TP-CONNECTION":
                    foreach (var subElement in element.ElementsNamed("MAX-NUMBER-OF-RESP-PENDING-FRAMES"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "COMPOSITE-RULE-BASED-VALUE-SPECIFICATION":
                    foreach (var subElement in element.ElementsNamed("MAX-SIZE-TO-FILL"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "DDS-SERVICE-VERSION":
                case "SERVICE-INTERFACE":
                case "SERVICE-INTERFACE-VERSION":
                case "SOMEIP-SERVICE-VERSION":
                    foreach (var subElement in element.ElementsNamed("MINOR-VERSION"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "PROVIDED-SERVICE-INSTANCE":
                    // A provided service instance gets three children normalised. MINOR-VERSION is
                    // also among the names the first switch dropped for this element earlier in
                    // the same call.
                    foreach (var subElement in element.ElementsNamed("MINOR-VERSION"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("PRIORITY"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("INSTANCE-IDENTIFIER"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "END-TO-END-TRANSFORMATION-DESCRIPTION":
                    foreach (var subElement in element.ElementsNamed("OFFSET"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "DATA-FILTER":
                // DATA-FILTER and FILTER share the same two normalised children, OFFSET and
                // PERIOD. END-TO-END-TRANSFORMATION-DESCRIPTION just above normalises only OFFSET.
                case "FILTER":
                    foreach (var subElement in element.ElementsNamed("OFFSET"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("PERIOD"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "SUPPORT-INFO-BYTE":
                    foreach (var subElement in element.ElementsNamed("POSITION"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("SIZE"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "APPLICATION-ENDPOINT":
                case "COUPLING-PORT-RATE-POLICY":
                case "IP-SEC-RULE":
                case "NETWORK-ENDPOINT":
                case "PRIORITYS":
                case "TIME-SYNC-SERVER":
                case "TLS-CRYPTO-CIPHER-SUITE":
                    // PRIORITY is a plain positive integer under these seven parents. Under
                    // DIAGNOSTIC-PROTOCOL and DIAGNOSTIC-TROUBLE-CODE-PROPS the fourth switch
                    // checks it as a variation point instead.
                    foreach (var subElement in element.ElementsNamed("PRIORITY"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "CONTAINED-I-PDU-PROPS":
                    foreach (var subElement in element.ElementsNamed("PRIORITY"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("OFFSET"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("UPDATE-INDICATION-BIT-POSITION"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "CONSUMED-EVENT-GROUP":
                    foreach (var subElement in element.ElementsNamed("PRIORITY"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("INSTANCE-IDENTIFIER"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "DIAGNOSTIC-EXTENDED-DATA-RECORD":
                    foreach (var subElement in element.ElementsNamed("RECORD-NUMBER"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "SOMEIP-SERVICE-INTERFACE-DEPLOYMENT":
                    foreach (var subElement in element.ElementsNamed("SERVICE-INTERFACE-ID"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "MEMORY-SECTION":
                    foreach (var subElement in element.ElementsNamed("SIZE"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "CAN-CONTROLLER-FD-ATTRIBUTES":
                    // The four CAN FD bit timing values are each normalised separately; a missing
                    // child simply makes its loop run zero times.
                    foreach (var subElement in element.ElementsNamed("PROP-SEG"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("SYNC-JUMP-WIDTH"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("TIME-SEG-1"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("TIME-SEG-2"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "CONTAINER-I-PDU":
                    foreach (var subElement in element.ElementsNamed("UNUSED-BIT-PATTERN"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "MODE-DECLARATION":
                    // VALUE under MODE-DECLARATION and under AP-APPLICATION-ERROR-DOMAIN gets the
                    // same treatment, in two separate cases with identical bodies.
                    foreach (var subElement in element.ElementsNamed("VALUE"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "IEEE-1722-TP":
                case "IEEE-1722-TP-ETHERNET-FRAME":
                    foreach (var subElement in element.ElementsNamed("VERSION"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "DO-IP-INSTANTIATION":
                    foreach (var subElement in element.ElementsNamed("GID"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
                case "AP-APPLICATION-ERROR-DOMAIN":
                    foreach (var subElement in element.ElementsNamed("VALUE"))
                    {
                        ConvertAr00048PositiveInteger(subElement);
                    }
                    break;
            }

            // Fourth pass: renames, moves, merges and variation-point checks. It runs after the
            // lexical clean-up of the same element. SERVICE-INTERFACE-DEPLOYMENT-REF, for example,
            // has its INDEX normalised under its old name in the third switch and is then renamed
            // here.
            switch (element.Name.LocalName)
            {
                case "SERVICE-INTERFACE-DEPLOYMENT-REF":
                    RegisterChange(ChangeType.NonBreaking, null);
                    // Only the name changes; the namespace is taken over from the old name, and
                    // attributes and content stay as they are.
                    element.Name = XName.Get("SERVICE-INTERFACE-REF", element.Name.NamespaceName);
                    break;

                // DestType removal

                case "METHOD-IREF":
                    // Only CONTEXT-R-PORT-PROTOTYPE-REF children of a METHOD-IREF are renamed;
                    // under other parents that name stays. Each renamed child is visited later
                    // under its new name, which is in the reference list of the third switch.
                    foreach (var targetRef in element.ElementsNamed("CONTEXT-R-PORT-PROTOTYPE-REF").ToList())
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        targetRef.Name = XName.Get("CONTEXT-PORT-PROTOTYPE-REF", targetRef.Name.NamespaceName);
                    }
                    break;

                // variation point
                case "COUNTER-DECREMENT-STEP-SIZE":
                case "COUNTER-INCREMENT-STEP-SIZE":
                case "COUNTER-FAILED-THRESHOLD":
                case "COUNTER-PASSED-THRESHOLD":
                case "COUNTER-JUMP-DOWN":
                case "COUNTER-JUMP-DOWN-VALUE":
                case "COUNTER-JUMP-UP":
                case "COUNTER-JUMP-UP-VALUE":
                    // Each counter value must match the signed integer pattern. For example, -5,
                    // +12 and 0x1F pass and lose only their variation attributes, while 1.5 fails
                    // and the element is removed. A true result stops the walk for this element.
                    elementRemoved = ConvertAr00048IntegerValueVariationPoint(element);
                    break;
                case "TIME-FAILED-THRESHOLD":
                case "TIME-PASSED-THRESHOLD":
                case "TIME-BASED-FDC-THRESHOLD-STORAGE-VALUE":
                    // Example: a TIME-FAILED-THRESHOLD holding 0.5 is kept if XmlTools.IsXmlDouble
                    // accepts it, with its variation attributes removed; text such as abc removes
                    // the element with a not-a-double message.
                    elementRemoved = ConvertAr00048TimeValueVariationPoint(element);
                    break;
                case "OBD-MID":
                case "UDS-DTC-VALUE":
                    // These must match the unsigned pattern, so +5 is rejected and the element
                    // removed. The third switch, by contrast, only strips such a plus sign from
                    // plain positive integer elements.
                    elementRemoved = ConvertAr00048PositiveIntegerValueVariationPoint(element);
                    break;
                case "DIAGNOSTIC-DATA-IDENTIFIER":
                case "DIAGNOSTIC-DYNAMIC-DATA-IDENTIFIER":
                    foreach (var subElement in element.ElementsNamed("ID"))
                    {
                        // The result is ignored because only the ID child may go; the identifier
                        // element itself stays and is walked.
                        ConvertAr00048PositiveIntegerValueVariationPoint(subElement);
                    }
                    break;
                case "TEST-IDENTIFIER":
                    foreach (var subElement in element.ElementsNamed("ID"))
                    {
                        // Both ID and UAS-ID of a test identifier are checked independently, so
                        // either may be removed while the other stays.
                        ConvertAr00048PositiveIntegerValueVariationPoint(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("UAS-ID"))
                    {
                        ConvertAr00048PositiveIntegerValueVariationPoint(subElement);
                    }
                    break;
                case "DIAGNOSTIC-PROTOCOL":
                    foreach (var subElement in element.ElementsNamed("PRIORITY"))
                    {
                        ConvertAr00048PositiveIntegerValueVariationPoint(subElement);
                    }
                    foreach (var subElement in element.ElementsNamed("SEND-RESP-PEND-ON-TRANS-TO-BOOT"))
                    {
                        // Accepts exactly 0, 1, true or false; TRUE or yes would remove the child
                        // with a pattern message.
                        ConvertAr00048BooleanValueVariationPoint(subElement);
                    }
                    break;
                case "GROUP-IDENTIFIER":
                    // The whole GROUP-IDENTIFIER element is checked as a name token, and its
                    // removal ends the walk for it.
                    elementRemoved = ConvertAr00048NameTokenValueVariationPoint(element);

                    break;
                case "DIAGNOSTIC-TROUBLE-CODE-OBD":
                    foreach (var subElement in element.ElementsNamed("EVENT-OBD-READINESS-GROUP"))
                    {
                        ConvertAr00048NameTokenValueVariationPoint(subElement);
                    }
                    break;

                case "DEBOUNCE-BEHAVIOR":
                    // Example: text FREEZE or RESET passes, and BASE, ENUM-TABLE and the four
                    // common variation attributes are removed. Any other text, including
                    // lower-case freeze, removes the element with a message quoting the pattern.
                    elementRemoved = ConvertAr00048EnumValueVariationPoint(element, "FREEZE|RESET");
                    break;
                case "DIAGNOSTIC-INDICATOR":
                    foreach (var subElement in element.ElementsNamed("TYPE"))
                    {
                        // The indicator TYPE must be one of the five listed literals; the
                        // indicator element itself is kept either way.
                        ConvertAr00048EnumValueVariationPoint(subElement, "AMBER-WARNING|MALFUNCTION|PROTECT-LAMP|RED-STOP-LAMP|WARNING");
                    }
                    break;
                case "DIAGNOSTIC-TEST-RESULT":
                    foreach (var subElement in element.ElementsNamed("UPDATE-KIND"))
                    {
                        ConvertAr00048EnumValueVariationPoint(subElement, "ALWAYS|STEADY");
                    }
                    break;

                case "WWH-OBD-DTC-CLASS":
                    // The WWH-OBD class must be one of the five listed class literals; otherwise
                    // the element is removed and not walked further.
                    elementRemoved = ConvertAr00048EnumValueVariationPoint(element, "DEM-DTC-WWH-OBD-CLASS-A|DEM-DTC-WWH-OBD-CLASS-B-1|DEM-DTC-WWH-OBD-CLASS-B-2|DEM-DTC-WWH-OBD-CLASS-C|DEM-DTC-WWH-OBD-CLASS-NO-INFORMATION");
                    break;
                case "DIAGNOSTIC-TROUBLE-CODE-PROPS":
                    foreach (var subElement in element.ElementsNamed("PRIORITY"))
                    {
                        ConvertAr00048PositiveIntegerValueVariationPoint(subElement);
                    }
                    // Collapses the WWH-OBD freeze frame contents into a single reference. If no
                    // FREEZE-FRAME-CONTENT-WWH-OBD-REF exists yet and the container holds exactly
                    // one DIAGNOSTIC-DATA-IDENTIFIER-SET-REF at any depth, that reference is
                    // renamed and moved up. With zero or several such references, or when the
                    // target reference already exists, the container is dropped without a
                    // replacement.
                    var freezeFrameContentWwhObds = element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS");
                    if (freezeFrameContentWwhObds != null)
                    {
                        var refs = element.ElementNamed("FREEZE-FRAME-CONTENT-WWH-OBD-REF");
                        // The .// axis searches all descendants, not only direct children, and
                        // needs the AR prefix from namespaceManager to match namespaced elements.
                        // ToArray fixes the result before the tree changes.
                        var dataRefs = freezeFrameContentWwhObds.XPathSelectElements(".//AR:DIAGNOSTIC-DATA-IDENTIFIER-SET-REF", namespaceManager).ToArray();
                        if (refs == null && dataRefs.Length == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            var dataRef = dataRefs[0];
                            // Renamed before it is moved, so it arrives under its new name; Remove
                            // then detaches it from the container that is about to be deleted.
                            dataRef.Name = XName.Get("FREEZE-FRAME-CONTENT-WWH-OBD-REF", dataRef.Name.NamespaceName);
                            // It is inserted before IMMEDIATE-NV-DATA-STORAGE if that exists,
                            // otherwise directly in front of the container, so it takes over the
                            // container's position once the container is removed.
                            dataRef.Remove();
                            (element.ElementNamed("IMMEDIATE-NV-DATA-STORAGE") ?? freezeFrameContentWwhObds).AddBeforeSelf(dataRef);
                            freezeFrameContentWwhObds.Remove();
                        }
                        else
                        {
                            RemoveElementsNamed(element, "LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS");
                        }
                    }
                    // The same collapse for SNAPSHOT-RECORD-CONTENTS. It runs after the block
                    // above, so a FREEZE-FRAME-CONTENT-WWH-OBD-REF created there is already the
                    // first insertion candidate.
                    var snapshotRecordContents = element.ElementNamed("SNAPSHOT-RECORD-CONTENTS");
                    if (snapshotRecordContents != null)
                    {
                        var refs = element.ElementNamed("FREEZE-FRAME-CONTENT-REF");
                        var dataRefs = snapshotRecordContents.XPathSelectElements(".//AR:DIAGNOSTIC-DATA-IDENTIFIER-SET-REF", namespaceManager).ToArray();
                        if (refs == null && dataRefs.Length == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            var dataRef = dataRefs[0];
                            dataRef.Name = XName.Get("FREEZE-FRAME-CONTENT-REF", dataRef.Name.NamespaceName);
                            // The new reference goes before the first sibling found in the listed
                            // order of names, not in document order, and falls back to the old
                            // container's own position. Example: with only PRIORITY and
                            // SIGNIFICANCE present among those names, it lands before PRIORITY.
                            dataRef.Remove();
                            (element.ElementNamed("FREEZE-FRAME-CONTENT-WWH-OBD-REF")
                              ?? element.ElementNamed("IMMEDIATE-NV-DATA-STORAGE")
                              ?? element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS")
                              ?? element.ElementNamed("MAX-NUMBER-FREEZE-FRAME-RECORDS")
                              ?? element.ElementNamed("MEMORY-DESTINATION-REFS")
                              ?? element.ElementNamed("PRIORITY")
                              ?? element.ElementNamed("SIGNIFICANCE")
                              ?? snapshotRecordContents).AddBeforeSelf(dataRef);
                            snapshotRecordContents.Remove();
                        }
                        else
                        {
                            RemoveElementsNamed(element, "SNAPSHOT-RECORD-CONTENTS");
                        }
                    }
                    break;
                case "E-2-E-PROFILE-CONFIGURATION":
                case "END-TO-END-TRANSFORMATION-COM-SPEC-PROPS":
                case "END-TO-END-TRANSFORMATION-DESCRIPTION":
                    {
                        // Three equal window sizes merge into one. Example: INIT, INVALID and
                        // VALID all 5, with no WINDOW-SIZE present, give a single WINDOW-SIZE of
                        // 5. With values 5, 5 and 6, or with any of the three missing, all three
                        // are removed instead.
                        var windowSizeInit = element.ElementNamed("WINDOW-SIZE-INIT");
                        var windowSizeInvalid = element.ElementNamed("WINDOW-SIZE-INVALID");
                        var windowSizeValid = element.ElementNamed("WINDOW-SIZE-VALID");
                        // Values are compared as raw text, so 5 and +5 count as different and lead
                        // to removal; the children are normalised only later, when recursion
                        // reaches them.
                        if (windowSizeInit != null && windowSizeInvalid != null && windowSizeValid != null && windowSizeInit.Value == windowSizeInvalid.Value && windowSizeInit.Value == windowSizeValid.Value && element.ElementNamed("WINDOW-SIZE") == null)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            // WINDOW-SIZE-INIT is renamed in place, so the merged WINDOW-SIZE
                            // keeps its position and value.
                            windowSizeInit.Name = XName.Get("WINDOW-SIZE", windowSizeInit.Name.NamespaceName);
                            windowSizeInvalid.Remove();
                            windowSizeValid.Remove();
                        }
                        else
                        {
                            RemoveElementsNamed(element, "WINDOW-SIZE-INIT");
                            RemoveElementsNamed(element, "WINDOW-SIZE-INVALID");
                            RemoveElementsNamed(element, "WINDOW-SIZE-VALID");
                        }
                    }
                    break;
                case "ECU-INSTANCE-PROPSS":
                    {
                        // Looks for DIAGNOSTIC-ADDRESS at any depth inside this element, using the
                        // AR prefix, and fixes the result with ToArray before anything is moved.
                        var diagnosticAddresses = element.XPathSelectElements(".//AR:DIAGNOSTIC-ADDRESS", namespaceManager).ToArray();
                        // The address is moved up only when the parent has no DIAGNOSTIC-ADDRESS
                        // of its own and exactly one is found inside this element.
                        if (element.Parent.ElementNamed("DIAGNOSTIC-ADDRESS") == null && diagnosticAddresses.Length == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            var diagnosticAddress = diagnosticAddresses[0];
                            // After detaching it, the address is placed before DIAGNOSTIC-PROPS,
                            // DLT-CONFIG or DO-IP-CONFIG in the parent, taking the first of these
                            // that exists, or else where this element stands.
                            diagnosticAddress.Remove();
                            (element.Parent.ElementNamed("DIAGNOSTIC-PROPS")
                                ?? element.Parent.ElementNamed("DLT-CONFIG")
                                ?? element.Parent.ElementNamed("DO-IP-CONFIG")
                                ?? element).AddBeforeSelf(diagnosticAddress);
                            // Both branches set elementRemoved, so nothing inside this element is
                            // walked.
                            element.Remove();
                            elementRemoved = true;
                        }
                        else
                        {
                            // This branch removes every ECU-INSTANCE-PROPSS under the parent, not
                            // only the current one.
                            RemoveElementsNamed(element.Parent, "ECU-INSTANCE-PROPSS");
                            elementRemoved = true;
                        }
                    }
                    break;
                case "LOG-TRACE-LOG-MODES":
                    {
                        // Unwraps a single mode. Example: LOG-TRACE-LOG-MODES holding one
                        // LOG-TRACE-LOG-MODE is replaced by that mode at the same position. With
                        // zero or two modes, the wrapper is removed and its modes are lost.
                        var logTraceLogModes = element.ElementsNamed("LOG-TRACE-LOG-MODE");
                        if (logTraceLogModes.Count == 1)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            var logTraceLogMode = logTraceLogModes[0];
                            logTraceLogMode.Remove();
                            // Added directly after the wrapper and before the wrapper is removed,
                            // so the mode keeps the wrapper's place among its siblings.
                            element.AddAfterSelf(logTraceLogMode);
                            element.Remove();
                            elementRemoved = true;
                        }
                        else
                        {
                            // Removes every LOG-TRACE-LOG-MODES under the parent, and this element
                            // is among them.
                            RemoveElementsNamed(element.Parent, "LOG-TRACE-LOG-MODES");
                            elementRemoved = true;
                        }
                    }
                    break;
                case "SEARCH-INTENTION":
                    RegisterChange(ChangeType.NonBreaking, null);
                    // The rename applies to every SEARCH-INTENTION, so a NonBreaking change is
                    // recorded even when the value stays unchanged.
                    element.Name = XName.Get("SEARCH-BEHAVIOR", element.Name.NamespaceName);
                    // Only SEARCH-FOR-ALL is mapped, to SEARCH-FOR-ANY; any other value is kept as
                    // it is under the new name.
                    if (element.Value == "SEARCH-FOR-ALL")
                    {
                        element.Value = "SEARCH-FOR-ANY";
                    }
                    break;

                case "SOMEIP-TRANSFORMATION-I-SIGNAL-PROPS-CONDITIONAL":
                    {
                        var legacySerialization = element.ElementNamed("IMPLEMENTS-LEGACY-STRING-SERIALIZATION");
                        // The conversion happens only when the legacy flag exists and the new flag
                        // is absent. If both are present, the legacy flag is simply dropped, so an
                        // existing IMPLEMENTS-SOMEIP-STRING-HANDLING is never overwritten.
                        if (legacySerialization != null && element.ElementNamed("IMPLEMENTS-SOMEIP-STRING-HANDLING") == null)
                        {
                            legacySerialization.Name = XName.Get("IMPLEMENTS-SOMEIP-STRING-HANDLING", legacySerialization.Name.NamespaceName);
                            // The meaning flips with the name. Example: legacy 0 or false becomes
                            // handling 1 or true, and legacy 1 or true becomes 0 or false. Any
                            // other text is kept unchanged under the new name.
                            switch (legacySerialization.Value)
                            {
                                case "0": legacySerialization.Value = "1"; break;
                                case "false": legacySerialization.Value = "true"; break;
                                case "1": legacySerialization.Value = "0"; break;
                                case "true": legacySerialization.Value = "false"; break;
                            }
                        }
                        else
                        {
                            RemoveElementsNamed(element, "IMPLEMENTS-LEGACY-STRING-SERIALIZATION");
                        }
                    }
                    break;

                case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
                    {
                        var process = element.ElementNamed("PROCESS-REF");
                        if (process != null)
                        {
                            var refExists = false;
                            // Only absolute paths, starting with a slash, are resolved; a relative
                            // PROCESS-REF ends up removed below.
                            if (process.Value.StartsWith("/"))
                            {
                                // The search covers the whole document through Document, not just
                                // this subtree, and collects every PROCESS whose DESIGN-REF text
                                // equals the mapping's PROCESS-REF text.
                                var apProcesses = process.Document.XPathSelectElements("//AR:PROCESS", namespaceManager).ToArray();
                                var swClusterDesignRefProcesses = new List<XElement>();

                                foreach (var apProcess in apProcesses)
                                {
                                    var designRef = apProcess.ElementNamed("DESIGN-REF");
                                    if (designRef != null && designRef.Value == process.Value)
                                    {
                                        swClusterDesignRefProcesses.Add(apProcess);
                                    }
                                }

                                // Example: a PROCESS-REF pointing at a design path that exactly
                                // one PROCESS names in its DESIGN-REF is rewritten to that
                                // process's path from GetAutosarPath, with DEST set to PROCESS. If
                                // two processes share that design, the reference is removed.
                                if (swClusterDesignRefProcesses.Count == 1)
                                {
                                    refExists = true;
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    process.Value = swClusterDesignRefProcesses[0].GetAutosarPath();
                                    process.AttributeNamed("DEST").Value = "PROCESS";
                                }
                            }
                            if (!refExists)
                            {
                                // Reached for relative paths and for zero or several matching
                                // processes; the mapping is kept without a process reference.
                                RemoveElementsNamed(element, "PROCESS-REF");
                            }
                        }
                    }
                    break;

                case "SOFTWARE-CLUSTER":
                    {
                        // CONFLICTS-TO keeps its position; only the dependency parts inside it are
                        // renamed.
                        var conflictsTo = element.ElementNamed("CONFLICTS-TO");
                        if (conflictsTo != null)
                        {
                            ConvertDependencyParts(conflictsTo.ElementNamed("PARTS"));
                        }
                        var dependsOn = element.ElementNamed("DEPENDS-ON");
                        if (dependsOn != null)
                        {
                            // DEPENDS-ON is moved directly after the first of these siblings that
                            // exists, tried in the listed order; if none exists, it stays where it
                            // is and no change is recorded for the move.
                            var conflictsToOrContainedProcessRefs = element.ElementNamed("CONTAINED-PROCESS-REFS")
                                                                    ?? element.ElementNamed("CONTAINED-PACKAGE-ELEMENT-REFS")
                                                                    ?? element.ElementNamed("CONTAINED-FIBEX-ELEMENT-REFS")
                                                                    ?? element.ElementNamed("CONTAINED-AR-ELEMENT-REFS")
                                                                    ?? element.ElementNamed("CONFLICTS-TO");
                            if (conflictsToOrContainedProcessRefs != null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                dependsOn.Remove();
                                conflictsToOrContainedProcessRefs.AddAfterSelf(dependsOn);
                            }
                            // The parts are converted on the same DEPENDS-ON element after the
                            // move, so the order of moving and renaming does not affect the
                            // result.
                            ConvertDependencyParts(dependsOn.ElementNamed("PARTS"));
                        }
                    }
                    break;

                case "UCM-MODULE-INSTANTIATION":
                    {
                        var instantiations = element.ElementsNamed("IDENTIFIER");
                        foreach (var instantiation in instantiations)
                        {
                            // Each IDENTIFIER must be an unsigned integer in decimal without a
                            // leading zero, hexadecimal, binary or octal form. Example: 5, 0x1A,
                            // 0b101, 0 and 017 stay; +5, 08 and empty text are removed with a
                            // message quoting the pattern.
                            if (!new Regex(@"^([1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*)$").IsMatch(instantiation.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, instantiation.Name.LocalName, element.Name.LocalName, instantiation.Value, "[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*"), instantiation));
                                instantiation.Remove();
                            }
                        }
                    }
                    break;

                case "TLV-DATA-ID-DEFINITION-REFS":
                    {
                        // The TLV-DATA-ID-DEFINITION-SET is removed, so we need to get an inline list of the TLV-DATA-ID-DEFINITIONS
                        RegisterChange(ChangeType.NonBreaking, null);
                        // The new TLV-DATA-IDS list is placed right after the REFS element, which
                        // is removed at the end, so the list takes over its position.
                        var tlvDataIds = new XElement(XName.Get("TLV-DATA-IDS", element.Name.NamespaceName));
                        element.AddAfterSelf(tlvDataIds);
                        foreach (var tlvDataIdRef in element.Elements().ToList()) // must copy because we are removing elements
                        {
                            var tlvDataIdPath = tlvDataIdRef.Value;
                            // A reference is resolved only if its text is a non-empty absolute
                            // path and AutosarXmlSearcher.TryFindElement finds the target, passing
                            // TLV-DATA-ID-DEFINITION-SET as an extra argument. That lookup works
                            // because such sets are still in the tree while the walk runs.
                            if (!string.IsNullOrEmpty(tlvDataIdPath) &&
                                tlvDataIdPath.StartsWith("/") &&
                                AutosarXmlSearcher.TryFindElement(element.Document, tlvDataIdPath, out var foundRef, "TLV-DATA-ID-DEFINITION-SET"))
                            {
                                var tlvDataIdDefs = foundRef.ElementNamed("TLV-DATA-ID-DEFINITIONS");
                                if (tlvDataIdDefs != null)
                                {
                                    // Each child of the set's TLV-DATA-ID-DEFINITIONS is copied,
                                    // so two references to the same set produce two copies. The
                                    // set itself is deleted once the root finishes, so the inline
                                    // list has to own its nodes.
                                    foreach (var tlvDataIdDef in tlvDataIdDefs.Elements())
                                    {
                                        var newDataId = new XElement(tlvDataIdDef); // deep copy to avoid removing the original reference
                                        tlvDataIds.Add(newDataId);
                                    }
                                }
                            }
                            else
                            {
                                // An unresolved reference is reported as a Breaking removal naming
                                // the REFS parent, and it contributes nothing to TLV-DATA-IDS.
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, tlvDataIdRef.Name.LocalName, element.Name.LocalName), tlvDataIdRef));
                                tlvDataIdRef.Remove();
                            }
                        }
                        // The REFS element goes whatever the outcome, and elementRemoved keeps the
                        // walk out of it.
                        element.Remove();
                        elementRemoved = true;
                    }
                    break;
            }

            if (elementRemoved)
            {
                return;
            }

            // ToList fixes the child list first, because a child may remove itself, remove
            // siblings, or insert new ones while it is processed. Children added after this point
            // are not visited by this loop.
            foreach (var subElement in element.Elements().ToList())
            {
                RecurseElements(subElement);
            }

            // Only the call for the document root reaches this point after all descendants are
            // done, so the deferred TLV sets are removed exactly once and after every reference to
            // them has been resolved.
            if (element == element.Document.Root)
            {
                foreach (var deleteWhenFinished in this.deleteWhenFinished)
                {
                    // The message quotes the parent's name, so it is built before Remove clears
                    // the parent link.
                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, deleteWhenFinished.Name.LocalName, deleteWhenFinished.Parent.Name.LocalName), deleteWhenFinished));
                    deleteWhenFinished.Remove();
                }
            }
        }

        /// <summary>
        /// Strips exactly one leading plus sign from the element text. Example: +42 becomes 42 and
        /// ++4 becomes +4. Text without a leading plus, including empty text, records no change.
        /// </summary>
        private void ConvertAr00048PositiveInteger(XElement element)
        {
            if (element.Value.StartsWith("+"))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                element.Value = element.Value.Substring(1);
            }
        }

        /// <summary>
        /// Normalises only the INDEX attribute of a reference. Example: INDEX +2 becomes 2. A
        /// reference without INDEX, or with an INDEX without a leading plus, is left alone, and the
        /// reference path in the element text is never changed.
        /// </summary>
        private void ConvertReference(XElement reference)
        {
            var indexAttribute = reference.AttributeNamed("INDEX");
            if (indexAttribute != null && indexAttribute.Value.StartsWith("+"))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                indexAttribute.Value = indexAttribute.Value.Substring(1);
            }
        }

        /// <summary>
        /// Renames the compare conditions and formulas inside a PARTS element to their
        /// software-cluster names, recursing into nested formulas. A null PARTS returns at once, so
        /// callers may pass the result of ElementNamed directly.
        /// </summary>
        private void ConvertDependencyParts(XElement parts)
        {
            if (parts == null)
                return;
            foreach (var compareCondition in parts.ElementsNamed("SOFTWARE-ACTIVATION-DEPENDENCY-COMPARE-CONDITION"))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                // Namespace.GetName keeps the element in its original namespace while replacing
                // the local name.
                compareCondition.Name = compareCondition.Name.Namespace.GetName("SOFTWARE-CLUSTER-DEPENDENCY-COMPARE-CONDITION");
                var dependencyRef = compareCondition.ElementNamed("SOFTWARE-ACTIVATION-DEPENDENCY-REF");
                // The reference is renamed to SOFTWARE-CLUSTER-REF only when
                // RemoveIfDestValueInArray returns false for the three listed types. The literals
                // are passed as the method's params array, so no field is needed.
                if (dependencyRef != null && !RemoveIfDestValueInArray(dependencyRef, "SOFTWARE-ACTIVATION-DEPENDENCY", "SOFTWARE-CLUSTER-DESIGN", "VEHICLE-PACKAGE"))
                {
                    dependencyRef.Name = dependencyRef.Name.Namespace.GetName("SOFTWARE-CLUSTER-REF");
                }
            }
            foreach (var dependencyFormula in parts.ElementsNamed("SOFTWARE-ACTIVATION-DEPENDENCY-FORMULA"))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                // A formula is renamed and its own PARTS converted in turn. Each call goes one
                // level deeper in a finite tree, so the recursion ends at the deepest formula or
                // at a formula without PARTS.
                dependencyFormula.Name = dependencyFormula.Name.Namespace.GetName("SOFTWARE-CLUSTER-DEPENDENCY-FORMULA");
                ConvertDependencyParts(dependencyFormula.ElementNamed("PARTS"));
            }
        }

        /// <summary>
        /// Shared core of the variation-point checks. It reads the element's content, tests it with
        /// isValidValue and either removes the element with a Breaking message from createMessage
        /// or keeps it and strips the named attributes. It returns true only when the element was
        /// removed, which callers use to stop walking it.
        /// </summary>
        private bool ConvertValueVariationPoint(XElement element, Predicate<string> isValidValue, Func<string, string> createMessage, params string[] attributesToRemove)
        {
            var elementHasBeenRemoved = false;
            // The tested value is the string returned by GetInnerXml, and the same string is
            // quoted in the message if the check fails.
            var v = element.GetInnerXml();
            if (!isValidValue(v))
            {
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(createMessage(v), element));
                element.Remove();
                elementHasBeenRemoved = true;
            }
            else
            {
                // A NonBreaking change is recorded for every valid value, even if none of the
                // listed attributes is present.
                RegisterChange(ChangeType.NonBreaking, null);
                foreach (var attributeName in attributesToRemove)
                {
                    // Each listed attribute name is passed to RemoveAttributesNamed in turn; names
                    // that do not occur are simply passed over.
                    RemoveAttributesNamed(element, attributeName);
                }
            }
            return elementHasBeenRemoved;
        }

        private bool ConvertValueVariationPoint(XElement element, string regEx, params string[] attributesToRemove)
        {
            // Wraps the pattern as ^(pattern)$, and the group makes the anchors apply to every
            // alternative. Example: FREEZE|RESET becomes ^(FREEZE|RESET)$, which rejects FREEZEX;
            // without the group, ^FREEZE|RESET$ would accept it. The message quotes the unwrapped
            // pattern.
            return ConvertValueVariationPoint(element, (v) => new Regex($"^({regEx})$").IsMatch(v), (v) => string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, element.Name.LocalName, element.Parent.Name.LocalName, v, regEx), attributesToRemove);
        }

        private bool ConvertAr00048TimeValueVariationPoint(XElement element)
        {
            // The validity test is delegated to XmlTools.IsXmlDouble, with its parsed value
            // discarded. On success the four common variation attributes BINDING-TIME,
            // BLUEPRINT-VALUE, SD and SHORT-LABEL are removed.
            return ConvertValueVariationPoint(element, v => XmlTools.IsXmlDouble(v, out var _), v => string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotDouble, element.Name.LocalName, element.Parent.Name.LocalName, v),
                "BINDING-TIME", "BLUEPRINT-VALUE", "SD", "SHORT-LABEL");
        }

        private bool ConvertAr00048NameTokenValueVariationPoint(XElement element)
        {
            // The validity test is delegated to XmlTools.IsNmToken, and the failure message
            // reports the value as not being a name token.
            return ConvertValueVariationPoint(element, v => XmlTools.IsNmToken(v), (v) => string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotNmToken, element.Name.LocalName, element.Parent.Name.LocalName, v), "BINDING-TIME", "BLUEPRINT-VALUE", "SD", "SHORT-LABEL");
        }

        private bool ConvertAr00048EnumValueVariationPoint(XElement element, string regEx)
        {
            // Enumeration values also lose BASE and ENUM-TABLE in addition to the four common
            // attributes. The allowed literals come from the caller as one alternation string.
            return ConvertValueVariationPoint(element, regEx, "BINDING-TIME", "BLUEPRINT-VALUE", "SD", "SHORT-LABEL", "BASE", "ENUM-TABLE");
        }
        private void ConvertAr00048BooleanValueVariationPoint(XElement subElement)
        {
            // Returns nothing: boolean variation points are only checked on child elements, whose
            // removal never stops the walk of the parent.
            ConvertValueVariationPoint(subElement, "0|1|true|false", "BINDING-TIME", "BLUEPRINT-VALUE", "SD", "SHORT-LABEL");
        }

        private bool ConvertAr00048IntegerValueVariationPoint(XElement element)
        {
            // The optional sign applies only to the decimal branch. Example: +7, -7, 0x1F, 0b10
            // and 0 pass, while -0x1F, -0 and 09 fail and the element is removed.
            return ConvertValueVariationPoint(element, @"[+\-]?[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*", "BINDING-TIME", "BLUEPRINT-VALUE", "SD", "SHORT-LABEL");
        }

        private bool ConvertAr00048PositiveIntegerValueVariationPoint(XElement element)
        {
            // The same pattern without the sign, so +7 fails here and its element is removed
            // rather than normalised.
            return ConvertValueVariationPoint(element, @"[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*", "BINDING-TIME", "BLUEPRINT-VALUE", "SD", "SHORT-LABEL");
        }
    }
}
