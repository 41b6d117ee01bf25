/*
 * Drives the device-scanning window. It scans for devices with a timeout, keeps the results sorted
 * by IP, lets the user add a device by typing its IP, and from a device opens a login-gated
 * management view, the device's web page or a package installation dialog. The target service does
 * the scanning. Each reported device is passed to the window's dispatcher, announced through the
 * device management service, wrapped in a DeviceViewModel and inserted in IP order. Device view
 * models hold client pool subscriptions, so rescans, removals and window closing dispose them.
 * DummyDevice gives a typed-in IP a device object that compares by IP.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melmenex.Ide.DeviceManager.MainFrame.Properties;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.SystemCore.UIManager.SE8010;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Common;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    using Resources = Melmenex.Ide.DeviceManager.MainFrame.Properties.Resources;

    public class DeviceScanningViewModel : ViewModelBase
    {
        /// <summary>
        /// These fields keep what was entered in the package installation dialog, so the next
        /// opening is prefilled. The port starts at 2224, and a blank port falls back to the same
        /// value when the dialog is built.
        /// </summary>
        private string _lastIP;
        private string _lastPort = "2224";
        private string _lastUsername;
        private string _lastPassword;

        private readonly MainWindow _mainWindow;
        private readonly ITargetService _targetService;
        private readonly Services.DeviceManagementService _deviceManagementService;

        private ObservableCollection<DeviceViewModel> _devices = new ObservableCollection<DeviceViewModel>();
        private bool _isScanning;
        private string _scanButtonToolTip;
        private DeviceViewModel _selectedItem;
        private ICommand _scanCommand;
        private ICommand _OKCommand;
        private ICommand _localManageCommand;
        private ICommand _webManageCommand;
        private ICommand _openPackageInstallationWindowCommand;
        private string _newDeviceIp;
        private ICommand _addDeviceCommand;
        /// <summary>
        /// Scan timeout in seconds. ScanCommand multiplies it by 1000, so the default of 5 cancels
        /// a scan after 5000 ms.
        /// </summary>
        private int _connectionTimeout = 5;
        private bool _isValidConnectionTimeout = true;
        /// <summary>
        /// Source for the scan in progress. It is null until the first scan and replaced by each
        /// new one. It is cancelled by its timer, by a second ScanCommand press or by closing the
        /// window.
        /// </summary>
        private System.Threading.CancellationTokenSource cancellationTokenSource;

        public DeviceScanningViewModel(MainWindow mainWindow, ITargetService targetService, Services.DeviceManagementService deviceManagementService)
        {
            _mainWindow = mainWindow;
            // On close, the running scan is cancelled and each device view model detaches from its
            // client pool entry before the pool itself is disposed. The view models find their
            // entries through the pool, so the pool must outlive that loop.
            mainWindow.Closed += (s, e) =>
            {
                cancellationTokenSource?.Cancel();

                foreach (var item in Devices)
                {
                    item.Dispose();
                }

                ((IDisposable)PluginManager.Instance.Resolve<IClientPool>()).Dispose();
            };

            _targetService = targetService;
            _deviceManagementService = deviceManagementService;

            // The handler disposes devices that are removed one by one. Clear raises Reset
            // instead, which the handler ignores.
            Devices.CollectionChanged += Devices_CollectionChanged;

            // Re-raising ScanButtonText makes the binding reread the resource text after a
            // language switch.
            deviceManagementService.LanguageChanged += (s, e) => OnPropertyChanged(nameof(ScanButtonText));
        }

        /// <summary>
        /// 表示超时时间是否有效
        /// </summary>
        internal bool IsValidConnectionTimeout { get => _isValidConnectionTimeout; set { if (SetProperty(ref _isValidConnectionTimeout, value)) { (ScanCommand as IRelayCommand).NotifyCanExecuteChanged(); } } }


        /// <summary>
        /// 表示正式扫描中
        /// </summary>
        public bool IsScanning { get => _isScanning; set { if (SetProperty(ref _isScanning, value)) { OnPropertyChanged(nameof(ScanButtonText)); (ScanCommand as IRelayCommand).NotifyCanExecuteChanged(); } } }

        /// <summary>
        /// 正式扫描按钮文本
        /// </summary>
        public string ScanButtonText => IsScanning ? Resources.Scanning : Resources.Scan;

        /// <summary>
        /// 正式扫描按钮的提示文本
        /// </summary>
        public string ScanButtonToolTip { get => _scanButtonToolTip; set => SetProperty(ref _scanButtonToolTip, value); }

        /// <summary>
        /// 设备集合
        /// </summary>
        public ObservableCollection<DeviceViewModel> Devices { get => _devices; set => SetProperty(ref _devices, value); }

        /// <summary>
        /// 表示选中项
        /// </summary>
        public DeviceViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    (OKCommand as IRelayCommand).NotifyCanExecuteChanged();
                }
            }
        }

        public int ConnectionTimeout { get => _connectionTimeout; set => SetProperty(ref _connectionTimeout, value); }

        /// <summary>
        /// The can-execute test checks only IsValidConnectionTimeout. The button therefore stays
        /// enabled during a scan, and a second press cancels that scan instead of starting another.
        /// </summary>
        public ICommand ScanCommand =>
            _scanCommand ?? (_scanCommand = new RelayCommand(async () =>
            {
                if (IsScanning)
                {
                    cancellationTokenSource?.Cancel();
                    return;
                }

                ScanButtonToolTip = Resources.ScanButtonTip;
                IsScanning = true;

                try
                {
                    // Clear on an ObservableCollection raises Reset without OldItems, so
                    // Devices_CollectionChanged would not dispose these. They are disposed here
                    // first to drop their client pool subscriptions.
                    foreach (var item in Devices)
                    {
                        item.Dispose();
                    }

                    Devices.Clear();

                    cancellationTokenSource = new CancellationTokenSource();
                    // The timer bounds the whole scan; for example, a ConnectionTimeout of 5
                    // cancels the token after 5000 ms unless a second press cancels it earlier.
                    cancellationTokenSource.CancelAfter(ConnectionTimeout * 1000);

                    // The previous selection's IP is captured before the list is emptied, so the
                    // same device can be reselected when the scan finds it again.
                    var ip = SelectedItem?.Device.DeviceIp;
                    await _targetService.ScanDevicesAsync(device =>
                    {
                        // Results are applied through the window's dispatcher, so the collection
                        // and the selection change on that dispatcher's thread.
                        _mainWindow.Dispatcher.Invoke(() =>
                        {
                            _deviceManagementService.NotifyDeviceScanCompleted(new DeviceScanCompletedEventArgs<IDevice>(device));

                            var deviceVM = new DeviceViewModel(device);
                            InsertByIpOrder(Devices, deviceVM);

                            // A device with the remembered IP takes the selection. Otherwise
                            // whatever SelectedItem holds is kept, and when it is null the first
                            // device reported becomes selected.
                            if (!string.IsNullOrWhiteSpace(ip) && deviceVM.Device.DeviceIp == ip)
                            {
                                SelectedItem = deviceVM;
                            }
                            else
                            {
                                SelectedItem = SelectedItem ?? deviceVM;
                            }
                        });
                    }, cancellationTokenSource.Token);
                }
                finally
                {
                    // Runs whether the scan finishes, is cancelled or throws, so the tooltip and
                    // button text return to their idle state.
                    ScanButtonToolTip = null;
                    IsScanning = false;
                }
            }, () => IsValidConnectionTimeout));

        public ICommand OKCommand =>
            _OKCommand ?? (_OKCommand = new RelayCommand(() =>
            {
                // The selected device from the view model that the plugin manager resolves becomes
                // the window's Device before the window closes. The can-execute test keeps this
                // disabled while nothing is selected.
                _mainWindow.Device = PluginManager.Instance.Resolve<DeviceScanningViewModel>().SelectedItem?.Device;
                _mainWindow.Close();
            }, () => SelectedItem != null));

        public ICommand LocalManageCommand =>
            _localManageCommand ?? (_localManageCommand = new RelayCommand<IDevice>(device =>
            {
                // The device's management tab opens only after a login for that device.
                var loginWindow = new LoginWindow(new LoginViewModel { Device = device }) { Owner = _mainWindow };
                // LoginCommand sets DialogResult to true after CheckLogin passes, which makes
                // ShowDialog return true here. Any other result leaves the management view
                // unopened.
                if (loginWindow.ShowDialog() == true)
                {
                    _deviceManagementService.NotifyOpenLocalDeviceManagementView(new OpenLocalDeviceManagementViewEventArgs<IDevice>(device));
                }
            }));

        public ICommand WebManageCommand =>
            _webManageCommand ?? (_webManageCommand = new RelayCommand<IDevice>(device =>
            {
                // UseShellExecute lets the system open the URL with its default handler. The page
                // is the device's IP on port 8010 at the /login path.
                Process.Start(new ProcessStartInfo("http://" + device.DeviceIp + ":8010/login") { UseShellExecute = true });
            }));

        public ICommand OpenPackageInstallationWindowCommand =>
            _openPackageInstallationWindowCommand ?? (_openPackageInstallationWindowCommand = new RelayCommand(() =>
            {
                // Connection fields are prefilled from the previous dialog's values, with a blank
                // port replaced by 2224.
                var viewModel = new PackageInstallationViewModel
                {
                    ServiceName = "acp",
                    PackageName = "libacp",
                    Shared = true,
                    Precommand = @"rm -rf /usr/local/lib/liblibacp.so",
                    IP = _lastIP,
                    Port = string.IsNullOrWhiteSpace(_lastPort) ? "2224" : _lastPort,
                    Username = _lastUsername,
                    Password = _lastPassword
                };

                var window = new PackageInstallationWindow(viewModel)
                {
                    Owner = _mainWindow
                };

                // The entered values are saved whatever the dialog result, so a cancelled dialog
                // still keeps the user's input for the next opening.
                var result = window.ShowDialog();
                _lastIP = viewModel.IP;
                _lastPort = viewModel.Port;
                _lastUsername = viewModel.Username;
                _lastPassword = viewModel.Password;

                if (result == true)
                {
                    // A successful installation starts a scan. If a scan is already running, this
                    // call cancels it instead, as a second press of the scan button would.
                    ScanCommand.Execute(viewModel.IP);
                }
            }));

        public string NewDeviceIp { get => _newDeviceIp; set { if (SetProperty(ref _newDeviceIp, value)) { (AddDeviceCommand as IRelayCommand).NotifyCanExecuteChanged(); }; } }

        /// <summary>
        /// The parameter carries the view's validation state. True both disables the command and
        /// makes it return at once.
        /// </summary>
        public ICommand AddDeviceCommand =>
            _addDeviceCommand ?? (_addDeviceCommand = new RelayCommand<bool>(hasValidationError =>
            {
                if (hasValidationError)
                {
                    return;
                }

                var ip = NewDeviceIp?.Trim();

                if (string.IsNullOrWhiteSpace(ip))
                {
                    return;
                }

                // Exact string match on the trimmed IP: a device already in the list is selected
                // rather than added twice.
                var selectedDevice = Devices.FirstOrDefault(device => device.Device.DeviceIp == ip);

                if (selectedDevice != null)
                {
                    SelectedItem = selectedDevice;
                    return;
                }

                // Placeholder device with only the IP known. It is inserted in IP order, so the IP
                // must be four dot-separated integers or ParseIp and CompareIp throw.
                selectedDevice = new DeviceViewModel(new DummyDevice
                {
                    DeviceIp = ip,
                    HostName = "Unknown",
                    ProductType = "Unknown",
                    MacAddress = "Unknown",
                    SerialNumber = "Unknown",
                    Sn = "Unknown",
                    AcpDeviceId = "Unknown",
                    AcpVersion = "Unknown",
                    RteVersion = "Unknown",
                    MetaOsVersion = "Unknown",
                });

                InsertByIpOrder(Devices, selectedDevice);
                SelectedItem = selectedDevice;
            }, hasValidationError => !hasValidationError));

        /// <summary>
        /// Disposes view models removed one at a time, as by Remove or RemoveAt, so they
        /// unsubscribe from their client pool entries. Reset, Replace and other actions pass
        /// through untouched.
        /// </summary>
        private void Devices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (DeviceViewModel deviceViewModel in e.OldItems)
                {
                    deviceViewModel.Dispose();
                }
            }
        }

        private static void InsertByIpOrder(ObservableCollection<DeviceViewModel> devices, DeviceViewModel newDevice)
        {
            int i = 0;
            var newIp = ParseIp(newDevice.Device.DeviceIp);

            for (; i < devices.Count; i++)
            {
                var currentIp = ParseIp(devices[i].Device.DeviceIp);

                if (CompareIp(newIp, currentIp) < 0)
                {
                    break;
                }
            }

            devices.Insert(i, newDevice);
        }

        /// <summary>
        /// Splits on dots and parses each part as an integer. A non-numeric part makes int.Parse
        /// throw, and no range check is applied.
        /// </summary>
        internal static int[] ParseIp(string ip) => ip.Split('.').Select(int.Parse).ToArray();

        internal static int CompareIp(int[] ip1, int[] ip2)
        {
            for (int i = 0; i < 4; i++)
            {
                if (ip1[i] != ip2[i])
                {
                    return ip1[i] - ip2[i];
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Device object for an IP typed in by the user rather than found by a scan. Two devices count
    /// as equal when their DeviceIp strings match.
    /// </summary>
    class DummyDevice : IDevice, IEqualityComparer<IDevice>, IEquatable<IDevice>
    {
        public string HostName { get; set; }
        public string DeviceIp { get; set; }
        public string ProductType { get; set; }
        public string MacAddress { get; set; }
        public string SerialNumber { get; set; }
        public string Sn { get; set; }
        public string AcpDeviceId { get; set; }
        public string AcpVersion { get; set; }
        public string RteVersion { get; set; }
        public string MetaOsVersion { get; set; }

        public override string ToString()
        {
            return $"{DeviceIp} - {HostName}";
        }

        /// <summary>
        /// The same reference, including two nulls, is equal, and a single null is not. Otherwise
        /// DeviceIp decides, so a DummyDevice can equal a scanned device with the same IP.
        /// </summary>
        public bool Equals(IDevice x, IDevice y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x is null || y is null)
                return false;
            return x.DeviceIp == y.DeviceIp;
        }

        /// <summary>
        /// Null hashes to 0. Other devices use their own GetHashCode, which for a DummyDevice is
        /// the hash of DeviceIp.
        /// </summary>
        public int GetHashCode(IDevice obj) =>
            obj?.GetHashCode() ?? 0;

        /// <summary>
        /// Delegates to the two-argument comparer overload with this as the first device.
        /// </summary>
        public bool Equals(IDevice other) =>
            Equals(this, other);

        public override bool Equals(object obj)
        {
            var device = obj as IDevice;

            return device != null && Equals(device);
        }

        /// <summary>
        /// Hashes DeviceIp to stay consistent with Equals, and throws when DeviceIp is null.
        /// </summary>
        public override int GetHashCode() =>
            DeviceIp.GetHashCode();
    }
}
