using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AcpDevice;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.ViewModels;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;
using Protos.OS.AdiSystem;
using Xunit;
using Resources = Melmenex.Ide.DeviceManager.CpuCoreDistribution.Properties.Resources;

namespace CpuCoreDistribution.Tests
{
    /// <summary>
    /// The device stand-in in this process and the plug-ins PluginManager loads from the built
    /// Plugins folder. On Linux the page's plug-in passes the folder, version and Guid checks, but
    /// its scan stops at the WPF view type, so its entry is run here as the scan runs it.
    /// </summary>
    public sealed class PageFixture : IDisposable
    {
        public const string Ip = "127.0.0.1", ApplyIp = "127.0.0.2";

        public PageFixture()
        {
            Files = Directory.CreateTempSubdirectory("cpu-core-tests").FullName;
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Files, ApplyIp);
            Server.Start();
            PluginManager.Instance.Initialize(Path.Combine(AppContext.BaseDirectory, "Plugins"));
            new PluginEntry().Initialize(PluginManager.Instance);
        }

        public AcpDeviceServer Server { get; }
        public string Files { get; }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    /// <summary>A device as the management tab hands it to its pages.</summary>
    internal sealed class PageDevice : IDevice
    {
        public PageDevice(string ip) { DeviceIp = ip; }
        public string DeviceIp { get; }
        public string HostName => null;
        public string ProductType => null;
        public string MacAddress => null;
        public string SerialNumber => null;
        public string Sn => null;
        public string AcpDeviceId => null;
        public string AcpVersion => null;
        public string RteVersion => null;
        public string MetaOsVersion => null;
    }

    public class CpuCoreDistributionTests : IClassFixture<PageFixture>
    {
        private const string PluginGuid = "68ada80c-2ce7-4085-8a8c-90c19b358012";

        public CpuCoreDistributionTests(PageFixture fixture) { }

        /// <summary>The view model as the container builds it for the page, loaded for a device.</summary>
        private static async Task<CpuCoreDistributionViewModel> LoadAsync(string ip)
        {
            var viewModel = PluginManager.Instance.Resolve<CpuCoreDistributionViewModel>();
            viewModel.Device = new PageDevice(ip);
            viewModel.GetCpuInfo();
            for (int i = 0; i < 100 && viewModel.RealTimeDomainInfo.Count + viewModel.NonRealTimeDomainInfo.Count < CpuIsolationHandlers.CoreCount; i++)
                await Task.Delay(50);
            return viewModel;
        }

        private static string Split(CpuCoreDistributionViewModel viewModel) =>
            string.Join(" ", viewModel.NonRealTimeDomainInfo.Select(c => c.Number + (c.IsAvailable ? "" : "!"))) + " | "
            + string.Join(" ", viewModel.RealTimeDomainInfo.Select(c => c.Number + (c.IsAvailable ? "" : "!")));

        [Fact]
        public async Task Show_ListsThePageAndShowsTheCpuWithItsTwoDomains()
        {
            Assert.Contains(PluginGuid, PluginManager.Instance.GetPluginGuids());
            Assert.Contains(PluginManager.Instance.ResolveAll<IDeviceManagementPage>(), page => page.Name == Resources.CpuCoreManagement);

            var viewModel = await LoadAsync(PageFixture.Ip);

            Assert.Equal(CpuIsolationHandlers.ModelName, viewModel.ModelName);
            Assert.Equal((4, 3), (viewModel.TotalCpu, viewModel.DistributableCount));
            Assert.Equal("0! 1 2 | 3", Split(viewModel));

            // Two refreshes that overlap still show each core once.
            viewModel.GetCpuInfo();
            viewModel.GetCpuInfo();
            await Task.Delay(1000);
            Assert.Equal("0! 1 2 | 3", Split(viewModel));
        }

        /// <summary>
        /// Moves keep both lists in core order; the move that would empty a domain is refused with
        /// a message box (which needs WPF, so here it ends in FileNotFoundException) and changes nothing.
        /// </summary>
        [Fact]
        public async Task Move_KeepsTheDomainsInOrderAndNeitherEmpty()
        {
            var viewModel = await LoadAsync(PageFixture.Ip);

            viewModel.AddCpuInfo.Execute(viewModel.NonRealTimeDomainInfo.Single(c => c.Number == 1));
            Assert.Equal("0! 2 | 1 3", Split(viewModel));
            viewModel.DeleteCpuInfo.Execute(viewModel.RealTimeDomainInfo.Single(c => c.Number == 3));
            Assert.Equal("0! 2 3 | 1", Split(viewModel));

            Assert.Throws<FileNotFoundException>(() => viewModel.DeleteCpuInfo.Execute(viewModel.RealTimeDomainInfo.Single()));
            Assert.Equal("0! 2 3 | 1", Split(viewModel));
        }

        /// <summary>
        /// The apply as CheckCommand runs it: the split is set and staged until the device asks for
        /// a restart; the reboot applies it and the reload shows it.
        /// </summary>
        [Fact]
        public async Task Apply_SetsTheIsolationWaitsForTheRestartRebootsAndReloads()
        {
            var service = PluginManager.Instance.Resolve<ICpuCoreDistributionService>();
            var viewModel = await LoadAsync(PageFixture.ApplyIp);
            viewModel.AddCpuInfo.Execute(viewModel.NonRealTimeDomainInfo.Single(c => c.Number == 2));
            using var cancellationTokenSource = new CancellationTokenSource(10 * 1000);

            Assert.True(await service.SetCpuIsolationAsync(PageFixture.ApplyIp, viewModel.RealTimeDomainInfo, viewModel.NonRealTimeDomainInfo, cancellationTokenSource.Token));
            Assert.Equal(new[] { 3 }, (await service.GetCpuIsolationAsync(PageFixture.ApplyIp)).IsolatedCpus);
            Assert.NotNull(await service.ExecuteRebootAsync(PageFixture.ApplyIp));
            await Task.Delay(SystemHandlers.RebootTime + TimeSpan.FromSeconds(1));
            viewModel = await LoadAsync(PageFixture.ApplyIp);

            Assert.Equal("0! 1 | 2 3", Split(viewModel));
            Assert.DoesNotContain(RestartType.CpuIsolate, (await service.GetWaitRestartAsync(PageFixture.ApplyIp)).RestartTypeList);
        }
    }
}
