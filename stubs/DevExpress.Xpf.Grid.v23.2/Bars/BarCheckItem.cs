// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// A bar item with a checked state.
    /// </summary>
    public class BarCheckItem : BarItem
    {
        /// <summary>
        /// Checked state; null when undetermined.
        /// </summary>
        public bool? IsChecked { get; set; }
    }
}
