/*
 * Public, disposable contract for an ACP client that carries a device ID and a connection type.
 * Requests go out through AcpCall, which sends raw bytes to a port and hands back raw bytes; the
 * older ReadWrite overloads are marked obsolete in favour of it. Publish, subscribe and
 * unsubscribe work on named topics.
 */
using melmenex.acpsharp.acp.native;
using acp_idl.readwrite;
using System;

namespace melmenex.acpsharp.acp
{
    public interface IBaseAcpClient : IDisposable
    {
        /// <summary>
        /// 设备ID，用于acp组件名
        /// </summary>
        string DeviceID { get; }

        ACPNativeMethods.ConnectionType ConnectionType { get; }
     
        [Obsolete("Default to reconnect")]
        bool Reconnect(int timeOutMs);

        void UnInit();
        
        [Obsolete("此方法已弃用，请使用新的 AcpCall 方法代替。", false)]
        ACPNativeMethods.AcpErrorCode ReadWrite(ReadWriteRequest request, out ReadWriteResponse response,
            int send_timeout_ms = 0,
            int receive_timeout_ms = 0);

        [Obsolete("此方法已弃用，请使用新的 AcpCall 方法代替。", false)]
        ACPNativeMethods.AcpErrorCode ReadWrite(ushort port, ReadWriteRequest request, out ReadWriteResponse response,
            int send_timeout_ms = 0,
            int receive_timeout_ms = 0);

        /// <summary>
        /// The target is addressed by id_group and id_offset; receive_data is an out parameter, so
        /// it is assigned even when the returned code reports failure.
        /// </summary>
        ACPNativeMethods.AcpErrorCode AcpCall(ushort port, uint id_group, uint id_offset, byte[] send_data,
            out byte[] receive_data, int send_timeout_ms = 0, int receive_timeout_ms = 0);
        
       ACPNativeMethods.AcpErrorCode libacp_Publish(uint id_group, uint id_offset, string topic,
        IntPtr data, UInt32 data_len);

        ACPNativeMethods.AcpErrorCode libacp_Subscribe(string topic,
    ACPNativeMethods.pfnSubscribeCallbackClient callback,
    IntPtr lpContext);

        /// <summary>
        /// This overload takes a plain Action callback instead of the native
        /// pfnSubscribeCallbackClient delegate type.
        /// </summary>
        ACPNativeMethods.AcpErrorCode libacp_Subscribe(string szTopic,
        Action<uint, uint, string, nint, uint, nint > callback,
            IntPtr lpContext);

        ACPNativeMethods.AcpErrorCode libacp_Unsubscribe(string topic);
    }
}
