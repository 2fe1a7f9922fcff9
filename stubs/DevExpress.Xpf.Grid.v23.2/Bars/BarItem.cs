// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// An item of a toolbar or menu bar.
    /// </summary>
    public class BarItem
    {
        /// <summary>
        /// Longer description of the item.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Tooltip content of the item.
        /// </summary>
        public object Hint { get; set; }
    }
}
