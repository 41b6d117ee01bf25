/*
 * Reports a pending target switch with the old and new device IPs, both fixed by the constructor.
 * Connected is the only writable value and stays false until a handler sets it.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 当前目标机切换之前的EventArgs
    /// </summary>
    public class TargetDeviceChangingEventArgs : EventArgs
    {
        public string OldDeviceIp { get; }
        public string NewDeviceIp { get; }

        /// <summary>
        /// 处理者可设置新目标机是否已连接，传给切换之后的事件
        /// </summary>
        public bool Connected { get; set; }

        public TargetDeviceChangingEventArgs(string oldDeviceIp, string newDeviceIp)
        {
            OldDeviceIp = oldDeviceIp;
            NewDeviceIp = newDeviceIp;
        }
    }
}
