namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// Shared by every node kind; DeviceID doubles as the acp component name.
    /// </summary>
    public interface IAcpNode
    {
        /// <summary>
        /// 节点类型
        /// </summary>
        AcpNodeType NodeType { get; }

        /// <summary>
        /// 设备ID，用于acp组件名
        /// </summary>
        string DeviceID { get; }
    }
}
