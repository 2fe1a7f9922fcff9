// Stand-in for the host program's AUTOSAR software component template classes (written from the component's callers).
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    /// <summary>A software component type.</summary>
    public interface ISwComponentType : IPackageableElement, ITypeTref
    {
    }

    /// <summary>A port of a software component type.</summary>
    public interface IPortPrototype : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes
{
    /// <summary>A type a software component prototype can have (its TYPE-TREF).</summary>
    public interface ITypeTref : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    /// <summary>A composition software component type (COMPOSITION-SW-COMPONENT-TYPE).</summary>
    public interface ICompositionSwComponentType : Components.ISwComponentType, ISplitCarrier
    {
        /// <summary>The prototypes of the composition.</summary>
        EntityList<ISwComponentPrototype> Components { get; }

        /// <summary>The composition's custom string attributes (the diagram files are kept in them).</summary>
        EntityList<CustomStringAttribute> CustomStringAttributes { get; }

        EntityList<IGraphicalCompositionDiagram> CompositionDiagrams { get; }

        EntityList<IGraphicalCompositionDiagram> ServiceConnectionDiagrams { get; }
    }

    /// <summary>A software component prototype of a composition.</summary>
    public interface ISwComponentPrototype : IIdentifiable
    {
        EntityProperty<ITypeTref> TypeTref { get; }
    }

    /// <summary>A custom string attribute (name and value) of an entity.</summary>
    public class CustomStringAttribute
    {
        public CustomStringAttribute(string name, string stringAttributeValue)
        {
            Name = name;
            StringAttributeValue = stringAttributeValue;
        }

        public string Name { get; set; }

        public string StringAttributeValue { get; set; }
    }

    /// <summary>An AUTOSAR project file with its XML document.</summary>
    public class AutosarProjectFileXElementPair
    {
        public AutosarProjectFileXElementPair(EntityFoundation.IAutosarProjectFile autosarProjectFile, System.Xml.Linq.XElement element)
        {
            AutosarProjectFile = autosarProjectFile;
            Element = element;
        }

        public EntityFoundation.IAutosarProjectFile AutosarProjectFile { get; }

        public System.Xml.Linq.XElement Element { get; }
    }

    /// <summary>An error while reading an AUTOSAR project file.</summary>
    public class ExceptionWithAutosarProjectFile : System.Exception
    {
        public ExceptionWithAutosarProjectFile(EntityFoundation.IAutosarProjectFile autosarProjectFile, string message, System.Exception innerException = null)
            : base(message, innerException)
        {
            AutosarProjectFile = autosarProjectFile;
        }

        public EntityFoundation.IAutosarProjectFile AutosarProjectFile { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation
{
    /// <summary>The implementation of a software component (SWC-IMPLEMENTATION).</summary>
    public interface ISwcImplementation : IImplementation
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SystemTemplate
{
    /// <summary>A system (SYSTEM): an ECU extract or a whole system.</summary>
    public interface ISystem : IPackageableElement
    {
        /// <summary>The root software composition of the system (null if none).</summary>
        SWComponentTemplate.Composition.ICompositionSwComponentType GetRootSoftwareCompositionTref();
    }
}
