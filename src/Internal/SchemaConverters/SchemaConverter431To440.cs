/*
 * Rewrites an AUTOSAR XML element tree in place so that it fits the schema named by
 * GetSchemaLocation. RecurseElements walks the tree depth-first, parent before children, and runs
 * up to four passes on each element. First it deletes elements whose tag is in a fixed set. Then
 * it strips listed children from certain parents, and drops references whose targets or values are
 * among type names listed in the fields, or version numbers that fail a pattern. Finally it
 * renames or restructures surviving elements and descends into their children. Removals are
 * reported through RegisterChange as Breaking, and renames and moves as NonBreaking.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal class SchemaConverter431To440 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Element type names checked against CONTAINED-AR-ELEMENT-REF and REQUIRED-AR-ELEMENT-REF
        /// in the second switch of RecurseElements; the other arrays below are each paired with
        /// their own reference tags in that switch.
        /// </summary>
        private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM = new string[] { "ADAPTIVE-AUTOSAR-APPLICATION", "CRYPTO-DRIVER", "CRYPTO-NEED", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "SOFTWARE-CLUSTER-REQUIREMENT" };

        private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM = new string[] { "CRYPTO-NEED" };

        private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM = new string[] { "CRYPTO-NEED" };

        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = new string[] { "ADAPTIVE-AUTOSAR-APPLICATION", "CRYPTO-DRIVER", "CRYPTO-NEED", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "SOFTWARE-CLUSTER-REQUIREMENT" };

        private readonly string[] new_HEALTH_CHANNEL__SUBTYPES_ENUM = new string[] { "HEALTH-CHANNEL-EXTERNAL-MODE" };

        /// <summary>
        /// Also checked against each ELEMENT-REF inside an ELEMENT-REFS container, where the
        /// container itself stays and only its children are examined.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[] { "ACTION", "ACTION-ITEM", "ACTION-LIST", "ADAPTIVE-AUTOSAR-APPLICATION", "APPLICATION-ACTION-ITEM", "ARBITRATION", "CRYPTO-DRIVER", "CRYPTO-JOB", "CRYPTO-KEY-SLOT", "CRYPTO-MODULE-INSTANTIATION", "CRYPTO-NEED", "CRYPTO-NEED-TO-CRYPTO-JOB-MAPPING", "CRYPTO-PRIMITIVE", "GLOBAL-SUPERVISION-ENTITY", "HEALTH-CHANNEL-EXTERNAL-MODE", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "LOGICAL-EXPRESSION", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PLATFORM-ACTION-ITEM", "PRESHARED-KEY-IDENTITY", "RULE", "SERVICE-INTERFACE-APPLICATION-ERROR-MAPPING", "SIGNAL-BASED-EVENT-DEPLOYMENT", "SIGNAL-BASED-FIELD-DEPLOYMENT", "SIGNAL-BASED-METHOD-DEPLOYMENT", "SOFTWARE-CLUSTER-REQUIREMENT", "SUPERVISION-ENTITY", "TLS-JOB-REQUIREMENT", "WATCHDOG-ACTION-ITEM" };

        private readonly string[] new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM = new string[] { "CRYPTO-MODULE-INSTANTIATION" };

        /// <summary>
        /// The widest list, used for plain Referrable references, for the text value of
        /// ACL-OBJECT-CLASS and GLOBAL-ELEMENT, and for OBJECT-REF entries two levels below
        /// ACL-OBJECT-SET.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[] { "ACTION", "ACTION-ITEM", "ACTION-LIST", "ADAPTIVE-AUTOSAR-APPLICATION", "APPLICATION-ACTION-ITEM", "ARBITRATION", "CRYPTO-DRIVER", "CRYPTO-JOB", "CRYPTO-KEY-SLOT", "CRYPTO-MODULE-INSTANTIATION", "CRYPTO-NEED", "CRYPTO-NEED-TO-CRYPTO-JOB-MAPPING", "CRYPTO-PRIMITIVE", "ECUC-SYMBOLIC-NAME-REFERENCE-DEF", "GLOBAL-SUPERVISION-ENTITY", "HEALTH-CHANNEL-EXTERNAL-MODE", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "LOGICAL-EXPRESSION", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PLATFORM-ACTION-ITEM", "PRESHARED-KEY-IDENTITY", "RULE", "SERVICE-INTERFACE-APPLICATION-ERROR-MAPPING", "SIGNAL-BASED-EVENT-DEPLOYMENT", "SIGNAL-BASED-FIELD-DEPLOYMENT", "SIGNAL-BASED-METHOD-DEPLOYMENT", "SOFTWARE-CLUSTER-REQUIREMENT", "SUPERVISION-ENTITY", "TLS-JOB-REQUIREMENT", "WATCHDOG-ACTION-ITEM" };

        private readonly string[] new_SERVICE_EVENT_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "SIGNAL-BASED-EVENT-DEPLOYMENT" };

        private readonly string[] new_SERVICE_FIELD_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "SIGNAL-BASED-FIELD-DEPLOYMENT" };

        private readonly string[] new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM = new string[] { "SIGNAL-BASED-METHOD-DEPLOYMENT" };

        private readonly string[] new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM = new string[] { "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING" };

        /// <summary>
        /// Tags dropped outright wherever they appear, whatever their parent or content. The match
        /// is on local name only, so a tag such as PATH or ACTIONS is removed under every parent,
        /// not just one.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string>() { "ADAPTIVE-AUTOSAR-APPLICATION", "CRYPTO-DRIVER", "CRYPTO-NEED", "IMPLEMENTATION-DATA-TYPE-ELEMENT-EXTENSION", "IMPLEMENTATION-DATA-TYPE-EXTENSION", "PERSISTENCY-FILE-PROXY-TO-FILE-MAPPING", "PERSISTENCY-PROVIDED-COM-SPEC", "SUPERVISION-CYCLE", "ERROR-CONTEXT-REFS", "CHECKPOINT-REF", "SUPERVISION-REF", "CHECKPOINT-INITIAL-REFS", "CHECKPOINT-FINAL-REFS", "PATH", "FILE-REFS", "CHECKPOINT-IREF", "KEY-IDENTITY-REF", "KEY-REF", "OPTIONAL-ELEMENTS", "SIGNAL-BASED-EVENT-DEPLOYMENT", "SIGNAL-BASED-FIELD-DEPLOYMENT", "SIGNAL-BASED-METHOD-DEPLOYMENT", "SECURE-COM-PROPS-REF", "SERVICE-INTERFACE-APPLICATION-ERROR-MAPPING", "SIGNAL-BASED-EVENT-REF", "SIGNAL-BASED-FIELD-REF", "SIGNAL-BASED-METHOD-REF", "REQUIREMENT-REFS", "RESOURCE-GROUP-REF", "TLS-JOB-REQUIREMENT-REF", "SUPPORTED-CIPHER-SUITES", "INTENDED-TARGET-MACHINE-REF", "COMPOSITION-DATA-PROTOTYPE-REF", "SUPERVISION-ENTITYS", "GLOBAL-SUPERVISION-ENTITYS", "HEALTH-CHANNEL-EXTERNAL-MODE", "ARBITRATIONS", "ACTIONS", "REQUIRED-SERVICE-VERSION", "SD-SERVER-EVENT-CONFIG", "SD-CLIENT-EVENT-TIMING-CONFIG", "COMMUNICATION-CONNECTORS", "CRYPTO-MODULE-INSTANTIATION", "SERVICE-DISCOVER-CONFIGS", "SOFTWARE-CLUSTER-REQUIREMENT" };

        public SchemaConverter431To440(SchemaConverterInput input) : base(input)
        { }

        protected override string GetSchemaLocation()
        {
            // Returned in place of the base class value; the pair holds a namespace URI followed
            // by a schema file name, separated by a space.
            return "http://autosar.org/schema/r4.0 AUTOSAR_00046.xsd";
        }

        protected override void RecurseElements(XElement element)
        {
            // Checked before every other step, so a removed element's subtree is never visited and
            // none of the later switches see it.
            if (this.elementNamesToRemove.Contains(element.Name.LocalName))
            {
                RegisterChange(
                    ChangeType.Breaking,
                    Messages.AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Properties.Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                // Removing the element here is safe for the caller's loop, because that loop
                // iterates over a ToList snapshot of the siblings.
                element.Remove();
                return;
            }
            // First pass: for these parents, named children are stripped, but the parent itself
            // survives and processing goes on to the next switches.
            switch (element.Name.LocalName)
            {
                case "CHECKPOINT-TRANSITION":
                RemoveElementsNamed(this, element, "SOURCE-REF");
                RemoveElementsNamed(this, element, "TARGET-REF");
                break;
                case "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING":
                RemoveElementsNamed(this, element, "CRYPTO-NEED-REF");
                break;
                case "E-2-E-PROFILE-CONFIGURATION":
                RemoveElementsNamed(this, element, "DATA-UPDATE-PERIOD");
                break;
                case "FIELD":
                RemoveElementsNamed(this, element, "INIT-VALUE");
                break;
                case "SEC-OC-JOB-MAPPING":
                RemoveElementsNamed(this, element, "JOB-REF");
                break;
                case "SECURE-COMMUNICATION-AUTHENTICATION-PROPS":
                RemoveElementsNamed(this, element, "AUTH-ALGORITHM");
                break;
                case "SERVICE-INTERFACE":
                RemoveElementsNamed(this, element, "POSSIBLE-ERRORS");
                break;
                case "SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF":
                case "MAPPED-SWC-SERVICE-DEPENDENCY-IN-SYSTEM-IREF":
                RemoveElementsNamed(this, element, "BASE-REF");
                break;
                // Only one level down: BASE-REF is stripped from each
                // MAPPED-SWC-SERVICE-DEPENDENCY-IREF child, not from the mapping itself.
                case "DIAGNOSTIC-FIM-FUNCTION-MAPPING":
                foreach (XElement child in element.ElementsNamed("MAPPED-SWC-SERVICE-DEPENDENCY-IREF"))
                {
                    RemoveElementsNamed(this, child, "BASE-REF");
                }
                break;
                case "TLS-JOB-MAPPING":
                RemoveElementsNamed(this, element, "JOB-REF");
                break;
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                RemoveElementsNamed(this, element, "SERVICE-INSTANCE-REF");
                break;
                case "PROVIDED-SOMEIP-SERVICE-INSTANCE":
                RemoveElementsNamed(this, element, "SD-SERVER-CONFIG");
                break;
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                RemoveElementsNamed(this, element, "SD-CLIENT-CONFIG");
                break;
            }
            // Set to true when the element itself may have been removed, so that the renaming pass
            // and the recursion are skipped for it.
            var handled = false;
            switch (element.Name.LocalName)
            {
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                // The helper's boolean result decides whether the rest of RecurseElements runs for
                // this element; the arrays tell it which type names lead to removal.
                handled = RemoveIfDestValueInArray(this, element, this.new_AR_ELEMENT__SUBTYPES_ENUM);
                break;
                case "DERIVED-FROM-BLUEPRINT-REF":
                case "BLUEPRINT-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINT__SUBTYPES_ENUM);
                break;
                case "DERIVED-OBJECT-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
                break;
                case "EVALUATED-ELEMENT-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                break;
                case "HEALTH-CHANNEL-ARGUMENT-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_HEALTH_CHANNEL__SUBTYPES_ENUM);
                break;
                case "SOURCE-ELEMENT-REF":
                case "IDENTIFIABLE-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                break;
                // Container cases leave handled false, because only children may be removed; the
                // container is still renamed if needed and recursed into.
                case "ELEMENT-REFS":
                foreach (XElement child in element.ElementsNamed("ELEMENT-REF"))
                {
                    RemoveIfDestValueInArray(this, child, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                }
                break;
                case "NON-OS-MODULE-INSTANTIATION-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_NON_OS_MODULE_INSTANTIATION__SUBTYPES_ENUM);
                break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                // Compares the element's text rather than a DEST attribute, using LINQ Contains on
                // the array, so the match is exact and case-sensitive.
                if (this.new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                {
                    RegisterChange(
                        ChangeType.Breaking,
                        Messages.AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                    element.Remove();
                    handled = true;
                    // This break only leaves the if block's case; handled is already true, so the
                    // method returns after the switch.
                    break;
                }
                break;
                case "ACL-OBJECT-SET":
                foreach (XElement child in element.ElementsNamed("OBJECT-REFS"))
                {
                    foreach (XElement child2 in child.ElementsNamed("OBJECT-REF"))
                    {
                        RemoveIfDestValueInArray(this, child2, this.new_REFERRABLE__SUBTYPES_ENUM);
                    }
                }
                break;
                case "LC-OBJECT-REF":
                case "SECOND-ELEMENT-REF":
                case "REFERRABLE-REF":
                case "VALUE-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                case "FIRST-ELEMENT-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_REFERRABLE__SUBTYPES_ENUM);
                break;
                // Both parents share one rule: each EVENT-REF child pointing to a listed event
                // deployment type is checked, while the parent stays.
                case "END-2-END-EVENT-PROTECTION-PROPS":
                case "SERVICE-INTERFACE-ELEMENT-SECURE-COM-CONFIG":
                foreach (XElement child in element.ElementsNamed("EVENT-REF"))
                {
                    RemoveIfDestValueInArray(this, child, this.new_SERVICE_EVENT_DEPLOYMENT__SUBTYPES_ENUM);
                }
                break;
                case "FIELD-NOTIFIER-REF":
                case "NOTIFIER-REF":
                case "GETTER-CALL-REF":
                case "SETTER-CALL-REF":
                case "GETTER-RETURN-REF":
                case "SETTER-RETURN-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_SERVICE_FIELD_DEPLOYMENT__SUBTYPES_ENUM);
                break;
                case "METHOD-CALL-REF":
                case "METHOD-RETURN-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM);
                break;
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                handled = RemoveIfDestValueInArray(this, element, this.new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM);
                break;
                case "MAJOR-VERSION":
                case "MINOR-VERSION":
                // Accepts decimal without a leading zero, 0x hex, 0b binary, or a leading-zero
                // octal. For example, "12", "0x1F", "0b101", "0" and "017" pass. "08" fails,
                // because after 0 only octal digits may follow, and an empty value or one with
                // spaces also fails. Failing elements are removed.
                if (!new Regex(@"^(?:[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*)$").IsMatch(element.Value))
                {
                    RegisterChange(
                        ChangeType.Breaking,
                        Messages.AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, element.Name.LocalName, element.Parent.Name.LocalName, element.Value, @"[1-9][0-9]*|0[xX][0-9a-fA-F]+|0[bB][0-1]+|0[0-7]*"), element));
                    element.Remove();
                    handled = true;
                    break;
                }
                break;
            }
            // Past this point, the element is known to be still attached to the tree.
            if (handled)
            {
                return;
            }

            // Third pass: renames and moves. The reference tags here repeat those in the second
            // switch, so they are reached only when that switch left handled false.
            switch (element.Name.LocalName)
            {
                case "VALUE-REF":
                case "LC-OBJECT-REF":
                case "USE-INSTEAD-REF":
                case "REFERRABLE-REF":
                case "SDX-REF":
                case "FIRST-ELEMENT-REF":
                case "SECOND-ELEMENT-REF":
                XAttribute destAttr = element.AttributeNamed("DEST");
                if ((destAttr != null) && (destAttr.Value == "WATCHDOG-ACTION-ITEM"))
                {
                    RegisterChange(ChangeType.NonBreaking);
                    element.Value = "WATCHDOG-PHM-ACTION-ITEM";
                }
                break;
                case "GLOBAL-ELEMENT":
                case "ACL-OBJECT-CLASS":
                if (element.Value == "WATCHDOG-ACTION-ITEM")
                {
                    RegisterChange(ChangeType.NonBreaking);
                    element.Value = "WATCHDOG-PHM-ACTION-ITEM";
                }
                break;
                case "ACL-OBJECT-SET":
                foreach (XElement child in element.ElementsNamed("OBJECT-REFS"))
                {
                    foreach (XElement child2 in child.ElementsNamed("OBJECT-REF"))
                    {
                        destAttr = child2.AttributeNamed("DEST");
                        if ((destAttr != null) && (destAttr.Value == "WATCHDOG-ACTION-ITEM"))
                        {
                            RegisterChange(ChangeType.NonBreaking);
                            element.Value = "WATCHDOG-PHM-ACTION-ITEM";
                        }
                    }
                }
                break;
                case "EXPECTED-ALIVE-INDICATIONS-IN-SUPERVISION-CYCLE":
                RegisterChange(ChangeType.NonBreaking);
                // XName.Get is given the old namespace so the renamed element stays in the
                // document's namespace; without it, the new name would have no namespace and would
                // no longer match the schema.
                element.Name = XName.Get("EXPECTED-ALIVE-INDICATIONS", element.Name.NamespaceName);
                break;
                case "DEADLINE-MAX":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("MAX-DEADLINE", element.Name.NamespaceName);
                break;
                case "DEADLINE-MIN":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("MIN-DEADLINE", element.Name.NamespaceName);
                break;
                case "APPLICATION-MODE-IREF":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("PROCESS-MODE-IREF", element.Name.NamespaceName);
                break;
                case "FUNCTION-GROUP-IREFS":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("FUNCTION-GROUP-MODE-IREFS", element.Name.NamespaceName);
                break;
                case "FUNCTION-GROUP-IREF":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("FUNCTION-GROUP-MODE-IREF", element.Name.NamespaceName);
                break;
                case "PERSISTENCY-PORT-PROTOTYPE-IREF":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("PORT-PROTOTYPE-IREF", element.Name.NamespaceName);
                break;
                case "APPLICATION-MODE-MACHINE":
                RegisterChange(ChangeType.NonBreaking);
                element.Name = XName.Get("PROCESS-MODE-MACHINE", element.Name.NamespaceName);
                // The parent is saved before Remove, because Remove detaches the element and its
                // Parent is null afterward.
                var parent = element.Parent;
                element.Remove();
                // Detaching and re-adding moves the renamed element to the last position among its
                // siblings. The caller's ToList snapshot keeps it from being visited a second
                // time.
                parent.Add(element);
                break;
                case "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                case "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                // Only the first SERVICE-INSTANCE-REF child is wrapped; with none, the mapping is
                // left as it is.
                var instanceRefs = element.ElementNamed("SERVICE-INSTANCE-REF");
                if (instanceRefs != null)
                {
                    RegisterChange(ChangeType.NonBreaking);
                    XElement newSerRefs = new XElement(XName.Get("SERVICE-INSTANCE-REFS", element.Name.NamespaceName));
                    // The new SERVICE-INSTANCE-REFS wrapper is inserted right after the old
                    // reference before that reference is removed, so the wrapper takes its place
                    // in the child order.
                    instanceRefs.AddAfterSelf(newSerRefs);
                    instanceRefs.Remove();
                    // Once removed, the reference has no parent, so Add attaches this same element
                    // inside the wrapper rather than a copy. The recursion below then reaches it
                    // as the wrapper's child.
                    newSerRefs.Add(instanceRefs);
                }
                break;
            }
            // ToList takes a snapshot, because the recursive calls may remove, rename or move
            // children, and changing the live Elements sequence during enumeration would break the
            // loop.
            foreach (XElement child in element.Elements().ToList())
            {
                // Each child is handled by the same passes as its parent, so nested elements are
                // converted all the way down the tree.
                RecurseElements(child);
            }
        }
    }
}
