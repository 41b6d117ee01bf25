/*
 * Shows an error box with an OK button. The caption is the owner window's title, or else the main
 * window's title, or else the localized device-management name.
 */
using System.Windows;
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.DeviceManager.Wpf.Helpers
{
    using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;
    using Resources = Melmenex.Ide.DeviceManager.Properties.Resources;

    internal static class MessageBoxHelper
    {
        public static MessageBoxResult ShowError(string messageBoxText, Window owner = null)
        {
            string caption = owner?.Title ?? Application.Current?.MainWindow?.Title ?? Resources.DeviceManagement;
            return MessageBox.Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.Error, owner);
        }
    }
}
