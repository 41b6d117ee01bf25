/*
 * Enumerations shared by the ACP layer for connection state, node role and file-transfer progress.
 */
using acp_idl;

namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// 连接状态
    /// </summary>
    public enum ConnState
    {
        /// <summary>
        /// No member has an explicit value, so NoError is 0 and is what an unassigned ConnState
        /// holds.
        /// </summary>
        NoError,
        SuccessfulConnection,
        ConnectionIng,
        ununite,
        RefusedConnection,
        Disconnect,
        ConnectionTimeout,
        HostUnreachable,
        PermissionAuthenticationRequired
    }

    /// <summary>
    /// 节点类型
    /// </summary>
    public enum AcpNodeType
    {
        Req,
        Rep,
        Sub,
        pub,
    }

    /// <summary>
    /// 文件传输状态
    /// </summary>
    public enum FileTransferStatus
    {
        Waiting,
        InProgress,
        Completed,
        Failed
    }


}
