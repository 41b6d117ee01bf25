/*
 * Sends requests through a native client instance. Init stores the device id, allocates one reply
 * buffer and creates the instance with a connection callback. Call sends a request and copies the
 * reply out of that buffer, and UnInit releases the instance. Init must run before Call. Call goes
 * through a lock unless ThreadSafe is turned off.
 */
using melmenex.acpsharp.acp.native;
using System;

namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// 请求节点
    /// </summary>
    public class AcpReq : AcpNode
    {
        /// <summary>
        /// Native instance handle returned by Init; IntPtr.Zero before Init and after UnInit.
        /// </summary>
        private IntPtr _handler;
        /// <summary>
        /// One reply buffer reused by every call; its length caps the size of a reply the native
        /// call can write.
        /// </summary>
        private byte[] _repBuffer;
        private ConnState _connState;
        /// <summary>
        /// Kept in a field so the delegate passed to native code stays reachable for as long as
        /// this node lives.
        /// </summary>
        private ACPNativeMethods.AcpConnCallback _acpConnCallback;

        public override AcpNodeType NodeType => AcpNodeType.Rep;

        /// <summary>
        /// 初始化库
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="connectionType"></param>
        /// <param name="buffer_size">接受数据buffer最大长度</param>
        /// <returns></returns>
        public IntPtr Init(string deviceID, ACPNativeMethods.ConnectionType connectionType, int buffer_size = 10485760)
        {
            _deviceId = deviceID;
            // The buffer size is fixed here for the node's life; the default 10485760 bytes is 10
            // MiB.
            _repBuffer = new byte[buffer_size];
            _acpConnCallback = new ACPNativeMethods.AcpConnCallback(ConnCallback);
            _handler = ACPNativeMethods.acp_client_init_net(deviceID, connectionType, _acpConnCallback);
            return _handler;
        }
        /// <summary>
        /// 反初始化库
        /// </summary>
        public void UnInit()
        {
            // The handle is cleared after release, so a second UnInit call does nothing.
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
            // Only records the state; nothing here reacts to a change.
            _connState = (ConnState)rc;
        }
        /// <summary>
        /// Rep请求(可由子类覆盖实现不同的数据交换策略)
        /// </summary>
        /// <param name="port"></param>
        /// <param name="IdGroup"></param>
        /// <param name="IdOffset"></param>
        /// <param name="sendData"></param>
        /// <param name="recvData"></param>
        /// <param name="reqtimeout_ms"></param>
        /// <param name="recvtimeout_ms"></param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode Call(ushort port, uint IdGroup, uint IdOffset, byte[] sendData, out byte[] recvData, int reqtimeout_ms = 500, int recvtimeout_ms = 500)
        {
            // ThreadSafe defaults to true and can be changed only from inside the assembly. With
            // the lock, concurrent calls cannot interleave their use of _repBuffer.
            if (ThreadSafe)
            {
                lock (_writeLockObj)
                {
                    return InternalCall(port, IdGroup, IdOffset, sendData, out recvData, reqtimeout_ms, recvtimeout_ms);
                }
            }
            else
            {
                return InternalCall(port, IdGroup, IdOffset, sendData, out recvData, reqtimeout_ms, recvtimeout_ms);
            }
        }

        private readonly object _writeLockObj = new object();

        /// <summary>
        /// 是否是线程安全
        /// </summary>
        internal bool ThreadSafe { get; set; } = true;

        private unsafe ACPNativeMethods.AcpErrorCode InternalCall(ushort port, uint IdGroup, uint IdOffset, byte[] sendData, out byte[] recvData, int reqtimeout_ms = 500, int recvtimeout_ms = 500)
        {
            // Passed in as the buffer capacity and replaced by the native call with the reply
            // length. For example, it goes in as 10485760 and comes back as 120 for a 120-byte
            // reply.
            int bufferLength = _repBuffer.Length;
            ACPNativeMethods.AcpErrorCode ret;
            // Both arrays are pinned so the garbage collector cannot move them while native code
            // reads and writes through the pointers.
            fixed (byte* pSend = sendData)
            {
                fixed (byte* pRec = _repBuffer)
                {
                    ret = ACPNativeMethods.acp_client_call_net(_handler, port, IdGroup, IdOffset, pSend, sendData.Length, pRec, ref bufferLength, reqtimeout_ms, recvtimeout_ms);
                }
            }
            if(ret == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                // Copies just the reply bytes into a new array, so the next call reusing
                // _repBuffer does not change data already returned.
                recvData = new byte[bufferLength];
                Array.Copy(_repBuffer, 0, recvData, 0, bufferLength);
                return ret;
            }
            recvData = null;
            return ret;
        }
        /// <summary>
        ///  重连
        /// </summary>
        /// <returns></returns>
        public bool Reconnect(int timeOutMs)
        {
            return false;
        }
    }
}
