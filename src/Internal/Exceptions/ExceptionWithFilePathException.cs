using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions
{
    /// <summary>
    /// Exception which contains information about the file in which the exception occurred
    /// </summary>
    internal class ExceptionWithFilePathException : Exception
    {
        #region Properties
        /// <summary>
        /// Path of the file in which the exception occurred
        /// </summary>
        public String FilePath { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>        
        /// <param name="filePath">Path of the file in which the exception occurred</param>
        /// <param name="innerException">Inner exception</param>
        public ExceptionWithFilePathException(string filePath, Exception innerException)
            : this(filePath, "(" + filePath + ") " + innerException.Message, innerException)
        {            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">Path of the file in which the exception occurred</param>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        protected ExceptionWithFilePathException(string filePath, string message, Exception innerException)
            : base(message, innerException)
        {
            // Derived classes supply their own message through this constructor, so the file path
            // is stored here once for all of them.
            this.FilePath = filePath;            
        }
        #endregion
    }
}
