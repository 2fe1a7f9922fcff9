// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Data of an editor's Validate event; the handler sets the result.
    /// </summary>
    public class ValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data for the value to validate.
        /// </summary>
        public ValidationEventArgs(object value)
        {
            this.Value = value;
        }

        /// <summary>
        /// The value to validate.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Whether the value is valid.
        /// </summary>
        public bool IsValid { get; set; } = true;

        /// <summary>
        /// Kind of the error when the value is not valid.
        /// </summary>
        public ErrorType ErrorType { get; set; }

        /// <summary>
        /// Error shown when the value is not valid.
        /// </summary>
        public object ErrorContent { get; set; }
    }
}
