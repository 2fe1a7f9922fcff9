/*
 * Rewrites one element of a parsed AUTOSAR XML tree and then walks its children in pre-order, as
 * one pass of a schema conversion. Each call first drops any element whose local name is in
 * elementNamesToRemove. Otherwise it runs three switches on the local name: the first hands
 * obsolete child names to RemoveElementsNamed, the second removes or renames enumeration values
 * and DEST attributes, and the third renames, wraps or moves containers. Edits are reported
 * through RegisterChange, either as NonBreaking without a message or as Breaking with a warning
 * that points at the affected element. The flag continueRecursion, once true, ends the call before
 * the child loop, because the element was detached or replaced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal partial class ArFileCleaner00052 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Handles one element and, unless it is removed or replaced, every element below it. When
        /// the element's name is listed for removal or its value is rejected, it must have a
        /// parent, because the warning text reads element.Parent before the element is detached.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // An element whose name is in elementNamesToRemove is dropped whole. It is detached
            // with a Breaking warning, and neither the three switches nor the child loop run for
            // it, so nothing below it is converted or reported separately.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The message is built before Remove because Remove clears Parent, and the text
                // names both the element and the parent it had.
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                element.Remove();
            }
            else
            {
                // Despite its name, true means stop: the element has been detached or replaced, so
                // the checks after the second and third switches return before the child loop. The
                // first switch never sets it.
                var continueRecursion = false;

                // First pass: for each listed element name, the names of obsolete children are
                // handed to RemoveElementsNamed. No case here touches continueRecursion, so the
                // element always goes on to the second and third switches.
                switch (element.Name.LocalName)
                {
                    // SESSION-HANDLING is requested only under this props element. The SOME/IP
                    // I-signal props case further down requests SESSION-HANDLING-SR and
                    // TLV-DATA-IDS instead.
                    case "AP-SOMEIP-TRANSFORMATION-PROPS":
                        {
                            RemoveElementsNamed(element, "SESSION-HANDLING");
                            break;
                        }
                    case "AR-PACKAGE":
                        {
                            // For an AR-PACKAGE the removals reach two levels down: the two grant
                            // kinds directly inside each ELEMENTS container, and five property
                            // names inside each ECU-INSTANCE found there. ECU-INSTANCE elements in
                            // nested packages are handled when the recursion reaches their own
                            // AR-PACKAGE.
                            foreach (var elements in element.ElementsNamed("ELEMENTS"))
                            {
                                RemoveElementsNamed(elements, "COM-FIND-SERVICE-GRANT");
                                RemoveElementsNamed(elements, "COM-FIND-SERVICE-GRANT-DESIGN");
                                foreach (var ecuInstance in elements.ElementsNamed("ECU-INSTANCE"))
                                {
                                    RemoveElementsNamed(ecuInstance, "CAN-TP-ADDRESS-REFS");
                                    RemoveElementsNamed(ecuInstance, "DIAGNOSTIC-ADDRESS");
                                    RemoveElementsNamed(ecuInstance, "DIAGNOSTIC-PROPS");
                                    RemoveElementsNamed(ecuInstance, "ECU-INSTANCE-PROPSS");
                                    RemoveElementsNamed(ecuInstance, "TP-ADDRESS-REFS");
                                }
                            }
                            break;
                        }
                    // Both frame-id commands drop MESSAGE-ID in the same way, so the two labels
                    // share one body.
                    case "ASSIGN-FRAME-ID":
                    case "UNASSIGN-FRAME-ID":
                        {
                            RemoveElementsNamed(element, "MESSAGE-ID");
                            break;
                        }
                    case "BSW-SERVICE-DEPENDENCY":
                    case "SWC-SERVICE-DEPENDENCY":
                        {
                            // SERVICE-NEEDS is a container, so the removal is applied to each
                            // container rather than to the dependency itself. Both dependency
                            // kinds are treated alike.
                            foreach (var serviceNeed in element.ElementsNamed("SERVICE-NEEDS"))
                            {
                                RemoveElementsNamed(serviceNeed, "DIAGNOSTIC-RESPONSE-ON-EVENT-NEEDS");
                            }

                            break;
                        }
                    // CAN-NM-CLUSTER and UDP-NM-CLUSTER both request NM-CHANNEL-ACTIVE. The CAN
                    // cluster also requests three wake-up and user-data settings.
                    case "CAN-NM-CLUSTER":
                        {
                            RemoveElementsNamed(element, "NM-CAR-WAKE-UP-FILTER-ENABLED");
                            RemoveElementsNamed(element, "NM-CAR-WAKE-UP-RX-ENABLED");
                            RemoveElementsNamed(element, "NM-CHANNEL-ACTIVE");
                            RemoveElementsNamed(element, "NM-USER-DATA-LENGTH");
                            break;
                        }
                    // Six signal-mapping kinds share one list of four obsolete children. Adding
                    // another kind with the same children only needs another case label.
                    case "CLIENT-SERVER-TO-SIGNAL-GROUP-MAPPING":
                    case "CLIENT-SERVER-TO-SIGNAL-MAPPING":
                    case "SENDER-RECEIVER-COMPOSITE-ELEMENT-TO-SIGNAL-MAPPING":
                    case "SENDER-RECEIVER-TO-SIGNAL-GROUP-MAPPING":
                    case "SENDER-RECEIVER-TO-SIGNAL-MAPPING":
                    case "TRIGGER-TO-SIGNAL-MAPPING":
                        {
                            RemoveElementsNamed(element, "COMMUNICATION-DIRECTION");
                            RemoveElementsNamed(element, "EVENT-GROUP-REFS");
                            RemoveElementsNamed(element, "EVENT-HANDLER-REFS");
                            RemoveElementsNamed(element, "SERVICE-INSTANCE-REFS");
                            break;
                        }
                    case "CONSUMED-EVENT-GROUP":
                        {
                            RemoveElementsNamed(element, "INSTANCE-IDENTIFIER");
                            break;
                        }
                    case "DATA-PROTOTYPE-TRANSFORMATION-PROPS":
                        {
                            RemoveElementsNamed(element, "DATA-PROTOTYPE-REF");
                            break;
                        }
                    case "DATA-TYPE-MAPPING":
                        {
                            RemoveElementsNamed(element, "PREVIOUS-EXECUTABLE-VERSION");
                            break;
                        }
                    case "DIAGNOSTIC-ACCESS-PERMISSION":
                        {
                            RemoveElementsNamed(element, "AUTHENTICATION-ROLE-REFS");
                            break;
                        }
                    // Six authentication-related diagnostic elements share a single removal of
                    // AUTHENTICATION-TIMEOUT.
                    case "DIAGNOSTIC-AUTH-TRANSMIT-CERTIFICATE":
                    case "DIAGNOSTIC-AUTHENTICATION-CONFIGURATION":
                    case "DIAGNOSTIC-DE-AUTHENTICATION":
                    case "DIAGNOSTIC-PROOF-OF-OWNERSHIP":
                    case "DIAGNOSTIC-VERIFY-CERTIFICATE-BIDIRECTIONAL":
                    case "DIAGNOSTIC-VERIFY-CERTIFICATE-UNIDIRECTIONAL":
                        {
                            RemoveElementsNamed(element, "AUTHENTICATION-TIMEOUT");
                            break;
                        }
                    // Every service class listed here requests the same two access-permission
                    // children. DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS requests these two in its own
                    // case further down, together with two more names.
                    case "DIAGNOSTIC-AUTHENTICATION-CLASS":
                    case "DIAGNOSTIC-CLEAR-DIAGNOSTIC-INFORMATION-CLASS":
                    case "DIAGNOSTIC-CLEAR-RESET-EMISSION-RELATED-INFO-CLASS":
                    case "DIAGNOSTIC-COM-CONTROL-CLASS":
                    case "DIAGNOSTIC-CONTROL-DTC-SETTING-CLASS":
                    case "DIAGNOSTIC-CUSTOM-SERVICE-CLASS":
                    case "DIAGNOSTIC-DATA-TRANSFER-CLASS":
                    case "DIAGNOSTIC-DYNAMICALLY-DEFINE-DATA-IDENTIFIER-CLASS":
                    case "DIAGNOSTIC-ECU-RESET-CLASS":
                    case "DIAGNOSTIC-IO-CONTROL-CLASS":
                    case "DIAGNOSTIC-READ-DATA-BY-IDENTIFIER-CLASS":
                    case "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID-CLASS":
                    case "DIAGNOSTIC-READ-DTC-INFORMATION-CLASS":
                    case "DIAGNOSTIC-READ-MEMORY-BY-ADDRESS-CLASS":
                    case "DIAGNOSTIC-READ-SCALING-DATA-BY-IDENTIFIER-CLASS":
                    case "DIAGNOSTIC-REQUEST-CONTROL-OF-ON-BOARD-DEVICE-CLASS":
                    case "DIAGNOSTIC-REQUEST-CURRENT-POWERTRAIN-DATA-CLASS":
                    case "DIAGNOSTIC-REQUEST-DOWNLOAD-CLASS":
                    case "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-CLASS":
                    case "DIAGNOSTIC-REQUEST-EMISSION-RELATED-DTC-PERMANENT-STATUS-CLASS":
                    case "DIAGNOSTIC-REQUEST-FILE-TRANSFER-CLASS":
                    case "DIAGNOSTIC-REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS":
                    case "DIAGNOSTIC-REQUEST-POWERTRAIN-FREEZE-FRAME-DATA-CLASS":
                    case "DIAGNOSTIC-REQUEST-UPLOAD-CLASS":
                    case "DIAGNOSTIC-REQUEST-VEHICLE-INFO-CLASS":
                    case "DIAGNOSTIC-ROUTINE-CONTROL-CLASS":
                    case "DIAGNOSTIC-SECURITY-ACCESS-CLASS":
                    case "DIAGNOSTIC-SESSION-CONTROL-CLASS":
                    case "DIAGNOSTIC-TRANSFER-EXIT-CLASS":
                    case "DIAGNOSTIC-WRITE-DATA-BY-IDENTIFIER-CLASS":
                    case "DIAGNOSTIC-WRITE-MEMORY-BY-ADDRESS-CLASS":
                        {
                            RemoveElementsNamed(element, "ACCESS-PERMISSION-REF");
                            RemoveElementsNamed(element, "ACCESS-PERMISSION-VALIDITY");
                            break;
                        }
                    // Twelve direct properties are requested here, plus one nested kind inside
                    // each DIAGNOSTIC-ADDRESSES container. MEMORY-ENTRY-STORAGE-TRIGGER is also
                    // examined in the second switch for this element, so that switch only sees
                    // what survives the request made here.
                    case "DIAGNOSTIC-COMMON-PROPS-CONDITIONAL":
                        {
                            RemoveElementsNamed(element, "AGING-REQUIRES-TESTED-CYCLE");
                            RemoveElementsNamed(element, "CLEAR-DTC-LIMITATION");
                            RemoveElementsNamed(element, "DTC-STATUS-AVAILABILITY-MASK");
                            RemoveElementsNamed(element, "ENVIRONMENT-DATA-CAPTURE");
                            RemoveElementsNamed(element, "EVENT-DISPLACEMENT-STRATEGY");
                            RemoveElementsNamed(element, "MAX-NUMBER-OF-EVENT-ENTRIES");
                            RemoveElementsNamed(element, "MEMORY-ENTRY-STORAGE-TRIGGER");
                            RemoveElementsNamed(element, "SECURITY-DELAY-TIME-ON-BOOT");
                            RemoveElementsNamed(element, "STATUS-BIT-HANDLING-TEST-FAILED-SINCE-LAST-CLEAR");
                            RemoveElementsNamed(element, "STATUS-BIT-STORAGE-TEST-FAILED");
                            RemoveElementsNamed(element, "TYPE-OF-DTC-SUPPORTED");
                            RemoveElementsNamed(element, "TYPE-OF-FREEZE-FRAME-RECORD-NUMERATION");
                            // DIAGNOSTIC-ADDRESSES is a list container, so the DoIP address kind
                            // is requested inside each such container, not on the props element.
                            foreach (var diagAddresses in element.ElementsNamed("DIAGNOSTIC-ADDRESSES"))
                            {
                                RemoveElementsNamed(diagAddresses, "SOFTWARE-CLUSTER-DOIP-DIAGNOSTIC-ADDRESS");
                            }

                            break;
                        }
                    case "DIAGNOSTIC-CONTRIBUTION-SET":
                        {
                            RemoveElementsNamed(element, "ECU-INSTANCE-REFS");
                            break;
                        }
                    // Both elements drop DATA-IDENTIFIER-REF. No other handling applies to them in
                    // the later switches.
                    case "DIAGNOSTIC-DATA-CHANGE-TRIGGER":
                    case "DIAGNOSTIC-READ-DATA-BY-PERIODIC-ID":
                        {
                            RemoveElementsNamed(element, "DATA-IDENTIFIER-REF");
                            break;
                        }
                    // DTC-STATUS-AVAILABILITY-MASK is requested here and under
                    // DIAGNOSTIC-COMMON-PROPS-CONDITIONAL alike.
                    case "DIAGNOSTIC-ECU-INSTANCE-PROPS":
                        {
                            RemoveElementsNamed(element, "DTC-STATUS-AVAILABILITY-MASK");
                            RemoveElementsNamed(element, "SEND-RESP-PEND-ON-TRANS-TO-BOOT");
                            break;
                        }
                    // DIAGNOSTIC-EVENT also has a case in the third switch, which renames
                    // CLEAR-EVENT-BEHAVIOR after these two requests have run.
                    case "DIAGNOSTIC-EVENT":
                        {
                            RemoveElementsNamed(element, "AGING-ALLOWED");
                            RemoveElementsNamed(element, "EVENT-FAILURE-CYCLE-COUNTER-THRESHOLD");
                            break;
                        }
                    case "DIAGNOSTIC-EVENT-INFO-NEEDS":
                        {
                            RemoveElementsNamed(element, "DTC-KIND");
                            break;
                        }
                    // DTC-KIND is requested under both the event-info needs and the event needs.
                    // The latter also requests four number and reporting settings.
                    case "DIAGNOSTIC-EVENT-NEEDS":
                        {
                            RemoveElementsNamed(element, "CONSIDER-PTO-STATUS");
                            RemoveElementsNamed(element, "DTC-KIND");
                            RemoveElementsNamed(element, "OBD-DTC-NUMBER");
                            RemoveElementsNamed(element, "REPORT-BEHAVIOR");
                            RemoveElementsNamed(element, "UDS-DTC-NUMBER");
                            break;
                        }
                    case "DIAGNOSTIC-EVENT-WINDOW":
                        {
                            RemoveElementsNamed(element, "STORAGE-STATE-EVALUATION");
                            break;
                        }
                    case "DIAGNOSTIC-EXTERNAL-AUTHENTICATION-PORT-MAPPING":
                        {
                            RemoveElementsNamed(element, "DIAGNOSTIC-AUTHENTICATION-REF");
                            break;
                        }
                    // BASE-REF is requested one level down, inside each
                    // MAPPED-SWC-SERVICE-DEPENDENCY-IREF, not on the mapping itself.
                    case "DIAGNOSTIC-FIM-FUNCTION-MAPPING":
                        {
                            foreach (var dependencyIref in element.ElementsNamed("MAPPED-SWC-SERVICE-DEPENDENCY-IREF"))
                            {
                                RemoveElementsNamed(dependencyIref, "BASE-REF");
                            }
                            break;
                        }
                    // Both needs kinds request DID-NUMBER. DIAGNOSTIC-ROUTINE-NEEDS requests
                    // RID-NUMBER in its own case below.
                    case "DIAGNOSTIC-IO-CONTROL-NEEDS":
                    case "DIAGNOSTIC-VALUE-NEEDS":
                        {
                            RemoveElementsNamed(element, "DID-NUMBER");
                            break;
                        }
                    // DIAGNOSTIC-OPERATION-CYCLE is handled again in the second switch. There, its
                    // TYPE child is checked against a set of dropped values.
                    case "DIAGNOSTIC-OPERATION-CYCLE":
                        {
                            RemoveElementsNamed(element, "AUTOMATIC-END");
                            RemoveElementsNamed(element, "CYCLE-STATUS-STORAGE");
                            break;
                        }
                    case "DIAGNOSTIC-OPERATION-CYCLE-NEEDS":
                        {
                            RemoveElementsNamed(element, "OPERATION-CYCLE-AUTOMATIC-END");
                            RemoveElementsNamed(element, "OPERATION-CYCLE-AUTOSTART");
                            break;
                        }
                    case "DIAGNOSTIC-RESPONSE-ON-EVENT":
                        {
                            RemoveElementsNamed(element, "EVENTS");
                            RemoveElementsNamed(element, "STORE-EVENT-SUPPORT");
                            break;
                        }
                    // Besides the two access-permission children shared with the service classes
                    // above, this class requests INTER-MESSAGE-TIME and STORE-EVENT-SUPPORT.
                    // DIAGNOSTIC-RESPONSE-ON-EVENT requests STORE-EVENT-SUPPORT as well.
                    case "DIAGNOSTIC-RESPONSE-ON-EVENT-CLASS":
                        {
                            RemoveElementsNamed(element, "ACCESS-PERMISSION-REF");
                            RemoveElementsNamed(element, "ACCESS-PERMISSION-VALIDITY");
                            RemoveElementsNamed(element, "INTER-MESSAGE-TIME");
                            RemoveElementsNamed(element, "STORE-EVENT-SUPPORT");
                            break;
                        }
                    case "DIAGNOSTIC-ROUTINE-NEEDS":
                        {
                            RemoveElementsNamed(element, "RID-NUMBER");
                            break;
                        }
                    case "DIAGNOSTIC-TROUBLE-CODE-OBD":
                        {
                            RemoveElementsNamed(element, "OBD-DTC-VALUE-3-BYTE");
                            break;
                        }
                    // This element gets a larger restructuring in the third switch. These three
                    // children are requested before that starts.
                    case "DIAGNOSTIC-TROUBLE-CODE-PROPS":
                        {
                            RemoveElementsNamed(element, "AGING-ALLOWED");
                            RemoveElementsNamed(element, "ENVIRONMENT-CAPTURE-TO-REPORTING");
                            RemoveElementsNamed(element, "FDC-THRESHOLD-STORAGE-VALUE");
                            break;
                        }
                    case "DLT-CONFIG":
                        {
                            RemoveElementsNamed(element, "DLT-ECU-ID");
                            break;
                        }
                    // Five identification and description children of a log channel are requested
                    // together. DLT-CONFIG requests only its DLT-ECU-ID.
                    case "DLT-LOG-CHANNEL":
                        {
                            RemoveElementsNamed(element, "APPLICATION-DESCRIPTION");
                            RemoveElementsNamed(element, "APPLICATION-ID");
                            RemoveElementsNamed(element, "CONTEXT-DESCRIPTION");
                            RemoveElementsNamed(element, "CONTEXT-ID");
                            RemoveElementsNamed(element, "SESSION-ID");
                            break;
                        }
                    case "DLT-MESSAGE-COLLECTION-SET":
                        {
                            RemoveElementsNamed(element, "DLT-MESSAGES");
                            break;
                        }
                    case "DTC-STATUS-CHANGE-NOTIFICATION-NEEDS":
                        {
                            RemoveElementsNamed(element, "DTC-FORMAT-TYPE");
                            break;
                        }
                    // ETHERNET-COMMUNICATION-CONNECTOR is also restructured in the third switch,
                    // whose anchor lists include NETWORK-ENDPOINT-REFS. That child is handed to
                    // RemoveElementsNamed here first, so whether it can still act as an anchor
                    // depends on that call.
                    case "ETHERNET-COMMUNICATION-CONNECTOR":
                        {
                            RemoveElementsNamed(element, "NETWORK-ENDPOINT-REFS");
                            RemoveElementsNamed(element, "PNC-FILTER-DATA-MASK");
                            break;
                        }
                    case "ETHERNET-COMMUNICATION-CONTROLLER-CONDITIONAL":
                        {
                            RemoveElementsNamed(element, "MAXIMUM-TRANSMISSION-UNIT");
                            break;
                        }
                    case "EVENT-HANDLER":
                        {
                            RemoveElementsNamed(element, "APPLICATION-ENDPOINT-REF");
                            break;
                        }
                    case "FIREWALL-RULE-PROPS":
                        {
                            RemoveElementsNamed(element, "MATCHING-RULE-REFS");
                            break;
                        }
                    // FLEXRAY-AR-TP-CHANNEL shares FLOW-CONTROL-PDU-REF with the connection case
                    // below, and shares MAX-FR-IF and TIME-FR-IF with the connection-control case.
                    case "FLEXRAY-AR-TP-CHANNEL":
                        {
                            RemoveElementsNamed(element, "FLOW-CONTROL-PDU-REF");
                            RemoveElementsNamed(element, "MAX-FR-IF");
                            RemoveElementsNamed(element, "PDU-POOLS");
                            RemoveElementsNamed(element, "TIME-BUFFER");
                            RemoveElementsNamed(element, "TIME-FR-IF");
                            RemoveElementsNamed(element, "TRANSMIT-CANCELLATION");
                            break;
                        }
                    case "FLEXRAY-AR-TP-CONNECTION":
                        {
                            RemoveElementsNamed(element, "FLOW-CONTROL-PDU-REF");
                            RemoveElementsNamed(element, "TRANSMIT-PDU-REFS");
                            break;
                        }
                    case "FLEXRAY-COMMUNICATION-CONNECTOR":
                        {
                            RemoveElementsNamed(element, "PNC-FILTER-DATA-MASK");
                            break;
                        }
                    case "FLEXRAY-NM-CLUSTER":
                        {
                            RemoveElementsNamed(element, "NM-MESSAGE-TIMEOUT-TIME");
                            break;
                        }
                    // Seven timing and buffer settings of a FlexRay connection control are
                    // requested. MAX-FR-IF and TIME-FR-IF also appear under the AR TP channel.
                    case "FLEXRAY-TP-CONNECTION-CONTROL":
                        {
                            RemoveElementsNamed(element, "MAX-AR");
                            RemoveElementsNamed(element, "MAX-AS");
                            RemoveElementsNamed(element, "MAX-BUFFER-SIZE");
                            RemoveElementsNamed(element, "MAX-FR-IF");
                            RemoveElementsNamed(element, "TIME-FR-IF");
                            RemoveElementsNamed(element, "TIMEOUT-BR");
                            RemoveElementsNamed(element, "TIMEOUT-CS");
                            break;
                        }
                    case "FLEXRAY-TP-ECU":
                        {
                            RemoveElementsNamed(element, "TRANSMIT-CANCELLATION");
                            break;
                        }
                    case "FORMAL-BLUEPRINT-CONDITION":
                        {
                            RemoveElementsNamed(element, "ECUC-QUERY-REF");
                            break;
                        }
                    // FT and MAP lose an attribute rather than a child element, through
                    // RemoveAttributesNamed.
                    case "FT":
                        {
                            RemoveAttributesNamed(element, "L");
                            break;
                        }
                    // The third switch uses COMMUNICATION-CLUSTER-REFS, FOLLOW-UP-TIMEOUT-VALUE
                    // and GLOBAL-TIME-PDU-REF of this same element as insertion anchors. These
                    // removal requests run before that.
                    case "GLOBAL-TIME-DOMAIN":
                        {
                            RemoveElementsNamed(element, "COMMUNICATION-CLUSTER-REFS");
                            RemoveElementsNamed(element, "FOLLOW-UP-TIMEOUT-VALUE");
                            RemoveElementsNamed(element, "GLOBAL-TIME-PDU-REF");
                            RemoveElementsNamed(element, "SYNC-LOSS-THRESHOLD");
                            break;
                        }
                    // Counter and replication lists of an I-signal I-PDU are requested.
                    // SIGNAL-I-PDU-REPLICATION requests REPLICA-PDUS-REFS in its own case below.
                    case "I-SIGNAL-I-PDU":
                        {
                            RemoveElementsNamed(element, "PDU-COUNTERS");
                            RemoveElementsNamed(element, "PDU-REPLICATIONS");
                            break;
                        }
                    case "IP-SEC-RULE":
                        {
                            RemoveElementsNamed(element, "IKE-AUTHENTICATION-METHOD");
                            break;
                        }
                    // J-1939-TP-CONNECTION requests TP-SDU-REFS here. The second switch then
                    // examines the TP-SDU-REF entries that remain inside any TP-SDU-REFS
                    // container.
                    case "J-1939-TP-CONNECTION":
                        {
                            RemoveElementsNamed(element, "DIRECT-PDU-REF");
                            RemoveElementsNamed(element, "TP-SDU-REFS");
                            break;
                        }
                    // J-1939-TP-PG reaches the second switch too, which examines its direct
                    // TP-SDU-REF children after the request made here.
                    case "J-1939-TP-PG":
                        {
                            RemoveElementsNamed(element, "TP-SDU-REF");
                            break;
                        }
                    case "LIN-TP-CONNECTION":
                        {
                            RemoveElementsNamed(element, "DROP-NOT-REQUESTED-NAD");
                            RemoveElementsNamed(element, "MAX-NUMBER-OF-RESP-PENDING-FRAMES");
                            RemoveElementsNamed(element, "P-2-MAX");
                            RemoveElementsNamed(element, "P-2-TIMING");
                            break;
                        }
                    case "MAP":
                        {
                            RemoveAttributesNamed(element, "STYLE");
                            break;
                        }
                    // All three instance-ref kinds request BASE-REF. A
                    // MAPPED-SWC-SERVICE-DEPENDENCY-IREF renamed by the
                    // DIAGNOSTIC-SERVICE-SW-MAPPING case is visited later as a child under its new
                    // name and lands here.
                    case "MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF":
                    case "OPERATION-ARGUMENT-INSTANCE-IREF":
                    case "SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF":
                        {
                            RemoveElementsNamed(element, "BASE-REF");
                            break;
                        }
                    case "MEMORY-SECTION":
                        {
                            RemoveElementsNamed(element, "MEM-CLASS-SYMBOL");
                            break;
                        }
                    // Five NM feature switches of an NM-ECU are requested in one step.
                    case "NM-ECU":
                        {
                            RemoveElementsNamed(element, "NM-MULTIPLE-CHANNELS-ENABLED");
                            RemoveElementsNamed(element, "NM-NODE-DETECTION-ENABLED");
                            RemoveElementsNamed(element, "NM-NODE-ID-ENABLED");
                            RemoveElementsNamed(element, "NM-PASSIVE-MODE-ENABLED");
                            RemoveElementsNamed(element, "NM-REPEAT-MSG-IND-ENABLED");
                            break;
                        }
                    case "OBD-CONTROL-SERVICE-NEEDS":
                        {
                            RemoveElementsNamed(element, "TEST-ID");
                            break;
                        }
                    // The OBD info and PID needs both request DATA-LENGTH. The control and monitor
                    // needs both request TEST-ID.
                    case "OBD-INFO-SERVICE-NEEDS":
                        {
                            RemoveElementsNamed(element, "DATA-LENGTH");
                            RemoveElementsNamed(element, "INFO-TYPE");
                            break;
                        }
                    case "OBD-MONITOR-SERVICE-NEEDS":
                        {
                            RemoveElementsNamed(element, "ON-BOARD-MONITOR-ID");
                            RemoveElementsNamed(element, "TEST-ID");
                            break;
                        }
                    case "OBD-PID-SERVICE-NEEDS":
                        {
                            RemoveElementsNamed(element, "DATA-LENGTH");
                            RemoveElementsNamed(element, "PARAMETER-ID");
                            RemoveElementsNamed(element, "STANDARD");
                            break;
                        }
                    case "OBD-RATIO-SERVICE-NEEDS":
                        {
                            RemoveElementsNamed(element, "DENOMINATOR-GROUP");
                            RemoveElementsNamed(element, "IUMPR-GROUP");
                            RemoveElementsNamed(element, "USED-SECONDARY-FID-REFS");
                            break;
                        }
                    // REFERENCE-BASE requests IS-GLOBAL here. In the third switch it is then
                    // reworked around BASE-IS-THIS-PACKAGE.
                    case "REFERENCE-BASE":
                        {
                            RemoveElementsNamed(element, "IS-GLOBAL");
                            break;
                        }
                    case "SECURE-COMMUNICATION-AUTHENTICATION-PROPS":
                        {
                            RemoveElementsNamed(element, "AUTH-ALGORITHM");
                            break;
                        }
                    // SECURE-COMMUNICATION-PROPS requests AUTH-ALGORITHM, as the authentication
                    // props above do, plus six length and freshness settings.
                    case "SECURE-COMMUNICATION-PROPS":
                        {
                            RemoveElementsNamed(element, "AUTH-ALGORITHM");
                            RemoveElementsNamed(element, "AUTH-INFO-TX-LENGTH");
                            RemoveElementsNamed(element, "FRESHNESS-COUNTER-SYNC-ATTEMPTS");
                            RemoveElementsNamed(element, "FRESHNESS-TIMESTAMP-TIME-PERIOD-FACTOR");
                            RemoveElementsNamed(element, "FRESHNESS-VALUE-LENGTH");
                            RemoveElementsNamed(element, "FRESHNESS-VALUE-TX-LENGTH");
                            RemoveElementsNamed(element, "USE-FRESHNESS-TIMESTAMP");
                            break;
                        }
                    case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                        {
                            RemoveElementsNamed(element, "METHOD-MAPPINGS");
                            break;
                        }
                    // All four getter and setter signal refs of the field mapping are requested
                    // together.
                    case "SIGNAL-BASED-FIELD-TO-I-SIGNAL-TRIGGERING-MAPPING":
                        {
                            RemoveElementsNamed(element, "GETTER-CALL-SIGNAL-REF");
                            RemoveElementsNamed(element, "GETTER-RETURN-SIGNAL-REF");
                            RemoveElementsNamed(element, "SETTER-CALL-SIGNAL-REF");
                            RemoveElementsNamed(element, "SETTER-RETURN-SIGNAL-REF");
                            break;
                        }
                    case "SIGNAL-I-PDU-REPLICATION":
                        {
                            RemoveElementsNamed(element, "REPLICA-PDUS-REFS");
                            break;
                        }
                    // Ten children of a socket connection are requested. The second switch then
                    // examines the DEST of any DO-IP-SOURCE-ADDRESS-REF and
                    // DO-IP-TARGET-ADDRESS-REF still present.
                    case "SOCKET-CONNECTION":
                        {
                            RemoveElementsNamed(element, "ALLOWED-I-PV-6-EXT-HEADERS-REF");
                            RemoveElementsNamed(element, "ALLOWED-TCP-OPTIONS-REF");
                            RemoveElementsNamed(element, "AUTOSAR-CONNECTOR");
                            RemoveElementsNamed(element, "DO-IP-SOURCE-ADDRESS-REF");
                            RemoveElementsNamed(element, "DO-IP-TARGET-ADDRESS-REF");
                            RemoveElementsNamed(element, "IDENT");
                            RemoveElementsNamed(element, "LOCAL-PORT-REF");
                            RemoveElementsNamed(element, "N-PDU-REF");
                            RemoveElementsNamed(element, "REMOTE-PORT-REF");
                            RemoveElementsNamed(element, "SOCKET-PROTOCOL");
                            break;
                        }
                    case "SOCKET-CONNECTION-IPDU-IDENTIFIER":
                        {
                            RemoveElementsNamed(element, "PDU-REF");
                            break;
                        }
                    case "SOFTWARE-CLUSTER-DESIGN":
                        {
                            RemoveElementsNamed(element, "REQUIRED-PACKAGE-ELEMENT-REFS");
                            break;
                        }
                    // Both child names are used exactly as written here.
                    case "SOFTWARE-CLUSTER-DIAGNOSTIC-DEPLOYMENT-PROPS":
                        {
                            RemoveElementsNamed(element, "DIAGNOSTIC-ADDRESSS");
                            RemoveElementsNamed(element, "EXTERNAL-AUTHENTICATIONS");
                            break;
                        }
                    case "SOMEIP-TP-CONNECTION":
                        {
                            RemoveElementsNamed(element, "SEPARATION-TIME");
                            break;
                        }
                    // The third switch builds IMPLEMENTS-LEGACY-STRING-SERIALIZATION and renames
                    // TLV-DATA-ID-0-REFS on this same element. TLV-DATA-IDS and
                    // SESSION-HANDLING-SR are requested before that.
                    case "SOMEIP-TRANSFORMATION-I-SIGNAL-PROPS-CONDITIONAL":
                        {
                            RemoveElementsNamed(element, "TLV-DATA-IDS");
                            RemoveElementsNamed(element, "SESSION-HANDLING-SR");
                            break;
                        }
                    // SW-CALPRM-AXIS requests BASE-TYPE-REF here. The second switch then checks
                    // and rewrites the value of its CATEGORY child.
                    case "SW-CALPRM-AXIS":
                        {
                            RemoveElementsNamed(element, "BASE-TYPE-REF");
                            break;
                        }
                    case "SW-DATA-DEF-PROPS-CONDITIONAL":
                        {
                            RemoveElementsNamed(element, "MC-FUNCTION");
                            break;
                        }
                    // SW-RECORD-LAYOUT-V requests CATEGORY outright. Axis elements keep their
                    // CATEGORY and have its value checked in the second switch.
                    case "SW-RECORD-LAYOUT-V":
                        {
                            RemoveElementsNamed(element, "CATEGORY");
                            break;
                        }
                    case "SWC-INTERNAL-BEHAVIOR":
                        {
                            RemoveElementsNamed(element, "HANDLE-TERMINATION-AND-RESTART");
                            break;
                        }
                    case "SWC-TIMING":
                        {
                            RemoveElementsNamed(element, "COMPONENT-REF");
                            break;
                        }
                    case "TD-EVENT-FRAME-ETHERNET":
                        {
                            RemoveElementsNamed(element, "SOCKET-CONNECTION-BUNDLE-REF");
                            break;
                        }
                    case "TLS-CRYPTO-CIPHER-SUITE":
                        {
                            RemoveElementsNamed(element, "PRE-SHARED-KEY-REF");
                            break;
                        }
                    case "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING":
                        {
                            RemoveElementsNamed(element, "METHOD-REFS");
                            break;
                        }
                    case "TRANSFORMER-HARD-ERROR-EVENT":
                        {
                            RemoveElementsNamed(element, "TRIGGER-IREF");
                            break;
                        }
                    case "UDP-NM-CLUSTER":
                        {
                            RemoveElementsNamed(element, "NM-CHANNEL-ACTIVE");
                            break;
                        }
                    // Elements that have no obsolete children fall through unchanged.
                    default:
                        {
                            break;
                        }
                }

                // Second pass: enumeration values and DEST attributes. A value found in one of the
                // removed_* sets drops the element, or the matching child for container elements,
                // with a Breaking warning. A few other values are renamed in place with a
                // NonBreaking change.
                switch (element.Name.LocalName)
                {
                    case "ACCESS-PERMISSION-VALIDITY":
                        {
                            // Common pattern: a rejected value detaches the element and sets
                            // continueRecursion. The check that follows then leaves the case, so
                            // the rename below is never tried on a detached element. Example:
                            // "ACCES-PERRMISSION-SERVICE-CLASS" is not in the set, so it is kept
                            // and rewritten to "ACCESS-PERMISSION-SERVICE-CLASS".
                            if (removed_DIAGNOSTIC_ACCESS_PERMISSION_VALIDITY_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }

                            if (element.Value == "ACCES-PERRMISSION-SERVICE-CLASS")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "ACCESS-PERMISSION-SERVICE-CLASS";
                            }
                            break;
                        }
                    case "ACL-OBJECT-CLASS":
                    case "GLOBAL-ELEMENT":
                        {
                            // TRACE-REFERRABLE is dropped when it appears as element text here.
                            // Where it appears as a DEST attribute further down, it is mapped to
                            // REFERRABLE instead.
                            if (Enumerable.Contains(removed_REFERRABLE__SUBTYPES_ENUM, element.Value) || element.Value == "TRACE-REFERRABLE")
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }
                            // As element text, ECUC-SYMBOLIC-NAME-REFERENCE-DEF becomes
                            // ECUC-REFERENCE-DEF and ETHERNET-FRAME becomes
                            // ABSTRACT-ETHERNET-FRAME. DEST attributes further down map the same
                            // values to ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF and
                            // GENERIC-ETHERNET-FRAME.
                            if (element.Value == "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "ECUC-REFERENCE-DEF";
                            }

                            // The two ifs test different values, and neither new value matches the
                            // other test, so at most one rewrite applies.
                            if (element.Value == "ETHERNET-FRAME")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "ABSTRACT-ETHERNET-FRAME";
                            }
                            break;
                        }
                    case "ACL-OBJECT-SET":
                        {
                            // Each OBJECT-REF is reached through its OBJECT-REFS container. A ref
                            // for which RemoveIfDestValueInArray returns true is skipped; the
                            // others have their DEST rewritten. The set itself is kept, so
                            // continueRecursion stays false and its children are still visited.
                            foreach (var objectRefs in element.ElementsNamed("OBJECT-REFS"))
                            {
                                foreach (var objectRef in objectRefs.ElementsNamed("OBJECT-REF"))
                                {
                                    if (RemoveIfDestValueInArray(objectRef, removed_REFERRABLE__SUBTYPES_ENUM))
                                    {
                                        continue;
                                    }

                                    var destValue = objectRef.AttributeNamed("DEST");
                                    // DEST may be missing, hence the null checks. The three tests
                                    // are separate ifs, but no rewritten value matches a later
                                    // test, so each ref changes at most once. For example,
                                    // TRACE-REFERRABLE becomes REFERRABLE and passes the next two
                                    // tests unchanged.
                                    if (destValue != null && destValue.Value == "TRACE-REFERRABLE")
                                    {
                                        RegisterChange(ChangeType.NonBreaking, null);
                                        destValue.Value = "REFERRABLE";
                                    }

                                    if (destValue != null && destValue.Value == "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                                    {
                                        RegisterChange(ChangeType.NonBreaking, null);
                                        destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                                    }

                                    if (destValue != null && destValue.Value == "ETHERNET-FRAME")
                                    {
                                        RegisterChange(ChangeType.NonBreaking, null);
                                        destValue.Value = "GENERIC-ETHERNET-FRAME";
                                    }
                                }
                            }
                            break;
                        }
                    case "AFFECTED-REF":
                        {
                            // For refs whose own DEST is examined, the result of
                            // RemoveIfDestValueInArray becomes continueRecursion directly. A true
                            // result therefore skips the DEST rewrite below and stops the
                            // recursion into the ref.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_ECUC_COMMON_ATTRIBUTES__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            var destValue = element.AttributeNamed("DEST");
                            // Any DEST other than ECUC-SYMBOLIC-NAME-REFERENCE-DEF, or no DEST at
                            // all, leaves the ref unchanged.
                            if (destValue == null || destValue.Value != "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                            {
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                            break;
                        }
                    case "ALIAS-NAME-ASSIGNMENT":
                    case "DOCUMENTATION-CONTEXT":
                        {
                            // IDENTIFIABLE-REF children that pass the subtype check have their
                            // DEST mapped by MapIdentifiableSubtypesEnumValueForDestAttribute.
                            // ARTIFACT-LOCATOR and ELEMENT-REFS do the same for their own child
                            // names, and SOURCE-ELEMENT-REF does it for itself.
                            foreach (XElement child in element.ElementsNamed("IDENTIFIABLE-REF"))
                            {
                                if (!RemoveIfDestValueInArray(child, removed_IDENTIFIABLE__SUBTYPES_ENUM))
                                {
                                    MapIdentifiableSubtypesEnumValueForDestAttribute(child);
                                }
                            }
                            break;
                        }
                    case "ARTIFACT-LOCATOR":
                        {
                            foreach (XElement child in element.ElementsNamed("REPRESENTED-MODEL-ELEMENT-REF"))
                            {
                                if (!RemoveIfDestValueInArray(child, removed_IDENTIFIABLE__SUBTYPES_ENUM))
                                {
                                    MapIdentifiableSubtypesEnumValueForDestAttribute(child);
                                }
                            }
                            break;
                        }
                    case "AUDIENCE":
                        {
                            // Same remove-then-rename pattern as ACCESS-PERMISSION-VALIDITY. A
                            // surviving "AFTERMAKET" is rewritten to "AFTERMARKET".
                            if (removed_DIAGNOSTIC_AUDIENCE_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }

                            if (element.Value == "AFTERMAKET")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "AFTERMARKET";
                            }
                            break;
                        }
                    case "CAN-FRAME-TRIGGERING":
                    case "ETHERNET-FRAME-TRIGGERING":
                    case "FLEXRAY-FRAME-TRIGGERING":
                    case "LIN-FRAME-TRIGGERING":
                    case "TD-EVENT-FRAME":
                        {
                            foreach (var frameRef in element.ElementsNamed("FRAME-REF"))
                            {
                                // A removed FRAME-REF is skipped without touching
                                // continueRecursion. Only the children are removed
                                // here, never the triggering element itself.
                                if (RemoveIfDestValueInArray(frameRef, removed_FRAME__SUBTYPES_ENUM))
                                {
                                    continue;
                                }

                                // A surviving FRAME-REF with DEST ETHERNET-FRAME is pointed at
                                // GENERIC-ETHERNET-FRAME. This matches the rename of
                                // ETHERNET-FRAME elements themselves in the third switch.
                                var destValue = frameRef.AttributeNamed("DEST");
                                if (destValue != null && destValue.Value == "ETHERNET-FRAME")
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    destValue.Value = "GENERIC-ETHERNET-FRAME";
                                }
                            }
                            break;
                        }
                    case "CAN-TP-CONNECTION":
                    case "J-1939-TP-PG":
                        {
                            // The boolean result is ignored. Dropping a TP-SDU-REF does not affect
                            // the connection or the PG, whose remaining children are still
                            // visited.
                            foreach (var destValue in element.ElementsNamed("TP-SDU-REF"))
                            {
                                RemoveIfDestValueInArray(destValue, removed_I_PDU__SUBTYPES_ENUM);
                            }
                            break;
                        }
                    case "CODE-DESCRIPTORS":
                        {
                            // The check sits three levels down, under CODE and
                            // CALLBACK-HEADER-REFS. Only the innermost CALLBACK-HEADER-REF
                            // elements are examined, and they are checked against
                            // removed_SERVICE_NEEDS__SUBTYPES_ENUM.
                            foreach (var code in element.ElementsNamed("CODE"))
                            {
                                foreach (var calloutHeaderRefs in code.ElementsNamed("CALLBACK-HEADER-REFS"))
                                {
                                    foreach (var destCalloutHeaderRefs in calloutHeaderRefs.ElementsNamed("CALLBACK-HEADER-REF"))
                                    {
                                        RemoveIfDestValueInArray(destCalloutHeaderRefs, removed_SERVICE_NEEDS__SUBTYPES_ENUM);
                                    }
                                }
                            }

                            break;
                        }
                    case "COM-FIND-SERVICE-GRANT":
                        {
                            // Each DESIGN-REF of a grant is checked, but the grant itself stays
                            // and its children are visited. The AR-PACKAGE case in the first
                            // switch has already requested removal of grants placed directly under
                            // ELEMENTS.
                            foreach (var designRef in element.ElementsNamed("DESIGN-REF"))
                            {
                                RemoveIfDestValueInArray(designRef, removed_COM_FIND_SERVICE_GRANT_DESIGN__SUBTYPES_ENUM);
                            }
                            break;
                        }
                    case "CONFIG-ELEMENT-DEF-GLOBAL-REF":
                    case "CONFIG-ELEMENT-DEF-LOCAL-REF":
                    case "ECUC-DEFINITION-REF":
                    case "ECUC-REF":
                        {
                            // Same pattern as AFFECTED-REF, using the definition-element subtype
                            // set. A surviving DEST of ECUC-SYMBOLIC-NAME-REFERENCE-DEF becomes
                            // ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_ECUC_DEFINITION_ELEMENT__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            var destValue = element.AttributeNamed("DEST");
                            if (destValue == null || destValue.Value != "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                            {
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                            break;
                        }
                    case "CONFIG-VARIANT":
                    case "IMPLEMENTATION-CONFIG-VARIANT":
                    case "SUPPORTED-CONFIG-VARIANT":
                        {
                            // Configuration-variant values are only removed, never renamed, so the
                            // case ends right after the check.
                            if (Enumerable.Contains(removed_ECUC_CONFIGURATION_VARIANT_ENUM__SIMPLE, element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "CONTAINED-AR-ELEMENT-REF":
                    case "REQUIRED-AR-ELEMENT-REF":
                        {
                            // The DEST check is the whole case: true stops the recursion into the
                            // ref, and false leaves the ref untouched.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_AR_ELEMENT__SUBTYPES_ENUM);
                            break;
                        }
                    case "CONTAINED-FIBEX-ELEMENT-REF":
                    case "FIBEX-ELEMENT-REF":
                    case "REQUIRED-FIBEX-ELEMENT-REF":
                        {
                            // After the FIBEX subtype check, a surviving DEST of ETHERNET-FRAME is
                            // rewritten to GENERIC-ETHERNET-FRAME.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_FIBEX_ELEMENT__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            var destValue = element.AttributeNamed("DEST");
                            if (destValue != null && destValue.Value == "ETHERNET-FRAME")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                destValue.Value = "GENERIC-ETHERNET-FRAME";
                            }
                            break;
                        }
                    case "CONTAINED-PACKAGE-ELEMENT-REF":
                    case "REQUIRED-PACKAGE-ELEMENT-REF":
                        {
                            continueRecursion = RemoveIfDestValueInArray(element, removed_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM);
                            break;
                        }
                    case "CSE-CODE":
                        {
                            // Any text that starts with a minus sign counts as negative, and the
                            // text is not parsed as a number. For example, "-3" is removed and "3"
                            // is kept.
                            if (element.Value.StartsWith("-"))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "DATA-TYPE-POLICY":
                        {
                            if (removed_DATA_TYPE_POLICY_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }

                            // A surviving PORT-INTERFACE-DEFINITION becomes
                            // NETWORK-REPRESENTATION-FROM-COM-SPEC.
                            if (element.Value == "PORT-INTERFACE-DEFINITION")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "NETWORK-REPRESENTATION-FROM-COM-SPEC";
                            }
                            break;
                        }
                    case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                        {
                            continueRecursion = RemoveIfDestValueInArray(element, removed_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
                            break;
                        }
                    case "DIAGNOSTIC-COMMON-PROPS-CONDITIONAL":
                    case "DIAGNOSTIC-MEMORY-DESTINATION-MIRROR":
                    case "DIAGNOSTIC-MEMORY-DESTINATION-PRIMARY":
                    case "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED":
                        {
                            // The values of MEMORY-ENTRY-STORAGE-TRIGGER children are checked, and
                            // the containing element is kept, so the recursion continues into it.
                            // For DIAGNOSTIC-COMMON-PROPS-CONDITIONAL, the first switch has
                            // already requested removal of these children.
                            foreach (var destValue in element.ElementsNamed("MEMORY-ENTRY-STORAGE-TRIGGER"))
                            {
                                RemoveIfElementValueInArray(destValue, removed_DIAGNOSTIC_MEMORY_ENTRY_STORAGE_TRIGGER_ENUM__SIMPLE);
                            }
                            break;
                        }
                    case "DIAGNOSTIC-MEMORY-REF":
                    case "MEMORY-DESTINATION-REF":
                        {
                            // Both memory ref kinds use the memory-destination subtype set, and a
                            // true result stops the recursion into the ref.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_DIAGNOSTIC_MEMORY_DESTINATION__SUBTYPES_ENUM);
                            break;
                        }
                    case "DIAGNOSTIC-OPERATION-CYCLE":
                        {
                            // Unlike most value cases, the checked value sits in a TYPE child.
                            // Only that child is removed; the cycle itself stays and is recursed
                            // into. The warning reads type.Parent before the child is detached.
                            XElement type = element.ElementNamed("TYPE");
                            if (type == null || !removed_DIAGNOSTIC_OPERATION_CYCLE_TYPE_ENUM__SIMPLE.Contains(type.Value))
                            {
                                break;
                            }

                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, type.Name.LocalName, type.Parent.Name.LocalName, type.Value), type));
                            type.Remove();
                            break;
                        }
                    case "DIRECT-TP-SDU-REF":
                    case "LIN-TP-N-SDU-REF":
                    case "REVERSED-TP-SDU-REF":
                    case "SDU-REF":
                        {
                            continueRecursion = RemoveIfDestValueInArray(element, removed_I_PDU__SUBTYPES_ENUM);
                            break;
                        }
                    case "ECUC-INSTANCE-REFERENCE-VALUE":
                    case "ECUC-REFERENCE-VALUE":
                        {
                            // The result of the subtype check is not used. The DEST rewrite runs
                            // for every DEFINITION-REF that still carries
                            // ECUC-SYMBOLIC-NAME-REFERENCE-DEF.
                            foreach (var definitionRef in element.ElementsNamed("DEFINITION-REF"))
                            {
                                RemoveIfDestValueInArray(definitionRef, removed_ECUC_ABSTRACT_REFERENCE_DEF__SUBTYPES_ENUM);
                                var destValue = definitionRef.AttributeNamed("DEST");
                                if (destValue != null && destValue.Value == "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                                }
                            }
                            break;
                        }
                    case "ELEMENT-REFS":
                        {
                            foreach (XElement child in element.ElementsNamed("ELEMENT-REF"))
                            {
                                if (!RemoveIfDestValueInArray(child, removed_IDENTIFIABLE__SUBTYPES_ENUM))
                                {
                                    MapIdentifiableSubtypesEnumValueForDestAttribute(child);
                                }
                            }
                            break;
                        }
                    case "EVALUATED-ELEMENT-REF":
                        {
                            // After the collectable-element subtype check, a surviving DEST of
                            // ETHERNET-FRAME is rewritten to GENERIC-ETHERNET-FRAME.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            var destValue = element.AttributeNamed("DEST");
                            if (destValue != null && destValue.Value == "ETHERNET-FRAME")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                destValue.Value = "GENERIC-ETHERNET-FRAME";
                            }
                            break;
                        }
                    case "EVENT-CLEAR-ALLOWED":
                        {
                            // Clear-allowed values are only removed, never renamed.
                            if (removed_DIAGNOSTIC_EVENT_CLEAR_ALLOWED_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "EVENT-WINDOW-TIME":
                        {
                            // RemoveIfElementValueInArray checks the element's own text, and its
                            // result feeds continueRecursion in the same way as the DEST variant
                            // does.
                            continueRecursion = RemoveIfElementValueInArray(element, removed_DIAGNOSTIC_EVENT_WINDOW_TIME_ENUM__SIMPLE);
                            break;
                        }
                    case "FIRST-ELEMENT-REF":
                    case "LC-OBJECT-REF":
                    case "SDX-REF":
                    case "SECOND-ELEMENT-REF":
                    case "USE-INSTEAD-REF":
                    case "VALUE-REF":
                        {
                            // Refs to any referrable element: after the subtype check, DEST goes
                            // through the same three rewrites as in ACL-OBJECT-SET and SDFX/XREF.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_REFERRABLE__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            var destValue = element.AttributeNamed("DEST");
                            if (destValue != null && destValue.Value == "TRACE-REFERRABLE")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                destValue.Value = "REFERRABLE";
                            }

                            if (destValue != null && destValue.Value == "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                            }

                            if (destValue != null && destValue.Value == "ETHERNET-FRAME")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                destValue.Value = "GENERIC-ETHERNET-FRAME";
                            }

                            break;
                        }
                    case "GRANT-REF":
                        {
                            // A grant ref whose DEST is in removed_GRANT__SUBTYPES_ENUM stops the
                            // recursion into that ref when the check returns true.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_GRANT__SUBTYPES_ENUM);
                            break;
                        }
                    case "IPV-4-ADDRESS-SOURCE":
                        {
                            if (removed_IPV4_ADDRESS_SOURCE_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "J-1939-TP-CONNECTION":
                        {
                            // Here TP-SDU-REF sits inside a TP-SDU-REFS container, whereas in
                            // CAN-TP-CONNECTION it is a direct child. The first switch has already
                            // requested removal of TP-SDU-REFS for this element.
                            foreach (var tpSdus in element.ElementsNamed("TP-SDU-REFS"))
                            {
                                foreach (var tpSdu in tpSdus.ElementsNamed("TP-SDU-REF"))
                                {
                                    RemoveIfDestValueInArray(tpSdu, removed_I_PDU__SUBTYPES_ENUM);
                                }
                            }
                            break;
                        }
                    case "MESSAGE-TYPE":
                        {
                            // Message-type values are only removed, never renamed, following the
                            // same remove-and-stop pattern.
                            if (removed_SOMEIP_MESSAGE_TYPE_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "NOTIFICATION-STATE":
                        {
                            continueRecursion = RemoveIfElementValueInArray(element, removed_VEHICLE_DRIVER_NOTIFICATION_ENUM__SIMPLE);
                            break;
                        }
                    case "OBJECT-DEFINITION-REF":
                    case "OBJECT-DEFINTION-REF":
                        {
                            // Both spellings are checked against the same set before the third
                            // switch renames OBJECT-DEFINTION-REF. A ref removed here therefore
                            // never reaches that rename.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_ATP_DEFINITION__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            var destValue = element.AttributeNamed("DEST");
                            if (destValue == null || destValue.Value != "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                            {
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                            break;
                        }
                    case "PDU-REF":
                        {
                            // The result is ignored, so continueRecursion stays false whatever the
                            // check did.
                            RemoveIfDestValueInArray(element, removed_PDU__SUBTYPES_ENUM);
                            break;
                        }
                    case "PDU-TRIGGERING":
                        {
                            // PDU-TRIGGERING checks its I-PDU-REF children against
                            // removed_PDU__SUBTYPES_ENUM. TD-EVENT-I-PDU, further down, checks the
                            // same child name against removed_I_PDU__SUBTYPES_ENUM.
                            foreach (var pduRef in element.ElementsNamed("I-PDU-REF"))
                            {
                                RemoveIfDestValueInArray(pduRef, removed_PDU__SUBTYPES_ENUM);
                            }
                            break;
                        }
                    case "PHYSICAL-LAYER-TYPE":
                        {
                            if (removed_ETHERNET_PHYSICAL_LAYER_TYPE_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "REQUIRED-DESIGN-ELEMENT-REF":
                        {
                            continueRecursion = RemoveIfDestValueInArray(element, removed_UPLOADABLE_DESIGN_ELEMENT__SUBTYPES_ENUM);
                            break;
                        }
                    case "RULE-BASED-AXIS-CONT":
                    case "SW-AXIS-CONT"       :
                    case "SW-CALPRM-AXIS"     :
                    {
                        // Only the CATEGORY child is touched, so the axis itself is still recursed
                        // into. A category in the removed set is dropped. The four hyphenated
                        // forms map to underscore forms; for example, "STD-AXIS" becomes
                        // "STD_AXIS". Any other value is left as it is.
                        XElement category = element.ElementNamed("CATEGORY");
                        if (category == null)
                        {
                            break;
                        }

                        if (removed_CALPRM_AXIS_CATEGORY_ENUM__SIMPLE.Contains(category.Value))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, category.Name.LocalName, category.Parent.Name.LocalName, category.Value), category));
                            category.Remove();
                            break;
                        }
                        switch (category.Value)
                        {
                            case "COM-AXIS":
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    category.Value = "COM_AXIS";
                                    break;
                                }
                            case "FIX-AXIS":
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    category.Value = "FIX_AXIS";
                                    break;
                                }
                            case "RES-AXIS":
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    category.Value = "RES_AXIS";
                                    break;
                                }
                            case "STD-AXIS":
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    category.Value = "STD_AXIS";
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                    case "SDFX":
                    case "XREF":
                        {
                            // SDFX and XREF check their REFERRABLE-REF children with the same
                            // removal and the same three DEST rewrites as ACL-OBJECT-SET.
                            foreach (var referrableRef in element.ElementsNamed("REFERRABLE-REF"))
                            {
                                if (RemoveIfDestValueInArray(referrableRef, removed_REFERRABLE__SUBTYPES_ENUM))
                                {
                                    continue;
                                }

                                var destValue = referrableRef.AttributeNamed("DEST");
                                if (destValue != null && destValue.Value == "TRACE-REFERRABLE")
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    destValue.Value = "REFERRABLE";
                                }

                                if (destValue != null && destValue.Value == "ECUC-SYMBOLIC-NAME-REFERENCE-DEF")
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    destValue.Value = "ECUC-ABSTRACT-INTERNAL-REFERENCE-DEF";
                                }

                                if (destValue != null && destValue.Value == "ETHERNET-FRAME")
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    destValue.Value = "GENERIC-ETHERNET-FRAME";
                                }
                            }
                            break;
                        }
                    case "SECTION-TYPE":
                        {
                            // Same remove-then-rename pattern as the other value cases, here for
                            // section types.
                            if (removed_MEMORY_SECTION_TYPE__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }

                            // Both calibration section types collapse into one value. For example,
                            // CALIBRATION-ONLINE becomes CALPRM.
                            if (element.Value == "CALIBRATION-OFFLINE" || element.Value == "CALIBRATION-ONLINE")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "CALPRM";
                            }
                            break;
                        }
                    case "SERIALIZATION-TECHNOLOGY-REF":
                    case "SERIALIZER-REF":
                        {
                            // Both serialization ref kinds share the serialization-technology
                            // subtype set, and a true result stops the recursion into the ref.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_SERIALIZATION_TECHNOLOGY__SUBTYPES_ENUM);
                            break;
                        }
                    case "SERVER-ARGUMENT-IMPL-POLICY":
                        {
                            if (removed_SERVER_ARGUMENT_IMPL_POLICY_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            break;
                        }
                    case "SERVICE-ELEMENT-MAPPING-REF":
                        {
                            continueRecursion = RemoveIfDestValueInArray(element, removed_ABSTRACT_SIGNAL_BASED_TO_I_SIGNAL_TRIGGERING_MAPPING_SUBTYPES_ENUM);
                            break;
                        }
                    case "SERVICE-KIND":
                        {
                            if (removed_SERVICE_PROVIDER_ENUM__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }

                            // A surviving DEVELOPMENT-ERROR-TRACER becomes DEFAULT-ERROR-TRACER.
                            if (element.Value == "DEVELOPMENT-ERROR-TRACER")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "DEFAULT-ERROR-TRACER";
                                break;
                            }

                            break;
                        }
                    case "SOCKET-CONNECTION":
                        {
                            // Both DoIP address ref kinds of a socket connection are checked
                            // against removed_LOGIC_ADDRESS__SUBTYPES_ENUM. The connection itself
                            // is kept.
                            foreach (var diagServiceRef in element.ElementsNamed("DO-IP-SOURCE-ADDRESS-REF"))
                            {
                                RemoveIfDestValueInArray(diagServiceRef, removed_LOGIC_ADDRESS__SUBTYPES_ENUM);
                            }
                            foreach (var diagServiceRef in element.ElementsNamed("DO-IP-TARGET-ADDRESS-REF"))
                            {
                                RemoveIfDestValueInArray(diagServiceRef, removed_LOGIC_ADDRESS__SUBTYPES_ENUM);
                            }
                            break;
                        }
                    case "SOURCE-ELEMENT-REF":
                        {
                            // A source ref that passes the check has its DEST mapped in the same
                            // way as IDENTIFIABLE-REF children.
                            continueRecursion = RemoveIfDestValueInArray(element, removed_IDENTIFIABLE__SUBTYPES_ENUM);
                            if (continueRecursion)
                            {
                                break;
                            }

                            MapIdentifiableSubtypesEnumValueForDestAttribute(element);
                            break;
                        }
                    case "TA-TYPE":
                        {
                            if (removed_NETWORK_TARGET_ADDRESS_TYPE__SIMPLE.Contains(element.Value))
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                                element.Remove();
                                continueRecursion = true;
                            }
                            if (continueRecursion)
                            {
                                break;
                            }

                            // The CAN FD target-address types fold into the plain kinds:
                            // FUNCTIONAL-CAN-FD becomes FUNCTIONAL, and PHYSICAL-CAN-FD becomes
                            // PHYSICAL.
                            if (element.Value == "FUNCTIONAL-CAN-FD")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "FUNCTIONAL";
                                break;
                            }

                            if (element.Value == "PHYSICAL-CAN-FD")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = "PHYSICAL";
                            }
                            break;
                        }
                    case "TD-EVENT-I-PDU":
                        {
                            foreach (var pduRef in element.ElementsNamed("I-PDU-REF"))
                            {
                                RemoveIfDestValueInArray(pduRef, removed_I_PDU__SUBTYPES_ENUM);
                            }
                            break;
                        }
                    case "TLS-CRYPTO-CIPHER-SUITE":
                        {
                            // Only VERSION text "LTS-13" is rewritten, to "TLS-13". Any other
                            // version, or a missing VERSION, leaves the suite unchanged.
                            XElement version = element.ElementNamed("VERSION");
                            if (version == null || version.Value != "LTS-13")
                            {
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            version.Value = "TLS-13";
                            break;
                        }
                    default:
                        {
                            // Elements not named above are checked for INTERVAL-TYPE="INFINITE".
                            // LOWER-LIMIT and MIN get the text "-INF", every other name gets
                            // "INF", and the attribute is dropped. For example, <UPPER-LIMIT
                            // INTERVAL-TYPE="INFINITE">0</UPPER-LIMIT> becomes
                            // <UPPER-LIMIT>INF</UPPER-LIMIT>. Setting Value replaces the element's
                            // whole content.
                            var destValue = element.AttributeNamed("INTERVAL-TYPE");
                            if (destValue != null && destValue.Value == "INFINITE")
                            {
                                string newValue;
                                switch (element.Name.LocalName)
                                {
                                    case "LOWER-LIMIT":
                                    case "MIN":
                                        newValue = "-INF";
                                        break;
                                    case "UPPER-LIMIT":
                                    case "MAX":
                                    case "LIMIT":
                                    default:
                                        newValue = "INF";
                                        break;

                                }
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Value = newValue;
                                destValue.Remove();
                            }
                            break;
                        }
                }

                // Returns here when the second switch detached the element, so the third switch
                // never restructures a node that is no longer in the tree.
                if (continueRecursion)
                {
                    return;
                }

                // Third pass: structural changes. Obsolete forms are renamed, wrapped into new
                // parents or moved, mostly only when the target name is absent. When the target
                // already exists, the old form is handed to RemoveElementsNamed or RemoveElement
                // and is not merged.
                switch (element.Name.LocalName)
                {
                    case "ADAPTIVE-FIREWALL-MODULE-INSTANTIATION":
                        {
                            // The single STATE-DEPENDENT-FIREWALL-REF is moved into a new
                            // STATE-DEP-FIREWALL-REFS at its old position and renamed
                            // STATE-DEP-FIREWALL-REF. When the plural container already exists,
                            // the old ref is dropped instead of merged.
                            XElement firewallRef = element.ElementNamed("STATE-DEPENDENT-FIREWALL-REF");
                            if (firewallRef == null)
                            {
                                break;
                            }

                            XElement reference = element.ElementNamed("STATE-DEP-FIREWALL-REFS");
                            if (reference == null)
                            {
                                // The container is inserted after the ref before the ref is
                                // detached, so the container takes the ref's old position. The
                                // detached ref has no parent when it is added, so it is moved, not
                                // copied.
                                reference = new XElement(XName.Get("STATE-DEP-FIREWALL-REFS", element.Name.NamespaceName));
                                firewallRef.AddAfterSelf(reference);
                                firewallRef.Remove();
                                reference.Add(firewallRef);
                                RenameElement(firewallRef, "STATE-DEP-FIREWALL-REF");
                            }
                            else
                            {
                                RemoveElementsNamed(element, "STATE-DEPENDENT-FIREWALL-REF");
                            }

                            break;
                        }
                    case "BGCOLOR":
                        {
                            // BGCOLOR text becomes an attribute on the parent unless the parent
                            // already has one. In that case every BGCOLOR child of the parent is
                            // handed to RemoveElementsNamed. Either way recursion stops, since
                            // this element is gone.
                            if (element.Parent.AttributeNamed("BGCOLOR") == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                element.Parent.Add(new XAttribute("BGCOLOR", element.Value));
                                element.Remove();
                                continueRecursion = true;
                                break;
                            }

                            RemoveElementsNamed(element.Parent, "BGCOLOR");
                            continueRecursion = true;
                            break;
                        }
                    case "BSW-CALLED-ENTITY":
                    case "BSW-INTERRUPT-ENTITY":
                    case "BSW-SCHEDULABLE-ENTITY":
                    case "RUNNABLE-ENTITY":
                        {
                            // Both exclusive-area ref lists of an entity are passed to
                            // ConvertExclusiveAreaReferences, each with its old container name and
                            // its new name.
                            ConvertExclusiveAreaReferences(element, "CAN-ENTER-EXCLUSIVE-AREA-REFS", "CAN-ENTERS");
                            ConvertExclusiveAreaReferences(element, "RUNS-INSIDE-EXCLUSIVE-AREA-REFS", "RUNS-INSIDES");
                            break;
                        }
                    case "BSW-MODULE-DEPENDENCY":
                        {
                            // The dependency's content moves up to the enclosing
                            // BSW-MODULE-DESCRIPTION; without such an ancestor the dependency is
                            // left as it is. That ancestor was visited earlier in the pre-order
                            // walk, so any EXPECTED-ENTRYS or IMPLEMENTED-ENTRYS it created then
                            // are found and reused here.
                            XElement module = element.AncestorNamed("BSW-MODULE-DESCRIPTION");
                            if (module != null)
                            {
                                XElement moduleDependencies = element.ElementNamed("REQUIRED-ENTRYS");
                                if (moduleDependencies != null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    // An empty REQUIRED-ENTRYS is just removed. A non-empty one
                                    // moves its children into the module's EXPECTED-ENTRYS, which
                                    // is created when absent.
                                    if (moduleDependencies.Elements().Any())
                                    {
                                        var newModuleDependency = module.ElementNamed("EXPECTED-ENTRYS");
                                        if (newModuleDependency == null)
                                        {
                                            newModuleDependency = new XElement(XName.Get("EXPECTED-ENTRYS", module.Name.NamespaceName));
                                            // Anchor chain: each step replaces the anchor only
                                            // when the next name exists, so the result is the last
                                            // listed child present, and the new container goes
                                            // right after it. Example: with SHORT-NAME, DESC and
                                            // ADMIN-DATA present, it lands after ADMIN-DATA.
                                            // SHORT-NAME is the fallback when none of the later
                                            // names exists.
                                            var destElement = module.ElementNamed("SHORT-NAME");
                                            destElement = module.ElementNamed("SHORT-NAME-FRAGMENTS") ?? destElement;
                                            destElement = module.ElementNamed("LONG-NAME") ?? destElement;
                                            destElement = module.ElementNamed("DESC") ?? destElement;
                                            destElement = module.ElementNamed("CATEGORY") ?? destElement;
                                            destElement = module.ElementNamed("ADMIN-DATA") ?? destElement;
                                            destElement = module.ElementNamed("INTRODUCTION") ?? destElement;
                                            destElement = module.ElementNamed("ANNOTATIONS") ?? destElement;
                                            destElement = module.ElementNamed("VARIATION-POINT") ?? destElement;
                                            destElement = module.ElementNamed("BLUEPRINT-POLICYS") ?? destElement;
                                            destElement = module.ElementNamed("SHORT-NAME-PATTERN") ?? destElement;
                                            destElement.AddAfterSelf(newModuleDependency);
                                        }
                                        // ToList takes a snapshot, so detaching entries during the
                                        // loop does not disturb enumeration. Each entry is
                                        // detached before it is added, so it is moved rather than
                                        // copied.
                                        foreach (var entry in moduleDependencies.Elements().ToList())
                                        {
                                            entry.Remove();
                                            newModuleDependency.Add(entry);
                                        }
                                    }
                                    moduleDependencies.Remove();
                                }

                                // EXPECTED-CALLBACKS goes through the same steps into
                                // IMPLEMENTED-ENTRYS. That anchor list ends with EXPECTED-ENTRYS,
                                // so IMPLEMENTED-ENTRYS lands after it when both exist.
                                XElement moduleCallbacks = element.ElementNamed("EXPECTED-CALLBACKS");
                                if (moduleCallbacks == null)
                                {
                                    break;
                                }

                                RegisterChange(ChangeType.NonBreaking, null);
                                if (moduleCallbacks.Elements().Any())
                                {
                                    XElement newModuleCallback = module.ElementNamed("IMPLEMENTED-ENTRYS");
                                    if (newModuleCallback == null)
                                    {
                                        newModuleCallback = new XElement(XName.Get("IMPLEMENTED-ENTRYS", module.Name.NamespaceName));
                                        var destElement = module.ElementNamed("SHORT-NAME");
                                        destElement = module.ElementNamed("SHORT-NAME-FRAGMENTS") ?? destElement;
                                        destElement = module.ElementNamed("LONG-NAME") ?? destElement;
                                        destElement = module.ElementNamed("DESC") ?? destElement;
                                        destElement = module.ElementNamed("CATEGORY") ?? destElement;
                                        destElement = module.ElementNamed("ADMIN-DATA") ?? destElement;
                                        destElement = module.ElementNamed("INTRODUCTION") ?? destElement;
                                        destElement = module.ElementNamed("ANNOTATIONS") ?? destElement;
                                        destElement = module.ElementNamed("VARIATION-POINT") ?? destElement;
                                        destElement = module.ElementNamed("BLUEPRINT-POLICYS") ?? destElement;
                                        destElement = module.ElementNamed("SHORT-NAME-PATTERN") ?? destElement;
                                        destElement = module.ElementNamed("EXPECTED-ENTRYS") ?? destElement;
                                        destElement.AddAfterSelf(newModuleCallback);
                                    }
                                    foreach (var callback in moduleCallbacks.Elements().ToList())
                                    {
                                        callback.Remove();
                                        newModuleCallback.Add(callback);
                                    }
                                }

                                moduleCallbacks.Remove();
                            }
                            break;
                        }
                    case "BSW-MODULE-DESCRIPTION":
                        {
                            // PROVIDED-ENTRYS content moves into IMPLEMENTED-ENTRYS, and
                            // OUTGOING-CALLBACKS content moves into EXPECTED-ENTRYS. Ordering
                            // example: with neither target present, IMPLEMENTED-ENTRYS is first
                            // put after the last header child. EXPECTED-ENTRYS then goes after
                            // that same header child, which places it ahead of IMPLEMENTED-ENTRYS.
                            var provided = element.ElementNamed("PROVIDED-ENTRYS");
                            if (provided != null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                if (provided.Elements().Any())
                                {
                                    var entrys = element.ElementNamed("IMPLEMENTED-ENTRYS");
                                    if (entrys == null)
                                    {
                                        entrys = new XElement(XName.Get("IMPLEMENTED-ENTRYS", element.Name.NamespaceName));
                                        var destElement = element.ElementNamed("SHORT-NAME");
                                        destElement = element.ElementNamed("SHORT-NAME-FRAGMENTS") ?? destElement;
                                        destElement = element.ElementNamed("LONG-NAME") ?? destElement;
                                        destElement = element.ElementNamed("DESC") ?? destElement;
                                        destElement = element.ElementNamed("CATEGORY") ?? destElement;
                                        destElement = element.ElementNamed("ADMIN-DATA") ?? destElement;
                                        destElement = element.ElementNamed("INTRODUCTION") ?? destElement;
                                        destElement = element.ElementNamed("ANNOTATIONS") ?? destElement;
                                        destElement = element.ElementNamed("VARIATION-POINT") ?? destElement;
                                        destElement = element.ElementNamed("BLUEPRINT-POLICYS") ?? destElement;
                                        destElement = element.ElementNamed("SHORT-NAME-PATTERN") ?? destElement;
                                        destElement = element.ElementNamed("EXPECTED-ENTRYS") ?? destElement;
                                        destElement.AddAfterSelf(entrys);
                                    }
                                    foreach (var child in provided.Elements().ToList())
                                    {
                                        child.Remove();
                                        entrys.Add(child);
                                    }
                                }
                                provided.Remove();
                            }

                            var callbacks = element.ElementNamed("OUTGOING-CALLBACKS");
                            if (callbacks == null)
                            {
                                break;
                            }
                            RegisterChange(ChangeType.NonBreaking, null);
                            if (callbacks.Elements().Any())
                            {
                                var entrys = element.ElementNamed("EXPECTED-ENTRYS");
                                if (entrys == null)
                                {
                                    entrys = new XElement(XName.Get("EXPECTED-ENTRYS", element.Name.NamespaceName));
                                    var destElement = element.ElementNamed("SHORT-NAME");
                                    destElement = element.ElementNamed("SHORT-NAME-FRAGMENTS") ?? destElement;
                                    destElement = element.ElementNamed("LONG-NAME") ?? destElement;
                                    destElement = element.ElementNamed("DESC") ?? destElement;
                                    destElement = element.ElementNamed("CATEGORY") ?? destElement;
                                    destElement = element.ElementNamed("ADMIN-DATA") ?? destElement;
                                    destElement = element.ElementNamed("INTRODUCTION") ?? destElement;
                                    destElement = element.ElementNamed("ANNOTATIONS") ?? destElement;
                                    destElement = element.ElementNamed("VARIATION-POINT") ?? destElement;
                                    destElement = element.ElementNamed("BLUEPRINT-POLICYS") ?? destElement;
                                    destElement = element.ElementNamed("SHORT-NAME-PATTERN") ?? destElement;
                                    destElement.AddAfterSelf(entrys);
                                }
                                foreach (var child in callbacks.Elements().ToList())
                                {
                                    child.Remove();
                                    entrys.Add(child);
                                }
                            }
                            callbacks.Remove();
                            break;
                        }
                    case "BUS-SPECIFIC-NM-ECU":
                        {
                            var destValue = element;
                            // A sibling BUS-DEPENDENT-NM-ECUS that already exists wins, and this
                            // element is dropped with a Breaking warning. Otherwise the element is
                            // renamed in place, and its children are still visited.
                            if (element.Parent.ElementNamed("BUS-DEPENDENT-NM-ECUS") != null)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, destValue.Parent.Name.LocalName), element));
                                destValue.Remove();
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            destValue.Name = XName.Get("BUS-DEPENDENT-NM-ECUS", destValue.Name.NamespaceName);
                            break;
                        }
                    case "CAN-TP-CONNECTION":
                        {
                            // move TRANSMIT-CANCELLATION to CANCELLATION
                            var transmitCancellation = element.ElementNamed("TRANSMIT-CANCELLATION");
                            // TRANSMIT-CANCELLATION is renamed CANCELLATION and reinserted after
                            // the last present of IDENT, ADDRESSING-FORMAT and CAN-TP-CHANNEL-REF,
                            // or as the first child if none exists. An existing CANCELLATION wins,
                            // and the old element is dropped with a Breaking warning.
                            var cancellation = element.ElementNamed("CANCELLATION");
                            if (transmitCancellation != null)
                            {
                                if(cancellation == null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    transmitCancellation.Name = XName.Get("CANCELLATION", transmitCancellation.Name.NamespaceName);
                                    transmitCancellation.Remove();
                                    var newLocation = element.ElementNamed("IDENT");
                                    newLocation = element.ElementNamed("ADDRESSING-FORMAT") ?? newLocation;
                                    newLocation = element.ElementNamed("CAN-TP-CHANNEL-REF") ?? newLocation;
                                    if (newLocation != null)
                                    {
                                        newLocation.AddAfterSelf(transmitCancellation);
                                    }
                                    else
                                    {
                                        element.AddFirst(transmitCancellation);
                                    }
                                }
                                else
                                {
                                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, transmitCancellation.Name.LocalName, element.Name.LocalName), element));
                                    transmitCancellation.Remove();
                                }
                            }
                            break;
                        }
                    case "CONSUMED-SERVICE-INSTANCE":
                        {
                            // BLACKLISTED-VERSIONS is renamed BLOCKLISTED-VERSIONS unless that
                            // name already exists. In that case the old element goes to
                            // RemoveElement.
                            var destValue = element.ElementNamed("BLACKLISTED-VERSIONS");
                            if (destValue == null)
                            {
                                break;
                            }

                            if (element.ElementNamed("BLOCKLISTED-VERSIONS") == null)
                            {
                                RenameElement(destValue, "BLOCKLISTED-VERSIONS");
                                break;
                            }

                            RemoveElement(destValue);
                            break;
                        }
                    case "CP-SOFTWARE-CLUSTER-COMMUNICATION-RESOURCE":
                        {
                            // COM-PROPS is wrapped into a new COMMUNICATION-RESOURCE-PROPS at its
                            // old position and renamed DATA-COM-PROPS. If the wrapper already
                            // exists, the old COM-PROPS is dropped.
                            var destValue = element.ElementNamed("COM-PROPS");
                            if (destValue == null)
                            {
                                break;
                            }

                            var parent = element.ElementNamed("COMMUNICATION-RESOURCE-PROPS");
                            if (parent == null)
                            {
                                parent = new XElement(XName.Get("COMMUNICATION-RESOURCE-PROPS", element.Name.NamespaceName));
                                destValue.AddAfterSelf(parent);
                                destValue.Remove();
                                parent.Add(destValue);
                                RenameElement(destValue, "DATA-COM-PROPS");
                            }
                            else
                            {
                                RemoveElementsNamed(element, "COM-PROPS");
                            }

                            break;
                        }
                    case "DATA-PROTOTYPE-IN-PORT-INTERFACE-REF":
                        {
                            // The IREF is renamed according to its children. Any child name ending
                            // in IN-CS-REF selects the client-server form; otherwise any ending in
                            // IN-SR-REF selects the sender-receiver form; otherwise the
                            // service-interface form is used. The client-server test runs first,
                            // so it wins when both kinds are present.
                            var dataPrototypeIref = element.ElementNamed("DATA-PROTOTYPE-IREF");
                            if (dataPrototypeIref == null)
                            {
                                break;
                            }

                            if (dataPrototypeIref.Elements().Any(c => c.Name.LocalName.EndsWith("IN-CS-REF")))
                            {
                                RenameElement(dataPrototypeIref, "DATA-PROTOTYPE-IN-CLIENT-SERVER-INTERFACE-IREF");
                                break;
                            }

                            if (dataPrototypeIref.Elements().Any(c => c.Name.LocalName.EndsWith("IN-SR-REF")))
                            {
                                RenameElement(dataPrototypeIref, "DATA-PROTOTYPE-IN-SENDER-RECEIVER-INTERFACE-IREF");
                                break;
                            }

                            RenameElement(dataPrototypeIref, "DATA-PROTOTYPE-IN-SERVICE-INTERFACE-IREF");
                            break;
                        }
                    case "DATA-PROTOTYPE-TRANSFORMATION-PROPS":
                        {
                            // A child named DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF is renamed
                            // DATA-PROTOTYPE-IN-PORT-INTERFACE-REF unless that name already
                            // exists. The renamed child is visited later and reaches the
                            // DATA-PROTOTYPE-IN-PORT-INTERFACE-REF case above.
                            var misspelledRef = element.ElementNamed("DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF");
                            if (misspelledRef == null)
                            {
                                break;
                            }

                            if (element.ElementNamed("DATA-PROTOTYPE-IN-PORT-INTERFACE-REF") == null)
                            {
                                RenameElement(misspelledRef, "DATA-PROTOTYPE-IN-PORT-INTERFACE-REF");
                                break;
                            }

                            RemoveElementsNamed(element, "DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF");
                            break;
                        }
                    case "DIAGNOSTIC-ECU-RESET":
                        {
                            var respondToReset = element.ElementNamed("RESPOND-TO-RESET");
                            if (respondToReset == null)
                            {
                                break;
                            }

                            // RESPOND-TO-RESET moves to the referenced DIAGNOSTIC-ECU-RESET-CLASS
                            // only when all of these hold: the class ref text starts with "/",
                            // AutosarXmlSearcher.TryFindElement locates the class, and the class
                            // has either no RESPOND-TO-RESET or one with the same text.
                            bool canMove = true;
                            var resetClassRef = element.ElementNamed("ECU-RESET-CLASS-REF");
                            if (resetClassRef == null || !resetClassRef.Value.StartsWith("/"))
                            {
                                canMove = false;
                            }

                            XElement resetClass = null;
                            bool addToResetClass = false;
                            if (canMove)
                            {
                                string resetClassPath = resetClassRef.Value;
                                canMove = AutosarXmlSearcher.TryFindElement(element.Document, resetClassPath, out resetClass, new[] { "DIAGNOSTIC-ECU-RESET-CLASS" });
                                canMove = canMove && resetClass != null && (resetClass.ElementNamed("RESPOND-TO-RESET") == null || resetClass.ElementNamed("RESPOND-TO-RESET").Value == respondToReset.Value);
                                // addToResetClass is true only when the class has no
                                // RESPOND-TO-RESET of its own. Example: event "true" and class
                                // "true" means the local child is only detached. Event "true" and
                                // class "false" means it cannot move, so it goes to
                                // RemoveElementsNamed.
                                addToResetClass = canMove && resetClass.ElementNamed("RESPOND-TO-RESET") == null;
                            }

                            if (canMove)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                respondToReset.Remove();
                                if (addToResetClass)
                                {
                                    resetClass.Add(respondToReset);
                                }
                                break;
                            }

                            RemoveElementsNamed(element, "RESPOND-TO-RESET");
                            break;
                        }
                    case "DIAGNOSTIC-EVENT":
                        {
                            // CLEAR-EVENT-BEHAVIOR is renamed CLEAR-EVENT-ALLOWED-BEHAVIOR when
                            // the new name is absent. When the new name is present, the old child
                            // is dropped.
                            if (element.ElementNamed("CLEAR-EVENT-ALLOWED-BEHAVIOR") == null)
                            {
                                var clearEventBehavior = element.ElementNamed("CLEAR-EVENT-BEHAVIOR");
                                if (clearEventBehavior == null)
                                {
                                    break;
                                }

                                RegisterChange(ChangeType.NonBreaking, null);
                                clearEventBehavior.Name = XName.Get("CLEAR-EVENT-ALLOWED-BEHAVIOR", clearEventBehavior.Name.NamespaceName);
                                break;
                            }

                            RemoveElementsNamed(element, "CLEAR-EVENT-BEHAVIOR");
                            break;
                        }
                    case "DIAGNOSTIC-INDICATOR":
                        {
                            // The indicator's HEALING-CYCLE-COUNTER-THRESHOLD is copied into each
                            // DIAGNOSTIC-CONNECTED-INDICATOR in the document whose INDICATOR-REF
                            // text equals this indicator's GetAutosarPath result and that has no
                            // threshold of its own.
                            var threshold = element.ElementNamed("HEALING-CYCLE-COUNTER-THRESHOLD");
                            if (threshold == null)
                            {
                                break;
                            }

                            string indicatorPath = element.GetAutosarPath();
                            int referencingCount = 0;
                            int copiedCount = 0;
                            XElement root = element.Document.Root;
                            // The XPath prefix AR is bound to the root's namespace. The document's
                            // elements are namespace-qualified, and an unprefixed name in an XPath
                            // 1.0 expression would not match them.
                            var namespaceManager = new XmlNamespaceManager(new NameTable());
                            namespaceManager.AddNamespace("AR", root.Name.NamespaceName);
                            foreach (XElement connectedIndicator in root.XPathSelectElements("//AR:DIAGNOSTIC-CONNECTED-INDICATOR", namespaceManager))
                            {
                                XElement indicatorRef = connectedIndicator.ElementNamed("INDICATOR-REF");
                                if (indicatorRef == null || indicatorRef.Value != indicatorPath)
                                {
                                    continue;
                                }

                                referencingCount++;
                                if (connectedIndicator.ElementNamed("HEALING-CYCLE-COUNTER-THRESHOLD") == null)
                                {
                                    copiedCount++;
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    // new XElement(threshold) makes a deep copy, so the original
                                    // stays on the indicator for now. The copy goes before the
                                    // first present of HEALING-CYCLE-REF, INDICATOR-REF and
                                    // VARIATION-POINT; otherwise it is appended at the end.
                                    var thresholdCopy = new XElement(threshold);
                                    var reference = connectedIndicator.ElementNamed("HEALING-CYCLE-REF")
                                                    ?? connectedIndicator.ElementNamed("INDICATOR-REF")
                                                    ?? connectedIndicator.ElementNamed("VARIATION-POINT");
                                    if (reference != null)
                                    {
                                        reference.AddBeforeSelf(thresholdCopy);
                                    }
                                    else
                                    {
                                        connectedIndicator.Add(thresholdCopy);
                                    }
                                }
                            }

                            // The original is detached without a warning only when at least one
                            // connected indicator refers to it and all of them received a copy.
                            // Example: three referencing, of which one already had a threshold,
                            // gives two copies; 2 ≠ 3, so it goes to RemoveElementsNamed. Zero
                            // referencing indicators take that path too.
                            if (referencingCount > 0 && referencingCount == copiedCount)
                            {
                                threshold.Remove();
                                break;
                            }

                            RemoveElementsNamed(element, "HEALING-CYCLE-COUNTER-THRESHOLD");
                            break;
                        }
                    case "DIAGNOSTIC-IUMPR-GROUP":
                        {
                            var destValue = element.ElementNamed("GROUP-IDENTIFIER");
                            if (destValue == null)
                            {
                                break;
                            }

                            // GROUP-IDENTIFIER is rebuilt as IUMPR-GROUP-IDENTIFIERS /
                            // DIAGNOSTIC-IUMPR-GROUP-IDENTIFIER / GROUP-ID with the same text, at
                            // its old position. This happens only if the new container is absent
                            // and XmlTools.IsNmToken accepts the text; otherwise the old child is
                            // dropped.
                            if (element.ElementNamed("IUMPR-GROUP-IDENTIFIERS") == null && XmlTools.IsNmToken(destValue.Value))
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                XElement newIumprGroupIdentifiers = new XElement(XName.Get("IUMPR-GROUP-IDENTIFIERS", destValue.Name.NamespaceName));
                                XElement newIumprGroupIdentifier = new XElement(XName.Get("DIAGNOSTIC-IUMPR-GROUP-IDENTIFIER", destValue.Name.NamespaceName));
                                XElement newIumprGroupId = new XElement(XName.Get("GROUP-ID", destValue.Name.NamespaceName));
                                newIumprGroupId.Value = destValue.Value;
                                destValue.AddAfterSelf(newIumprGroupIdentifiers);
                                newIumprGroupIdentifiers.Add(newIumprGroupIdentifier);
                                newIumprGroupIdentifier.Add(newIumprGroupId);
                                destValue.Remove();
                                break;
                            }

                            RemoveElementsNamed(element, "GROUP-IDENTIFIER");

                            break;
                        }
                    case "DIAGNOSTIC-MEMORY-DESTINATION-USER-DEFINED":
                        {
                            // AUTHENTICATION-ROLE-REF is wrapped into a new AUTH-ROLE-REFS at its
                            // position and renamed AUTH-ROLE-REF. ElementNamed looks up only the
                            // first such child.
                            var destValue = element.ElementNamed("AUTHENTICATION-ROLE-REF");
                            if (destValue == null)
                            {
                                break;
                            }

                            var parent = element.ElementNamed("AUTH-ROLE-REFS");
                            if (parent == null)
                            {
                                parent = new XElement(XName.Get("AUTH-ROLE-REFS", element.Name.NamespaceName));
                                destValue.AddAfterSelf(parent);
                                destValue.Remove();
                                parent.Add(destValue);
                                RenameElement(destValue, "AUTH-ROLE-REF");
                            }
                            else
                            {
                                RemoveElementsNamed(element, "AUTHENTICATION-ROLE-REF");
                            }

                            break;
                        }
                    case "DIAGNOSTIC-SERVICE-SW-MAPPING":
                        {
                            var dependencyIref = element.ElementNamed("MAPPED-SWC-SERVICE-DEPENDENCY-IREF");
                            if (dependencyIref == null)
                            {
                                break;
                            }

                            // An existing IN-SYSTEM iref wins, and the old iref is dropped.
                            // Otherwise the old iref loses BASE-REF and is renamed, and its
                            // ROOT-CONTEXT-REF becomes CONTEXT-ROOT-SW-COMPOSITION-REF. The
                            // SWC-SERVICE-DEPENDENCY-IREF case below does the same on the iref
                            // itself.
                            if (element.ElementNamed("MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF") != null)
                            {
                                RemoveElementsNamed(element, "MAPPED-SWC-SERVICE-DEPENDENCY-IREF");
                                break;
                            }

                            RemoveElementsNamed(dependencyIref, "BASE-REF");
                            RegisterChange(ChangeType.NonBreaking, null);
                            dependencyIref.Name = XName.Get("MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF", dependencyIref.Name.NamespaceName);
                            var rootContextRef = dependencyIref.ElementNamed("ROOT-CONTEXT-REF");
                            if (rootContextRef != null)
                            {
                                rootContextRef.Name = XName.Get("CONTEXT-ROOT-SW-COMPOSITION-REF", rootContextRef.Name.NamespaceName);
                            }
                            break;
                        }
                    case "DIAGNOSTIC-TEST-RESULT":
                        {
                            var destValue = element.ElementNamed("EVENT-REF");
                            if (destValue == null)
                            {
                                break;
                            }

                            // When DIAGNOSTIC-EVENTS already exists, EVENT-REF is dropped.
                            // Otherwise a deep copy of it, which keeps attributes such as DEST, is
                            // renamed DIAGNOSTIC-EVENT-REF and wrapped in DIAGNOSTIC-EVENTS /
                            // DIAGNOSTIC-EVENT-REF-CONDITIONAL at the ref's position.
                            if (element.ElementNamed("DIAGNOSTIC-EVENTS") != null)
                            {
                                RemoveElementsNamed(element, "EVENT-REF");
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            XElement newDiagEvents = new XElement(XName.Get("DIAGNOSTIC-EVENTS", element.Name.NamespaceName));
                            XElement newDEventRefCond = new XElement(XName.Get("DIAGNOSTIC-EVENT-REF-CONDITIONAL", element.Name.NamespaceName));
                            XElement newDiagEventRef = new XElement(destValue);
                            newDiagEventRef.Name = XName.Get("DIAGNOSTIC-EVENT-REF", element.Name.NamespaceName);
                            destValue.AddAfterSelf(newDiagEvents);
                            newDiagEvents.Add(newDEventRefCond);
                            newDEventRefCond.Add(newDiagEventRef);
                            destValue.Remove();
                            break;
                        }
                    case "DIAGNOSTIC-TROUBLE-CODE-OBD":
                    case "DIAGNOSTIC-TROUBLE-CODE-UDS":
                        {
                            var destValue = element.ElementNamed("EVENT-OBD-READINESS-GROUP");
                            if (destValue == null)
                            {
                                break;
                            }

                            // Same shape as the IUMPR group case. The EVENT-OBD-READINESS-GROUP
                            // text is wrapped under a new EVENT-READINESS-GROUPS when that is
                            // absent and IsNmToken accepts the text; otherwise the old child is
                            // dropped.
                            if (element.ElementNamed("EVENT-READINESS-GROUPS") == null && XmlTools.IsNmToken(destValue.Value))
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                XElement newReadinessGroups = new XElement(XName.Get("EVENT-READINESS-GROUPS", destValue.Name.NamespaceName));
                                XElement newReadinessGroup = new XElement(XName.Get("EVENT-OBD-READINESS-GROUP", destValue.Name.NamespaceName));
                                XElement newReadinessGroupValue = new XElement(XName.Get("EVENT-OBD-READINESS-GROUP", destValue.Name.NamespaceName));
                                newReadinessGroupValue.Value = destValue.Value;
                                destValue.AddAfterSelf(newReadinessGroups);
                                newReadinessGroups.Add(newReadinessGroup);
                                newReadinessGroup.Add(newReadinessGroupValue);
                                destValue.Remove();
                                break;
                            }

                            RemoveElementsNamed(element, "EVENT-OBD-READINESS-GROUP");
                            break;
                        }
                    case "DIAGNOSTIC-TROUBLE-CODE-PROPS":
                        {
                            // Four conversions run in sequence on the same element, and each later
                            // step sees what the earlier ones produced.
                            var freezeFrameContentRef = element.ElementNamed("FREEZE-FRAME-CONTENT-REF");
                            if (freezeFrameContentRef != null)
                            {
                                if (element.ElementNamed("SNAPSHOT-RECORD-CONTENTS") == null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    XElement newSnapshotRecordContents = new XElement(XName.Get("SNAPSHOT-RECORD-CONTENTS", element.Name.NamespaceName));
                                    XElement newSetRefConditional = new XElement(XName.Get("DIAGNOSTIC-DATA-IDENTIFIER-SET-REF-CONDITIONAL", element.Name.NamespaceName));
                                    XElement newSetRef = new XElement(freezeFrameContentRef);
                                    newSetRef.Name = XName.Get("DIAGNOSTIC-DATA-IDENTIFIER-SET-REF", element.Name.NamespaceName);
                                    // The ?? chain picks the first present of these names in the
                                    // order listed, falling back to the ref itself. The new
                                    // SNAPSHOT-RECORD-CONTENTS goes right after the chosen
                                    // element.
                                    XElement reference = element.ElementNamed("SIGNIFICANCE")
                                                         ?? element.ElementNamed("PRIORITY")
                                                         ?? element.ElementNamed("MEMORY-DESTINATION-REFS")
                                                         ?? element.ElementNamed("MAX-NUMBER-FREEZE-FRAME-RECORDS")
                                                         ?? element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS")
                                                         ?? element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS")
                                                         ?? element.ElementNamed("IMMEDIATE-NV-DATA-STORAGE")
                                                         ?? element.ElementNamed("FREEZE-FRAME-CONTENT-WWH-OBD-REF")
                                                         ?? freezeFrameContentRef;
                                    reference.AddAfterSelf(newSnapshotRecordContents);
                                    newSnapshotRecordContents.Add(newSetRefConditional);
                                    newSetRefConditional.Add(newSetRef);
                                    freezeFrameContentRef.Remove();
                                }
                                else
                                {
                                    RemoveElementsNamed(element, "FREEZE-FRAME-CONTENT-REF");
                                }
                            }

                            var wwhObdContentRef = element.ElementNamed("FREEZE-FRAME-CONTENT-WWH-OBD-REF");
                            if (wwhObdContentRef != null)
                            {
                                // FREEZE-FRAME-CONTENT-WWH-OBD-REF becomes a
                                // LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS list holding one set
                                // ref. The list is placed after IMMEDIATE-NV-DATA-STORAGE, or
                                // after the old ref itself.
                                if (element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS") == null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    XElement newLegislatedContents = new XElement(XName.Get("LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS", element.Name.NamespaceName));
                                    XElement newSetRefConditional = new XElement(XName.Get("DIAGNOSTIC-DATA-IDENTIFIER-SET-REF-CONDITIONAL", element.Name.NamespaceName));
                                    XElement newSetRef = new XElement(wwhObdContentRef);
                                    newSetRef.Name = XName.Get("DIAGNOSTIC-DATA-IDENTIFIER-SET-REF", element.Name.NamespaceName);
                                    XElement reference = element.ElementNamed("IMMEDIATE-NV-DATA-STORAGE") ?? wwhObdContentRef;
                                    reference.AddAfterSelf(newLegislatedContents);
                                    newLegislatedContents.Add(newSetRefConditional);
                                    newSetRefConditional.Add(newSetRef);
                                    wwhObdContentRef.Remove();
                                }
                                else
                                {
                                    RemoveElementsNamed(element, "FREEZE-FRAME-CONTENT-WWH-OBD-REF");
                                }
                            }

                            var wwhObdContents = element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS");
                            if (wwhObdContents != null)
                            {
                                // This step runs after the previous one. If that step has just
                                // created LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS, an existing
                                // WWH-OBDS list is dropped rather than renamed.
                                if (element.ElementNamed("LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS") == null)
                                {
                                    RenameElement(wwhObdContents, "LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS");
                                }
                                else
                                {
                                    RemoveElementsNamed(element, "LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS");
                                }
                            }

                            var memoryDestinationRefs = element.ElementNamed("MEMORY-DESTINATION-REFS");
                            if (memoryDestinationRefs == null)
                            {
                                break;
                            }

                            // With exactly one MEMORY-DESTINATION-REF and no
                            // DIAGNOSTIC-MEMORY-REF, the ref is renamed and placed before its
                            // container. It is then passed to MoveElementUp with the listed names,
                            // and the container is removed. Example: with two refs the count is 2,
                            // so the whole container goes to RemoveElementsNamed.
                            if (element.ElementNamed("DIAGNOSTIC-MEMORY-REF") == null && memoryDestinationRefs.ElementsNamed("MEMORY-DESTINATION-REF").Count == 1)
                            {
                                var memoryRef = memoryDestinationRefs.ElementNamed("MEMORY-DESTINATION-REF");
                                RenameElement(memoryRef, "DIAGNOSTIC-MEMORY-REF");
                                memoryRef.Remove();
                                memoryDestinationRefs.AddBeforeSelf(memoryRef);
                                MoveElementUp(memoryRef, new[] { "ENVIRONMENT-CAPTURE-TO-REPORTING", "EXTENDED-DATA-RECORDS", "FDC-THRESHOLD-STORAGE-VALUE", "FREEZE-FRAMES", "FREEZE-FRAME-CONTENT-REF", "FREEZE-FRAME-CONTENT-WWH-OBD-REF", "IMMEDIATE-NV-DATA-STORAGE", "LEGISLATED-FREEZE-FRAME-CONTENT-UDS-OBDS", "LEGISLATED-FREEZE-FRAME-CONTENT-WWH-OBDS", "MAX-NUMBER-FREEZE-FRAME-RECORDS" });
                                memoryDestinationRefs.Remove();
                                break;
                            }

                            RemoveElementsNamed(element, "MEMORY-DESTINATION-REFS");
                            break;
                        }
                    case "ECUC-SYMBOLIC-NAME-REFERENCE-DEF":
                        {
                            // The element is renamed ECUC-REFERENCE-DEF and given
                            // REQUIRES-SYMBOLIC-NAME-VALUE "true". The flag is created before
                            // DESTINATION-REF, or appended, when missing; an existing flag's text
                            // is overwritten. The lookup at the end therefore always finds a flag.
                            RegisterChange(ChangeType.NonBreaking, null);
                            element.Name = XName.Get("ECUC-REFERENCE-DEF", element.Name.NamespaceName);
                            if (element.ElementNamed("REQUIRES-SYMBOLIC-NAME-VALUE") == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                XElement destinationRef = element.ElementNamed("DESTINATION-REF");
                                if (destinationRef != null)
                                {
                                    destinationRef.AddBeforeSelf(new XElement(XName.Get("REQUIRES-SYMBOLIC-NAME-VALUE", element.Name.NamespaceName)));
                                }
                                else
                                {
                                    element.Add(new XElement(XName.Get("REQUIRES-SYMBOLIC-NAME-VALUE", element.Name.NamespaceName)));
                                }
                            }

                            element.ElementNamed("REQUIRES-SYMBOLIC-NAME-VALUE").Value = "true";
                            break;
                        }
                    case "ETHERNET-COMMUNICATION-CONNECTOR":
                        {
                            // IP-V-6-PATH-MTU-ENABLED is renamed PATH-MTU-ENABLED and moved after
                            // the last present of the listed siblings. If none of them exists, it
                            // is renamed in place. An existing PATH-MTU-ENABLED causes the old
                            // child to be dropped.
                            var pathMtuEnabled = element.ElementNamed("IP-V-6-PATH-MTU-ENABLED");
                            if (pathMtuEnabled != null)
                            {
                                if (element.ElementNamed("PATH-MTU-ENABLED") == null)
                                {
                                    pathMtuEnabled.Name = XName.Get("PATH-MTU-ENABLED", pathMtuEnabled.Name.NamespaceName);
                                    var reference = element.ElementNamed("IP-V-6-PATH-MTU-TIMEOUT");
                                    reference = element.ElementNamed("MAXIMUM-TRANSMISSION-UNIT") ?? reference;
                                    reference = element.ElementNamed("NEIGHBOR-CACHE-SIZE") ?? reference;
                                    reference = element.ElementNamed("NETWORK-ENDPOINT-REFS") ?? reference;
                                    if (reference != null)
                                    {
                                        pathMtuEnabled.Remove();
                                        reference.AddAfterSelf(pathMtuEnabled);
                                    }
                                }
                                else
                                {
                                    RemoveElementsNamed(element, "IP-V-6-PATH-MTU-ENABLED");
                                }
                            }

                            var pathMtuTimeout = element.ElementNamed("IP-V-6-PATH-MTU-TIMEOUT");
                            if (pathMtuTimeout == null)
                            {
                                break;
                            }

                            // The timeout is handled second, so its anchor chain can end with the
                            // already renamed PATH-MTU-ENABLED. This keeps the timeout after the
                            // enabled flag.
                            if (element.ElementNamed("PATH-MTU-TIMEOUT") == null)
                            {
                                pathMtuTimeout.Name = XName.Get("PATH-MTU-TIMEOUT", pathMtuTimeout.Name.NamespaceName);
                                var reference = element.ElementNamed("MAXIMUM-TRANSMISSION-UNIT");
                                reference = element.ElementNamed("NEIGHBOR-CACHE-SIZE") ?? reference;
                                reference = element.ElementNamed("NETWORK-ENDPOINT-REFS") ?? reference;
                                reference = element.ElementNamed("PATH-MTU-ENABLED") ?? reference;
                                if (reference != null)
                                {
                                    pathMtuTimeout.Remove();
                                    reference.AddAfterSelf(pathMtuTimeout);
                                }
                                break;
                            }

                            RemoveElementsNamed(element, "IP-V-6-PATH-MTU-TIMEOUT");
                            break;
                        }
                    case "ETHERNET-FRAME":
                        {
                            // An ETHERNET-FRAME element is renamed GENERIC-ETHERNET-FRAME with a
                            // Breaking warning. DEST attributes that point at it are rewritten to
                            // the same name in the second switch.
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(Resources.MessageConverterdEthernetFrameToGenericEthernetFrame, element));
                            element.Name = XName.Get("GENERIC-ETHERNET-FRAME", element.Name.NamespaceName);
                            break;
                        }
                    case "FIELD-SENDER-COM-SPEC":
                    case "NONQUEUED-SENDER-COM-SPEC":
                    case "QUEUED-SENDER-COM-SPEC":
                    {
                        // DATA-UPDATE-PERIOD is wrapped into a new TRANSMISSION-PROPS. The wrapper
                        // goes after the first present of TRANSMISSION-ACKNOWLEDGE, SENDER-INTENT,
                        // NETWORK-REPRESENTATION and HANDLE-OUT-OF-RANGE, or after the period
                        // itself, and the period is then moved inside it. An existing
                        // TRANSMISSION-PROPS means the period is dropped.
                        var destValue = element.ElementNamed("DATA-UPDATE-PERIOD");
                        if (destValue == null)
                        {
                            break;
                        }

                        if (element.ElementNamed("TRANSMISSION-PROPS") == null)
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            XElement reference = element.ElementNamed("TRANSMISSION-ACKNOWLEDGE");
                            reference ??= element.ElementNamed("SENDER-INTENT")
                                          ?? element.ElementNamed("NETWORK-REPRESENTATION")
                                          ?? element.ElementNamed("HANDLE-OUT-OF-RANGE")
                                          ?? destValue;
                            var newPropsParent = new XElement(XName.Get("TRANSMISSION-PROPS", destValue.Name.NamespaceName));
                            reference.AddAfterSelf(newPropsParent);
                            destValue.Remove();
                            newPropsParent.Add(destValue);
                        }
                        else
                        {
                            RemoveElementsNamed(element, "DATA-UPDATE-PERIOD");
                        }
                        break;
                    }
                    case "GLOBAL-TIME-DOMAIN":
                        {
                            // reference tracks the sibling after which the next new container
                            // goes. It starts as the last present of the header and property names
                            // and advances as each container is handled, so the created containers
                            // keep their order.
                            XElement reference = element.ElementNamed("SHORT-NAME");
                            reference = element.ElementNamed("SHORT-NAME-FRAGMENTS") ?? reference;
                            reference = element.ElementNamed("LONG-NAME") ?? reference;
                            reference = element.ElementNamed("DESC") ?? reference;
                            reference = element.ElementNamed("CATEGORY") ?? reference;
                            reference = element.ElementNamed("ADMIN-DATA") ?? reference;
                            reference = element.ElementNamed("INTRODUCTION") ?? reference;
                            reference = element.ElementNamed("ANNOTATIONS") ?? reference;
                            reference = element.ElementNamed("VARIATION-POINT") ?? reference;
                            reference = element.ElementNamed("COMMUNICATION-CLUSTER-REFS") ?? reference;
                            reference = element.ElementNamed("DEBOUNCE-TIME") ?? reference;
                            reference = element.ElementNamed("DOMAIN-ID") ?? reference;
                            reference = element.ElementNamed("FOLLOW-UP-TIMEOUT-VALUE") ?? reference;
                            reference = element.ElementNamed("GATEWAYS") ?? reference;
                            reference = element.ElementNamed("GLOBAL-TIME-CORRECTION-PROPS") ?? reference;
                            reference = element.ElementNamed("GLOBAL-TIME-DOMAIN-PROPERTYS") ?? reference;
                            var destValue = element.ElementNamed("GLOBAL-TIME-DOMAIN-PROPS");
                            if (destValue != null)
                            {
                                // GLOBAL-TIME-DOMAIN-PROPS is renamed to
                                // GLOBAL-TIME-DOMAIN-PROPERTYS unless that name already exists, in
                                // which case it is dropped with a Breaking warning. Either way,
                                // the surviving container becomes the anchor.
                                var globalTimeDomainProps = element.ElementNamed("GLOBAL-TIME-DOMAIN-PROPERTYS");
                                if (globalTimeDomainProps == null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    destValue.Name = XName.Get("GLOBAL-TIME-DOMAIN-PROPERTYS", element.Name.NamespaceName);
                                    reference = destValue;
                                }
                                else
                                {
                                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, destValue.Parent.Name.LocalName), destValue));
                                    destValue.Remove();
                                    reference = globalTimeDomainProps;
                                }
                            }

                            destValue = element.ElementNamed("MASTER");
                            if (destValue != null)
                            {
                                var globalTimeMasters = element.ElementNamed("GLOBAL-TIME-MASTERS");
                                if (globalTimeMasters == null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    // MASTER's children still have a parent, so passing them to
                                    // the constructor makes LINQ to XML add copies. MASTER is then
                                    // detached together with the originals.
                                    globalTimeMasters = new XElement(XName.Get("GLOBAL-TIME-MASTERS", element.Name.NamespaceName), destValue.Elements());
                                    if (reference == null)
                                    {
                                        element.AddFirst(globalTimeMasters);
                                    }
                                    else
                                    {
                                        reference.AddAfterSelf(globalTimeMasters);
                                    }
                                    reference = globalTimeMasters;
                                    destValue.Remove();
                                }
                                else
                                {
                                    RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, destValue.Parent.Name.LocalName), destValue));
                                    destValue.Remove();
                                    reference = globalTimeMasters;
                                }
                            }

                            // A GLOBAL-TIME-PDU-REF that is still present moves the anchor
                            // forward, so the containers created later go after it.
                            reference = element.ElementNamed("GLOBAL-TIME-PDU-REF") ?? reference;

                            destValue = element.ElementNamed("SUB-DOMAIN-REFS");
                            if (destValue != null)
                            {
                                var globalTimeSubDomains = element.ElementNamed("GLOBAL-TIME-SUB-DOMAINS");
                                if (globalTimeSubDomains == null)
                                {
                                    RegisterChange(ChangeType.NonBreaking, null);
                                    globalTimeSubDomains = new XElement(XName.Get("GLOBAL-TIME-SUB-DOMAINS", element.Name.NamespaceName));
                                    if (reference == null)
                                    {
                                        element.AddFirst(globalTimeSubDomains);
                                    }
                                    else
                                    {
                                        reference.AddAfterSelf(globalTimeSubDomains);
                                    }
                                    reference = globalTimeSubDomains;
                                }

                                // Each sub-domain ref is renamed GLOBAL-TIME-DOMAIN-REF and added
                                // under a new conditional. It still has SUB-DOMAIN-REFS as its
                                // parent, so Add stores a copy; the originals leave with
                                // SUB-DOMAIN-REFS below.
                                foreach (XElement child in destValue.Elements())
                                {
                                    var newConditional = new XElement(XName.Get("GLOBAL-TIME-DOMAIN-REF-CONDITIONAL", element.Name.NamespaceName));
                                    globalTimeSubDomains.Add(newConditional);
                                    child.Name = XName.Get("GLOBAL-TIME-DOMAIN-REF", element.Name.NamespaceName);
                                    newConditional.Add(child);
                                }

                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, destValue.Parent.Name.LocalName), destValue));
                                destValue.Remove();
                            }

                            reference = element.ElementNamed("OFFSET-TIME-DOMAIN-REF") ?? reference;

                            destValue = element.ElementNamed("GLOBAL-TIME-PDU-TRIGGERING-REF");
                            if (destValue == null)
                            {
                                break;
                            }

                            // GLOBAL-TIME-PDU-TRIGGERING-REF becomes an entry of PDU-TRIGGERINGS,
                            // reusing the container if it exists. The renamed ref is still a child
                            // of the domain when it is added, so a copy goes into the conditional,
                            // and the original is then detached with a Breaking warning.
                            var pduTriggerings = element.ElementNamed("PDU-TRIGGERINGS");
                            if (pduTriggerings == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                pduTriggerings = new XElement(XName.Get("PDU-TRIGGERINGS", element.Name.NamespaceName));
                                if (reference == null)
                                {
                                    element.AddFirst(pduTriggerings);
                                }
                                else
                                {
                                    reference.AddAfterSelf(pduTriggerings);
                                }
                            }
                            var newCondiitonal = new XElement(XName.Get("PDU-TRIGGERING-REF-CONDITIONAL", element.Name.NamespaceName));
                            pduTriggerings.Add(newCondiitonal);
                            destValue.Name = XName.Get("PDU-TRIGGERING-REF", element.Name.NamespaceName);
                            newCondiitonal.Add(destValue);
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, destValue.Parent.Name.LocalName), destValue));
                            destValue.Remove();
                            break;
                        }
                    case "LIN-ERROR-RESPONSE":
                        {
                            var frameTriggeringRef = element.ElementNamed("FRAME-TRIGGERING-REF");
                            var responseErrorPosition = element.ElementNamed("RESPONSE-ERROR-POSITION");
                            var responseErrorRef = element.ElementNamed("RESPONSE-ERROR-REF");
                            // A RESPONSE-ERROR-REF is derived only when both old children exist
                            // and no new ref does. The path is: frame triggering, its FRAME-REF,
                            // the frame, the PDU-REF of the first PDU-TO-FRAME-MAPPING, the PDU,
                            // and finally the I-SIGNAL-TO-I-PDU-MAPPING whose START-POSITION
                            // equals RESPONSE-ERROR-POSITION, which gives the signal path. The
                            // null-conditional steps end without a ref at any missing link.
                            if (frameTriggeringRef != null && responseErrorPosition != null && responseErrorRef == null)
                            {
                                string signalPath = string.Empty;
                                XDocument document = element.Document;
                                XElement frameTriggering = document.FindElementByARPath(frameTriggeringRef.Value);
                                XElement frameRef = frameTriggering?.ElementNamed("FRAME-REF");
                                XElement frame = document.FindElementByARPath(frameRef?.Value);
                                XElement pduRef = frame?.ElementNamed("PDU-TO-FRAME-MAPPINGS")?.ElementsNamed("PDU-TO-FRAME-MAPPING")?.FirstOrDefault()?.ElementNamed("PDU-REF");
                                XElement pdu = document.FindElementByARPath(pduRef?.Value);
                                if (pdu?.ElementNamed("I-SIGNAL-TO-PDU-MAPPINGS") != null)
                                {
                                    foreach (XElement signalToPduMapping in pdu.ElementNamed("I-SIGNAL-TO-PDU-MAPPINGS").ElementsNamed("I-SIGNAL-TO-I-PDU-MAPPING"))
                                    {
                                        if (signalToPduMapping.ElementNamed("START-POSITION")?.Value == responseErrorPosition.Value)
                                        {
                                            signalPath = signalToPduMapping.ElementNamed("I-SIGNAL-REF")?.Value;
                                            break;
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(signalPath))
                                    {
                                        // Only the first PDU-TRIGGERING-REF of the frame
                                        // triggering is followed. The first I-signal triggering
                                        // whose I-SIGNAL-REF equals the found signal path becomes
                                        // RESPONSE-ERROR-REF, with DEST set to that triggering's
                                        // element name and text set to its path. Example: position
                                        // "7" matches the mapping whose START-POSITION is "7".
                                        XElement pduTriggeringRef = frameTriggering.ElementNamed("PDU-TRIGGERINGS")?.ElementNamed("PDU-TRIGGERING-REF-CONDITIONAL")?.ElementNamed("PDU-TRIGGERING-REF");
                                        XElement pduTriggering = document.FindElementByARPath(pduTriggeringRef?.Value);
                                        if (pduTriggering?.ElementNamed("I-SIGNAL-TRIGGERINGS") != null)
                                        {
                                            foreach (XElement signalTriggeringConditional in pduTriggering.ElementNamed("I-SIGNAL-TRIGGERINGS").ElementsNamed("I-SIGNAL-TRIGGERING-REF-CONDITIONAL"))
                                            {
                                                string signalTriggeringPath = signalTriggeringConditional?.ElementNamed("I-SIGNAL-TRIGGERING-REF")?.Value;
                                                XElement signalTriggering = document.FindElementByARPath(signalTriggeringPath);
                                                if (signalTriggering?.ElementNamed("I-SIGNAL-REF")?.Value == signalPath)
                                                {
                                                    var newResponseErrorRef = new XElement(XName.Get("RESPONSE-ERROR-REF", element.Name.NamespaceName));
                                                    newResponseErrorRef.SetAttributeValue("DEST", signalTriggering.Name.LocalName);
                                                    newResponseErrorRef.Value = signalTriggeringPath;
                                                    element.Add(newResponseErrorRef);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The two old children are removed with Breaking warnings whether or
                            // not a RESPONSE-ERROR-REF was derived.
                            if (frameTriggeringRef != null)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, frameTriggeringRef.Name.LocalName, frameTriggeringRef.Parent.Name.LocalName), frameTriggeringRef));
                                frameTriggeringRef.Remove();
                            }

                            if (responseErrorPosition != null)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, responseErrorPosition.Name.LocalName, responseErrorPosition.Parent.Name.LocalName), responseErrorPosition));
                                responseErrorPosition.Remove();
                            }
                            break;
                        }
                    case "NDP-PROPS":
                        {
                            var delayFirstProbeTime = element.ElementNamed("TCP-IP-NDP-DELAY-FIRST-PROBE-TIME");
                            if (delayFirstProbeTime == null)
                            {
                                break;
                            }

                            // TCP-IP-NDP-DELAY-FIRST-PROBE-TIME becomes a new -VALUE sibling
                            // holding ReadArInteger of the old text, written with int.ToString. If
                            // a -VALUE sibling already exists, the old element goes to
                            // RemoveElement instead.
                            var delayFirstProbeTimeValue = element.ElementNamed("TCP-IP-NDP-DELAY-FIRST-PROBE-TIME-VALUE");
                            if (delayFirstProbeTimeValue == null)
                            {
                                delayFirstProbeTimeValue = new XElement(XName.Get("TCP-IP-NDP-DELAY-FIRST-PROBE-TIME-VALUE", element.Name.NamespaceName));
                                delayFirstProbeTime.AddAfterSelf(delayFirstProbeTimeValue);
                                delayFirstProbeTimeValue.Value = ReadArInteger(delayFirstProbeTime.Value).ToString();
                                RegisterChange(ChangeType.NonBreaking, null);
                                delayFirstProbeTime.Remove();
                                break;
                            }

                            RemoveElement(delayFirstProbeTime);
                            break;
                        }
                    case "NONQUEUED-RECEIVER-COM-SPEC":
                    case "QUEUED-RECEIVER-COM-SPEC":
                        {
                            var destValue = element.ElementNamed("DATA-UPDATE-PERIOD");
                            if (destValue == null)
                            {
                                break;
                            }

                            // Receiver counterpart of the sender com-spec case: the period goes
                            // into RECEPTION-PROPS, placed after the first present of
                            // RECEIVER-INTENT and the six names that follow, or after the period
                            // itself.
                            if (element.ElementNamed("RECEPTION-PROPS") == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                XElement reference = element.ElementNamed("RECEIVER-INTENT");
                                reference ??= element.ElementNamed("NETWORK-REPRESENTATION")
                                              ?? element.ElementNamed("MAX-NO-NEW-OR-REPEATED-DATA")
                                              ?? element.ElementNamed("MAX-DELTA-COUNTER-INIT")
                                              ?? element.ElementNamed("HANDLE-OUT-OF-RANGE-STATUS")
                                              ?? element.ElementNamed("HANDLE-OUT-OF-RANGE")
                                              ?? element.ElementNamed("EXTERNAL-REPLACEMENT-REF")
                                              ?? destValue;
                                var newPropsParent = new XElement(XName.Get("RECEPTION-PROPS", destValue.Name.NamespaceName));
                                reference.AddAfterSelf(newPropsParent);
                                destValue.Remove();
                                newPropsParent.Add(destValue);
                            }
                            else
                            {
                                RemoveElementsNamed(element, "DATA-UPDATE-PERIOD");
                            }
                            break;
                        }
                    case "NV-BLOCK-DESCRIPTOR":
                        {
                            // WRITING-STRATEGY-ROLE is wrapped into a new WRITING-STRATEGYS at its
                            // position and renamed ROLE-BASED-DATA-ASSIGNMENT. An existing
                            // WRITING-STRATEGYS means it is dropped instead.
                            XElement destValue = element.ElementNamed("WRITING-STRATEGY-ROLE");
                            if (destValue == null)
                            {
                                break;
                            }

                            var parent = element.ElementNamed("WRITING-STRATEGYS");
                            if (parent == null)
                            {
                                parent = new XElement(XName.Get("WRITING-STRATEGYS", element.Name.NamespaceName));
                                destValue.AddAfterSelf(parent);
                                destValue.Remove();
                                parent.Add(destValue);
                                RenameElement(destValue, "ROLE-BASED-DATA-ASSIGNMENT");
                            }
                            else
                            {
                                RemoveElementsNamed(element, "WRITING-STRATEGY-ROLE");
                            }

                            break;
                        }
                    case "OBJECT-DEFINTION-REF":
                        {
                            // This name already passed the second switch's DEST check under the
                            // same name. Reaching this point means it was not removed there, and
                            // only now is it renamed OBJECT-DEFINITION-REF.
                            RegisterChange(ChangeType.NonBreaking, null);
                            element.Name = XName.Get("OBJECT-DEFINITION-REF", element.Name.NamespaceName);
                            break;
                        }
                    case "OBJECT-DEFINTION-REFS":
                        {
                            var destValue = element;
                            // A sibling already named OBJECT-DEFINITION-REFS wins, and this
                            // container is dropped with a Breaking warning. Otherwise the
                            // container is renamed, and its refs are visited next.
                            if (element.Parent.ElementNamed("OBJECT-DEFINITION-REFS") != null)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, element.Name.LocalName), element));
                                destValue.Remove();
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            destValue.Name = XName.Get("OBJECT-DEFINITION-REFS", destValue.Name.NamespaceName);
                            break;
                        }
                    case "OUT-MEASURMENT-SET":
                        {
                            var destValue = element;
                            // The element is renamed OUT-MEASUREMENT-SET and, when a
                            // LOC-MEASUREMENT-SET sibling exists, moved right after it. A sibling
                            // that already has the target name causes removal instead.
                            if (element.Parent.ElementNamed("OUT-MEASUREMENT-SET") != null)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, element.Name.LocalName), element));
                                destValue.Remove();
                                break;
                            }

                            RegisterChange(ChangeType.NonBreaking, null);
                            destValue.Name = XName.Get("OUT-MEASUREMENT-SET", destValue.Name.NamespaceName);
                            XElement loc = element.Parent.ElementNamed("LOC-MEASUREMENT-SET");
                            if (loc != null)
                            {
                                destValue.Remove();
                                loc.AddAfterSelf(destValue);
                            }

                            break;
                        }
                    case "PORT-INTERFACE-BLUEPRINT-MAPPING":
                    case "PORT-PROTOTYPE-BLUEPRINT-MAPPING":
                        {
                            // The mapping and its blueprint and derived refs get generic names.
                            // Children with any other name keep their names.
                            RegisterChange(ChangeType.NonBreaking, null);
                            element.Name = XName.Get("BLUEPRINT-MAPPING", element.Name.NamespaceName);
                            foreach (var mappingChild in element.Elements().ToList())
                            {
                                switch (mappingChild.Name.LocalName)
                                {
                                    case "PORT-INTERFACE-BLUEPRINT-REF":
                                    case "PORT-PROTOTYPE-BLUEPRINT-REF":
                                        {
                                            RegisterChange(ChangeType.NonBreaking, null);
                                            mappingChild.Name = XName.Get("BLUEPRINT-REF", mappingChild.Name.NamespaceName);
                                            break;
                                        }
                                    case "DERIVED-PORT-INTERFACE-REF":
                                    case "DERIVED-PORT-PROTOTYPE-REF":
                                        {
                                            RegisterChange(ChangeType.NonBreaking, null);
                                            mappingChild.Name = XName.Get("DERIVED-OBJECT-REF", mappingChild.Name.NamespaceName);
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    case "REFERENCE-BASE":
                        {
                            XElement baseIsThisPackage = element.ElementNamed("BASE-IS-THIS-PACKAGE");
                            if (baseIsThisPackage == null)
                            {
                                break;
                            }

                            // A false flag ("0" or "false") is simply dropped. A true flag is
                            // replaced by a PACKAGE-REF with DEST AR-PACKAGE and text from
                            // GetAutosarPath of this REFERENCE-BASE, placed after GLOBAL-ELEMENTS,
                            // GLOBAL-IN-PACKAGE-REFS or the flag. If a PACKAGE-REF with that same
                            // path already exists, the flag is just dropped; if it has a different
                            // path, the flag goes to RemoveElement.
                            if (baseIsThisPackage.Value == "0" || baseIsThisPackage.Value == "false")
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                baseIsThisPackage.Remove();
                                break;
                            }

                            XElement packageRef = element.ElementNamed("PACKAGE-REF");
                            if (packageRef == null)
                            {
                                XElement reference = element.ElementNamed("GLOBAL-ELEMENTS");
                                reference ??= element.ElementNamed("GLOBAL-IN-PACKAGE-REFS") ?? baseIsThisPackage;
                                packageRef = new XElement(XName.Get("PACKAGE-REF", element.Name.NamespaceName));
                                packageRef.Value = element.GetAutosarPath();
                                packageRef.SetAttributeValue("DEST", "AR-PACKAGE");
                                reference.AddAfterSelf(packageRef);
                                RegisterChange(ChangeType.NonBreaking, null);
                                baseIsThisPackage.Remove();
                                break;
                            }

                            if (packageRef.Value == element.GetAutosarPath())
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                baseIsThisPackage.Remove();
                                break;
                            }

                            RemoveElement(baseIsThisPackage);
                            break;
                        }
                    case "SOMEIP-TRANSFORMATION-I-SIGNAL-PROPS-CONDITIONAL":
                        {
                            if (element.ElementNamed("IMPLEMENTS-LEGACY-STRING-SERIALIZATION") == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                var stringHandling = element.ElementNamed("IMPLEMENTS-SOMEIP-STRING-HANDLING");
                                // The new flag is the inverse of the old one. A missing
                                // IMPLEMENTS-SOMEIP-STRING-HANDLING, or one with "0" or "false",
                                // gives IMPLEMENTS-LEGACY-STRING-SERIALIZATION "true". Any other
                                // text, for example "true" or "1", gives "false".
                                bool isLegacySerialization = stringHandling == null || stringHandling.Value == "0" || stringHandling.Value == "false";
                                var legacySerialization = new XElement(XName.Get("IMPLEMENTS-LEGACY-STRING-SERIALIZATION", element.Name.NamespaceName));
                                legacySerialization.Value = isLegacySerialization ? "true" : "false";
                                // The flag is inserted after the first present of TRANSFORMER-REF,
                                // DATA-PROTOTYPE-TRANSFORMATION-PROPS and CS-ERROR-REACTION;
                                // otherwise it becomes the first child.
                                XElement reference = element.ElementNamed("TRANSFORMER-REF")
                                                     ?? element.ElementNamed("DATA-PROTOTYPE-TRANSFORMATION-PROPS")
                                                     ?? element.ElementNamed("CS-ERROR-REACTION");
                                if (reference != null)
                                {
                                    reference.AddAfterSelf(legacySerialization);
                                }
                                else
                                {
                                    element.AddFirst(legacySerialization);
                                }
                                stringHandling?.Remove();
                            }
                            else
                            {
                                RemoveElementsNamed(element, "IMPLEMENTS-SOMEIP-STRING-HANDLING");
                            }

                            var tlvDataIdRefs = element.ElementNamed("TLV-DATA-ID-0-REFS");
                            if (tlvDataIdRefs == null)
                            {
                                break;
                            }

                            // TLV-DATA-ID-0-REFS and each TLV-DATA-ID-0-REF inside it are renamed
                            // to the DEFINITION forms, unless the new container already exists.
                            if (element.ElementNamed("TLV-DATA-ID-DEFINITION-REFS") == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                tlvDataIdRefs.Name = XName.Get("TLV-DATA-ID-DEFINITION-REFS", tlvDataIdRefs.Name.NamespaceName);
                                foreach (var tlvDataIdRef in tlvDataIdRefs.ElementsNamed("TLV-DATA-ID-0-REF"))
                                {
                                    tlvDataIdRef.Name = XName.Get("TLV-DATA-ID-DEFINITION-REF", tlvDataIdRef.Name.NamespaceName);
                                }
                                break;
                            }

                            RemoveElementsNamed(element, "TLV-DATA-ID-0-REFS");
                            break;
                        }
                    case "SPEED":
                        {
                            // SPEED becomes BAUDRATE = speed × 1000; for example, "500" gives
                            // "500000". The conversion is skipped with a Breaking warning when the
                            // speed is negative or a BAUDRATE already exists. SPEED is removed in
                            // every branch, and recursion stops.
                            int speed = ReadArInteger(element.Value);
                            XElement baudrate = element.Parent.ElementNamed("BAUDRATE");
                            if (speed < 0)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemovedSPEEDElementFromXElementValueIsNegative, element.Parent.Name.LocalName, element.Value), element.Parent));
                            }
                            else if (baudrate != null)
                            {
                                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, baudrate.Name.LocalName, baudrate.Parent.Name.LocalName), baudrate.Parent));
                            }
                            else
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                // The cast to ulong happens only for speed ≥ 0. The product is
                                // computed in 64 bits, so any int value times 1000 fits.
                                ulong baudrateValue = (ulong)speed * 1000ul;
                                // BAUDRATE goes before the last present of PROTOCOL-VERSION,
                                // PROTOCOL-NAME and PHYSICAL-CHANNELS, or before SPEED itself. The
                                // number is written with the invariant culture.
                                XElement reference = element;
                                reference = element.Parent.ElementNamed("PROTOCOL-VERSION") ?? reference;
                                reference = element.Parent.ElementNamed("PROTOCOL-NAME") ?? reference;
                                reference = element.Parent.ElementNamed("PHYSICAL-CHANNELS") ?? reference;
                                reference.AddBeforeSelf(new XElement(XName.Get("BAUDRATE", element.Name.NamespaceName), baudrateValue.ToString(CultureInfo.InvariantCulture)));
                            }

                            element.Remove();
                            continueRecursion = true;
                            break;
                        }
                    case "SWC-SERVICE-DEPENDENCY-IREF":
                        {
                            // If an IN-SYSTEM iref sibling already exists, every
                            // SWC-SERVICE-DEPENDENCY-IREF of the parent is handed to
                            // RemoveElementsNamed and recursion stops. Otherwise this element is
                            // converted in place, as in the DIAGNOSTIC-SERVICE-SW-MAPPING case,
                            // and its children are visited.
                            if (element.Parent.ElementNamed("SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF") != null)
                            {
                                RemoveElementsNamed(element.Parent, "SWC-SERVICE-DEPENDENCY-IREF");
                                continueRecursion = true;
                                break;
                            }

                            RemoveElementsNamed(element, "BASE-REF");
                            RegisterChange(ChangeType.NonBreaking, null);
                            element.Name = XName.Get("SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF", element.Name.NamespaceName);
                            var rootContextRef = element.ElementNamed("ROOT-CONTEXT-REF");
                            if (rootContextRef != null)
                            {
                                rootContextRef.Name = XName.Get("CONTEXT-ROOT-SW-COMPOSITION-REF", rootContextRef.Name.NamespaceName);
                            }
                            break;
                        }
                    case "SWC-TO-ECU-MAPPING":
                        {
                            // PARTITION-REF is replaced by three things: a new
                            // APPLICATION-PARTITION in the package that holds the SYSTEM-MAPPING,
                            // an APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING that pairs it with
                            // the old ref, and one SWC-TO-APPLICATION-PARTITION-MAPPING for each
                            // COMPONENT-IREF.
                            XElement partitionRef = element.ElementNamed("PARTITION-REF");
                            if (partitionRef == null)
                            {
                                break;
                            }

                            var systemMapping = element.AncestorNamed("SYSTEM-MAPPING");
                            // processedSystemMappings records the system mappings this case has
                            // already converted into. Only on the first visit is an existing
                            // APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING taken to mean
                            // PARTITION-REF must be dropped. Later visits skip that test, because
                            // any such mapping found then was created here.
                            if (!processedSystemMappings.Contains(systemMapping) && systemMapping.DescendantNamed("APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING") != null)
                            {
                                RemoveElementsNamed(element, "PARTITION-REF");
                                break;
                            }

                            processedSystemMappings.Add(systemMapping);

                            RegisterChange(ChangeType.NonBreaking, null);

                            var package = systemMapping.AncestorNamed("AR-PACKAGE");
                            var packageArElementsParent = package.ElementNamed("ELEMENTS");
                            // The name is "ApplicationPartition_" plus the mapping's SHORT-NAME.
                            // If it is over 128 characters or already taken in the package,
                            // ApplicationPartition1, 2, … are tried until one is free. Example:
                            // "Swc" gives "ApplicationPartition_Swc"; a 108-character short name
                            // gives 129 characters and falls back to the numbered names.
                            var newAppPartitionName = "ApplicationPartition_" + element.ElementNamed("SHORT-NAME").Value;
                            if (newAppPartitionName.Length > 128 || AutosarXmlSearcher.TryFindElementOrPackageInPackage(package, newAppPartitionName, out var errorElement))
                            {
                                int i = 0;
                                do
                                {
                                    i++;
                                    newAppPartitionName = "ApplicationPartition" + i;

                                } while (AutosarXmlSearcher.TryFindElementOrPackageInPackage(package, newAppPartitionName, out errorElement));
                            }

                            // All new elements use the namespace of the package's ELEMENTS
                            // container.
                            var namespaceName = packageArElementsParent.Name.NamespaceName;

                            // create ApplicationPartition
                            var appPartition = new XElement(XName.Get("APPLICATION-PARTITION", namespaceName));
                            appPartition.Add(new XElement(XName.Get("SHORT-NAME", namespaceName), newAppPartitionName));
                            packageArElementsParent.Add(appPartition);
                            // partitionPath is taken after the partition is attached, so
                            // GetAutosarPath sees it in place. Both new APPLICATION-PARTITION-REF
                            // elements carry this path.
                            string partitionPath = appPartition.GetAutosarPath();

                            string newE2AMappingName;
                            var appPartitionToEcuPartitionMappingsParent = systemMapping.ElementNamed("APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS");
                            if (appPartitionToEcuPartitionMappingsParent == null)
                            {
                                appPartitionToEcuPartitionMappingsParent = new XElement(XName.Get("APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPINGS", namespaceName));

                                // When the mappings container is new, it goes after the last
                                // present header child of the SYSTEM-MAPPING.
                                XElement reference = systemMapping.ElementNamed("SHORT-NAME");
                                reference = systemMapping.ElementNamed("SHORT-NAME-FRAGMENTS") ?? reference;
                                reference = systemMapping.ElementNamed("LONG-NAME") ?? reference;
                                reference = systemMapping.ElementNamed("DESC") ?? reference;
                                reference = systemMapping.ElementNamed("CATEGORY") ?? reference;
                                reference = systemMapping.ElementNamed("ADMIN-DATA") ?? reference;
                                reference = systemMapping.ElementNamed("INTRODUCTION") ?? reference;
                                reference = systemMapping.ElementNamed("ANNOTATIONS") ?? reference;
                                reference.AddAfterSelf(appPartitionToEcuPartitionMappingsParent);
                            }
                            // j restarts at 1 and increases while systemMapping.GetChildShortNames
                            // contains the candidate. For example, if
                            // ApplicationPartitionToEcuPartitionMapping1 is taken, 2 is tried
                            // next.
                            int j = 0;
                            do
                            {
                                j++;
                                newE2AMappingName = "ApplicationPartitionToEcuPartitionMapping" + j;
                            } while (systemMapping.GetChildShortNames().Contains(newE2AMappingName));

                            var ecuPartition = new XElement(XName.Get("APPLICATION-PARTITION-TO-ECU-PARTITION-MAPPING", namespaceName));
                            ecuPartition.Add(new XElement(XName.Get("SHORT-NAME", namespaceName), newE2AMappingName));
                            appPartitionToEcuPartitionMappingsParent.Add(ecuPartition);

                            var appPartitionRefsParent = new XElement(XName.Get("APPLICATION-PARTITION-REFS", namespaceName));
                            ecuPartition.Add(appPartitionRefsParent);

                            var appPartitionRef = new XElement(XName.Get("APPLICATION-PARTITION-REF", namespaceName), partitionPath);
                            appPartitionRef.Add(new XAttribute("DEST", "APPLICATION-PARTITION"));
                            appPartitionRefsParent.Add(appPartitionRef);

                            // The original PARTITION-REF is detached, renamed ECU-PARTITION-REF
                            // and moved into the new mapping, so the SWC-TO-ECU-MAPPING no longer
                            // holds it.
                            partitionRef.Remove();
                            partitionRef.Name = XName.Get("ECU-PARTITION-REF", namespaceName);
                            ecuPartition.Add(partitionRef);

                            var swComponentRefsParent = element.ElementNamed("COMPONENT-IREFS");
                            // Without COMPONENT-IREF children no SWC mapping is built. The new
                            // partition and its ECU-partition mapping stay in place.
                            if (swComponentRefsParent == null || swComponentRefsParent.ElementsNamed("COMPONENT-IREF").Any() == false)
                            {
                                break;
                            }

                            // AppPartition (to ecu partition mapping to) exists. Now create SwComponent mapping
                            var swToAppPartitionMappings = systemMapping.ElementNamed("SWC-TO-APPLICATION-PARTITION-MAPPINGS");
                            if (swToAppPartitionMappings == null)
                            {
                                swToAppPartitionMappings = new XElement(XName.Get("SWC-TO-APPLICATION-PARTITION-MAPPINGS", namespaceName));

                                // A new SWC-TO-APPLICATION-PARTITION-MAPPINGS container goes after
                                // VARIATION-POINT if present, otherwise at the end of the system
                                // mapping.
                                XElement reference = systemMapping.ElementNamed("VARIATION-POINT");
                                if (reference != null)
                                {
                                    reference.AddAfterSelf(swToAppPartitionMappings);
                                }
                                else
                                {
                                    systemMapping.Add(swToAppPartitionMappings);
                                }
                            }
                            foreach (var swComponentPrototypeIRef in swComponentRefsParent.ElementsNamed("COMPONENT-IREF"))
                            {
                                // k restarts at 1 for every iref, and the loop relies on
                                // GetChildShortNames to skip names that are already taken.
                                int k = 0;
                                do
                                {
                                    k++;
                                    newE2AMappingName = "SwcToApplicationPartitionMapping" + k;
                                } while (systemMapping.GetChildShortNames().Contains(newE2AMappingName));


                                var swCompToAppPartition = new XElement(XName.Get("SWC-TO-APPLICATION-PARTITION-MAPPING", namespaceName));
                                swCompToAppPartition.Add(new XElement(XName.Get("SHORT-NAME", namespaceName), newE2AMappingName));
                                swToAppPartitionMappings.Add(swCompToAppPartition);

                                var appPartitionRef2 = new XElement(XName.Get("APPLICATION-PARTITION-REF", namespaceName), partitionPath);
                                appPartitionRef2.Add(new XAttribute("DEST", "APPLICATION-PARTITION"));
                                swCompToAppPartition.Add(appPartitionRef2);

                                // Each COMPONENT-IREF is deep-copied and the copy renamed, so the
                                // originals stay under COMPONENT-IREFS.
                                var swComponentPrototypeRef = new XElement(swComponentPrototypeIRef);
                                swComponentPrototypeRef.Name = XName.Get("SW-COMPONENT-PROTOTYPE-IREF", namespaceName);
                                swCompToAppPartition.Add(swComponentPrototypeRef);
                            }

                            break;
                        }
                    case "TEST-RESULT-REF":
                        {
                            XElement destValue = element;
                            // The element is renamed in place first. The new container goes before
                            // REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS-REF, or is appended.
                            // Because the element still has its old parent, parent.Add stores a
                            // copy, and the Remove that follows detaches the original.
                            destValue.Name = XName.Get("DIAGNOSTIC-TEST-RESULT-REF", element.Name.NamespaceName);

                            var parent = element.Parent.ElementNamed("DIAGNOSTIC-TEST-RESULT-REFS");
                            if (parent == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                XElement reference = element.Parent.ElementNamed("REQUEST-ON-BOARD-MONITORING-TEST-RESULTS-CLASS-REF");
                                if (reference == null)
                                {
                                    element.Parent.Add(new XElement(XName.Get("DIAGNOSTIC-TEST-RESULT-REFS", element.Name.NamespaceName)));
                                }
                                else
                                {
                                    reference.AddBeforeSelf(new XElement(XName.Get("DIAGNOSTIC-TEST-RESULT-REFS", element.Name.NamespaceName)));
                                }
                                parent = element.Parent.ElementNamed("DIAGNOSTIC-TEST-RESULT-REFS");
                            }
                            parent.Add(destValue);

                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(String.Format(Resources.MessageRemoved0ElementFrom1Element, destValue.Name.LocalName, destValue.Parent.Name.LocalName), element));
                            destValue.Remove();
                            break;
                        }
                    case "WINDOW-SIZE":
                        {
                            var parent = element.Parent;
                            // A lone WINDOW-SIZE is split into three deep copies,
                            // WINDOW-SIZE-INIT, -INVALID and -VALID, inserted in that order where
                            // it stood. If any of those three already exists, every WINDOW-SIZE of
                            // the parent is dropped. Either way recursion stops, and the new
                            // siblings are not visited, because the parent's child list was
                            // captured before this call.
                            if (parent.ElementNamed("WINDOW-SIZE-INIT") == null && parent.ElementNamed("WINDOW-SIZE-INVALID") == null && parent.ElementNamed("WINDOW-SIZE-VALID") == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                var windowSizeInit = new XElement(element);
                                windowSizeInit.Name = XName.Get("WINDOW-SIZE-INIT", element.Name.NamespaceName);
                                var windowSizeInvalid = new XElement(element);
                                windowSizeInvalid.Name = XName.Get("WINDOW-SIZE-INVALID", element.Name.NamespaceName);
                                var windowSizeValid = new XElement(element);
                                windowSizeValid.Name = XName.Get("WINDOW-SIZE-VALID", element.Name.NamespaceName);
                                element.AddAfterSelf(windowSizeInit);
                                windowSizeInit.AddAfterSelf(windowSizeInvalid);
                                windowSizeInvalid.AddAfterSelf(windowSizeValid);
                                element.Remove();
                                continueRecursion = true;
                                break;
                            }

                            RemoveElementsNamed(parent, "WINDOW-SIZE");
                            continueRecursion = true;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                // Stops here when the third switch detached or replaced the element.
                if (continueRecursion)
                {
                    return;
                }

                
                // The snapshot is taken after all three switches, so children created or renamed
                // above, such as new wrapper containers, are visited under their new names.
                // Detaching nodes during the recursion does not disturb this loop.
                var children = element.Elements().ToList();
                foreach (var child in children)
                {
                    RecurseElements(child);
                }

            }
        }
    }
}
