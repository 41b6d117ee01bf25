/*
 * Registers the main frame's types with the plugin container when the plugin loads: one device
 * management service object under three lookup types, the overview's data services, the overview
 * page, and the windows and views with their lifetimes.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Disk;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Pages;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Services;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Services;
using Melmenex.Ide.SystemCore.UIManager.SE8010;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.DeviceManager.MainFrame
{
    public class PluginEntry : IPluginEntry
    {
        public void Initialize(IPluginManager pluginManager)
        {
            // One service under each name its callers resolve it by.
            var deviceManagementService = new DeviceManagementService();
            // MainWindow's constructor asks for the concrete DeviceManagementService, so the same
            // object is registered under its own type too.
            pluginManager.Register(deviceManagementService);
            // App resolves this interface to reach the scanning window through GetMainWindow and
            // ends the process when that window closes.
            pluginManager.Register<Core.IDeviceManagementService<IDevice>>(deviceManagementService);
            // App's startup TryResolves this interface and exits if it is missing, so this
            // registration is what lets the application start.
            pluginManager.Register<SystemCore.UIManager.SE8010.IDeviceManagementService<IDevice>>(deviceManagementService);
            // The overview's services (one each), which its view model is given.
            pluginManager.Register<ICpuService, CpuService>();
            pluginManager.Register<IMemoryService, MemoryService>();
            pluginManager.Register<IDiskService, DiskService>();
            pluginManager.Register<ISystemService, SystemService>();
            // Pages are registered by name, so ResolveAll lists every one.
            pluginManager.Register<IDeviceManagementPage, DeviceOverviewPage>(nameof(DeviceOverviewPage));
            // The scanning window is one; each management tab gets its own view and navigation.
            pluginManager.Register<MainWindow>().AsSingleton();
            // MainWindow resolves this view on load and again on each visibility change; only a
            // singleton makes both calls return the shown instance.
            pluginManager.Register<DeviceScanningView>().AsSingleton();
            pluginManager.Register<DeviceScanningViewModel>().AsSingleton();
            // A fresh view on each resolve, so tabs for different devices never share one view and
            // its Device.
            pluginManager.Register<IDeviceManagementView<IDevice>, DeviceManagementView>().AsMultiInstance();
            pluginManager.Register<INavigationService, NavigationService>().AsMultiInstance();
            pluginManager.Register<INavigationViewPageProvider, NavigationViewPageProvider>();
        }
    }
}
