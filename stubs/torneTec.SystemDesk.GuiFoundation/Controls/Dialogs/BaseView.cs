// Stand-in for the host program's GUI foundation (dialog views), written from the component's callers.
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs
{
    /// <summary>
    /// Base window of the dialogs that a dialog view model drives.
    /// </summary>
    public class BaseView : Window
    {
        public BaseView()
        {
        }
    }

    /// <summary>
    /// The standard dialog frame: title, content and the dialog buttons.
    /// </summary>
    public class BaseViewControl : ContentControl
    {
        public static readonly DependencyProperty WindowTitleProperty =
            DependencyProperty.Register(nameof(WindowTitle), typeof(string), typeof(BaseViewControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowCopyToClipboardButtonProperty =
            DependencyProperty.Register(nameof(ShowCopyToClipboardButton), typeof(bool), typeof(BaseViewControl), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowRunButtonProperty =
            DependencyProperty.Register(nameof(ShowRunButton), typeof(bool), typeof(BaseViewControl), new PropertyMetadata(false));

        public static readonly DependencyProperty DialogResultApplyTextProperty =
            DependencyProperty.Register(nameof(DialogResultApplyText), typeof(string), typeof(BaseViewControl), new PropertyMetadata(null));

        public string WindowTitle
        {
            get => (string)GetValue(WindowTitleProperty);
            set => SetValue(WindowTitleProperty, value);
        }

        public bool ShowCopyToClipboardButton
        {
            get => (bool)GetValue(ShowCopyToClipboardButtonProperty);
            set => SetValue(ShowCopyToClipboardButtonProperty, value);
        }

        public bool ShowRunButton
        {
            get => (bool)GetValue(ShowRunButtonProperty);
            set => SetValue(ShowRunButtonProperty, value);
        }

        public string DialogResultApplyText
        {
            get => (string)GetValue(DialogResultApplyTextProperty);
            set => SetValue(DialogResultApplyTextProperty, value);
        }
    }
}
