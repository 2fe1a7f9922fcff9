/*
 * Base for converters that rewrite an AUTOSAR 4 XML document to another schema. Convert is the
 * single entry point: it takes the caller's in-memory document or loads the source file, and it
 * replaces the xsi:schemaLocation value with GetSchemaLocation. It then lets the subclass walk the
 * tree in RecurseElements, runs the PerformPostProcessing hook, and saves to the target file only
 * when the document came from disk. The protected helpers do the edits, and each one records a
 * breaking or non-breaking change in the shared output that Convert returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using Resources = torneTec.SystemDesk.Components.AutosarSerializer.Properties.Resources;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    internal abstract class AbstractAutosar4SchemaConverter
    {
        private readonly SchemaConverterInput input;
        private readonly SchemaConverterOutput output;
        /// <summary>
        /// Guards Convert so that an instance runs once; the document and the output are never
        /// reset.
        /// </summary>
        private bool ran;

        protected abstract string GetSchemaLocation();

        protected AbstractAutosar4SchemaConverter(SchemaConverterInput input)
        {
            this.input = input;
            this.output = new SchemaConverterOutput();
            this.ran = false;
        }

        /// <summary>
        /// Convert assigns this before RecurseElements runs, so subclasses can read it during the
        /// walk and in post-processing.
        /// </summary>
        protected XDocument Document { get; private set; }

        public SchemaConverterOutput Convert()
        {
            // A second call throws, because the document would already hold this converter's edits
            // and the output its changes.
            if (this.ran)
            {
                throw new InvalidOperationException();
            }

            this.ran = true;

            // The in-memory document takes precedence over SourceFile when both are set.
            if (this.input.Document != null)
            {
                this.Document = this.input.Document;
            }
            else
            {
                this.Document = XDocument.Load(this.input.SourceFile);
            }

            var schemaLocationAttribute = this.Document.Root.Attribute("{http://www.w3.org/2001/XMLSchema-instance}schemaLocation");
            // Only an existing attribute is rewritten; a root without schemaLocation still has
            // none afterwards.
            if (schemaLocationAttribute != null) schemaLocationAttribute.Value = this.GetSchemaLocation();

            this.RecurseElements(this.Document.Root);
            this.PerformPostProcessing();

            // A document supplied by the caller is edited in place, and saving it is left to the
            // caller.
            if (this.input.Document == null)
            {
                using var writer = XmlTools.GetDefaultXmlWriter(this.input.TargetFile);
                this.Document.Save(writer);
            }

            return this.output;
        }

        /// <summary>
        /// All the helpers below record their edits through this method into the single output
        /// object.
        /// </summary>
        protected void RegisterChange(ChangeType changeType, RawMessage message = null)
        {
            this.output.RegisterChange(changeType, message);
        }

        // Instance forms of the static element helpers below; they do the same for this converter.
        protected void RemoveElement(XElement element) => RemoveElement(this, element);
        protected void RemoveElementsNamed(XElement element, string name) => RemoveElementsNamed(this, element, name);
        protected void RemoveAttributesNamed(XElement element, string name) => RemoveAttributesNamed(this, element, name);
        protected void MoveElementUp(XElement movableElement, params string[] siblingsBelow) => MoveElementUp(this, movableElement, siblingsBelow);
        protected void MoveElementDown(XElement movableElement, params string[] siblingsAbove) => MoveElementDown(this, movableElement, siblingsAbove);
        protected bool SetValueOfAttribute(XElement element, string name, string value) => SetValueOfAttribute(this, element, name, value);
        protected bool RemoveIfDestValueInArray(XElement element, params string[] values) => RemoveIfDestValueInArray(this, element, values);
        protected bool RemoveIfElementValueInArray(XElement element, params string[] values) => RemoveIfElementValueInArray(this, element, values);
        protected void RenameElement(XElement element, string newName) => RenameElement(this, element, newName);
        protected bool RemoveElementIfNoMatch(XElement element, string pattern) => RemoveElementIfNoMatch(this, element, pattern);

        /// <summary>
        /// Runs once after the whole RecurseElements walk, so overrides see the document with every
        /// per-element edit already applied.
        /// </summary>
        protected virtual void PerformPostProcessing()
        {
        }

        protected abstract void RecurseElements(XElement element);

        /// <summary>
        /// A null element is ignored, so callers can pass the result of ElementNamed directly. The
        /// warning names the removed element and its parent, and it is attached to the parent.
        /// </summary>
        protected static void RemoveElement(AbstractAutosar4SchemaConverter schemaConverter, XElement element)
        {
            if (element == null)
            {
                return;
            }

            XElement parent = element.Parent;

            schemaConverter.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                string.Format(Resources.MessageRemoved0ElementFrom1Element, element.Name.LocalName, parent.Name.LocalName), parent));

            element.Remove();
        }

        /// <summary>
        /// ElementsNamed returns a list built up front, so removing children inside the loop does
        /// not disturb the enumeration. One breaking warning is registered for each removed child.
        /// </summary>
        protected static void RemoveElementsNamed(AbstractAutosar4SchemaConverter schemaConverter, XElement element, string name)
        {
            foreach (XElement child in element.ElementsNamed(name))
            {
                schemaConverter.RegisterChange(
                    ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0ElementFrom1Element, child.Name.LocalName, element.Name.LocalName), element));

                child.Remove();
            }
        }

        /// <summary>
        /// Same pattern as RemoveElementsNamed, for attributes matched by local name: one breaking
        /// warning is registered for each removed attribute.
        /// </summary>
        protected static void RemoveAttributesNamed(AbstractAutosar4SchemaConverter schemaConverter, XElement element, string name)
        {
            foreach (XAttribute attribute in element.AttributesNamed(name))
            {
                schemaConverter.RegisterChange(
                    ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                    string.Format(Resources.MessageRemoved0AttributeFrom1Element, attribute.Name.LocalName, element.Name.LocalName), element));

                attribute.Remove();
            }
        }

        /// <summary>
        /// The names in siblingsBelow are tried in the given order, and the first one present under
        /// the same parent wins. The element is then placed directly before that sibling's first
        /// occurrence. For example, with children A, C, X, calling MoveElementUp(X, "B", "C") finds
        /// no B, picks C and gives A, X, C. If none of the names is present, nothing moves and no
        /// change is recorded.
        /// </summary>
        protected static void MoveElementUp(AbstractAutosar4SchemaConverter schemaConverter, XElement movableElement, params string[] siblingsBelow)
        {
            if (movableElement == null)
            {
                return;
            }

            XElement parent = movableElement.Parent;
            XElement siblingBelow = null;

            foreach (string name in siblingsBelow)
            {
                siblingBelow = parent.ElementNamed(name);
                if (siblingBelow != null)
                {
                    break;
                }
            }

            // element that must not be moved above does not exist - skip
            if (siblingBelow != null)
            {
                schemaConverter.RegisterChange(ChangeType.NonBreaking, null);
                movableElement.Remove();
                siblingBelow.AddBeforeSelf(movableElement);
            }
        }

        /// <summary>
        /// Mirror of MoveElementUp: the names are tried from last to first, and the element is
        /// placed right after the first occurrence of the matching sibling. For example, with
        /// children X, A, B, calling MoveElementDown(X, "A", "B") picks B and gives A, B, X.
        /// </summary>
        protected static void MoveElementDown(AbstractAutosar4SchemaConverter schemaConverter, XElement movableElement, params string[] siblingsAbove)
        {
            if (movableElement == null)
            {
                return;
            }

            XElement parent = movableElement.Parent;
            XElement siblingAbove = null;

            foreach (string name in siblingsAbove.Reverse() /* search children from bottom to top */)
            {
                siblingAbove = parent.ElementNamed(name);
                if (siblingAbove != null)
                {
                    break;
                }
            }

            // element that must not be moved below does not exist - skip
            if (siblingAbove != null)
            {
                schemaConverter.RegisterChange(ChangeType.NonBreaking, null);
                movableElement.Remove();
                siblingAbove.AddAfterSelf(movableElement);
            }
        }

        /// <summary>
        /// Keeps the existing SHORT-NAME when it is non-empty and is not among the names that
        /// GetChildShortNames finds under namespaceParent. Otherwise it tries countableName
        /// followed by 1, 2, 3 and so on, querying the names again on each try. For example, with
        /// "Port1" and "Port2" taken, it ends at "Port3". No change is registered here.
        /// </summary>
        protected static void AssignUniqueShortName(XElement element, XElement namespaceParent, string countableName)
        {
            XElement shortName = element.ElementNamed("SHORT-NAME");

            if (!string.IsNullOrEmpty(shortName.Value) && !namespaceParent.GetChildShortNames().Contains(shortName.Value))
            {
                return;
            }

            string newShortName;
            int counter = 0;
            do
            {
                ++counter;
                newShortName = countableName + counter;
            }
            while (namespaceParent.GetChildShortNames().Contains(newShortName));

            shortName.Value = newShortName;
        }

        /// <summary>
        /// Only the first attribute whose local name matches is changed, whatever its namespace.
        /// When there is none, it returns false and registers nothing.
        /// </summary>
        protected static bool SetValueOfAttribute(AbstractAutosar4SchemaConverter schemaConverter, XElement element, string name, string value)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.LocalName == name))
            {
                schemaConverter.RegisterChange(
                    ChangeType.NonBreaking, AutosarSerializerMessages.SchemaConverterInfoMessage(
                    string.Format(Resources.MessageModified0AttributeValueOn1ElementFrom2To3ToMatchNewPattern,
                                  attribute.Name.LocalName, element.Name.LocalName, attribute.Value, value), element));

                attribute.Value = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing DEST attribute yields null, which matches only if values itself contains null.
        /// The element must still have a parent, because the parent's name goes into the warning.
        /// </summary>
        protected static bool RemoveIfDestValueInArray(AbstractAutosar4SchemaConverter schemaConverter, XElement element, string[] values)
        {
            if (values.Contains(element.GetValueOfAttribute("DEST")))
            {
                schemaConverter.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported,
                                      element.Name.LocalName, element.Parent.Name.LocalName, element.GetValueOfAttribute("DEST")), element));

                element.Remove();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the element's Value, which joins all descendant text, against each entry
        /// exactly and case-sensitively.
        /// </summary>
        protected static bool RemoveIfElementValueInArray(AbstractAutosar4SchemaConverter schemaConverter, XElement element, string[] values)
        {
            if (values.Contains(element.Value))
            {
                schemaConverter.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage(
                        string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported,
                                      element.Name.LocalName, element.Parent.Name.LocalName, element.Value), element));

                element.Remove();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the element's namespace and changes only the local name; a null element is
        /// ignored.
        /// </summary>
        protected static void RenameElement(AbstractAutosar4SchemaConverter schemaConverter, XElement element, string newName)
        {
            if (element == null)
            {
                return;
            }

            schemaConverter.RegisterChange(ChangeType.NonBreaking, null);
            element.Name = XName.Get(newName, element.Name.NamespaceName);
        }

        /// <summary>
        /// The new empty element takes the namespace of element, and it is returned so the caller
        /// can fill it.
        /// </summary>
        protected XElement CreateElementAfter(XElement element, string listName)
        {
            this.RegisterChange(ChangeType.NonBreaking, null);

            var list = new XElement(XName.Get(listName, element.Name.NamespaceName));

            element.AddAfterSelf(list);

            return list;
        }

        /// <summary>
        /// Wraps the element in a new list element at the element's former position: the list is
        /// inserted after the element, then the element is detached and added inside it. For
        /// example, MoveToList(x, "ITEMS", "ITEM") turns &lt;X/&gt; into
        /// &lt;ITEMS&gt;&lt;ITEM/&gt;&lt;/ITEMS&gt;. It records three non-breaking changes when
        /// renaming and two otherwise.
        /// </summary>
        protected bool MoveToList(XElement element, string listName, string newElementName = null)
        {
            if (element == null)
            {
                return false;
            }

            this.RegisterChange(ChangeType.NonBreaking, null);

            var list = this.CreateElementAfter(element, listName);

            element.Remove();

            list.Add(element);

            if (newElementName != null)
            {
                RenameElement(this, element, newElementName);
            }

            return true;
        }

        /// <summary>
        /// Inverse of MoveToList, and it returns false only for a null list. With more than one
        /// matching item, the whole list is removed as a breaking change instead of being
        /// unwrapped. With no items, the empty list is dropped. With exactly one, the item takes
        /// the list's place and may be renamed.
        /// </summary>
        protected bool MoveOutOfList(XElement list, string elementName, string newElementName = null)
        {
            if (list == null)
            {
                return false;
            }

            List<XElement> items = list.ElementsNamed(elementName);

            if (items.Count > 1)
            {
                RemoveElement(this, list);
                return true;
            }

            this.RegisterChange(ChangeType.NonBreaking, null);

            if (items.Count == 0)
            {
                list.Remove();
                return true;
            }

            XElement element = items.First();

            element.Remove();
            list.AddAfterSelf(element);
            list.Remove();

            if (newElementName != null)
            {
                RenameElement(this, element, newElementName);
            }

            return true;
        }

        /// <summary>
        /// The pattern is wrapped as ^(pattern)$, so it must match the whole inner XML, and
        /// alternatives such as "A|B" stay anchored at both ends. For example, the pattern "1|2"
        /// removes an element whose content is "12". The inner XML includes child markup, not only
        /// text.
        /// </summary>
        protected static bool RemoveElementIfNoMatch(AbstractAutosar4SchemaConverter abstractAutosar4SchemaConverter, XElement element, string pattern)
        {
            string inner = element.GetInnerXml();

            if (!new Regex("^(" + pattern + ")$").IsMatch(inner))
            {
                abstractAutosar4SchemaConverter.RegisterChange(ChangeType.Breaking, AutosarSerializerMessages.SchemaConverterWarningMessage
                    (string.Format(Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3, element.Name.LocalName, element.Parent.Name.LocalName, inner, pattern), element));
                
                element.Remove();
                return true;
            }

            return false;
        }
    }
}
