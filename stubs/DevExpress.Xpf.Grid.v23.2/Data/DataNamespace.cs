// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Data
{
    /// <summary>
    /// Placeholder so that <c>using DevExpress.Data;</c> resolves; the callers use no type from this namespace.
    /// </summary>
    internal static class DataNamespace
    {
    }
}
