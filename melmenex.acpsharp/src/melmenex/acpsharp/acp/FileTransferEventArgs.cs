/*
 * Carries one file transfer's state to event handlers: device, transfer id, progress, status and
 * error text. Interrupt is the only property with a public setter.
 */
using melmenex.acpsharp.acp.native;
using System;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// 文件传输事件参数
    /// </summary>
    public class FileTransferEventArgs : EventArgs
    {
        public AcpDeviceId DeviceId { get; internal set; }

        public int TransferId { get; internal set; }

        public float Progress { get; internal set; }

        public string Error { get; internal set; }

       

        public FileTransferStatus Status { get; internal set; }

        public bool Interrupt { get; set; } = false;
    }
}
