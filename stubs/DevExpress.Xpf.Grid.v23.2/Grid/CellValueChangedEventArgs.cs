// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Data of a view's CellValueChanging event.
    /// </summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Whether a handler has dealt with the change.
        /// </summary>
        public bool Handled { get; set; }
    }
}
