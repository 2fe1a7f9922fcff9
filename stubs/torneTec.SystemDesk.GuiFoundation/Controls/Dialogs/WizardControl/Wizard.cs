// Stand-in for the host program's GUI foundation (wizard dialog), written from the component's callers.
using System;
using System.Collections.Generic;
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
        string Title { get; }

        string Description { get; }

        int MainModuleNumber { get; }

        int SubModuleNumber { get; }

        int ContextId { get; }

        bool CanNext { get; }

        bool CanFinish { get; }

        /// <summary>The wizard the page belongs to.</summary>
        DialogWizardViewModel WizardViewModel { get; set; }

        /// <summary>The control that shows the page.</summary>
        FrameworkElement Control { get; }

        bool OnNext();

        bool OnPrevious();

        void OnFinish();

        void OnCancel();
    }

    /// <summary>
    /// Base of the wizard pages shown by a control of type <typeparamref name="TControl"/>.
    /// </summary>
    public abstract class WizardPageViewModel<TControl> : BasePropertyChanged, IWizardPageViewModel
        where TControl : FrameworkElement, new()
    {
        private TControl control;

        public virtual string Title => string.Empty;

        public virtual string Description => string.Empty;

        public virtual int MainModuleNumber => 0;

        public virtual int SubModuleNumber => 0;

        public virtual int ContextId => 0;

        public virtual bool CanNext => true;

        public virtual bool CanFinish => true;

        public DialogWizardViewModel WizardViewModel { get; set; }

        /// <summary>The page's control, created on first use with the page as data context.</summary>
        public TControl Control => control ??= new TControl { DataContext = this };

        FrameworkElement IWizardPageViewModel.Control => Control;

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
            control = null;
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

        public double DialogWidth { get; set; } = double.NaN;

        public double DialogHeight { get; set; } = double.NaN;

        public double DialogMinWidth { get; set; }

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

        public bool MoveNext()
        {
            IWizardPageViewModel page = CurrentPageViewModel;
            if (page != null && currentIndex < Pages.Count - 1 && page.CanNext && page.OnNext())
            {
                SetCurrent(currentIndex + 1);
                return true;
            }

            return false;
        }

        public bool MovePrevious()
        {
            IWizardPageViewModel page = CurrentPageViewModel;
            if (page != null && currentIndex > 0 && page.OnPrevious())
            {
                SetCurrent(currentIndex - 1);
                return true;
            }

            return false;
        }

        public void Finish()
        {
            IWizardPageViewModel page = CurrentPageViewModel;
            if (page != null && page.CanFinish)
            {
                page.OnFinish();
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
