using System;
using System.Windows.Input;

namespace Melmenex.Ide.Utilities.Common
{
    /// <summary>
    /// Command that runs a delegate; the optional predicate decides whether it can run.
    /// </summary>
    public class RelayCommand : IRelayCommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        private EventHandler _canExecuteChanged;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : this(execute == null ? null : new Action<object>(_ => execute()),
                  canExecute == null ? null : new Predicate<object>(_ => canExecute()))
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <summary>
        /// Raised by NotifyCanExecuteChanged, and also whenever WPF requeries its commands.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                _canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        public void Execute(object parameter) => _execute(parameter);

        public void NotifyCanExecuteChanged() => _canExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
