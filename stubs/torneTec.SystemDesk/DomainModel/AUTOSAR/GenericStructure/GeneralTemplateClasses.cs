// Stand-in for the host program's AUTOSAR general template classes (written from the component's callers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>Any object of an AUTOSAR model.</summary>
    public interface IARObject : IBaseElement
    {
        /// <summary>
        /// Writes the object's content (its child elements, without its own start element) as AUTOSAR XML.
        /// </summary>
        void WriteToXml(XmlWriter writer, ISet<IARObject> skippedObjects = null, bool writeChildren = true, Func<IARObject, bool> filter = null);
    }

    /// <summary>An entity that lives in an AUTOSAR root.</summary>
    public interface IEntityInRootAutosar
    {
        /// <summary>The AUTOSAR root the entity belongs to.</summary>
        IAutosar RootAutosar { get; }
    }

    /// <summary>An AUTOSAR object with a short name.</summary>
    public interface IReferrable : IARObject, IEntityInRootAutosar
    {
        EntityProperty<string> ShortName { get; }

        /// <summary>The AUTOSAR path (/Package/Sub/Element).</summary>
        string AUTOSARPathName { get; }

        /// <summary>The path of split keys (same as the AUTOSAR path here).</summary>
        string SplitKeyPathName { get; }

        /// <summary>The package that holds the object (or its owner) directly.</summary>
        IARPackage OwningPackage { get; }

        /// <summary>The key that identifies the object among its siblings.</summary>
        string SplitKey();
    }

    /// <summary>An AUTOSAR object with a short name and identity.</summary>
    public interface IIdentifiable : IReferrable
    {
    }

    /// <summary>An element of an AR-PACKAGE.</summary>
    public interface IPackageableElement : IIdentifiable, ISplittable
    {
    }

    /// <summary>An AR-PACKAGE.</summary>
    public interface IARPackage : IIdentifiable, ISplitCarrier
    {
        /// <summary>The package's elements.</summary>
        EntityList<IPackageableElement> Elements { get; }

        /// <summary>The package's sub-packages.</summary>
        EntityList<IARPackage> ArPackages { get; }

        EntityList<StandardizationTemplate.IBlueprintPolicy> BlueprintPolicys { get; }

        EntityList<IARObject> ReferenceBases { get; }

        EntityProperty<IARObject> VariationPoint { get; }

        /// <summary>Writes the package's own content (short name, admin data, ...), without elements and sub-packages.</summary>
        void BaseWriteToXml(XmlWriter writer);
    }

    /// <summary>A collection of elements (COLLECTION).</summary>
    public interface ICollection : IPackageableElement
    {
    }

    /// <summary>The elements an import added or updated.</summary>
    public interface IChangedElementsContainer
    {
        IEnumerable<IARObject> AllElements { get; }
    }

    /// <summary>How many messages an import shows.</summary>
    public enum MessageLevel
    {
        /// <summary>Errors, in dialogs.</summary>
        Errors,
        /// <summary>Errors and warnings.</summary>
        Warnings,
        /// <summary>Errors, warnings and success information.</summary>
        Info,
        /// <summary>Everything, with progress.</summary>
        AllMessages,
    }

    /// <summary>What each <see cref="MessageLevel"/> shows.</summary>
    public static class MessageLevelExtension
    {
        public static bool ShowAllMessages(this MessageLevel level) => level >= MessageLevel.Info;

        public static bool ShowFileSuccess(this MessageLevel level) => level >= MessageLevel.Info;

        public static bool ShowWarnings(this MessageLevel level) => level >= MessageLevel.Warnings;

        public static bool OpenErrorMessageDialog(this MessageLevel level) => level >= MessageLevel.Errors;
    }

    /// <summary>The property descriptors of <see cref="IEcuConfiguration"/> (also the GIDs of its custom properties in ADMIN-DATA).</summary>
    public static class EcuConfigurationStatic
    {
        public static readonly PropertyDescriptor Name = new PropertyDescriptor("Name");

        public static readonly PropertyDescriptor SourceSystemRef = new PropertyDescriptor("SourceSystemRef");

        public static readonly PropertyDescriptor EcuInstanceRef = new PropertyDescriptor("EcuInstanceRef");
    }

    /// <summary>Maps AUTOSAR XML element names to the model's types and back.</summary>
    public static class AUTOSARMapper
    {
        private static readonly Dictionary<string, Type> nameToInterface = new Dictionary<string, Type>();
        private static readonly Dictionary<Type, string> typeToName = new Dictionary<Type, string>();

        static AUTOSARMapper()
        {
            Register("AR-PACKAGE", typeof(IARPackage));
            Register("ECUC-MODULE-CONFIGURATION-VALUES", typeof(ECUCDescriptionTemplate.IEcucModuleConfigurationValues));
            Register("ECUC-MODULE-DEF", typeof(ECUCParameterDefTemplate.IEcucModuleDef));
            Register("COMPOSITION-SW-COMPONENT-TYPE", typeof(SWComponentTemplate.Composition.ICompositionSwComponentType));
            Register("SWC-IMPLEMENTATION", typeof(SWComponentTemplate.SwcImplementation.ISwcImplementation));
        }

        /// <summary>Registers a type under an AUTOSAR XML element name (interfaces and concrete types).</summary>
        public static void Register(string arName, Type type)
        {
            if (type.IsInterface && !nameToInterface.ContainsKey(arName))
            {
                nameToInterface.Add(arName, type);
            }

            typeToName[type] = arName;
        }

        /// <summary>The AUTOSAR XML element names and the interfaces of their entities.</summary>
        public static Dictionary<string, Type> GetARNameToInterfaceMapping() => new Dictionary<string, Type>(nameToInterface);

        /// <summary>The AUTOSAR XML element name of a type (of the type itself, or of the nearest registered base type or interface).</summary>
        public static string Dest(Type type)
        {
            if (type == null)
            {
                return null;
            }

            if (typeToName.TryGetValue(type, out string name))
            {
                return name;
            }

            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (typeToName.TryGetValue(baseType, out name))
                {
                    return name;
                }
            }

            return type.GetInterfaces().Select(i => typeToName.TryGetValue(i, out string n) ? n : null).FirstOrDefault(n => n != null);
        }
    }
}
