/*
 * Rewrites an AUTOSAR XML element tree in place so that content written for schema revision 00048
 * fits revision 00049, recording each edit through RegisterChange as Breaking, with a warning
 * message, or NonBreaking. RecurseElements walks the tree depth first and runs up to four steps on
 * each element. It first drops names listed in elementNamesToRemove, then prunes parent-specific
 * children, then remaps and filters reference targets, then renames and reorders content. The
 * other private methods are helpers called from those steps. The helpers read the shared,
 * never-modified lookup tables declared as fields, and one XPath query uses the namespace manager
 * built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

#pragma warning disable 0162, 0219, 1591

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
  /// <summary>
  /// All state is set up by field initializers and the constructor and is only read afterwards; the
  /// conversion mutates the XElement tree handed to RecurseElements and nothing else held by this
  /// class.
  /// </summary>
  internal class SchemaConverter00048To00049 : AbstractAutosar4SchemaConverter
  {
    /// <summary>
    /// Used only by the document-wide XPath lookup of PROCESS elements in the
    /// SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING case.
    /// </summary>
    private System.Xml.XmlNamespaceManager namespaceManager;

    /// <summary>
    /// Keys are old subtype names and values their new names; lookup is exact and case-sensitive,
    /// so a value with extra whitespace or different casing is left unchanged. It is applied to
    /// DEST attributes and to the text of ACL-OBJECT-CLASS and GLOBAL-ELEMENT.
    /// </summary>
    private readonly Dictionary<string, string> subTypeEnumMapping = new Dictionary<string, string>
    {
      {"PERSISTENCY-FILE-PROXY","PERSISTENCY-FILE-ELEMENT" },
      {"PERSISTENCY-FILE-ARRAY","PERSISTENCY-FILE-STORAGE" },
      {"PERSISTENCY-FILE-PROXY-INTERFACE","PERSISTENCY-FILE-STORAGE-INTERFACE" },
      {"PERSISTENCY-KEY-VALUE-DATABASE","PERSISTENCY-KEY-VALUE-STORAGE" },
      {"PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE","PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE" },
      {"PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING","PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING" },
      {"PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING","PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING" },
      {"TIME-SYNCHRONIZATION-MASTER-INTERFACE","SYNCHRONIZED-TIME-BASE-PROVIDER-INTERFACE" },
      {"TIME-SYNCHRONIZATION-SLAVE-INTERFACE","SYNCHRONIZED-TIME-BASE-CONSUMER-INTERFACE" },
      {"SYNCHRONIZED-MASTER-TIME-BASE","SYNCHRONIZED-TIME-BASE-PROVIDER" },
      {"SYNCHRONIZED-SLAVE-TIME-BASE","SYNCHRONIZED-TIME-BASE-CONSUMER" },
    };

    /// <summary>
    /// Each new_..._SUBTYPES_ENUM array lists subtype names checked against the DEST of one
    /// reference kind through RemoveIfDestValueInArray; the reference kinds that use each array are
    /// chosen in the second switch of RecurseElements.
    /// </summary>
    private readonly string[] new_AR_ELEMENT__SUBTYPES_ENUM =
    {
      "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
      "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
      "PERSISTENCY-FILE",
      "RAW-DATA-STREAM-INTERFACE",
      "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
      "SOFTWARE-ACTIVATION-DEPENDENCY",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
    };

    private readonly string[] new_ATP_BLUEPRINT__SUBTYPES_ENUM =
    {
      "RAW-DATA-STREAM-INTERFACE",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
    };

    private readonly string[] new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM =
    {
      "RAW-DATA-STREAM-INTERFACE",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
    };

    private readonly string[] new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM =
    {
      "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
      "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
      "PERSISTENCY-FILE",
      "RAW-DATA-STREAM-INTERFACE",
      "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
      "SOFTWARE-ACTIVATION-DEPENDENCY",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
    };

    private readonly string[] new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM =
    {
      "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
      "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
    };

    private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM =
    {
      "APPLICATION-MODE-REQUEST-PHM-ACTION-ITEM",
      "DDS-METHOD-DEPLOYMENT",
      "DDS-RPC-SERVICE-DEPLOYMENT",
      "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
      "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
      "FUNCTION-GROUP-MODE-REQUEST-PHM-ACTION-ITEM",
      "PHM-ACTION-ITEM",
      "PHM-ACTION-LIST",
      "PHM-LOGICAL-EXPRESSION",
      "PHM-RULE",
      "PLATFORM-PHM-ACTION-ITEM",
      "PROCESS-PHM-ACTION-ITEM",
      "PURE-LOCAL-TIME-BASE",
      "RAW-DATA-STREAM-INTERFACE",
      "RAW-DATA-STREAM-METHOD-DEPLOYMENT",
      "RECOVERY-VIA-APPLICATION-ACTION",
      "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
      "SOFTWARE-ACTIVATION-DEPENDENCY",
      "SYNCHRONIZED-MASTER-TIME-BASE",
      "SYNCHRONIZED-SLAVE-TIME-BASE",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
      "WATCHDOG-PHM-ACTION-ITEM",
    };

    private readonly string[] new_PORT_INTERFACE__SUBTYPES_ENUM =
    {
      "RAW-DATA-STREAM-INTERFACE",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
    };

    private readonly string[] new_REFERRABLE__SUBTYPES_ENUM =
    {
      "APPLICATION-MODE-REQUEST-PHM-ACTION-ITEM",
      "DDS-METHOD-DEPLOYMENT",
      "DDS-RPC-SERVICE-DEPLOYMENT",
      "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
      "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
      "ETHERNET-NETWORK-CONFIGURATION",
      "FUNCTION-GROUP-MODE-REQUEST-PHM-ACTION-ITEM",
      "NETWORK-CONFIGURATION",
      "PHM-ACTION-ITEM",
      "PHM-ACTION-LIST",
      "PHM-LOGICAL-EXPRESSION",
      "PHM-RULE",
      "PLATFORM-PHM-ACTION-ITEM",
      "PROCESS-PHM-ACTION-ITEM",
      "PURE-LOCAL-TIME-BASE",
      "RAW-DATA-STREAM-INTERFACE",
      "RAW-DATA-STREAM-METHOD-DEPLOYMENT",
      "RECOVERY-VIA-APPLICATION-ACTION",
      "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
      "SOFTWARE-ACTIVATION-DEPENDENCY",
      "SYNCHRONIZED-MASTER-TIME-BASE",
      "SYNCHRONIZED-SLAVE-TIME-BASE",
      "TIME-SYNCHRONIZATION-INTERFACE",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
      "WATCHDOG-PHM-ACTION-ITEM",
    };

    /// <summary>
    /// Used for method references in COM-METHOD-GRANT, DDS-METHOD-QOS-PROPS,
    /// END-2-END-METHOD-PROTECTION-PROPS, METHOD-RETURN-REF and METHOD-CALL-REF, none of which get
    /// DEST remapping first.
    /// </summary>
    private readonly string[] new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM =
    {
      "DDS-METHOD-DEPLOYMENT",
    };

    private readonly string[] new_TIME_BASE_RESOURCE__SUBTYPES_ENUM =
    {
      "PURE-LOCAL-TIME-BASE",
    };

    /// <summary>
    /// Checked for CONTAINED-PACKAGE-ELEMENT-REF and REQUIRED-PACKAGE-ELEMENT-REF after their DEST
    /// has been remapped.
    /// </summary>
    private readonly string[] new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM =
    {
      "AP-APPLICATION-ERROR",
      "AP-APPLICATION-ERROR-DOMAIN",
      "AP-APPLICATION-ERROR-SET",
      "COMPOSITION-PORT-TO-EXECUTABLE-PORT-MAPPING",
      "COMPOSITION-P-PORT-TO-EXECUTABLE-P-PORT-MAPPING",
      "COMPOSITION-R-PORT-TO-EXECUTABLE-R-PORT-MAPPING",
      "E-2-E-PROFILE-CONFIGURATION-SET",
      "PERSISTENCY-FILE",
      "PORT-INTERFACE-TO-DATA-TYPE-MAPPING",
      "PROVIDED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-P-PORT-PROTOTYPE-MAPPING",
      "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
      "REQUIRED-SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-R-PORT-PROTOTYPE-MAPPING",
      "SERVICE-INSTANCE-TO-SW-CLUSTER-DESIGN-PORT-PROTOTYPE-MAPPING",
    };

    /// <summary>
    /// Matched on local name only, at any depth and under any parent, so for example every ACTIONS
    /// or RULES element goes, wherever it appears. Matching happens before any other step, so the
    /// removed subtree is never visited.
    /// </summary>
    private readonly HashSet<string> elementNamesToRemove = new HashSet<string>
    {
      "PERSISTENCY-DATA-PROVIDED-COM-SPEC",
      "DIAGNOSTIC-GENERIC-UDS-PORT-MAPPING",
      "DIAGNOSTIC-UPLOAD-DOWNLOAD-PORT-MAPPING",
      "RAW-DATA-STREAM-INTERFACE",
      "RECOVERY-VIA-APPLICATION-ACTION-TO-CLIENT-SERVER-OPERATION-MAPPING",
      "TIME-SYNCHRONIZATION-PURE-LOCAL-INTERFACE",
      "KEY-SLOTS",
      "SECURE-COM-CONFIG-TO-KEY-SLOT-MAPPINGS",
      "FIELD-GET-SET-QOS-PROPSS",
      "METHOD-QOS-PROPSS",
      "TRANSPORT-PLUGINS",
      "DDS-RPC-SERVICES",
      "MODE-CONDITION",
      "STATUS-IREF",
      "SUPERVISION-CONDITION",
      "NETWORK-CONFIGURATIONS",
      "FUNCTION-GROUPS",
      "LOGICAL-EXPRESSIONS",
      "RULES",
      "ACTION-LISTS",
      "ACTIONS",
      "LOG-TRACE-DEFAULT-LOG-LEVEL",
      "LOG-TRACE-FILE-PATH",
      "LOG-TRACE-LOG-MODES",
      "LOG-TRACE-PROCESS-DESC",
      "LOG-TRACE-PROCESS-ID",
      "NUMBER-OF-RESTART-ATTEMPTS",
      "PRE-MAPPING",
      "KEY-REF",
      "LOG-TRACE-PORT-ID",
      "DDS-METHOD-DEPLOYMENT",
      "ACTIVATION-ACTION",
      "IS-DELTA-PACKAGE",
      "PURE-LOCAL-TIME-BASE",
    };

    public SchemaConverter00048To00049(SchemaConverterInput input) : base(input)
    {
      // The "AR" prefix must be bound to the same namespace as the document's elements; if the
      // document uses another namespace the XPath query for PROCESS elements matches nothing and
      // no PROCESS-REF is added.
      namespaceManager = new XmlNamespaceManager(new NameTable());
      namespaceManager.AddNamespace("AR", "http://autosar.org/schema/r4.0");
    }

    protected override string GetSchemaLocation()
    {
      // Schema location written for the converted document, pairing the r4.0 namespace with the
      // 00049 schema file.
      return "http://autosar.org/schema/r4.0 AUTOSAR_00049.xsd";
    }

    /// <summary>
    /// Steps run in a fixed order for each element: removal by name, parent-specific child pruning,
    /// DEST remapping and filtering, then renaming and reordering. Children are processed only
    /// after their parent, so a parent's renames, for example inside AR-PACKAGE, are already in
    /// place when the children are visited.
    /// </summary>
    protected override void RecurseElements(XElement element)
    {
      // resolve elements from current level
      if (elementNamesToRemove.Contains(element.Name.LocalName))
      {
        // The warning names the element and its parent; returning here skips every later step and
        // all descendants of the removed element.
        RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
        element.Remove();
        return;
      }

      // Prunes children that specific parents lose in the new schema; it runs before the rename
      // step so those children are never converted.
      switch (element.Name.LocalName)
      {
        case "AR-PACKAGE":
          foreach (XElement elements in element.ElementsNamed("ELEMENTS"))
          {
            // Only PERSISTENCY-FILE elements directly inside an ELEMENTS container of a package
            // are dropped; a PERSISTENCY-FILE found elsewhere reaches the MoveUpdateStrategy case
            // further down.
            RemoveElementsNamed(elements, "PERSISTENCY-FILE");
          }
          break;

        case "DDS-FIELD-DEPLOYMENT":
          RemoveElementsNamed(element, "GET");
          RemoveElementsNamed(element, "SET");
          break;

        case "SOFTWARE-CLUSTER-DESIGN":
        case "VEHICLE-PACKAGE":
          // These two parent kinds lose CONFLICTS-TO and DEPENDS-ON outright, while
          // SOFTWARE-CLUSTER keeps both and has them converted in the rename step.
          RemoveElementsNamed(element, "CONFLICTS-TO");
          RemoveElementsNamed(element, "DEPENDS-ON");
          break;

        case "DO-IP-NETWORK-CONFIGURATION":
          RemoveElementsNamed(element, "NETWORK-CONFIGURATION");
          break;

        case "MACHINE":
          RemoveElementsNamed(element, "HW-ELEMENT-REFS");
          break;

        case "RAW-DATA-STREAM-DEPLOYMENT":
          RemoveElementsNamed(element, "METHOD-DEPLOYMENTS");
          break;

        case "SOFTWARE-CLUSTER":
          RemoveElementsNamed(element, "SUB-SOFTWARE-CLUSTER-REFS");
          break;

        case "PERSISTENCY-FILE":
          RemoveElementsNamed(element, "VARIATION-POINT");
          break;
      }

      // Elements that can be removed/ replaced completely
      bool removed = false;
      // Reference elements first get their DEST remapped and then are checked against a subtype
      // list; removed records whether this element was taken out so the later steps can skip it.
      switch (element.Name.LocalName)
      {
        case "SDX-REF":
        case "REFERRABLE-REF":
        case "LC-OBJECT-REF":
        case "USE-INSTEAD-REF":
        case "FIRST-ELEMENT-REF":
        case "SECOND-ELEMENT-REF":
        case "VALUE-REF":
          // Remapping precedes the check so the list is compared against the new subtype name, not
          // the old one.
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_REFERRABLE__SUBTYPES_ENUM);
          break;

        case "DERIVED-OBJECT-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINTABLE__SUBTYPES_ENUM);
          break;

        case "DERIVED-PORT-INTERFACE-REF":
        case "INTERFACE-REF":
        case "PORT-INTERFACE-REF":
        case "PORT-INTERFACE-BLUEPRINT-REF":
        case "PROVIDED-INTERFACE-TREF":
        case "PROVIDED-REQUIRED-INTERFACE-TREF":
        case "REQUIRED-INTERFACE-TREF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_PORT_INTERFACE__SUBTYPES_ENUM);
          break;

        case "CONTAINED-AR-ELEMENT-REF":
        case "REQUIRED-AR-ELEMENT-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_AR_ELEMENT__SUBTYPES_ENUM);
          break;

        case "SOURCE-ELEMENT-REF":
        case "IDENTIFIABLE-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_IDENTIFIABLE__SUBTYPES_ENUM);
          break;

        case "ELEMENT-REFS":
          // ELEMENT-REFS is a container, so each ELEMENT-REF child is handled on its own and the
          // result is not stored; the container itself stays and recursion continues into whatever
          // children remain.
          foreach (XElement elementRef in element.ElementsNamed("ELEMENT-REF"))
          {
            PerformSubTypeEnumMappingForDestAttribute(elementRef);
            RemoveIfDestValueInArray(elementRef, new_IDENTIFIABLE__SUBTYPES_ENUM);
          }

          break;

        case "ACL-OBJECT-CLASS":
        case "GLOBAL-ELEMENT":
          // Here the subtype name is the element's text rather than a DEST attribute. It is
          // remapped first and then checked against the REFERRABLE list, and on a match the
          // element is removed with a warning that quotes the value.
          PerformSubTypeEnumMappingForElementValue(element);
          if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
          {
            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));
            element.Remove();
            removed = true;
          }
          break;

        case "ACL-OBJECT-SET":
          foreach (XElement objectRefs in element.ElementsNamed("OBJECT-REFS"))
          {
            foreach (XElement objectRef in objectRefs.ElementsNamed("OBJECT-REF"))
            {
              PerformSubTypeEnumMappingForDestAttribute(objectRef);
              RemoveIfDestValueInArray(objectRef, new_REFERRABLE__SUBTYPES_ENUM);
            }
          }
          break;

        case "COM-METHOD-GRANT":
          // COM-METHOD-GRANT is handled again in the rename step, where a SERVICE-DEPLOYMENT-REF
          // left in place by this loop can serve as the anchor for moving SERVICE-INSTANCE-REF.
          foreach (XElement svcRefs in element.ElementsNamed("SERVICE-DEPLOYMENT-REF"))
          {
            RemoveIfDestValueInArray(svcRefs, new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM);
          }
          break;

        case "DDS-METHOD-QOS-PROPS":
        case "END-2-END-METHOD-PROTECTION-PROPS":
          foreach (XElement methodRefs in element.ElementsNamed("METHOD-REF"))
          {
            RemoveIfDestValueInArray(methodRefs, new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM);
          }
          break;
        case "METHOD-RETURN-REF":
        case "METHOD-CALL-REF":
          // Unlike most reference cases, method references skip DEST remapping and are only
          // checked against the method-deployment list.
          removed = RemoveIfDestValueInArray(element, new_SERVICE_METHOD_DEPLOYMENT__SUBTYPES_ENUM);
          break;

        case "TIME-BASE-RESOURCE-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_TIME_BASE_RESOURCE__SUBTYPES_ENUM);
          break;

        case "CONTAINED-PACKAGE-ELEMENT-REF":
        case "REQUIRED-PACKAGE-ELEMENT-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_UPLOADABLE_PACKAGE_ELEMENT__SUBTYPES_ENUM);
          break;

        case "BLUEPRINT-REF":
        case "DERIVED-FROM-BLUEPRINT-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_ATP_BLUEPRINT__SUBTYPES_ENUM);
          break;

        case "DIAGNOSTIC-COMMON-ELEMENT-REF":
          // No DEST remapping is done for this reference kind before the check.
          removed = RemoveIfDestValueInArray(element, new_DIAGNOSTIC_COMMON_ELEMENT__SUBTYPES_ENUM);
          break;

        case "EVALUATED-ELEMENT-REF":
          PerformSubTypeEnumMappingForDestAttribute(element);
          removed = RemoveIfDestValueInArray(element, new_COLLECTABLE_ELEMENT__SUBTYPES_ENUM);
          break;

        case "PERSISTENCY-REDUNDANCY-M-OUT-OF-N":
        case "PERSISTENCY-REDUNDANCY-CRC":
          foreach (XElement scope in element.ElementsNamed("SCOPE"))
          {
            // Scope values are rewritten by exact match, for example
            // PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-KEY becomes
            // PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-ELEMENT; any other value is left as is and
            // registers no change.
            switch (scope.Value)
            {
              case "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-DATABASE":
                RegisterChange(ChangeType.NonBreaking);
                scope.Value = "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-STORAGE";
                break;
              case "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-FILE":
              case "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-KEY":
                RegisterChange(ChangeType.NonBreaking);
                scope.Value = "PERSISTENCY-REDUNDANCY-HANDLING-SCOPE-ELEMENT";
                break;
            }
          }
          break;

        case "REDUNDANCY":
          // Only the exact text REDUNDANT-PER-KEY is rewritten; other values pass through
          // unchanged.
          if (element.Value == "REDUNDANT-PER-KEY")
          {
            RegisterChange(ChangeType.NonBreaking);
            element.Value = "REDUNDANT-PER-ELEMENT";
          }
          break;
      }

      // Stop further processing the node in case it is removed.
      if (removed)
      {
        // Skips the rename step and the children of an element the reference step took out, so no
        // work is done on a detached subtree.
        return;
      }

      // Renames elements, rewrites fixed DEST values and reorders children into the order the new
      // schema expects; each reorder looks up anchors by name and leaves content untouched when no
      // anchor exists.
      switch (element.Name.LocalName)
      {
        case "CLIENT-CAPABILITY":
          RegisterChange(ChangeType.NonBreaking);
          element.Name = XName.Get("CLIENT-INTENT", element.Name.NamespaceName);
          break;

        case "SENDER-CAPABILITY":
          RegisterChange(ChangeType.NonBreaking);
          element.Name = XName.Get("SENDER-INTENT", element.Name.NamespaceName);
          break;

        case "RECEIVER-CAPABILITY":
          RegisterChange(ChangeType.NonBreaking);
          element.Name = XName.Get("RECEIVER-INTENT", element.Name.NamespaceName);
          break;

        case "RAW-DATA-STREAM-REF":
          RegisterChange(ChangeType.NonBreaking);
          // DEST is overwritten whatever it held before; the attribute must already exist because
          // its value is set directly.
          element.AttributeNamed("DEST").Value = "RAW-DATA-STREAM-CLIENT-INTERFACE";
          break;

        case "RAW-DATA-STREAM-INTERFACE-REF":
          RegisterChange(ChangeType.NonBreaking);
          element.AttributeNamed("DEST").Value = "ABSTRACT-RAW-DATA-STREAM-INTERFACE";
          break;

        case "REQUIRED-SERVICE-INSTANCE-REF":
          RegisterChange(ChangeType.NonBreaking);
          element.AttributeNamed("DEST").Value = "REQUIRED-AP-SERVICE-INSTANCE";
          break;

        case "SERVICE-INSTANCE-TO-PORT-PROTOTYPE-MAPPING":
          // PROCESS-REF is always renamed to PROCESS-DESIGN-REF; a PROCESS-REF pointing at the
          // matching process is added only when the lookup below finds exactly one candidate.
          XElement processRef = element.ElementNamed("PROCESS-REF");
          if (processRef is null)
          {
            break;
          }
          RegisterChange(ChangeType.NonBreaking);
          processRef.Name = XName.Get("PROCESS-DESIGN-REF", element.Name.NamespaceName);

          // Only absolute paths are compared, since the lookup matches the reference text against
          // DESIGN-REF values literally.
          if (processRef.Value.StartsWith("/") is false)
          {
            break;
          }

          // Searches the whole document, not just the current package, for PROCESS elements; this
          // runs once per mapping that holds an absolute PROCESS-REF.
          XElement[] processList = processRef.Document.XPathSelectElements("//AR:PROCESS", namespaceManager).ToArray();
          List<XElement> matchingElements = new List<XElement>();
          foreach (XElement procEle in processList)
          {
            XElement procDesignRef = procEle.ElementNamed("DESIGN-REF");
            if (procDesignRef is not null && procDesignRef.Value == processRef.Value)
            {
              matchingElements.Add(procEle);
            }
          }

          // With zero matches, or with two or more processes naming the same design, there is no
          // single target, so only the rename is kept.
          if (matchingElements.Count != 1)
          {
            break;
          }

          RegisterChange(ChangeType.NonBreaking);
          XElement nEle = new XElement(XName.Get("PROCESS-REF", processRef.Name.NamespaceName));
          nEle.Value = matchingElements[0].GetAutosarPath();
          nEle.SetAttributeValue("DEST", "PROCESS");
          // The new PROCESS-REF becomes the next sibling of PROCESS-DESIGN-REF. It is added before
          // the child snapshot at the end of the method is taken, so it is visited as well, but no
          // case matches it.
          processRef.AddAfterSelf(nEle);
          break;

        // DEPENDS-ONS is replaced by DEPENDS-ON-REFS holding the former dependency references.
        case "SOFTWARE-CLUSTER-DESIGN":
          XElement depends_on = element.ElementNamed("DEPENDS-ONS");
          if (depends_on is not null)
          {
            RegisterChange(ChangeType.NonBreaking);
            // The new container is inserted at the old one's position before the old one is
            // detached, so DEPENDS-ON-REFS keeps the place DEPENDS-ONS had among its siblings.
            XElement nDEFine = new XElement(XName.Get("DEPENDS-ON-REFS", depends_on.Name.NamespaceName));
            depends_on.AddAfterSelf(nDEFine);
            depends_on.Remove();

            // depends_on is already detached but its children are still reachable; moving each
            // reference out of its dependency element leaves the enumeration over depends_on
            // itself untouched.
            foreach (XElement cluster in depends_on.ElementsNamed("SOFTWARE-CLUSTER-DESIGN-DEPENDENCY"))
            {
              XElement child = cluster.ElementNamed("DEPENDENT-SOFTWARE-CLUSTER-DESIGN-REF");
              if (child is not null)
              {
                // Only the referenced cluster design is carried over; everything else in each
                // SOFTWARE-CLUSTER-DESIGN-DEPENDENCY goes with the detached DEPENDS-ONS.
                child.Name = XName.Get("DEPENDS-ON-REF", child.Name.NamespaceName);
                child.Remove();
                nDEFine.Add(child);
              }
            }
          }
          break;

        case "STARTUP-CONFIG":
          XElement STARTUP_OPTIONS = element.ElementNamed("STARTUP-OPTIONS");
          if (STARTUP_OPTIONS is not null)
          {
            #region "Transform STARTUP-CONFIG to PROCESS-ARGUMENT"

            RegisterChange(ChangeType.NonBreaking);
            XElement PROCESS_ARGUMENTS = new XElement(XName.Get("PROCESS-ARGUMENTS", STARTUP_OPTIONS.Name.NamespaceName));
            // PROCESS-ARGUMENTS goes before SCHEDULING-POLICY, else before SCHEDULING-PRIORITY,
            // else where STARTUP-OPTIONS sits, which keeps it ahead of the scheduling elements.
            XElement BeforeEle = element.ElementNamed("SCHEDULING-POLICY");

            if (BeforeEle is null)
            {
              BeforeEle = element.ElementNamed("SCHEDULING-PRIORITY");
              if (BeforeEle is null)
              {
                BeforeEle = STARTUP_OPTIONS;
              }
            }

            // Insertion must precede removal because BeforeEle may be STARTUP_OPTIONS itself, and
            // AddBeforeSelf needs the element to still have a parent.
            BeforeEle.AddBeforeSelf(PROCESS_ARGUMENTS);
            STARTUP_OPTIONS.Remove();
            foreach (XElement startOp in STARTUP_OPTIONS.ElementsNamed("STARTUP-OPTION"))
            {
              // Each STARTUP-OPTION keeps its other children and becomes a PROCESS-ARGUMENT whose
              // kind, name and argument collapse into one ARGUMENT text.
              startOp.Name = XName.Get("PROCESS-ARGUMENT", startOp.Name.NamespaceName);
              startOp.Remove();
              PROCESS_ARGUMENTS.Add(startOp);

              XElement optionKind = startOp.ElementNamed("OPTION-KIND");
              XElement optionName = startOp.ElementNamed("OPTION-NAME");
              XElement optionArg = startOp.ElementNamed("OPTION-ARGUMENT");
              string Dest = string.Empty;
              // Example: kind COMMAND-LINE-LONG-FORM, name verbose, argument 3 gives
              // "--verbose=3"; with a blank argument it gives "--verbose".
              if (optionKind?.Value == "COMMAND-LINE-LONG-FORM" && !string.IsNullOrWhiteSpace(optionName?.Value))
              {
                Dest = "--" + optionName.Value;
                if (!string.IsNullOrWhiteSpace(optionArg?.Value))
                {
                  Dest += "=" + optionArg.Value;
                }
              }
              else if (optionKind?.Value == "COMMAND-LINE-SHORT-FORM" && !string.IsNullOrWhiteSpace(optionName?.Value))
              {
                // Example: kind COMMAND-LINE-SHORT-FORM, name v, argument 3 gives "-v 3"; a blank
                // argument gives "-v".
                Dest = "-" + optionName.Value;
                if (!string.IsNullOrWhiteSpace(optionArg?.Value))
                {
                  Dest += " " + optionArg.Value;
                }
              }
              else
              {
                // Any other kind, or a blank name, keeps only the argument text; with no
                // OPTION-ARGUMENT the result is an empty ARGUMENT.
                Dest = optionArg?.Value ?? "";
              }

              XElement ARGUMENT = new XElement(XName.Get("ARGUMENT", startOp.Name.NamespaceName));
              ARGUMENT.Value = Dest;
              startOp.Add(ARGUMENT);

              // Remove old elements.
              optionKind?.Remove();
              optionName?.Remove();
              optionArg?.Remove();

            }
            #endregion
          }
          break;

        case "TIME-BASES":
          // Renames time bases to provider and consumer names together with their network time
          // references; each renamed child registers one change.
          foreach (XElement child in element.ElementsNamed("SYNCHRONIZED-MASTER-TIME-BASE"))
          {
            RegisterChange(ChangeType.NonBreaking);
            child.Name = XName.Get("SYNCHRONIZED-TIME-BASE-PROVIDER", child.Name.NamespaceName);
            foreach (XElement ref_ in child.ElementsNamed("NETWORK-TIME-MASTER-REF"))
            {
              ref_.Name = XName.Get("NETWORK-TIME-PROVIDER-REF", ref_.Name.NamespaceName);
            }
          }

          foreach (XElement child in element.ElementsNamed("SYNCHRONIZED-SLAVE-TIME-BASE"))
          {
            RegisterChange(ChangeType.NonBreaking);
            child.Name = XName.Get("SYNCHRONIZED-TIME-BASE-CONSUMER", child.Name.NamespaceName);
            foreach (XElement ref_ in child.ElementsNamed("NETWORK-TIME-SLAVE-REF"))
            {
              ref_.Name = XName.Get("NETWORK-TIME-CONSUMER-REF", ref_.Name.NamespaceName);
            }
          }
          break;

        case "DATA-PROTOTYPE-TRANSFORMATION-PROPS":
          // Renames the element spelled with the extra TO to DATA-PROTOTYPE-IN-PORT-INTERFACE-REF;
          // nothing happens when only the correct spelling is present.
          XElement typotype = element.ElementNamed("DATA-PROTOTOTYPE-IN-PORT-INTERFACE-REF");
          if (typotype is not null)
          {
            RegisterChange(ChangeType.NonBreaking);
            typotype.Name = XName.Get("DATA-PROTOTYPE-IN-PORT-INTERFACE-REF", typotype.Name.NamespaceName);
          }
          break;

        case "TIME-SYNC-PORT-PROTOTYPE-IREF":
          RegisterChange(ChangeType.NonBreaking);
          element.Name = XName.Get("TIME-SYNC-R-PORT-PROTOTYPE-IREF", element.Name.NamespaceName);
          break;

        case "SUPERVISION-REF":
          // Only GLOBAL-SUPERVISION is kept as a target; any other DEST, including a missing one,
          // removes the reference with a warning and stops processing through the check after this
          // switch.
          if (element.GetValueOfAttribute("DEST") != "GLOBAL-SUPERVISION")
          {
            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported, element.Name.LocalName, element.Parent.Name.LocalName, element.GetValueOfAttribute("DEST")), element));
            element.Remove();
            removed = true;
          }
          break;

        case "COM-EVENT-GRANT":
        case "COM-FIELD-GRANT":
        case "COM-METHOD-GRANT":
          XElement INSTANCEREF = element.ElementNamed("SERVICE-INSTANCE-REF");
          if (INSTANCEREF is not null)
          {
            // Anchors are tried in this priority order, not document order: if DESIGN-REF exists,
            // SERVICE-INSTANCE-REF lands right before it even when ROLE comes earlier. With no
            // anchor the element stays where it is and no change is registered.
            XElement changeIndex = element.ElementNamed("DESIGN-REF")
              ?? element.ElementNamed("ROLE")
              ?? element.ElementNamed("SERVICE-DEPLOYMENT-REF");

            if (changeIndex is not null)
            {
              RegisterChange(ChangeType.NonBreaking);
              INSTANCEREF.Remove();
              changeIndex.AddBeforeSelf(INSTANCEREF);
            }
          }
          break;

        case "CUSTOM-CPP-IMPLEMENTATION-DATA-TYPE":
          XElement headerFile = element.ElementNamed("HEADER-FILE");
          if (headerFile is not null)
          {
            // Same approach: HEADER-FILE moves before the first anchor found in the listed
            // priority order and stays put when none is present.
            XElement textnext = element.ElementNamed("NAMESPACES")
              ?? element.ElementNamed("SUB-ELEMENTS")
              ?? element.ElementNamed("TEMPLATE-ARGUMENTS")
              ?? element.ElementNamed("TYPE-EMITTER")
              ?? element.ElementNamed("TYPE-REFERENCE-REF");

            if (textnext is not null)
            {
              RegisterChange(ChangeType.NonBreaking);
              headerFile.Remove();
              textnext.AddBeforeSelf(headerFile);
            }
          }
          break;

        case "PERSISTENCY-FILE":
          // Reached only by PERSISTENCY-FILE elements that were not directly under a package's
          // ELEMENTS container, since those were pruned in the first step.
          MoveUpdateStrategy(element);
          break;

        case "AR-PACKAGE":
          XElement packageElements = element.ElementNamed("ELEMENTS");
          if (packageElements is not null)
          {
            // The loop only renames and moves grandchildren, never removes direct children of
            // ELEMENTS, so enumerating them live is not disturbed.
            foreach (XElement packageElement in packageElements.Elements())
            {
              switch (packageElement.Name.LocalName)
              {
                case "PERSISTENCY-FILE-ARRAY":
                  // PERSISTENCY-FILE-ARRAY is changed to PERSISTENCY-FILE-STORAGE
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("PERSISTENCY-FILE-STORAGE", packageElement.Name.NamespaceName);
                  break;

                case "PERSISTENCY-FILE-PROXY-INTERFACE":
                  // PERSISTENCY-FILE-PROXY-INTERFACE is changed to PERSISTENCY-FILE-STORAGE-INTERFACE
                  // Removed .ENCODING
                  // PERSISTENCY-FILE-PROXY is changed to PERSISTENCY-FILE-ELEMENT inside FILE-ELEMENTS, which is renamed from FILE-PROXYS
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("PERSISTENCY-FILE-STORAGE-INTERFACE", packageElement.Name.NamespaceName);
                  // ENCODING is dropped from the storage interface before its FILE-PROXYS
                  // container and entries are renamed.
                  RemoveElementsNamed(packageElement, "ENCODING");
                  foreach (XElement fp in packageElement.ElementsNamed("FILE-PROXYS"))
                  {
                    fp.Name = XName.Get("FILE-ELEMENTS", fp.Name.NamespaceName);
                    foreach (XElement po in fp.ElementsNamed("PERSISTENCY-FILE-PROXY"))
                    {
                      po.Name = XName.Get("PERSISTENCY-FILE-ELEMENT", po.Name.NamespaceName);
                      // The update strategy of each file element is reordered the same way as in
                      // PERSISTENCY-FILE.
                      MoveUpdateStrategy(po);
                    }
                  }
                  break;

                case "PERSISTENCY-KEY-VALUE-DATABASE":
                  // PERSISTENCY-KEY-VALUE-DATABASE is changed to PERSISTENCY-KEY-VALUE-STORAGE
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("PERSISTENCY-KEY-VALUE-STORAGE", packageElement.Name.NamespaceName);
                  foreach (XElement kv in packageElement.ElementsNamed("KEY-VALUE-PAIRS"))
                  {
                    foreach (XElement kv_pair in kv.ElementsNamed("PERSISTENCY-KEY-VALUE-PAIR"))
                    {
                      MoveUpdateStrategy(kv_pair);
                    }
                  }
                  break;

                // PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE is changed to PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE
                case "PERSISTENCY-KEY-VALUE-DATABASE-INTERFACE":
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("PERSISTENCY-KEY-VALUE-STORAGE-INTERFACE", packageElement.Name.NamespaceName);
                  break;

                // PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING is changed to PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING
                case "PERSISTENCY-PORT-PROTOTYPE-TO-FILE-ARRAY-MAPPING":
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("PERSISTENCY-PORT-PROTOTYPE-TO-FILE-STORAGE-MAPPING", packageElement.Name.NamespaceName);
                  XElement p2fa = packageElement.ElementNamed("PERSISTENCY-FILE-ARRAY-REF");
                  if (p2fa is not null)
                  {
                    // The reference is renamed and its DEST, when present, rewritten; it is moved
                    // after PROCESS-REF, else after PORT-PROTOTYPE-IREF, and stays in place when
                    // neither exists.
                    p2fa.Name = XName.Get("FILE-STORAGE-REF", p2fa.Name.NamespaceName);
                    XAttribute daAttr = p2fa.AttributeNamed("DEST");
                    if (daAttr is not null)
                    {
                      daAttr.Value = "PERSISTENCY-FILE-STORAGE";
                    }

                    XElement replaced = packageElement.ElementNamed("PROCESS-REF")
                      ?? packageElement.ElementNamed("PORT-PROTOTYPE-IREF");

                    if (replaced is not null)
                    {
                      p2fa.Remove();
                      replaced.AddAfterSelf(p2fa);
                    }
                  }
                  break;

                // PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING is changed to PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING
                case "PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-DATABASE-MAPPING":
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("PERSISTENCY-PORT-PROTOTYPE-TO-KEY-VALUE-STORAGE-MAPPING", packageElement.Name.NamespaceName);
                  // KEY-VALUE-STORAGE-REF keeps its name; only its DEST is rewritten and its
                  // position adjusted.
                  XElement p2kva = packageElement.ElementNamed("KEY-VALUE-STORAGE-REF");
                  if (p2kva is not null)
                  {
                    XAttribute kvDaAttr = p2kva.AttributeNamed("DEST");
                    if (kvDaAttr is not null)
                    {
                      kvDaAttr.Value = "PERSISTENCY-KEY-VALUE-STORAGE";
                    }

                    XElement kvReplaced = packageElement.ElementNamed("PROCESS-REF")
                      ?? packageElement.ElementNamed("PORT-PROTOTYPE-IREF");

                    if (kvReplaced is not null)
                    {
                      // KEY-VALUE-STORAGE-REF is moved after /PROCESS-REF or /PORT-PROTOTYPE-IREF.
                      p2kva.Remove();
                      kvReplaced.AddAfterSelf(p2kva);
                    }
                  }
                  break;

                case "TIME-SYNCHRONIZATION-MASTER-INTERFACE":
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("SYNCHRONIZED-TIME-BASE-PROVIDER-INTERFACE", packageElement.Name.NamespaceName);
                  break;

                // removed TIME-BASE-KIND
                case "TIME-SYNCHRONIZATION-SLAVE-INTERFACE":
                  RegisterChange(ChangeType.NonBreaking);
                  packageElement.Name = XName.Get("SYNCHRONIZED-TIME-BASE-CONSUMER-INTERFACE", packageElement.Name.NamespaceName);
                  // TIME-BASE-KIND is dropped from the consumer interface; the provider interface
                  // case above is a plain rename.
                  RemoveElementsNamed(packageElement, "TIME-BASE-KIND");
                  break;
              }
            }
          }
          break;

        case "ALLOW-MASTER-RATE-CORRECTION":
          RegisterChange(ChangeType.NonBreaking);
          element.Name = XName.Get("ALLOW-PROVIDER-RATE-CORRECTION", element.Name.NamespaceName);
          break;

        case "SOFTWARE-CLUSTER":
          XElement sw_version = element.ElementNamed("VERSION");
          if (sw_version is not null)
          {
            // VERSION is removed whenever present with a Breaking warning; the pattern string only
            // fills the message text and is not matched against the value here.
            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, sw_version.Name.LocalName, element.Name.LocalName, sw_version.Value, "(0|[1-9]\\d*)\\.(0|[1-9]\\d*)\\.(0|[1-9]\\d*)(-((0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*)(\\.(0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*))*))?(\\+([0-9a-zA-Z-]+(\\.[0-9a-zA-Z-]+)*))?"), sw_version));
            sw_version.Remove();
          }
          XElement ele_conflicts_to = element.ElementNamed("CONFLICTS-TO");
          if (ele_conflicts_to is not null)
          {
            // CONFLICTS-TO stays in place; only its PARTS subtree is converted.
            ConvertDependencyParts(ele_conflicts_to.ElementNamed("PARTS"));
          }
          XElement ele_depends_on = element.ElementNamed("DEPENDS-ON");
          if (ele_depends_on is not null)
          {
            // DEPENDS-ON is moved after the first anchor found in this priority order, so with
            // CONTAINED-PROCESS-REFS present that container wins even if another listed one comes
            // later in the document.
            XElement beforeEle = element.ElementNamed("CONTAINED-PROCESS-REFS")
              ?? element.ElementNamed("CONTAINED-PACKAGE-ELEMENT-REFS")
              ?? element.ElementNamed("CONTAINED-FIBEX-ELEMENT-REFS")
              ?? element.ElementNamed("CONTAINED-AR-ELEMENT-REFS");

            if (beforeEle is not null)
            {
              RegisterChange(ChangeType.NonBreaking);
              ele_depends_on.Remove();
              beforeEle.AddAfterSelf(ele_depends_on);
            }
          }

          // Runs whether or not DEPENDS-ON was moved; a missing DEPENDS-ON or PARTS becomes null
          // and ConvertDependencyParts returns at once.
          ConvertDependencyParts(ele_depends_on?.ElementNamed("PARTS"));
          break;

        case "EXECUTABLE":
          XElement row_ = element.ElementNamed("VERSION");
          if (row_ is not null)
          {
            // EXECUTABLE VERSION is treated like the SOFTWARE-CLUSTER one: removed with a Breaking
            // warning whenever present.
            RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, row_.Name.LocalName, element.Name.LocalName, row_.Value, "(0|[1-9]\\d*)\\.(0|[1-9]\\d*)\\.(0|[1-9]\\d*)(-((0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*)(\\.(0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*))*))?(\\+([0-9a-zA-Z-]+(\\.[0-9a-zA-Z-]+)*))?"), row_));
            row_.Remove();
          }
          break;
      }

      // Stop further processing the node in case it is removed.
      if (removed)
      {
        // Covers the SUPERVISION-REF removal in the rename step, keeping recursion out of the
        // detached element.
        return;
      }

      // Recurse any child.
      foreach (XElement child in new List<XElement>(element.Elements()))
      {
        // Children are copied into a list first because recursion removes, renames and moves
        // elements, and changing a container while enumerating its live Elements() sequence gives
        // unpredictable results.
        RecurseElements(child);
      }
    }

    /// <summary>
    /// Converts a dependency PARTS tree: compare conditions and formulas get their new names, and
    /// formulas are followed recursively into their own PARTS, so nesting of any depth is handled;
    /// a null argument is a no-op.
    /// </summary>
    private void ConvertDependencyParts(XElement parts)
    {
      if (parts is null)
      {
        return;
      }
      foreach (XElement acts in parts.ElementsNamed("SOFTWARE-ACTIVATION-DEPENDENCY-COMPARE-CONDITION"))
      {
        RegisterChange(ChangeType.NonBreaking);
        acts.Name = XName.Get("SOFTWARE-CLUSTER-DEPENDENCY-COMPARE-CONDITION", acts.Name.NamespaceName);
        XElement ActivationRef = acts.ElementNamed("SOFTWARE-ACTIVATION-DEPENDENCY-REF");
        // The reference goes through RemoveIfDestValueInArray with these three DEST values; only
        // when that call returns false is it renamed to SOFTWARE-CLUSTER-REF, so a true result
        // leaves the old name.
        if (ActivationRef is not null
            && RemoveIfDestValueInArray(ActivationRef, new string[] { "SOFTWARE-ACTIVATION-DEPENDENCY", "SOFTWARE-CLUSTER-DESIGN", "VEHICLE-PACKAGE" }) == false)
        {
          ActivationRef.Name = XName.Get("SOFTWARE-CLUSTER-REF", ActivationRef.Name.NamespaceName);
        }
        XElement version = acts.ElementNamed("VERSION");
        if (version is not null)
        {
          // The condition's VERSION is removed with a Breaking warning whenever present, using the
          // same message and pattern text as the cluster VERSION.
          RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, version.Name.LocalName, acts.Name.LocalName, version.Value, "(0|[1-9]\\d*)\\.(0|[1-9]\\d*)\\.(0|[1-9]\\d*)(-((0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*)(\\.(0|[1-9]\\d*|\\d*[a-zA-Z-][0-9a-zA-Z-]*))*))?(\\+([0-9a-zA-Z-]+(\\.[0-9a-zA-Z-]+)*))?"), version));
          version.Remove();
        }
      }
      foreach (XElement compare in parts.ElementsNamed("SOFTWARE-ACTIVATION-DEPENDENCY-FORMULA"))
      {
        RegisterChange(ChangeType.NonBreaking);
        compare.Name = XName.Get("SOFTWARE-CLUSTER-DEPENDENCY-FORMULA", compare.Name.NamespaceName);
        // Example: a formula whose PARTS holds another formula is renamed, then this call renames
        // the inner one and its conditions.
        ConvertDependencyParts(compare.ElementNamed("PARTS"));
      }
    }

    /// <summary>
    /// Moves UPDATE-STRATEGY before INIT-VALUE, else CONTENT-URI, else FILE-NAME; without
    /// UPDATE-STRATEGY or any anchor nothing moves and no change is registered.
    /// </summary>
    private void MoveUpdateStrategy(XElement parentOfUpdateStrategy)
    {
      XElement up_cont = parentOfUpdateStrategy.ElementNamed("UPDATE-STRATEGY");

      if (up_cont is not null)
      {
        XElement outher = parentOfUpdateStrategy.ElementNamed("INIT-VALUE")
          ?? parentOfUpdateStrategy.ElementNamed("CONTENT-URI")
          ?? parentOfUpdateStrategy.ElementNamed("FILE-NAME");

        if (outher is not null)
        {
          RegisterChange(ChangeType.NonBreaking);
          up_cont.Remove();
          outher.AddBeforeSelf(up_cont);
        }
      }
    }

    private void PerformSubTypeEnumMappingForElementValue(XElement element)
    {
      // Exact lookup on the whole text: PERSISTENCY-KEY-VALUE-DATABASE becomes
      // PERSISTENCY-KEY-VALUE-STORAGE, while unknown text is left alone and registers nothing.
      if (subTypeEnumMapping.TryGetValue(element.Value, out string newValue))
      {
        RegisterChange(ChangeType.NonBreaking);
        element.Value = newValue;
      }
    }

    private void PerformSubTypeEnumMappingForDestAttribute(XElement element)
    {
      XAttribute destAttribute = element.AttributeNamed("DEST");
      // DEST's value is read directly, so callers pass only reference elements that carry a DEST
      // attribute; unmapped values stay as they are.
      if (subTypeEnumMapping.TryGetValue(destAttribute.Value, out string newValue))
      {
        RegisterChange(ChangeType.NonBreaking);
        destAttribute.Value = newValue;
      }
    }
  }
}
