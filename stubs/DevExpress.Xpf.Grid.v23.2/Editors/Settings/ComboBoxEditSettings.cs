// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>
    /// Settings for a combo box editor.
    /// </summary>
    public class ComboBoxEditSettings : BaseEditSettings
    {
        /// <summary>
        /// The items offered by the combo box.
        /// </summary>
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    }
}
