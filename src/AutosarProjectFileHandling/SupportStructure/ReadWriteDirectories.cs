using System.IO;
using torneTec.SystemDesk.Core;

#nullable enable

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
    /// <summary>
    /// Static class to create directories for each write or read operation.
    /// </summary>
    internal class ReadWriteDirectories
    {
        /// <summary>
        /// Evaluated once on first use of the class; every read or write temp directory lives below
        /// this folder.
        /// </summary>
        public static string MainDirectory =
            Path.Combine(ServiceProvider.TryGetService<Core.Special.IEnvironmentManager>().ApplicationLocalTempPath, "AutosarProjectFileProcessing");

        /// <summary>
        /// Delete temp directories that might be left.
        /// </summary>
        public static void ClearAll()
        {
            // Removes every temp directory created below MainDirectory, including those of earlier
            // operations.
            TempDirectories.ClearAll(MainDirectory);
        }

        /// <summary>
        /// Creates a new directory for writing/reading.
        /// </summary>
        /// <returns>The new directory.</returns>
        public static string CreateNew()
        {
            // Returns a directory distinct from earlier ones so that operations do not share
            // files.
            return TempDirectories.CreateNew(MainDirectory);
        }
    }
}
