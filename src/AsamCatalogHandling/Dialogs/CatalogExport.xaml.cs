/*
 * Code-behind for the catalog export view. Each button handler reads the data context of the
 * element that raised the click. When that context is a CatalogExportViewModel, the handler calls
 * ClearAll or SelectAll, which unchecks or checks every item in the tree.
 */
using System.Windows;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling.Dialogs;

/// <summary>
/// Interaction logic for CatalogExport.xaml
/// </summary>
internal partial class CatalogExport : BaseView
{
    public CatalogExport()
    {
        InitializeComponent();
    }
    
    private void BtnClearAll_Click(object sender, RoutedEventArgs e)
    {
        if (((FrameworkElement)e.OriginalSource).DataContext is CatalogExportViewModel viewModel) {
            viewModel.ClearAll();
        }
    }

    private void BtnSelectAll_Click(object sender, RoutedEventArgs e)
    {
        if (((FrameworkElement)e.OriginalSource).DataContext is CatalogExportViewModel viewModel) {
            viewModel.SelectAll();
        }
    }
}
