// Stand-in for the host program's entity descriptors (written from the component's callers).
namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    /// <summary>The type of an entity: its name and its AUTOSAR XML tag.</summary>
    public class ElementType
    {
        public ElementType(string name, string xmlTag = null)
        {
            Name = name;
            XmlTag = xmlTag;
        }

        /// <summary>The type's display name.</summary>
        public string Name { get; }

        /// <summary>The AUTOSAR XML tag of the type (null if it has none).</summary>
        public string XmlTag { get; }

        public override string ToString() => Name;
    }
}
