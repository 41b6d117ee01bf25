// Stands in for the device's plugin service (port 770, group 210000): it installs the .deb packages
// transferred to the device, lists, uninstalls, starts/stops and enables/disables them, restarts,
// refreshes, and reports each request's status by its uuid (Pulgin messages; 015's Protos.OS.Device
// ones are the same on the wire). A package's control fields (read with dpkg-deb, nothing is
// installed on this machine) give its name, version, Product and Pack-Type (lib, cmp or service).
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
        /// <summary>errCode: done (or accepted), failed, no such package, still running (status only).</summary>
        public const uint Success = 1, Failed = 2, NotFound = 3, Running = 9;
        private const uint Install = 20001, Uninstall = 20002, Query = 20003, Restart = 20004, Status = 20005,
            Start = 20006, Stop = 20007, Enable = 20008, Disable = 20009, Flush = 20010;

        /// <summary>An installed package; a service runs, and anything installed is enabled, until told otherwise.</summary>
        private sealed class Package
        {
            public string DebName, File, Name, Version, PackType, Product, Maintainer, Description;
            public long Size;
            public DateTime InstallTime = DateTime.Now;
            public bool Enabled = true, Active = true;
        }

        private readonly Dictionary<string, Task<uint>> _requests = new Dictionary<string, Task<uint>>();
        /// <summary>Per device: package name → the installed package (one version of each).</summary>
        private readonly Dictionary<Device, Dictionary<string, Package>> _installed = new Dictionary<Device, Dictionary<string, Package>>();

        /// <summary>The packages installed on a device: deb name → its file on the device.</summary>
        public IReadOnlyDictionary<string, string> Installed(Device device)
        {
            lock (_installed) return Packages(device).Values.ToDictionary(p => p.DebName, p => p.File);
        }

        public byte[] Handle(Device device, uint group, uint offset, byte[] data)
        {
            if (group != Group)
                throw new AcpDeviceException(AcpErrorCode.ACP_ERR_INVAILD_IDGROUP);
            switch (offset)
            {
                case Install:
                    var install = installReq.Parser.ParseFrom(data);
                    var added = Read(install.DebName, device.PathOf(install.Path + "/" + install.DebName));
                    if (added != null)
                        Run(install.Uuid, device, packages => packages[added.Name] = added);
                    return new installResp { Uuid = install.Uuid, Package = added?.Name ?? "", PackType = added?.PackType ?? "", Product = added?.Product ?? "", ErrCode = added == null ? Failed : Success }.ToByteArray();
                case Uninstall:
                    var uninstall = uninstallReq.Parser.ParseFrom(data);
                    var removed = Find(device, uninstall.DebName);
                    if (removed != null)
                        Run(uninstall.Uuid, device, packages => packages.Remove(removed.Name));
                    return new uninstallResp { Uuid = uninstall.Uuid, Package = removed?.Name ?? "", PackType = removed?.PackType ?? "", Product = removed?.Product ?? "", ErrCode = removed == null ? NotFound : Success }.ToByteArray();
                case Query:
                    var query = queryReq.Parser.ParseFrom(data);
                    var resp = new queryResp { Uuid = query.Uuid, ErrCode = Success };
                    lock (_installed)
                        resp.Info.AddRange(Packages(device).Values.Select(p => new queryRespDtat
                        {
                            Package = p.Name, PackType = p.PackType, Name = p.Name, Version = p.Version, InstallTime = p.InstallTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            DebName = p.DebName, Product = p.Product, Copyright = p.Maintainer, Dec = p.Description, Size = (uint)p.Size,
                            SsStatus = p.PackType != "service" ? 0u : p.Active ? 1u : 2u, EdStatus = p.Enabled ? 3u : 4u,
                        }));
                    return resp.ToByteArray();
                case Restart:
                    var restart = restartReq.Parser.ParseFrom(data);
                    // A restart reloads the installed packages: each one's file must still be there.
                    Run(restart.Uuid, () => Installed(device).Values.All(File.Exists) ? Success : Failed);
                    return new restartResp { Uuid = restart.Uuid, ErrCode = Success }.ToByteArray();
                case Status:
                    var status = statustReq.Parser.ParseFrom(data);
                    Task<uint> task;
                    lock (_requests) _requests.TryGetValue(status.Uuid, out task);
                    return new statusResp { Uuid = status.Uuid, ErrCode = task == null ? Failed : task.IsCompleted ? task.Result : Running }.ToByteArray();
                case Start:
                case Stop:
                    // stopReq/stopResp carry the same fields as startReq/startResp, as do disable's and enable's.
                    var start = startReq.Parser.ParseFrom(data);
                    var service = Find(device, start.DebName);
                    // Only a service starts and stops.
                    uint code = service == null ? NotFound : service.PackType != "service" ? Failed : Success;
                    if (code == Success)
                        Run(start.Uuid, device, packages => service.Active = offset == Start);
                    return new startResp { Uuid = start.Uuid, ErrCode = code }.ToByteArray();
                case Enable:
                case Disable:
                    var enable = enableReq.Parser.ParseFrom(data);
                    var package = Find(device, enable.DebName);
                    if (package != null)
                        Run(enable.Uuid, device, packages => package.Enabled = offset == Enable);
                    return new enableResp { Uuid = enable.Uuid, ErrCode = package == null ? NotFound : Success }.ToByteArray();
                case Flush:
                    var flush = flushReq.Parser.ParseFrom(data);
                    // Reads the package list again: packages whose file is gone drop out.
                    Run(flush.Uuid, device, packages =>
                    {
                        foreach (var gone in packages.Values.Where(p => !File.Exists(p.File)).ToList())
                            packages.Remove(gone.Name);
                    });
                    return new flushResp { Uuid = flush.Uuid, ErrCode = Success }.ToByteArray();
                default:
                    throw new AcpDeviceException(AcpErrorCode.ACP_ERR_INVAILD_IDOFFSET);
            }
        }

        private void Run(string uuid, Func<uint> work)
        {
            lock (_requests) _requests[uuid] = Task.Run(work);
        }

        /// <summary>Runs a change of the device's packages as the request's job.</summary>
        private void Run(string uuid, Device device, Action<Dictionary<string, Package>> change)
        {
            Run(uuid, () =>
            {
                lock (_installed) change(Packages(device));
                return Success;
            });
        }

        private Dictionary<string, Package> Packages(Device device)
        {
            if (!_installed.TryGetValue(device, out var packages))
                _installed[device] = packages = new Dictionary<string, Package>();
            return packages;
        }

        private Package Find(Device device, string debName)
        {
            lock (_installed) return Packages(device).Values.FirstOrDefault(p => p.DebName == debName);
        }

        /// <summary>
        /// The package in a .deb file (an ar archive), null when there is none. Without control fields
        /// the name and version come from the file name (name_version_arch.deb).
        /// </summary>
        private static Package Read(string debName, string file)
        {
            if (file == null || !File.Exists(file) || !File.ReadAllBytes(file).AsSpan().StartsWith("!<arch>\n"u8))
                return null;
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, value) in PackageRepository.DebControl.Read(file))
                fields[name] = value;
            var parts = Path.GetFileNameWithoutExtension(debName).Split('_');
            return new Package
            {
                DebName = debName, File = file, Size = new FileInfo(file).Length,
                Name = fields.GetValueOrDefault("Package", parts[0]), Version = fields.GetValueOrDefault("Version", parts.ElementAtOrDefault(1) ?? ""),
                PackType = fields.GetValueOrDefault("Pack-Type", "lib"), Product = fields.GetValueOrDefault("Product", ""),
                Maintainer = fields.GetValueOrDefault("Maintainer", ""), Description = fields.GetValueOrDefault("Description", ""),
            };
        }
    }
}
