/*
 * Runs each job of the component page end to end. It covers catalogue lookup, download, transfer
 * to the device's package folder, install, upgrade, uninstall, stop/start, disable/enable, refresh
 * and restart. The services come from the plug-in manager that the shared fixture initialises, so
 * every test runs in the "Components" collection against one device and one repository. Each
 * device job returns a Uuid, and StatusAsync waits on it. The test then checks the device's own
 * record through Installed or QueryAsync. InstallAsync finishes the file transfer before it asks
 * the device to install, because the install request names only the deb file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melmenex.Ide.DeviceManager.RteCore;
using Melmenex.Ide.DeviceManager.RteCore.Installer;
using Melmenex.Ide.DeviceManager.RteCore.Models;
using Melmenex.Ide.DeviceManager.RteCore.Services;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Helpers;
using PackageRepository;
using Pulgin;
using Xunit;
using static ComponentManagement.Tests.ComponentsFixture;

namespace ComponentManagement.Tests
{
    /// <summary>
    /// Each job of the page through ComponentManagementService (on the target manager's remote call
    /// provider and file transfer service, as the plug-in gets them) and JFrogService, against the
    /// device and package repository stand-ins. The service's TransferAsync and GetComponentsAsync
    /// touch WPF (Application, brushes), so files go through the same IFileTransferService call and
    /// the device's list is read with the same query request.
    /// </summary>
    [Collection("Components")]
    public class ComponentManagementTests
    {
        /// <summary>
        /// Every transfer targets this folder. Installs and the other jobs name a package only by
        /// its deb file name, as the offline test shows, so the file must already be here.
        /// </summary>
        private const string DebFolder = "/home/melmenex/opt/plugin/deb";
        /// <summary>
        /// ErrorCode.Success cast to uint, the type of a status reply's ErrCode.
        /// </summary>
        private const uint Success = (uint)ErrorCode.Success;
        private readonly ComponentsFixture _fixture;
        /// <summary>
        /// xUnit creates the collection fixture before this instance, so PluginManager is already
        /// initialised when Resolve runs here.
        /// </summary>
        private readonly ComponentManagementService _service = new(Resolve<IRemoteCallProvider>(), Resolve<IFileTransferService>());

        public ComponentManagementTests(ComponentsFixture fixture) { _fixture = fixture; }

        private static T Resolve<T>() where T : class => PluginManager.Instance.Resolve<T>();

        /// <summary>
        /// Each StatusAsync wait gets its own 20-second cancellation budget.
        /// </summary>
        private static CancellationToken Token() => new CancellationTokenSource(20000).Token;

        [Fact]
        public void Catalog_ListsEveryVersionOfEachComponentWithItsDetails()
        {
            // "*" asks for every component, and the same list instance is kept as AllComponents.
            var catalog = JFrogService.GetComponents("*");

            Assert.Same(catalog, JFrogService.AllComponents);
            // The names are sorted before comparing, so the order the repository returns does not
            // matter.
            Assert.Equal(new[] { "demo 1.0.0", "demo 1.2.0", "logger 2.0.0", "tools 0.9.0" }, catalog.Select(c => $"{c.PluginName} {c.Version}").Order());
            var logger = catalog.Single(c => c.PluginName == "logger");
            Assert.Equal(("coAB", "service", "logger component", "logger_2.0.0_amd64.deb"), (logger.ProductName, logger.PacketType, logger.Desc, logger.DebName));
            // Querying by name returns every version of that component.
            Assert.Equal(new[] { "1.0.0", "1.2.0" }, JFrogService.GetComponents("demo").Select(c => c.Version).Order());
            // The name goes into the search as a JSON string value, quotes and all.
            Assert.Empty(JFrogService.GetComponents("de\"mo"));
        }

        [Fact]
        public void Catalog_PickingAnotherVersionReplacesTheShownModel()
        {
            // Sorting by the version text puts 1.0.0 at demo[0] and 1.2.0 at demo[1].
            var demo = JFrogService.GetComponents("demo").OrderBy(c => c.Version).ToArray();

            // ViewModelBase.SetProperty skips a value that equals the field: the pick must not.
            Assert.False(EqualityComparer<ComponentModel>.Default.Equals(demo[1], demo[0]));
            // A refresh finds the selected component again by its name and version.
            Assert.Equal(demo[0], JFrogService.GetComponents("demo").Single(c => c.Version == "1.0.0"));
        }

        [Fact]
        public void Strings_FollowTheDeviceManagersLanguage()
        {
            // The thread's UI culture is saved here and restored in finally, so later tests keep
            // their language.
            var culture = Thread.CurrentThread.CurrentUICulture;
            // DeviceManagementService sets the UI culture on a language change.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh");
            try
            {
                Assert.Equal("组件管理", LanguageManager.Instance["ComponentManagement"]);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void Catalog_IsNullWhenTheRepositoryRefusesTheCredentials()
        {
            // The password variable is changed just for this call, so the repository refuses it
            // and GetComponents returns null instead of throwing. The finally block restores the
            // value the fixture set.
            Environment.SetEnvironmentVariable(RepositoryServer.PasswordVariable, "wrong");
            try
            {
                Assert.Null(JFrogService.GetComponents("*"));
            }
            finally
            {
                Environment.SetEnvironmentVariable(RepositoryServer.PasswordVariable, "repository-test");
            }
        }

        [Fact]
        public async Task Install_FromTheCatalogDownloadsTransfersInstallsAndRestarts()
        {
            var demo = JFrogService.GetComponents("demo").Single(c => c.Version == "1.0.0");

            // DownloadAsync returns the local file path, and InstallAsync transfers that file and
            // installs it.
            var install = await InstallAsync(demo, await DownloadAsync(demo));
            // A component is loaded by the runtime restart that follows.
            var restart = await _service.RestartAsync(Ip);

            // The install reply echoes the package name, the pack type and the product written
            // into the deb's control file.
            Assert.Equal(("demo", "cmp", "SF1000"), (install.Package, install.PackType, install.Product));
            // The restart is a job like the others, and its status must succeed before the
            // device's record is checked.
            Assert.Equal(Success, (await _service.StatusAsync(Ip, restart.Uuid, Token())).ErrCode);
            Assert.Contains(demo.DebName, Installed());
        }

        [Fact]
        public async Task Upgrade_ReplacesTheInstalledVersion()
        {
            var catalog = JFrogService.GetComponents("demo");
            var (older, newer) = (catalog.Single(c => c.Version == "1.0.0"), catalog.Single(c => c.Version == "1.2.0"));
            await InstallAsync(older, await DownloadAsync(older));

            // Installing 1.2.0 over 1.0.0 leaves a single demo entry at the new version and drops
            // the old deb from the device's record.
            await InstallAsync(newer, await DownloadAsync(newer));

            Assert.Equal("1.2.0", (await QueryAsync("demo")).Version);
            Assert.DoesNotContain(older.DebName, Installed());
        }

        [Fact]
        public async Task Uninstall_RemovesThePackageAndRefusesAnUnknownOne()
        {
            // tools has only one version in the repository, so Single holds.
            var tools = JFrogService.GetComponents("tools").Single();
            await InstallAsync(tools, await DownloadAsync(tools));

            var uninstall = await _service.UninstallAsync(Ip, tools.DebName);

            Assert.Equal("lib", uninstall.PackType);
            Assert.Equal(Success, (await _service.StatusAsync(Ip, uninstall.Uuid, Token())).ErrCode);
            Assert.DoesNotContain(tools.DebName, Installed());
            // A second uninstall of a deb that is gone gets a null reply, not a failed job.
            Assert.Null(await _service.UninstallAsync(Ip, tools.DebName));
        }

        [Fact]
        public async Task StartStop_StopsAndStartsAService()
        {
            var logger = JFrogService.GetComponents("logger").Single();
            await InstallAsync(logger, await DownloadAsync(logger));

            // Once each job succeeds, the device's entry shows SsStatus 2 after the stop and 1
            // after the start.
            var stop = await _service.StopAsync(Ip, logger.DebName);
            Assert.Equal(Success, (await _service.StatusAsync(Ip, stop.Uuid, Token())).ErrCode);
            Assert.Equal(2u, (await QueryAsync("logger")).SsStatus);
            var start = await _service.StartAsync(Ip, logger.DebName);
            Assert.Equal(Success, (await _service.StatusAsync(Ip, start.Uuid, Token())).ErrCode);

            Assert.Equal(1u, (await QueryAsync("logger")).SsStatus);
        }

        [Fact]
        public async Task EnableDisable_DisablesAndEnablesAComponent()
        {
            var demo = JFrogService.GetComponents("demo").Single(c => c.Version == "1.2.0");
            await InstallAsync(demo, await DownloadAsync(demo));

            // Once each job succeeds, the device's entry shows EdStatus 4 after the disable and 3
            // after the enable.
            var disable = await _service.DisableAsync(Ip, demo.DebName);
            Assert.Equal(Success, (await _service.StatusAsync(Ip, disable.Uuid, Token())).ErrCode);
            Assert.Equal(4u, (await QueryAsync("demo")).EdStatus);
            var enable = await _service.EnableAsync(Ip, demo.DebName);
            Assert.Equal(Success, (await _service.StatusAsync(Ip, enable.Uuid, Token())).ErrCode);

            Assert.Equal(3u, (await QueryAsync("demo")).EdStatus);
        }

        [Fact]
        public async Task OfflineInstall_InstallsALocalDebByItsFileName()
        {
            // This deb is built only in a local folder and never enters the repository. The model
            // carries just its file name, because an offline install has no catalogue entry.
            var deb = Deb(Path.Combine(_fixture.Files, "local"), "offline", "3.0.0", "service", "SF1000");

            await InstallAsync(new ComponentModel { DebName = Path.GetFileName(deb) }, deb);

            var offline = await QueryAsync("offline");
            // A freshly installed package reads SsStatus 1 and EdStatus 3, the same values the
            // start and enable tests reach.
            Assert.Equal(("3.0.0", 1u, 3u), (offline.Version, offline.SsStatus, offline.EdStatus));
        }

        [Fact]
        public async Task Refresh_DropsAPackageWhoseFileIsGone()
        {
            var deb = Deb(Path.Combine(_fixture.Files, "local"), "scratch", "1.0.0", "lib", "SF1000");
            await InstallAsync(new ComponentModel { DebName = Path.GetFileName(deb) }, deb);
            // Installed maps each deb file name to its stored path. Deleting that file is what the
            // refresh has to notice.
            File.Delete(Installed()[Path.GetFileName(deb)]);

            // FlushAsync runs the refresh as a job. Once it succeeds, the package whose file is
            // missing has no entry left.
            var flush = await _service.FlushAsync(Ip);

            Assert.Equal(Success, (await _service.StatusAsync(Ip, flush.Uuid, Token())).ErrCode);
            Assert.Null(await QueryAsync("scratch"));
        }

        /// <summary>The download the page's install starts with (JFrogHelper, into a folder of its own).</summary>
        private async Task<string> DownloadAsync(ComponentModel component)
        {
            // Each download gets a new temporary folder, so two versions of one component never
            // collide. Message holds the downloaded file's path on success and the error text used
            // by the assert on failure.
            var result = await JFrogHelper.DownloadAsync(component.FullPath, Directory.CreateTempSubdirectory("download").FullName, null);
            Assert.True(result.Success, result.Message);
            return result.Message;
        }

        /// <summary>Transfers the file into the device's package folder, installs it and waits for the job.</summary>
        private async Task<installResp> InstallAsync(ComponentModel component, string file)
        {
            // Progress arrives through the callback. Any status ordered at or after Completed ends
            // the wait, and the assert then demands exactly Completed, so a failed transfer fails
            // the test instead of hanging.
            var completed = new TaskCompletionSource<FileTransferStatus>();
            var transfer = Resolve<IFileTransferService>().Transfer(Ip, file, DebFolder, e =>
            {
                if (e.Status >= FileTransferStatus.Completed)
                    completed.TrySetResult(e.Status);
            });
            // Response only says the transfer was accepted. Completion comes later through the
            // callback and is bounded to 20 seconds.
            Assert.True(transfer.Response);
            Assert.Equal(FileTransferStatus.Completed, await completed.Task.WaitAsync(TimeSpan.FromSeconds(20)));

            // The device installs from the file transferred into DebFolder, found by the model's
            // DebName.
            var install = await _service.InstallAsync(Ip, component);

            Assert.Equal(Success, (await _service.StatusAsync(Ip, install.Uuid, Token())).ErrCode);
            return install;
        }

        /// <summary>
        /// Finds the device by Ip in the fixture's server and reads its installed packages, keyed
        /// by deb file name.
        /// </summary>
        private IReadOnlyDictionary<string, string> Installed() => _fixture.Server.Plugins.Installed(_fixture.Server.Find(Ip));

        /// <summary>The device's entry for a package, by the query request GetComponentsAsync sends.</summary>
        private static async Task<queryRespDtat> QueryAsync(string name)
        {
            // Each query sends a fresh Uuid.
            var result = await Resolve<IRemoteCallProvider>().CallAsync<queryReq, queryResp>(Ip, 770, 210000, 20003, new queryReq { Uuid = Guid.NewGuid().ToString() }, 2000, 5000);
            // Returns null when the device lists no package of that name. SingleOrDefault throws
            // if it lists two.
            return result.Response.Info.SingleOrDefault(p => p.Name == name);
        }
    }
}
