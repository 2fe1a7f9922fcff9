// Stand-in for the host program's system analysis and temporary AUTOSAR structure namespaces (written from the component's callers).
using System;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.SystemAnalysis.ConnectionAnalysis
{
    /// <summary>Creates or updates the ECU system (ECU extract) of an ECU configuration.</summary>
    public static class EcuSystemGenerator
    {
        /// <summary>Creates or updates the ECU extract of the configuration from its source system (no change here).</summary>
        public static void UpdateOrCreateEcuSystem(IEcuConfiguration ecuConfiguration, IProgress<double> progress)
        {
        }
    }
}

namespace TemporaryAUTOSARStructure.TemporaryArToplevelStructureClasses
{
    /// <summary>A temporary AUTOSAR root of a project (for imports into a sandbox).</summary>
    public interface ITempAUTOSAR : torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure.IAutosar
    {
    }
}
