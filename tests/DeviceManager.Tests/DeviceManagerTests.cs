using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AcpDevice;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;
using Xunit;
using Resources = Melmenex.Ide.DeviceManager.MainFrame.Properties.Resources;

namespace DeviceManager.Tests
{
    /// <summary>
    /// The device stand-in in this process and the plug-ins PluginManager loads from the Plugins
    /// folder the program's build lays out, as App.OnStartup does.
    /// </summary>
    public sealed class StartFixture : IDisposable
    {
        public StartFixture()
        {
            Files = Directory.CreateTempSubdirectory("device-manager-tests").FullName;
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Files);
            Server.Start();
            PluginManager.Instance.Initialize("Plugins");
        }

        public AcpDeviceServer Server { get; }
        public string Files { get; }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    [CollectionDefinition("Start")]
    public sealed class StartCollection : ICollectionFixture<StartFixture> { }

    [Collection("Start")]
    public class DeviceManagerTests
    {
        private const string MainFrameGuid = "a7ffd86b-780b-47f0-bfc0-2b8bff6d3c6e", TargetManagerGuid = "799aba10-2c05-4d73-adf3-03c2e518d320",
            CpuCoreDistributionGuid = "68ada80c-2ce7-4085-8a8c-90c19b358012", ComponentManagementGuid = "9784d68a-77a7-44db-89ba-9da150013799";

        /// <summary>
        /// Every plug-in passes PluginManager's folder, version and Guid checks. The main frame's
        /// registrations need WPF, which Linux lacks; the target manager's services resolve.
        /// </summary>
        [Fact]
        public void Start_LoadsThePluginsOfTheBuiltFolderAndResolvesTheirServices()
        {
            Assert.Equal(new[] { MainFrameGuid, TargetManagerGuid, CpuCoreDistributionGuid, ComponentManagementGuid }.OrderBy(guid => guid), PluginManager.Instance.GetPluginGuids().OrderBy(guid => guid));
            Assert.NotNull(PluginManager.Instance.Resolve<ITargetService>());
            Assert.Same(PluginManager.Instance.Resolve<IClientPool>(), PluginManager.Instance.Resolve<IClientPool>());
        }

        /// <summary>
        /// The scan as the scanning view model runs it: the target service's scan, bounded by the
        /// connection timeout, lists every device the stand-in answers with, in IP order.
        /// </summary>
        [Fact]
        public async Task Scan_FindsTheDevicesOfTheStandIn()
        {
            var devices = new List<IDevice>();
            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(2 * 1000);

            await PluginManager.Instance.Resolve<ITargetService>().ScanDevicesAsync(device => devices.Add(device), cancellationTokenSource.Token);

            devices.Sort((a, b) => DeviceScanningViewModel.CompareIp(DeviceScanningViewModel.ParseIp(a.DeviceIp), DeviceScanningViewModel.ParseIp(b.DeviceIp)));
            Assert.Equal(new[] { "127.0.0.1 plc-local", "192.0.2.10 plc-doc" }, devices.Select(device => device.DeviceIp + " " + device.HostName));
        }

        /// <summary>
        /// The list orders addresses by their numbers, not as text.
        /// </summary>
        [Theory]
        [InlineData("10.0.0.9", "10.0.0.10", -1)]
        [InlineData("192.168.1.20", "192.168.1.20", 0)]
        public void DeviceList_OrdersByIpNumbers(string ip1, string ip2, int sign)
        {
            Assert.Equal(sign, Math.Sign(DeviceScanningViewModel.CompareIp(DeviceScanningViewModel.ParseIp(ip1), DeviceScanningViewModel.ParseIp(ip2))));
        }

        /// <summary>
        /// Empty fields are named first; the account name must match exactly, then its password.
        /// </summary>
        [Theory]
        [InlineData("admin", "<admin-password>", null)]
        [InlineData("", "x", "EmptyInput:Username")]
        [InlineData("admin", null, "EmptyInput:Password")]
        [InlineData("Admin", "<admin-password>", "UsernameNotExist")]
        [InlineData("admin", "<service-password>", "PasswordInputError")]
        public void Login_ChecksTheAccount(string username, string password, string expected)
        {
            var viewModel = new LoginViewModel { Username = username, Password = password };

            string message = expected switch
            {
                null => null,
                "EmptyInput:Username" => string.Format(Resources.EmptyInput, Resources.Username),
                "EmptyInput:Password" => string.Format(Resources.EmptyInput, Resources.Password),
                "UsernameNotExist" => string.Format(Resources.UsernameNotExist, username),
                _ => Resources.PasswordInputError,
            };
            Assert.Equal(message, viewModel.CheckLogin());
        }
    }
}
