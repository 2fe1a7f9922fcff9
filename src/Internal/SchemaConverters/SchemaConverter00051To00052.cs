/*
 * Converts an AUTOSAR 4 XML model from schema 00051 to 00052 as one step built on
 * AbstractAutosar4SchemaConverter2. The class supplies data and hooks that the base class drives:
 * an empty enum rename table, a set of element names to drop, the new schema location and
 * per-element callbacks. RemoveElementsWithEnumValues uses the local name of each element it
 * receives to choose which list of deleted subtype names a reference, or its children, is checked
 * against. ComplexConvertElements rewrites start/stop references of state machine action items and
 * passes binary manifest addresses to a hex-pattern check, editing the XElement tree in place.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal class SchemaConverter00051To00052 : AbstractAutosar4SchemaConverter2
    {
        /// <summary>
        /// Left empty, so no enum values are renamed in this step; deleted values are handled
        /// through the tables below.
        /// </summary>
        protected override Dictionary<string, string> EnumValueMapping { get; } = new();

        /// <summary>
        /// Keyed by subtype enum name, each array lists the subtype values this step deletes.
        /// RemoveElementsWithEnumValues looks keys up by string indexer, so a misspelled key throws
        /// KeyNotFoundException during conversion, not when the object is built.
        /// </summary>
        private Dictionary<string, string[]> DeletedEnumValuesMapping { get; } = new()
        {
            { "ADAPTIVE-MODULE-INSTANTIATION--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER" } },
            { "AR-ELEMENT--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING" } },
            { "ATP-CLASSIFIER--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER" } },
            { "ATP-FEATURE--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER" } },
            { "COLLECTABLE-ELEMENT--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING" } },
            { "IDENTIFIABLE--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-CLIENT-RESOURCE-NEEDS", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING" } },
            { "NON-OS-MODULE-INSTANTIATION--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER" } },
            { "REFERRABLE--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-CLIENT-RESOURCE-NEEDS", "DETERMINISTIC-SYNC-INSTANTIATION", "DETERMINISTIC-SYNC-MASTER", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING" } },
            { "UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM", new string[] { "DETERMINISTIC-CLIENT", "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING" } }
        };

        /// <summary>
        /// Element names handed to the base class for removal; all four also appear as deleted
        /// values in the table above.
        /// </summary>
        protected override HashSet<string> ElementNamesToRemove { get; } = new()
        {
            "DETERMINISTIC-CLIENT",
            "DETERMINISTIC-SYNC-MASTER-TO-TIME-BASE-CONSUMER-MAPPING",
            "DETERMINISTIC-SYNC-MASTER",
            "DETERMINISTIC-CLIENT-RESOURCE-NEEDS"
        };

        /// <summary>
        /// The input is passed straight to the base class; this class keeps no per-run state of its
        /// own.
        /// </summary>
        public SchemaConverter00051To00052(SchemaConverterInput input)
            : base(input)
        {
        }

        /// <summary>
        /// Namespace and xsd file name separated by one space, the pair form used in an
        /// xsi:schemaLocation value.
        /// </summary>
        protected override string GetSchemaLocation() => "http://autosar.org/schema/r4.0 AUTOSAR_00052.xsd";

        /// <summary>
        /// No child elements need version-specific removal in this step, so the hook does nothing.
        /// </summary>
        protected override void RemoveSpecificChildElements(XElement element)
        {
        }

        /// <summary>
        /// Returns the helper's result when the element itself is the checked reference or value.
        /// Returns false for container elements whose children are checked, and for any name not
        /// listed, so the result only describes the element passed in.
        /// </summary>
        protected override bool RemoveElementsWithEnumValues(XElement element)
        {
            string localName = element.Name.LocalName;
            switch (localName)
            {
                // Module instantiation references are checked against the adaptive list: client,
                // sync instantiation and sync master.
                case "MODULE-INSTANTIATION-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["ADAPTIVE-MODULE-INSTANTIATION--SUBTYPES-ENUM"]);
                    }
                case "CONTAINED-AR-ELEMENT-REF":
                case "REQUIRED-AR-ELEMENT-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["AR-ELEMENT--SUBTYPES-ENUM"]);
                    }
                // These instance references are not checked themselves. Each CONTEXT-ELEMENT-REF
                // and TARGET-REF child is checked against the feature list, the helper results are
                // discarded, and false is returned for the parent.
                case "COLLECTED-INSTANCE-IREF":
                case "UPSTREAM-REFERENCE-IREF":
                case "BY-PASS-POINT-IREF":
                case "ECU-EXTRACT-REFERENCE-IREF":
                case "FEATURE-IREF":
                case "FIRST-ELEMENT-INSTANCE-IREF":
                case "RPT-AR-HOOK-IREF":
                case "SECOND-ELEMENT-INSTANCE-IREF":
                case "SOURCE-INSTANCE-IREF":
                case "VALUE-IREF":
                    {
                        foreach (XElement item in XElementExtension.ElementsNamed(element, "CONTEXT-ELEMENT-REF"))
                        {
                            AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, item, DeletedEnumValuesMapping["ATP-FEATURE--SUBTYPES-ENUM"]);
                        }

                        foreach (XElement item in XElementExtension.ElementsNamed(element, "TARGET-REF"))
                        {
                            AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, item, DeletedEnumValuesMapping["ATP-FEATURE--SUBTYPES-ENUM"]);
                        }

                        break;
                    }
                case "EVALUATED-ELEMENT-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["COLLECTABLE-ELEMENT--SUBTYPES-ENUM"]);
                    }
                // Same child-wise pattern: only the IDENTIFIABLE-REF children of these elements
                // are checked, and the parent is reported as not removed.
                case "ALIAS-NAME-ASSIGNMENT":
                case "DOCUMENTATION-CONTEXT":
                    {
                        foreach (XElement item in XElementExtension.ElementsNamed(element, "IDENTIFIABLE-REF"))
                        {
                            AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, item, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);
                        }

                        break;
                    }
                // The identifiable list is one of the two widest, with five names; for example
                // DETERMINISTIC-CLIENT-RESOURCE-NEEDS is in it but not in the AR-ELEMENT list used
                // for contained and required element references.
                case "SOURCE-ELEMENT-REF":
                case "ELEMENT-REF":
                case "REPRESENTED-MODEL-ELEMENT-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["IDENTIFIABLE--SUBTYPES-ENUM"]);
                    }
                case "FUNCTIONAL-CLUSTER-REF":
                case "NON-OS-MODULE-INSTANTIATION-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["NON-OS-MODULE-INSTANTIATION--SUBTYPES-ENUM"]);
                    }
                // These two cases are the only ones in the switch that use
                // RemoveIfElementValueInArray instead of RemoveIfDestValueInArray.
                case "ACL-OBJECT-CLASS":
                case "GLOBAL-ELEMENT":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfElementValueInArray(this, element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                    }
                case "SECOND-ELEMENT-REF":
                case "OBJECT-REF":
                case "FIRST-ELEMENT-REF":
                case "LC-OBJECT-REF":
                case "SDX-REF":
                case "USE-INSTEAD-REF":
                case "VALUE-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                    }
                // SDXF and XREF are containers: their REFERRABLE-REF children are checked, and the
                // method returns false for the parent.
                case "SDXF":
                case "XREF":
                    {
                        foreach (XElement item in XElementExtension.ElementsNamed(element, "REFERRABLE-REF"))
                        {
                            AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, item, DeletedEnumValuesMapping["REFERRABLE--SUBTYPES-ENUM"]);
                        }

                        break;
                    }
                case "REQUIRED-PACKAGE-ELEMENT-REF":
                case "CONTAINED-PACKAGE-ELEMENT-REF":
                    {
                        return AbstractAutosar4SchemaConverter.RemoveIfDestValueInArray(this, element, DeletedEnumValuesMapping["UPLOADABLE-PACKAGE-ELEMENT--SUBTYPES-ENUM"]);
                    }
            }

            // Reached when no listed name matched or a container case ended with break.
            return false;
        }

        /// <summary>
        /// Always returns false, even after a rewrite; changes are recorded through RegisterChange
        /// and the base helpers instead.
        /// </summary>
        protected override bool ComplexConvertElements(XElement element)
        {
            string localName = element.Name.LocalName;
            switch (localName)
            {
                case "STATE-MANAGEMENT-STATE-MACHINE-ACTION-ITEM":
                    {
                        // Each START-IREF is collapsed into its inner target mode declaration
                        // group reference. The inner element is renamed START-STATE-MACHINE-REF,
                        // detached, placed right after the START-IREF, and then the START-IREF
                        // itself is removed.
                        foreach (XElement startIref in XElementExtension.ElementsNamed(element, "START-IREF"))
                        {
                            var converted = false;
                            foreach (var modeDecisionGroup in XElementExtension.ElementsNamed(startIref, "TARGET-MODE-DECLARATION-GROUP-PROTOTYPE-REF"))
                            {
                                // XName.Get reuses the namespace of the original element, so the
                                // renamed node stays in the same XML namespace as its neighbours.
                                modeDecisionGroup.Name = XName.Get("START-STATE-MACHINE-REF", modeDecisionGroup.Name.NamespaceName);
                                // Detaching first makes AddAfterSelf insert this same node; LINQ
                                // to XML would add a copy of a node that still had a parent,
                                // leaving the original inside the removed START-IREF.
                                modeDecisionGroup.Remove();
                                startIref.AddAfterSelf(modeDecisionGroup);
                                startIref.Remove();
                                // Registered as non-breaking because the reference is kept under
                                // its new name instead of being dropped.
                                RegisterChange(ChangeType.NonBreaking);
                                converted = true;
                            }
                            // A START-IREF without the inner reference has nothing to carry over,
                            // so it is removed through the base helper.
                            if (!converted)
                            {
                                AbstractAutosar4SchemaConverter.RemoveElement(this, startIref);
                            }
                        }

                        // Same rewrite for STOP-IREF, producing STOP-STATE-MACHINE-REF and
                        // removing the STOP-IREF when no inner reference is found.
                        foreach (XElement stopIref in XElementExtension.ElementsNamed(element, "STOP-IREF"))
                        {
                            var converted = false;
                            foreach (var modeDecisionGroup in XElementExtension.ElementsNamed(stopIref, "TARGET-MODE-DECLARATION-GROUP-PROTOTYPE-REF"))
                            {
                                modeDecisionGroup.Name = XName.Get("STOP-STATE-MACHINE-REF", modeDecisionGroup.Name.NamespaceName);
                                modeDecisionGroup.Remove();
                                stopIref.AddAfterSelf(modeDecisionGroup);
                                stopIref.Remove();
                                RegisterChange(ChangeType.NonBreaking);
                                converted = true;
                            }
                            if (!converted)
                            {
                                AbstractAutosar4SchemaConverter.RemoveElement(this, stopIref);
                            }
                        }

                        break;
                    }
                // All three binary manifest element kinds get the same check on their ADDRESS
                // children.
                case "BINARY-MANIFEST-ITEM":
                case "BINARY-MANIFEST-ITEM-POINTER-VALUE":
                case "BINARY-MANIFEST-META-DATA-FIELD":
                    {
                        foreach (var address in XElementExtension.ElementsNamed(element, "ADDRESS"))
                        {
                            // The pattern is 0x or 0X followed by one or more hex digits; for
                            // example 0x1F fits and a plain decimal 31 does not. Each ADDRESS
                            // child is passed with this pattern to RemoveElementIfNoMatch.
                            AbstractAutosar4SchemaConverter.RemoveElementIfNoMatch(this, address, @"0[xX][0-9a-fA-F]+");
                        }

                        break;
                    }
            }

            return false;
        }
    }
}
