/*
 * Caches ACP clients in a two-level dictionary. The first key is a virtual address, which is the
 * device IP with ".1.1" appended, and the second is the ConnectionType. GetOrAdd is the only
 * method that creates clients; it wraps a new AcpClient in a ClientProxy under a lock. Exists and
 * Get only look up, and their one-argument overloads default to TcpClient. Remove disposes the
 * clients it drops. Dispose disposes every cached client but leaves the entries in place, and
 * Clear drops the entries without disposing them.
 */
using System;
using System.Collections.Generic;
using melmenex.acpsharp.acp.native;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.TargetCore.Communication;

namespace Melmenex.Ide.TargetManager
{
    /// <summary>
    /// 客户端连接池<br/>
    /// 有发送消息的客户端列表<br/>
    /// 不需要发送消息的统一放在 ClientListener里面监听处理
    /// </summary>
    class ClientPool : IClientPool
    {
        /// <summary>
        /// The outer key is the virtual address and the inner key the connection type; an outer
        /// entry stays, possibly with an empty inner dictionary, after Remove(deviceIp, type).
        /// </summary>
        private readonly Dictionary<string, Dictionary<ConnectionType, IClient>> _clientDic = new Dictionary<string, Dictionary<ConnectionType, IClient>>();

        #region 检测
        /// <summary>
        /// 是否存在
        /// </summary>
        public bool Exists(string deviceIp)
        {
            return Exists(deviceIp, ConnectionType.TcpClient);
        }        

        public bool Exists(string deviceIp, ConnectionType connectionType)
        {
            if (deviceIp == null)
                return false;
            // Every lookup must build the same key as GetOrAdd: for deviceIp "10.0.0" the key is
            // "10.0.0.1.1".
            return _clientDic.TryGetValue(deviceIp + ".1.1", out var d) && d.ContainsKey(connectionType);
        }
        #endregion
        #region 获取
        /// <summary>
        /// 获取一个已经存在的客户端
        /// </summary>
        public IClient Get(string deviceIp)
        {
            return Get(deviceIp, ConnectionType.TcpClient);
        }        

        public IClient Get(string deviceIp, ConnectionType connectionType)
        {
            if (deviceIp == null)
                return null;
            if (_clientDic.TryGetValue(deviceIp + ".1.1", out var d) &&
                d.TryGetValue(connectionType, out var client))
                return client;
            return null;
        }

        /// <summary>
        /// 获取一个已经存在的客户端, 没有时则新建一个
        /// </summary>
        public IClient GetOrAdd(string deviceIp)
        {
            return GetOrAdd(deviceIp, ConnectionType.TcpClient);
        }        

        public IClient GetOrAdd(string deviceIp, ConnectionType connectionType)
        {
            // A blank or whitespace IP returns null here and is never cached under a key like
            // ".1.1".
            if (string.IsNullOrWhiteSpace(deviceIp))
                return null;

            // The overview polls several services at once: one client per ip and type.
            lock (_clientDic)
            {
                // 虚拟ip
                var vip = deviceIp + ".1.1";
                // Creates the inner dictionary on the first request for this address; both
                // additions happen inside the lock, so concurrent callers share one entry.
                if (!_clientDic.TryGetValue(vip, out var d))
                    _clientDic.Add(vip, d = new Dictionary<ConnectionType, IClient>());

                if (!d.TryGetValue(connectionType, out var client))
                {
                    ACPNativeMethods.ConnectionType acpConnectionType;
                    // TcpClient and Ethernet both map to native TCP but stay separate cache
                    // entries, each with its own client; UdpClient maps to UDP.
                    switch (connectionType)
                    {
                        case ConnectionType.TcpClient:
                        case ConnectionType.Ethernet:
                            acpConnectionType = ACPNativeMethods.ConnectionType.TCP;
                            break;
                        case ConnectionType.UdpClient:
                            acpConnectionType = ACPNativeMethods.ConnectionType.UDP;
                            break;
                        // The native library has no serial port or VPN connection: those reach the default.
                        default:
                            throw new ArgumentOutOfRangeException(nameof(connectionType));
                    }

                    // The client is cached before it is returned, so later calls with the same IP
                    // and type get this same instance; the numeric arguments go to AcpClient
                    // unchanged.
                    d.Add(connectionType,
                        client = new ClientProxy(new melmenex.acpsharp.acp.AcpClient(vip, acpConnectionType, 500, 500, 10485760)));
                }

                return client;
            }
        }
        #endregion
        #region 移除
        /// <summary>
        /// 移除一个客户端
        /// </summary>
        public bool Remove(string deviceIp)
        {
            var vip = deviceIp + ".1.1";
            if (_clientDic.TryGetValue(vip, out var d))
            {
                // Each Dispose is wrapped, so one failing client does not stop the others or the
                // removal of the address.
                foreach (var c in d.Values)
                {
                    try
                    {
                        c.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Returns false when the address was never cached.
            return _clientDic.Remove(vip);
        }

        /// <summary>
        /// 移除一个客户端
        /// </summary>
        public bool Remove(string deviceIp, ConnectionType connectionType)
        {
            if (_clientDic.TryGetValue(deviceIp + ".1.1", out var d) &&
                d.TryGetValue(connectionType, out var client))
            {
                client.Dispose();
                // Returns true only when both the address and the type were cached; the address
                // entry itself stays even if this empties it.
                return d.Remove(connectionType);
            }
            return false;
        }

        /// <summary>
        /// 清空所有客户端
        /// </summary>
        public void Clear()
        {
            _clientDic.Clear();
        }

        #endregion

        /// <summary>
        /// 关闭客户端
        /// </summary>
        public void Dispose()
        {
            // Disposes all cached clients and swallows each one's exception, but the entries stay
            // in the dictionary.
            foreach (var dic in _clientDic.Values)
                foreach (var c in dic.Values)
                {
                    try
                    {
                        c.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
        }
    }
}
