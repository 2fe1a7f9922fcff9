using System;
using System.Windows;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView
{
    /// <summary>
    /// Wrapper class for the WPF drag and drop data object.
    /// </summary>
    class DataObjectWrapper
    {
        private readonly IDataObject dataObject;

        public DataObjectWrapper(IDataObject dataObject)
        {
            this.dataObject = dataObject;
        }

        /// <summary>
        /// Return true of the given format is present in the data object.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns>True if the format is present.</returns>
        public Boolean Has(String format)
        {
            // The check is passed straight to the wrapped WPF data object, which must not be null.
            return dataObject.GetDataPresent(format);
        }

        /// <summary>
        /// Gets the data of an explicity format.
        /// </summary>
        /// <param name="key">The format.</param>
        /// <returns>The data.</returns>
        public object this[String key]
        {
            // The result is null when the format is absent, so callers should check Has first.
            get { return dataObject.GetData(key); }
        }
    }
}
