/*
 * Carries protobuf remote calls to a device over ACP. Each Request overload takes the pooled
 * AcpClient for the device IP and sends either the serialized message or an empty payload to a
 * port, function group and offset. The reply becomes a protobuf message or a boolean. Every
 * Request overload runs the blocking AcpCall on a thread-pool thread through Task.Run. A
 * non-success error code, or a reply that cannot be read, comes back as default or false instead
 * of an exception. Transfer runs synchronously on the caller's thread and passes the callback on
 * to the client's file transfer.
 */
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using Google.Protobuf;
using melmenex.acpsharp.acp.native;
using System;
using System.Threading.Tasks;
using melmenex.acpsharp.acp;
using System.Runtime.CompilerServices;
using Melmenex.Ide.DeviceManager.Core;

namespace Melmenex.Ide.DeviceManager.Infrastructure.Rpc
{
    /// <summary>
    /// 基于ACP的远程调用提供器
    /// </summary>
    class AcpRemoteCallProvider : IRemoteCallProvider
    {
        /// <summary>
        /// Supplies one AcpClient per device IP and is asked on every call rather than cached here,
        /// so after a device is removed from the pool the next call gets a fresh client.
        /// </summary>
        private readonly IAcpClientPool<AcpClient> _acpClientPool;

        public AcpRemoteCallProvider(IAcpClientPool<AcpClient> acpClientPool)
        {
            _acpClientPool = acpClientPool;
        }

        /// <summary>
        /// RPC请求
        /// </summary>
        /// <typeparam name="TInput">输入参数类型</typeparam>
        /// <typeparam name="TOutput">输出参数类型</typeparam>
        /// <param name="deviceIp">远程设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">功能分组ID</param>
        /// <param name="offset">功能偏移</param>
        /// <param name="message">输入参数</param>
        /// <param name="sendTimeout">发送超时时长（单位ms）</param>
        /// <param name="receiveTimeout">接收超时时长（单位ms）</param>
        /// <returns>输出参数类型</returns>
        public async Task<TOutput> Request<TInput, TOutput>(string deviceIp, ushort port, uint idGroup, uint offset,
          TInput message, int sendTimeout = 1000, int receiveTimeout = 1000)
            where TOutput : new()
        {
            // Task.Run keeps the blocking AcpCall off the caller's thread, and awaiting it hands
            // back whatever the lambda returns.
            return await Task.Run(() =>
            {
                var client = _acpClientPool.GetOrAdd(deviceIp);
                // The message is serialized through the IMessage cast. If TInput is not a protobuf
                // message, the cast yields null and the NullReferenceException occurs outside the
                // try below, so it faults the returned task instead of returning default.
                if (client.AcpCall(port, idGroup, offset, (message as IMessage).ToByteArray(), out var data,
                  sendTimeout, receiveTimeout) != ACPNativeMethods.AcpErrorCode.AcpErrNone)
                {
                    // Any code other than AcpErrNone ends here. For a message class TOutput,
                    // default is null, which is what CpuService tests for.
                    return default(TOutput);
                }
                try
                {
                    // The new() constraint allows the empty instance, and MergeFrom parses the
                    // reply bytes into it. Bytes that are not valid protobuf, or a TOutput that is
                    // not IMessage (null after the cast), throw and are caught below.
                    var output = new TOutput();
                    (output as IMessage).MergeFrom(data);
                    return output;
                }
                catch(Exception)
                {
                    return default(TOutput);
                }
            });
        }

