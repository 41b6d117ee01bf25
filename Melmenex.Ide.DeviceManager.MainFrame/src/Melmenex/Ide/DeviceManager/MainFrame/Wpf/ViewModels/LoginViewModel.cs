/*
 * Checks the username and password typed into the login dialog against a fixed table of accounts
 * before device management opens. LoginCommand runs CheckLogin. On an error it shows the message
 * and leaves the dialog open; on success it sets the dialog result to true, which the caller reads
 * from ShowDialog. Device must be set before Title is read, since the title is built from its IP
 * and host name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Melmenex.Ide.DeviceManager.MainFrame.Properties;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Common;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    using Resources = Melmenex.Ide.DeviceManager.MainFrame.Properties.Resources;

    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Maps each accepted username to its password. Lookups use the default case-sensitive
        /// string comparer, so "Admin" counts as an unknown user.
        /// </summary>
        private static readonly IDictionary<string, string> _accounts = new Dictionary<string, string>
        {
            ["admin"] = "<admin-password>",
            ["melmenex"] = "<service-password>",
        };

        private string _username;
        private string _password;
        private ICommand _loginCommand;

        /// <summary>
        /// 设备
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title => Resources.Login + " " + Device.DeviceIp + " - " + Device.HostName;

        /// <summary>
        /// 表示用户名
        /// </summary>
        public string Username { get => _username; set => SetProperty(ref _username, value); }

        /// <summary>
        /// 表示密码
        /// </summary>
        public string Password { get => _password; set => SetProperty(ref _password, value); }

        public ICommand LoginCommand =>
            _loginCommand ?? (_loginCommand= new RelayCommand<LoginWindow>(loginWindow =>
            {
                var error = CheckLogin();
                if (error != null)
                {
                    MessageBoxHelper.ShowError(error);
                    return;
                }

                // A true DialogResult is what makes ShowDialog return true to the window's opener.
                loginWindow.DialogResult = true;
                loginWindow.Close();
            }));

        /// <summary>
        /// The message to show for the entered account, or null when it may log in.
        /// </summary>
        internal string CheckLogin()
        {
            // The checks run in order and the first failure wins: empty username, empty password,
            // unknown username, wrong password. For example, the user "guest" with any password
            // gets UsernameNotExist formatted with "guest".
            if (string.IsNullOrEmpty(Username))
            {
                return string.Format(Resources.EmptyInput, Resources.Username);
            }

            if (string.IsNullOrEmpty(Password))
            {
                return string.Format(Resources.EmptyInput, Resources.Password);
            }

            if (!_accounts.TryGetValue(Username, out var password))
            {
                return string.Format(Resources.UsernameNotExist, Username);
            }

            // The password must match exactly, and a null result means the login passes.
            return Password != password ? Resources.PasswordInputError : null;
        }
    }
}
