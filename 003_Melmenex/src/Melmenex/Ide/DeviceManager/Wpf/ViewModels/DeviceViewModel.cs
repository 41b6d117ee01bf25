/*
 * Wraps one device for the scan list and tracks whether its ACP client is connected. The
 * constructor subscribes to the connection callback of the pooled client for the device's IP, and
 * Dispose unsubscribes from the client obtained the same way. The callback updates IsConnected on
 * the UI dispatcher.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Utilities.Common;
using melmenex.acpsharp.acp;
using System;
using System.Windows;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    public class DeviceViewModel : ViewModelBase, IDisposable
    {
        public IDevice Device { get; }

        public bool IsConnected
        {
            get => _isConnected;
            set => SetProperty(ref _isConnected, value);
        }
        /// <summary>
        /// Starts as true until the first callback reports a state.
        /// </summary>
        private bool _isConnected = true;

        public DeviceViewModel(IDevice device)
        {
            Device = device;
            var acpClient = PluginManager.Instance.Resolve<IAcpClientPool<AcpClient>>().GetOrAdd(device.DeviceIp);
            acpClient.ConnStateCallback += ConnStateCallback;
        }

        public void Dispose()
        {
            var acpClient = PluginManager.Instance.Resolve<IAcpClientPool<AcpClient>>().GetOrAdd(Device.DeviceIp);
            acpClient.ConnStateCallback -= ConnStateCallback;
        }

        private void ConnStateCallback(ConnState state)
        {
            // Any state other than CONN_STATE_CONNECTED sets false; Invoke blocks the calling
            // thread until the UI thread applies the change.
            Application.Current.Dispatcher.Invoke(() => IsConnected = state == ConnState.CONN_STATE_CONNECTED);
        }

        public override string ToString()
        {
            return $"{nameof(IsConnected)}: {IsConnected}, {Device}";
        }
    }
}
