/*
 * Turns device error codes into localized text and shows errors in a message box.
 */
using System.Windows;
using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.DeviceManager.RteCore
{
    public static class ErrorHelp
    {
        public static string GetErrorMessage(ErrorCode errorCode)
        {
            return errorCode switch
            {
                ErrorCode.Failed => LanguageManager.Instance["ErrFailed"],
                ErrorCode.NotFound => LanguageManager.Instance["ErrNotFound"],
                ErrorCode.Running => LanguageManager.Instance["ErrRunning"],
                _ => $"{LanguageManager.Instance["ErrUnknown"]} ({(uint)errorCode})"
            };
        }

        public static void ShowMessageBox(string message)
        {
            // Falls back to a fixed caption when there is no application or no main window.
            MessageBox.Show(message, Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
