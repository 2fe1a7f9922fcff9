namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>Converts XML files of schema 00050 to schema 00051</summary>
    internal class SchemaConverter00050To00051 : AbstractAutosar4SchemaConverter2
    {
        public SchemaConverter00050To00051(SchemaConverterInput input) : base(input)
        {
        }

        protected override string GetSchemaLocation()
        {
            // The namespace stays r4.0. Only the schema file name changes to point at the 00051
            // schema.
            return "http://autosar.org/schema/r4.0 AUTOSAR_00051.xsd";
        }

        /// <summary>Controls conversion of values of enumeration types.<br/>
        /// If an element and its values exist in both the previous file version and the one to be converted to,<br/>
        /// mapping entries changing a value of the preceding file version are added to the returned dictionary.<br/>
        /// <code>
        /// // Example 2: Just contains mappings that are specific for converter 00003To00004
        /// MapEnums_00003To00004 = new Dictionary&lt;string, string&gt;
        /// {
        ///     {"SPAL_BUILD_KIND.BUILD-SYSTEM.KIND_KEY", "SPAL_BUILD_KIND.BUILD-SYSTEM.ENUM_VALUE"},
        ///     {"SPAL_BUILD_KIND.BUILD-PROCESS.KIND_KEY", "SPAL_BUILD_KIND.BUILD-PROCESS.ENUM_VALUE"},
        ///     {"SPAL_BUILD_KIND.TOOLSET.KIND_KEY", "SPAL_BUILD_KIND.TOOLSET.ENUM_VALUE"},
        ///     {"SPAL_BUILD_KIND.SPAL_SERVICE_LIB.KIND_KEY", "SPAL_BUILD_KIND.SPAL_SERVICE_LIB.ENUM_VALUE"},
        /// };
        /// </code></summary>
        protected override Dictionary<string, string> EnumValueMapping { get; } = new()
        {
            { "FIRE-AND-FORGET-MAPPING", "FIRE-AND-FORGET-METHOD-MAPPING" },
            { "SYSTEM-MEMORY-USAGE", "MEMORY-USAGE" },
        };

        /// <summary>Controls conversion of values of enumeration types.<br/>
        /// If an element and its values exist only in a previous file version,<br/>
        /// mapping entries stating the removed values in the previous file version are added to the returned dictionary.<br/>
        /// <code>
        /// // Example 2: Just contains mappings that are specific for converter 00003To00004
        /// MapDeletedEnums_00003To00004 = new Dictionary&lt;string, string[]&gt;
        /// {
        ///     {"BUILD-ACTION-MANIFEST.PREBUILD-ACTION.ENUM_KEY", new[] {"ENUM_VALUE"}},
        ///     {"BUILD-ACTION-MANIFEST.POSTBUILD-ACTION.ENUM_KEY", new[] {"ENUM_VALUE"}},
        ///     {"BUILD-STATEMENT.CONDITION.ENUM_KEY", new[] {"ENUM_VALUE"}},
        /// };
        /// </code></summary>
        private Dictionary<string, string[]> DeletedEnumValuesMapping { get; } = new()
        {
            {
                "AR_ELEMENT__SUBTYPES_ENUM",
                new[]
                {
                    "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS",
                    "STARTUP-CONFIG-SET",
                }
            },
            {
                "COLLECTABLE-ELEMENT--SUBTYPES-ENUM",
                new[]
                {
                    "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS",
                    "STARTUP-CONFIG-SET",
                }
            },
            {
                "DIAGNOSTIC-COMMON-ELEMENT--SUBTYPES-ENUM",
                new[]
                {
                    "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS",
                }
            },
            {
                "IDENTIFIABLE--SUBTYPES-ENUM",
                new[]
                {
                    "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS",
                    "MAPPING",
                    "STARTUP-CONFIG-SET",
                }
            },
            {
                "REFERRABLE--SUBTYPES-ENUM",
                new[]
                {
                    "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS",
                    "MAPPING",
                    "STARTUP-CONFIG-SET",
                }
            },
            {
                "UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM",
                new[]
                {
                    "STARTUP-CONFIG-SET",
                }
            },
        };

        /// <summary>Names of elements that are removed entirely in this conversion.</summary>
        protected override HashSet<string> ElementNamesToRemove { get; } = new()
        {
            "DIAGNOSTIC-SOFTWARE-CLUSTER-PROPS",
            "STARTUP-CONFIG-SET",
            "LOGGING-BEHAVIOR",
            "RECOVERY-NOTIFICATION",
            "HEALTH-CHANNEL-IREF",
            "UCM-MODULE-INSTANTIATION",
            "LOG-AND-TRACE-MESSAGE-COLLECTION-SET-REF",
            "DETERMINISTIC-CLIENT-REF",
            "DIAGNOSTIC-EXTRACT-REF",
            "DEPENDS-ON-REFS",
            "SUB-SOFTWARE-CLUSTER-REFS",
            "ACTIVATION-SWITCH",
            "MAXIMUM-SUPPORTED-UCM-MASTER-VERSION",
        };

        /// <summary>Controls conversion of "SPECIAL" elements, i.e. elements that are specific to a converter.<br/>
        /// <list type="bullet">
        ///     <item><description>Removes sub elements that do not exist in the file version to convert to</description></item>
        /// </list>
        /// </summary>
        /// <param name="element">an XML element of an XML file version</param>
        protected override void RemoveSpecificChildElements(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "DIAGNOSTIC-AUTHENTICATION-PORT-MAPPING":
                    RemoveElementsNamed(element, "R-PORT-PROTOTYPE-IN-EXECUTABLE-IREF");
                    break;
                case "DIAGNOSTIC-SERVICE-DATA-MAPPING":
                case "DIAGNOSTIC-SERVICE-SW-MAPPING":
                    RemoveElementsNamed(element, "PROCESS-REF");
                    break;
                case "PERSISTENCY-FILE-STORAGE":
                case "PERSISTENCY-KEY-VALUE-STORAGE":
                    RemoveElementsNamed(element, "URI");
                    break;
                case "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING":
                case "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING":
                case "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING":
                case "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING":
                case "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING":
                case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
                    var portPrototypeIrefs = element.ElementsNamed("PORT-PROTOTYPE-IREF");
                    foreach (var portPrototypeIref in portPrototypeIrefs)
                    {
                        // The context root reference is dropped from every PORT-PROTOTYPE-IREF of
                        // these mappings, including mappings that have more than one iref.
                        RemoveElementsNamed(portPrototypeIref, "CONTEXT-ROOT-SW-COMPONENT-PROTOTYPE-REF");
                    }
                    break;
                case "SEC-OC-SECURE-COM-PROPS":
                    RemoveElementsNamed(element, "AUTH-ALGORITHM");
                    break;
                case "SOFTWARE-CLUSTER":
                    RemoveElementsNamed(element, "DIAGNOSTIC-PROPS");
                    break;
                case "SOFTWARE-CLUSTER-DESIGN":
                    // The name is matched as written, with the tripled S, so only elements spelled
                    // this way are removed.
                    RemoveElementsNamed(element, "DIAGNOSTIC-ADDRESSS");
                    break;
            }
        }

        /// <summary>Controls conversion of "SPECIAL" elements, i.e. elements that are specific to a converter.<br/>
        /// <list type="bullet">
        ///     <item><description> Removes enumeration values (of - and processed by the subclass) that do not occur in the file version to convert to </description></item>
        /// </list></summary>
        /// <param name="element">an XML element of an XML file version</param>
        /// <returns>true if the element was removed, otherwise false</returns>
        protected override bool RemoveElementsWithEnumValues(XElement element)
        {
            // This stays false for containers whose nested refs were handled, and for element
            // names not listed here.
            var returnValue = false;
            switch (element.Name.LocalName)
            {
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    // Each reference kind is checked against the list of deleted subtypes of the
                    // type it refers to. A value on that list means the referenced element no
                    // longer exists in 00051.
                    returnValue = RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["AR_ELEMENT__SUBTYPES_ENUM"]);
                    break;
                case "EVALUATED-ELEMENT-REF":
                    returnValue = RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["COLLECTABLE-ELEMENT--SUBTYPES-ENUM"]);
                    break;
                case "DIAGNOSTIC-COMMON-ELEMENT-REF":
                    returnValue = RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["DIAGNOSTIC-COMMON-ELEMENT--SUBTYPES-ENUM"]);
                    break;
                case "ELEMENT-REF":
                case "SOURCE-ELEMENT-REF":
                    // The DEST value is mapped to its new name before the check for deleted
                    // values, so the check always sees the new name.
                    PerformEnumValueMappingForDestAttribute(element);
                    returnValue = RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);
                    break;
                case "ALIAS-NAME-ASSIGNMENT":
                case "DOCUMENTATION-CONTEXT":
                    var identifiableRefs = element.ElementsNamed("IDENTIFIABLE-REF");
                    foreach (var identifiableRef in identifiableRefs)
                    {
                        // Each IDENTIFIABLE-REF is renamed before it is checked against the
                        // deleted values. With the opposite order, a renamed DEST value would be
                        // checked under its old name. The result is not kept, so the parent never
                        // counts as removed.
                        PerformEnumValueMappingForDestAttribute(identifiableRef);
                        RemoveIfDestValueInArray(identifiableRef, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);
                    }
                    break;
                case "SECOND-ELEMENT-REF":
                case "FIRST-ELEMENT-REF":
                case "LC-OBJECT-REF":
                case "OBJECT-REF":
                case "SDX-REF":
                case "USE-INSTEAD-REF":
                case "VALUE-REF":
                    PerformEnumValueMappingForDestAttribute(element);
                    returnValue = RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                    break;
                case "SDXF":
                case "XREF":
                    var referrableRefs = element.ElementsNamed("REFERRABLE-REF");
                    foreach (var referrableRef in referrableRefs)
                    {
                        // As with IDENTIFIABLE-REF, the nested refs are handled one by one and
                        // their removal does not mark the parent as removed.
                        PerformEnumValueMappingForDestAttribute(referrableRef);
                        RemoveIfDestValueInArray(referrableRef, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                    }
                    break;
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    // Here the enum value is the element's text and not its DEST attribute. It is
                    // mapped first, then checked against the deleted subtypes.
                    PerformEnumValueMappingForElementValue(element);
                    returnValue = RemoveIfElementValueInArray(element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                    break;
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                    returnValue = RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM"]);
                    break;
            }

            return returnValue;
        }

        /// <summary>Controls conversion of "SPECIAL" elements, i.e. elements that are specific to a converter<br/>
        /// <list type="bullet">
        /// <item><description>Either splits elements, makes equal structured elements to lists or lists to optional elements or complex model changes specific for a converter</description></item>
        /// </list></summary>
        /// <param name="element">an XML element of an XML file</param>
        /// <returns>true to indicate the whole file should be reprocessed by this converter, otherwise false.</returns>
        protected override bool ComplexConvertElements(XElement element)
        {
            switch (element.Name.LocalName)
            {
                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "COM-EVENT-GRANT-DESIGN":
                case "COM-FIELD-GRANT-DESIGN":
                case "COM-METHOD-GRANT-DESIGN":
                case "COM-TRIGGER-GRANT-DESIGN":
                    // The single REMOTE-SUBJECT-REF of each grant design is moved into a
                    // REMOTE-SUBJECT-REFS list.
                    MoveToList(element.ElementNamed("REMOTE-SUBJECT-REF"), "REMOTE-SUBJECT-REFS");
                    break;

                // CHANGE - ADD VARIANT HANDLING
                case "SW-CLUSTER-REFS":
                    // Each SW-CLUSTER-REF is wrapped in its own
                    // CP-SOFTWARE-CLUSTER-REF-CONDITIONAL inside a new SW-CLUSTERS element placed
                    // after the old list. For example, two SW-CLUSTER-REF children give one
                    // SW-CLUSTERS holding two conditionals, each holding one
                    // CP-SOFTWARE-CLUSTER-REF.
                    var newSwClusterRefs = CreateElementAfter(element, "SW-CLUSTERS");
                    var swClusterRefs = element.ElementsNamed("SW-CLUSTER-REF");
                    foreach (var swClusterRef in swClusterRefs)
                    {
                        // The wrapper takes the namespace of the new list element, so it is not
                        // written in the empty namespace.
                        var newCpSwClusterRefConditional = new XElement(XName.Get("CP-SOFTWARE-CLUSTER-REF-CONDITIONAL", newSwClusterRefs.Name.NamespaceName));
                        newSwClusterRefs.Add(newCpSwClusterRefConditional);
                        RenameElement(swClusterRef, "CP-SOFTWARE-CLUSTER-REF");
                        // The reference is detached before it is added, so the element is moved
                        // and not copied, and the old list is left empty.
                        swClusterRef.Remove();
                        newCpSwClusterRefConditional.Add(swClusterRef);
                    }

                    // The old list is removed only after all its children have been moved.
                    // Returning true tells the caller to process the whole file again, because the
                    // tree changed under the current element.
                    element.Remove();
                    return true;

                // RENAME - TARGET-R-PORT-PROTOTYPE-REF
                case "CRYPTO-CERTIFICATE-TO-PORT-PROTOTYPE-MAPPING":
                case "CRYPTO-KEY-SLOT-TO-PORT-PROTOTYPE-MAPPING":
                case "CRYPTO-PROVIDER-TO-PORT-PROTOTYPE-MAPPING":
                    var portPrototypeIrefs = element.ElementsNamed("PORT-PROTOTYPE-IREF");
                    foreach (var portPrototypeIref in portPrototypeIrefs)
                    {
                        var targetPortPrototypeRef = portPrototypeIref.ElementNamed("TARGET-PORT-PROTOTYPE-REF");
                        // An iref without a target reference is left as it is.
                        if (targetPortPrototypeRef != null)
                        {
                            // Only a reference whose DEST is R-PORT-PROTOTYPE keeps a place under
                            // its new name. A reference with any other DEST, or with no DEST at
                            // all, is dropped.
                            if (targetPortPrototypeRef.GetValueOfAttribute("DEST") == "R-PORT-PROTOTYPE")
                            {
                                RenameElement(targetPortPrototypeRef, "TARGET-R-PORT-PROTOTYPE-REF");
                            }
                            else
                            {
                                RemoveElement(targetPortPrototypeRef);
                            }
                        }
                    }

                    break;

                // RENAME - BLOCKLISTED-VERSIONS
                case "DDS-REQUIRED-SERVICE-INSTANCE":
                case "REQUIRED-SOMEIP-SERVICE-INSTANCE":
                    var oldBlockListedVersions = element.ElementNamed("BLACKLISTED-VERSIONS");
                    // The element is looked up by its old name, so a service instance without
                    // BLACKLISTED-VERSIONS passes that lookup's result, possibly null, to
                    // RenameElement.
                    RenameElement(oldBlockListedVersions, "BLOCKLISTED-VERSIONS");
                    break;

                // MOVE AND CHANGE - EID-RETRIEVAL
                case "EID-USE-MAC":
                    var eidRetrieval = CreateElementAfter(element, "EID-RETRIEVAL");
                    // Only the literal text "0" or "false" counts as off. Any other value,
                    // including "true", "1" or an empty value, becomes EID-USE-MAC.
                    if (element.Value.Equals("0") || element.Value.Equals("false"))
                    {
                        eidRetrieval.Value = "EID-USE-CONFIG-VALUE";
                    }
                    else
                    {
                        eidRetrieval.Value = "EID-USE-MAC";
                    }

                    // The boolean is removed only after its value has been read into the new
                    // EID-RETRIEVAL sibling.
                    element.Remove();
                    break;

                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "NETWORK-CONFIGURATION-REF":
                    // Here the case label is the reference itself, so the element passed is the
                    // one being converted and not a child looked up by name.
                    MoveToList(element, "NETWORK-CONFIGURATION-REFS");
                    break;
                case "UNICAST-NETWORK-ENDPOINT-REF":
                    MoveToList(element, "UNICAST-NETWORK-ENDPOINT-REFS");
                    break;
                case "NETWORK-INTERFACE-REF":
                    MoveToList(element, "NETWORK-INTERFACE-REFS");
                    break;

                // RENAME - FIRE-AND-FORGET-METHOD-MAPPINGS
                case "FIRE-AND-FORGET-MAPPINGS":
                    RenameElement(element, "FIRE-AND-FORGET-METHOD-MAPPINGS");
                    // The list and its items are renamed together, so the list name and the item
                    // names always match.
                    var fireAndForgetMappings = element.ElementsNamed("FIRE-AND-FORGET-MAPPING");
                    foreach (var fireAndForgetMapping in fireAndForgetMappings)
                    {
                        RenameElement(fireAndForgetMapping, "FIRE-AND-FORGET-METHOD-MAPPING");
                    }

                    break;

                // RENAME - FUNCTION-GROUP-STATE-IREFS
                case "FUNCTION-GROUP-IREFS":
                    RenameElement(element, "FUNCTION-GROUP-STATE-IREFS");
                    var functionGroupIrefs = element.ElementsNamed("FUNCTION-GROUP-IREF");
                    foreach (var functionGroupIref in functionGroupIrefs)
                    {
                        RenameElement(functionGroupIref, "FUNCTION-GROUP-STATE-IREF");
                    }

                    break;

                // MOVE AND RENAME - MEMORY-USAGES
                case "SYSTEM-MEMORY-USAGES":
                    RenameElement(element, "MEMORY-USAGES");
                    var systemMemoryUsages = element.ElementsNamed("SYSTEM-MEMORY-USAGE");
                    foreach (var systemMemoryUsage in systemMemoryUsages)
                    {
                        RenameElement(systemMemoryUsage, "MEMORY-USAGE");
                    }

                    // Besides the renames, the list is moved up past the named elements, so it
                    // sits where the new schema expects it.
                    MoveElementUp(element, "SECTION-NAME-PREFIXS", "STACK-USAGES");
                    break;

                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "LOG-AND-TRACE-INSTANTIATION":
                    MoveToList(element.ElementNamed("TIME-BASE-RESOURCE-REF"), "TIME-BASE-RESOURCE-REFS");
                    break;

                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "MACHINE-DESIGN":
                    MoveToList(element.ElementNamed("ETH-IP-PROPS-REF"), "ETH-IP-PROPS-REFS");
                    MoveToList(element.ElementNamed("TCP-IP-ICMP-PROPS-REF"), "TCP-IP-ICMP-PROPS-REFS");
                    MoveToList(element.ElementNamed("TCP-IP-PROPS-REF"), "TCP-IP-PROPS-REFS");
                    break;

                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "PROCESS-DESIGN":
                case "PROCESS":
                    // PROCESS and PROCESS-DESIGN both move their single EXECUTABLE-REF into an
                    // EXECUTABLE-REFS list.
                    MoveToList(element.ElementNamed("EXECUTABLE-REF"), "EXECUTABLE-REFS");
                    break;

                // RENAME - APPLICATION-TYPE-TREF
                case "APPLICATION-TYPE-REF":
                    RenameElement(element, "APPLICATION-TYPE-TREF");
                    break;

                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "SERVICE-INSTANCE-TO-SIGNAL-MAPPING":
                    // The third argument gives the element that wraps the moved METHOD-MAPPING
                    // inside METHOD-MAPPINGS.
                    MoveToList(element.ElementNamed("METHOD-MAPPING"), "METHOD-MAPPINGS", "SIGNAL-BASED-METHOD-TO-I-SIGNAL-TRIGGERING-MAPPING");
                    break;

                // MOVE SINGLE ELEMENT IN ELEMENT LIST
                case "INTENDED-TARGET-MACHINE-REF":
                    MoveToList(element, "INTENDED-TARGET-MACHINE-REFS");
                    break;
            }

            // Only the SW-CLUSTER-REFS case asks for the file to be processed again. All other
            // changes are finished in one pass.
            return false;
        }
    }
}
