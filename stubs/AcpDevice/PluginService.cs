// Stands in for the device's plugin service (port 770, group 210000): it installs the .deb packages
// transferred to the device, restarts, and reports each request's status by its uuid (Pulgin
// messages; 015's Protos.OS.Device ones are the same on the wire).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using Pulgin;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace AcpDevice
{
    public sealed class PluginService
    {
        public const ushort Port = 770;
        public const uint Group = 210000;
        /// <summary>statusResp.errCode: done, failed, still running.</summary>
        public const uint Success = 1, Failed = 2, Running = 9;
        private const uint Install = 20001, Restart = 20004, Status = 20005;

        private readonly Dictionary<string, Task<uint>> _requests = new Dictionary<string, Task<uint>>();
        private readonly Dictionary<Device, Dictionary<string, string>> _installed = new Dictionary<Device, Dictionary<string, string>>();

        /// <summary>The packages installed on a device: deb name → its file on the device.</summary>
        public IReadOnlyDictionary<string, string> Installed(Device device)
        {
            lock (_installed) return _installed.TryGetValue(device, out var d) ? new Dictionary<string, string>(d) : new Dictionary<string, string>();
        }

        public byte[] Handle(Device device, uint group, uint offset, byte[] data)
        {
            if (group != Group)
                throw new AcpDeviceException(AcpErrorCode.ACP_ERR_INVAILD_IDGROUP);
            switch (offset)
            {
                case Install:
                    var install = installReq.Parser.ParseFrom(data);
                    var file = device.PathOf(install.Path + "/" + install.DebName);
                    Run(install.Uuid, () => InstallDeb(device, install.DebName, file));
                    return new installResp { Uuid = install.Uuid }.ToByteArray();
                case Restart:
                    var restart = restartReq.Parser.ParseFrom(data);
                    // A restart reloads the installed packages: each one's file must still be there.
                    Run(restart.Uuid, () => Installed(device).Values.All(File.Exists) ? Success : Failed);
                    return new restartResp { Uuid = restart.Uuid }.ToByteArray();
                case Status:
                    var status = statustReq.Parser.ParseFrom(data);
                    Task<uint> task;
                    lock (_requests) _requests.TryGetValue(status.Uuid, out task);
                    return new statusResp { Uuid = status.Uuid, ErrCode = task == null ? Failed : task.IsCompleted ? task.Result : Running }.ToByteArray();
                default:
                    throw new AcpDeviceException(AcpErrorCode.ACP_ERR_INVAILD_IDOFFSET);
            }
        }

        private void Run(string uuid, Func<uint> work)
        {
            lock (_requests) _requests[uuid] = Task.Run(work);
        }

        private uint InstallDeb(Device device, string debName, string file)
        {
            // A .deb is an ar archive.
            if (file == null || !File.Exists(file) || !File.ReadAllBytes(file).AsSpan().StartsWith("!<arch>\n"u8))
                return Failed;
            lock (_installed)
            {
                if (!_installed.TryGetValue(device, out var d))
                    _installed[device] = d = new Dictionary<string, string>();
                d[debName] = file;
            }
            return Success;
        }
    }
}
