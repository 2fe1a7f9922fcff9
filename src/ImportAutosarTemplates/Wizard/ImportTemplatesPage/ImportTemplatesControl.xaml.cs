using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.ImportTemplatesPage
{
    /// <summary>
    /// Interaction logic for ImportTemplatesControl.xaml
    /// </summary>
    public partial class ImportTemplatesControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportTemplatesControl"/> class.
        /// </summary>
        public ImportTemplatesControl()
        {
            // Loads the XAML layout; the page logic is in ImportTemplatesViewModel.
            this.InitializeComponent();
        }
    }
}
