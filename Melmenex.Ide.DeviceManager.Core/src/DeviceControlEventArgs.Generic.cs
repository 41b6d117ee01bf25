/*
 * Event data pairing a device with a control action, both fixed at construction and read-only
 * afterwards.
 */
using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    public class DeviceControlEventArgs<TDevice> : EventArgs
    {
        public DeviceControlEventArgs(TDevice device, DeviceControlAction action)
        {
            Device = device;
            Action = action;
        }

        public TDevice Device { get; }

        public DeviceControlAction Action { get; }

        public override string ToString()
        {
            // Gives text like "Dev1: Reboot"; a null device becomes an empty string before the
            // colon.
            return string.Format("{0}: {1}", Device, Action);
        }
    }
}
