// Stand-in for the host program's images of domain elements (written from the component's callers). The named images are blank placeholders; GetImage knows no element type's image and gives null.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.Properties
{
    /// <summary>Icons of the domain elements.</summary>
    public static class DomainImages
    {
        public static EntityImage Project => new EntityImage(nameof(Project));

        public static EntityImage ARFile => new EntityImage(nameof(ARFile));

        public static EntityImage ARPackage => new EntityImage(nameof(ARPackage));

        public static EntityImage GenericArElement => new EntityImage(nameof(GenericArElement));

        /// <summary>The icon of an element type by its camel-case name (null if there is none).</summary>
        public static EntityImage GetImage(string camelCaseName) => null;
    }
}
