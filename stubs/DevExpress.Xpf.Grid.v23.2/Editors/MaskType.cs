// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Kind of input mask an editor applies.
    /// </summary>
    public enum MaskType
    {
        Simple,
        Numeric,
    }
}
