/*
 * Login window bound to a LoginViewModel; it copies the password into the view model on every
 * change.
 */
using Melmenex.Ide.DeviceManager.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.DeviceManager.Wpf.Views
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : FluentWindow
    {
        public LoginWindow(LoginViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// Assumes DataContext is the LoginViewModel set in the constructor.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            (DataContext as LoginViewModel).Password = (sender as Melmenex.Ide.Resources.Controls.PasswordBox).Password;
        }
    }
}
