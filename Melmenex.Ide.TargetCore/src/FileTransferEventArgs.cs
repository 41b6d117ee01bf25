/*
 * Bundles one progress report for a file transfer: an id, a progress fraction, an error text and a
 * FileTransferStatus, all fixed at construction. Interrupt is the only member a handler can
 * change, and it stays false unless set.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 桌面主机收到传输进度状态消息的EventArgs
    /// </summary>
    public class FileTransferEventArgs : EventArgs
    {
        public int TransferId { get; }
        /// <summary>
        /// 当前进度比例:0.0~1.0
        /// </summary>
        public float Progress { get; }
        /// <summary>
        /// 传输的错误消息
        /// </summary>
        public string Error { get; }

        /// <summary>
        /// 当前文件传输状态
        /// </summary>
        public FileTransferStatus Status { get;}

        /// <summary>
        /// 是否中断传输
        /// </summary>
        public bool Interrupt { get; set; }

        /// <summary>
        /// Stores each argument as given without checking, so progress outside 0.0–1.0 or a null
        /// error passes through unchanged.
        /// </summary>
        public FileTransferEventArgs(int transferId, float progress, string error, FileTransferStatus status)
        {
            TransferId = transferId;
            Progress = progress;
            Error = error;
            Status = status;
        }
    }
}
