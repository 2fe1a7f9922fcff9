/*
 * Throws an AutosarSerializerException when two ECU configurations of a project share a name.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList
{
    internal static class Helper
    {
        public static void CheckEcuConfigurationNameUniqueness(IProject project)
        {
            // Names A, B, A give 2 distinct names against 3 configurations, so this throws.
            if (project.EcuConfigurations.Select(ec => ec.Name.Value).Distinct().Count() != project.EcuConfigurations.Count)
                throw new AutosarSerializerException(Resources.ExceptionEcuConfigurationWithSameName);
        }

    }
}
