// Stand-in for the host program's GUI foundation (dialog view models), written from the component's callers.
using System.Windows.Media;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>
    /// Base view model of a dialog shown in a view of type <typeparamref name="TView"/>: title,
    /// size, help context and what the OK and Help buttons do.
    /// </summary>
    public abstract class BaseViewModel<TView> : BasePropertyChanged
        where TView : BaseView
    {
        private string dialogTitle;
        private ImageSource icon;

        /// <summary>The view of the open dialog; null while no dialog is shown.</summary>
        public TView Dialog { get; set; }

        public virtual string DialogTitle
        {
            get => dialogTitle;
            set
            {
                dialogTitle = value;
                OnPropertyChanged(nameof(DialogTitle));
            }
        }

        public virtual ImageSource Icon
        {
            get => icon;
            set
            {
                icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        public double DialogWidth { get; set; } = double.NaN;

        public double DialogHeight { get; set; } = double.NaN;

        public double DialogMinWidth { get; set; }

        public double DialogMinHeight { get; set; }

        public double DialogLeft { get; set; } = double.NaN;

        public double DialogTop { get; set; } = double.NaN;

        /// <summary>Help: main module number.</summary>
        public int MainModuleNumber { get; set; }

        /// <summary>Help: sub module number.</summary>
        public int SubModuleNumber { get; set; }

        /// <summary>Help: context id.</summary>
        public int ContextId { get; set; }

        public virtual void BeforeOpeningDialog()
        {
        }

        public virtual void BeforeClosingDialog()
        {
        }

        protected virtual bool CanHitOkButton() => true;

        protected virtual bool CanHitHelpButton() => false;

        /// <summary>Confirms the dialog.</summary>
        protected virtual void OnOkButtonClicked()
        {
            CloseDialog(true);
        }

        protected virtual void OnHelpButtonClicked()
        {
        }

        /// <summary>Closes the open view.</summary>
        protected void CloseDialog(bool? result)
        {
            if (Dialog != null)
            {
                BeforeClosingDialog();
                Dialog.Close();
            }
        }
    }
}
