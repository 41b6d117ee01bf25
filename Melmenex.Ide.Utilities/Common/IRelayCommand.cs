using System.Windows.Input;

namespace Melmenex.Ide.Utilities.Common
{
    public interface IRelayCommand : ICommand
    {
        /// <summary>
        /// Raises CanExecuteChanged, so bound controls ask CanExecute again.
        /// </summary>
        void NotifyCanExecuteChanged();
    }
}
