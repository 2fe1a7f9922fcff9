/*
 * Walks an AUTOSAR 4 XML tree top-down and rewrites it into a valid Schema 4 form, leaving the
 * element names, enum mapping and conversion rules to subclasses. For each element,
 * RecurseElements tries these steps in order: removal by name, removal of specific children,
 * removal by enum value, then a complex conversion. The first step that returns true ends work on
 * that element and its subtree; if none does, its children are visited. Enum values in element
 * text and in DEST attributes are rewritten through EnumValueMapping. Steps queued with
 * AddPostProcessingStep run after the base post-processing, once the walk is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal abstract class AbstractAutosar4SchemaConverter2(SchemaConverterInput input) : AbstractAutosar4SchemaConverter(input)
    {
        /// <summary>
        /// A mapping from enum values that are not valid in Schema 4 to a valid one.
        /// </summary>
        protected abstract Dictionary<string, string> EnumValueMapping { get; }

        /// <summary>
        /// The element names for all elements that can be removed.
        /// </summary>
        protected abstract HashSet<string> ElementNamesToRemove { get; }

        /// <summary>
        /// Actions queued during the walk, run in insertion order by PerformPostProcessing.
        /// </summary>
        private List<Action> PostProcessingSteps { get; } = [];


        /// <summary>
        /// Returns true when the element was detached, so the caller must not touch its children.
        /// The warning reads the parent's name, so the element must still have a parent when this
        /// is called.
        /// </summary>
        protected virtual bool RemoveElements(XElement element)
        {
            if (ElementNamesToRemove.Contains(element.Name.LocalName))
            {
                RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, element.Parent.Name.LocalName), element));
                element.Remove();
                return true;
            }

            return false;
        }


        protected abstract void RemoveSpecificChildElements(XElement element);

        protected abstract bool RemoveElementsWithEnumValues(XElement element);

        protected abstract bool ComplexConvertElements(XElement element);

        private void RecurseChildren(XElement element)
        {
            // ToList snapshots the children, so removing or replacing them during recursion does
            // not alter the sequence being enumerated.
            foreach (XElement child in element.Elements().ToList())
            {
                RecurseElements(child);
            }
        }

        protected override void RecurseElements(XElement element)
        {
            // In case no more conversion can be done we recurse the element.
            if (RemoveElements(element))
            {
                return;
            }

            // This step returns nothing, so the element stays in place and the remaining checks
            // still apply to it.
            RemoveSpecificChildElements(element);

            if (RemoveElementsWithEnumValues(element))
            {
                return;
            }

            if (ComplexConvertElements(element))
            {
                return;
            }

            RecurseChildren(element);
        }

        protected override void PerformPostProcessing()
        {
            // Base post-processing runs before the queued steps.
            base.PerformPostProcessing();

            foreach (Action postProcessingSteps in PostProcessingSteps)
            {
                postProcessingSteps();
            }
        }

        protected void PerformEnumValueMappingForElementValue(XElement element)
        {
            if (EnumValueMapping.TryGetValue(element.Value, out string? newValue))
            {
                // Recorded as non-breaking with no message, because the value is replaced by a
                // valid equivalent.
                RegisterChange(ChangeType.NonBreaking, null);
                element.Value = newValue;
            }
        }

        protected void PerformEnumValueMappingForDestAttribute(XElement element)
        {
            XAttribute attribute = element.AttributeNamed("DEST");

            // Values absent from the mapping are left unchanged and register no change.
            if (EnumValueMapping.TryGetValue(attribute.Value, out string? newValue))
            {
                RegisterChange(ChangeType.NonBreaking, null);
                attribute.Value = newValue;
            }
        }

        protected void AddPostProcessingStep(Action step)
        {
            PostProcessingSteps.Add(step);
        }
    }
}
