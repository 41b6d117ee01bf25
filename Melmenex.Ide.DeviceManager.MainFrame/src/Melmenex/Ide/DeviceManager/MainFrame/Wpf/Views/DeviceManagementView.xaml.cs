/*
 * Hosts the navigation frame for one device. It registers RootNavigation with the navigation
 * service and gives the current Device to each page it navigates to, when that page's view model
 * matches. On each load it attaches the view model's events and detaches them on unload. Only the
 * first load navigates to the overview page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Models;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Services;
using Melmenex.Ide.SystemCore.UIManager.SE8010;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views
{
    /// <summary>
    /// DeviceManagementView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceManagementView : UserControl, IDeviceManagementView<IDevice>
    {
        /// <summary>
        /// Keeps later loads from resetting the page the user navigated to.
        /// </summary>
        private bool _isInitialized;

        public DeviceManagementView(DeviceManagementViewModel viewModel, INavigationService navigationService)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();

            navigationService.SetNavigationControl(RootNavigation);

            RootNavigation.Navigated += RootNavigation_Navigated;

            Loaded += DeviceManagementView_Loaded;
            Unloaded += DeviceManagementView_Unloaded;
        }

        internal DeviceManagementViewModel ViewModel { get; }
        /// <summary>
        /// No state of its own: it reads and writes the view model's Device, which must be set
        /// before Loaded because AttachEvents uses Device.DeviceIp.
        /// </summary>
        public IDevice Device
        {
            get => ViewModel.Device;
            set => ViewModel.Device = value;
        }

        private void RootNavigation_Navigated(NavigationView sender, NavigatedEventArgs args)
        {
            if (args.Page is INavigableView<INavigationViewModelBase<IDevice>> navigableView)
            {
                // Pushes the device into each page as it is shown.
                navigableView.ViewModel.Device = Device;
            }
        }

        private void DeviceManagementView_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every load and pairs with DetachEvents on unload, so subscriptions exist
            // only while the view is in the tree.
            ViewModel.AttachEvents();
            if (!_isInitialized)
            {
                RootNavigation.Navigate(typeof(DeviceOverviewView), null);
                _isInitialized = true;
            }
        }

        private void DeviceManagementView_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.DetachEvents();
        }
    }
}
