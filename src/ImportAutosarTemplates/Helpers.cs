/*
 * Builds two absolute template folder paths by joining the templates directory name from the
 * resources onto folders reported by the environment manager service. One path sits under the
 * application's program data folder and the other under the application root.
 */
#region Using Directives

using System.IO;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;

#endregion


namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates
{
    internal class Helpers
    {
        #region Properties

        /// <summary>
        /// Absolute path to the user templates folder.
        /// e.g. C:\ProgramData\torneTec\AUTOSAR_Serializer\Templates.
        /// </summary>
        internal static string UserAutosarTemplatePath
        {
            get
            {
                // The path is worked out again on every read and not cached, so it follows
                // whatever the environment manager reports at that moment.
                return Path.Combine(ServiceProvider.TryGetService<IEnvironmentManager>().ApplicationProgramData,
                           Properties.Resources.TemplatesDirectoryName);
            }
        }

        /// <summary>
        /// Absolute path to the installation templates folder.
        /// e.g. C:\ProgramData\torneTec\SystemDesk6.6_SystemDesk\AUTOSAR_Serializer\Templates
        /// </summary>
        internal static string InstalledAutosarTemplatePath
        {
            get
            {
                return Path.Combine(ServiceProvider.TryGetService<IEnvironmentManager>().ApplicationRoot,
                           Properties.Resources.TemplatesDirectoryName);
            }
        }
        #endregion
    }
}
