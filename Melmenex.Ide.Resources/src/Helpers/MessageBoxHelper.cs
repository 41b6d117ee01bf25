/*
 * Shows OK-only error or information boxes and returns the result. Both share Show, which picks
 * the caption.
 */
using System.Windows;
using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.Resources.Helpers
{
    /// <summary>
    /// One-button message boxes titled with the owner's title, or the main window's.
    /// </summary>
    public static class MessageBoxHelper
    {
        public static MessageBoxResult ShowError(string messageBoxText, Window owner = null)
        {
            return Show(messageBoxText, MessageBoxImage.Error, owner);
        }

        public static MessageBoxResult ShowInfo(string messageBoxText, Window owner = null)
        {
            return Show(messageBoxText, MessageBoxImage.Information, owner);
        }

        private static MessageBoxResult Show(string messageBoxText, MessageBoxImage image, Window owner)
        {
            // The caption comes from the owner, then the main window, then an empty title; the
            // owner is also passed on to the box.
            string caption = owner?.Title ?? Application.Current?.MainWindow?.Title ?? string.Empty;
            return MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, image, owner);
        }
    }
}
