/*
 * Wraps an AcpServerNode as a request/reply server. The constructor registers the component name
 * and port with the node at once. Each routed request the node receives passes through HandleReq
 * to the ReadWriteRequestEvent handler, and that handler's response goes back as the reply. Start
 * and Stop run the node's work loop, Publish and Subscribe forward to the node and cast its result
 * to AcpErrorCode, and Dispose only calls UnInit.
 */
using System;
using melmenex.acpsharp.acp.native;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace melmenex.acpsharp.acp
{

    public class AcpServer : IAcpServer, IDisposable
    {
        /// <summary>
        /// When several handlers are attached, the reply comes from the last one invoked, as for
        /// any multicast Func.
        /// </summary>
        public event Func<acp_idl.readwrite.ReadWriteRequest, acp_idl.readwrite.ReadWriteResponse> ReadWriteRequestEvent;

        /// <summary>
        /// 初始化连接
        /// </summary>
        /// <param name="szCmpName"></param>
        /// <param name="port">tcp请使用16200 modbustcp请使用502</param>
        public AcpServer(string szCmpName, uint port)
        {
            Init(szCmpName,port);
        }



        private AcpServerNode _acpServerNode;

        public bool IsInit => _acpServerNode?.IsInit ?? false;

        public string szCmpName { get;  private set; }
        public uint Port { get; private set; }


        /// <summary>
        /// An existing node is reused, so a second Init re-registers on the same object; the node
        /// releases its previous handle first.
        /// </summary>
        private bool Init(string szCmpName, uint port)
        {
            this.szCmpName = szCmpName;
            this.Port = port;
            if(_acpServerNode == null)
            {
                _acpServerNode = new AcpServerNode();
            }
            _acpServerNode.Init(szCmpName, port, HandleReq);
            return _acpServerNode.IsInit;
        }

        public void UnInit()
        {
            _acpServerNode?.UnInit();            
        }

        public void Dispose()
        {
            UnInit();
        }




        public AcpErrorCode Start()
        {
            return (AcpErrorCode)_acpServerNode?.Start()!;
        }

        public AcpErrorCode Stop()
        {
            return (AcpErrorCode)_acpServerNode?.Stop()!;
        }

        protected virtual acp_idl.readwrite.ReadWriteResponse HandleReq(acp_idl.readwrite.ReadWriteRequest readWriteRequest)
        {
            return ReadWriteRequestEvent?.Invoke(readWriteRequest);
        }

        public AcpErrorCode Publish(string szTopic, acp_idl.write.Request request)
        {
            return (AcpErrorCode)_acpServerNode.Publish(szTopic, request);
        }

        public AcpErrorCode Subscribe(string szTopic, acp_idl.write.Request request)
        {
            return (AcpErrorCode)_acpServerNode.Subscribe(szTopic, request);
        }
    }
}
