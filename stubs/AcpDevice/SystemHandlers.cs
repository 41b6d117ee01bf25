// Stands in for the device's system figures and controls, with this machine's figures: the CPU load
// and temperature (port 504, Cpu 0x0103, offset 1, added to what CpuIsolationHandlers answers), the
// memory (Memory 0x0102, offset 1) and the disk (Disk 0x0101, offset 1); the shutdown and reboot
// (port 505, SystemOperate 0x0105, offset 1: the device goes off, after a reboot it comes back) and
// its runtime service (SystemService 0x0302: restart, offset 2; exists / runs, offset 3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Google.Protobuf;
using Protos.OS.CPU;
using Protos.OS.Disk;
using Protos.OS.Memory;
using Protos.OS.MetaOS;
using Protos.OS.System;
using static AcpDevice.CpuIsolationHandlers;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace AcpDevice
{
    public sealed class SystemHandlers
    {
        public const uint GroupDisk = 0x0101, GroupMemory = 0x0102, GroupSystemService = 0x0302;
        public const uint GetDiskInfo = 1, GetMemoryInfo = 1, SystemServiceManager = 2, SystemServiceSearch = 3;
        /// <summary>The runtime's service on every device.</summary>
        public const string RteService = "melmenexrte";
        /// <summary>How long a reboot keeps the device off, and a restart its runtime.</summary>
        public static readonly TimeSpan RebootTime = TimeSpan.FromSeconds(3), RteRestartTime = TimeSpan.FromSeconds(1);

        /// <summary>When each device's runtime, restarted, runs again.</summary>
        private readonly Dictionary<Device, DateTime> _rteUpAt = new Dictionary<Device, DateTime>();

        /// <summary>
        /// Adds the handlers to the tables of ports 504 and 505; the CPU info and the system control
        /// keep what the handlers already there do.
        /// </summary>
        public static void Attach(AcpDeviceServer server)
        {
            var handlers = new SystemHandlers();
            var adi = OffsetHandlers.Of(server, PortAdi);
            var aoi = OffsetHandlers.Of(server, PortAoi);
            var cpuInfo = adi[GroupCpu, GetCpuInfo];
            adi[GroupCpu, GetCpuInfo] = (device, group, offset, data) => CpuLoad(GetCpuInfoOutput.Parser.ParseFrom(cpuInfo(device, group, offset, data)));
            adi[GroupMemory, GetMemoryInfo] = (device, group, offset, data) => Memory();
            adi[GroupDisk, GetDiskInfo] = (device, group, offset, data) => Disk(device);
            var control = aoi[GroupSystemOperate, SystemCtrl];
            aoi[GroupSystemOperate, SystemCtrl] = (device, group, offset, data) => Control(control, device, group, offset, data);
            aoi[GroupSystemService, SystemServiceManager] = handlers.Manage;
            aoi[GroupSystemService, SystemServiceSearch] = handlers.Search;
        }

        /// <summary>The machine's CPU load (%) over a tenth of a second, and its temperature where it tells one.</summary>
        private static byte[] CpuLoad(GetCpuInfoOutput output)
        {
            var before = CpuTimes();
            Thread.Sleep(100);
            var after = CpuTimes();
            output.Load = 100.0 * (1 - (double)(after.Idle - before.Idle) / Math.Max(1, after.Total - before.Total));
            const string zone = "/sys/class/thermal/thermal_zone0/temp";
            output.Temperature = File.Exists(zone) ? long.Parse(File.ReadAllText(zone).Trim()) / 1000.0 : 0;
            return output.ToByteArray();
        }

        /// <summary>Idle (idle + iowait) and all time of the machine's CPUs, from /proc/stat.</summary>
        private static (long Idle, long Total) CpuTimes()
        {
            var times = File.ReadLines("/proc/stat").First().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(8).Select(long.Parse).ToArray();
            return (times[3] + times[4], times.Sum());
        }

        /// <summary>The machine's memory as the device tells it: the total in MB, the part in use (not available) in bytes.</summary>
        private static byte[] Memory()
        {
            var kb = File.ReadLines("/proc/meminfo").Select(line => line.Split(':')).ToDictionary(p => p[0], p => long.Parse(p[1].Trim().Split(' ')[0]));
            return new GetMemoryInfoOutput { TotalSize = kb["MemTotal"] / 1024.0, UsedSize = (ulong)(kb["MemTotal"] - kb["MemAvailable"]) * 1024 }.ToByteArray();
        }

        /// <summary>The disk that holds the device's files, in KB.</summary>
        private static byte[] Disk(Device device)
        {
            var drive = new DriveInfo(device.FilesRoot);
            return new GetDiskInfoOutput { TotalSize = (ulong)drive.TotalSize / 1024, UsageSize = (ulong)(drive.TotalSize - drive.TotalFreeSpace) / 1024 }.ToByteArray();
        }

        /// <summary>
        /// A shutdown turns the device off for good, a reboot (after what the handler before does
        /// with it) for RebootTime; the device answers first. Other controls go to the handler before.
        /// </summary>
        private static byte[] Control(PortHandler before, Device device, uint group, uint offset, byte[] data)
        {
            switch (SystemCtrlInput.Parser.ParseFrom(data).CtrlType)
            {
                case SystemControlType.Shutdown:
                    device.DownUntil = DateTime.MaxValue;
                    return new SystemCtrlOutput().ToByteArray();
                case SystemControlType.Reboot:
                    var output = before(device, group, offset, data);
                    device.DownUntil = DateTime.UtcNow + RebootTime;
                    return output;
                default:
                    return before(device, group, offset, data);
            }
        }

        /// <summary>Restarts the runtime's service: it runs again after RteRestartTime.</summary>
        private byte[] Manage(Device device, uint group, uint offset, byte[] data)
        {
            var input = SystemServiceManagerInput.Parser.ParseFrom(data);
            var output = new SystemServiceManagerOutput();
            if (input.ServiceName != RteService)
                output.Message = $"Unit {input.ServiceName}.service not found.";
            else if (input.Type != ServiceManagerType.Restart)
                output.Message = $"{input.Type}: not supported";
            else
            {
                lock (_rteUpAt) _rteUpAt[device] = DateTime.UtcNow + RteRestartTime;
                output.IsSuccess = true;
            }
            return output.ToByteArray();
        }

        /// <summary>Whether a service exists, or runs (the runtime's, unless it is restarting).</summary>
        private byte[] Search(Device device, uint group, uint offset, byte[] data)
        {
            var input = SystemServiceSearchInput.Parser.ParseFrom(data);
            var exists = input.ServiceName == RteService;
            bool running;
            lock (_rteUpAt) running = exists && (!_rteUpAt.TryGetValue(device, out var upAt) || DateTime.UtcNow >= upAt);
            return input.Type switch
            {
                ServiceSearchType.IsExist => new SystemServiceSearchOutput { IsSuccess = true, Result = exists }.ToByteArray(),
                ServiceSearchType.IsRunning => new SystemServiceSearchOutput { IsSuccess = true, Result = running }.ToByteArray(),
                _ => throw new AcpDeviceException(AcpErrorCode.ACP_ERR_ILLEGAL_PARAM),
            };
        }
    }
}
