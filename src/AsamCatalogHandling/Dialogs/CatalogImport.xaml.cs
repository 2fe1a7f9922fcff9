/*
 * Code-behind for the catalog import view. Its constructor only loads the XAML layout through
 * InitializeComponent, and it defines no event handlers.
 */
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling.Dialogs;

/// <summary>
/// Interaction logic for CatalogImport.xaml.
/// </summary>
internal partial class CatalogImport : BaseView
{
    public CatalogImport()
    {
        InitializeComponent();
    }
}
