/*
 * View model for a device overview page. While the page is navigated to, it polls the current
 * device's CPU, memory and disk figures about once a second by its IP. The results feed chart
 * series, detail objects and per-section error and disabled flags. Its commands reboot or shut
 * down the device, restart the RTE service, or install the plugin service, reporting outcomes
 * through the device management service's NotifyDeviceControl. Polling is governed by _isRunning
 * and _loopGeneration, and Device is swapped for a fresh instance when a scan completes for the
 * same IP.
 */
using LiveCharts;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Disk;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Extensions;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    public class DeviceOverviewViewModel : ViewModelBase, INavigationAware, INavigationViewModelBase<IDevice>
    {
        #region Device

        private IDevice _device;

        public IDevice Device
        {
            get { return _device; }
            set { SetProperty(ref _device, value); }
        }

        #endregion

        #region Command

        #region RefreshCommand

        private ICommand _refreshCommand;

        public ICommand RefreshCommand
        {
            get
            {
                // The command is built on first access and cached. It does no polling itself; it
                // asks the management service to refresh whatever Device holds when it executes.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(() =>
                {
                    _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs<IDevice>(Device, DeviceControlAction.Refresh));
                }));
            }
        }

        #endregion

        #region RebootDeviceCommand

        private ICommand _rebootDeviceCommand;

        public ICommand RebootDeviceCommand
        {
            get
            {
                // The reboot request is awaited before the progress window opens, and the window
                // then waits on RebootCompletedAsync. DeviceRestarting is sent after the progress
                // call returns, and the poll's true or false result is not checked before sending
                // it.
                return _rebootDeviceCommand ?? (_rebootDeviceCommand = new RelayCommand<DependencyObject>(async (obj) =>
                {
                    // The command parameter is an element of the calling view, used to find its
                    // window as the progress window's owner; a null parameter gives a null owner.
                    var window = obj?.FindWindow();

                    await _systemService.RebootAsync(Device.DeviceIp);
                    var cancellationTokenSource = new CancellationTokenSource();
                    await ProgressHelper.ShowProgressRingWindow($"{Properties.Resources.Rebooting}...", RebootCompletedAsync(cancellationTokenSource.Token), cancellationTokenSource, window);
                    _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs<IDevice>(Device, DeviceControlAction.DeviceRestarting));
                }));
            }
        }

        /// <summary>
        /// Polls every 3 seconds until the RTE service status reports exists, success and running
        /// all true. A missing Response or any false flag means not ready yet, so error results
        /// just keep the loop going. Cancellation is checked only after each status call, so up to
        /// one delay plus one call can pass after cancelling before false is returned.
        /// </summary>
        private async Task<bool> RebootCompletedAsync(CancellationToken cancellationToken)
        {
            while (true)
            {
                await Task.Delay(3000);
                var result = await _systemService.GetRteServiceStatusAsync(Device.DeviceIp);
                if (cancellationToken.IsCancellationRequested)
                {
                    return false;
                }

                if ((result.Response?.IsExist ?? false) &&
                    (result.Response?.IsSuccess ?? false) &&
                    (result.Response?.IsRunning ?? false))
                {
                    break;
                }
            }

            return true;
        }

        #endregion

        #region ShutdownDeviceCommand

        private ICommand _shutdownDeviceCommand;

        public ICommand ShutdownDeviceCommand
        {
            get
            {
                return _shutdownDeviceCommand ?? (_shutdownDeviceCommand = new RelayCommand(async () =>
                {
                    await _systemService.ShutdownAsync(Device.DeviceIp);
                    _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs<IDevice>(Device, DeviceControlAction.DeviceDown));
                }));
            }
        }

        #endregion

        #region RebootRteCommand

        private ICommand _rebootRteCommand;

        public ICommand RebootRteCommand
        {
            get
            {
                return _rebootRteCommand ?? (_rebootRteCommand = new RelayCommand<DependencyObject>(async (obj) =>
                {
                    var window = obj?.FindWindow();

                    var result = await _systemService.RebootRteServiceAsync(Device.DeviceIp);
                    // Two failure paths are handled here: a call-level Error, and a response that
                    // is missing or not successful (IsSuccess != true covers a null Response).
                    // TrimEnd drops the trailing newline when the appended text is empty, e.g. a
                    // null Message leaves just the RteRebootFailed text.
                    if (result.Error != null)
                    {
                        MessageBoxHelper.ShowError((Properties.Resources.RteRebootFailed + "\n" + result?.Error).TrimEnd(), null);
                        return;
                    }
                    else if (result.Response?.IsSuccess != true)
                    {
                        MessageBoxHelper.ShowError((Properties.Resources.RteRebootFailed + "\n" + result.Response?.Message).TrimEnd(), null);
                        return;
                    }

                    var cancellationTokenSource = new CancellationTokenSource();
                    var ret = await ProgressHelper.ShowProgressRingWindow($"{Properties.Resources.Rebooting}...", GetRteServiceAsync(cancellationTokenSource.Token), cancellationTokenSource);
                    // A cancelled wait comes back with Response false and no Error, so the message
                    // then shows only the heading after trimming.
                    if (ret.Response == false)
                    {
                        MessageBoxHelper.ShowError((Properties.Resources.RteRebootFailed + "\n" + ret.Error).TrimEnd(), null);
                        return;
                    }

                    _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs<IDevice>(Device, DeviceControlAction.RTEReboot));
                }));
            }
        }

        /// <summary>
        /// Polls once a second but, unlike RebootCompletedAsync, gives up at the first call error
        /// or negative status instead of waiting it out. It loops again only while the service
        /// exists and succeeds but is not yet running.
        /// </summary>
        private async Task<RemoteCallResult<bool>> GetRteServiceAsync(CancellationToken cancellationToken)
        {
            while (true)
            {
                await Task.Delay(1000);

                var remoteCallResult = await _systemService.GetRteServiceStatusAsync(Device.DeviceIp);
                if (cancellationToken.IsCancellationRequested)
                {
                    return new RemoteCallResult<bool> { Response = false };
                }

                var result = remoteCallResult.Response;
                if (remoteCallResult.Error != null)
                {
                    return new RemoteCallResult<bool> { Error = remoteCallResult.Error };
                }
                else if (result == null || result.IsSuccess == false || result.IsExist == false)
                {
                    return new RemoteCallResult<bool> { Response = false, Error = result?.Message };
                }
                else if (result.IsRunning)
                {
                    return new RemoteCallResult<bool>() { Response = true };
                }
            }
        }

        #endregion

        #region InstallRtePluginServiceCommand

        private ICommand _installRtePluginServiceCommand;

        public ICommand InstallRtePluginServiceCommand
        {
            get
            {
                return _installRtePluginServiceCommand ?? (_installRtePluginServiceCommand = new RelayCommand<DependencyObject>((obj) =>
                {
                    // The dialog is prefilled from the last entries. A blank IP falls back to the
                    // device's IP and a blank port to 2224.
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

                    var dialogResult = window.ShowDialog();

                    // These are copied back before the dialog result is checked, so edits are
                    // remembered even when the dialog is cancelled.
                    _lastIP = viewModel.IP;
                    _lastPort = viewModel.Port;
                    _lastUsername = viewModel.Username;
                    _lastPassword = viewModel.Password;

                    // ShowDialog returns a nullable bool; only an explicit true counts as
                    // installed.
                    if (dialogResult == true)
                    {
                        _deviceManagementService.NotifyDeviceControl(new DeviceControlEventArgs<IDevice>(Device, DeviceControlAction.RtePluginServiceInstalled));
                    }
                }));
            }
        }

        #endregion

        #endregion

        #region Cpu

        /// <summary>
        /// Rolling load history holding the most recent 60 samples from the polling loop.
        /// </summary>
        public ChartValues<double> CpuUsageValues { get; }

        private CpuInfo _cpuInfo;

        public CpuInfo CpuInfo
        {
            get { return _cpuInfo; }
            set { SetProperty(ref _cpuInfo, value); }
        }

        private bool _cpudisabled;

        public bool CpuDisabled
        {
            get { return _cpudisabled; }
            set { SetProperty(ref _cpudisabled, value); }
        }

        private string _cpuError;

        public string CpuError
        {
            get { return _cpuError; }
            set { SetProperty(ref _cpuError, value); }
        }

        #endregion

        #region Memory

        public ChartValues<double> MemoryUsageValues { get; }

        private MemoryInfo _memoryInfo;

        public MemoryInfo MemoryInfo
        {
            get { return _memoryInfo; }
            set { SetProperty(ref _memoryInfo, value); }
        }

        private bool _memoryDisabled;

        public bool MemoryDisabled
        {
            get { return _memoryDisabled; }
            set { SetProperty(ref _memoryDisabled, value); }
        }

        private string _memoryError;

        public string MemoryError
        {
            get { return _memoryError; }
            set { SetProperty(ref _memoryError, value); }
        }

        #endregion

        #region Disk

        /// <summary>
        /// Each of these holds one element, seeded with 0 in the constructor so UpdateDiskInfoAsync
        /// can assign index 0 directly.
        /// </summary>
        public ChartValues<double> DiskUsedValues { get; }

        public ChartValues<double> DiskFreeValues { get; }

        private DiskInfo _diskInfo;

        public DiskInfo DiskInfo
        {
            get { return _diskInfo; }
            set { SetProperty(ref _diskInfo, value); }
        }

        private bool _diskDisabled;

        public bool DiskDisabled
        {
            get { return _diskDisabled; }
            set { SetProperty(ref _diskDisabled, value); }
        }

        private string _diskError;

        public string DiskError
        {
            get { return _diskError; }
            set { SetProperty(ref _diskError, value); }
        }

        #endregion

        /// <summary>
        /// Install dialog entries remembered across invocations for the lifetime of this view
        /// model; the port default matches the dialog's fallback.
        /// </summary>
        private string _lastIP = null;
        private string _lastPort = "2224";
        private string _lastUsername = null;
        private string _lastPassword = null;

        #region 构造函数

        public DeviceOverviewViewModel(IDeviceManagementService<IDevice> deviceManagementService,
            ISystemService systemService,
            ICpuService cpuService,
            IMemoryService memoryService,
            IDiskService diskService)
        {
            CpuUsageValues = new ChartValues<double>();
            MemoryUsageValues = new ChartValues<double>();
            DiskUsedValues = new ChartValues<double>() { 0 };
            DiskFreeValues = new ChartValues<double>() { 0 };

            _deviceManagementService = deviceManagementService;
            _systemService = systemService;
            _cpuService = cpuService;
            _memoryService = memoryService;
            _diskService = diskService;
        }

        #endregion

        #region 异步执行任务

        /// <summary>
        /// _isRunning asks the poll loop to continue. _loopGeneration identifies the newest loop so
        /// a superseded loop can tell it should exit.
        /// </summary>
        private bool _isRunning;
        private int _loopGeneration;
        private readonly IDeviceManagementService<IDevice> _deviceManagementService;
        private readonly ISystemService _systemService;
        private readonly ICpuService _cpuService;
        private readonly IMemoryService _memoryService;
        private readonly IDiskService _diskService;

        public async Task OnNavigatedToAsync()
        {
            // Starting through the dispatcher puts the loop on the UI thread. Its continuations
            // then resume there, so the chart collections and bound properties are changed on that
            // thread.
            await Application.Current?.Dispatcher.InvokeAsync(StartTask);
        }

        public async Task OnNavigatedFromAsync()
        {
            await Application.Current?.Dispatcher?.InvokeAsync(StopTask);
        }

        private void StartTask()
        {
            // Guards against a second concurrent loop when navigation into the page repeats.
            if (_isRunning)
            {
                return;
            }

            _isRunning = true;

            StartTaskLoopAsync();
        }

        private void StopTask()
        {
            // Only clears the flag; a running loop leaves after its current update and delay
            // finish.
            _isRunning = false;
        }

        private async void StartTaskLoopAsync()
        {
            // Example: loop A holds generation 1; StopTask then StartTask runs before A wakes,
            // making generation 2. A then sees 1 != 2 and exits, so only the new loop keeps
            // polling.
            var generation = ++_loopGeneration;
            while (_isRunning && generation == _loopGeneration)
            {
                try
                {
                    // The three requests run concurrently. An exception from any of them is
                    // discarded so polling carries on.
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
            // The error is overwritten on every poll. A null response marks the section disabled
            // and leaves the previous CpuInfo and chart history untouched.
            var result = await _cpuService.GetCpuInfoAsync(Device.DeviceIp);
            CpuError = result.Error;
            var cpuInfo = result.Response;
            CpuDisabled = cpuInfo == null;
            if (CpuDisabled)
            {
                return;
            }

            CpuUsageValues.Add(cpuInfo.Load);
            // Once a 61st sample arrives the oldest is dropped, keeping the count at 60.
            if (CpuUsageValues.Count > 60)
            {
                CpuUsageValues.RemoveAt(0);
            }

            CpuInfo = cpuInfo;
        }

        private async Task UpdateMemeryInfoAsync()
        {
            // Same flow as the CPU update: the error is overwritten each poll, and a null response
            // disables the section without touching earlier data.
            var result = await _memoryService.GetMemoryInfoAsync(Device.DeviceIp);
            MemoryError = result.Error;
            var memoryInfo = result.Response;
            MemoryDisabled = memoryInfo == null;
            if (MemoryDisabled)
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
            var result = await _diskService.GetDiskInfoAsync(Device.DeviceIp);
            DiskError = result.Error;
            var diskInfo = result.Response;
            DiskDisabled = diskInfo == null;
            if (DiskDisabled)
            {
                return;
            }

            // Free space is derived, not reported: a TotalSize of 100 with a UsageSize of 40 gives
            // used 40 and free 60.
            DiskUsedValues[0] = diskInfo.UsageSize;
            DiskFreeValues[0] = diskInfo.TotalSize - diskInfo.UsageSize;

            DiskInfo = diskInfo;
        }

        #endregion

        #region INavigationAware

        /// <summary>
        /// Subscribes to scan completion; each call should be matched by DetachEvents, or the
        /// handler is added again.
        /// </summary>
        public void AttachEvents()
        {
            _deviceManagementService.DeviceScanCompleted += DeviceManagementService_DeviceScanCompleted;
        }

        public void DetachEvents()
        {
            _deviceManagementService.DeviceScanCompleted -= DeviceManagementService_DeviceScanCompleted;
        }

        private void DeviceManagementService_DeviceScanCompleted(object sender, DeviceScanCompletedEventArgs<IDevice> e)
        {
            // Matching by IP ignores scans for other devices. Replacing Device also changes the
            // object whose IP later polls and commands use.
            if (e.Device.DeviceIp == Device.DeviceIp)
            {
                Device = e.Device;
            }
        }

        #endregion
    }
}
