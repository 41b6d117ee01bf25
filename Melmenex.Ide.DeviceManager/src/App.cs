/*
 * Starts the device manager: it loads plugins from the Plugins folder, gets the device management
 * service from them, shows the device scanning window, and ends the process when the plugins' main
 * window closes. Each request from the service to open a local device view goes to one window that
 * is created on first use, with one tab per device IP. When that window closes or loses its last
 * tab, it is hidden instead of destroyed, and the application's main window is restored.
 */
using Melmenex.Ide.PluginCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melmenex.Ide.DeviceManager.Views;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.ViewModels;
using Melmenex.Ide.DeviceManager.Models;
using Melmenex.Ide.SystemCore.UIManager.SE8010;
using Melmenex.Ide.TargetCore;
using IDeviceManagementService = Melmenex.Ide.SystemCore.UIManager.SE8010.IDeviceManagementService<Melmenex.Ide.TargetCore.IDevice>;

namespace Melmenex.Ide.DeviceManager
{
    public partial class App : Application
    {
        private IDeviceManagementService _deviceManagementService;
        /// <summary>
        /// Created on the first open request and kept afterwards, because the window cancels its
        /// own close, so this reference stays usable.
        /// </summary>
        private DeviceManagementWindow _deviceManagementWindow;
        private DeviceManagementWindowViewModel _deviceManagementViewModel;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // 初始化插件管理器
            PluginManager.Instance.Initialize("Plugins");
            // 获取设备管理服务
            if (!PluginManager.Instance.TryResolve(out _deviceManagementService))
            {
                MessageBox.Show(Melmenex.Ide.DeviceManager.Properties.Resources.NotLoadAddons, Melmenex.Ide.DeviceManager.Properties.Resources.TargetManager, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // Ends the process here, so the code below never runs with a null service.
                Environment.Exit(0);
            }
            // 订阅打开界面的事件
            _deviceManagementService.OpenLocalDeviceManagementView += DeviceManagementService_OpenLocalDeviceManagementView;


            // 显示设备扫描窗口
            _deviceManagementService.ShowDeviceScanningWindow(null);
            // The device window only ever hides, so the process is ended explicitly when this
            // window closes.
            PluginManager.Instance.Resolve<Core.IDeviceManagementService<IDevice>>().GetMainWindow().Closed += (s, _) =>
            {
                Environment.Exit(0);
            };
        }

        private void DeviceManagementService_OpenLocalDeviceManagementView(object sender, OpenLocalDeviceManagementViewEventArgs<IDevice> e)
        {
            if(_deviceManagementWindow == null)
            {
                // 创建本地设备管理窗口
                _deviceManagementWindow = new DeviceManagementWindow();
                _deviceManagementWindow.Closing += DeviceManagementWindow_Closing;
                _deviceManagementViewModel = new DeviceManagementWindowViewModel();
                _deviceManagementWindow.DataContext = _deviceManagementViewModel;
                _deviceManagementViewModel.TabItems.CollectionChanged += TabItems_CollectionChanged;
            }

            // Tabs are keyed by DeviceIp, so a second request for the same IP selects the existing
            // tab instead of adding another view.
            var tabItem = _deviceManagementViewModel.TabItems.FirstOrDefault(item => item.Content.Device.DeviceIp == e.Device.DeviceIp);
            if (tabItem == null)
            {
                // 创建新的本地设备管理界面
                var deviceManagementView = _deviceManagementService.GetDeviceManagementView();
                deviceManagementView.Device = e.Device;
                tabItem = new TabItemData() { Header = $"{e.Device.DeviceIp} - {e.Device.HostName}", Content = deviceManagementView };
                _deviceManagementViewModel.TabItems.Add(tabItem);
            }

            // 显示已有的界面
            if(_deviceManagementWindow.WindowState == WindowState.Minimized)
            {
                _deviceManagementWindow.WindowState = WindowState.Normal;
            }
            _deviceManagementWindow.Show();
            _deviceManagementWindow.Activate();
            // Selecting after Show makes the requested device's tab the visible one, even when
            // that tab already existed.
            _deviceManagementViewModel.SelectedItem = tabItem;
        }

        private void DeviceManagementWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close attempt of the device window, including attempts the user
            // cancels in its confirmation box.
            var mainWindow = MainWindow;
            if(mainWindow == null)
            {
                return;
            }
            // 显示扫描窗口
            if (mainWindow.WindowState == WindowState.Minimized)
            {
                mainWindow.WindowState = WindowState.Normal;
            }
            mainWindow.Activate();
            mainWindow.Show();
        }

        // 当界面中没有 TabItem 时隐藏界面
        private void TabItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The sender is the tab collection itself, so the window hides as soon as the last tab
            // is removed, for example by Clear in the window's OnClosing.
            if (!(sender is IEnumerable<object>) || !((sender as IEnumerable<object>).Any()))
            {
                _deviceManagementWindow.Hide();
            }
        }
    }
}
