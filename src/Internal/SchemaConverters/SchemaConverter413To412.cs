/*
 * Downgrades a 4.1.3 document to 4.1.2 by walking each element depth-first. Elements whose local
 * name is in the removal set are deleted with their subtree and a breaking warning. Other elements
 * first lose child elements or REF attributes the older schema lacks; then references or values
 * naming SYMBOLIC-NAME-PROPS are dropped. Elements still present get one rewrite, the
 * CAN-TP-CONNECTION cancellation rename, before their children are visited in turn.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Converts an AUTOSAR 4.1.3 XML document to an AUTOSAR 4.1.2 XML document.
    /// </summary>
    internal class SchemaConverter413To412 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Single target type checked for the generic reference elements and compared against the
        /// text of ACL-OBJECT-CLASS and GLOBAL-ELEMENT.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = {
            "SYMBOLIC-NAME-PROPS",
        };

        /// <summary>
        /// Removed wherever they appear, regardless of parent and namespace, before any other rule
        /// runs; an element listed here is never recursed into.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string>
        {
            "PNC-FILTER-DATA-MASK",
            "I-PDU-SIGNAL-PROCESSING",
            "SDU-REFS",
            "SYMBOLIC-NAME-PROPS",
            "FOREIGN-MODEL-REFERENCE",
        };

        /// <summary>
        /// Creates a new instance of <see cref="SchemaConverter413To412"/>.
        /// </summary>
        /// <param name="input">The <see cref="SchemaConverterInput"/> object.</param>
        public SchemaConverter413To412(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <inheritdoc/>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-1-2.xsd";
        }

        /// <inheritdoc/>
        protected override void RecurseElements(XElement element)
        {
            // The parent's name for the message is read before Remove detaches the element.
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

            switch (element.Name.LocalName)
            {
                case "ROLE-BASED-BSW-MODULE-ENTRY-ASSIGNMENT":
                case "ROLE-BASED-DATA-ASSIGNMENT":
                    RemoveElementsNamed(this, element, "VARIATION-POINT");
                    break;

                // These two parents lose their CANCELLATION child entirely, whereas
                // CAN-TP-CONNECTION keeps its CANCELLATION child under a new name further down.
                case "FLEXRAY-AR-TP-CHANNEL":
                case "FLEXRAY-TP-ECU":
                    RemoveElementsNamed(this, element, "CANCELLATION");
                    break;

                case "MODEL-OBJECT-REFERENCE":
                    // Each REF child keeps its text but loses the S, T, BASE and INDEX attributes.
                    foreach (var refElem in element.ElementsNamed("REF"))
                    {
                        RemoveAttributesNamed(this, refElem, "S");
                        RemoveAttributesNamed(this, refElem, "T");
                        RemoveAttributesNamed(this, refElem, "BASE");
                        RemoveAttributesNamed(this, refElem, "INDEX");
                    }

                    break;

                case "SENDER-RECEIVER-COMPOSITE-ELEMENT-TO-SIGNAL-MAPPING":
                    RemoveElementsNamed(this, element, "DATA-ELEMENT-IREF");
                    break;

                default:
                    break;
            }

            var removed = false;
            switch (element.Name.LocalName)
            {
                case "OBJECT-REF":
                case "LC-OBJECT-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                case "FIRST-ELEMENT-REF":
                case "SECOND-ELEMENT-REF":
                case "REFERRABLE-REF":
                    removed = RemoveIfDestValueInArray(this, element, new_REFERRABLE__SUBTYPES_ENUM);
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // The element's text is compared here: an ACL-OBJECT-CLASS holding
                    // SYMBOLIC-NAME-PROPS is deleted with a breaking warning, and the rest of the
                    // method is skipped.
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
                default:
                    break;
            }

            // A deleted element is detached, so the rename and the recursion are skipped for it.
            if (removed)
            {
                return;
            }

            switch (element.Name.LocalName)
            {
                case "CAN-TP-CONNECTION":
                    {
                        var v4 = element.ElementNamed("CANCELLATION");
                        var v41 = element.ElementNamed("TRANSMIT-CANCELLATION");
                        if (v4 != null)
                        {
                            // With only CANCELLATION present, it is renamed to
                            // TRANSMIT-CANCELLATION, detached and re-inserted. It goes before
                            // TRANSMITTER-REF, or before VARIATION-POINT when TRANSMITTER-REF is
                            // missing, or last when neither exists.
                            if (v41 == null)
                            {
                                RegisterChange(ChangeType.NonBreaking, null);
                                v4.Name = XName.Get("TRANSMIT-CANCELLATION", v4.Name.NamespaceName);
                                v4.Remove();
                                var reference = element.ElementNamed("TRANSMITTER-REF")
                                    ?? element.ElementNamed("VARIATION-POINT");
                                if (reference != null)
                                {
                                    reference.AddBeforeSelf(v4);
                                }
                                else
                                {
                                    element.Add(v4);
                                }
                            }
                            else
                            {
                                // A TRANSMIT-CANCELLATION child already exists, so the
                                // CANCELLATION child is dropped with a breaking warning instead of
                                // producing two of them.
                                this.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    string.Format(
                                        Resources.MessageRemoved0ElementFrom1Element,
                                        v4.Name.LocalName,
                                        element.Name.LocalName),
                                    element));
                                v4.Remove();
                            }
                        }
                    }

                    break;
                default:
                    break;
            }

            // Iterates a copied child list because the rules applied to a child may remove it from
            // this element.
            foreach (var child in element.Elements().ToList())
            {
                RecurseElements(child);
            }
        }
    }
}
