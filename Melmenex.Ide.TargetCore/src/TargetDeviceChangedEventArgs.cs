/*
 * Reports a finished target switch with the old and new device IPs and whether the new one is
 * connected. All three are read-only and set only by the constructor.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 当前目标机切换之后的EventArgs
    /// </summary>
    public class TargetDeviceChangedEventArgs : EventArgs
    {
        public string OldDeviceIp { get; }
        public string NewDeviceIp { get; }
        public bool Connected { get; }

        public TargetDeviceChangedEventArgs(string oldDeviceIp, string newDeviceIp, bool connected)
        {
            OldDeviceIp = oldDeviceIp;
            NewDeviceIp = newDeviceIp;
            Connected = connected;
        }
    }
}
