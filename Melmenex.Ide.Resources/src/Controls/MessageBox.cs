using System.Linq;
using System.Windows;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Message box in the application's theme, used like System.Windows.MessageBox.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// Shows the message modally over <paramref name="owner"/> (by default the active window)
        /// and returns the button pressed; closing the box returns Cancel, or No for YesNo, or OK
        /// for OK. Callable from any thread.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon = MessageBoxImage.None, Window owner = null)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                return dispatcher.Invoke(() => Show(messageBoxText, caption, button, icon, owner));
            }

            var window = new MessageBoxWindow(messageBoxText, caption, button, icon);
            PlaceOver(window, owner);
            window.ShowDialog();
            return window.Result;
        }

        /// <summary>
        /// Centres a dialog over its owner, or the active window of the application, or the screen.
        /// </summary>
        internal static void PlaceOver(Window dialog, Window owner)
        {
            owner = owner ?? Application.Current?.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive);

            if (owner != null && owner.IsVisible)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
