/*
 * Converts an AUTOSAR XML tree in place from schema 00046 to 00047 by walking it depth-first
 * through RecurseElements. Each element passes through up to three stages in order: removal by
 * name, removal of references and values that name a dropped type, and renaming of element names,
 * DEST attributes or text values. Every change is reported through RegisterChange, as breaking
 * with a warning message when content is dropped and as non-breaking when it is renamed. When the
 * current element is removed, processing stops there, so its subtree is neither renamed nor
 * visited.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal class SchemaConverter00046To00047 : AbstractAutosar4SchemaConverter
    {
        #region code-generated variables
        /// <summary>
        /// Type names a DEST attribute or a text value may carry;
        /// MACHINE-MODE-REQUEST-PHM-ACTION-ITEM is also in elementNamesToRemove, so references to
        /// such elements would otherwise point at something no longer in the document.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new []{
            "MACHINE-MODE-REQUEST-PHM-ACTION-ITEM"
        };
        private readonly string[] new_PHM_ACTION_ITEM__SUBTYPES_ENUM = new []{
            "MACHINE-MODE-REQUEST-PHM-ACTION-ITEM"
        };

        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new []{
            "MACHINE-MODE-REQUEST-PHM-ACTION-ITEM"
        };
        #endregion code-generated variables

        #region manually defined variables
        /// <summary>
        /// Element local names dropped with their whole subtree wherever they appear, regardless of
        /// parent or namespace; for example, a HEALTH-CHANNEL-ID is removed under any parent.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> elementNamesToRemove = new System.Collections.Generic.HashSet<string>()
        {
            "IS-VARIADIC-TEMPLATE",
            "NOTIFIER-REF",
            "TRANSFORMATION-PROPS-MAPPING-SET-REF",
            "MACHINE-MODE-IREFS",
            "MACHINE-MODE-MACHINES",
            "MACHINE-MODE-REQUEST-PHM-ACTION-ITEM",
            "HEALTH-CHANNEL-ID",
            "SUPERVISED-ENTITY-ID",
            "PROCESS-MODE-MACHINE",
        };
        #endregion manually defined variables

        public SchemaConverter00046To00047(SchemaConverterInput input)
            : base(input)
        {
            // nothing to do
        }

        protected override string GetSchemaLocation()
        {
            // Namespace URI and schema file separated by a space, the pair format used by
            // xsi:schemaLocation.
            return "http://autosar.org/schema/r4.0 AUTOSAR_00047.xsd";
        }

        protected override void RecurseElements(XElement element)
        {
            #region Removed elements handling
            // This check runs first, so a removed element is never renamed and its children are
            // never visited.
            if (this.elementNamesToRemove.Contains(element.Name.LocalName))
            {
                // The warning names both the removed element and its parent, so the parent's name
                // is read before Remove detaches the element.
                this.RegisterChange(ChangeType.Breaking,
                        AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                element.Remove();
                // Returning here skips the child loop at the end, because the whole subtree has
                // already left the document.
                return;
            }
            #endregion Removed elements handling

            #region Removed child elements handling
            if (element.Name.LocalName == "SOFTWARE-CLUSTER")
            {
                // This runs before the type switch, so a SOFTWARE-CLUSTER is handed to
                // RemoveElementsNamed even if the VERSION check below later removes it.
                this.RemoveElementsNamed(element, "DEPENDS-ONS");
            }
            #endregion Removed child elements handling

            #region code-generated enumeration handling
            // Set only when the current element itself has been taken out; the container cases
            // remove children only and leave it false, so the container still goes on to renaming
            // and recursion.
            var removed = false;
            switch (element.Name.LocalName)
            {
                case "IDENTIFIABLE-REF":
                case "SOURCE-ELEMENT-REF":
                    // The return value decides whether renaming and recursion are skipped for this
                    // reference.
                    removed = this.RemoveIfDestValueInArray(element, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                    break;
                case "ELEMENT-REFS":
                    // Results are ignored because only individual ELEMENT-REF children can go,
                    // while the ELEMENT-REFS container stays.
                    foreach (var elementRef in element.ElementsNamed("ELEMENT-REF"))
                    {
                        this.RemoveIfDestValueInArray(elementRef, this.new_IDENTIFIABLE__SUBTYPES_ENUM);
                    }

                    break;
                case "ACTION-LIST-ITEM-REF":
                    removed = this.RemoveIfDestValueInArray(element, this.new_PHM_ACTION_ITEM__SUBTYPES_ENUM);
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // These elements carry the type name as their text content rather than in a
                    // DEST attribute, so the value itself is compared.
                    if (this.new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        this.RegisterChange(ChangeType.Breaking,
                                AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
                        element.Remove();
                        removed = true;
                    }

                    break;
                case "ACL-OBJECT-SET":
                    // References sit two levels down, under OBJECT-REFS and then OBJECT-REF, and
                    // each one is checked against the same type list.
                    foreach (var list1Element in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (var list2Element in list1Element.ElementsNamed("OBJECT-REF"))
                        {
                            this.RemoveIfDestValueInArray(list2Element, this.new_REFERRABLE__SUBTYPES_ENUM);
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
                    removed = this.RemoveIfDestValueInArray(element, this.new_REFERRABLE__SUBTYPES_ENUM);
                    break;
                case "SOFTWARE-CLUSTER":
                case "EXECUTABLE":
                    foreach (var versionElement in element.ElementsNamed("VERSION"))
                    {
                        if (!new Regex(@"^[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+$").IsMatch(versionElement.Value))
                        {
                            this.RegisterChange(ChangeType.Breaking,
                                AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, versionElement.Name.LocalName, versionElement.Parent.Name.LocalName, versionElement.Value, @"[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+"), versionElement));
                            element.Remove();
                            // Setting the flag stops renaming and recursion for this element.
                            removed = true;
                        }
                    }

                    break;
            }

            // Anything removed by the switch above is detached, so renaming or descending into it
            // would only change an orphaned tree.
            if (removed)
            {
                return;
            }
            #endregion code-generated enumeration handling

            // Many names here repeat cases from the removal switch; they reach this point only if
            // that switch left the element in place.
            switch (element.Name.LocalName)
            {
                #region renamed value elements handling
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                case "EVALUATED-ELEMENT-REF":
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                case "IDENTIFIABLE-REF":
                case "SOURCE-ELEMENT-REF":
                case "SECOND-ELEMENT-REF":
                case "VALUE-REF":
                case "LC-OBJECT-REF":
                case "USE-INSTEAD-REF":
                case "REFERRABLE-REF":
                case "SDX-REF":
                case "FIRST-ELEMENT-REF":
                 {
                        // References are retargeted to match the element rename done for
                        // DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING below; a reference without a
                        // DEST attribute is left unchanged.
                        var destAttribute = element.AttributeNamed("DEST");
                        if (destAttribute != null && destAttribute.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING")
                        {
                            this.RegisterChange(ChangeType.NonBreaking, null);
                            destAttribute.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING";

                        }

                        break;
                    }
                case "ELEMENT-REFS":
                    // The same DEST retargeting is done for each ELEMENT-REF inside the list
                    // container, since these children are not matched by the case above when they
                    // are visited.
                    foreach (var elementRef in element.ElementsNamed("ELEMENT-REF"))
                    {
                        var destAttribute = elementRef.AttributeNamed("DEST");
                        if (destAttribute != null && destAttribute.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING")
                        {
                            this.RegisterChange(ChangeType.NonBreaking, null);
                            destAttribute.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING";

                        }
                    }
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // The type name is stored as text here, so the element value is rewritten
                    // rather than an attribute.
                    if (element.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING")
                    {
                        this.RegisterChange(ChangeType.NonBreaking, null);
                        element.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING";
                    }

                    break;
                case "ACL-OBJECT-SET":
                    // Walks OBJECT-REFS and then OBJECT-REF, as in the removal stage, rewriting
                    // each matching DEST.
                    foreach (var list1Element in element.ElementsNamed("OBJECT-REFS"))
                    {
                        foreach (var list2Element in list1Element.ElementsNamed("OBJECT-REF"))
                        {
                            var destAttribute = list2Element.AttributeNamed("DEST");
                            if (destAttribute != null && destAttribute.Value == "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING")
                            {
                                this.RegisterChange(ChangeType.NonBreaking, null);
                                destAttribute.Value = "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING";
                            }
                        }
                    }

                    break;
                #endregion renamed value elements handling

                #region renamed elements handling
                case "DATA-PROTOTYPE-IN-PORT-INTERFACE-REF":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    // XName.Get reuses the current namespace, so the renamed element stays in the
                    // document's AUTOSAR namespace.
                    element.Name = XName.Get("DATA-PROTOTYPE-IN-SERVICE-INTERFACE-REF", element.Name.NamespaceName);
                    break;
                case "K-INIT-RESOURCE":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("INIT-RESOURCE", element.Name.NamespaceName);
                    break;
                case "K-RUN-RESOURCE":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("RUN-RESOURCE", element.Name.NamespaceName);
                    break;
                #endregion renamed elements handling

                #region manually defined element renaming handling
                // Besides the element rename, the case renames one child and moves it.
                // ElementNamed returns a single child, so only the first such child is handled.
                case "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-MAPPING":
                {
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING", element.Name.NamespaceName);
                    XElement mappedSwcServiceDependencyIRef = element.ElementNamed("MAPPED-SWC-SERVICE-DEPENDENCY-IREF");
                    if (mappedSwcServiceDependencyIRef != null)
                    {
                        this.RegisterChange(ChangeType.NonBreaking, null);
                        mappedSwcServiceDependencyIRef.Name = XName.Get("SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF", element.Name.NamespaceName);
                        // Remove followed by Add moves the renamed child to the last position
                        // among the element's children; the rename happens first, so the moved
                        // node already carries its new name.
                        mappedSwcServiceDependencyIRef.Remove();
                        element.Add(mappedSwcServiceDependencyIRef);
                    }
                }

                break;
                // Plural containers and singular items are renamed in separate cases, because each
                // element is matched on its own as the recursion reaches it.
                case "PROCESS-MODE-IREF":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("PROCESS-STATE-IREF", element.Name.NamespaceName);
                    break;
                case "MODE-DEPENDENT-STARTUP-CONFIGS":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("STATE-DEPENDENT-STARTUP-CONFIGS", element.Name.NamespaceName);
                    break;
                case "MODE-DEPENDENT-STARTUP-CONFIG":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("STATE-DEPENDENT-STARTUP-CONFIG", element.Name.NamespaceName);
                    break;
                case "FUNCTION-GROUP-MODE-IREFS":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("FUNCTION-GROUP-STATE-IREFS", element.Name.NamespaceName);
                    break;
                case "FUNCTION-GROUP-MODE-IREF":
                    this.RegisterChange(ChangeType.NonBreaking, null);
                    element.Name = XName.Get("FUNCTION-GROUP-STATE-IREF", element.Name.NamespaceName);
                    break;
                #endregion manually defined element renaming handling

            }

            // ToList takes a snapshot, so children removed or moved while recursing do not disturb
            // the loop. The parent has already been renamed here, so warnings raised for its
            // children report the parent's new name.
            foreach (var child in element.Elements().ToList())
            {
                this.RecurseElements(child);
            }
        }
    }
}
