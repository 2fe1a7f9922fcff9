using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// Access to AUTOSAR data that is read into the model only for as long as the access lives.
    /// Disposing the access reverts all changes performed via the access before.
    /// </summary>
    public interface ITemporaryDomainModelAccess : IDisposable
    {
        /// <summary>
        /// Gets the AUTOSAR root that holds the data.
        /// </summary>
        IAutosar AutosarElement { get; }
    }

    /// <summary>
    /// Temporary access to one element of AUTOSAR data.
    /// </summary>
    /// <typeparam name="T">The type of the element.</typeparam>
    public interface ITemporaryDomainModelAccess<out T> : ITemporaryDomainModelAccess
    {
        /// <summary>
        /// Gets the element.
        /// </summary>
        T Element { get; }
    }
}
