// Stand-in for the host program's GUI foundation (wizard dialog), written from the component's callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.WizardControl.ViewModels
{
    /// <summary>
    /// A page of a wizard.
    /// </summary>
    public interface IWizardPageViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>The wizard the page belongs to.</summary>
        DialogWizardViewModel WizardViewModel { get; set; }

        void OnCancel();
    }

    /// <summary>
    /// Base of the wizard pages shown by a control of type <typeparamref name="TControl"/>.
    /// </summary>
    public abstract class WizardPageViewModel<TControl> : BasePropertyChanged, IWizardPageViewModel
        where TControl : FrameworkElement, new()
    {
        public virtual string Title => string.Empty;

        public virtual string Description => string.Empty;

        public virtual int MainModuleNumber => 0;

        public virtual int SubModuleNumber => 0;

        public virtual int ContextId => 0;

        public virtual bool CanNext => true;

        public virtual bool CanFinish => true;

        public DialogWizardViewModel WizardViewModel { get; set; }

        /// <summary>Leaving the page forward; false keeps the wizard on it.</summary>
        public virtual bool OnNext() => true;

        /// <summary>Leaving the page backward; false keeps the wizard on it.</summary>
        public virtual bool OnPrevious() => true;

        /// <summary>Completes the wizard.</summary>
        public virtual void OnFinish()
        {
            WizardViewModel?.Close(true);
        }

        /// <summary>Abandons the wizard.</summary>
        public virtual void OnCancel()
        {
            WizardViewModel?.Close(false);
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// A dialog that leads through its pages.
    /// </summary>
    public class DialogWizardViewModel : INotifyPropertyChanged
    {
        private int currentIndex = -1;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DialogTitle { get; set; }

        public double DialogHeight { get; set; } = double.NaN;

        public double DialogMinHeight { get; set; }

        public ObservableCollection<IWizardPageViewModel> Pages { get; } = new ObservableCollection<IWizardPageViewModel>();

        public IWizardPageViewModel CurrentPageViewModel => currentIndex >= 0 && currentIndex < Pages.Count ? Pages[currentIndex] : null;

        /// <summary>Result: true after finish, false after cancel, null while open.</summary>
        public bool? DialogResult { get; private set; }

        public void AddPages(params IWizardPageViewModel[] pages)
        {
            foreach (IWizardPageViewModel page in pages ?? new IWizardPageViewModel[0])
            {
                page.WizardViewModel = this;
                Pages.Add(page);
            }

            if (currentIndex < 0 && Pages.Count > 0)
            {
                SetCurrent(0);
            }
        }

        public void Cancel()
        {
            CurrentPageViewModel?.OnCancel();
        }

        /// <summary>
        /// Shows the wizard. No window is shown here: the wizard answers as a user who cancels.
        /// </summary>
        public bool? ShowDialog()
        {
            DialogResult = null;
            Cancel();
            if (DialogResult == null)
            {
                Close(false);
            }

            foreach (IWizardPageViewModel page in Pages.ToList())
            {
                page.Dispose();
            }

            return DialogResult;
        }

        internal void Close(bool result)
        {
            DialogResult = result;
        }

        private void SetCurrent(int index)
        {
            currentIndex = index;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentPageViewModel)));
        }
    }
}
