/*
 * Package installation window; the Escape key closes it.
 */
using Melmenex.Ide.DeviceManager.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.Wpf.Views
{
    /// <summary>
    /// PackageInstallationWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PackageInstallationWindow : FluentWindow
    {
        public PackageInstallationWindow(PackageInstallationViewModel viewModel)
        {
            // The DataContext is assigned before InitializeComponent, so bindings created while
            // the XAML loads already see the view model.
            DataContext = viewModel;
            InitializeComponent();

            // Uses PreviewKeyDown so Escape is seen at the window before focused child controls
            // can handle it.
            PreviewKeyDown += PackageInstallationWindow_PreviewKeyDown;
        }

        private void PackageInstallationWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
