// Stand-in for the host program's GUI foundation (command helper), written from the component's callers.
using System;
using System.Windows.Input;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>
    /// A command that forwards to delegates.
    /// </summary>
    public class RelayCommand : ICommand, IDisposable
    {
        private Action<object> execute;
        private Predicate<object> canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return execute != null && (canExecute == null || canExecute(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }

        /// <summary>Drops the delegates; the command can no longer execute.</summary>
        public void Dispose()
        {
            execute = null;
            canExecute = null;
        }
    }
}
