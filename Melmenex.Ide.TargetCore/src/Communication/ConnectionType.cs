namespace Melmenex.Ide.TargetCore.Communication
{
    /// <summary>
    /// 客户端的连接方式
    /// </summary>
    public enum ConnectionType
    {
        TcpClient = 0,
        UdpClient,
        SerialPort,
        VpnClient,
        /// <summary>
        /// 以太网（TCP）
        /// </summary>
        Ethernet,
    }
}
