/*
 * Defines the shared device-manager events and the culture and main window they work with.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Melmenex.Ide.DeviceManager.Core
{
    public interface IDeviceManagementService<TDevice>
    {
        /// <summary>
        /// Each of the four events has a Notify method below that takes the same event data type,
        /// giving callers a way to raise it without direct access to the event.
        /// </summary>
        event EventHandler<DeviceScanCompletedEventArgs<TDevice>> DeviceScanCompleted;
        event EventHandler DeviceScanningWindowHidden;
        event EventHandler<DeviceControlEventArgs<TDevice>> DeviceControl;
        event EventHandler<LanguageChangedEventArgs> LanguageChanged;

        CultureInfo CurrentCulture { get; }

        void NotifyDeviceScanCompleted(DeviceScanCompletedEventArgs<TDevice> e);

        void NotifyDeviceScanningWindowHidden(EventArgs e);

        void NotifyDeviceControl(DeviceControlEventArgs<TDevice> e);

        void NotifyLanguageChanged(LanguageChangedEventArgs e);

        Window GetMainWindow();
    }
}
