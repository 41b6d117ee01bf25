/*
 * Package installation window that closes on Escape.
 */
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views
{
    /// <summary>
    /// PackageInstallationWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PackageInstallationWindow : FluentWindow
    {
        public PackageInstallationWindow(PackageInstallationViewModel viewModel) : base()
        {
            // Set before InitializeComponent, so bindings created from the markup find the view
            // model from the start.
            DataContext = viewModel;
            InitializeComponent();

            // PreviewKeyDown tunnels down from the window, so Escape is seen before the focused
            // control can handle it.
            this.PreviewKeyDown += PackageInstallationWindow_PreviewKeyDown;
        }

        private void PackageInstallationWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
