/*
 * Internal contract for an ACP server component, identified by component name and listening port,
 * with start, stop, topic publish and topic subscribe calls that report native ACP error codes.
 */
using melmenex.acpsharp.acp.native;

namespace melmenex.acpsharp.acp
{
    internal interface IAcpServer
    {
        /// <summary>
        /// 组件名
        /// </summary>
        string szCmpName { get; }

        /// <summary>
        /// 监听端口
        /// </summary>
        uint Port { get; }

        bool IsInit { get; }

        void UnInit();

        ACPNativeMethods.AcpErrorCode Start();

        ACPNativeMethods.AcpErrorCode Stop();

        ACPNativeMethods.AcpErrorCode Publish(string szTopic, acp_idl.write.Request request);

        ACPNativeMethods.AcpErrorCode Subscribe(string szTopic, acp_idl.write.Request request);
    }
}
