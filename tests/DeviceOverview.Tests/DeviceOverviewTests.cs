using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AcpDevice;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Disk;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory;
using Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;
using Xunit;

namespace DeviceOverview.Tests
{
    /// <summary>
    /// The device stand-in in this process (a device for each test, so none meets another's
    /// reboot, shutdown or restart) and the target manager PluginManager loads from the built
    /// Plugins folder. The main frame's entry needs WPF, so its overview services are resolved here
    /// as the container builds them, on the target manager's remote call provider.
    /// </summary>
    public sealed class DeviceFixture : IDisposable
    {
        public const string Ip = "127.0.0.1", RebootIp = "127.0.0.2", ShutdownIp = "127.0.0.3", RteIp = "127.0.0.4";

        public DeviceFixture()
        {
            Files = Directory.CreateTempSubdirectory("device-overview-tests").FullName;
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Files, RebootIp, ShutdownIp, RteIp);
            Server.Start();
            PluginManager.Instance.Initialize(Path.Combine(AppContext.BaseDirectory, "Plugins"));
        }

        public AcpDeviceServer Server { get; }
        public string Files { get; }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    public class DeviceOverviewTests : IClassFixture<DeviceFixture>
    {
        private readonly DeviceFixture _fixture;
        private readonly SystemService _systemService = PluginManager.Instance.Resolve<SystemService>();

        public DeviceOverviewTests(DeviceFixture fixture) { _fixture = fixture; }

        /// <summary>Polls the runtime's status every half second until it runs, for at most 20 seconds.</summary>
        private async Task<RemoteCallResult<SystemSearchResult>> WaitUntilRunningAsync(string ip)
        {
            RemoteCallResult<SystemSearchResult> status = null;
            for (int i = 0; i < 40 && status?.Response is not { IsExist: true, IsSuccess: true, IsRunning: true }; i++)
            {
                await Task.Delay(500);
                status = await _systemService.GetRteServiceStatusAsync(ip);
            }
            return status;
        }

        /// <summary>
        /// One round of the overview's poll: CPU, memory and disk at once, each a share under 100 %
        /// of this machine's figures (memory in MB, disk in GB).
        /// </summary>
        [Fact]
        public async Task Overview_ReadsCpuMemoryAndDisk()
        {
            var cpu = PluginManager.Instance.Resolve<CpuService>().GetCpuInfoAsync(DeviceFixture.Ip);
            var memory = PluginManager.Instance.Resolve<MemoryService>().GetMemoryInfoAsync(DeviceFixture.Ip);
            var disk = PluginManager.Instance.Resolve<DiskService>().GetDiskInfoAsync(DeviceFixture.Ip);
            await Task.WhenAll(cpu, memory, disk);

            Assert.Equal(CpuIsolationHandlers.CoreCount, (await cpu).Response.Count);
            Assert.InRange((await cpu).Response.Load, 0, 100);
            var memTotal = long.Parse(File.ReadLines("/proc/meminfo").First().Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]);
            Assert.Equal(Math.Round(memTotal / 1024.0, 2), (await memory).Response.TotalSize);
            Assert.InRange((await memory).Response.Load, 0.1, 100);
            Assert.Equal(Math.Round(new DriveInfo(_fixture.Files).TotalSize / 1024.0 / 1024 / 1024, 1), (await disk).Response.TotalSize);
            Assert.InRange((await disk).Response.Load, 0.1, 100);
        }

        /// <summary>
        /// The reboot command: the device answers, is off (the status query fails) and, polled as
        /// the progress window polls it, comes back with its runtime running.
        /// </summary>
        [Fact]
        public async Task Reboot_TakesTheDeviceOffUntilItIsBack()
        {
            Assert.Null((await _systemService.RebootAsync(DeviceFixture.RebootIp)).Error);
            Assert.NotNull((await _systemService.GetRteServiceStatusAsync(DeviceFixture.RebootIp)).Error);

            Assert.True((await WaitUntilRunningAsync(DeviceFixture.RebootIp)).Response.IsRunning);
        }

        /// <summary>The shutdown command: the device answers and stays off, longer than a reboot.</summary>
        [Fact]
        public async Task Shutdown_TakesTheDeviceOffForGood()
        {
            Assert.True((await _systemService.ShutdownAsync(DeviceFixture.ShutdownIp)).Response.IsSuccess);
            await Task.Delay(SystemHandlers.RebootTime + TimeSpan.FromSeconds(1));

            var status = await _systemService.GetRteServiceStatusAsync(DeviceFixture.ShutdownIp);
            Assert.NotNull(status.Error);
            Assert.Null(status.Response);
        }

        /// <summary>
        /// The RTE restart command: the restart succeeds, the runtime exists but is not running,
        /// then runs again.
        /// </summary>
        [Fact]
        public async Task RebootRte_RestartsTheRuntimeUntilItRunsAgain()
        {
            Assert.True((await _systemService.RebootRteServiceAsync(DeviceFixture.RteIp)).Response.IsSuccess);
            var status = await _systemService.GetRteServiceStatusAsync(DeviceFixture.RteIp);
            Assert.True(status.Response is { IsSuccess: true, IsExist: true, IsRunning: false });

            Assert.True((await WaitUntilRunningAsync(DeviceFixture.RteIp)).Response.IsRunning);
        }
    }
}
