// Stands in for the device's request routing on its system ports (504 queries, 505 operations): one
// handler per (group, offset); each file of handlers adds its own entries to the port's table.
using System.Collections.Generic;
using System.Linq;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace AcpDevice
{
    public sealed class OffsetHandlers
    {
        private readonly Dictionary<(uint Group, uint Offset), PortHandler> _handlers = new Dictionary<(uint, uint), PortHandler>();

        /// <summary>The table that answers a port of the server, made on first use.</summary>
        public static OffsetHandlers Of(AcpDeviceServer server, ushort port)
        {
            if (server.Handlers.TryGetValue(port, out var handler) && handler.Target is OffsetHandlers table)
                return table;
            table = new OffsetHandlers();
            server.Handlers[port] = table.Handle;
            return table;
        }

        public PortHandler this[uint group, uint offset]
        {
            get => _handlers.TryGetValue((group, offset), out var handler) ? handler : null;
            set => _handlers[(group, offset)] = value;
        }

        private byte[] Handle(Device device, uint group, uint offset, byte[] data)
        {
            if (_handlers.TryGetValue((group, offset), out var handler))
                return handler(device, group, offset, data);
            throw new AcpDeviceException(_handlers.Keys.Any(k => k.Group == group) ? AcpErrorCode.ACP_ERR_INVAILD_IDOFFSET : AcpErrorCode.ACP_ERR_INVAILD_IDGROUP);
        }
    }
}
