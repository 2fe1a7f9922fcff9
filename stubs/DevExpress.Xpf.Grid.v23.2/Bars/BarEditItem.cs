// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// A bar item that hosts an editor.
    /// </summary>
    public class BarEditItem : BarItem
    {
        private object editValue;

        /// <summary>
        /// Raised after <see cref="EditValue"/> has changed.
        /// </summary>
        public event RoutedEventHandler EditValueChanged;

        /// <summary>
        /// Settings of the hosted editor.
        /// </summary>
        public BaseEditSettings EditSettings { get; set; }

        /// <summary>
        /// Value of the hosted editor.
        /// </summary>
        public object EditValue
        {
            get => this.editValue;
            set
            {
                if (Equals(this.editValue, value))
                {
                    return;
                }

                this.editValue = value;
                this.EditValueChanged?.Invoke(this, new RoutedEventArgs());
            }
        }
    }
}
