#region Using Directives

using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

#endregion


namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.SelectTemplatesPage
{
    /// <summary>
    ///     Interaction logic for SelectTemplatesControl.xaml
    /// </summary>
    public partial class SelectTemplatesControl : UserControl
    {
        #region Constructor & Destructor

        /// <summary>
        /// Creates a new SelectTemplatesControl
        /// </summary>
        public SelectTemplatesControl()
        {
            InitializeComponent();
        }
        #endregion

        private void GridViewBase_OnCellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            //make checkboxes clicked with one click
            var view = sender as DataViewBase;
            // Posting the editor value as soon as it changes commits a checkbox toggle on the
            // first click, without leaving the cell.
            view?.PostEditor();
            e.Handled = true;
        }
    }
}
