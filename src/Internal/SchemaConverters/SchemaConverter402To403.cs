/*
 * Rewrites an AUTOSAR XML element tree toward the schema location returned here, walking it
 * depth-first through RecurseElements. For each element, a first switch removes references, global
 * elements, alignments and data filter types whose values appear in the fixed value arrays. A
 * second switch drops negative occurrence counts, renames axis categories and corrects one
 * audience value. Each removal is registered as a breaking change and each rename as a
 * non-breaking one, with a message naming the element, its parent and the value. After both
 * switches the method recurses into the element's children.
 */
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal class SchemaConverter402To403 : AbstractAutosar4SchemaConverter
    {
        /// <summary>
        /// Value passed to RemoveIfDestValueInArray for IDENTIFIABLE-REF and VALUE-REF elements.
        /// </summary>
        private readonly string[] new_IDENTIFIABLE__SUBTYPES_ENUM = new string[] { "SW-CALIBRATION-METHOD" };
        /// <summary>
        /// Same single value, checked against GLOBAL-ELEMENT text and passed as the destination
        /// list for REFERRABLE-REF and SDX-REF.
        /// </summary>
        private readonly string[] new_REFERRABLE__SUBTYPES_ENUM = new string[] { "SW-CALIBRATION-METHOD" };
        /// <summary>
        /// Alignment texts that cause ALIGNMENT or SW-ALIGNMENT children to be removed; matching is
        /// exact, so surrounding whitespace matters.
        /// </summary>
        private readonly string[] new_ALIGNMENT_TYPE__SIMPLE = new string[] { " " };
        /// <summary>
        /// Any DATA-FILTER-TYPE element whose text equals one of these values is removed.
        /// </summary>
        private readonly string[] new_DATA_FILTER_TYPE_ENUM__SIMPLE = new string[] { "MASKED-NEW-EQUALS-MASKED-OLD", "NEW-IS-DIFFERENT", "NEW-IS-EQUAL", "NEW-IS-GREATER", "NEW-IS-GREATER-OR-EQUAL", "NEW-IS-LESS", "NEW-IS-LESS-OR-EQUAL" };

        public SchemaConverter402To403(SchemaConverterInput input) :
            base(input)
        {
        }

        protected override string GetSchemaLocation()
        {
            // Returned as a namespace and file name separated by a space, in the form used by
            // xsi:schemaLocation.
            return "http://autosar.org/schema/r4.0 AUTOSAR_4-0-3.xsd";
        }

        protected override void RecurseElements(XElement element)
        {
            // Despite its name, true means the element was fully handled, and the method returns
            // before the second switch and before visiting children.
            bool continue_recursion = false;

            switch (element.Name.LocalName)
            {
                //Monitoring additional needed attribute
                case "IDENTIFIABLE-REF":
                case "VALUE-REF":
                    // The helper's boolean result becomes the early-return flag, so when it
                    // returns true this reference element's subtree is not visited.
                    continue_recursion = RemoveIfDestValueInArray(this, element,
                        new_IDENTIFIABLE__SUBTYPES_ENUM);
                    break;
                case "GLOBAL-ELEMENT":
                    // Compares the element's whole text content, so a value with extra whitespace
                    // does not match and the element is kept.
                    if (new_REFERRABLE__SUBTYPES_ENUM.Contains(element.Value))
                    {
                        RegisterChange(ChangeType.Breaking,
                            AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                              element.Name.LocalName, element.Parent.Name.LocalName, element.Value),
                                element));
                        // Once the element is detached it must not be descended into, which is why
                        // the flag is set right after.
                        element.Remove();
                        continue_recursion = true;
                    }
                    break;
                case "REFERRABLE-REF":
                case "SDX-REF":
                    continue_recursion = RemoveIfDestValueInArray(this, element,
                        new_REFERRABLE__SUBTYPES_ENUM);
                    break;
                //IsNotSupported Handling
                case "MEMORY-SECTION":
                    // Only direct children named ALIGNMENT are considered.
                    var alignment_elements = from e in element.Elements()
                                             where e.Name.LocalName == "ALIGNMENT"
                                             select e;
                    // The query is copied to a list because removing elements while enumerating
                    // the lazy Elements() sequence would disturb the iteration.
                    foreach (var alignment in alignment_elements.ToList())
                    {
                        if (new_ALIGNMENT_TYPE__SIMPLE.Contains(alignment.Value))
                        {
                            // The message points at the MEMORY-SECTION element rather than at the
                            // child that is detached next.
                            RegisterChange(ChangeType.Breaking,
                                AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                                  alignment.Name.LocalName, element.Name.LocalName, alignment.Value),
                                    element));
                            alignment.Remove();
                        }
                    }
                    break;
                case "SW-DATA-DEF-PROPS-CONDITIONAL":
                    var alignment_elements2 = from e in element.Elements()
                                              where e.Name.LocalName == "SW-ALIGNMENT"
                                              select e;
                    // Same handling as MEMORY-SECTION, applied to SW-ALIGNMENT children of this
                    // element.
                    foreach (var alignment in alignment_elements2.ToList())
                    {
                        if (new_ALIGNMENT_TYPE__SIMPLE.Contains(alignment.Value))
                        {
                            RegisterChange(ChangeType.Breaking,
                                AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                                  alignment.Name.LocalName, element.Name.LocalName, alignment.Value),
                                    element));
                            alignment.Remove();
                        }
                    }
                    break;
                case "DATA-FILTER-TYPE":
                    if (new_DATA_FILTER_TYPE_ENUM__SIMPLE.Contains(element.Value))
                    {
                        RegisterChange(ChangeType.Breaking,
                            AutosarSerializerMessages.SchemaConverterWarningMessage(
                                string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                              element.Name.LocalName, element.Parent.Name.LocalName, element.Value),
                                element));
                        element.Remove();
                        // Setting the flag keeps the removed element's children from being
                        // visited.
                        continue_recursion = true;
                    }
                    break;
            }

            // Elements not matched in the first switch arrive here with the flag still false and
            // continue to the second switch.
            if (continue_recursion)
                return;

            switch (element.Name.LocalName)
            {
                //Attribute Contraint
                case "BURST-PATTERN-EVENT-TRIGGERING":
                    foreach (var maxNumOccurrences in (from e in element.Elements()
                                                       where e.Name.LocalName == "MAX-NUMBER-OF-OCCURRENCES"
                                                       select e).ToList())
                    {
                        // Negativity is judged from the text alone: "-1" is removed, while "1" or
                        // " -1" with a leading space is kept.
                        if (maxNumOccurrences.Value.StartsWith("-"))
                        {
                            RegisterChange(ChangeType.Breaking,
                                AutosarSerializerMessages.SchemaConverterWarningMessage(
                                    string.Format(Properties.Resources.MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed,
                                                  maxNumOccurrences.Name.LocalName, element.Name.LocalName, maxNumOccurrences.Value),
                                    maxNumOccurrences));
                            maxNumOccurrences.Remove();
                        }
                    }
                    break;
                //Simple type NOT in MSR Schema
                case "SW-AXIS-CONT":
                    // No list copy is made here because only child values change, not the child
                    // collection.
                    foreach (var category in from e in element.Elements()
                                             where e.Name.LocalName == "CATEGORY"
                                             select e)
                    {
                        switch (category.Value)
                        {
                            case "COM-AXIS":
                            case "CURVE-AXIS":
                            case "FIX-AXIS":
                            case "RES-AXIS":
                            case "STD-AXIS":
                                {
                                    // Hyphens become underscores, so "CURVE-AXIS" turns into
                                    // "CURVE_AXIS"; category values outside these five cases are
                                    // left unchanged.
                                    var newValue = category.Value.Replace('-', '_');
                                    RegisterChange(ChangeType.NonBreaking,
                                        AutosarSerializerMessages.SchemaConverterInfoMessage(
                                            string.Format(Properties.Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern,
                                                          category.Name.LocalName, element.Name.LocalName, category.Value, newValue),
                                            element));
                                    category.Value = newValue;
                                }
                                break;
                        }
                    }
                    break;
                //Simple type NOT in MSR Schema
                case "AUDIENCE":
                    // Only this exact value is rewritten; any other audience value passes through
                    // untouched.
                    if (element.Value == "AFTERMAKET")
                    {
                        RegisterChange(ChangeType.NonBreaking,
                            AutosarSerializerMessages.SchemaConverterInfoMessage(
                                string.Format(Properties.Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern,
                                              element.Name.LocalName, element.Parent.Name.LocalName, element.Value, "AFTERMARKET"),
                                element));
                        element.Value = "AFTERMARKET";
                    }
                    break;
            }

            #region Element Iteration
            // Copied to a list because handling a child may remove it from this element while the
            // loop is still running.
            foreach (var child in element.Elements().ToList())
            {
                RecurseElements(child);
            }
            #endregion
        }


    }
}
