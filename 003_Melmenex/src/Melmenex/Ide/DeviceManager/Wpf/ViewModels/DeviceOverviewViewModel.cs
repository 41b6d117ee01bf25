/*
 * Drives the device overview page for one device. While the page is shown, it polls CPU, memory
 * and disk information for Device's IP about once a second and feeds the chart collections. It
 * also offers commands to rescan, reboot, shut down, restart the RTE service and install the
 * plugin service; each of these ends by sending a DeviceControlAction to the device management
 * service. Navigating to and from the page starts and stops the polling loop on the UI dispatcher,
 * and a version counter keeps more than one loop from running. A scan-completed event replaces
 * Device when the scanned IP matches.
 */
using LiveCharts;
using LiveCharts.Defaults;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi.System;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Disk;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory;
using Melmenex.Ide.DeviceManager.Properties;
using Melmenex.Ide.DeviceManager.Wpf.Helpers;
using Melmenex.Ide.DeviceManager.Wpf.Models;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Extensions;
using melmenex.acpsharp.acp;
using System;
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    public class DeviceOverviewViewModel : ViewModelBase, INavigationAware, INavigationViewModelBase
    {
        #region 变量

        /// <summary>
        /// These four fields hold the values last entered in the package installation dialog, so
        /// reopening it is prefilled. They live as long as this view model instance.
        /// </summary>
        private string _lastIP;
        /// <summary>
        /// Port 2224 is the default here, and the install command falls back to the same value when
        /// the entered port is blank.
        /// </summary>
        private string _lastPort = "2224";
        private string _lastUsername;
        private string _lastPassword;
        /// <summary>
        /// StartTask sets this flag and StopTask clears it; the polling loop reads it before each
        /// iteration.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// StartTaskLoopAsync increments this on every start. An older loop exits once it sees a
        /// newer version, so a quick stop and restart during the old loop's delay leaves only the
        /// new loop running.
        /// </summary>
        private int _loopVersion;
        
        private readonly IDeviceManagementService _deviceManagementService;
        private readonly ISystemService _systemService;

        private IDevice _device;
        private ICommand _refreshCommand;
        private ICommand _rebootDeviceCommand;
        private ICommand _shutdownDeviceCommand;
        private ICommand _rebootRteCommand;
        private ICommand _installRtePluginServiceCommand;

        private readonly ICpuService _cpuService;
       
        private readonly IMemoryService _memoryService;

        private readonly IDiskService _diskService;

        #endregion

        #region 属性

        public IDevice Device
        {
            get => _device;
            set => SetProperty(ref _device, value);
        }
        
        /// <summary>
        /// Refresh only asks the management service to scan. Device is then updated through
        /// DeviceManagementService_DeviceScanCompleted.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(() =>_deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs(Device, DeviceControlAction.Scan))));

        public ICommand RebootDeviceCommand => _rebootDeviceCommand ?? (_rebootDeviceCommand = new RelayCommand<DependencyObject>(
            async obj =>
            {
                // The window is looked up before the awaits so it can own the progress window; a
                // null parameter gives a null owner.
                var window = obj?.FindWindow();
                await _systemService.RebootAsync(Device.DeviceIp);
                var cancellationTokenSource = new CancellationTokenSource();
                // The same token source is handed to the progress helper, and nothing else here
                // cancels it, so that is the only way to stop the ping wait early.
                await ProgressHelper.ShowProgressRingWindow(Properties.Resources.Rebooting + "...", RebootCompletedAsync(Device.DeviceIp, cancellationTokenSource.Token), cancellationTokenSource, window);
                // The RemoveDevice notice is sent once the wait ends, whatever
                // RebootCompletedAsync returned.
                _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs(Device, DeviceControlAction.RemoveDevice));
            }));

        /// <summary>
        /// Waits 3 s, then pings with a 1000 ms timeout over and over until one reply succeeds. It
        /// returns false on cancellation or a PingException. Cancellation is only checked after
        /// each ping returns, and the initial delay takes no token.
        /// </summary>
        static async Task<bool> RebootCompletedAsync(string ipAddress, CancellationToken cancellationToken)
        {
            try
            {
                // Without this pause, the first ping could reach the device before it goes down
                // and report the reboot as finished at once.
                await Task.Delay(3000);
                using var ping = new Ping();
                PingReply reply;
                do
                {
                    reply = await ping.SendPingAsync(ipAddress, 1000);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                } while (reply.Status != IPStatus.Success);

                return true;
            }
            catch (PingException)
            {
                return false;
            }
        }

        /// <summary>
        /// Shutdown has no progress wait: the Shutdown action is sent as soon as the request
        /// completes.
        /// </summary>
        public ICommand ShutdownDeviceCommand => _shutdownDeviceCommand ?? (_shutdownDeviceCommand = new RelayCommand(async () =>
        {
            await _systemService.ShutdownAsync(Device.DeviceIp);
            _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs(Device, DeviceControlAction.Shutdown));
        }));

        public ICommand RebootRteCommand => _rebootRteCommand ?? (_rebootRteCommand = new RelayCommand<DependencyObject>(
            async obj =>
            {
                var window = obj?.FindWindow();
                var result = await _systemService.RebootRteServiceAsync(Device.DeviceIp);
                // A null result and a result with IsSuccess false both count as failure.
                if (result?.IsSuccess != true)
                {
                    // When Message is null or empty, TrimEnd drops the trailing newline, so only
                    // the failure text is shown.
                    MessageBoxHelper.ShowError($"{Properties.Resources.RteRebootFailed}\n{result?.Message}".TrimEnd(), window);
                    return;
                }

                var cancellationTokenSource = new CancellationTokenSource();
                // A false result, for example because the service vanished or the wait was
                // cancelled, shows the failure message and skips the reconnect.
                if (!await ProgressHelper.ShowProgressRingWindow(Properties.Resources.Rebooting + "...", GetRteServiceAsync(cancellationTokenSource.Token), cancellationTokenSource, window))
                {
                    MessageBoxHelper.ShowError(Properties.Resources.RteRebootFailed, window);
                    return;
                }

                // Reconnect is sent only after the service reports that it is running.
                _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs(Device, DeviceControlAction.Reconnect));
            }
        ));

        /// <summary>
        /// Waits 1 s, then queries the RTE service status with no pause between queries until
        /// IsRunning is true. It returns false on cancellation, on a null or failed query, or when
        /// the service does not exist.
        /// </summary>
        private async Task<bool> GetRteServiceAsync(CancellationToken cancellationToken)
        {
            await Task.Delay(1000);
            ISystemSearchResult result;
            do
            {
                result = await _systemService.GetRteServiceStatus(Device.DeviceIp);
                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }
                // A missing service or a failed query ends the wait at once rather than polling
                // on.
                if (result == null || !result.IsSuccess || !result.IsExist)
                {
                    return false;
                }
            } while (!result.IsRunning);

            return true;
        }

        public ICommand InstallRtePluginServiceCommand => _installRtePluginServiceCommand ?? (_installRtePluginServiceCommand = new RelayCommand<DependencyObject>(
            obj =>
            {
                // Installs the plugin server package. IP falls back to Device's IP and Port to
                // 2224 when nothing usable was entered before.
                var viewModel = new PackageInstallationViewModel()
                {
                    ServiceName = "pluginserver",
                    PackageName = "pluginserver",
                    IP = string.IsNullOrWhiteSpace(_lastIP) ? Device.DeviceIp : _lastIP,
                    Port = string.IsNullOrWhiteSpace(_lastPort) ? "2224" : _lastPort,
                    Username = _lastUsername,
                    Password = _lastPassword
                };
                var window = new PackageInstallationWindow(viewModel)
                {
                    Owner = obj?.FindWindow()
                };

                // ShowDialog blocks until the window closes and returns bool?. The entered values
                // are copied back even when the dialog was cancelled.
                var result = window.ShowDialog();
                _lastIP = viewModel.IP;
                _lastPort = viewModel.Port;
                _lastUsername = viewModel.Username;
                _lastPassword = viewModel.Password;
                // Only a true result, meaning an accepted dialog, opens the device management
                // view.
                if (result == true)
                {
                    _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs(Device, DeviceControlAction.OpenDeviceManageView));
                }
            }
        ));
        
        /// <summary>
        /// A rolling window of at most 60 CPU load samples, one added per loop iteration.
        /// </summary>
        public ChartValues<double> CpuUsageValues { get; }

        public ICpuInfo CpuInfo
        {
            get => _cpuInfo;
            set => SetProperty(ref _cpuInfo, value);
        }

        private ICpuInfo _cpuInfo;

        /// <summary>
        /// True when the last CPU query returned null. CpuInfo and the chart keep their previous
        /// values.
        /// </summary>
        public bool CpuDisabled
        {
            get => _cpudisabled;
            set => SetProperty(ref _cpudisabled, value);
        }

        private bool _cpudisabled;

        public ChartValues<double> MemoryUsageValues { get; }

        public IMemoryInfo MemoryInfo
        {
            get => _memoryInfo;
            set => SetProperty(ref _memoryInfo, value);
        }

        private IMemoryInfo _memoryInfo;

        public bool MemoryDisabled
        {
            get => _memoryDisabled;
            set => SetProperty(ref _memoryDisabled, value);
        }

        private bool _memoryDisabled;

        /// <summary>
        /// The disk collections each hold one element that is updated in place as a used/free pair.
        /// They start with 0 so that index 0 exists for the first update.
        /// </summary>
        public ChartValues<double> DiskUsedValues { get; } = new ChartValues<double> { 0 };

        public ChartValues<double> DiskFreeValues { get; } = new ChartValues<double> { 0 };
        
        public IDiskInfo DiskInfo
        {
            get => _diskInfo;
            set => SetProperty(ref _diskInfo, value);
        }

        private IDiskInfo _diskInfo;

        public bool DiskDisabled
        {
            get => _diskDisabled;
            set => SetProperty(ref _diskDisabled, value);
        }

        private bool _diskDisabled;

        #endregion

        #region 构造方法

        public DeviceOverviewViewModel(IDeviceManagementService deviceManagementService, ISystemService systemService, ICpuService cpuService, IMemoryService memoryService, IDiskService diskService)
        {
            CpuUsageValues = new ChartValues<double>();
            MemoryUsageValues = new ChartValues<double>();

            _deviceManagementService = deviceManagementService;
            _systemService = systemService;
            _cpuService = cpuService;
            _memoryService = memoryService;
            _diskService = diskService;
        }

        #endregion

        #region INavigationAware

        public async Task OnNavigatedToAsync()
        {
            // StartTask runs on the UI dispatcher, so the loop flags and the chart collections are
            // only touched from that thread.
            await Application.Current?.Dispatcher.InvokeAsync(StartTask);
        }

        public async Task OnNavigatedFromAsync()
        {
            await Application.Current?.Dispatcher?.InvokeAsync(StopTask);
        }

        #endregion

        #region 任务方法

        private void StartTask()
        {
            // A second navigation while the loop is running does not start another loop.
            if (_isRunning)
            {
                return;
            }
            
            _isRunning = true;
            // The loop is fire-and-forget async void; StartTask returns once the loop reaches its
            // first await.
            StartTaskLoopAsync();
        }

        private void StopTask()
        {
            _isRunning = false;
        }

        /// <summary>
        /// Each iteration runs the three queries concurrently, then waits 1 s. Any exception is
        /// swallowed; because the delay sits after WhenAll in the same try block, a throwing query
        /// makes the next iteration start immediately.
        /// </summary>
        private async void StartTaskLoopAsync()
        {
            var version = ++_loopVersion;
            while (_isRunning && version == _loopVersion)
            {
                try
                {
                    await Task.WhenAll(UpdateCpuInfoAsync(), UpdateMemeryInfoAsync(), UpdateDiskInfoAsync());
                    await Task.Delay(1000);
                }
                catch (Exception)
                {
                }
            }
        }

        private async Task UpdateCpuInfoAsync()
        {
            var cpuInfo = await _cpuService.GetCpuInfoAsync(Device.DeviceIp);
            // The assignment sets CpuDisabled to whether the result is null and then tests it:
            // null gives true and returns, any other result gives false.
            if (CpuDisabled = cpuInfo == null)
            {
                return;
            }
            CpuUsageValues.Add(cpuInfo.Load);
            // Once the 61st sample is added, the oldest one is dropped, keeping 60.
            if (CpuUsageValues.Count > 60)
            {
                CpuUsageValues.RemoveAt(0);
            }
            CpuInfo = cpuInfo;
        }

        private async Task UpdateMemeryInfoAsync()
        {
            var memoryInfo = await _memoryService.GetMemoryInfoAsync(Device.DeviceIp);
            if (MemoryDisabled = memoryInfo == null)
            {
                return;
            }
            MemoryUsageValues.Add(memoryInfo.Load);
            if (MemoryUsageValues.Count > 60)
            {
                MemoryUsageValues.RemoveAt(0);
            }
            MemoryInfo = memoryInfo;
        }

        private async Task UpdateDiskInfoAsync()
        {
            var diskInfo = await _diskService.GetDiskInfoAsync(Device.DeviceIp);
            if (DiskDisabled = diskInfo == null)
            {
                return;
            }
            // Free space is derived as TotalSize minus UsageSize, for example 64 and 20 give 44 in
            // the service's units.
            DiskUsedValues[0] = diskInfo.UsageSize;
            DiskFreeValues[0] = diskInfo.TotalSize - diskInfo.UsageSize;
            DiskInfo = diskInfo;
        }

        #endregion

        #region 关联事件

        /// <summary>
        /// AttachEvents and DetachEvents must be called in pairs; the handler stays subscribed
        /// until DetachEvents runs.
        /// </summary>
        public void AttachEvents()
        {
            _deviceManagementService.DeviceScanCompleted += DeviceManagementService_DeviceScanCompleted;
        }

        public void DetachEvents()
        {
            _deviceManagementService.DeviceScanCompleted -= DeviceManagementService_DeviceScanCompleted;
        }

        private void DeviceManagementService_DeviceScanCompleted(object sender, DeviceScanCompletedEventArgs e)
        {
            // Devices are matched by IP. Replacing Device with the scanned instance raises a
            // property change, so bound details refresh.
            if (e.Device.DeviceIp == Device.DeviceIp)
            {
                Device = e.Device;
            }
        }

        #endregion
    }
}
