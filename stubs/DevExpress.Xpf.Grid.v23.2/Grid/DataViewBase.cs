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
        }
    }
}
