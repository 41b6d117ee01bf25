using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using melmenex.acpsharp.acp;
using melmenex.acpsharp.acp.native;
using System.Collections.Generic;

namespace Melmenex.Ide.DeviceManager.Infrastructure.Rpc
{
    /// <summary>
    /// ACP客户端连接池
    /// </summary>
    class AcpClientPool : IAcpClientPool<AcpClient>
    {
        /// <summary>
        /// This is a plain dictionary guarded by _syncRoot, since the provider calls GetOrAdd from
        /// Task.Run threads.
        /// </summary>
        private readonly IDictionary<string, AcpClient> _acpClients = new Dictionary<string, AcpClient>();

        private readonly object _syncRoot = new object();

        /// <summary>
        /// 获取或新建ACP客户端连接
        /// </summary>
        /// <param name="deviceIp">目标设备IP</param>
        /// <returns>ACP客户端连接</returns>
        public AcpClient GetOrAdd(string deviceIp)
        {
            // The pool key and the client address are the device IP with ".1.1" appended; Remove
            // must build the key the same way.
            var ip = $"{deviceIp}.1.1";
            lock (_syncRoot)
            {
                if (!_acpClients.TryGetValue(ip, out var client))
                {
                    // Arguments: plain connection, 500 and 500, and a buffer size of 10 MB (1024 *
                    // 1024 * 10 = 10485760).
                    client = new AcpClient(ip, ACPNativeMethods.ConnectionType.Plain, 500, 500, 1024 * 1024 * 10);
                    _acpClients.Add(ip, client);
                }
                return client;
            }
        }

        /// <summary>
        /// 删除ACP客户端连接
        /// </summary>
        /// <param name="deviceIp">目标设备IP</param>
        /// <returns>操作结果</returns>
        public bool Remove(string deviceIp)
        {
            // The key is built the same way as in GetOrAdd, so removing a raw IP finds the right
            // entry.
            var ip = $"{deviceIp}.1.1";
            lock (_syncRoot)
            {
                return _acpClients.Remove(ip);
            }
        }

        /// <summary>
        /// 清空ACP客户端连接
        /// </summary>
        public void Clear()
        {
            // Only forgets the clients; nothing here disposes them.
            lock (_syncRoot)
            {
                _acpClients.Clear();
            }
        }
    }
}
