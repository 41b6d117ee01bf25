using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Helpers;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.Utilities.Helpers;
using PackageRepository;
using Xunit;
using Resources = Melmenex.Ide.DeviceManager.MainFrame.Properties.Resources;

namespace PackageInstallation.Tests
{
    /// <summary>
    /// The package installation window's commands without the window: the repository search and the
    /// download of the online command, then the upload and install (InstallAsync) that both commands
    /// end in, and the scan the scanning window runs when the dialog returns true.
    /// </summary>
    [Collection("Install")]
    public class PackageInstallationTests
    {
        private readonly InstallFixture _fixture;

        public PackageInstallationTests(InstallFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>As the scanning window opens the dialog for libacp.</summary>
        private static PackageInstallationViewModel LibAcp(DeviceSshServer device) => new PackageInstallationViewModel
        {
            ServiceName = "acp", PackageName = "libacp", Shared = true, Precommand = @"rm -rf /usr/local/lib/liblibacp.so",
            IP = "127.0.0.1", Port = device.Port.ToString(), Username = DeviceSshServer.User, Password = DeviceSshServer.Password,
        };

        /// <summary>
        /// The newest package (by modification) under sf/comm/&lt;name&gt;/*/linux-x64[/shared]/Release;
        /// none found gives null, on which the window says so.
        /// </summary>
        [Theory]
        [InlineData("libacp", true, "sf/comm/libacp/1.1.0/linux-x64/shared/Release/libacp_1.1.0_amd64.deb")]
        [InlineData("libacp", false, "sf/comm/libacp/1.2.0/linux-x64/Release/libacp_1.2.0_amd64.deb")]
        [InlineData("pluginserver", true, null)]
        public void Search_PicksTheNewestPackage(string name, bool shared, string expected)
        {
            string url = Environment.GetEnvironmentVariable(RepositoryServer.UrlVariable);

            Assert.Equal(expected == null ? null : $"{url}/{InstallFixture.Repo}/{expected}", JFrogService.GetLatestDownloadUri(name, shared));
        }

        [Fact]
        public async Task Download_FetchesTheFoundPackage()
        {
            string url = JFrogService.GetLatestDownloadUri("libacp", true);
            string downloadPath = Path.Combine(_fixture.Files, Guid.NewGuid().ToString());
            var statuses = new List<DownloadStatus>();

            DownloadResult result = await JFrogHelper.DownloadAsync(url, downloadPath, (status, progress, message) => statuses.Add(status));

            Assert.True(result.Success, result.Message);
            Assert.Equal(DownloadStatus.Completed, statuses[^1]);
            Assert.Equal(File.ReadAllBytes(Path.Combine(_fixture.Repository, InstallFixture.Repo, "sf/comm/libacp/1.1.0/linux-x64/shared/Release/libacp_1.1.0_amd64.deb")),
                File.ReadAllBytes(Path.Combine(downloadPath, Path.GetFileName(url))));
        }

        /// <summary>
        /// The package goes by SFTP to opt/plugin/deb in the user's home; over SSH the precommand
        /// removes the old library, then the service is stopped, the old package removed, the new one
        /// installed and the service started, each through sudo.
        /// </summary>
        [Fact]
        public async Task Install_UploadsThePackageAndRunsTheInstallOverSsh()
        {
            using var device = new DeviceSshServer();
            device.AddFile("usr/local/lib/liblibacp.so", "old library");
            string deb = InstallFixture.Deb(_fixture.NewFolder(), "libacp", "1.1.0", "acp");

            Assert.Null(await LibAcp(device).InstallAsync(deb, device.Port));

            Assert.Equal(File.ReadAllBytes(deb), File.ReadAllBytes(Path.Combine(device.Home, "opt/plugin/deb/libacp_1.1.0_amd64.deb")));
            Assert.Equal(new[]
            {
                "rm -rf /usr/local/lib/liblibacp.so",
                "sudo -S systemctl stop acp", "systemctl stop acp",
                "sudo dpkg -r libacp", "dpkg -r libacp",
                "sudo dpkg -i opt/plugin/deb/libacp_1.1.0_amd64.deb", "dpkg -i opt/plugin/deb/libacp_1.1.0_amd64.deb",
                "sudo systemctl start acp", "systemctl start acp",
            }, device.Commands());
            Assert.False(File.Exists(Path.Combine(device.Root, "usr/local/lib/liblibacp.so")));
            Assert.Equal("1.1.0", device.Installed("libacp"));
            Assert.True(device.Running("acp"));
        }

        /// <summary>
        /// The offline command with pluginserver (as the overview opens the dialog): a local .deb
        /// whose name holds a space, as a browser names a second download, replaces the installed one.
        /// </summary>
        [Fact]
        public async Task OfflineInstall_UpgradesFromALocalDeb()
        {
            using var device = new DeviceSshServer();
            var viewModel = new PackageInstallationViewModel
            {
                ServiceName = "pluginserver", PackageName = "pluginserver",
                IP = "127.0.0.1", Port = device.Port.ToString(), Username = DeviceSshServer.User, Password = DeviceSshServer.Password,
            };
            Assert.Null(await viewModel.InstallAsync(InstallFixture.Deb(_fixture.NewFolder(), "pluginserver", "1.0.0", "pluginserver"), device.Port));
            string local = Path.Combine(_fixture.NewFolder(), "pluginserver_2.0.0_amd64 (1).deb");
            File.Move(InstallFixture.Deb(_fixture.NewFolder(), "pluginserver", "2.0.0", "pluginserver"), local);

            Assert.Null(await viewModel.InstallAsync(local, device.Port));

            Assert.Equal("2.0.0", device.Installed("pluginserver"));
            Assert.True(device.Running("pluginserver"));
        }

        /// <summary>
        /// A failure is told by the install's exit status, not by what it printed: a refused login
        /// and a file that is no package (whose install still prints the old package's removal).
        /// </summary>
        [Theory]
        [InlineData("wrong-password", false)]
        [InlineData(DeviceSshServer.Password, true)]
        public async Task Install_ReportsAFailure(string password, bool broken)
        {
            using var device = new DeviceSshServer();
            var viewModel = LibAcp(device);
            Assert.Null(await viewModel.InstallAsync(InstallFixture.Deb(_fixture.NewFolder(), "libacp", "1.0.0", "acp"), device.Port));
            string file = InstallFixture.Deb(_fixture.NewFolder(), "libacp", "1.1.0", "acp");
            if (broken)
            {
                File.WriteAllText(file, "a text file, not a package\n");
            }
            viewModel.Password = password;

            string result = await viewModel.InstallAsync(file, device.Port);

            Assert.Contains(broken ? "is not a Debian format archive" : Resources.PermissionDenied, result);
        }
    }
}
