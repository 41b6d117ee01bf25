using System;
using System.Threading.Tasks;
using Melmenex.Ide.TargetCore.Communication;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// Every call addresses a remote method by port, group id and offset rather than by name.
    /// Timeouts are in milliseconds and default to one second for both send and receive; a slow
    /// target therefore needs larger values passed in explicitly. Overloads split along two axes:
    /// raw bytes versus typed request and response, and synchronous versus Task based. Typed
    /// responses require a parameterless constructor so the provider can create the object before
    /// filling it. Overloads without a response type return only a success flag in the result.
    /// Failures are reported through the Error text of the result, not only through exceptions, so
    /// callers should check Error before using Response. The Transfer member here takes the group
    /// through the offset parameter, unlike the file transfer service, which takes no group at all.
    /// </summary>
    public interface IRemoteCallProvider
    {
        /// <summary>
        /// 提供远程调用的方法
        /// </summary>
        /// <param name="deviceIp">目标设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">方法的分组Id</param>
        /// <param name="offset">方法的偏移量</param>
        /// <param name="request">输入参数的json的protobuf序列后的字节数组</param>
        /// <returns>中间件进程返回的反序列化的数据对象，如果中间件进程没有响应或错误，则返回null.</returns>
        RemoteCallResult<byte[]> Call(string deviceIp, ushort port, uint idGroup, uint offset, byte[] request,
            int sendTimeout = 1000, int receiveTimeout = 1000);

        /// <summary>
        /// 提供远程调用的方法
        /// </summary>
        /// <typeparam name="TRequest">输入参数DTO类型</typeparam>
        /// <typeparam name="TResponse">返回数据DTO类型</typeparam>
        /// <param name="deviceIp">目标设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">组号</param>
        /// <param name="offset">方法偏移量</param>
        /// <param name="request">请求DTO对象</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）</param>
        /// <returns>返回数据DTO对象</returns>
        RemoteCallResult<TResponse> Call<TRequest, TResponse>(string deviceIp, ushort port, uint idGroup,
            uint offset, TRequest request,
            int sendTimeout = 1000, int receiveTimeout = 1000) where TResponse : new();

        /// <summary>
        /// 远程调用方法，返回指定类型的响应数据。
        /// </summary>
        /// <typeparam name="TResponse">响应数据类型。</typeparam>
        /// <param name="deviceIp">设备IP地址。</param>
        /// <param name="port">远程设备端口。</param>
        /// <param name="idGroup">数据组标识。</param>
        /// <param name="offset">数据偏移量。</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）。</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）。</param>
        /// <returns>远程调用结果，包含响应数据和可能的错误信息。</returns>
        RemoteCallResult<TResponse> Call<TResponse>(string deviceIp, ushort port, uint idGroup,
            uint offset, int sendTimeout = 1000, int receiveTimeout = 1000) where TResponse : new();


        /// <summary>
        /// 提供远程调用的方法
        /// </summary>
        /// <typeparam name="TRequest">请求参数DTO类型</typeparam>
        /// <param name="deviceIp">目标设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">方法的分组Id</param>
        /// <param name="offset">方法的偏移量</param>
        /// <param name="request">TRequest的对象</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）</param>
        /// <returns>远程调用的结果，表示调用是否成功。</returns>
        RemoteCallResult<bool> Call<TRequest>(string deviceIp, ushort port, uint idGroup, uint offset, TRequest request,
                int sendTimeout = 1000, int receiveTimeout = 1000);
        /// <summary>
        /// 执行远程过程调用（RPC）操作。
        /// </summary>
        /// <param name="deviceIp">设备的IP地址，用于标识要调用的目标设备。</param>
        /// <param name="port">端口号，用于指定与目标设备通信的端口。</param>
        /// <param name="idGroup">调用组ID，用于标识特定的方法或功能组。</param>
        /// <param name="offset">偏移量，用于指定在组内方法或功能的具体位置。</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）。</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）。</param>
        /// <returns>布尔值，表示远程调用是否成功。</returns>
        RemoteCallResult<bool> Call(string deviceIp, ushort port, uint idGroup,
                uint offset, int sendTimeout = 1000, int receiveTimeout = 1000);


        /// <summary>
        /// 异步提供远程调用的方法
        /// </summary>
        /// <param name="deviceIp">目标设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">方法的分组Id</param>
        /// <param name="offset">方法的偏移量</param>
        /// <param name="request">输入参数的json的protobuf序列后的字节数组</param>
        /// <returns>中间件进程返回的反序列化的数据对象，如果中间件进程没有响应或错误，则返回null.</returns>
        Task<RemoteCallResult<byte[]>> CallAsync(string deviceIp, ushort port, uint idGroup, uint offset, byte[] request,
            int sendTimeout = 1000, int receiveTimeout = 1000);

        /// <summary>
        ///异步提供远程调用的方法
        /// </summary>
        /// <typeparam name="TRequest">输入参数DTO类型</typeparam>
        /// <typeparam name="TResponse">返回数据DTO类型</typeparam>
        /// <param name="deviceIp">目标设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">组号</param>
        /// <param name="offset">方法偏移量</param>
        /// <param name="request">请求DTO对象</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）</param>
        /// <returns>返回DTO中解析TResponse对象</returns>
        Task<RemoteCallResult<TResponse>> CallAsync<TRequest, TResponse>(string deviceIp, ushort port, uint idGroup,
            uint offset, TRequest request,
            int sendTimeout = 1000, int receiveTimeout = 1000) where TResponse : new();

        /// <summary>
        /// 远程异步方法调用接口
        /// </summary>
        /// <typeparam name="TResponse">响应数据类型</typeparam>
        /// <param name="deviceIp">远程设备的IP地址</param>
        /// <param name="port">远程设备的通信端口</param>
        /// <param name="idGroup">远程方法的组ID</param>
        /// <param name="offset">远程方法的偏移量</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）</param>
        /// <returns>返回包含响应数据和错误信息的远程调用结果</returns>
        Task<RemoteCallResult<TResponse>> CallAsync<TResponse>(string deviceIp, ushort port, uint idGroup,
         uint offset, int sendTimeout = 1000, int receiveTimeout = 1000) where TResponse : new();


        /// <summary>
        /// 异步提供远程调用的方法
        /// </summary>
        /// <typeparam name="TRequest">请求参数DTO类型</typeparam>
        /// <param name="deviceIp">目标设备IP</param>
        /// <param name="port">端口号</param>
        /// <param name="idGroup">方法的分组Id</param>
        /// <param name="offset">方法的偏移量</param>
        /// <param name="request">TRequest的对象</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）</param>
        /// <returns>远程调用的结果，表示调用是否成功。</returns>
        Task<RemoteCallResult<bool>> CallAsync<TRequest>(string deviceIp, ushort port, uint idGroup, uint offset, TRequest request,
                int sendTimeout = 1000, int receiveTimeout = 1000);

        /// <summary>        
        /// 异步提供远程调用的方法
        /// </summary>
        /// <param name="deviceIp">设备的IP地址。</param>
        /// <param name="port">端口号。</param>
        /// <param name="idGroup">调用组ID。</param>
        /// <param name="offset">偏移量。</param>
        /// <param name="sendTimeout">发送超时时间（毫秒）。</param>
        /// <param name="receiveTimeout">接收超时时间（毫秒）。</param>
        /// <returns>远程过程调用的结果。</returns>
        Task<RemoteCallResult<bool>> CallAsync(string deviceIp, ushort port, uint idGroup, uint offset,
            int sendTimeout = 1000, int receiveTimeout = 1000);


        /// <summary>
        /// 传输指定的文件到本机或者远程目标机
        /// </summary>
        /// <param name="deviceIp">目标设备的IP地址</param>
        /// <param name="offset">服务的组号 取得的服务组号</param>
        /// <param name="srcFilePath">源文件路径</param>
        /// <param name="destFolderPath">存放文件的目标文件夹的绝对路径</param>
        RemoteCallResult<bool> Transfer(string deviceIp, uint offset, string srcFilePath, string destFolderPath, Action<FileTransferEventArgs> callback);
        RemoteCallResult<bool> Transfer(string deviceIp, ConnectionType connectionType, uint offset, string srcFilePath, string destFolderPath, Action<FileTransferEventArgs> callback);

    }
}
