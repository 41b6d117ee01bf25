/*
 * Implements the plugin's device-management service. It raises events for scan completion, opening
 * the local view, hiding the scanning window and device control. It also shows the scanning window
 * and finds devices through the native ACP scanner. Each scan runs until its
 * CancellationTokenSource expires, and every device the scanner reports is converted with
 * AcpDevice.ConvertFrom. Windows, views and the ACP client pool are resolved from PluginManager on
 * every call rather than kept in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Ssh;
using Melmenex.Ide.DeviceManager.Wpf.Models;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.PluginCore;

namespace Melmenex.Ide.DeviceManager.Wpf.Services
{
    internal class DeviceManagementService : IDeviceManagementService
    {
        public event EventHandler<DeviceScanCompletedEventArgs> DeviceScanCompleted;

        public event EventHandler<OpenLocalDeviceManagementViewEventArgs> OpenLocalDeviceManagementView;

        public event EventHandler DeviceScanningWindowHidden;

        public event EventHandler<DeviceControlEventArgs> DeviceControl;

        /// <summary>
        /// Each Notify method only raises its event; when there are no subscribers, nothing
        /// happens.
        /// </summary>
        public void NotifyDeviceScanCompleted(DeviceScanCompletedEventArgs e)
        {
            DeviceScanCompleted?.Invoke(this, e);
        }

        public void NotifyOpenLocalDeviceManagementView(OpenLocalDeviceManagementViewEventArgs e)
        {
            OpenLocalDeviceManagementView?.Invoke(this, e);
        }

        public void NotifyDeviceScanningWindowHidden(EventArgs e)
        {
            DeviceScanningWindowHidden?.Invoke(this, e);
        }

        public void NotifyDeviceControl(DeviceControlEventArgs e)
        {
            DeviceControl?.Invoke(this, e);
        }

        /// <summary>
        /// Device is cleared before ShowDialog so a selection from an earlier use is not returned
        /// if the user closes without choosing. The result is whatever the window set while it was
        /// modal.
        /// </summary>
        public IDevice ShowDeviceScanningDialog(Window owner)
        {
            var mainWindow = PluginManager.Instance.Resolve<MainWindow>();
            mainWindow.Owner = owner;
            mainWindow.Device = null;
            mainWindow.ShowDialog();
            return mainWindow.Device;
        }

        /// <summary>
        /// Non-modal variant that returns at once without a device; owner may be null.
        /// </summary>
        public void ShowDeviceScanningWindow(Window owner = null)
        {
            var mainWindow = PluginManager.Instance.Resolve<MainWindow>();
            mainWindow.Owner = owner;
            mainWindow.Device = null;
            mainWindow.Show();
        }

        /// <summary>
        /// timeout is in seconds, so the default of 3 cancels the scan after 3000 ms. Devices are
        /// collected by the callback, and the array is built after the scan task's await returns.
        /// </summary>
        public async Task<IDevice[]> ScanAsync(int timeout = 3)
        {
            List<IDevice> devices = new();

            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(timeout * 1000);

            await melmenex.acpsharp.acp.native.ACPNativeMethods.ScanDevicesAsync((device) =>
            {
                devices.Add(AcpDevice.ConvertFrom(device));
            }, cancellationTokenSource.Token);

            return devices.ToArray();
        }

        public IDeviceManagementView GetDeviceManagementView()
        {
            return PluginManager.Instance.Resolve<IDeviceManagementView>();
        }

        public async Task<IDevice> FindDeviceAsync(string deviceIp)
        {
            IDevice targetDevice = null;

            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(5 * 1000);

            // Cancels as soon as the matching IP is reported, instead of waiting the full 5
            // seconds. targetDevice stays null unless a device with exactly that IP string is
            // reported.
            await melmenex.acpsharp.acp.native.ACPNativeMethods.ScanDevicesAsync((device) =>
            {
                if (device.szDeviceIp == deviceIp)
                {
                    cancellationTokenSource.Cancel();
                    targetDevice = AcpDevice.ConvertFrom(device);
                }
            }, cancellationTokenSource.Token);

            return targetDevice;
        }

        public Window GetMainWindow()
        {
            return PluginManager.Instance.Resolve<MainWindow>();
        }

        /// <summary>
        /// Returns the pool's Remove result for the client keyed by that device IP.
        /// </summary>
        public bool RemoveAcpClient(string deviceIp)
        {
            var cliceClientPool = PluginManager.Instance.Resolve<IAcpClientPool<melmenex.acpsharp.acp.AcpClient>>();
            return cliceClientPool.Remove(deviceIp);
        }

        public void ClearAcpClientPool()
        {
            var cliceClientPool = PluginManager.Instance.Resolve<IAcpClientPool<melmenex.acpsharp.acp.AcpClient>>();
            cliceClientPool.Clear();
        }
    }
}
