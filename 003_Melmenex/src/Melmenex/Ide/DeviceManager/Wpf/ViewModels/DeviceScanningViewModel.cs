/*
 * Backs the device scanning dialog. The scan command clears the list, runs the native ACP scan
 * with a timeout of ConnectionTimeout seconds, and for each found device, on the main window's
 * dispatcher, announces it to the management service, inserts it in numeric IP order and may
 * select it. Pressing scan again while scanning cancels it. Devices can also be added by IP, or
 * installed through the package dialog, after which a rescan targets that IP; OK hands the
 * selected device to the main window and closes it. DeviceViewModel instances removed from the
 * list are disposed through CollectionChanged.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Properties;
using Melmenex.Ide.DeviceManager.Wpf.Helpers;
using Melmenex.Ide.DeviceManager.Wpf.Models;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Utilities.Common;
using melmenex.acpsharp.acp;
using melmenex.acpsharp.acp.native;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    public class DeviceScanningViewModel : ViewModelBase
    {
        #region 变量

        /// <summary>
        /// These fields hold the last values entered in the package installation dialog and prefill
        /// it on the next opening.
        /// </summary>
        private string _lastIP;
        private string _lastPort = "2224";
        private string _lastUsername;
        private string _lastPassword;

        private readonly IDeviceManagementService _deviceManagementService;
        private readonly MainWindow _mainWindow;

        #endregion

        #region 属性
        
        /// <summary>
        /// This is the only CanExecute condition of ScanCommand; a change re-queries the command.
        /// </summary>
        internal bool IsValidConnectionTimeout
        {
            get => _isValidConnectionTimeout;
            set
            {
                if (SetProperty(ref _isValidConnectionTimeout, value))
                {
                    (ScanCommand as IRelayCommand).NotifyCanExecuteChanged();
                }
            }
        }
        private bool _isValidConnectionTimeout = true;

        /// <summary>
        /// While this is true, ScanCommand acts as a cancel button; a change re-queries the
        /// command.
        /// </summary>
        public bool IsScanning
        {
            get => _isScanning;
            set
            {
                if (SetProperty(ref _isScanning, value))
                {
                    (ScanCommand as IRelayCommand).NotifyCanExecuteChanged();
                }
            }
        }
        private bool _isScanning;

        public string ScanButtonText
        {
            get => _scanButtonText;
            set => SetProperty(ref _scanButtonText, value);
        }
        private string _scanButtonText = Properties.Resources.Scan;

        public string ScanButtonToolTip
        {
            get => _scanButtonToolTip;
            set => SetProperty(ref _scanButtonToolTip, value);
        }
        private string _scanButtonToolTip;

        public ObservableCollection<DeviceViewModel> Devices
        {
            get => _devices;
            set => SetProperty(ref _devices, value);
        }
        private ObservableCollection<DeviceViewModel> _devices = new ObservableCollection<DeviceViewModel>();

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
        private DeviceViewModel _selectedItem;
       
        /// <summary>
        /// The timeout is in seconds: the default of 8 becomes CancelAfter(8000).
        /// </summary>
        public int ConnectionTimeout
        {
            get => _connectionTimeout;
            set => SetProperty(ref _connectionTimeout, value);
        }
        private int _connectionTimeout = 8;

        /// <summary>
        /// The parameter may be an IP string, as passed by the install command, naming the device
        /// to select; other parameter types leave no IP to match.
        /// </summary>
        public ICommand ScanCommand => _scanCommand ?? (_scanCommand = new RelayCommand<object>(async obj =>
        {
            if (IsScanning)
            {
                // The token source is null before the first scan, hence the null-conditional.
                // Cancelling ends the running scan, and its finally block then resets the button.
                cancellationTokenSource?.Cancel();
                return;
            }

            ScanButtonText = Properties.Resources.Scanning;
            ScanButtonToolTip = Properties.Resources.ScanButtonTip;
            IsScanning = true;

            try
            {
                // ObservableCollection.Clear raises Reset without OldItems, so
                // Devices_CollectionChanged would not dispose these items. Disposing them here
                // detaches each one's connection callback first.
                foreach (var device in Devices)
                {
                    device.Dispose();
                }
                Devices.Clear();
                cancellationTokenSource = new CancellationTokenSource();
                cancellationTokenSource.CancelAfter(ConnectionTimeout * 1000);
                string ip = obj as string;
                // Each found device is handled inside _mainWindow.Dispatcher.Invoke, so the
                // collection and the selection change on the UI thread.
                await ACPNativeMethods.ScanDevicesAsync(device =>
                {
                    _mainWindow.Dispatcher.Invoke(() =>
                    {
                        var acpDevice = AcpDevice.ConvertFrom(device);
                        // Every found device is announced, which lets listeners such as the
                        // overview page pick up fresh details for a matching IP.
                        _deviceManagementService.NotifyDeviceScanCompleted(new DeviceScanCompletedEventArgs(acpDevice));

                        var deviceViewModel = new DeviceViewModel(acpDevice);
                        InsertByIpOrder(Devices, deviceViewModel);
                        // A match with the requested IP wins even over an existing selection.
                        // Otherwise a device is selected only when nothing is selected;
                        // SelectedItem is not cleared when the list is.
                        if (!string.IsNullOrWhiteSpace(ip) && deviceViewModel.Device.DeviceIp == ip)
                        {
                            SelectedItem = deviceViewModel;
                        }
                        else if (SelectedItem == null)
                        {
                            SelectedItem = deviceViewModel;
                        }
                    });
                }, cancellationTokenSource.Token);
            }
            finally
            {
                // The finally block restores the button text, the tooltip and IsScanning after
                // completion, cancellation or an exception.
                ScanButtonText = Properties.Resources.Scan;
                ScanButtonToolTip = default;
                IsScanning = false;
            }
        }, obj => IsValidConnectionTimeout));
        private ICommand _scanCommand;

        public ICommand OKCommand => _OKCommand ?? (_OKCommand = new RelayCommand(
            () =>
            {
                // SelectedItem is read from the instance that PluginManager resolves, and its
                // Device, or null, is given to the main window before the window closes.
                _mainWindow.Device = PluginManager.Instance.Resolve<DeviceScanningViewModel>().SelectedItem?.Device;
                _mainWindow.Close();
            },
            () => SelectedItem != null));
        private ICommand _OKCommand;

        public ICommand LocalManageCommand => _localManageCommand ?? (_localManageCommand = new RelayCommand<IDevice>(
            device => _deviceManagementService.NotifyOpenLocalDeviceManagementView(new OpenLocalDeviceManagementViewEventArgs(device))));
        private ICommand _localManageCommand;

        public ICommand WebManageCommand => _webManageCommand ?? (_webManageCommand = new RelayCommand<IDevice>(
            device => Process.Start($"http://{device.DeviceIp}:8010/login")));
        private ICommand _webManageCommand;

        public ICommand OpenPackageInstallationWindowCommand => _openPackageInstallationWindowCommand ?? (_openPackageInstallationWindowCommand = new RelayCommand(
            () =>
            {
                // Installs libacp as a shared package after running the removal precommand. Unlike
                // the overview page, IP has no fallback here.
                var viewModel = new PackageInstallationViewModel()
                {
                    ServiceName = "acp",
                    PackageName = "libacp",
                    Shared = true,
                    Precommand = "rm -rf /usr/local/lib/liblibacp.so",
                    IP = _lastIP,
                    Port = string.IsNullOrWhiteSpace(_lastPort) ? "2224" : _lastPort,
                    Username = _lastUsername,
                    Password = _lastPassword
                };
                var window = new PackageInstallationWindow(viewModel)
                {
                    Owner = _mainWindow
                };
                var result = window.ShowDialog();
                _lastIP = viewModel.IP;
                _lastPort = viewModel.Port;
                _lastUsername = viewModel.Username;
                _lastPassword = viewModel.Password;
                if (result == true)
                {
                    // After a successful install, a scan runs with the entered IP so that device
                    // is selected once it is found.
                    ScanCommand.Execute(viewModel.IP);
                }
            }));
        private ICommand _openPackageInstallationWindowCommand;

        public string NewDeviceIp
        {
            get => _newDeviceIp;
            set
            {
                if (SetProperty(ref _newDeviceIp, value))
                {
                    (AddDeviceCommand as IRelayCommand).NotifyCanExecuteChanged();
                }
            }
        }
        private string _newDeviceIp;

        /// <summary>
        /// The parameter is a validation-error flag from the view; CanExecute is false while it is
        /// true, and the NewDeviceIp setter re-queries the command.
        /// </summary>
        public ICommand AddDeviceCommand => _addDeviceCommand ?? (_addDeviceCommand = new RelayCommand<bool>(
            hasValidationError =>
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

                // An IP already in the list just selects the existing entry instead of adding a
                // duplicate.
                var viewModel = Devices.FirstOrDefault(device => device.Device.DeviceIp == ip);
                if (viewModel != null)
                {
                    SelectedItem = viewModel;
                }
                else
                {
                    // A manually added device gets "Unknown" placeholders, and unlike scanned
                    // devices it is not announced to the management service.
                    viewModel = new DeviceViewModel(new AcpDevice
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
                        MetaOsVersion = "Unknown"
                    });
                    InsertByIpOrder(Devices, viewModel);
                    SelectedItem = viewModel;
                }
            },
            hasValidationError => !hasValidationError));
        private ICommand _addDeviceCommand;

        #endregion

        #region 变量

        /// <summary>
        /// A new source is created for each scan, and the cancel branch of ScanCommand reads it.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        #endregion

        #region 构造方法

        public DeviceScanningViewModel(MainWindow mainWindow, IDeviceManagementService deviceManagementService)
        {
            _mainWindow = mainWindow;
            _deviceManagementService = deviceManagementService;
            Devices.CollectionChanged += Devices_CollectionChanged;
        }

        #endregion

        #region 方法
        private void Devices_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Remove disposes items here; Reset, which Clear raises, and Replace are not
            // handled.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (DeviceViewModel oldItem in e.OldItems)
                {
                    oldItem.Dispose();
                }
            }
        }
        private static void InsertByIpOrder(ObservableCollection<DeviceViewModel> devices, DeviceViewModel newDevice)
        {
            int insertIndex = 0;
            int[] newIpParts = ParseIp(newDevice.Device.DeviceIp);

            for (; insertIndex < devices.Count; insertIndex++)
            {
                int[] existingIpParts = ParseIp(devices[insertIndex].Device.DeviceIp);
                if (CompareIp(newIpParts, existingIpParts) < 0)
                {
                    break;
                }
            }
            devices.Insert(insertIndex, newDevice);
        }

        // 将IP地址字符串解析为4个整数组成的数组
        private static int[] ParseIp(string ip)
        {
            // The string must be dotted numbers: int.Parse throws FormatException on a non-numeric
            // part, and CompareIp reads exactly four parts.
            return ip.Split('.').Select(int.Parse).ToArray();
        }

        // 比较两个IP地址，返回负数、0或正数
        private static int CompareIp(int[] ip1, int[] ip2)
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
        #endregion
    }
}
