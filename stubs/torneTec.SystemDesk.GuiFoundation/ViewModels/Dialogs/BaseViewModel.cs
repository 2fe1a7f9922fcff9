// Stand-in for the host program's GUI foundation (dialog view models), written from the component's callers.
using System.Windows.Input;
using System.Windows.Media;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>
    /// What the dialog manager needs of a dialog view model.
    /// </summary>
    public interface IDialogViewModel
    {
        string DialogTitle { get; }

        /// <summary>Result of the dialog: true after OK, false after cancel, null while open.</summary>
        bool? DialogResult { get; }

        void BeforeOpeningDialog();

        void BeforeClosingDialog();
    }

    /// <summary>
    /// Base view model of a dialog shown in a view of type <typeparamref name="TView"/>: title,
    /// size, help context and the OK/Cancel/Help buttons.
    /// </summary>
    public abstract class BaseViewModel<TView> : BasePropertyChanged, IDialogViewModel
        where TView : BaseView
    {
        private string dialogTitle;
        private ImageSource icon;

        protected BaseViewModel()
        {
            OkCommand = new RelayCommand(_ => OnOkButtonClicked(), _ => CanHitOkButton());
            CancelCommand = new RelayCommand(_ => OnCancelButtonClicked(), _ => CanHitCancelButton());
            HelpCommand = new RelayCommand(_ => OnHelpButtonClicked(), _ => CanHitHelpButton());
        }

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

        public double DialogMaxWidth { get; set; } = double.PositiveInfinity;

        public double DialogMaxHeight { get; set; } = double.PositiveInfinity;

        public double DialogLeft { get; set; } = double.NaN;

        public double DialogTop { get; set; } = double.NaN;

        /// <summary>Help: main module number.</summary>
        public int MainModuleNumber { get; set; }

        /// <summary>Help: sub module number.</summary>
        public int SubModuleNumber { get; set; }

        /// <summary>Help: context id.</summary>
        public int ContextId { get; set; }

        public bool? DialogResult { get; private set; }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        public ICommand HelpCommand { get; }

        public virtual void BeforeOpeningDialog()
        {
        }

        public virtual void BeforeClosingDialog()
        {
        }

        protected virtual bool CanHitOkButton() => true;

        protected virtual bool CanHitCancelButton() => true;

        protected virtual bool CanHitHelpButton() => false;

        /// <summary>Confirms the dialog.</summary>
        protected virtual void OnOkButtonClicked()
        {
            CloseDialog(true);
        }

        /// <summary>Cancels the dialog.</summary>
        protected virtual void OnCancelButtonClicked()
        {
            CloseDialog(false);
        }

        protected virtual void OnHelpButtonClicked()
        {
        }

        /// <summary>Sets the result and closes the open view.</summary>
        protected void CloseDialog(bool? result)
        {
            DialogResult = result;
            if (Dialog != null)
            {
                BeforeClosingDialog();
                Dialog.Close();
            }
        }
    }
}
