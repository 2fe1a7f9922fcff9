using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.Dialog
{
    /// <summary>
    /// Interaction logic for AutosarProjectFileDifferencesDialog.xaml
    /// </summary>
    public partial class AutosarProjectFileDifferencesDialog
    {
        public AutosarProjectFileDifferencesDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid's context menu acts on the selected row, so it is suppressed when no row is
        /// selected.
        /// </summary>
        private void GridControl_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (GridControl.SelectedItem == null)
            {
                // do not show a context menu if the click was in an empty part of the grid
                e.Handled = true;
            }
        }
    }
}
