/*
 * Event data holding the single device whose scan completed, set once in the constructor.
 */
using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    public class DeviceScanCompletedEventArgs<TDevice> : EventArgs
    {
        public DeviceScanCompletedEventArgs(TDevice device)
        {
            Device = device;
        }

        public TDevice Device { get; }

        public override string ToString()
        {
            // Calls ToString on the device directly, so a null reference-type device throws
            // NullReferenceException here.
            return Device.ToString();
        }
    }
}
