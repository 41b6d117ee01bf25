/*
 * Binds a component to the native ACP library and serves it in two ways: routed read/write
 * requests on a port, answered through a managed callback, and topic publish/subscribe. Init
 * registers the component and obtains the handle that every later native call uses. It also adds a
 * router whose callback turns each raw request into a ReadWriteRequest, asks the callback for a
 * response and sends it back. Start must follow Init to run the native loop; Stop ends it and
 * UnInit destroys the handle. Messages on subscribed topics come back through MsgHandler and are
 * raised on RequestCallback.
 */
using Google.Protobuf;
using System;
using System.Runtime.InteropServices;
using acp_idl.readwrite;
using melmenex.acpsharp.acp.native;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace melmenex.acpsharp.acp
{
    public class AcpServerNode : AcpNode
    {
        #region 委托

        // 订阅者的内部处理函数
        private readonly ACPNativeMethods.pfnSubscribeCallbackServer pfnSubscribeCallbackServer;
        private readonly ACPNativeMethods.pfnCmpRegisetrRouterCallback pfnCmpRegisetrRouterCallback;
        #endregion

        private Func<ReadWriteRequest, ReadWriteResponse> _callback;

        /// <summary>
        /// Native component handle; zero means not initialised, and IsInit reads exactly that.
        /// </summary>
        private nint _handler;

        public override AcpNodeType NodeType => AcpNodeType.Rep;

        public bool IsInit => _handler != IntPtr.Zero;
        public Action<acp_idl.write.Request> RequestCallback;
        #region ctor

        /// <summary>
        /// Both callbacks are created once here and kept in readonly fields, so the delegates
        /// handed to native code stay reachable and are the same instances for the lifetime of the
        /// node.
        /// </summary>
        public AcpServerNode()
        {
            pfnSubscribeCallbackServer = MsgHandler;
            pfnCmpRegisetrRouterCallback = RegisetrRouterCallback;
        }


        #endregion
        
        internal IntPtr Init(string szCmpName, uint port, Func<ReadWriteRequest, ReadWriteResponse> callback)
        {
            // Releasing first makes re-initialisation tear down any earlier handle and call finit
            // before init again.
            UnInit();
            _callback = callback;
            var driverInfo = new CmpDrvInfo()
            {
                szCmpName = szCmpName,
            };

            libacpcmp_init();
            var pCmpHandle = IntPtr.Zero;
            _handler = libacpcmp_register(ref driverInfo,null, pCmpHandle, out var ret);

            // The router is bound to the handle just registered; requests arriving on this port
            // reach RegisetrRouterCallback.
            libacpcmp_addrouter(_handler,port,pfnCmpRegisetrRouterCallback,pCmpHandle);
            return _handler;
        }
        
        byte[] _reqBuffer = new byte[100];
        private void RegisetrRouterCallback(ushort port, IntPtr data, uint len, ACPNativeMethods.MsgRequest msgRequest, IntPtr lpContext)
        {
            // A fresh array of exactly len bytes is made per request, so Data holds only this
            // request; for len 4 the ReadWriteRequest carries 4 bytes.
            _reqBuffer = new byte[len];
            Marshal.Copy(data,_reqBuffer,0,(int)len);
            var readWriteRequest = new ReadWriteRequest()
            {
                IdGroup =  msgRequest.nIdGroup,
                Offset = msgRequest.nIdOffset,
                Data = Google.Protobuf.ByteString.CopyFrom(_reqBuffer)
            };

            // With no callback set, nothing is sent back for the request.
            if(_callback != null)
            {
                // The handler in AcpServer returns null when no subscriber is attached; the
                // request is then answered with an empty reply.
                var readWriteResponse = _callback(readWriteRequest);
                var resData = readWriteResponse?.Data.ToByteArray() ?? new byte[0];
                var resLen = resData.Length;
                // The reply is copied to unmanaged memory for the send and freed right after it;
                // an empty reply is sent with length 0.
                var pRes = Marshal.AllocHGlobal(resData.Length);
                Marshal.Copy(resData,0,pRes,resData.Length);
                libacpcmp_send(msgRequest,port,pRes,(uint)resLen,100u,out var nSessionId);            
                Marshal.FreeHGlobal(pRes);
            }
        }

        #region 装载和卸载
        /// <summary>
        /// 卸载网络库
        /// </summary>
        public void UnInit()
        {
            // The handle is reset after destroy, so a second UnInit destroys nothing and IsInit is
            // false.
            if (_handler != IntPtr.Zero)
            {
                libacpcmp_destory(_handler);
                _handler = IntPtr.Zero;
            }

            // finit runs on every call, including when no handle was held.
            libacpcmp_finit();
        }

        #endregion

        #region 消息循环和通讯基础

        /// <summary>
        /// 启动acp工作线程
        /// </summary>
        public AcpErrorCode Start()
        {
            // A nonzero native return is mapped to an AcpErrorCode by getError_Linux; zero means
            // success. Stop follows the same rule.
            var ret = libacpcmp_loop_start(_handler);
            if (ret != 0)
            {
                return getError_Linux();
            }
            return AcpErrorCode.ACP_ERR_SUCCESS;
        }
        /// <summary>
        /// 停止acp工作线程
        /// </summary>
        public AcpErrorCode Stop()
        {
            var ret = libacp_loop_stop(_handler);
            if (ret != 0)
            {
                return getError_Linux();
            }
            return AcpErrorCode.ACP_ERR_SUCCESS;
        }


        #endregion



        #region 发布、订阅
        /// <summary>
        /// 发布变量
        /// </summary>
        /// <param name="szTopic">The sz topic.</param>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public AcpErrorCode Publish(string szTopic, acp_idl.write.Request request)
        {
            // Only the inner ReadWriteReq is published, as its group, offset and data bytes; the
            // outer request wrapper itself is not sent.
            var rqBts  = request.ReadWriteReq.Data.ToByteArray();
            var len = rqBts.Length;
            // 申请变量数据的缓冲区
            IntPtr pBuf = IntPtr.Zero;
            try
            {
                pBuf = Marshal.AllocHGlobal(rqBts.Length);
                Marshal.Copy(rqBts, 0, pBuf, rqBts.Length);

                var ret = ACPNativeMethods.libacpcmp_publish(this._handler, request.ReadWriteReq.IdGroup, request.ReadWriteReq.Offset, szTopic, pBuf, (uint)len);

                if (ret != 0)
                {
                    return getError_Linux();
                }
            }
            finally
            {
                // Freeing in finally releases the buffer on the error return as well as after
                // success.
                if (pBuf != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pBuf);
                }
            }

            return AcpErrorCode.ACP_ERR_SUCCESS;
        }



        /// <summary>
        /// 将将要订阅的数据源注册到acp网络库，注册完成后，可以响应订阅者的请求
        /// </summary>
        /// <param name="szTopic">The sz topic.</param>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public AcpErrorCode Subscribe(string szTopic, acp_idl.write.Request request)
        {
            var lenData = request.CalculateSize();
            var bts = request.ToByteArray();

            var pHandler = IntPtr.Zero;

            // MsgHandler is registered for the topic, so each message on it arrives there and is
            // forwarded to RequestCallback.
            var ret = ACPNativeMethods.libacpcmp_subscribe(this._handler, szTopic, pfnSubscribeCallbackServer, pHandler);

            if (ret != 0)
            {
                return getError_Linux();
            }

            return AcpErrorCode.ACP_ERR_SUCCESS;
        }


        #endregion

        #region 消息处理器

        /// <summary>
        /// 消息处理器，响应订阅者的请求
        /// </summary>
        /// <param name="szTopic"></param>
        /// <param name="indexGroup"></param>
        /// <param name="indexOffset"></param>
        /// <param name="req"></param>
        /// <param name="req_len"></param>
        /// <param name="lpContext"></param>
        private void MsgHandler(string szTopic, uint indexGroup, uint indexOffset, IntPtr req, uint req_len, IntPtr lpContext)
        {
            // req_len bytes are copied before native memory can be reused; as Publish sends them,
            // they are the Data of a ReadWriteReq with the group and offset.
            var bytes = new byte[req_len];
            Marshal.Copy(req, bytes, 0, (int)req_len);
            var request = new acp_idl.write.Request();
            request.ReadWriteReq = new ReadWriteRequest() { IdGroup = indexGroup, Offset = indexOffset, Data = ByteString.CopyFrom(bytes) };
            // With no RequestCallback assigned, the message is dropped.
            RequestCallback?.Invoke(request);
        }
        #endregion

    }
}
