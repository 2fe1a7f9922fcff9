/*
 * Rewrites an AUTOSAR XML tree from schema revision 00049 to 00050 by filling in the hooks of
 * AbstractAutosar4SchemaConverter2. Three tables drive the simpler edits: enum values to rename,
 * enum values that no longer exist, and element names to drop. Per-element switches then rename,
 * wrap, move or delete nodes. Items kept inside several *-SET container elements are lifted into
 * the package's ELEMENTS list and given package-scoped short names, after being registered with
 * the shared referenceMapper while still at their old place. PerformPostProcessing runs that
 * mapper on the whole Document after the base post-processing, and structural edits are reported
 * through RegisterChange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
  /// <summary>
  /// This converter performs the schema transitions of the AUTOSAR schema transition «00049 -> 00050».
  /// </summary>
  internal class SchemaConverter00049To00050 : AbstractAutosar4SchemaConverter2
  {

    /// <summary>
    /// One mapper per converter instance. ComplexConvertElements and
    /// ExtractItemsFromSetWithShortNameAndVariationPoint register each element they move out of a
    /// set, and PerformPostProcessing hands it the document once, at the end.
    /// </summary>
    private readonly ReferenceMapper referenceMapper = new ReferenceMapper();

    #region Fields
    /// <summary>
    /// Pairs each old enum value (key) with its 00050 replacement. The first two keys are also
    /// element names that ComplexConvertElements renames to the same new names, so values and
    /// element names stay in step.
    /// </summary>
    protected override Dictionary<string, string> EnumValueMapping { get; } = new Dictionary<string, string>
    {
      { "COMPOSITE-INTERFACE", "APPLICATION-INTERFACE"},
      { "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING", "DIAGNOSTIC-DATA-PORT-MAPPING"},
      { "SEARCH-FOR-ALL", "SEARCH-FOR-ALL-INSTANCES"},
      { "SEARCH-FOR-ID", "SEARCH-FOR-SPECIFIC-INSTANCE"},
      { "WAIT-FOR-REBOOT", "NOTHING"}
    };

    /// <summary>
    /// Lists enum values that no longer exist, grouped by the enum they belong to.
    /// RemoveElementsWithEnumValues picks a group by a literal key through the dictionary indexer,
    /// so a key used there but missing here throws KeyNotFoundException; all nine keys are used
    /// there. A value such as REST-SERVICE-INTERFACE is valid in several enums and is listed in
    /// each group.
    /// </summary>
    private Dictionary<string, string[]> DeletedEnumValuesMapping { get; } = new Dictionary<string, string[]>
    {
      {
        "AR_ELEMENT__SUBTYPES_ENUM",
        new[]
        {
          "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING",
          "DLT-LOG-CHANNEL-DESIGN",
          "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
          "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
          "INTERFACE-MAPPING-SET",
          "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
          "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
          "REST-HTTP-PORT-PROTOTYPE-MAPPING",
          "REST-SERVICE-INTERFACE",
          "SECURE-COM-PROPS-SET",
          "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET",
          "SERVICE-INTERFACE-MAPPING-SET",
          "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET"
        }
      },
      {
        "ATP_BLUEPRINT__SUBTYPES_ENUM",
        new[]
        {
          "REST-ABSTRACT-ENDPOINT",
          "REST-ENDPOINT-DELETE",
          "REST-ENDPOINT-GET",
          "REST-ENDPOINT-POST",
          "REST-ENDPOINT-PUT",
          "REST-SERVICE-INTERFACE"
        }
      },
      {
        "ATP_BLUEPRINTABLE__SUBTYPES_ENUM",
        new[]
        {
          "REST-ABSTRACT-ENDPOINT",
          "REST-ENDPOINT-DELETE",
          "REST-ENDPOINT-GET",
          "REST-ENDPOINT-POST",
          "REST-ENDPOINT-PUT",
          "REST-SERVICE-INTERFACE"
        }
      },
      {
        "ATP_FEATURE__SUBTYPES_ENUM",
        new[]
        {
          "REST-ABSTRACT-NUMERICAL-PROPERTY-DEF",
          "REST-ABSTRACT-PROPERTY-DEF",
          "REST-ARRAY-PROPERTY-DEF",
          "REST-BOOLEAN-PROPERTY-DEF",
          "REST-INTEGER-PROPERTY-DEF",
          "REST-NUMBER-PROPERTY-DEF",
          "REST-OBJECT-REF",
          "REST-PRIMITIVE-PROPERTY-DEF",
          "REST-STRING-PROPERTY-DEF"
        }
      },
      {
        "COLLECTABLE_ELEMENT__SUBTYPES_ENUM",
        new[]
        {
          "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING",
          "DLT-LOG-CHANNEL-DESIGN",
          "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
          "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
          "INTERFACE-MAPPING-SET",
          "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
          "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
          "REST-HTTP-PORT-PROTOTYPE-MAPPING",
          "REST-SERVICE-INTERFACE",
          "SECURE-COM-PROPS-SET",
          "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET",
          "SERVICE-INTERFACE-MAPPING-SET",
          "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET"
        }
      },
      {
        "IDENTIFIABLE__SUBTYPES_ENUM",
        new[]
        {
          "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING",
          "DLT-LOG-CHANNEL-DESIGN",
          "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
          "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
          "INTERFACE-MAPPING-SET",
          "LOCAL-SUPERVISION",
          "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
          "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
          "REST-ABSTRACT-ENDPOINT",
          "REST-ABSTRACT-NUMERICAL-PROPERTY-DEF",
          "REST-ABSTRACT-PROPERTY-DEF",
          "REST-ARRAY-PROPERTY-DEF",
          "REST-BOOLEAN-PROPERTY-DEF",
          "REST-ELEMENT-DEF",
          "REST-ENDPOINT-DELETE",
          "REST-ENDPOINT-GET",
          "REST-ENDPOINT-POST",
          "REST-ENDPOINT-PUT",
          "REST-HTTP-PORT-PROTOTYPE-MAPPING",
          "REST-INTEGER-PROPERTY-DEF",
          "REST-NUMBER-PROPERTY-DEF",
          "REST-OBJECT-REF",
          "REST-PRIMITIVE-PROPERTY-DEF",
          "REST-RESOURCE-DEF",
          "REST-SERVICE-INTERFACE",
          "REST-STRING-PROPERTY-DEF",
          "SECURE-COM-PROPS-SET",
          "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET",
          "SERVICE-INTERFACE-MAPPING-SET",
          "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET"
        }
      },
      {
        "PORT_INTERFACE__SUBTYPES_ENUM",
        new[] {"REST-SERVICE-INTERFACE"}
      },
      {
        "REFERRABLE__SUBTYPES_ENUM",
        new[]
        {
          "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING",
          "DLT-LOG-CHANNEL-DESIGN",
          "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
          "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
          "INTERFACE-MAPPING-SET",
          "LOCAL-SUPERVISION",
          "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
          "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET",
          "REST-ABSTRACT-ENDPOINT",
          "REST-ABSTRACT-NUMERICAL-PROPERTY-DEF",
          "REST-ABSTRACT-PROPERTY-DEF",
          "REST-ARRAY-PROPERTY-DEF",
          "REST-BOOLEAN-PROPERTY-DEF",
          "REST-ELEMENT-DEF",
          "REST-ENDPOINT-DELETE",
          "REST-ENDPOINT-GET",
          "REST-ENDPOINT-POST",
          "REST-ENDPOINT-PUT",
          "REST-HTTP-PORT-PROTOTYPE-MAPPING",
          "REST-INTEGER-PROPERTY-DEF",
          "REST-NUMBER-PROPERTY-DEF",
          "REST-OBJECT-REF",
          "REST-PRIMITIVE-PROPERTY-DEF",
          "REST-RESOURCE-DEF",
          "REST-SERVICE-INTERFACE",
          "REST-STRING-PROPERTY-DEF",
          "SECURE-COM-PROPS-SET",
          "SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET",
          "SERVICE-INTERFACE-MAPPING-SET",
          "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET"
        }
      },
      {
        "UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM",
        new[]
        {
          "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
          "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
          "REST-HTTP-PORT-PROTOTYPE-MAPPING",
        }
      }
    };

    /// <summary>
    /// Holds element local names handed to the base class for removal, not tied to any parent. By
    /// contrast, RemoveSpecificChildElements drops children only under particular parents. Several
    /// names here also appear in the deleted enum groups, so references whose DEST names them are
    /// handled separately by RemoveElementsWithEnumValues.
    /// </summary>
    protected override HashSet<string> ElementNamesToRemove { get; } = new HashSet<string>
    {
      "CRYPTO-R-PORT-COM-SPEC",
      "CRYPTO-NEED-TO-PORT-PROTOTYPE-MAPPING",
      "ETHERNET-RAW-DATA-STREAM-MAPPING",
      "DLT-LOG-CHANNEL-DESIGN",
      "DLT-LOG-CHANNEL-DESIGN-TO-PROCESS-DESIGN-MAPPING",
      "DLT-LOG-CHANNEL-TO-PROCESS-MAPPING",
      "PERSISTENCY-DEPLOYMENT-TO-DLT-LOG-CHANNEL-MAPPING",
      "REST-HTTP-PORT-PROTOTYPE-MAPPING",
      "REST-SERVICE-INTERFACE",
      "SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF",
      "MAPPED-AP-DATA-ELEMENT-IREF",
      "MAPPED-SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF",
      "DLT-LOG-CHANNEL-DESIGN-REF",
      "ENDPOINT-CONFIGURATION-REF",
      "LOG-TRACE-DEFAULT-LOG-LEVEL",
      "LOG-TRACE-FILE-PATH",
      "LOG-TRACE-LOG-MODES",
      "EXPIRED-SUPERVISION-CYCLES-TOLERANCE",
      "LOCAL-SUPERVISION-REFS",
      "SUPERVISION-CYCLE",
      "LOCAL-SUPERVISIONS",
      "RECOVERY-NOTIFICATION-RETRY",
      "ENABLES-LOG-TRACE",
      "MAXIMUM-SUPPORTED-UCM-VERSION",
      "POST-VERIFICATION-REBOOT",
      "PRE-ACTIVATE-IREFS",
      "PRE-ACTIVATION-REBOOT",
      "VERIFY-IREFS",
      "PRE-ACTIVATE-REFS",
      "VERIFY-REFS"
    };

    #endregion
    public SchemaConverter00049To00050(SchemaConverterInput input) : base(input)
    {
    }

    #region Methods I

    /// <summary>
    /// Returns the value for a schemaLocation attribute: the namespace URI and the schema file name
    /// separated by one space, as the XML Schema instance convention requires.
    /// </summary>
    protected override string GetSchemaLocation()
    {
      return "http://autosar.org/schema/r4.0 AUTOSAR_00050.xsd";
    }

    /// <summary>
    /// Removes the listed child names only beneath the listed parent. The same child name under any
    /// other parent is left alone, as is any element whose local name matches no case.
    /// </summary>
    protected override void RemoveSpecificChildElements(XElement element)
    {
      switch (element.Name.LocalName)
      {
        case "DIAGNOSTIC-DATA-ELEMENT-INTERFACE":
          RemoveElementsNamed(element, "WRITE");
          break;
        case "DLT-LOG-CHANNEL":
          RemoveElementsNamed(element, "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING-REF");
          break;
        case "LOG-AND-TRACE-INSTANTIATION":
          RemoveElementsNamed(element, "DLT-ECU-ID");
          RemoveElementsNamed(element, "DLT-LOG-CHANNELS");
          RemoveElementsNamed(element, "QUEUE-SIZE");
          break;
      }
    }

    #endregion

    #region Methods II

    /// <summary>
    /// Checks reference-like elements against the deleted enum groups. For most single references,
    /// the DEST value is first rewritten through EnumValueMapping and only then compared, so the
    /// check sees the 00050 spelling. The method returns the removal result for the element itself.
    /// Cases that loop over child references fall through to return false, even when children are
    /// removed.
    /// </summary>
    protected override bool RemoveElementsWithEnumValues(XElement element)
    {
      switch (element.Name.LocalName)
      {
        case "CONTAINED-AR-ELEMENT-REF":
        case "REQUIRED-AR-ELEMENT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["AR_ELEMENT__SUBTYPES_ENUM"]);

        case "BLUEPRINT-REF":
        case "DERIVED-FROM-BLUEPRINT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ATP_BLUEPRINT__SUBTYPES_ENUM"]);

        case "DERIVED-OBJECT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ATP_BLUEPRINTABLE__SUBTYPES_ENUM"]);
        // Instance refs are not tested themselves. Each TARGET-REF child is checked against the
        // feature group, without the DEST mapping that the single-ref cases apply first.
        case "COLLECTED-INSTANCE-IREF":
        case "UPSTREAM-REFERENCE-IREF":
        case "ECU-EXTRACT-REFERENCE-IREF":
        case "BY-PASS-POINT-IREF":
        case "FEATURE-IREF":
        case "FIRST-ELEMENT-INSTANCE-IREF":
        case "RPT-AR-HOOK-IREF":
        case "SECOND-ELEMENT-INSTANCE-IREF":
        case "SOURCE-INSTANCE-IREF":
        case "VALUE-IREF":
          foreach (XElement target in element.ElementsNamed("TARGET-REF"))
          {
            RemoveIfDestValueInArray(target, DeletedEnumValuesMapping["ATP_FEATURE__SUBTYPES_ENUM"]);
          }
          break;
        // Unlike the neighbouring cases, no DEST mapping precedes this check, so the value is
        // compared as written.
        case "CONTEXT-ELEMENT-REF":
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["ATP_FEATURE__SUBTYPES_ENUM"]);

        case "EVALUATED-ELEMENT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["COLLECTABLE_ELEMENT__SUBTYPES_ENUM"]);

        // Applies the mapping only: a renamed DEST is kept, and nothing is tested for removal.
        case "DIAGNOSTIC-COMMON-ELEMENT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          break;
        // IDENTIFIABLE-REF children are tested against the feature group, not the identifiable
        // group used for ELEMENT-REF below.
        case "ALIAS-NAME-ASSIGNMENT":
        case "DOCUMENTATION-CONTEXT":
          foreach (XElement identifiableRef in element.ElementsNamed("IDENTIFIABLE-REF"))
          {
            PerformEnumValueMappingForDestAttribute(identifiableRef);
            RemoveIfDestValueInArray(identifiableRef, DeletedEnumValuesMapping["ATP_FEATURE__SUBTYPES_ENUM"]);
          }
          break;
        case "ELEMENT-REFS":
          foreach (XElement elementRef in element.ElementsNamed("ELEMENT-REF"))
          {
            PerformEnumValueMappingForDestAttribute(elementRef);
            RemoveIfDestValueInArray(elementRef, DeletedEnumValuesMapping["IDENTIFIABLE__SUBTYPES_ENUM"]);
          }
          break;
        case "SOURCE-ELEMENT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["IDENTIFIABLE__SUBTYPES_ENUM"]);

        case "ELEMENT-IN-IMPL-DATATYPE":
        case "PORT-INTERFACE-TO-DATA-TYPE-MAPPING":
          foreach (XElement portInterfaceRef in element.ElementsNamed("PORT-INTERFACE-REF"))
          {
            PerformEnumValueMappingForDestAttribute(portInterfaceRef);
            RemoveIfDestValueInArray(portInterfaceRef, DeletedEnumValuesMapping["PORT_INTERFACE__SUBTYPES_ENUM"]);
          }
          break;
        case "REQUIRED-INTERFACE-TREF":
        case "PROVIDED-INTERFACE-TREF":
        case "INTERFACE-REF":
        case "DERIVED-PORT-INTERFACE-REF":
        case "PORT-INTERFACE-BLUEPRINT-REF":
        case "PROVIDED-REQUIRED-INTERFACE-TREF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["PORT_INTERFACE__SUBTYPES_ENUM"]);

        // These elements are handled with the ElementValue variants, which work on the element
        // text rather than on a DEST attribute.
        case "ACL-OBJECT-CLASS":
        case "GLOBAL-ELEMENT":
          PerformEnumValueMappingForElementValue(element);
          return RemoveIfElementValueInArray(element, DeletedEnumValuesMapping["REFERRABLE__SUBTYPES_ENUM"]);

        // Goes two levels down: every OBJECT-REF inside every OBJECT-REFS list is mapped and
        // tested individually.
        case "ACL-OBJECT-SET":
          foreach (XElement objectRefs in element.ElementsNamed("OBJECT-REFS"))
          {
            foreach (XElement objectRef in objectRefs.ElementsNamed("OBJECT-REF"))
            {
              PerformEnumValueMappingForDestAttribute(objectRef);
              RemoveIfDestValueInArray(objectRef, DeletedEnumValuesMapping["REFERRABLE__SUBTYPES_ENUM"]);
            }
          }
          break;
        case "SDXF":
        case "XREF":
          foreach (XElement referrableRef in element.ElementsNamed("REFERRABLE-REF"))
          {
            PerformEnumValueMappingForDestAttribute(referrableRef);
            RemoveIfDestValueInArray(referrableRef, DeletedEnumValuesMapping["REFERRABLE__SUBTYPES_ENUM"]);
          }
          break;
        case "LC-OBJECT-REF":
        case "SECOND-ELEMENT-REF":
        case "FIRST-ELEMENT-REF":
        case "SDX-REF":
        case "USE-INSTEAD-REF":
        case "VALUE-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["REFERRABLE__SUBTYPES_ENUM"]);

        // Package element refs use the uploadable group, which lists only three values.
        case "REQUIRED-PACKAGE-ELEMENT-REF":
        case "CONTAINED-PACKAGE-ELEMENT-REF":
          PerformEnumValueMappingForDestAttribute(element);
          return RemoveIfDestValueInArray(element, DeletedEnumValuesMapping["UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM"]);

        // Renames the text only, using pairs such as SEARCH-FOR-ID to SEARCH-FOR-SPECIFIC-INSTANCE
        // from EnumValueMapping; no removal applies.
        case "SEARCH-INTENTION":
          PerformEnumValueMappingForElementValue(element);
          break;
      }
      // Reached by every looping case, by the mapping-only cases and by any unmatched element
      // name.
      return false;
    }
    #endregion

    /// <summary>
    /// Performs per-element structural rewrites keyed by local name. The method returns false in
    /// every case, including when it renames, wraps or removes nodes.
    /// </summary>
    protected override bool ComplexConvertElements(XElement element)
    {
      switch (element.Name.LocalName)
      {
        case "COMPOSITE-INTERFACE":
          RenameElement(element, "APPLICATION-INTERFACE");
          break;

        // Besides the rename, drops the SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF child; that name
        // is also in ElementNamesToRemove.
        case "DIAGNOSTIC-SERVICE-DATA-IDENTIFIER-PORT-MAPPING":
          RenameElement(element, "DIAGNOSTIC-DATA-PORT-MAPPING");
          RemoveElementsNamed(element, "SWC-SERVICE-DEPENDENCY-IN-EXECUTABLE-IREF");
          break;

        case "SERVICE-DISCOVER-CONFIGS":
          RenameElement(element,"SERVICE-DISCOVERY-CONFIGS");
          break;

        // Flattens set containers inside each ELEMENTS list of the package. For every set type
        // below, the items are lifted into ELEMENTS (or into a new PORT-INTERFACE-MAPPING-SET), a
        // Breaking change naming the set is recorded, and the set element is removed. Unique short
        // names are requested with the package element as scope, since items from several sets now
        // share one list.
        case "AR-PACKAGE":
          foreach (XElement elementsElement in element.ElementsNamed("ELEMENTS"))
          {
            // Extract Interface mapping from InterfaceMappingSet.
            foreach (XElement interfaceMappingSetElement in elementsElement.ElementsNamed("INTERFACE-MAPPING-SET"))
            {
              foreach (XElement mappingsElement in interfaceMappingSetElement.ElementsNamed("INTERFACE-MAPPINGS"))
              {
                foreach (XElement mappingElement in mappingsElement.ElementsNamed("INTERFACE-MAPPING"))
                {
                  // INTERFACE-MAPPING items keep their own VARIATION-POINT, which is passed to
                  // MoveElementUp together with the names of the mapping lists. Here nothing is
                  // copied from the set, unlike the helper used for the other set types.
                  XElement variationPointElement = mappingElement.ElementNamed("VARIATION-POINT");
                  MoveElementUp(variationPointElement, "EVENT-MAPPINGS", "FIELD-MAPPINGS", "FIRE-AND-FORGET-MAPPINGS", "METHOD-MAPPINGS");
                  // Registers the element before Remove and before the new short name is assigned,
                  // so the mapper receives it at its old location and under its old name;
                  // PerformMapping uses this later.
                  referenceMapper.RegisterElement(mappingElement);
                  mappingElement.Remove();
                  AssignUniqueShortName(mappingElement, element, "InterfaceMapping");
                  elementsElement.Add(mappingElement);
                }
              }
              // Records one change per set, after all its items have been moved out. The set is
              // then detached together with anything still inside it.
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, interfaceMappingSetElement.Name.LocalName, elementsElement.Name.LocalName),
                    interfaceMappingSetElement));
              interfaceMappingSetElement.Remove();
            }

            // Extract Process design to machine design from process design to machine design mapping set.
            foreach (XElement processDesignToMachineDesignMappingSetElement in elementsElement.ElementsNamed("PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING-SET"))
            {
              // Forwards the trailing names as siblingsBelow for the copied VARIATION-POINT. The
              // helper does nothing when the set lacks the
              // PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPINGS list.
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, processDesignToMachineDesignMappingSetElement, "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPINGS", "PROCESS-DESIGN-TO-MACHINE-DESIGN-MAPPING", "MACHINE-DESIGN-REF", "PROCESS-DESIGN-REF");
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, processDesignToMachineDesignMappingSetElement.Name.LocalName, element.Name.LocalName),
                    processDesignToMachineDesignMappingSetElement));
              processDesignToMachineDesignMappingSetElement.Remove();
            }

            // Extract Secure com props from secure com props set.
            foreach (XElement secureComPropsSetElement in elementsElement.ElementsNamed("SECURE-COM-PROPS-SET"))
            {
              // Makes two passes over the same SECURE-COM-PROPSS list, one per item type. Each
              // pass picks only children with its own name, so SEC-OC and TLS items are both
              // lifted, each with its own sibling list.
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, secureComPropsSetElement, "SECURE-COM-PROPSS", "SEC-OC-SECURE-COM-PROPS", "AUTH-ALGORITHM", "AUTH-INFO-TX-LENGTH", "FRESHNESS-VALUE-LENGTH", "FRESHNESS-VALUE-TX-LENGTH", "JOB-REQUIREMENTS");
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, secureComPropsSetElement, "SECURE-COM-PROPSS", "TLS-SECURE-COM-PROPS", "KEY-EXCHANGE-REFS", "TLS-CIPHER-SUITES");
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, secureComPropsSetElement.Name.LocalName, element.Name.LocalName),
                    secureComPropsSetElement));
              secureComPropsSetElement.Remove();
            }

            // Extract service instance to signal mapping from service instance to signal mapping set.
            foreach (XElement serviceInstanceToSignalMappingSetElement in elementsElement.ElementsNamed("SERVICE-INSTANCE-TO-SIGNAL-MAPPING-SET"))
            {
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, serviceInstanceToSignalMappingSetElement, "SERVICE-INSTANCE-TO-SIGNAL-MAPPINGS", "SERVICE-INSTANCE-TO-SIGNAL-MAPPING", "EVENT-ELEMENT-MAPPINGS", "FIELD-MAPPINGS", "METHOD-MAPPING", "SERVICE-INSTANCE-REF", "TRIGGER-MAPPINGS");
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, serviceInstanceToSignalMappingSetElement.Name.LocalName, element.Name.LocalName),
                    serviceInstanceToSignalMappingSetElement));
              serviceInstanceToSignalMappingSetElement.Remove();
            }

            // Extract Service interface mapping from service interface mapping set.
            foreach (XElement serviceInterfaceMappingSetElement in elementsElement.ElementsNamed("SERVICE-INTERFACE-MAPPING-SET"))
            {
              // Moves event, field and method mappings straight into ELEMENTS;
              // SERVICE-INTERFACE-MAPPING items are handled separately below.
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, serviceInterfaceMappingSetElement, "ELEMENT-MAPPINGS", "SERVICE-INTERFACE-EVENT-MAPPING", "SOURCE-EVENT-REF", "TARGET-EVENT-REF");
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, serviceInterfaceMappingSetElement, "ELEMENT-MAPPINGS", "SERVICE-INTERFACE-FIELD-MAPPING", "SOURCE-FIELD-REF", "TARGET-FIELD-REF");
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, serviceInterfaceMappingSetElement, "ELEMENT-MAPPINGS", "SERVICE-INTERFACE-METHOD-MAPPING", "SOURCE-METHOD-REF", "TARGET-METHOD-REF");

              // Creates a new set to collect the SERVICE-INTERFACE-MAPPING items. Its empty
              // SHORT-NAME is added first and filled by AssignUniqueShortName with the package as
              // scope, before the set is attached anywhere.
              XElement portInterfaceMappingSet = new XElement(XName.Get("PORT-INTERFACE-MAPPING-SET", elementsElement.Name.NamespaceName));
              portInterfaceMappingSet.Add(new XElement(XName.Get("SHORT-NAME", elementsElement.Name.NamespaceName)));
              AssignUniqueShortName(portInterfaceMappingSet, element, "PortInterfaceMappingSet");
              XElement portInterfaceMappingsElement = new XElement(XName.Get("PORT-INTERFACE-MAPPINGS", element.Name.NamespaceName));
              portInterfaceMappingSet.Add(portInterfaceMappingsElement);
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, portInterfaceMappingsElement, serviceInterfaceMappingSetElement, "INTERFACE-MAPPINGS", "SERVICE-INTERFACE-MAPPING", "COMPOSITE-SERVICE-INTERFACE-REF", "SOURCE-SERVICE-INTERFACE-REFS");
              // Attaches the set only if at least one item was moved into it, so a service
              // interface mapping set without such items leaves no empty
              // PORT-INTERFACE-MAPPING-SET behind.
              if (portInterfaceMappingsElement.Elements().Any())
              {
                elementsElement.Add(portInterfaceMappingSet);
              }
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, serviceInterfaceMappingSetElement.Name.LocalName, element.Name.LocalName),
                    serviceInterfaceMappingSetElement));
              serviceInterfaceMappingSetElement.Remove();
            }

            // Extract Startup config from Startup config set.
            foreach (XElement startupConfigSetElement in elementsElement.ElementsNamed("STARTUP-CONFIG-SET"))
            {
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, startupConfigSetElement, "STARTUP-CONFIGS", "STARTUP-CONFIG", "ENVIRONMENT-VARIABLES", "EXECUTION-ERROR-REF", "PROCESS-ARGUMENTS", "SCHEDULING-POLICY", "SCHEDULING-PRIORITY", "TERMINATION-BEHAVIOR", "TIMEOUT");
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, startupConfigSetElement.Name.LocalName, element.Name.LocalName),
                    startupConfigSetElement));
              startupConfigSetElement.Remove();
            }

            // Extract Transformation props to service interface element mapping from Transformation props to service interface element mapping set.
            foreach (XElement transformationPropsToServiceInterfaceElementMappingSetElement in elementsElement.ElementsNamed("TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING-SET"))
            {
              ExtractItemsFromSetWithShortNameAndVariationPoint(element, elementsElement, transformationPropsToServiceInterfaceElementMappingSetElement, "MAPPINGS", "TRANSFORMATION-PROPS-TO-SERVICE-INTERFACE-ELEMENT-MAPPING", "EVENT-REFS", "FIELD-REFS", "METHOD-REFS", "TLV-DATA-ID-DEFINITION-REFS", "TRANSFORMATION-PROPS-REF", "TRIGGER-REFS");
              RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources.MessageRemoved0ElementFrom1Element, transformationPropsToServiceInterfaceElementMappingSetElement.Name.LocalName, element.Name.LocalName),
                    transformationPropsToServiceInterfaceElementMappingSetElement));
              transformationPropsToServiceInterfaceElementMappingSetElement.Remove();
            }
          }
          break;

        case "PLATFORM-MODULE-ETHERNET-ENDPOINT-CONFIGURATION":
          MovePortIdentifiersToCommConnector(element);
          break;

        case "SOMEIP-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
          MovePortIdentifiersToCommConnector(element);
          ExtractTcpUdpRef(element);
          break;
        // Wraps each PORT-PROTOTYPE-PROPS. A fresh empty PORT-PROTOTYPE-PROPS is inserted at its
        // position, and the old element is renamed R-PORT-PROTOTYPE-PROPS and moved inside it. For
        // all three port kinds, PORT-PROTOTYPE-PROPS with children X becomes
        // PORT-PROTOTYPE-PROPS/R-PORT-PROTOTYPE-PROPS with children X.
        case "P-PORT-PROTOTYPE":
        case "R-PORT-PROTOTYPE":
        case "PR-PORT-PROTOTYPE":
          foreach (XElement portPrototypePropsElement in element.ElementsNamed("PORT-PROTOTYPE-PROPS"))
          {
            XElement propsElement = new XElement(XName.Get("PORT-PROTOTYPE-PROPS", element.Name.NamespaceName));
            portPrototypePropsElement.AddBeforeSelf(propsElement);
            RenameElement(portPrototypePropsElement, "R-PORT-PROTOTYPE-PROPS");
            portPrototypePropsElement.Remove();
            propsElement.Add(portPrototypePropsElement);
          }
          break;
        case "DDS-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
        case "USER-DEFINED-SERVICE-INSTANCE-TO-MACHINE-MAPPING":
          ExtractTcpUdpRef(element);
          break;
        // Wraps DIAGNOSTIC-ADDRESSS in a new DIAGNOSTIC-PROPS inserted right after it.
        // MoveElementDown is called on the wrapper with DIAGNOSTIC-EXTRACT-REF before the list is
        // moved inside, so the wrapper is positioned while the list still sits beside it.
        case "SOFTWARE-CLUSTER":
          foreach (XElement diagnosticAddresssElement in element.ElementsNamed("DIAGNOSTIC-ADDRESSS"))
          {
            XElement propsElement = new XElement(XName.Get("DIAGNOSTIC-PROPS", element.Name.NamespaceName));
            diagnosticAddresssElement.AddAfterSelf(propsElement);
            MoveElementDown(propsElement, "DIAGNOSTIC-EXTRACT-REF");
            diagnosticAddresssElement.Remove();
            propsElement.Add(diagnosticAddresssElement);
          }
          break;
        // If the definition already holds a TLV-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF, every
        // TLV-SUB-ELEMENT-REF is dropped. Otherwise the sub-element ref takes that name, and
        // MoveElementUp is given TLV-RECORD-ELEMENT-REF. Once one ref has been renamed, a later
        // iteration finds it and takes the removal branch: with two sub-element refs and no
        // implementation ref, the first is renamed and the second, if reached, is removed.
        case "TLV-DATA-ID-DEFINITION":
          foreach (XElement tlvSubElementRefElement in element.ElementsNamed("TLV-SUB-ELEMENT-REF"))
          {
            if (element.ElementNamed("TLV-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF") != null)
            {
              RemoveElementsNamed(element, "TLV-SUB-ELEMENT-REF");
            }
            else
            {
              RenameElement(tlvSubElementRefElement, "TLV-IMPLEMENTATION-DATA-TYPE-ELEMENT-REF");
              MoveElementUp(tlvSubElementRefElement, "TLV-RECORD-ELEMENT-REF");
            }
          }
          break;
        // Gives each SAFETY-POLICY its own new SAFETY-CONDITIONS wrapper at its old position,
        // where it becomes SAFETY-CONDITION. Two policies therefore yield two wrappers.
        case "VEHICLE-ROLLOUT-STEP":
          foreach (XElement safetyPolicyElement in element.ElementsNamed("SAFETY-POLICY"))
          {
            XElement safetyConditionsElement = new XElement(XName.Get("SAFETY-CONDITIONS", element.Name.NamespaceName));
            RenameElement(safetyPolicyElement, "SAFETY-CONDITION");
            safetyPolicyElement.AddBeforeSelf(safetyConditionsElement);
            safetyPolicyElement.Remove();
            safetyConditionsElement.Add(safetyPolicyElement);
          }
          break;
        case "END-2-END-METHOD-PROTECTION-PROPS":
          // Requires the element to have a parent, otherwise Parent.Parent throws. The new
          // SHORT-NAME is inserted as the first child and then filled uniquely, with this
          // grandparent as scope.
          XElement swcImplementationElement = element.Parent.Parent;
          XElement shortNameElement = new XElement(XName.Get("SHORT-NAME", element.Name.NamespaceName));
          element.AddFirst(shortNameElement);

          AssignUniqueShortName(element, swcImplementationElement, "End2EndMethodProtectionProps");
          break;
        // Turns both exclusive-area reference lists of executable entities into lists of
        // conditional references; either list may be absent.
        case "BSW-CALLED-ENTITY":
        case "BSW-SCHEDULABLE-ENTITY":
        case "BSW-INTERRUPT-ENTITY":
        case "RUNNABLE-ENTITY":
          ConvertExclusiveAreaReferences(element, "CAN-ENTER-EXCLUSIVE-AREA-REFS", "CAN-ENTERS");
          ConvertExclusiveAreaReferences(element, "RUNS-INSIDE-EXCLUSIVE-AREA-REFS", "RUNS-INSIDES");
          break;
      }
      return false;
    }

    protected override void PerformPostProcessing()
    {
      base.PerformPostProcessing();
      // Runs the base post-processing first. The reference mapper then works on the final
      // Document, after every element registered during the passes has reached its new place.
      referenceMapper.PerformMapping(Document);
    }
    #region Utilities
    /// <summary>
    /// Unwraps SECURE-COM-PROPS-FOR-TCP-REFS and SECURE-COM-PROPS-FOR-UDP-REFS lists. A list with
    /// one ref is replaced by that ref, and a list with zero refs is simply removed; both record a
    /// NonBreaking change. With more than one ref, RemoveElementsNamed drops every list of that
    /// name under the element, not only the current one, and this method registers no change
    /// itself.
    /// </summary>
    private void ExtractTcpUdpRef(XElement element)
    {
      foreach (XElement securecomPropsTcpRefs in element.ElementsNamed("SECURE-COM-PROPS-FOR-TCP-REFS"))
      {
        var refsElements = securecomPropsTcpRefs.ElementsNamed("SECURE-COM-PROPS-FOR-TCP-REF");
        if (refsElements.Count > 1)
        {
          RemoveElementsNamed(element, "SECURE-COM-PROPS-FOR-TCP-REFS");
          continue;
        }
        // Detaches each ref and re-adds it before the wrapper, so with exactly one ref it ends up
        // at the wrapper's old position once the wrapper is removed.
        foreach (XElement refselement in refsElements)
        {
          refselement.Remove();
          securecomPropsTcpRefs.AddBeforeSelf(refselement);
        }
        RegisterChange(ChangeType.NonBreaking, null);
        securecomPropsTcpRefs.Remove();
      }
      foreach (XElement securecomPropsUPdRefs in element.ElementsNamed("SECURE-COM-PROPS-FOR-UDP-REFS"))
      {
        var refsElements = securecomPropsUPdRefs.ElementsNamed("SECURE-COM-PROPS-FOR-UDP-REF");
        if (refsElements.Count > 1)
        {
          RemoveElementsNamed(element, "SECURE-COM-PROPS-FOR-UDP-REFS");
          continue;
        }
        foreach (XElement refselement in refsElements)
        {
          refselement.Remove();
          securecomPropsUPdRefs.AddBeforeSelf(refselement);
        }
        RegisterChange(ChangeType.NonBreaking, null);
        securecomPropsUPdRefs.Remove();
      }
    }

    /// <summary>
    /// Moves the TCP-PORT and UDP-PORT values of a mapping into the communication connector it
    /// references. The connector is found by resolving the COMMUNICATION-CONNECTOR-REF text as an
    /// AUTOSAR path; a missing ref passes null to FindElementByARPath.
    /// </summary>
    private void MovePortIdentifiersToCommConnector(XElement element)
    {
      var refelement = element.ElementNamed("COMMUNICATION-CONNECTOR-REF");
      var commconnector = element.Document.FindElementByARPath(refelement?.Value);
      // A connector of any kind other than ETHERNET-COMMUNICATION-CONNECTOR is treated like an
      // unresolved one, and the port values are not kept on the mapping.
      if (commconnector == null || commconnector.Name.LocalName != "ETHERNET-COMMUNICATION-CONNECTOR")
      {
        // move port id to commconnector aborted, remove them
        RemoveElementsNamed(element, "TCP-PORT");
        RemoveElementsNamed(element, "UDP-PORT");
        return;
      }

      XElement ApEndPointsElement = commconnector.ElementNamed("AP-APPLICATION-ENDPOINTS");
      // Reuses the connector's AP-APPLICATION-ENDPOINTS list across calls and creates it only when
      // absent. On creation, MoveElementUp receives a list of connector child names.
      if (ApEndPointsElement == null)
      {
        ApEndPointsElement = new XElement(XName.Get("AP-APPLICATION-ENDPOINTS", element.Name.NamespaceName));
        commconnector.Add(ApEndPointsElement);
        MoveElementUp(ApEndPointsElement, "ETH-IP-PROPS-REF",
          "IP-V-6-PATH-MTU-ENABLED",
          "IP-V-6-PATH-MTU-TIMEOUT",
          "MAXIMUM-TRANSMISSION-UNIT",
          "NEIGHBOR-CACHE-SIZE",
          "NETWORK-ENDPOINT-REFS",
          "PATH-MTU-ENABLED",
          "PATH-MTU-TIMEOUT",
          "PNC-FILTER-DATA-MASK",
          "UNICAST-NETWORK-ENDPOINT-REF");
      }
      // Creates, for each TCP-PORT, a new AP-APPLICATION-ENDPOINT holding
      // TP-CONFIGURATION/TCP-TP/TCP-TP-PORT. The mapping gets a TCP-PORT-REF with DEST
      // AP-APPLICATION-ENDPOINT in the port's place. The port element itself, renamed PORT-NUMBER,
      // moves into TCP-TP-PORT, so its value leaves the mapping and lands in the connector.
      foreach (XElement tcpPortElement in element.ElementsNamed("TCP-PORT"))
      {
        XElement apAppEndpointElement = new XElement(XName.Get("AP-APPLICATION-ENDPOINT", element.Name.NamespaceName));
        apAppEndpointElement.Add(new XElement(XName.Get("SHORT-NAME", element.Name.NamespaceName)));
        // Chooses the short name with the connector as scope while this endpoint is not yet
        // attached. Every endpoint created earlier is already inside the connector by then.
        AssignUniqueShortName(apAppEndpointElement, commconnector, "ApApplicationEndpoint");

        XElement tpconfigElement = new XElement(XName.Get("TP-CONFIGURATION", element.Name.NamespaceName));
        XElement tcpTpElement = new XElement(XName.Get("TCP-TP", element.Name.NamespaceName));
        XElement tcpPortElement2 = new XElement(XName.Get("TCP-TP-PORT", element.Name.NamespaceName));
        // Attaches the endpoint before GetAutosarPath is called, so the path is computed at its
        // final place under the connector.
        ApEndPointsElement.Add(apAppEndpointElement);
        apAppEndpointElement.Add(tpconfigElement);
        tpconfigElement.Add(tcpTpElement);
        tcpTpElement.Add(tcpPortElement2);
        XElement portElement = new XElement(XName.Get("TCP-PORT-REF", element.Name.NamespaceName));
        portElement.SetValue(apAppEndpointElement.GetAutosarPath());
        portElement.SetAttributeValue("DEST", "AP-APPLICATION-ENDPOINT");
        tcpPortElement.AddBeforeSelf(portElement);
        RenameElement(tcpPortElement, "PORT-NUMBER");
        tcpPortElement.Remove();
        tcpPortElement2.Add(tcpPortElement);
      }
      // Uses the same construction as for TCP, producing UDP-TP/UDP-TP-PORT and a UDP-PORT-REF.
      // UDP endpoints share the one AP-APPLICATION-ENDPOINTS list and the ApApplicationEndpoint
      // name base with the TCP endpoints.
      foreach (XElement udpPortElement in element.ElementsNamed("UDP-PORT"))
      {
        XElement apAppEndpointElement = new XElement(XName.Get("AP-APPLICATION-ENDPOINT", element.Name.NamespaceName));
        apAppEndpointElement.Add(new XElement(XName.Get("SHORT-NAME", element.Name.NamespaceName)));
        AssignUniqueShortName(apAppEndpointElement, commconnector, "ApApplicationEndpoint");

        XElement tpconfigElement = new XElement(XName.Get("TP-CONFIGURATION", element.Name.NamespaceName));
        XElement udpTpElement = new XElement(XName.Get("UDP-TP", element.Name.NamespaceName));
        XElement udpPortElement2 = new XElement(XName.Get("UDP-TP-PORT", element.Name.NamespaceName));
        ApEndPointsElement.Add(apAppEndpointElement);
        apAppEndpointElement.Add(tpconfigElement);
        tpconfigElement.Add(udpTpElement);
        udpTpElement.Add(udpPortElement2);
        XElement portElement = new XElement(XName.Get("UDP-PORT-REF", element.Name.NamespaceName));
        portElement.SetValue(apAppEndpointElement.GetAutosarPath());
        portElement.SetAttributeValue("DEST", "AP-APPLICATION-ENDPOINT");
        udpPortElement.AddBeforeSelf(portElement);
        RenameElement(udpPortElement, "PORT-NUMBER");
        udpPortElement.Remove();
        udpPortElement2.Add(udpPortElement);
      }
    }

    /// <summary>
    /// Lifts every setItemIdentifier child of the setCollectionName list inside setElement into
    /// parent. Each item gets its own copy of the set's VARIATION-POINT, passed with siblingsBelow
    /// to MoveElementUp. It is then registered with the reference mapper, detached, given a short
    /// name unique in package based on the camel-case form of setItemIdentifier, and appended to
    /// parent. Children with other names stay in the set and leave with it when the caller removes
    /// the set.
    /// </summary>
    private void ExtractItemsFromSetWithShortNameAndVariationPoint(XElement package, XElement parent, XElement setElement, string setCollectionName, string setItemIdentifier, params string[] siblingsBelow)
    {
      // Leaves a set without the collection list untouched; the caller still removes the set
      // itself.
      var setCollection = setElement.ElementNamed(setCollectionName);
      if (setCollection == null)
      {
        return;
      }
      foreach (XElement setItem in setCollection.ElementsNamed(setItemIdentifier))
      {
        // When the set has no VARIATION-POINT, CopyVariationPoint returns null, and that null is
        // what MoveElementUp receives.
        XElement variationPoint = CopyVariationPoint(setElement, setItem);
        MoveElementUp(variationPoint, siblingsBelow);

        referenceMapper.RegisterElement(setItem);
        setItem.Remove();
        AssignUniqueShortName(setItem, package, setItemIdentifier.GetCamelCaseName());
        parent.Add(setItem);
      }
    }

    /// <summary>
    /// Copies the source's VARIATION-POINT rather than moving it, so each of several items can get
    /// one while the original stays in the set. Returns null when the source has none, leaving the
    /// target unchanged.
    /// </summary>
    private XElement CopyVariationPoint(XElement source, XElement target)
    {
      var sourceVariationPoint = source.ElementNamed("VARIATION-POINT");
      if (sourceVariationPoint == null)
      {
        return null;
      }
      // The XElement copy constructor makes a deep copy, so each target gets an independent
      // subtree.
      XElement targetVariationPoint = new XElement(sourceVariationPoint);
      target.Add(targetVariationPoint);
      return targetVariationPoint;
    }

    /// <summary>
    /// Turns a plain reference list into a conditional one. For example,
    /// CAN-ENTER-EXCLUSIVE-AREA-REFS holding two refs becomes CAN-ENTERS with two
    /// EXCLUSIVE-AREA-REF-CONDITIONAL entries, each wrapping one ref renamed EXCLUSIVE-AREA-REF.
    /// The new list takes the old one's position. When the named list is absent, nothing happens
    /// and no change is recorded.
    /// </summary>
    private void ConvertExclusiveAreaReferences(XElement executableEntity, string refListName, string conditionalListName)
    {
      XElement refs = executableEntity.ElementNamed(refListName);
      if (refs != null)
      {
        RegisterChange(ChangeType.NonBreaking, null);

        XElement conditionalExclusiveAreaRefs = new XElement(XName.Get(conditionalListName, refs.Name.NamespaceName));
        refs.AddBeforeSelf(conditionalExclusiveAreaRefs);

        // ToList takes a snapshot because each child is removed inside the loop, which would
        // otherwise disturb the live Elements() enumeration.
        foreach (XElement exclusiveAtaraRef in refs.Elements().ToList())
        {
          XElement conditionalExclusiveAreaRef = new XElement(XName.Get("EXCLUSIVE-AREA-REF-CONDITIONAL", exclusiveAtaraRef.Name.NamespaceName));
          conditionalExclusiveAreaRefs.Add(conditionalExclusiveAreaRef);
          exclusiveAtaraRef.Remove();
          conditionalExclusiveAreaRef.Add(exclusiveAtaraRef);
          RenameElement(exclusiveAtaraRef, "EXCLUSIVE-AREA-REF");
        }

        // Removes the old list, which is empty by now because every child has been moved into the
        // conditional list.
        refs.Remove();
      }
    }

    #endregion
  }
}
