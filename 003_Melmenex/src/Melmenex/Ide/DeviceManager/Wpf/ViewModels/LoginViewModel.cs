/*
 * Backs the login dialog for a device: the title shows the device's IP and host name, and
 * LoginCommand checks the typed credentials against a fixed in-memory account table. The checks
 * run in order: empty username, empty password, unknown username, then wrong password. Each
 * failure shows an error owned by the login window and stops there. On success, DialogResult is
 * set to true before the window closes, so the ShowDialog caller sees a successful login.
 */
using System.Collections.Generic;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Wpf.Helpers;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.Utilities.Common;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    using Resources = Melmenex.Ide.DeviceManager.Properties.Resources;

    public class LoginViewModel : ViewModelBase
    {
        public IDevice Device { get; set; }

        public string Title
        {
            // Device must be set before Title is read, because its properties are read without a
            // null check.
            get => Resources.Login + " " + Device.DeviceIp + " - " + Device.HostName;
        }

        /// <summary>
        /// Maps usernames to expected passwords; lookups use the default comparer, which is ordinal
        /// and case-sensitive.
        /// </summary>
        private static readonly IDictionary<string, string> _accounts = new Dictionary<string, string>()
        {
            ["admin"] = "123",
            ["melmenex"] = "1",
        };

        private string _username;
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private ICommand _loginCommand;
        public ICommand LoginCommand
        {
            // The command is created once and cached; its parameter must be the LoginWindow, which
            // owns the error boxes and is closed on success.
            get => _loginCommand ??= new RelayCommand<LoginWindow>((loginWindow) =>
            {
                // Valid Inputs
                if (string.IsNullOrEmpty(Username))
                {
                    MessageBoxHelper.ShowError(string.Format(Resources.EmptyInput, Resources.Username), loginWindow);
                    return;
                }

                if (string.IsNullOrEmpty(Password))
                {
                    MessageBoxHelper.ShowError(string.Format(Resources.EmptyInput, Resources.Password), loginWindow);
                    return;
                }

                if (!_accounts.TryGetValue(Username, out var password))
                {
                    MessageBoxHelper.ShowError(string.Format(Resources.UsernameNotExist, Username), loginWindow);
                    return;
                }

                if (Password != password)
                {
                    MessageBoxHelper.ShowError(Resources.PasswordInputError, loginWindow);
                    return;
                }

                // Close Login window
                loginWindow.DialogResult = true;
                loginWindow.Close();
            });
        }
    }
}
