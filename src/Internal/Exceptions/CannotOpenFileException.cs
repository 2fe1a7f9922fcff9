using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions
{
    /// <summary>
    /// Thrown when the given file cannot be opened.
    /// </summary>
    internal class CannotOpenFileException : Exception
    {

        /// <summary>
        /// Path of the file that cannot be opened.
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="filePath">File path.</param>
        /// <param name="innerException">Inner exception.</param>
        public CannotOpenFileException(String message, String filePath, Exception innerException) : base(message, innerException)
        {
            // The path is kept separately from the message, so callers can report it even when the
            // message does not mention it.
            FilePath = filePath;
        }
    }
}
