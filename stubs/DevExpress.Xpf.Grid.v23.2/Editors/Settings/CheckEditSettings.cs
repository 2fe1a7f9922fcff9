// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>
    /// Settings for a check box editor.
    /// </summary>
    public class CheckEditSettings : BaseEditSettings
    {
    }
}
