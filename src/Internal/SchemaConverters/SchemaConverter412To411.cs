/*
 * Downgrades a 4.1.2 document to 4.1.1 by walking each element depth-first and deleting or
 * rewriting content the older schema lacks. An element whose local name is in the removal set is
 * deleted with its subtree. Otherwise, certain child elements are stripped, then references whose
 * targets appear in the per-base-type string arrays are dropped; if the element itself went away,
 * its subtree is skipped. Surviving elements get value rewrites (successor DEST attributes, VF
 * number checks, the measurement-set rename and reorder) before their children are visited. Each
 * edit is reported through RegisterChange, as breaking with a message or non-breaking without one.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Converts an AUTOSAR 4.1.2 XML document to an AUTOSAR 4.1.1 XML document.
    /// </summary>
    internal class SchemaConverter412To411 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Target types checked for the CONTEXT-ELEMENT-REF and TARGET-REF children of the
        /// instance-reference elements.
        /// </summary>
        private readonly string[] new_ATP_FEATURE__SUBTYPES_ENUM = {
            "EXTERNAL-TRIGGERING-POINT-IDENT",
            "MODE-ACCESS-POINT-IDENT",
        };

        /// <summary>
        /// Target types checked for EVALUATED-ELEMENT-REF.
        /// </summary>
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = {
            "GENERAL-PURPOSE-I-PDU",
            "GENERAL-PURPOSE-PDU",
        };

        /// <summary>
        /// ENUM values which should be removed (because they are not old enough to be known by old SystemDesk).
        /// </summary>
        private readonly string[] new_FIBEX_ELEMENT__SUBTYPES_ENUM = {
            "GENERAL-PURPOSE-I-PDU",
            "GENERAL-PURPOSE-PDU",
        };

        /// <summary>
        /// Target types checked for the TP SDU references and for the I-PDU-REF children of
        /// TD-EVENT-I-PDU.
        /// </summary>
        private readonly string[] new_I_PDU__SUBTYPES_ENUM = {
            "GENERAL-PURPOSE-I-PDU",
        };

        /// <summary>
        /// Target types checked for SOURCE-ELEMENT-REF, IDENTIFIABLE-REF, ELEMENT-REF and
        /// VALUE-REF; it holds the same nine entries as the referrable list.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = {
            "DIAGNOSTIC-ENABLE-CONDITION-NEEDS",
            "DIAGNOSTIC-OPERATION-CYCLE-NEEDS",
            "DIAGNOSTIC-STORAGE-CONDITION-NEEDS",
            "DIAGNOSTICS-COMMUNICATION-SECURITY-NEEDS",
            "DTC-STATUS-CHANGE-NOTIFICATION-NEEDS",
            "EXTERNAL-TRIGGERING-POINT-IDENT",
            "GENERAL-PURPOSE-I-PDU",
            "GENERAL-PURPOSE-PDU",
            "MODE-ACCESS-POINT-IDENT",
        };

        /// <summary>
        /// Target types checked for PDU-REF and for the I-PDU-REF children of PDU-TRIGGERING.
        /// </summary>
        private readonly string[] new_PDU__SUBTYPES_ENUM = {
            "GENERAL-PURPOSE-I-PDU",
            "GENERAL-PURPOSE-PDU",
        };

        /// <summary>
        /// Target types checked for the generic reference elements; also compared against the text
        /// of ACL-OBJECT-CLASS and GLOBAL-ELEMENT.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = {
            "DIAGNOSTIC-ENABLE-CONDITION-NEEDS",
            "DIAGNOSTIC-OPERATION-CYCLE-NEEDS",
            "DIAGNOSTIC-STORAGE-CONDITION-NEEDS",
            "DIAGNOSTICS-COMMUNICATION-SECURITY-NEEDS",
            "DTC-STATUS-CHANGE-NOTIFICATION-NEEDS",
            "EXTERNAL-TRIGGERING-POINT-IDENT",
            "GENERAL-PURPOSE-I-PDU",
            "GENERAL-PURPOSE-PDU",
            "MODE-ACCESS-POINT-IDENT",
        };

        /// <summary>
        /// Local names deleted wherever they occur, with their whole subtree, before any other rule
        /// runs; matching ignores namespace and parent, so for example every IDENT element is
        /// removed.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string>
        {
            "GENERAL-PURPOSE-I-PDU",
            "GENERAL-PURPOSE-PDU",
            "DIAGNOSTIC-ENABLE-CONDITION-NEEDS",
            "DIAGNOSTIC-OPERATION-CYCLE-NEEDS",
            "DIAGNOSTIC-STORAGE-CONDITION-NEEDS",
            "DIAGNOSTICS-COMMUNICATION-SECURITY-NEEDS",
            "DTC-STATUS-CHANGE-NOTIFICATION-NEEDS",
            "OBD-DTC-NUMBER",
            "UDS-DTC-NUMBER",
            "IDENT",
            "EVENT-GROUP-CONTROL-TYPE",
            "MULTICAST-CONNECTOR-REFS",
            "CLIENT-IP-ADDR-FROM-CONNECTION-REQUEST",
            "CLIENT-PORT-FROM-CONNECTION-REQUEST",
            "PDU-COLLECTION-MAX-BUFFER-SIZE",
            "PDU-COLLECTION-TIMEOUT",
            "RUNTIME-IP-ADDRESS-CONFIGURATION",
            "RUNTIME-PORT-CONFIGURATION",
            "PDU-COLLECTION-TRIGGER",
            "FORMAL-BLUEPRINT-CONDITION",
        };

        /// <summary>
        /// Creates a new instance of <see cref="SchemaConverter412To411"/>.
        /// </summary>
        /// <param name="input">The <see cref="SchemaConverterInput"/> object.</param>
        public SchemaConverter412To411(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaLocation()
        {
            // Namespace URI and schema file as a space-separated pair, like an xsi:schemaLocation
            // value; the namespace stays r4.0 and only the file name identifies 4.1.1.
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-1-1.xsd";
        }

        /// <inheritdoc/>
        protected override void RecurseElements(XElement element)
        {
            // A deleted element returns at once, so none of the later rules run and its children
            // are not visited. The parent's name for the message is read before Remove detaches
            // the element.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(
                        Resources.MessageRemoved0ElementFrom1Element,
                        element.Name.LocalName,
                        element.Parent!.Name.LocalName),
                    element));
                element.Remove();
                return;
            }

            // Strips child elements that these parents may not contain in 4.1.1; the parent itself
            // stays and is processed further.
            switch (element.Name.LocalName)
            {
                case "CALIBRATION-PARAMETER-VALUE":
                case "CAN-TP-CONNECTION":
                case "CAN-NM-CLUSTER-COUPLING":
                case "FLEXRAY-NM-CLUSTER-COUPLING":
                case "UDP-NM-CLUSTER-COUPLING":
                    RemoveElementsNamed(this, element, "VARIATION-POINT");
                    break;

                case "MODE-SWITCH-RECEIVER-COM-SPEC":
                    RemoveElementsNamed(this, element, "MODE-GROUP-REF");
                    break;
                default:
                    break;
            }

            // Set from the helper's result for elements that are themselves references. The loops
            // over child references ignore that result, because dropping a child reference leaves
            // the parent in place.
            var removed = false;
            switch (element.Name.LocalName)
            {
                case "SECOND-ELEMENT-REF":
                case "FIRST-ELEMENT-REF":
                case "REFERRABLE-REF":
                case "OBJECT-REF":
                case "SDX-REF":
                case "LC-OBJECT-REF":
                case "USE-INSTEAD-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_REFERRABLE__SUBTYPES_ENUM);
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // Here the element's text is compared, not a reference target: a
                    // GLOBAL-ELEMENT whose value is GENERAL-PURPOSE-PDU is deleted with a breaking
                    // warning.
                    if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                            string.Format(
                                Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                element.Name.LocalName,
                                element.Parent!.Name.LocalName,
                                element.Value),
                            element));
                        element.Remove();
                        removed = true;
                    }

                    break;
                case "TP-SDU-REF":
                case "LIN-TP-N-SDU-REF":
                case "DIRECT-TP-SDU-REF":
                case "REVERSED-TP-SDU-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_I_PDU__SUBTYPES_ENUM);
                    break;
                case "TD-EVENT-I-PDU":
                    foreach (var i in element.ElementsNamed("I-PDU-REF"))
                    {
                        RemoveIfDestValueInArray(this, i, new_I_PDU__SUBTYPES_ENUM);
                    }

                    break;
                case "EVALUATED-ELEMENT-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "FIBEX-ELEMENT-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_FIBEX_ELEMENT__SUBTYPES_ENUM);
                    break;
                case "SOURCE-ELEMENT-REF":
                case "IDENTIFIABLE-REF":
                case "ELEMENT-REF":
                case "VALUE-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_IDENTIFIABLE__SUBTYPES_ENUM);
                    break;
                case "PDU-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_PDU__SUBTYPES_ENUM);
                    break;
                case "PDU-TRIGGERING":
                    foreach (var i in element.ElementsNamed("I-PDU-REF"))
                    {
                        RemoveIfDestValueInArray(this, i, new_PDU__SUBTYPES_ENUM);
                    }

                    break;
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "FEATURE-IREF":
                case "VALUE-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "BY-PASS-POINT-IREF":
                case "RPT-AR-HOOK-IREF":
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                    // Instance references themselves are kept; only their CONTEXT-ELEMENT-REF and
                    // TARGET-REF children are checked against the two feature types.
                    foreach (var contextElementRef in element.ElementsNamed("CONTEXT-ELEMENT-REF"))
                    {
                        RemoveIfDestValueInArray(this, contextElementRef, new_ATP_FEATURE__SUBTYPES_ENUM);
                    }

                    foreach (var targetRef in element.ElementsNamed("TARGET-REF"))
                    {
                        RemoveIfDestValueInArray(this, targetRef, new_ATP_FEATURE__SUBTYPES_ENUM);
                    }

                    break;
                default:
                    break;
            }

            // A deleted element is detached from the document, so the rewrites and the recursion
            // are skipped for it.
            if (removed)
            {
                return;
            }

            switch (element.Name.LocalName)
            {
                case "EOC-EXECUTABLE-ENTITY-REF":
                    foreach (var outerSuccessorRefs in element.ElementsNamed("SUCCESSOR-REFS"))
                    {
                        foreach (var successorRefs in outerSuccessorRefs.ElementsNamed("SUCCESSOR-REF"))
                        {
                            // Each SUCCESSOR-REF under SUCCESSOR-REFS gets its DEST set to the
                            // containing element's own name, whatever value it held before.
                            SetValueOfAttribute(this, successorRefs, "DEST", "EOC-EXECUTABLE-ENTITY-REF");
                        }
                    }

                    break;
                case "EOC-EXECUTABLE-ENTITY-REF-GROUP":
                    foreach (var outerSuccessorRefs in element.ElementsNamed("SUCCESSOR-REFS"))
                    {
                        foreach (var successorRefs in outerSuccessorRefs.ElementsNamed("SUCCESSOR-REF"))
                        {
                            SetValueOfAttribute(this, successorRefs, "DEST", "EOC-EXECUTABLE-ENTITY-REF-GROUP");
                        }
                    }

                    break;
                case "VTF":
                    foreach (var vf in element.ElementsNamed("VF"))
                    {
                        var valueString = vf.GetInnerXml();
                        // Accepted VF forms are lowercase hex such as 0x1f, octal such as 017, and
                        // binary such as 0b101. Also accepted are signed decimals with optional
                        // fraction and exponent such as -12.5E3, and the literals .0, INF, -INF
                        // and NaN. A multi-digit decimal cannot start with 0, so 010 matches only
                        // as octal.
                        var pattern =
                            "(0x[0-9a-f]+)|(0[0-7]+)|(0b[0-1]+)|(([+\\-]?[1-9][0-9]+(\\.[0-9]+)?|[+\\-]?[0-9](\\.[0-9]+)?)(E([+\\-]?)[0-9]+)?)|\\.0|INF|-INF|NaN";

                        // The pattern is anchored to the whole inner XML, so a VF containing
                        // nested markup or non-numeric text fails. Such a VF is deleted with a
                        // breaking warning that quotes the value and the pattern.
                        if (!new Regex("^(" + pattern + ")$").IsMatch(valueString))
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(
                                    Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3,
                                    vf.Name.LocalName,
                                    element.Name.LocalName,
                                    valueString,
                                    pattern),
                                element));
                            vf.Remove();
                        }
                        else
                        {
                            // A valid VF is kept but loses these four attributes; a non-breaking
                            // change is registered once per valid VF.
                            RegisterChange(ChangeType.NonBreaking, null);
                            RemoveAttributesNamed(this, vf, "BINDING-TIME");
                            RemoveAttributesNamed(this, vf, "BLUEPRINT-VALUE");
                            RemoveAttributesNamed(this, vf, "SD");
                            RemoveAttributesNamed(this, vf, "SHORT-LABEL");
                        }
                    }

                    break;
                case "MC-FUNCTION":
                    // This reverses the upgrade, turning the correctly spelled OUT-MEASUREMENT-SET
                    // into the misspelled 4.1.1 name. If both spellings are present, the correctly
                    // spelled one is dropped with a breaking warning and the misspelled one is
                    // kept.
                    var oldOne = element.ElementNamed("OUT-MEASUREMENT-SET");
                    var newOne = element.ElementNamed("OUT-MEASURMENT-SET");
                    if (oldOne != null)
                    {
                        if (newOne != null)
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(
                                    Resources.MessageRemoved0ElementFrom1Element,
                                    oldOne.Name.LocalName,
                                    element.Name.LocalName),
                                element));
                            oldOne.Remove();
                        }
                        else
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            oldOne.Name = XName.Get("OUT-MEASURMENT-SET", oldOne.Name.NamespaceName);
                            // When LOC-MEASUREMENT-SET exists, the renamed element is moved
                            // directly before it; otherwise it stays where it was.
                            var loc = element.ElementNamed("LOC-MEASUREMENT-SET");
                            if (loc != null)
                            {
                                oldOne.Remove();
                                loc.AddBeforeSelf(oldOne);
                            }
                        }
                    }

                    break;
                default:
                    break;
            }

            // Children are copied to a list first because a child's rule may remove that child
            // from this element. LINQ to XML does not iterate reliably over a live sequence that
            // is being changed.
            foreach (var child in element.Elements().ToList())
            {
                RecurseElements(child);
            }
        }
    }
}
