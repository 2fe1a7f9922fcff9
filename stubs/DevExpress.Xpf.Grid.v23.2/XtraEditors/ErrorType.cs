// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// Kind of a validation error shown by an editor.
    /// </summary>
    public enum ErrorType
    {
        Default,
    }
}
