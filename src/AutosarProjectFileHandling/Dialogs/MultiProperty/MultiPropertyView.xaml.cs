/*
 * Code-behind for the multi-property dialog view; its constructor builds the XAML-declared
 * elements through InitializeComponent, and dialog behavior comes from BaseView.
 */
using System.Windows;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.MultiProperty
{
    /// <summary>
    /// Interaction logic for MultiPropertyView.xaml
    /// </summary>
    internal partial class MultiPropertyView : BaseView
    {
        public MultiPropertyView()
        {
            InitializeComponent();
        }
    }
}
