/*
 * Login window that hands the password to its view model by hand, because PasswordBox.Password is
 * not a dependency property and cannot be bound.
 */
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;
using System.Windows;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : FluentWindow
    {
        public LoginWindow(LoginViewModel viewModel)
        {
            InitializeComponent();

            this.DataContext = viewModel; 
        }

        /// <summary>
        /// Runs on every change, so the view model always holds the current text.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            (DataContext as LoginViewModel).Password = (sender as PasswordBox).Password;
        }
    }
}
