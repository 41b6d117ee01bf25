/*
 * Client side of the ACP library, combining a request object for synchronous read/write calls with
 * a subscription object for publish/subscribe and connection-state changes. Init, run from the
 * constructor, initialises the native library and both objects. State changes from the
 * subscription object update State and then reach ConnStateCallback. ReadWrite and AcpCall send a
 * group, offset and byte payload to a port and wait for the reply, using the constructor timeouts
 * when a call passes 0. Topic callbacks are kept in a dictionary and dispatched by topic from one
 * shared callback; UnInit, Dispose and the finaliser release both objects.
 */
using acp_idl.enumdef;
using acp_idl.readwrite;
using acp_idl.write;
using melmenex.acpsharp.acp.native;
using System;
using System.Collections.Concurrent;
using System.Linq;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace melmenex.acpsharp.acp
{
    public class BaseAcpClient : IBaseAcpClient, IDisposable
    {
        private int _send_Timeout_ms;
        private int _rev_Timeout_ms;

        public event Action<Request> MsgEvent;
        protected AcpReq _acpReq;
        protected AcpSub _acpSub;

        /// <summary>
        /// Set only by the constructor that takes a port; the other constructor leaves it 0, and
        /// the port-less ReadWrite then sends to port 0.
        /// </summary>
        protected readonly ushort _port;
        public Action<ConnState> ConnStateCallback { get; set; }
        public string DeviceID { get; private set; }
        public ConnectionType ConnectionType { get; private set; }

        public ConnState State { get; private set; }

        public bool ThreadSafe { get => _acpReq.ThreadSafe; set => _acpReq.ThreadSafe = value; }

        /// <summary>
        /// Chains to the main constructor with no state callback, so ConnStateCallback is null
        /// until assigned.
        /// </summary>
        public BaseAcpClient(string deviceID, ushort port, ConnectionType connectionType = ConnectionType.TCP, bool isReconnect = false, int send_timeout_ms = 500, int rec_timeout_ms = 500, int buffer_size = 1024 * 1024 * 10)
            : this(deviceID, connectionType, send_timeout_ms, rec_timeout_ms, buffer_size, null)
        {
            _port = port;
        }

        public BaseAcpClient(string deviceID, ConnectionType connectionType = ConnectionType.TCP, int send_timeout_ms = 500, int rec_timeout_ms = 500, int buffer_size = 1024 * 1024 * 10, Action<ConnState> action = null)
        {
            ConnStateCallback = action;
            Init(deviceID, connectionType, send_timeout_ms, rec_timeout_ms, buffer_size);
        }

        ~BaseAcpClient()
        {
            UnInit();
        }

        #region 装载和卸载

        private void Init(string deviceID, ConnectionType connectionType = ConnectionType.TCP, int send_timeout_ms = 500, int rec_timeout_ms = 500, int buffer_size = 1024 * 1024 * 10)
        {
            DeviceID = deviceID;
            ConnectionType = connectionType;
            this._send_Timeout_ms = send_timeout_ms;
            this._rev_Timeout_ms = rec_timeout_ms;
            ACPNativeMethods.AcpInit();
            // Each object is created once and re-initialised on later calls; the subscription
            // object is given OnConnectionStateChanged to report state.
            if (_acpReq == null)
            {
                _acpReq = new AcpReq();
            }
            _acpReq.Init(deviceID, connectionType, buffer_size);
            if (_acpSub == null)
            {
                _acpSub = new AcpSub();
            }
            _acpSub.Init(deviceID, connectionType, buffer_size, OnConnectionStateChanged);
            // Kept in a field so a single delegate instance is passed for every topic subscription
            // and stays reachable while the client lives.
            _internalCallback = SubscribeCallbackClient;
        }

        protected virtual void OnConnectionStateChanged(ConnState state)
        {
            State = state;
            ConnStateCallback?.Invoke(state);
        }

        public ConnState GetConnState()
        {

            // The probe sends a one-byte payload of 1 with group and offset left at 0. It passes
            // only when the call succeeds and the first reply byte is 1. Any failure, an empty
            // reply or another first byte yields ConnectionTimeout.
            ReadWriteRequest readWriteRequest = new ReadWriteRequest()
            {
                Data = Google.Protobuf.ByteString.CopyFrom(new byte[] { 1 })
            };
            if (ReadWrite(100, readWriteRequest, out var response) == AcpErrorCode.ACP_ERR_SUCCESS)
            {
                if (response?.Data?.FirstOrDefault() == 1)
                {
                    return ConnState.SuccessfulConnection;
                }
            }
            return ConnState.ConnectionTimeout;
        }

        public bool Reconnect(int timeOutMs)
        {
            return false;
        }


        public void Dispose()
        {
            UnInit();
        }

        /// <summary>
        /// 卸载网络库
        /// </summary>
        public void UnInit()
        {
            // Each field is cleared after release, so repeated UnInit calls, such as Dispose
            // followed by the finaliser, find null and skip the release.
            this._acpReq?.UnInit();
            _acpReq = null;
            this._acpSub?.UnInit();
            _acpSub = null;
        }

        #endregion



        #region  通讯基础

        public AcpErrorCode ReadWrite(ReadWriteRequest readWriteRequest, out ReadWriteResponse readWriteResponse,int Send_Timeout_ms=0,int Rev_Timeout_ms=0)
        {
            return ReadWrite(_port, readWriteRequest, out readWriteResponse, Send_Timeout_ms, Rev_Timeout_ms);
        }
        public AcpErrorCode ReadWrite(ushort port, ReadWriteRequest readWriteRequest, out ReadWriteResponse readWriteResponse,int Send_Timeout_ms=0,int Rev_Timeout_ms=0)
        {
            // A timeout of 0 selects the constructor value, while a value such as 200 is used as
            // given.
            var ret = AcpCall(port, readWriteRequest.IdGroup, readWriteRequest.Offset, readWriteRequest.Data.ToByteArray(), out var data,Send_Timeout_ms==0? this._send_Timeout_ms : Send_Timeout_ms, Rev_Timeout_ms == 0 ? this._rev_Timeout_ms : Rev_Timeout_ms);
            // Result is set to AcpErrOk whatever the call returned, so callers must check the
            // returned code; missing reply data becomes an empty ByteString.
            readWriteResponse = new ReadWriteResponse()
            {
                Result = Errors.AcpErrOk,
                Data = data != null ? Google.Protobuf.ByteString.CopyFrom(data) : Google.Protobuf.ByteString.Empty,
            };
            return ret;
        }
        public AcpErrorCode AcpCall(ushort port, uint IdGroup, uint IdOffset, byte[] sendData, out byte[] recvData, int Send_Timeout_ms = 0, int Rev_Timeout_ms = 0)
        {
            return _acpReq.Call(port, IdGroup, IdOffset, sendData, out recvData, Send_Timeout_ms == 0 ? this._send_Timeout_ms : Send_Timeout_ms, Rev_Timeout_ms == 0 ? this._rev_Timeout_ms : Rev_Timeout_ms);
        }
        #endregion
        #region 发布、订阅
        /// <summary>
        /// 发布变量
        /// </summary>
        /// <param name="idGroup">The identifier group.</param>
        /// <param name="idOffset">The identifier offset.</param>
        /// <param name="szTopic">The sz topic.</param>
        /// <param name="data">The data.</param>
        /// <param name="dataLen">The length.</param>
        /// <returns></returns>
        public AcpErrorCode libacp_Publish(uint idGroup, uint idOffset, string szTopic, IntPtr data, uint dataLen)
        {
            // Shared-memory connections reject publishing with an exception instead of returning
            // an error code.
            if (ConnectionType == ConnectionType.DualsSharedMemory)
            {
                throw new Exception(string.Format(Properties.Resources.NotSupportPublishSubscribe, ConnectionType));
            }
            return _acpSub.libacp_Publish(idGroup, idOffset, szTopic, data, dataLen);
        }
 

        /// <summary>
        /// 订阅将要发布的变量，注册acp订阅的响应事件
        /// </summary>
        /// <param name="szTopic">The sz topic.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="lpContext">The lp context.</param>
        /// <returns></returns>
        public AcpErrorCode libacp_Subscribe(string szTopic, pfnSubscribeCallbackClient callback, IntPtr lpContext)
        {
            return _acpSub.libacp_Subscribe(szTopic, callback, lpContext);
        }

        protected Action<uint, uint, string, IntPtr, uint, IntPtr> _subscribeCallbackClient;
        private readonly ConcurrentDictionary<string, Action<uint, uint, string, IntPtr, uint, IntPtr>> _topicCallbacks = new ConcurrentDictionary<string, Action<uint, uint, string, IntPtr, uint, IntPtr>>();
        public AcpErrorCode libacp_Subscribe(string szTopic, Action<uint, uint, string, IntPtr, uint, IntPtr> callback, IntPtr lpContext)
        {
            // Callbacks are kept per topic and fire only for messages on that topic.
            _topicCallbacks.AddOrUpdate(szTopic, callback, (key, existing) => existing + callback);
            // Every topic registers the same internal callback, and SubscribeCallbackClient picks
            // the callbacks for the message's topic. Subscribing a topic twice chains both
            // callbacks, so both run for each message.
            return _acpSub.libacp_Subscribe(szTopic,_internalCallback, lpContext);

        }
        public AcpErrorCode libacp_Subscribe(string szTopic, IntPtr lpContext)
        {
            // Messages arrive as Request objects and are raised on MsgEvent through OnMsgEvent,
            // which subclasses can override.
            return _acpSub.libacp_Subscribe_Request(szTopic, OnMsgEvent, lpContext);

        }

        protected virtual void OnMsgEvent(Request request)
        {
            MsgEvent?.Invoke(request);
        }

        /// <summary>
        /// 取消订阅一个ID， 如果不存的话，什么都不做
        /// </summary>
        /// <param name="szTopic">The sz topic.</param>
        /// <returns></returns>
        public AcpErrorCode libacp_Unsubscribe(string szTopic)
        {
            // Removes every callback chained for the topic, not just one, before the native
            // unsubscribe.
            _topicCallbacks.TryRemove(szTopic, out _);
            return _acpSub.libacp_Unsubscribe(szTopic);
        }


        private pfnSubscribeCallbackClient _internalCallback;
        protected virtual void SubscribeCallbackClient(uint idGroup, uint idOffset, string szTopic, IntPtr data, uint dataLen, IntPtr lpContext)
        {
            // Messages with a null topic, or with a topic that has no entry, are ignored.
            if (szTopic != null && _topicCallbacks.TryGetValue(szTopic, out var topicCallback))
            {
                topicCallback?.Invoke(idGroup, idOffset, szTopic, data, dataLen, lpContext);
            }
        }

        #endregion
    }
}
