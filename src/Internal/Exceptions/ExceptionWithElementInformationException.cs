using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions
{
    /// <summary>
    /// Exception which contains information about the path of the Autosar element which caused the exception as well as the file path.
    /// </summary>
    internal class ExceptionWithElementInformationException : ExceptionWithFilePathException
    {
        #region Properties
        /// <summary>
        /// The AUTOSAR path of the element which caused the exception.
        /// </summary>
        public String AutosarPath { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">Path of the file in which the exception occurred</param>
        /// <param name="autosarPath">AUTOSAR path of the element which caused the exception</param>
        /// <param name="innerException">Inner exception</param>
        public ExceptionWithElementInformationException(string filePath, string autosarPath, global::System.Exception innerException)
            : base(filePath, $"({filePath}, Element {autosarPath}) {innerException.Message}", innerException)
        {
            // The prefix passed to the base already holds the file path and element path, for
            // example "(a.arxml, Element /Pkg/Swc) ..." followed by the inner message. A null
            // innerException throws while the message is built.
            AutosarPath = autosarPath;
        }
        #endregion
    }
}
