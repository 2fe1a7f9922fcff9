/*
 * Models one AR-PACKAGE chosen for export as a node in a tree, so that a package can be exported
 * with only part of its content. The public constructor links each new node into its parent's
 * ContainedPackages, and callers then fill ContainedElements, either all at once from the source
 * package or one element at a time, with duplicates skipped. WriteToXml emits the node's content
 * in a fixed order: the source package's base properties, blueprint policies, reference bases, the
 * selected elements, nested packages (recursively) and the variation point. It writes only the
 * inner content, so the caller must wrap it in an AR-PACKAGE element, as done here for nested
 * packages.
 */
using System.Collections.Generic;
using System.Diagnostics;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.StandardizationTemplate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport.ExportStructure
{
    /// <summary>
    /// Represents an AR-PACKAGE which is exported
    /// </summary>
    [DebuggerDisplay("{ArPackage}")]
    internal class ExportPackage : IExportNode
    {
        public IARPackage ArPackage { get; private set; }

        public IExportNode ParentNode { get; set; }

        public List<ExportPackage> ContainedPackages { get; private set; }

        public List<IPackageableElement> ContainedElements { get; private set; }

        public ExportPackage(IARPackage arPackage, IExportNode parentAutosarOrPackage)
            : this(arPackage)
        {
            this.ParentNode = parentAutosarOrPackage;
            // Registering with the parent is what makes this node reachable when the parent writes
            // its AR-PACKAGES section; a node built without this step would never be exported.
            this.ParentNode.ContainedPackages.Add(this);
        }

        /// <summary>
        /// Both lists start empty rather than null, so WriteToXml and the Contains checks can run
        /// on a node that has had nothing added yet.
        /// </summary>
        private ExportPackage(IARPackage arPackage)
        {
            this.ArPackage = arPackage;
            this.ContainedPackages = new List<ExportPackage>();
            this.ContainedElements = new List<IPackageableElement>();
        }

        /// <summary>
        /// Elements that were added earlier keep their place at the front, and source elements
        /// follow in the package's own order. The linear Contains check makes this quadratic in the
        /// element count.
        /// </summary>
        public void UseAllChildElements()
        {
            // add all child elements of the original AR-PACKAGE
            foreach (IPackageableElement child in this.ArPackage.Elements)
            {
                if (!this.ContainedElements.Contains(child))
                {
                    this.ContainedElements.Add(child);
                }
            }
        }

        public bool ContainsElement(IPackageableElement element)
        {
            return this.ContainedElements.Contains(element);
        }

        public void AddElement(IPackageableElement element)
        {
            // The check keeps each element in the export at most once, even when several callers
            // add the same one.
            if (!this.ContainedElements.Contains(element))
            {
                this.ContainedElements.Add(element);
            }
        }

        public void WriteToXml(System.Xml.XmlWriter writer)
        {
            this.ArPackage.BaseWriteToXml(writer);

            // write additional AR-PACKAGE properties
            if (this.ArPackage.BlueprintPolicys.Count > 0)
            {
                // Each optional section is written only when it has entries, so empty wrapper
                // elements never appear in the output.
                writer.WriteStartElement("BLUEPRINT-POLICYS");

                foreach (var policy in this.ArPackage.BlueprintPolicys)
                {
                    // The wrapper name comes from the first of these three interfaces that the
                    // policy implements, checked in this order.
                    if (policy is IBlueprintPolicyList)
                    {
                        writer.WriteStartElement("BLUEPRINT-POLICY-LIST");
                    }
                    else if (policy is IBlueprintPolicyNotModifiable)
                    {
                        writer.WriteStartElement("BLUEPRINT-POLICY-NOT-MODIFIABLE");
                    }
                    else if (policy is IBlueprintPolicySingle)
                    {
                        writer.WriteStartElement("BLUEPRINT-POLICY-SINGLE");
                    }

                    policy.WriteToXml(writer, null, true, null);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            
            if (this.ArPackage.ReferenceBases.Count > 0)
            {
                writer.WriteStartElement("REFERENCE-BASES");

                foreach (var referenceBase in this.ArPackage.ReferenceBases)
                {
                    writer.WriteStartElement("REFERENCE-BASE");
                    referenceBase.WriteToXml(writer, null, true, null);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
                       
            // Only the selected ContainedElements are written, not ArPackage.Elements, so a
            // package can be exported with just a subset of its children.
            if (this.ContainedElements.Count > 0)
            {
                writer.WriteStartElement("ELEMENTS");
                foreach (IPackageableElement element in this.ContainedElements)
                {
                    // XmlTools picks the element name from the element's concrete type; the
                    // matching end element is closed right after its content.
                    XmlTools.WriteTypeSpecificStartElement(writer, element);
                    element.WriteToXml(writer, null, true, null);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            if (this.ContainedPackages.Count > 0)
            {
                writer.WriteStartElement("AR-PACKAGES");

                foreach (ExportPackage package in this.ContainedPackages)
                {
                    // The wrapper is opened here because the recursive call writes only the nested
                    // package's content.
                    writer.WriteStartElement("AR-PACKAGE");
                    package.WriteToXml(writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            if (this.ArPackage.VariationPoint.Value != null)
            {
                writer.WriteStartElement("VARIATION-POINT");
                this.ArPackage.VariationPoint.Value.WriteToXml(writer, null, true, null);
                writer.WriteEndElement();
            }
        }
    }
}
