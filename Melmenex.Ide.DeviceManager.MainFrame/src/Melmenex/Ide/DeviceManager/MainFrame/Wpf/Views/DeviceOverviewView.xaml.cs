/*
 * Device overview page that ties its view model's event subscriptions to its own lifetime. Loaded
 * attaches and Unloaded detaches them, so handlers run only while the page is displayed.
 */
using System.Windows;
using System.Windows.Controls;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views
{
    /// <summary>
    /// DeviceOverviewView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceOverviewView : UserControl, INavigableView<DeviceOverviewViewModel>
    {
        public DeviceOverviewView(DeviceOverviewViewModel viewModel)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();

            Loaded += DeviceOverviewView_Loaded;
            Unloaded += DeviceOverviewView_Unloaded;
        }

        /// <summary>
        /// Exposed so a navigation host can reach the view model, for example to set the device.
        /// </summary>
        public DeviceOverviewViewModel ViewModel { get; }

        private void DeviceOverviewView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded and Unloaded can each fire several times as the page is navigated away from
            // and back to. They always run in pairs.
            ViewModel.AttachEvents();
        }

        private void DeviceOverviewView_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.DetachEvents();
        }
    }
}
