// Stand-in for the host program's PreferenceControlBase, written from how this project's code and XAML use it.
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components
{
    /// <summary>
    /// Base class of a page in the host's preferences dialog.
    /// </summary>
    public class PreferenceControlBase : UserControl
    {
        /// <summary>
        /// Identifies <see cref="HelpIsAvailable"/>.
        /// </summary>
        public static readonly DependencyProperty HelpIsAvailableProperty = DependencyProperty.Register(
            nameof(HelpIsAvailable),
            typeof(bool),
            typeof(PreferenceControlBase),
            new PropertyMetadata(false));

        /// <summary>
        /// Creates a page. The callers pass the page's tab name and a flag whose meaning they do not show.
        /// </summary>
        public PreferenceControlBase(string tabName, bool flag)
        {
        }

        /// <summary>
        /// Whether the page offers help.
        /// </summary>
        public bool HelpIsAvailable
        {
            get => (bool)this.GetValue(HelpIsAvailableProperty);
            set => this.SetValue(HelpIsAvailableProperty, value);
        }

        /// <summary>
        /// Called when the dialog is closed with OK.
        /// </summary>
        public virtual void Ok()
        {
        }

        /// <summary>
        /// Called when the dialog's Apply is pressed.
        /// </summary>
        public virtual void Apply()
        {
        }

        /// <summary>
        /// Called when help is requested for the page.
        /// </summary>
        public virtual void Help()
        {
        }

        /// <summary>
        /// Whether the page's changes can be applied.
        /// </summary>
        public virtual bool CanApply()
        {
            return true;
        }
    }
}
