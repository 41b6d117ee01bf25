/*
 * Lists the states and failure kinds a connection can report. NoError is pinned to 0, so an
 * uninitialized value reads as NoError, and the remaining members number upward from 1 in
 * declaration order.
 */
namespace Melmenex.Ide.TargetCore
{
    public enum ConnectionStatus
    {
        NoError = 0,
        Connected,
        Connecting,     // 正在连接
        Ununite,        // 端口未激活或者端口号不存在                            
        Refused,        // 连接被远端拒绝  
        Disconnected,   // 已经断开
        Timeout,        // 超时 
        HostUnreachable,                        // 主机不可达（当前网络不可达）
        PermissionAuthenticationRequired,       // 需要授权认证
    }
}
