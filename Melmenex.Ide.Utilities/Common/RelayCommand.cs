using System;

namespace Melmenex.Ide.Utilities.Common
{
    /// <summary>
    /// Command that runs a delegate; the optional predicate decides whether it can run.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : this(execute == null ? null : new Action<object>(_ => execute()),
                  canExecute == null ? null : new Predicate<object>(_ => canExecute()))
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
