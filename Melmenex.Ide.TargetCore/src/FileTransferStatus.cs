namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// SFTP传输状态
    /// </summary>
    public enum FileTransferStatus
    {
        /// <summary>
        /// 等待传输
        /// </summary>
        Waiting = 0,
        /// <summary>
        /// 正在传输
        /// </summary>
        InProgress,
        /// <summary>
        /// 传输完成
        /// </summary>
        Completed,
        /// <summary>
        /// 传输失败
        /// </summary>
        Failed,
    }
}
