/*
 * Serializes a SymbolSubReq with protobuf and passes its bytes and timeout to
 * acp_client_subcall_net, returning the native error code unchanged.
 */
using Google.Protobuf;
using Subplc;
using melmenex.acpsharp.acp.native;

namespace melmenex.acpsharp.acp
{
    public partial class AcpSub
    {
        /// <summary>
        /// 在订阅端口上只发送订阅请求，订阅结果通过路由事件返回
        /// </summary>
        private unsafe ACPNativeMethods.AcpErrorCode InternalSubCall(SymbolSubReq request, long timeout_ms)
        {
            byte[] data = request.ToByteArray();
            lock (_writeLockObj)
            {
                // fixed pins the array so its address stays put for the native call.
                fixed (byte* req = data)
                {
                    return ACPNativeMethods.acp_client_subcall_net(_handler, Ports.SubPort, 0, 0, req, data.Length, (int)timeout_ms);
                }
            }
        }
    }
}
