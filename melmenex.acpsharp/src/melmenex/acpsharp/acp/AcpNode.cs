/*
 * Base for request and subscription nodes, holding the device id and port; node type defaults to
 * Rep.
 */
using melmenex.acpsharp.acp.native;

namespace melmenex.acpsharp.acp
{
    public class AcpNode : IAcpNode
    {
        protected string _deviceId;
        protected ushort _port = 0;

        public virtual AcpNodeType NodeType => AcpNodeType.Rep;

        /// <summary>
        /// ACP设备ID
        /// </summary>
        public string DeviceID => _deviceId;
    }
}
