// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// How column widths are fitted to their content.
    /// </summary>
    public enum BestFitMode
    {
        Smart,
    }
}
