/*
 * Converts an AUTOSAR XML tree in place so that it fits the schema location returned by
 * GetSchemaLocation, walking the elements depth-first with RecurseElements, each parent before its
 * children. Each element goes through three stages in order. First, whole elements or listed
 * children that the target schema drops are removed. Second, references whose target type is in
 * one of the subtype lists are removed. Third, what is left is renamed, wrapped, copied or moved.
 * Dropped content is reported through RegisterChange as Breaking with a warning message, and
 * restructuring as NonBreaking. AddShortName and ConvertPartsElement are helpers for the third
 * stage.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal class SchemaConverter00047To00048 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// The subtype lists below are passed to RemoveIfDestValueInArray by reference kind, and
        /// the REFERRABLE list is also matched against the text of ACL-OBJECT-CLASS and
        /// GLOBAL-ELEMENT.
        /// </summary>
        private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM = { "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT" };
        private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM = { "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT" };
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = { "PHM-ACTION", "PHM-ARBITRATION", "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT" };
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = { "PHM-ACTION", "PHM-ARBITRATION", "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT" };
        private readonly string[] new_SERVICE_INTERFACE_DEPLOYMENT__SUBTYPES_ENUM = { "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT" };
        private readonly string[] new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM = { "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT" };
        /// <summary>
        /// An element with any of these local names is removed together with its whole subtree
        /// before any other stage runs, so nothing inside it is converted.
        /// </summary>
        private readonly HashSet<string> elementNamesToRemove = new HashSet<string> { "SIGNAL-BASED-SERVICE-INTERFACE-DEPLOYMENT", "UDP-NM-CLUSTER-REF", "PER-STATE-TIMEOUTS", "ARBITRATIONS", "PHM-ACTION", "PORT-INSTANTIATION-BEHAVIOR", "TYPE-APPROVAL" };

        public SchemaConverter00047To00048(SchemaConverterInput input) : base(input)
        {
        }

        /// <summary>
        /// Returns the namespace and schema file name separated by one space, the form an
        /// xsi:schemaLocation value takes.
        /// </summary>
        protected override string GetSchemaLocation()
        {
            return "http://autosar.org/schema/r4.0 AUTOSAR_00048.xsd";
        }

        /// <summary>
        /// Converts one element, then recurses into its children. An element that is itself removed
        /// returns early, so its subtree is never visited.
        /// </summary>
        protected override void RecurseElements(XElement element)
        {
            // Uses element.Parent for the message, so the element is expected to sit inside a
            // parent, as every non-root element does.
            if (elementNamesToRemove.Contains(element.Name.LocalName))
            {
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName),
                    element));

                element.Remove();
                return;
            }

            // First stage: these parents stay in the tree and only lose the named child elements.
            switch (element.Name.LocalName)
            {
                case "DIAGNOSTIC-STORAGE-CONDITION-PORT-MAPPING":
                    RemoveElementsNamed(this, element, "PROCESS-REF");
                    RemoveElementsNamed(this, element, "SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF");
                    break;

                case "IP-SEC-RULE":
                    RemoveElementsNamed(this, element, "AH-CIPHER-SUITE-NAMES");
                    RemoveElementsNamed(this, element, "CONNECTION-TYPE");
                    RemoveElementsNamed(this, element, "ESP-CIPHER-SUITE-NAMES");
                    RemoveElementsNamed(this, element, "REKEY-INTERVAL");
                    RemoveElementsNamed(this, element, "TCP-LOCAL-PORT");
                    RemoveElementsNamed(this, element, "TCP-REMOTE-PORT");
                    RemoveElementsNamed(this, element, "UDP-LOCAL-PORT");
                    RemoveElementsNamed(this, element, "UDP-REMOTE-PORT");
                    break;

                case "NM-INSTANTIATION":
                    RemoveElementsNamed(this, element, "NETWORK-CONFIGURATIONS");
                    break;

                case "PROCESS-TO-MACHINE-MAPPING":
                    RemoveElementsNamed(this, element, "TIMEOUT");
                    break;

                case "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
                    RemoveElementsNamed(this, element, "EVENT-MULTICAST-UDP-PORT");
                    RemoveElementsNamed(this, element, "IPV-4-MULTICAST-IP-ADDRESS");
                    RemoveElementsNamed(this, element, "IPV-6-MULTICAST-IP-ADDRESS");
                    break;
            }

            // Set only by cases that may remove the element itself. Cases that loop over children
            // leave it false, because the parent stays attached either way.
            bool hasRemoved = false;

            switch (element.Name.LocalName)
            {
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    hasRemoved = RemoveIfDestValueInArray(this, element, this.new_AR_ELEMENT__SUBTYPES_ENUM);
                    break;

                case "EVALUATED-ELEMENT-REF":
                    hasRemoved = RemoveIfDestValueInArray(this, element, this.new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
                    break;

                case "IDENTIFIABLE-REF":
                case "SOURCE-ELEMENT-REF":
                    hasRemoved = RemoveIfDestValueInArray(this, element, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                    break;

                // Only the ELEMENT-REF children can be dropped here, so the helper's result is not
                // needed to decide whether to go on.
                case "ELEMENT-REFS":
                    foreach (XElement childElement in element.ElementsNamed("ELEMENT-REF"))
                    {
                        RemoveIfDestValueInArray(this, childElement, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                    }
                    break;

                // These elements hold a type name as text rather than a reference, so their value
                // is compared with the list directly. For example, text PHM-ACTION removes the
                // element and reports the unsupported value.
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    if (this.new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                            string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value),
                            element));
                        element.Remove();
                        hasRemoved = true;
                    }
                    break;

                // Object references sit two levels down, under OBJECT-REFS, so both levels are
                // walked and only individual OBJECT-REF elements are dropped.
                case "ACL-OBJECT-SET":
                    foreach (XElement objectRefsElement in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (XElement childElement in objectRefsElement.ElementsNamed("OBJECT-REF"))
                        {
                            RemoveIfDestValueInArray(this, childElement, this.new_REFERRABLE__SUBTYPES_ENUM);
                        }
                    }
                    break;

                case "SECOND-ELEMENT-REF":
                case "REFERRABLE-REF":
                case "VALUE-REF":
                case "LC-OBJECT-REF":
                case "USE-INSTEAD-REF":
                case "SDX-REF":
                case "FIRST-ELEMENT-REF":
                    hasRemoved = RemoveIfDestValueInArray(this, element, this.new_REFERRABLE__SUBTYPES_ENUM);
                    break;

                // Service interface references that point to the signal-based deployment subtype
                // are dropped here. The ones that survive are renamed in the third stage under the
                // same case labels.
                case "DDS-PROVIDED-SERVICE-INSTANCE":
                case "DDS-REQUIRED-SERVICE-INSTANCE":
                case "PROVIDED-SOMEIP-SERVICE-INSTANCE":
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                case "PROVIDED-USER-DEFINED-SERVICE-INSTANCE":
                case "REQUIRED-USER-DEFINED-SERVICE-INSTANCE":
                    foreach (XElement childElement in element.ElementsNamed("SERVICE-INTERFACE-REF"))
                    {
                        RemoveIfDestValueInArray(this, childElement, this.new_SERVICE_INTERFACE_DEPLOYMENT__SUBTYPES_ENUM);
                    }
                    break;

                case "CONTAINED-PACKAGE-ELEMENT-REF":
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                    hasRemoved = RemoveIfDestValueInArray(this, element, this.new_REFERRABLE__SUBTYPES_ENUM);
                    break;
            }

            // Going on after a removal would convert and recurse into an element that is already
            // detached from the document.
            if (hasRemoved)
            {
                return;
            }

            switch (element.Name.LocalName)
            {
                // Each event element mapping and method mapping gets a SHORT-NAME. Names are
                // checked against every SHORT-NAME under this parent, so repeated mappings receive
                // numbered names.
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    foreach (XElement childElement in element.ElementsNamed("EVENT-ELEMENT-MAPPINGS"))
                    {
                        foreach (XElement grandChildElement in childElement.ElementsNamed("SIGNAL-BASED-EVENT-ELEMENT-TO-I-SIGNAL-TRIGGERING-MAPPING"))
                        {
                            RegisterChange(ChangeType.NonBreaking, null);
                            AddShortName(grandChildElement, element, "EventElementMapping");
                        }
                    }
                    foreach (XElement childElement in element.ElementsNamed("METHOD-MAPPING"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        AddShortName(childElement, element, "MethodMapping");
                    }
                    break;

                case "DDS-PROVIDED-SERVICE-INSTANCE":
                case "DDS-REQUIRED-SERVICE-INSTANCE":
                case "PROVIDED-SOMEIP-SERVICE-INSTANCE":
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                case "PROVIDED-USER-DEFINED-SERVICE-INSTANCE":
                case "REQUIRED-USER-DEFINED-SERVICE-INSTANCE":
                    foreach (XElement childElement in element.ElementsNamed("SERVICE-INTERFACE-REF"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        childElement.Name = XName.Get("SERVICE-INTERFACE-DEPLOYMENT-REF", childElement.Name.NamespaceName);
                    }
                    break;

                case "METHOD-IREF":
                    foreach (XElement childElement in element.ElementsNamed("CONTEXT-PORT-PROTOTYPE-REF"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        childElement.Name = XName.Get("CONTEXT-R-PORT-PROTOTYPE-REF", childElement.Name.NamespaceName);
                    }
                    break;

                // WINDOW-SIZE becomes WINDOW-SIZE-INIT, and two copies with the same content are
                // inserted after it. Adding INVALID right after the original and VALID right after
                // INVALID gives the order INIT, INVALID, VALID.
                case "E-2-E-PROFILE-CONFIGURATION":
                    foreach (XElement originalElement in element.ElementsNamed("WINDOW-SIZE"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);

                        originalElement.Name = XName.Get("WINDOW-SIZE-INIT", originalElement.Name.NamespaceName);

                        XElement newElement2 = new XElement(originalElement);
                        newElement2.Name = XName.Get("WINDOW-SIZE-INVALID", originalElement.Name.NamespaceName);
                        originalElement.AddAfterSelf(newElement2);

                        XElement newElement = new XElement(originalElement);
                        newElement.Name = XName.Get("WINDOW-SIZE-VALID", originalElement.Name.NamespaceName);
                        newElement2.AddAfterSelf(newElement);
                    }
                    break;

                // Each LOG-TRACE-LOG-MODE gets its own new LOG-TRACE-LOG-MODES container. The
                // container is inserted at the child's position before the child is detached and
                // moved into it, so the original place in the sequence is kept.
                case "PROCESS":
                    foreach (XElement childElement in element.ElementsNamed("LOG-TRACE-LOG-MODE"))
                    {
                        RegisterChange(ChangeType.NonBreaking, null);
                        XElement container = new XElement(XName.Get("LOG-TRACE-LOG-MODES", childElement.Name.NamespaceName));
                        childElement.AddBeforeSelf(container);
                        childElement.Remove();
                        container.Add(childElement);
                    }
                    break;

                // The element is renamed, and only the value SEARCH-FOR-ANY is mapped (to
                // SEARCH-FOR-ALL). Any other value is kept as it is.
                case "SEARCH-BEHAVIOR":
                    RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("SEARCH-INTENTION", element.Name.NamespaceName);
                    if (element.Value == "SEARCH-FOR-ANY")
                    {
                        element.Value = "SEARCH-FOR-ALL";
                    }
                    break;

                // A process reference is replaced by a copy of the DESIGN-REF found in the element
                // it points to, so the copy keeps that DESIGN-REF's value and attributes under the
                // name PROCESS-REF.
                case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
                    foreach (XElement childElement in element.ElementsNamed("PROCESS-REF"))
                    {
                        bool convertError = true;

                        // Only absolute paths are resolved. A relative path, a target that cannot
                        // be found, or a target without DESIGN-REF all leave convertError true.
                        if (childElement.Value.StartsWith("/"))
                        {
                            XElement executableElement = element.Document.FindElementByARPath(childElement.Value);
                            XElement designRefElement = executableElement?.ElementNamed("DESIGN-REF");

                            if (designRefElement != null)
                            {
                                convertError = false;

                                RegisterChange(ChangeType.NonBreaking, null);

                                XElement newChildElement = new XElement(designRefElement);
                                newChildElement.Name = XName.Get("PROCESS-REF", designRefElement.Name.NamespaceName);

                                childElement.AddAfterSelf(newChildElement);
                                childElement.Remove();
                            }
                        }

                        // Every reference that could not be converted is dropped and reported as
                        // Breaking.
                        if (convertError)
                        {
                            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(Resources.MessageRemoved0ElementFrom1Element, childElement.Name.LocalName, childElement.Parent.Name.LocalName),
                                childElement));

                            childElement.Remove();
                        }
                    }
                    break;

                // CONFLICTS-TO and DEPENDS-ON are moved to sit right after the header elements,
                // CONFLICTS-TO first, and their PARTS content is renamed. A cluster with neither
                // element is left as it is and reports no change.
                case "SOFTWARE-CLUSTER":
                {
                    XElement conflictsElement = element.ElementNamed("CONFLICTS-TO");
                    XElement dependsOnElement = element.ElementNamed("DEPENDS-ON");
                    if (conflictsElement == null && dependsOnElement == null)
                    {
                        break;
                    }

                    RegisterChange(ChangeType.NonBreaking, null);

                    // Takes the first of these elements that exists, trying VARIATION-POINT first
                    // and SHORT-NAME last, and uses it as the insertion point for the moved
                    // elements.
                    XElement previousElement =
                        element.ElementNamed("VARIATION-POINT") ??
                        element.ElementNamed("ANNOTATIONS") ??
                        element.ElementNamed("INTRODUCTION") ??
                        element.ElementNamed("ADMIN-DATA") ??
                        element.ElementNamed("CATEGORY") ??
                        element.ElementNamed("DESC") ??
                        element.ElementNamed("LONG-NAME") ??
                        element.ElementNamed("SHORT-NAME-FRAGMENTS") ??
                        element.ElementNamed("SHORT-NAME");

                    // previousElement then advances to CONFLICTS-TO, so that DEPENDS-ON lands
                    // after it rather than before it.
                    if (conflictsElement != null)
                    {
                        conflictsElement.Remove();
                        previousElement.AddAfterSelf(conflictsElement);
                        previousElement = conflictsElement;

                        ConvertPartsElement(conflictsElement);
                    }

                    if (dependsOnElement == null)
                    {
                        break;
                    }

                    dependsOnElement.Remove();
                    previousElement.AddAfterSelf(dependsOnElement);

                    ConvertPartsElement(dependsOnElement);

                    break;
                }
                // The TLV-DATA-IDS content moves into a new TLV-DATA-ID-DEFINITION-SET inside the
                // enclosing package, and its old place is taken by a reference to that set.
                case "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING":
                    XElement tlvDataIds = element.ElementNamed("TLV-DATA-IDS");
                    if (tlvDataIds != null)
                    {
                        RegisterChange(ChangeType.NonBreaking, null);

                        // The new set is added to the ELEMENTS of the nearest enclosing
                        // AR-PACKAGE, and its names use that package's namespace.
                        XElement packageElement = tlvDataIds.AncestorNamed("AR-PACKAGE");
                        XElement packageElementsElement = packageElement.ElementNamed("ELEMENTS");
                        string packageNamespaceName = packageElement.Name.NamespaceName;

                        string name;
                        // Looks for a free name starting at 1. If TlvDataIdDefinitionSet1 is
                        // already a short name in the package, TlvDataIdDefinitionSet2 is tried
                        // next, and so on.
                        int i = 0;
                        do
                        {
                            ++i;
                            name = "TlvDataIdDefinitionSet" + i;
                        }
                        while (packageElement.GetChildShortNames().Contains(name));

                        XElement tlvDataIdDefinitionSet = new XElement(XName.Get("TLV-DATA-ID-DEFINITION-SET", packageNamespaceName));
                        tlvDataIdDefinitionSet.Add(new XElement(XName.Get("SHORT-NAME", packageNamespaceName), name));
                        packageElementsElement.Add(tlvDataIdDefinitionSet);

                        XElement tlvDataIdDefinitionRefs = new XElement(XName.Get("TLV-DATA-ID-DEFINITION-REFS", packageNamespaceName));
                        XElement tlvDataIdDefinitionRef = new XElement(XName.Get("TLV-DATA-ID-DEFINITION-REF", packageNamespaceName));
                        // The set was added to the package before this line, so its path can be
                        // built from the package hierarchy it now belongs to.
                        tlvDataIdDefinitionRef.Value = tlvDataIdDefinitionSet.GetAutosarPath();
                        tlvDataIdDefinitionRef.SetAttributeValue(XName.Get("DEST"), "TLV-DATA-ID-DEFINITION-SET");
                        tlvDataIdDefinitionRefs.Add(tlvDataIdDefinitionRef);

                        // The reference container is placed after TLV-DATA-IDS before that element
                        // is detached, so it takes over the original position. The renamed element
                        // then becomes the content of the new set.
                        tlvDataIds.AddAfterSelf(tlvDataIdDefinitionRefs);
                        tlvDataIds.Name = XName.Get("TLV-DATA-ID-DEFINITIONS", packageNamespaceName);
                        tlvDataIds.Remove();

                        tlvDataIdDefinitionSet.Add(tlvDataIds);
                    }
                    break;
            }

            // The children are copied into a list first, because the recursive calls may remove or
            // replace children, which would disturb a live enumeration.
            foreach (XElement e in element.Elements().ToList())
            {
                this.RecurseElements(e);
            }
        }

        /// <summary>
        /// Adds a SHORT-NAME as the first child of element. proposedName is used as given when it
        /// is free, or else with the lowest free numeric suffix.
        /// </summary>
        private static void AddShortName(XElement element, XElement namedParent, string proposedName)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(new NameTable());
            nsmgr.AddNamespace("ar", "http://autosar.org/schema/r4.0");

            XElement parentShortName = namedParent.ElementNamed("SHORT-NAME");

            // Compares case-insensitively against every SHORT-NAME below namedParent, in the r4.0
            // namespace, except namedParent's own name. Names already added by earlier calls count
            // too, once they are in the tree.
            bool Checker(string name)
                => namedParent.XPathSelectElements(".//ar:SHORT-NAME", nsmgr)
                    .Where(shortNameElement => shortNameElement != parentShortName).Select(shortNameElement => shortNameElement.Value)
                    .Any(shortName => string.Compare(shortName, name, System.StringComparison.OrdinalIgnoreCase) == 0);

            // Example: if MethodMapping and methodmapping1 already exist, suffix 1 is taken as
            // well, so the loop stops at 2 and the result is MethodMapping2.
            if (Checker(proposedName))
            {
                int i = 1;
                for (; Checker(proposedName + i); ++i)
                {
                }

                proposedName = proposedName + i;
            }

            XElement shortNameElement2 = new XElement(XName.Get("SHORT-NAME", element.Name.NamespaceName));
            shortNameElement2.Value = proposedName;

            // Placed first, where SHORT-NAME belongs in an identifiable element.
            element.AddFirst(shortNameElement2);
        }

        /// <summary>
        /// Renames dependency compare conditions and formulas found under each PARTS child. In a
        /// compare condition, the cluster reference is renamed as well.
        /// </summary>
        private static void ConvertPartsElement(XElement parentElement)
        {
            foreach (XElement partsElement in parentElement.ElementsNamed("PARTS"))
            {
                foreach (XElement child in partsElement.ElementsNamed("SOFTWARE-CLUSTER-DEPENDENCY-COMPARE-CONDITION"))
                {
                    child.Name = XName.Get("SOFTWARE-ACTIVATION-DEPENDENCY-COMPARE-CONDITION", child.Name.NamespaceName);
                    XElement swClusterRefElement = child.ElementNamed("SOFTWARE-CLUSTER-REF");
                    if (swClusterRefElement != null)
                    {
                        swClusterRefElement.Name = XName.Get("SOFTWARE-ACTIVATION-DEPENDENCY-REF", swClusterRefElement.Name.NamespaceName);
                    }
                }

                // Formulas can nest further PARTS, so each one is converted recursively down to
                // any depth.
                foreach (XElement child in partsElement.ElementsNamed("SOFTWARE-CLUSTER-DEPENDENCY-FORMULA"))
                {
                    child.Name = XName.Get("SOFTWARE-ACTIVATION-DEPENDENCY-FORMULA", child.Name.NamespaceName);
                    ConvertPartsElement(child);
                }
            }
        }
    }
}
