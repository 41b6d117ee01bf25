/*
 * Tracks the target device the IDE works against, keyed by its IP, and relays events about it.
 * Setting TargetDeviceIp raises TargetDeviceChanging, then moves the connection-status handler
 * from the old address's pooled client to the new one. It then raises TargetDeviceChanged. Clients
 * come from the IClientPool resolved through PluginManager, and their status changes are re-raised
 * as TargetDeviceStatusChanged. The scan methods run the native ACP device scan and convert each
 * result to IDevice.
 */
using Google.Protobuf;
using melmenex.acpsharp.acp.native;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Melmenex.Ide.TargetManager
{
    public class TargetService : ITargetService
    {
        public event EventHandler<TargetDeviceChangingEventArgs> TargetDeviceChanging;
        public event EventHandler<TargetDeviceChangedEventArgs> TargetDeviceChanged;

        public event EventHandler<TargetDeviceStatusEventArgs> TargetDeviceStatusChanged;
       
        public bool IsTriggeringActivePath { get; set; }

        string _targetDeviceIp;
        public string TargetDeviceIp
        {
            get { return _targetDeviceIp; }
            set
            {
                // Both events fire even when the new value equals the old one, but the handler
                // swap only runs on a real change. Whatever Connected holds after the changing
                // handlers finish is carried into TargetDeviceChanged.
                var beforeSetTargetEventArgs = new TargetDeviceChangingEventArgs(_targetDeviceIp, value);
                NotifyTargetDeviceChanging(beforeSetTargetEventArgs);
                var _before = _targetDeviceIp;
                _targetDeviceIp = value;
                if (_before != _targetDeviceIp)
                {
                    // This resolves the client for the new address. The previous device's client
                    // loses its handler, so status changes from earlier targets no longer raise this
                    // service's event.
                    var previous = PluginManager.Instance.Resolve<IClientPool>().Get(_before);
                    if (previous != null)
                        previous.ConnectionStatusChanged -= Client_ConnectionStatusChanged;
                    // Unlike the Get on the old address, this goes through GetOrAdd and can create
                    // a pool entry for the new address.
                    var client = GetTargetClient();
                    if (client != null)
                    {
                        // Removing before adding keeps the handler attached at most once, even if
                        // this client was already subscribed.
                        client.ConnectionStatusChanged -= Client_ConnectionStatusChanged;
                        client.ConnectionStatusChanged += Client_ConnectionStatusChanged;
                    }
                }
                NotifyTargetDeviceChanged(new TargetDeviceChangedEventArgs(_before, _targetDeviceIp, beforeSetTargetEventArgs.Connected));
            }
        }

        private void Client_ConnectionStatusChanged(object sender, ClientConnectionStatusChangedEventArgs e)
        {
            NotifyTargetDeviceStatusChanged(new TargetDeviceStatusEventArgs(e.Status));
        }


        /// <summary>
        /// Looks up the pool with whatever TargetDeviceIp holds at call time, which is null before
        /// the first set.
        /// </summary>
        public IClient GetTargetClient()
        {
            var pool = PluginManager.Instance.Resolve<IClientPool>();
            return pool.GetOrAdd(TargetDeviceIp);
        }

        public void NotifyTargetDeviceStatusChanged(TargetDeviceStatusEventArgs e)
        {
            TargetDeviceStatusChanged?.Invoke(this, e);
        }

        public void NotifyTargetDeviceChanging(TargetDeviceChangingEventArgs e)
        {
            TargetDeviceChanging?.Invoke(this, e);
        }

        public void NotifyTargetDeviceChanged(TargetDeviceChangedEventArgs e)
        {
            TargetDeviceChanged?.Invoke(this, e);
        }


        /// <summary>
        /// The timeout is in seconds; the default 3 becomes 3 * 1000 = 3000 ms. A negative value
        /// gives a negative delay, which makes CancelAfter throw.
        /// </summary>
        public async Task<IDevice[]> ScanAsync(int timeout = 3)
        {
            List<IDevice> devices = new List<IDevice>();
            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(timeout * 1000);
            await ACPNativeMethods.ScanDevicesAsync((device) =>
            {
                // Devices are appended in the order the scan reports them, with no removal of
                // duplicates.
                devices.Add(AcpDevice.ConvertFrom(device));
            }, cancellationTokenSource.Token);
            return devices.ToArray();
        }

        public async Task<IDevice> FindDeviceAsync(string deviceIp)
        {
            // Blank or whitespace input returns null without scanning. Null is also returned when
            // nothing matches within the fixed 5000 ms.
            if (string.IsNullOrWhiteSpace(deviceIp))
                return null;
            IDevice targetDevice = null;
            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(5000);
            await ACPNativeMethods.ScanDevicesAsync((device) =>
            {
                if (device.szDeviceIp == deviceIp)
                {
                    // An exact, case-sensitive IP match cancels the token so the scan can stop
                    // early. If another match arrives before it stops, that later match overwrites
                    // the result.
                    cancellationTokenSource.Cancel();
                    targetDevice = AcpDevice.ConvertFrom(device);
                }
            }, cancellationTokenSource.Token);
            return targetDevice;
        }


        /// <summary>
        /// Here the caller's own token controls how long the scan runs, and each device reaches the
        /// caller as soon as it is converted. The native task is returned without being awaited.
        /// </summary>
        public Task ScanDevicesAsync(Action<IDevice> callback, CancellationToken cancellationToken)
        {
            return ACPNativeMethods.ScanDevicesAsync((device) =>
                {
                    callback(AcpDevice.ConvertFrom(device));
                }, cancellationToken);
        }
    }
}
