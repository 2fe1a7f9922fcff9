// Stand-in for the host program's AUTOSAR ECU configuration classes (written from the component's callers).
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCParameterDefTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate
{
    /// <summary>The configuration values of one BSW module (ECUC-MODULE-CONFIGURATION-VALUES).</summary>
    public interface IEcucModuleConfigurationValues : IPackageableElement
    {
        /// <summary>The module definition, if it is in the model.</summary>
        EntityProperty<IEcucModuleDef> DefinitionRef { get; }

        /// <summary>The file that holds the module definition.</summary>
        EntityProperty<string> DefinitionFilename { get; }

        /// <summary>The module's working directory.</summary>
        EntityProperty<string> WorkingDirectory { get; }

        /// <summary>The AUTOSAR path of the module definition (also if it is not in the model).</summary>
        string DefinitionReference();

        /// <summary>Resolves the macros of the working directory.</summary>
        void ResolveWorkingDirectory();

        /// <summary>Sets the default working directory.</summary>
        void SetDefaultWorkingDirectory();
    }

    /// <summary>The collection of module configurations of an ECU (ECUC-VALUE-COLLECTION).</summary>
    public interface IEcucValueCollection : IPackageableElement
    {
        EntityList<IEcucModuleConfigurationValuesRefConditional> EcucValues { get; }
    }

    /// <summary>One reference of an ECUC-VALUE-COLLECTION to module configuration values.</summary>
    public interface IEcucModuleConfigurationValuesRefConditional : IARObject
    {
        EntityProperty<IEcucModuleConfigurationValues> EcucModuleConfigurationValuesRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCParameterDefTemplate
{
    /// <summary>The definition of a BSW module's configuration (ECUC-MODULE-DEF).</summary>
    public interface IEcucModuleDef : IPackageableElement
    {
    }
}
