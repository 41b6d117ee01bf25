/*
 * Sends requests to remote devices and reports each outcome as a result object that carries an
 * error text rather than throwing. Every operation gets its device client from the pool through
 * GetAcpClient, keyed by address and connection type. Each overload without a connection type
 * forwards with Ethernet. The Call variants differ in how the request is encoded (raw bytes,
 * protobuf message, or an empty payload) and how the reply is decoded (raw bytes, a protobuf
 * merge, or a boolean from the first byte). CallAsync wraps the matching Call in Task.Run, and
 * Transfer, Publish, Subscribe and Unsubscribe pass straight through to the client.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;
using melmenex.acpsharp.acp;
using melmenex.acpsharp.acp.native;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.TargetCore.Communication;
using FileTransferEventArgs = Melmenex.Ide.TargetCore.FileTransferEventArgs;

namespace Melmenex.Ide.TargetManager {
    /// <summary>
    /// The only state is the pool, so no connection is cached here and each call looks its client
    /// up again.
    /// </summary>
    internal class RemoteCallProvider: IRemoteCallProvider
    {
        private readonly IClientPool _clientPool;
        public RemoteCallProvider(IClientPool clientPool)
        {
            _clientPool = clientPool;
        }
        
        /// <summary>
        /// Sends on Ethernet with the default send and receive timeouts of 1000 each, which are
        /// passed unchanged to AcpCall.
        /// </summary>
        public RemoteCallResult<byte[]> Call (string deviceIp, UInt16 port, UInt32 idGroup,UInt32 offset,byte[] request,Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            return Call(deviceIp,ConnectionType.Ethernet,port, idGroup, offset, request, sendTimeout, receiveTimeout);
        }
        /// <summary>
        /// Sends the request bytes as they are. On success Response is the raw reply and Error is
        /// null. On a native error code Response stays null and Error holds the text for that code.
        /// </summary>
        public RemoteCallResult<byte[]> Call (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, byte[] request, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            // Only the decoding step below sits inside a try, so an exception from the client
            // lookup or from AcpCall itself reaches the caller instead of landing in Error.
            var ret = GetAcpClient(deviceIp, connectionType).AcpCall(port, idGroup, offset, request, out var response, sendTimeout, receiveTimeout);
            string error= null;
            byte[] rsp = null;
            if (ret != ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                error = ACPNativeMethods.GetError(ret);
            }else{
                try{
                    rsp = response;
                }catch (Exception e){
                    error = e.Message;
                }
            }
            return new RemoteCallResult<byte[]>(){
                Error = error,
                Response = rsp,
            };
        }
        public RemoteCallResult<TResponse> Call<TRequest, TResponse> (string deviceIp, UInt16 port, UInt32 idGroup,UInt32 offset,TRequest request,Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            return Call<TRequest, TResponse>(deviceIp,ConnectionType.Ethernet,port, idGroup, offset, request, sendTimeout, receiveTimeout);
        }
        /// <summary>
        /// TRequest must be a protobuf IMessage, or the cast gives null and ToByteArray throws
        /// before anything is sent. TResponse must also be an IMessage, or MergeFrom fails on null
        /// and the failure shows up only as Error.
        /// </summary>
        public RemoteCallResult<TResponse> Call<TRequest, TResponse> (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, TRequest request, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            var ret = GetAcpClient(deviceIp, connectionType).AcpCall(port, idGroup, offset, (request as IMessage).ToByteArray(), out var response, sendTimeout, receiveTimeout);
            string error= null;
            TResponse rsp = default(TResponse);
            if (ret != ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                error = ACPNativeMethods.GetError(ret);
            }else{
                try{
                    // The instance is assigned before it is parsed, so a failed MergeFrom leaves
                    // Response holding a partly filled object with Error set. Callers must check
                    // Error before they use Response.
                    rsp = new TResponse();
                    (rsp as IMessage).MergeFrom(response);
                }catch(Exception e){
                    error = e.Message;
                }
            }
            return new RemoteCallResult<TResponse>(){
                Error = error,
                Response = rsp
            };
        }
        public RemoteCallResult<TResponse> Call<TResponse> (string deviceIp, UInt16 port, UInt32 idGroup, UInt32 offset, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            return Call<TResponse>(deviceIp,ConnectionType.Ethernet, port, idGroup, offset, sendTimeout, receiveTimeout);
        }
        /// <summary>
        /// Sends an empty payload and decodes the reply as the protobuf message TResponse. The
        /// success and error handling is the same as in the request-carrying version.
        /// </summary>
        public RemoteCallResult<TResponse> Call<TResponse> (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            var ret = GetAcpClient(deviceIp, connectionType).AcpCall(port, idGroup, offset, Array.Empty<byte>(), out var response, sendTimeout, receiveTimeout);
            string error= null;
            TResponse rsp = default(TResponse);
            if (ret != ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                error = ACPNativeMethods.GetError(ret);
            }else{
                try{
                    rsp = new TResponse();
                    (rsp as IMessage).MergeFrom(response);
                }catch(Exception e){
                    error = e.Message;
                }
            }
            return new RemoteCallResult<TResponse>(){
                Error = error,
                Response = rsp
            };
        }
        public RemoteCallResult<bool> Call<TRequest> (string deviceIp, UInt16 port, UInt32 idGroup,UInt32 offset,TRequest request,Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            return Call(deviceIp,ConnectionType.Ethernet,port,idGroup,offset,request,sendTimeout,receiveTimeout);
        }
        /// <summary>
        /// Sends a protobuf request and reads only the first reply byte as a boolean, where any
        /// nonzero byte is true. For example, a reply of {0x01} gives true, {0x00} gives false, and
        /// an empty reply throws inside the try, which gives Error set and Response false.
        /// </summary>
        public RemoteCallResult<bool> Call<TRequest> (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, TRequest request, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            var ret = GetAcpClient(deviceIp, connectionType).AcpCall(port, idGroup, offset, (request as IMessage).ToByteArray(), out var response, sendTimeout, receiveTimeout);
            string error= null;
            bool rsp = false;
            if (ret != ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                error = ACPNativeMethods.GetError(ret);
            }else{
                try{
                    rsp = BitConverter.ToBoolean(response, 0);
                }catch (Exception e){
                    error = e.Message;
                }
            }
            return new RemoteCallResult<bool>(){
                Error = error,
                Response = rsp,
            };
        }
        public RemoteCallResult<bool> Call (string deviceIp, UInt16 port, UInt32 idGroup, UInt32 offset, int sendTimeout = 1000, int receiveTimeout = 1000)
        {
            return Call(deviceIp, ConnectionType.Ethernet,port,idGroup,offset,sendTimeout,receiveTimeout);
        }
        public RemoteCallResult<bool> Call (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, int sendTimeout = 1000, int receiveTimeout = 1000)
        {
            // An empty array here means the same as Array.Empty in the generic version: the call
            // carries no payload.
            var ret = GetAcpClient(deviceIp, connectionType).AcpCall(port, idGroup, offset, new byte[0], out var response, sendTimeout, receiveTimeout);
            string error= null;
            bool rsp = false;
            if (ret != ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                error = ACPNativeMethods.GetError(ret);
            }else{
                try{
                    rsp = BitConverter.ToBoolean(response, 0);
                }catch (Exception e){
                    error = e.Message;
                }
            }
            return new RemoteCallResult<bool>(){
                Error = error,
                Response = rsp,
            };
        }
        public async Task<RemoteCallResult<byte[]>> CallAsync (string deviceIp, UInt16 port, UInt32 idGroup,UInt32 offset,byte[] request,Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            return await CallAsync(deviceIp,ConnectionType.Ethernet,port, idGroup, offset, request, sendTimeout, receiveTimeout);
        }
        /// <summary>
        /// Task.Run only moves the blocking Call onto the thread pool. Nothing cancels it, so the
        /// send and receive timeouts are the only bound on how long the task runs.
        /// </summary>
        public async Task<RemoteCallResult<byte[]>> CallAsync (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, byte[] request, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            return await Task.Run(()=>{
                return Call(deviceIp,connectionType, port, idGroup, offset, request, sendTimeout, receiveTimeout);
            });
        }
        public async Task<RemoteCallResult<TResponse>> CallAsync<TRequest, TResponse> (string deviceIp, UInt16 port, UInt32 idGroup,UInt32 offset,TRequest request,Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            return await CallAsync<TRequest, TResponse>(deviceIp,ConnectionType.Ethernet,port, idGroup, offset, request, sendTimeout, receiveTimeout);
        }
        public async Task<RemoteCallResult<TResponse>> CallAsync<TRequest, TResponse> (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, TRequest request, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            return await Task.Run(()=>{
                return Call<TRequest, TResponse>(deviceIp,connectionType, port, idGroup, offset, request, sendTimeout, receiveTimeout);
            });
        }
        public async Task<RemoteCallResult<TResponse>> CallAsync<TResponse> (string deviceIp, UInt16 port, UInt32 idGroup, UInt32 offset, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            return await CallAsync<TResponse>(deviceIp,ConnectionType.Ethernet,port, idGroup, offset, sendTimeout, receiveTimeout);
        }
        public async Task<RemoteCallResult<TResponse>> CallAsync<TResponse> (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000) where TResponse : new()
        {
            return await Task.Run(()=>{
                return Call<TResponse>(deviceIp,connectionType, port, idGroup, offset, sendTimeout, receiveTimeout);
            });
        }
        public async Task<RemoteCallResult<bool>> CallAsync<TRequest> (string deviceIp, UInt16 port, UInt32 idGroup,UInt32 offset,TRequest request,Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            return await CallAsync(deviceIp,ConnectionType.Ethernet,port,idGroup,offset,request,sendTimeout,receiveTimeout);
        }
        public async Task<RemoteCallResult<bool>> CallAsync<TRequest> (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, TRequest request, Int32 sendTimeout = 1000, Int32 receiveTimeout = 1000)
        {
            return await Task.Run(()=>{
                    return Call(deviceIp,connectionType,port,idGroup,offset,request,sendTimeout,receiveTimeout);
                });
        }
        public async Task<RemoteCallResult<bool>> CallAsync (string deviceIp, UInt16 port, UInt32 idGroup, UInt32 offset, int sendTimeout = 1000, int receiveTimeout = 1000)
        {
            return await CallAsync(deviceIp, ConnectionType.Ethernet,port,idGroup,offset,sendTimeout,receiveTimeout);
        }
        public async Task<RemoteCallResult<bool>> CallAsync (string deviceIp,ConnectionType connectionType, UInt16 port, UInt32 idGroup, UInt32 offset, int sendTimeout = 1000, int receiveTimeout = 1000)
        {
            return await Task.Run(()=>{
                return Call(deviceIp,connectionType,port,idGroup,offset,sendTimeout,receiveTimeout);
            });
        }
        public RemoteCallResult<bool> Transfer(string deviceIp,uint offset,string srcFilePath, string destFolderPath, Action<FileTransferEventArgs> callback){
            return Transfer(deviceIp,ConnectionType.Ethernet,offset,srcFilePath,destFolderPath,callback);
        }
        /// <summary>
        /// Unlike Call, the whole operation, including the client lookup, is inside the try, so
        /// every failure is reported through Error. Response is true only when the native call
        /// returns the success code. The transfer id that comes back is not returned to the caller.
        /// </summary>
        public RemoteCallResult<bool> Transfer(string deviceIp,ConnectionType connectionType,uint offset,string srcFilePath, string destFolderPath, Action<FileTransferEventArgs> callback){
            string error = null;
            var result = false;
            try{
                var ret = GetAcpClient(deviceIp, connectionType).Transfer(offset,srcFilePath,destFolderPath,
                x =>{
                    if(callback!=null){
                        var args = new FileTransferEventArgs(
                            x.TransferId,
                            x.Progress,
                            x.Error,
                            (Melmenex.Ide.TargetCore.FileTransferStatus)x.Status
                        );
                        callback?.Invoke(args);
                        // Copying Interrupt back lets the caller's handler ask the native transfer
                        // to stop from inside the progress callback.
                        x.Interrupt = args.Interrupt;
                    }
                },
                out var transferId);
                
                if(ret != ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS){
                    error = ACPNativeMethods.GetError(ret);
                }else{
                    result = true;
                }
            }catch(Exception e){
                error = e.Message;
            }
            return new RemoteCallResult<bool>(){
                Error = error,
                Response = result,
            };
        }
        public RemoteCallResult Publish(string deviceIp,uint idGroup, uint offset, string topic, IntPtr data, uint dataLen)
        {
            return Publish(deviceIp,ConnectionType.Ethernet,idGroup,offset,topic,data,dataLen);
        }
        /// <summary>
        /// The data pointer and length go to the native publish unchanged. The result carries only
        /// Error, and a null Error means success.
        /// </summary>
        public RemoteCallResult Publish(string deviceIp,ConnectionType connectionType, uint idGroup, uint offset, string topic, IntPtr data, uint dataLen)
        {
            var ret=GetAcpClient(deviceIp,connectionType).libacp_Publish(

            idGroup,
            offset,
            topic,
            data,
            dataLen
            );

            return new RemoteCallResult(){
                Error=ret == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS? null : ACPNativeMethods.GetError(ret),
                
            };
        }
        
        public RemoteCallResult Subscribe(string deviceIp,string topic,Action<uint,uint,string,IntPtr,uint,IntPtr> callback,IntPtr lpContext)
        {
            return Subscribe(deviceIp,ConnectionType.Ethernet,topic,callback,lpContext);
        }
        /// <summary>
        /// The callback and lpContext are handed to the native subscribe as they are. lpContext is
        /// not read or changed here.
        /// </summary>
        public RemoteCallResult Subscribe(string deviceIp,ConnectionType connectionType,string topic,Action<uint,uint,string,IntPtr,uint,IntPtr> callback,IntPtr lpContext)
        {
            
            var ret=GetAcpClient(deviceIp,connectionType).libacp_Subscribe(
            topic,
            callback,
            lpContext
            );

            return new RemoteCallResult(){
                Error=ret == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS? null : ACPNativeMethods.GetError(ret),
                
            };
            
        }
        public RemoteCallResult Unsubscribe(string deviceIp,string topic)
        {
            return Unsubscribe(deviceIp,ConnectionType.Ethernet,topic);
        }
        /// <summary>
        /// Passes the topic through to the native unsubscribe. As with Publish, the result carries
        /// only Error, and null means success.
        /// </summary>
        public RemoteCallResult Unsubscribe(string deviceIp,ConnectionType connectionType,string topic)
        {   
            var ret=GetAcpClient(deviceIp,connectionType).libacp_Unsubscribe(
            topic
            );

            return new RemoteCallResult(){
                Error=ret == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS? null : ACPNativeMethods.GetError(ret),
                
            };
        }
        /// <summary>
        /// The pool entry for this address and connection type must be a ClientProxy. Any other
        /// type makes the cast yield null, and reading Client then throws a NullReferenceException.
        /// </summary>
        private AcpClient GetAcpClient (string deviceIp, ConnectionType connectionType)
        {
            return ( _clientPool.GetOrAdd(deviceIp, connectionType) as ClientProxy).Client;
        }
    }
}
