// Stand-in for the host program's virtual ECU model (written from the component's callers).
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.VEcu.VEcuImpl;

namespace torneTec.SystemDesk.DomainModel.VEcu
{
    /// <summary>A virtual ECU: an AUTOSAR root built from module configurations.</summary>
    public interface IVEcu : IAutosar
    {
        /// <summary>Updates the virtual ECU after an import: the imported module configurations and the files they came from.</summary>
        void UpdateAfterImport(Dictionary<IEcucModuleConfigurationValues, string> moduleConfigurations, bool reimport, IModuleConfigFile fileToReimport);
    }

    /// <summary>A virtual ECU of the classic platform, built from code.</summary>
    public interface IClassicVEcu : IVEcu
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.VEcu.VEcuImpl
{
    /// <summary>A module configuration file of a virtual ECU.</summary>
    public interface IModuleConfigFile
    {
    }
}
