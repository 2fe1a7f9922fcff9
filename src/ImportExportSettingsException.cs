using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// Thrown when import or export settings are inconsistent or an option may not be changed; the
    /// message says why.
    /// </summary>
    public class ImportExportSettingsException : Exception
    {
        /// <summary>
        /// Creates the exception with the given message.
        /// </summary>
        public ImportExportSettingsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with the given message and the exception that caused it.
        /// </summary>
        public ImportExportSettingsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
