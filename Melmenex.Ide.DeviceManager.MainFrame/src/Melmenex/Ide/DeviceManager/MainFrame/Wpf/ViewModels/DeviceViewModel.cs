/*
 * Wraps one scanned or typed-in device for the device list and keeps IsConnected in step with the
 * client pool entry for that device's IP. The constructor subscribes to that entry's status event,
 * and GetOrAdd creates the entry when it is missing. Dispose finds the same entry again by IP to
 * unsubscribe, so the device's IP must be unchanged by then.
 */
using System;
using System.Timers;
using System.Windows;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.DeviceManager.MainFrame.Properties;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    public class DeviceViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Reads as connected until the first status event from the pool entry arrives.
        /// </summary>
        private bool _isConnected = true;

        public DeviceViewModel(IDevice device)
        {
            Device = device;

            PluginManager.Instance.Resolve<IClientPool>()
                       .GetOrAdd(device.DeviceIp)
                       .ConnectionStatusChanged += DeviceViewModel_ConnectionStatusChanged;

            PluginManager.Instance.Resolve<IDeviceManagementService<IDevice>>()
                       .LanguageChanged += (s, e) => OnPropertyChanged(nameof(IsConnected));
        }

        /// <summary>
        /// 设备
        /// </summary>
        public IDevice Device { get; }

        /// <summary>
        /// 表示设备是否处于连接状态
        /// </summary>
        public bool IsConnected { get => _isConnected; set => SetProperty(ref _isConnected, value); }

        public void Dispose()
        {
            PluginManager.Instance.Resolve<IClientPool>()
                        .GetOrAdd(Device.DeviceIp)
                        .ConnectionStatusChanged -= DeviceViewModel_ConnectionStatusChanged;
        }

        /// <summary>
        /// The change goes through the application dispatcher, so PropertyChanged fires on the UI
        /// thread. Any status other than Connected counts as disconnected.
        /// </summary>
        private void DeviceViewModel_ConnectionStatusChanged(object sender, ClientConnectionStatusChangedEventArgs e) 
            => Application.Current.Dispatcher.Invoke(() => IsConnected = e.Status == ConnectionStatus.Connected);

        public override string ToString()
        {
            return $"{nameof(IsConnected)}: {IsConnected}, {Device}";
        }
    }
}
