// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>
    /// Describes the editor a grid column or bar item uses.
    /// </summary>
    public class BaseEditSettings : DependencyObject
    {
    }
}
