// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A check box editor.
    /// </summary>
    public class CheckEdit : Control
    {
        /// <summary>
        /// Identifies <see cref="IsChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            nameof(IsChecked),
            typeof(bool?),
            typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Checked state; null when undetermined.
        /// </summary>
        public bool? IsChecked
        {
            get => (bool?)this.GetValue(IsCheckedProperty);
            set => this.SetValue(IsCheckedProperty, value);
        }
    }
}
