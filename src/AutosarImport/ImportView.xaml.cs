/*
 * A BaseView whose constructor only loads the content defined in its XAML.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    /// <summary>
    /// Interaction logic for ImportView.xaml
    /// </summary>
    internal partial class ImportView : BaseView
    {
        public ImportView()
        {
            InitializeComponent();
        }
    }
}
