// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Common part of the views that present a data control's rows, including cell editing.
    /// </summary>
    public abstract class DataViewBase : Control
    {
        /// <summary>
        /// Whether a cell editor is open.
        /// </summary>
        public bool IsEditing { get; protected set; }

        /// <summary>
        /// Writes the open editor's value to the data item.
        /// </summary>
        public void PostEditor()
        {
        }

        /// <summary>
        /// Closes the open editor.
        /// </summary>
        public void CloseEditor()
        {
            this.IsEditing = false;
        }

        /// <summary>
        /// Ends editing and keeps the edited value; returns whether that succeeded.
        /// </summary>
        public bool CommitEditing()
        {
            this.IsEditing = false;
            return true;
        }

        /// <summary>
        /// Ends editing of the row and discards its changes.
        /// </summary>
        public void CancelRowEdit()
        {
            this.IsEditing = false;
        }
    }
}
