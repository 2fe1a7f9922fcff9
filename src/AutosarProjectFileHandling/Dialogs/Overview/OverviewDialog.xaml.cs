/*
 * Code-behind for the overview dialog view; the constructor only loads the XAML markup that
 * defines it.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Overview;

/// <summary>
/// Interaction logic for OverviewDialog.xaml
/// </summary>
public partial class OverviewDialog : BaseView
{
    public OverviewDialog()
    {
        InitializeComponent();
    }
}
