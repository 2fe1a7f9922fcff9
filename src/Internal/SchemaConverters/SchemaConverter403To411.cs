/*
 * Rewrites an AUTOSAR XML element tree in place so that its values fit the 4.1.1 schema named by
 * the location string this converter returns. RecurseElements visits the tree depth first, parent
 * before children. Elements chosen by local name either lose children whose values break a
 * pattern, which is recorded as a breaking change, or have integer and numeric texts normalized,
 * which is recorded as a non-breaking change. A SPEED element is replaced by a BAUDRATE sibling
 * holding the value times 1000. ReadAr411Integer parses the integer text that the SPEED conversion
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System.Text.RegularExpressions;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Overrides two hooks of AbstractAutosar4SchemaConverter: the schema location string and the
    /// per-element rewriting done in RecurseElements. All change reporting goes through the
    /// inherited RegisterChange.
    /// </summary>
    internal class SchemaConverter403To411 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Holds no state of its own; the input goes straight to the base constructor.
        /// </summary>
        public SchemaConverter403To411(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <summary>
        /// The returned text is a namespace URI and a schema file name separated by a space, the
        /// form an xsi:schemaLocation attribute uses. The namespace part stays r4.0, and only the
        /// file name refers to 4.1.1.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-1-1.xsd";
        }

        /// <summary>
        /// Matching compares only LocalName, so the namespace of an element plays no part. Each
        /// case changes only the element's own text, one of its attributes, or its direct children.
        /// Control then falls to the child loop at the end. The SPEED case is the one exception: it
        /// detaches the element and returns, so nothing under a SPEED element is visited.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // Names that are not listed get no change and go directly to the child recursion
            // below.
            switch (element.Name.LocalName)
            {
                case "SW-BASE-TYPE":
                    // The query is copied with ToList because matching children may be removed
                    // inside the loop. Removing nodes while lazily enumerating Elements() would
                    // disturb that enumeration.
                    foreach (var sub in (from e in element.Elements()
                                         where e.Name.LocalName == "MEM-ALIGNMENT" || e.Name.LocalName == "BASE-TYPE-SIZE" || e.Name.LocalName == "MAX-BASE-TYPE-SIZE"
                                         select e).ToList())
                    {
                        // The test looks only for a leading minus and parses no number. So "-0" is
                        // removed, while "+5" or " -5" with a leading space is kept.
                        if (sub.Value.StartsWith("-"))
                        {
                            // The warning names the child, its parent and the rejected text. It is
                            // marked breaking because the data is dropped, not rewritten.
                            this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed, sub.Name.LocalName, element.Name.LocalName, sub.Value), sub));
                            sub.Remove();
                        }
                    }
                    // Children that survive are still visited by the recursion below. There
                    // BASE-TYPE-SIZE, MEM-ALIGNMENT and MAX-BASE-TYPE-SIZE also match the integer
                    // case and have a bare prefix completed.
                    break;
                case "MC-DATA-INSTANCE":
                    // Each SYMBOL child is checked for length and identifier shape. A failing one
                    // is removed, not repaired.
                    foreach (var subElement in element.ElementsNamed("SYMBOL"))
                    {
                        // The pattern wants a letter first, then letters or digits. Each
                        // underscore must be followed by a letter or digit, except for one
                        // optional trailing underscore. So "Speed_1" and "Speed_" pass, while
                        // "Speed__1", "_Speed" and "1Speed" fail.
                        var regex = new Regex(@"^[a-zA-Z]([a-zA-Z0-9]|_[a-zA-Z0-9])*_?$", RegexOptions.CultureInvariant);
                        // A symbol is removed when it is longer than 128 characters or fails the
                        // match. A valid symbol of exactly 128 characters is kept.
                        if (subElement.Value.Length > 128 || !regex.Match(subElement.Value).Success)
                        {
                            // The message shows the pattern without its ^ and $ anchors, alongside
                            // the rejected text.
                            this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.Removed0ElementFrom1ElementValue2IsLonger_OrDoesNotMatchThePattern3, subElement.Name.LocalName, element.Name.LocalName, subElement.Value, "[a-zA-Z]([a-zA-Z0-9]|_[a-zA-Z0-9])*_?"), subElement));
                            subElement.Remove();
                        }
                    }

                    // ARRAY-SIZE children only get the integer prefix completion; their values are
                    // not range checked here.
                    foreach (var subElement in element.ElementsNamed("ARRAY-SIZE"))
                    {
                        this.ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "PER-INSTANCE-MEMORY":
                    // Each TYPE child must look like a C identifier, or it is removed with a
                    // breaking change.
                    foreach (var subElement in element.ElementsNamed("TYPE"))
                    {
                        // A letter or underscore must come first, followed by letters, digits or
                        // underscores. So "_tmp1" and "Data_t" pass, while "1abc", "a-b" and
                        // "unsigned int" (which has a space) fail.
                        var regex = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$", RegexOptions.CultureInvariant);
                        if (!regex.Match(subElement.Value).Success)
                        {
                            // The message and its change are recorded before the child is
                            // detached, as in the other removal branches.
                            this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchThePattern3, subElement.Name.LocalName, element.Name.LocalName, subElement.Value, @"[a-zA-Z_][a-zA-Z0-9_]*"), element));

                            subElement.Remove();
                        }
                    }

                    break;
                case "TGROUP":

                    // Only the COLS attribute of a TGROUP is touched; its child elements are
                    // reached by the recursion.
                    foreach (var attr in element.AttributesNamed("COLS"))
                    {
                        this.ModifyForNewIntegerPattern(attr);
                    }

                    break;
                // Every reference element name in this list gets the same treatment. An INDEX
                // attribute, where present, has its integer prefix completed. The reference text
                // itself is never altered.
                case "AFFECTED-REF":
                case "APPL-CONSTANT-REF":
                case "APPLICATION-ARRAY-ELEMENT-REF":
                case "APPLICATION-DATA-TYPE-REF":
                case "APPLICATION-RECORD-ELEMENT-REF":
                case "ARGUMENT-REF":
                case "ASSIGNED-CONTROLLER-REF":
                case "ASSIGNED-ENTRY-REF":
                case "ASSIGNED-FRAME-TRIGGERING-REF":
                case "ASSOCIATED-COM-I-PDU-GROUP-REF":
                case "ASSOCIATED-PDUR-I-PDU-GROUP-REF":
                case "ASYNCHRONOUS-SERVER-CALL-POINT-REF":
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
                case "BSW-TRIGGER-REF":
                case "CALIBRATION-PARAMETER-VALUE-SET-REF":
                case "CAN-ENTER-EXCLUSIVE-AREA-REF":
                case "CAN-TP-ADDRESS-REF":
                case "CAN-TP-CHANNEL-REF":
                case "CHANNEL-REF":
                case "COLLISION-RESOLVING-SCHEDULE-REF":
                case "COMM-CONTROLLER-REF":
                case "COMMUNICATION-CLUSTER-REF":
                case "COMMUNICATION-CONNECTOR-REF":
                case "COMMUNICATION-CONTROLLER-REF":
                case "COMPONENT-IMPLEMENTATION-REF":
                case "COMPONENT-REF":
                case "COMPU-METHOD-REF":
                case "CONFIG-ELEMENT-DEF-GLOBAL-REF":
                case "CONFIG-ELEMENT-DEF-LOCAL-REF":
                case "CONNECTOR-REF":
                case "CONSTANT-MAPPING-REF":
                case "CONSTANT-REF":
                case "CONSTANT-VALUE-MAPPING-REF":
                case "CONTAINED-I-SIGNAL-I-PDU-GROUP-REF":
                case "CONTEXT-COMPONENT-REF":
                case "CONTEXT-COMPOSITION-REF":
                case "CONTEXT-DATA-PROTOTYPE-REF":
                case "CONTEXT-ELEMENT-REF":
                case "CONTEXT-MODE-DECLARATION-GROUP-PROTOTYPE-REF":
                case "CONTEXT-MODE-DECLARATION-GROUP-REF":
                case "CONTEXT-OPERATION-REF":
                case "CONTEXT-PORT-PROTOTYPE-REF":
                case "CONTEXT-PORT-REF":
                case "CONTEXT-P-PORT-REF":
                case "CONTEXT-REF":
                case "CONTEXT-R-PORT-REF":
                case "CONTROLLED-HW-ELEMENT-REF":
                case "CONTROLLER-REF":
                case "COUPLED-CLUSTER-REF":
                case "DATA-CONSTR-REF":
                case "DATA-ELEMENT-REF":
                case "DATA-PDU-REF":
                case "DATA-PROTOTYPE-REF":
                case "DATA-TYPE-MAPPING-REF":
                case "DATA-TYPE-REF":
                case "DEFINITION-REF":
                case "DERIVED-OBJECT-REF":
                case "DERIVED-PORT-INTERFACE-REF":
                case "DERIVED-PORT-PROTOTYPE-REF":
                case "DESTINATION-REF":
                case "DIRECT-PDU-REF":
                case "DIRECT-TP-SDU-REF":
                case "DO-IP-SOURCE-ADDRESS-REF":
                case "DO-IP-TARGET-ADDRESS-REF":
                case "ECUC-MODULE-CONFIGURATION-VALUES-REF":
                case "ECU-CONFIGURATION-REF":
                case "ECUC-QUERY-REF":
                case "ECUC-QUERY-STRING-REF":
                case "ECU-EXTRACT-REF":
                case "ECU-INSTANCE-REF":
                case "ECU-REF":
                case "ELEMENT-REF":
                case "ENTRY-MODE-DECLARATION-REF":
                case "EVALUATED-ELEMENT-REF":
                case "EVALUATED-VARIANT-REF":
                case "EVENT-REF":
                case "EVENT-SOURCE-REF":
                case "EXCLUSIVE-AREA-REF":
                case "EXECUTABLE-ENTITY-REF":
                case "EXECUTABLE-REF":
                case "EXIT-MODE-DECLARATION-REF":
                case "EXTERNAL-REPLACEMENT-REF":
                case "FAILURE-MONITORING-REF":
                case "FIBEX-ELEMENT-REF":
                case "FIRST-DATA-PROTOTYPE-REF":
                case "FIRST-MODE-GROUP-REF":
                case "FIRST-OPERATION-REF":
                case "FIRST-TRIGGER-REF":
                case "FLAT-INSTANCE-REF":
                case "FLAT-MAP-ENTRY-REF":
                case "FLAT-MAP-REF":
                case "FLOW-CONTROL-PDU-REF":
                case "FLOW-CONTROL-REF":
                case "FRAME-PORT-REF":
                case "FRAME-REF":
                case "FRAME-TRIGGERING-REF":
                case "FR-CLUSTER-REF":
                case "FUNCTION-POINTER-SIGNATURE-REF":
                case "HARDWARE-ELEMENT-REF":
                case "HW-ATTRIBUTE-DEF-REF":
                case "HW-CATEGORY-REF":
                case "HW-COMMUNICATION-CONTROLLER-REF":
                case "HW-COMMUNICATION-PORT-REF":
                case "HW-ELEMENT-REF":
                case "HW-PIN-GROUP-REF":
                case "HW-PIN-REF":
                case "HW-TYPE-REF":
                case "IDENTIFIABLE-REF":
                case "IMPL-CONSTANT-REF":
                case "IMPLEMENTATION-ARRAY-ELEMENT-REF":
                case "IMPLEMENTATION-DATA-TYPE-REF":
                case "IMPLEMENTATION-RECORD-ELEMENT-REF":
                case "IMPLEMENTED-ENTRY-REF":
                case "INCLUDED-LIBRARY-REF":
                case "INCLUDED-VARIANT-REF":
                case "INHIBITING-FID-REF":
                case "INHIBITING-SECONDARY-FID-REF":
                case "INITIALIZED-PARAMETER-REF":
                case "INITIAL-MODE-REF":
                case "INPUT-VARIABLE-TYPE-REF":
                case "INTERFACE-REF":
                case "INTERPOLATION-ROUTINE-REF":
                case "I-PDU-PORT-REF":
                case "I-PDU-REF":
                case "I-SIGNAL-GROUP-REF":
                case "I-SIGNAL-IN-I-PDU-REF":
                case "I-SIGNAL-I-PDU-REF":
                case "I-SIGNAL-PORT-REF":
                case "I-SIGNAL-REF":
                case "I-SIGNAL-TRIGGERING-REF":
                case "LIN-TP-N-SDU-REF":
                case "LIN-UNCONDITIONAL-FRAME-REF":
                case "LOCAL-PARAMETER-REF":
                case "LOCAL-PORT-REF":
                case "LOCAL-VARIABLE-REF":
                case "MAPPING-REF":
                case "MASTERED-TRIGGER-REF":
                case "MATCHING-CRITERION-REF":
                case "MC-DATA-INSTANCE-REF":
                case "MC-DATA-INSTANCE-VAR-REF":
                case "MEASURABLE-SYSTEM-CONSTANT-VALUES-REF":
                case "MODE-DECLARATION-GROUP-PROTOTYPE-REF":
                case "MODE-DECLARATION-GROUP-REF":
                case "MODE-DECLARATION-REF":
                case "MODE-GROUP-REF":
                case "MODULE-DESCRIPTION-REF":
                case "MODULE-REF":
                case "MULTICAST-REF":
                case "NM-IF-ECU-REF":
                case "NM-NODE-REF":
                case "N-PDU-REF":
                case "OPERATION-REF":
                case "OUTER-PORT-REF":
                case "PACKAGE-REF":
                case "PARAMETER-ACCESSED-FOR-DEBUG-REF":
                case "PARAMETER-REF":
                case "PARTITION-REF":
                case "PDU-REF":
                case "PDU-TRIGGERING-REF":
                case "PER-INSTANCE-MEMORY-REF":
                case "PHYSICAL-CHANNEL-REF":
                case "PHYSICAL-DIMENSION-REF":
                case "PNC-GROUP-REF":
                case "PORT-INTERFACE-BLUEPRINT-REF":
                case "PORT-PROTOTYPE-BLUEPRINT-REF":
                case "PORT-PROTOTYPE-REF":
                case "PORT-REF":
                case "POSSIBLE-ERROR-REF":
                case "POST-BUILD-VARIANT-CRITERION-VALUE-SET-REF":
                case "PRECONFIGURED-CONFIGURATION-REF":
                case "PREFIX-REF":
                case "PROCESSING-UNIT-REF":
                case "PROVIDED-INTERFACE-TREF":
                case "PROVIDED-MEMORY-REF":
                case "PROVIDED-MODE-GROUP-REF":
                case "RAM-LOCATION-REF":
                case "RATE-BASED-MONITORED-EVENT-REF":
                case "RECEIVER-REF":
                case "RECOMMENDED-CONFIGURATION-REF":
                case "REFERENCE-TABLE-REF":
                case "REFERENCE-VALUE-REF":
                case "REFERRABLE-REF":
                case "REFINED-MODULE-DEF-REF":
                case "REMOTE-PORT-REF":
                case "REPLICA-PDUS-REF":
                case "REPRESENTED-PORT-GROUP-REF":
                case "REQUEST-GROUP-REF":
                case "REQUIRED-INTERFACE-TREF":
                case "REQUIRED-MODE-GROUP-REF":
                case "RESPONSE-GROUP-REF":
                case "RESPONSE-REF":
                case "REVERSED-TP-SDU-REF":
                case "ROM-LOCATION-REF":
                case "ROOT-ARGUMENT-DATA-PROTOTYPE-REF":
                case "ROOT-DATA-PROTOTYPE-REF":
                case "ROOT-PARAMETER-DATA-PROTOTYPE-REF":
                case "ROOT-VARIABLE-DATA-PROTOTYPE-REF":
                case "RUNNABLE-REF":
                case "RUNS-INSIDE-EXCLUSIVE-AREA-REF":
                case "RX-NM-PDU-REF":
                case "RX-PDU-POOL-REF":
                case "SCHEDULER-NAME-PREFIX-REF":
                case "SCOPE-REF":
                case "SDG-CAPTION-REF":
                case "SDX-REF":
                case "SECOND-DATA-PROTOTYPE-REF":
                case "SECOND-MODE-GROUP-REF":
                case "SECOND-OPERATION-REF":
                case "SECOND-TRIGGER-REF":
                case "SEGMENT-REF":
                case "SENSOR-ACTUATOR-REF":
                case "SHARED-AXIS-TYPE-REF":
                case "SIGNAL-GROUP-REF":
                case "SOFTWARE-COMPOSITION-TREF":
                case "SOFTWARE-MEMORY-SECTION-REF":
                case "SOURCE-FRAME-REF":
                case "SOURCE-I-PDU-REF":
                case "SOURCE-REF":
                case "SOURCE-SIGNAL-REF":
                case "START-ON-EVENT-REF":
                case "STARTS-ON-EVENT-REF":
                case "STIMULUS-REF":
                case "SUBSTITUTED-FRAME-REF":
                case "SUCCESSOR-REF":
                case "SW-ADDRMETHOD-REF":
                case "SW-ADDR-METHOD-REF":
                case "SW-AXIS-TYPE-REF":
                case "SWC-BEHAVIOR-REF":
                case "SWC-BSW-MAPPING-REF":
                case "SW-COMP-TO-ECU-MAPPING-REF":
                case "SWC-RUNNABLE-REF":
                case "SW-GENERIC-AXIS-PARAM-TYPE-REF":
                case "SW-RECORD-LAYOUT-REF":
                case "SW-SYSTEMCONSTANT-VALUE-SET-REF":
                case "SW-SYSTEMCONST-REF":
                case "SYSC-REF":
                case "SYSC-STRING-REF":
                case "SYSTEM-REF":
                case "SYSTEM-SIGNAL-GROUP-REF":
                case "SYSTEM-SIGNAL-REF":
                case "TARGET-COMPONENT-REF":
                case "TARGET-DATA-ELEMENT-REF":
                case "TARGET-DATA-PROTOTYPE-REF":
                case "TARGET-DATA-PROTOYPE-REF":
                case "TARGET-FRAME-REF":
                case "TARGET-I-PDU-REF":
                case "TARGET-MODE-DECLARATION-REF":
                case "TARGET-MODE-GROUP-REF":
                case "TARGET-MODE-REF":
                case "TARGET-OPERATION-REF":
                case "TARGET-P-PORT-REF":
                case "TARGET-PROVIDED-OPERATION-REF":
                case "TARGET-REF":
                case "TARGET-REQUIRED-OPERATION-REF":
                case "TARGET-R-PORT-REF":
                case "TARGET-SIGNAL-REF":
                case "TARGET-TRIGGER-REF":
                case "TP-ADDRESS-REF":
                case "TP-CONNECTION-CONTROL-REF":
                case "TP-SDU-REF":
                case "TRACE-REF":
                case "TRANSMIT-PDU-REF":
                case "TRANSMITTER-REF":
                case "TRIGGER-REF":
                case "TT-CAN-CLUSTER-REF":
                case "TX-NM-PDU-REF":
                case "TX-PDU-POOL-REF":
                case "TYPE-TREF":
                case "UNASSIGNED-FRAME-TRIGGERING-REF":
                case "UNIT-REF":
                case "USED-FID-REF":
                case "USED-PIM-REF":
                case "USED-SECONDARY-FID-REF":
                case "VALUE-AXIS-DATA-TYPE-REF":
                case "VALUE-REF":
                case "VALUE-TYPE-TREF":
                case "VARIABLE-ACCESSED-FOR-DEBUG-REF":
                case "VARIABLE-REF":
                case "VARIANT-CRITERION-REF":
                case "VENDOR-SPECIFIC-MODULE-DEF-REF":
                case "WAKEUP-FRAME-REF":
                    foreach (var attr in element.AttributesNamed("INDEX"))
                    {
                        // The attribute overload rewrites the value in place and reports the
                        // change against the element that owns the attribute.
                        ModifyForNewIntegerPattern(attr);
                    }

                    break;
                // Each element in this list holds a single integer as its own text, so the element
                // itself goes to the integer helper. "0x" becomes "0x0" and "0b" becomes "0b0".
                // Any other value, well formed or not, is kept exactly as it is.
                case "ERROR-CODE":
                case "START-INDEX":
                case "NEW-NAD":
                case "BASE-TYPE-SIZE":
                case "MEM-ALIGNMENT":
                case "MAX-BASE-TYPE-SIZE":
                case "SYNC-JUMP-WIDTH":
                case "TIME-SEG-1":
                case "TIME-SEG-2":
                case "MAX-NUMBER-OF-TIME-QUANTA-PER-BIT":
                case "MIN-NUMBER-OF-TIME-QUANTA-PER-BIT":
                case "IDENTIFIER":
                case "NM-CBV-POSITION":
                case "NM-NID-POSITION":
                case "NM-USER-DATA-LENGTH":
                case "MAX-BLOCK-SIZE":
                case "MAX-FC-WAIT":
                case "BYTE":
                case "INVERT":
                case "MASK":
                case "BASE-CYCLE":
                case "CONSTR-LEVEL":
                case "BYTE-VALUE":
                case "ELEMENT-BYTE-VALUE":
                case "ELEMENT-POSITION":
                case "COUNTER-DECREMENT-STEP-SIZE":
                case "COUNTER-FAILED-THRESHOLD":
                case "COUNTER-INCREMENT-STEP-SIZE":
                case "COUNTER-JUMP-DOWN-VALUE":
                case "COUNTER-JUMP-UP-VALUE":
                case "COUNTER-PASSED-THRESHOLD":
                case "SELECTOR-FIELD-CODE":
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
                case "INITIAL-NAD":
                case "RESPONSE-ERROR-POSITION":
                case "CONFIGURED-NAD":
                case "MAX-NUMBER-OF-RESP-PENDING-FRAMES":
                case "ADDRESS":
                case "CSE-CODE-FACTOR":
                case "SELECTOR-FIELD-LENGTH":
                case "SELECTOR-FIELD-START-POSITION":
                case "NM-NODE-ID":
                case "START-POSITION":
                case "UPDATE-INDICATION-BIT-POSITION":
                case "RELATIVE":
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
                case "TIME-MARK":
                case "BASIC-CYCLE-LENGTH":
                case "APPL-WATCHDOG-LIMIT":
                case "EXPECTED-TX-TRIGGER":
                case "INITIAL-REF-OFFSET":
                case "TIME-MASTER-PRIORITY":
                case "TIME-TRIGGERED-CAN-LEVEL":
                case "TX-ENABLE-WINDOW-LENGTH":
                case "QUEUE-LENGTH":
                case "TARGET-MODULE-ID":
                case "MODULE-ID":
                case "SERVICE-ID":
                case "MAX-NUMBER-OF-OCCURRENCES":
                case "MIN-NUMBER-OF-OCCURRENCES":
                case "PNC-WAKEUP-CAN-ID":
                case "PNC-WAKEUP-CAN-ID-MASK":
                case "PNC-WAKEUP-DATA-MASK":
                case "PNC-WAKEUP-DLC":
                case "NM-CAR-WAKE-UP-BIT-POSITION":
                case "NM-CAR-WAKE-UP-FILTER-NODE-ID":
                case "NM-IMMEDIATE-NM-TRANSMISSIONS":
                case "LOWER-CAN-ID":
                case "UPPER-CAN-ID":
                case "CHANNEL-ID":
                case "ID":
                case "MAXIMUM-KEY-LENGTH":
                case "OFFSET":
                case "SECURITY-ACCESS-LEVEL":
                case "DTC-NUMBER":
                case "DID-NUMBER":
                case "RID-NUMBER":
                case "MAX-LENGTH":
                case "MIN-LENGTH":
                case "DATA-ID":
                case "DATA-ID-MODE":
                case "DATA-LENGTH":
                case "CRC-OFFSET":
                case "COUNTER-OFFSET":
                case "SLOT-ID":
                case "KEY-SLOT-ID":
                case "SECOND-KEY-SLOT-ID":
                case "NM-INSTANCE-ID":
                case "PID":
                case "PDUR-TP-CHUNK-SIZE":
                case "VENDOR-ID":
                case "MESSAGE-ID":
                case "FUNCTION-ID":
                case "SUPPLIER-ID":
                case "VARIANT-ID":
                case "AVERAGE-MEMORY-CONSUMPTION":
                case "MAXIMUM-MEMORY-CONSUMPTION":
                case "MINIMUM-MEMORY-CONSUMPTION":
                case "ON-TRANSITION-VALUE":
                case "NM-CHANNEL-ID":
                case "N-DATA-SETS":
                case "N-ROM-BLOCKS":
                case "WRITING-FREQUENCY":
                case "TEST-ID":
                case "INFO-TYPE":
                case "ON-BOARD-MONITOR-ID":
                case "UNIT-AND-SCALING-ID":
                case "PARAMETER-ID":
                case "PNC-IDENTIFIER":
                case "MEMORY-CONSUMPTION":
                case "HEADER-ID":
                case "TOLERATED-FAILED-CYCLES":
                case "PNC-VECTOR-LENGTH":
                case "PNC-VECTOR-OFFSET":
                    // The helper reads XElement.Value, which joins the text of all descendants. It
                    // assigns only when the text has changed, so an element that needs no change
                    // keeps its nodes untouched.
                    ModifyForNewIntegerPattern(element);
                    break;
                case "PER-INSTANCE-MEMORY-SIZE":
                    // Here and in the next few cases, only a named child of the container is
                    // normalized; the container's own text is left alone.
                    foreach (var subElement in element.ElementsNamed("ALIGNMENT"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "MEMORY-SECTION":
                    foreach (var subElement in element.ElementsNamed("SIZE"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "MODE-DECLARATION":
                    foreach (var subElement in element.ElementsNamed("VALUE"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "END-TO-END-PROFILE":
                    foreach (var subElement in element.ElementsNamed("MAX-DELTA-COUNTER-INIT"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "TD-EVENT-FR-CLUSTER-CYCLE-START":
                case "TD-EVENT-TT-CAN-CYCLE-START":
                case "FLEXRAY-FIFO-CONFIGURATION":
                    foreach (var subElement in element.ElementsNamed("CYCLE-REPETITION"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "SEGMENT-POSITION":
                    // The child shares its parent's name. The recursion later visits that child
                    // and matches this case again, this time looking for grandchildren of the same
                    // name.
                    foreach (var subElement in element.ElementsNamed("SEGMENT-POSITION"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "CYCLE-COUNTER":
                    // Same self-named nesting as the SEGMENT-POSITION case: a nested CYCLE-COUNTER
                    // is normalized from its parent, then visited again itself.
                    foreach (var subElement in element.ElementsNamed("CYCLE-COUNTER"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "CAN-TP-ADDRESS":
                    // Both address children are gathered in one query and normalized as integers.
                    foreach (var subElement in (from e in element.Elements()
                                                where e.Name.LocalName == "TP-ADDRESS" || e.Name.LocalName == "TP-ADDRESS-EXTENSION-VALUE"
                                                select e).ToList())
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "TP-ADDRESS":
                    foreach (var subElement in element.ElementsNamed("TP-ADDRESS"))
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "FILTER":
                case "DATA-FILTER":
                    // PERIOD, MAX, MIN and X children are treated as integers. Other filter
                    // children are reached by the recursion; MASK, for one, matches the integer
                    // case there.
                    foreach (var subElement in (from e in element.Elements()
                                                where e.Name.LocalName == "PERIOD" ||
                                                e.Name.LocalName == "MAX" ||
                                                e.Name.LocalName == "MIN" ||
                                                e.Name.LocalName == "X"
                                                select e).ToList())
                    {
                        ModifyForNewIntegerPattern(subElement);
                    }

                    break;
                case "COMPU-DEFAULT-VALUE":
                case "COMPU-INVERSE-VALUE":
                case "COMPU-CONST":
                case "SW-VALUES-PHYS":
                case "VG":
                case "SW-ARRAYSIZE":
                    // V children under these containers may hold decimal or floating point text.
                    // So they go through the numerical helper, which also trims leading zeros and
                    // completes exponents.
                    foreach (var subElement in element.ElementsNamed("V"))
                    {
                        ModifyForNewNumericalValuePattern(subElement);
                    }

                    break;
                // Each of these elements holds a numerical value directly in its own text, so the
                // element itself is normalized.
                case "MAX-GRADIENT":
                case "MAX-DIFF":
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
                    ModifyForNewNumericalValuePattern(element);
                    break;
                case "PRM-CHAR":
                    // Only MIN, TYP and MAX children are normalized here. Other children are
                    // reached by the recursion, and any named ABS or TOL match their own case
                    // there.
                    foreach (var subElement in (from e in element.Elements()
                                                where e.Name.LocalName == "MIN" || e.Name.LocalName == "TYP" ||
                                          e.Name.LocalName == "MAX"
                                                select e).ToList())
                    {
                        ModifyForNewNumericalValuePattern(subElement);
                    }

                    break;
                // A SPEED element is always removed, whether or not a BAUDRATE replaces it.
                case "SPEED":
                    // Normalizing first means ReadAr411Integer gets "0x0" or "0b0" instead of a
                    // bare prefix. That normalization is reported as its own non-breaking change.
                    this.ModifyForNewIntegerPattern(element);
                    // Text that is not a valid decimal, binary, octal or hex integer in the int
                    // range makes the parser throw, and nothing here catches it.
                    var tmp = ReadAr411Integer(element.Value);
                    // A negative result comes from a leading minus in decimal text. It also comes
                    // from binary, octal or hex text with the 32-bit sign bit set, which
                    // Convert.ToInt32 reads as two's complement.
                    if (tmp < 0)
                    {
                        // The SPEED is dropped with no replacement, so the change is breaking. The
                        // message names the parent element and the negative text, and is attached
                        // to the parent.
                        this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemovedSPEEDElementFromXElementValueIsNegative, element.Parent.Name.LocalName, element.Value), element.Parent));
                    }
                    else
                    {
                        // The change is counted as non-breaking with no message attached.
                        this.RegisterChange(ChangeType.NonBreaking, null);
                        // Example: "500" gives 500 * 1000 = 500000, and "0x1F4" also reads as 500
                        // and gives 500000. The cast to ulong happens before the multiply, so even
                        // int.MaxValue times 1000 fits without overflow.
                        var result = (ulong)tmp * 1000;
                        // Insertion-point precedence: PHYSICAL-CHANNELS, then PROTOCOL-NAME, then
                        // PROTOCOL-VERSION. If none exists, BAUDRATE goes before SPEED itself.
                        // Each later lookup overrides an earlier match, so the last one found in
                        // the code wins.
                        var insertionXElement = element;
                        insertionXElement = element.Parent.ElementNamed("PROTOCOL-VERSION") ?? insertionXElement;
                        insertionXElement = element.Parent.ElementNamed("PROTOCOL-NAME") ?? insertionXElement;
                        insertionXElement = element.Parent.ElementNamed("PHYSICAL-CHANNELS") ?? insertionXElement;
                        // BAUDRATE takes the SPEED element's namespace, so it sits in the same
                        // namespace as its siblings. The number is written with the invariant
                        // culture, so the digits do not depend on the current culture.
                        insertionXElement.AddBeforeSelf(new XElement(XName.Get("BAUDRATE", element.Name.NamespaceName), result.ToString(CultureInfo.InvariantCulture)));
                    }

                    // Removal must come after the insertion, because element.Parent is needed to
                    // find the insertion point and is null once the element is detached.
                    element.Remove();
                    // Returning skips the child loop, since the element has already left the tree.
                    return;
            }

            // ToList takes a snapshot first, because a recursive call may remove children or add
            // siblings while this loop runs. SPEED, for example, inserts a BAUDRATE and removes
            // itself. The snapshot also means a newly inserted BAUDRATE is not visited.
            foreach (var subElement in element.Elements().ToList())
            {
                this.RecurseElements(subElement);
            }
        }

        /// <summary>
        /// Works out the new attribute text and compares it with the old. Only when they differ
        /// does it record an informational, non-breaking change and then assign. The message names
        /// the attribute, its element, and the old and new text.
        /// </summary>
        private void ModifyForNewIntegerPattern(XAttribute attr)
        {
            var result = ModifyForNewIntegerPattern(attr.Value);
            if (result != attr.Value)
            {
                // The message is built before the assignment so it still shows the old value.
                this.RegisterChange(
                    ChangeType.NonBreaking,
                    AutosarSerializerMessages.SchemaConverterInfoMessage(string.Format(Resources.MessageModified0AttributeValueOn1ElementFrom2To3ToMatchNewPattern, attr.Name.LocalName, attr.Parent.Name.LocalName, attr.Value, result), attr.Parent));
                attr.Value = result;
            }
        }

        /// <summary>
        /// Element counterpart of the attribute overload, with the same compare, report and assign
        /// order. The message is attached to the element and names its parent, so the element must
        /// still be attached to a parent when this runs.
        /// </summary>
        private void ModifyForNewIntegerPattern(XElement element)
        {
            var result = ModifyForNewIntegerPattern(element.Value);
            if (result != element.Value)
            {
                this.RegisterChange(
                    ChangeType.NonBreaking,
                    AutosarSerializerMessages.SchemaConverterInfoMessage(string.Format(Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern, element.Name.LocalName, element.Parent.Name.LocalName, element.Value, result), element));
                element.Value = result;
            }
        }

        /// <summary>
        /// Modifies the given value to match the new 4.1 integer pattern.
        /// </summary>
        /// <param name="value">
        /// The value to modify.
        /// </param>
        /// <returns>
        /// The modified value.
        /// </returns>
        private string ModifyForNewIntegerPattern(string value)
        {
            // Only the exact texts "0x" and "0b" are changed. Uppercase "0X" and "0B", signed
            // values and any other text come back exactly as given, so callers can compare the
            // result with the input to detect a change.
            if (value == "0x")
            {
                return "0x0";
            }
            else if (value == "0b")
            {
                return "0b0";
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Same compare, report and assign order as the integer element overload, but using the
        /// numerical rules below.
        /// </summary>
        private void ModifyForNewNumericalValuePattern(XElement element)
        {
            var result = ModifyForNewNumericalValuePattern(element.Value);
            if (result != element.Value)
            {
                this.RegisterChange(
                    ChangeType.NonBreaking,
                    AutosarSerializerMessages.SchemaConverterInfoMessage(string.Format(Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern, element.Name.LocalName, element.Parent.Name.LocalName, element.Value, result), element));
                element.Value = result;
            }
        }

        /// <summary>
        /// Decimal text is normalized to the 4.1.1 numeric pattern. Values that contain 'x', 'X', 'b' or 'B'
        /// are treated as hex or binary, and only an empty prefix is completed for them. A
        /// lowercase 'e' exponent is left untouched, because only 'E' is checked.
        /// </summary>
        private string ModifyForNewNumericalValuePattern(string value)
        {
            // Text containing any x, X, b or B counts as hex or binary and skips the decimal
            // trimming.
            if (!value.Contains("x") && !value.Contains("b") && !value.Contains("X") && !value.Contains("B"))
            {
                // Leading zeros are stripped one at a time, stopping before "0.", "0E" or a lone
                // "0". So "007" becomes "7", "0005.5" becomes "5.5", "000" becomes "0" and "00.5"
                // becomes "0.5". A value with a sign in front, such as "-007", is not trimmed.
                while (value.StartsWith("0") && !value.StartsWith("0.") && !value.StartsWith("0E") &&
                       value != "0")
                {
                    value = value.Substring(1);
                }

                // A trailing exponent marker gets a zero exponent, so "1E" becomes "1E0". Replace
                // acts on every "E" in the text, not only the last one.
                if (value.EndsWith("E"))
                {
                    value = value.Replace("E", "E0");
                }

                // "2E+" becomes "2E+0". The earlier check does not fire here because the text ends
                // with "+".
                if (value.EndsWith("E+"))
                {
                    value = value.Replace("E+", "E+0");
                }

                // "2E-" becomes "2E-0".
                if (value.EndsWith("E-"))
                {
                    value = value.Replace("E-", "E-0");
                }

                // A decimal point with no digits after it is dropped: "5." becomes "5" and "1.E3"
                // becomes "1E3". This runs after the exponent fixes, so "1.E" first becomes "1.E0"
                // and then "1E0". Every point in the text is removed, not only the one matched.
                if (value.EndsWith(".") || value.Contains(".E"))
                {
                    value = value.Replace(".", "");
                }

                return value;
            }

            // For hex or binary text, only a bare "0x" or "0b" is completed, the same rule the
            // integer helper applies.
            if (value == "0x")
            {
                return "0x0";
            }
            else if (value == "0b")
            {
                return "0b0";
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Reads an integer from a layout that is valid in ARXML 4.1.1 formats.
        /// </summary>
        /// <param name="tmp">
        /// The string to parse.
        /// </param>
        /// <returns>
        /// The integer value contained in <c>tmp</c>.
        /// </returns>
        private static int ReadAr411Integer(string tmp)
        {
            // A single character is parsed as decimal. This also keeps "0" from reaching the
            // tmp[1] lookup below.
            if (tmp.Length == 1)
            {
                return int.Parse(tmp);
            }

            // A leading zero means the second character selects the base.
            if (tmp[0] == '0')
            {
                switch (tmp[1])
                {
                    case 'b':
                    case 'B':
                        // The two prefix characters are cut off before the base-2 parse, so
                        // "0b101" and "0B101" both read as 5.
                        return System.Convert.ToInt32(tmp.Substring(2, tmp.Length - 2), 2);
                    case 'x':
                    case 'X':
                        // Convert.ToInt32 with base 16 accepts a leading "0x" or "0X", so the
                        // whole text is passed and "0x1F4" reads as 500.
                        return System.Convert.ToInt32(tmp, 16);
                }

                // Any other leading zero means octal, read from the digits after the zero: "017"
                // reads as 15. An 8 or 9 in those digits makes the parse throw. For bases 2, 8 and
                // 16, a 32-bit pattern with the top bit set comes back negative.
                return System.Convert.ToInt32(tmp.Substring(1, tmp.Length - 1), 8);
            }

            // Everything else goes to int.Parse with the current culture. A leading minus gives a
            // negative result, and text outside the int range throws.
            return int.Parse(tmp);
        }
    }
}