        /// <summary>
        /// RPC请求
        /// </summary>
        /// <typeparam name="TOutput">输出参数类型</typeparam>
        /// <param name="deviceIp">远程设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">功能分组ID</param>
        /// <param name="offset">功能偏移</param>
        /// <param name="sendTimeout">发送超时时长（单位ms）</param>
        /// <param name="receiveTimeout">接收超时时长（单位ms）</param>
        /// <returns>输出参数类型</returns>
        public async Task<TOutput> Request<TOutput>(string deviceIp, ushort port, uint idGroup, uint offset,
          int sendTimeout = 1000, int receiveTimeout = 1000)
            where TOutput : new()
        {
            return await Task.Run(() =>
            {
                var client = _acpClientPool.GetOrAdd(deviceIp);
                // Same flow as the overload above, but the request body is an empty byte array,
                // for calls that take no input message.
                if (client.AcpCall(port, idGroup, offset, new byte[0], out var data, sendTimeout, receiveTimeout) !=
                  ACPNativeMethods.AcpErrorCode.AcpErrNone)
                {
                    return default(TOutput);
                }
                try
                {
                    var output = new TOutput();
                    (output as IMessage).MergeFrom(data);
                    return output;
                }
                catch(Exception)
                {
                    return default(TOutput);
                }
            });
        }

        /// <summary>
        /// RPC请求
        /// </summary>
        /// <typeparam name="TInput">输入参数类型</typeparam>
        /// <param name="deviceIp">远程设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">功能分组ID</param>
        /// <param name="offset">功能偏移</param>
        /// <param name="message">输入参数</param>
        /// <param name="sendTimeout">发送超时时长（单位ms）</param>
        /// <param name="receiveTimeout">接收超时时长（单位ms）</param>
        /// <returns>操作结果</returns>
        public async Task<bool> Request<TInput>(string deviceIp, ushort port, uint idGroup, uint offset,
          TInput message, int sendTimeout = 1000, int receiveTimeout = 1000)
        {
            return await Task.Run(() =>
            {
                var client = _acpClientPool.GetOrAdd(deviceIp);
                if (client.AcpCall(port, idGroup, offset, (message as IMessage).ToByteArray(), out var data,
                  sendTimeout, receiveTimeout) != ACPNativeMethods.AcpErrorCode.AcpErrNone)
                {
                    return false;
                }
                try
                {
                    // Only byte 0 is read: 0x00 gives false and any other value gives true. An
                    // empty or null reply throws and is caught, so false stands both for a failed
                    // call and for a device answering false.
                    return BitConverter.ToBoolean(data, 0);
                }
                catch(Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// RPC请求
        /// </summary>
        /// <param name="deviceIp">远程设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">功能分组ID</param>
        /// <param name="offset">功能偏移</param>
        /// <param name="sendTimeout">发送超时时长（单位ms）</param>
        /// <param name="receiveTimeout">接收超时时长（单位ms）</param>
        /// <returns>操作结果</returns>
        public async Task<bool> Request(string deviceIp, ushort port, uint idGroup, uint offset,
          int sendTimeout = 1000, int receiveTimeout = 1000)
        {
            return await Task.Run(() =>
            {
                var client = _acpClientPool.GetOrAdd(deviceIp);
                // offset is already a uint, so Convert.ToUInt32 returns it unchanged. The body is
                // empty and the reply is read as in the overload above.
                if (client.AcpCall(port, idGroup, Convert.ToUInt32(offset), new byte[0], out var data, sendTimeout,
                  receiveTimeout) != ACPNativeMethods.AcpErrorCode.AcpErrNone)
                {
                    return false;
                }
                try
                {
                    return BitConverter.ToBoolean(data, 0);
                }
                catch(Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// 调用ACP文件传输功能
        /// </summary>
        /// <typeparam name="T">文件传输状态参数类型</typeparam>
        /// <param name="deviceIp">远程设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="srcFilePath">源文件目录</param>
        /// <param name="destFolderPath">目标文件目录</param>
        /// <param name="callback">文件传输回调</param>
        public bool Transfer<T>(string deviceIp, ushort port, string srcFilePath, string destFolderPath, Action<T> callback)
        {
            try
            {
                AcpClient client = _acpClientPool.GetOrAdd(deviceIp);
                
                // For any T other than FileTransferEventArgs the cast gives null, and null is
                // passed on. The returned session ID is discarded, only AcpErrNone counts as
                // success, and exceptions from the pool or the client also become false.
                return client.Transfer(port, srcFilePath, destFolderPath, callback as Action<FileTransferEventArgs>, out var sessionId) ==
                  ACPNativeMethods.AcpErrorCode.AcpErrNone;
            }
            catch(Exception)
            {
                return false;
            }
        }
    }
}
