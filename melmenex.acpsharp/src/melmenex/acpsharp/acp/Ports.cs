namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// These are the port numbers passed to AcpCall and ReadWrite; both sides must use the same
    /// values.
    /// </summary>
    internal static class Ports
    {
        /// <summary>
        /// 同步消息端口
        /// </summary>
        public const ushort ReqPort = 600;
        /// <summary>
        /// 订阅消息端口
        /// </summary>
        public const ushort SubPort = 601;

        /// <summary>
        /// 文件传输端口
        /// </summary>
        public const ushort TransferPort = 200;
    }
}
