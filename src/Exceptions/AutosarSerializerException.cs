using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Exceptions
{
    /// <summary>
    /// Thrown when the AUTOSAR serializer cannot do what it was asked; the message says why.
    /// </summary>
    public class AutosarSerializerException : Exception
    {
        /// <summary>
        /// Creates the exception with the given message.
        /// </summary>
        public AutosarSerializerException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with the given message and the exception that caused it.
        /// </summary>
        public AutosarSerializerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
