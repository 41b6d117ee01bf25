/*
 * Manages a native subscription client for PLC variables and topics. Init creates the native
 * instance, starts its loop and sets the reconnect delay. SubCall records add requests and drops
 * delete requests by Subid before sending them. After every successful connection, ConnCallback
 * resends each recorded request, so subscriptions survive reconnects. OnRouterEvent decodes each
 * SymbolSubResp, copies its Subid into the recorded request with the same Reqid so a later delete
 * can remove it, and then forwards the result. Topic publish and subscribe methods share
 * isLoopStart, so only the first of them, or RegisterRouterEvent, calls loop start again.
 */
using Google.Protobuf;
using acp_idl.write;
using Subplc;
using melmenex.acpsharp.acp.native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// 订阅节点
    /// </summary>
    public partial class AcpSub : AcpNode
    {
        private IntPtr _handler;
        private byte[] _repbuffer;
        private ConnState _connState;
        private ACPNativeMethods.AcpConnCallback _callback;
        private Action<ConnState> _connStateAction;
        private Action<Request> _requestCallback;
        /// <summary>
        /// Readonly delegates are created once in the constructor and kept in fields, so the
        /// methods passed to native code stay reachable while this node lives.
        /// </summary>
        private readonly ACPNativeMethods.pfnSubscribeCallbackClient _subwinscriberCallback;
        private Action<VariableSubscriptionResult> _routerCallback;
        private readonly ACPNativeMethods.pfnRegisetrRouterEvent _routerEventCallback;
        private readonly object _writeLockObj = new object();

        /// <summary>
        /// 订阅的变量列表
        /// </summary>
        private readonly List<SymbolSubReq> subscribedSymbols = new List<SymbolSubReq>();

        /// <summary>
        /// Cleared by the first call of RegisterRouterEvent, libacp_Subscribe_Request or
        /// libacp_Subscribe, so only that call starts the loop.
        /// </summary>
        private bool isLoopStart = true;

        public unsafe AcpSub()
        {
            _subwinscriberCallback = MsgHandler;
            _routerEventCallback = OnRouterEvent;
        }
        public override AcpNodeType NodeType => AcpNodeType.Sub;

        /// <summary>
        /// 初始化库
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="connectionType"></param>
        /// <param name="buffer_size"></param>
        /// <param name="connStateAction"></param>
        /// <returns></returns>
        public IntPtr Init(string deviceID, ACPNativeMethods.ConnectionType connectionType, int buffer_size, Action<ConnState> connStateAction)
        {
            _connStateAction = connStateAction;
            _deviceId = deviceID;
            _repbuffer = new byte[buffer_size];
            _callback = new ACPNativeMethods.AcpConnCallback(ConnCallback);
            _handler = ACPNativeMethods.acp_client_init_net(deviceID, connectionType, _callback);
            // The loop is started right after the instance is created, before any subscription
            // call.
            ACPNativeMethods.libacp_loop_start_net(_handler);
            ACPNativeMethods.libacp_reconnect_delay_set(_handler, 1);
            return _handler;
        }
        /// <summary>
        /// 反初始化库
        /// </summary>
        public void UnInit()
        {
            if (_handler != IntPtr.Zero)
            {
                ACPNativeMethods.libacp_releaseInstance(_handler);
                _handler = IntPtr.Zero;
            }
        }
        /// <summary>
        /// 设备id上线下线通知
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="context"></param>
        /// <param name="rc">0=连接成功  非0=连接失败</param>
        public void ConnCallback(ref ACPNativeMethods.AcpDeviceId deviceId, IntPtr context, int rc)
        {
            _connState = (ConnState)rc;
            // The list holds only active add requests, since deletes remove them, so this resends
            // exactly the subscriptions still wanted, each with a 500 ms timeout.
            if (_connState == ConnState.SuccessfulConnection)
            {
                lock (subscribedSymbols)
                {
                    foreach (var subscribedSymbol in subscribedSymbols)
                    {
                        InternalSubCall(subscribedSymbol, 500);
                    }
                }
            }
            // Callers are notified after the resend, so the state they see follows the restored
            // subscriptions.
            _connStateAction?.Invoke(_connState);
        }

        /// <summary>
        /// PLC变量订阅ACP接口
        /// </summary>
        /// <param name="request"></param>
        /// <param name="timeout_ms"></param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode SubCall(SymbolSubReq request, long timeout_ms = 500)
        {
            // Add requests are recorded before sending, so one is kept for resending even if the
            // send returns an error.
            if (request.ReqType == SymbolSubType.Add)
            {
                lock (subscribedSymbols)
                {
                    subscribedSymbols.Add(request);
                }
            }
            else if (request.ReqType == SymbolSubType.Del)
            {
                lock (subscribedSymbols)
                {
                    // Matches by the Subid that OnRouterEvent copied from the PLC's response. For
                    // example, an add with Reqid 7 answered with Subid 42 is stored with Subid 42,
                    // and a delete for 42 removes it so it is not resent. Before any response
                    // arrives the stored Subid is still the protobuf default of 0.
                    subscribedSymbols.RemoveAll(item => item.Subid == request.Subid);
                }
            }
            return InternalSubCall(request, timeout_ms);
        }

        public ACPNativeMethods.AcpErrorCode RegisterRouterEvent(Action<VariableSubscriptionResult> callback)
        {
            if (isLoopStart)
            {
                isLoopStart = false;
                if (ACPNativeMethods.libacp_loop_start_net(_handler) != 0)
                {
                    return ACPNativeMethods.getError_Win();
                }
            }
            // The callback is stored before native registration, so events that arrive right after
            // registration find it; a later call replaces it.
            _routerCallback = callback;
            return ACPNativeMethods.libacp__registerRouterEvent_net(_handler, _routerEventCallback);
        }

        private unsafe void OnRouterEvent(ushort port, byte* req, uint req_len, void* lpContext)
        {
            //获取订阅结果数据
            var data = new byte[req_len];
            // req_len bytes are copied from native memory into a managed array before protobuf
            // parsing.
            Marshal.Copy((IntPtr)req, data, 0, (int)req_len);
            var symbolSubResp = new SymbolSubResp();
            symbolSubResp.MergeFrom(data);
            //构建订阅变量返回结果数据，通过回调方法传递给订阅调用方

            var result = new VariableSubscriptionResult
            {
                RequestId = symbolSubResp.Reqid,
                Type = symbolSubResp.Type,
                SubId = symbolSubResp.Subid,
                Variables = symbolSubResp.Symbols.Select(symbol => new SubscribedVariable
                {
                    VarName = symbol.Symbol,
                    VarType = symbol.Type,
                    TimeMSec = symbol.TimeMSec,
                    VarBuffer = symbol.Value.ToByteArray()
                }).ToArray(),
                FaliedVarNames = symbolSubResp.Faliedsymbols.ToArray()
            };
            lock (subscribedSymbols)
            {
                // Only the first recorded request with a matching Reqid receives the Subid.
                var sumReq = subscribedSymbols.FirstOrDefault(item => item.Reqid == symbolSubResp.Reqid);
                if (sumReq != null)
                {
                    sumReq.Subid = symbolSubResp.Subid;
                }
            }
            // The user callback runs outside the lock, so it can call SubCall without waiting on
            // subscribedSymbols.
            _routerCallback?.Invoke(result);
        }

        /// <summary>
        /// 反注册订阅事件
        /// </summary>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode UnregisterRouterEvent()
        {
            return ACPNativeMethods.libacp__unregisterRouterEvent_net(_handler);
        }

        /// <summary>
        /// 发布
        /// </summary>
        /// <param name="idGroup"></param>
        /// <param name="idOffset">时间偏移</param>
        /// <param name="szTopic"></param>
        /// <param name="data"></param>
        /// <param name="dataLen"></param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode libacp_Publish(uint idGroup, uint idOffset, string szTopic, IntPtr data, uint dataLen)
        {

            // A nonzero native return is turned into the last native error.
            if (ACPNativeMethods.libacp_publish(_handler, idGroup, idOffset, szTopic, data, dataLen) != 0)
            {
                return ACPNativeMethods.getError_Win();
            }
            return ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS;
        }

        public ACPNativeMethods.AcpErrorCode libacp_Subscribe_Request(string szTopic, Action<Request> Requestcallback, IntPtr lpContext)
        {
            if (isLoopStart)
            {
                isLoopStart = false;
                if (ACPNativeMethods.libacp_loop_start_net(_handler) != 0)
                {
                    return ACPNativeMethods.getError_Win();
                }
            }
            // One callback serves every topic subscribed through this method; each call replaces
            // the previous callback for all of them.
            _requestCallback = Requestcallback;
            if (ACPNativeMethods.libacp_subscribe(_handler, szTopic, _subwinscriberCallback, lpContext) != 0)
            {
                return ACPNativeMethods.getError_Win();
            }
            return ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS;
        }

        public ACPNativeMethods.AcpErrorCode libacp_Subscribe(string szTopic, ACPNativeMethods.pfnSubscribeCallbackClient callback, IntPtr lpContext)
        {
            if (isLoopStart)
            {
                isLoopStart = false;
                if (ACPNativeMethods.libacp_loop_start_net(_handler) != 0)
                {
                    return ACPNativeMethods.getError_Win();
                }
            }
            // The caller's delegate goes straight to native code and is not stored here, so the
            // caller must keep it reachable.
            if (ACPNativeMethods.libacp_subscribe(_handler, szTopic, callback, lpContext) != 0)
            {
                return ACPNativeMethods.getError_Win();
            }
            return ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS;
        }

        public ACPNativeMethods.AcpErrorCode libacp_Unsubscribe(string szTopic)
        {
            if (ACPNativeMethods.libacp_unsubscribe(_handler, szTopic) != 0)
            {
                return ACPNativeMethods.getError_Win();
            }
            return ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS;
        }

        /// <summary>
        ///  重连
        /// </summary>
        /// <returns></returns>
        public bool Reconnect(int timeOutMs)
        {
            return false;
        }
        #region private
        /// <summary>
        /// Wraps a topic message's group, offset and copied payload in a ReadWriteRequest for the
        /// user callback; szTopic and lpContext are not passed on.
        /// </summary>
        private void MsgHandler(uint idGroup, uint idOffset, string szTopic, IntPtr req, uint req_len, IntPtr lpContext)
        {
            byte[] msgdata = new byte[req_len];
            Marshal.Copy(req, msgdata, 0, (int)req_len);
            Request request = new Request();
            var readWrite = new acp_idl.readwrite.ReadWriteRequest()
            {
                IdGroup = idGroup,
                Offset = idOffset,
                Data = Google.Protobuf.ByteString.CopyFrom(msgdata)
            };
            request.ReadWriteReq = readWrite;
            _requestCallback?.Invoke(request);
        }

        #endregion
    }
}
