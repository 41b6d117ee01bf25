/*
 * Exercises, one test per job, the services resolved from the plug-in manager: the client pool,
 * remote variable calls and their errors, file transfer with progress and interruption, package
 * installation, SSH and SFTP, and switching the active target. Every test shares one TargetFixture
 * through the xUnit collection. The fixture supplies the addresses Ip and OtherIp, a scratch
 * folder and the server whose devices hold the files on local disk. Services come from one
 * PluginManager instance, so a test first clears any state it relies on, such as a pooled client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using acp_idl.PlcAccess;
using acp_idl.readwrite;
using Google.Protobuf;
using AcpServer = melmenex.acpsharp.acp.AcpServer;
using melmenex.acpsharp.acp.native;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;
using Xunit;
using static TargetManager.Tests.TargetFixture;

namespace TargetManager.Tests
{
    /// <summary>Each job through the services the plug-in registers, against the device stand-in.</summary>
    [Collection("Target")]
    public class TargetManagerTests
    {
        /// <summary>
        /// Device-side folder that receives transfers and from which packages are installed; both
        /// tests build their expected paths from it.
        /// </summary>
        private const string DebFolder = "/home/melmenex/opt/plugin/deb";
        private readonly TargetFixture _fixture;

        /// <summary>
        /// xUnit hands in the collection's shared fixture, and tests in the same collection do not
        /// run in parallel.
        /// </summary>
        public TargetManagerTests(TargetFixture fixture) { _fixture = fixture; }

        /// <summary>
        /// Every service comes from the single PluginManager instance, so two calls can return
        /// objects that share state.
        /// </summary>
        private static T Resolve<T>() where T : class => PluginManager.Instance.Resolve<T>();

        [Fact]
        public void ClientPool_AddsGetsAndRemovesTheClientOfADevice()
        {
            var pool = Resolve<IClientPool>();
            // Clears a client an earlier test may have left, so the first GetOrAdd really adds
            // one.
            pool.Remove(OtherIp);

            var client = pool.GetOrAdd(OtherIp);

            Assert.True(pool.Exists(OtherIp));
            Assert.Same(client, pool.Get(OtherIp));
            // A second resolve of the pool must hand back the same client, which shows the pool
            // keeps one client per address across lookups.
            Assert.Same(client, Resolve<IClientPool>().GetOrAdd(OtherIp));
            Assert.True(pool.Remove(OtherIp));
            Assert.False(pool.Exists(OtherIp));
            Assert.Null(pool.Get(OtherIp));
        }

        [Fact]
        public async Task RemoteCall_WritesAndReadsAVariableThroughItsPort()
        {
            var provider = Resolve<IRemoteCallProvider>();
            // The same four bytes are written and then read back, so a correct round trip returns
            // them unchanged.
            var value = BitConverter.GetBytes(0x12345678u);
            var write = new VarAccessReqList { VarAccessReqs = { new VarAccessReq { AccessType = AccessType.Write, VarInfo = new VarInfo { PszName = "Application.GVL.dwCounter", Value = ByteString.CopyFrom(value), UlSize = 4 } } } };
            var read = new VarAccessReqList { VarAccessReqs = { new VarAccessReq { AccessType = AccessType.Read, VarInfo = new VarInfo { PszName = "Application.GVL.dwCounter" } } } };

            // Read follows write on one port, so the read can only match if the write reached the
            // variable first.
            var written = await provider.CallAsync<VarAccessReqList, VarAccessRespList>(Ip, 600, 0, 0, write);
            var result = await provider.CallAsync<VarAccessReqList, VarAccessRespList>(Ip, 600, 0, 0, read);

            Assert.Null(written.Error);
            Assert.Null(result.Error);
            Assert.Equal(value, result.Response.VarAccessResps.Single().VarInfo.Value.ToByteArray());
        }

        [Theory]
        [InlineData(16301, ACPNativeMethods.AcpErrorCode.ACP_ERR_PORT_UNREGISTER)]
        [InlineData(16302, ACPNativeMethods.AcpErrorCode.ACP_ERR_MESSAGE_TIMEOUT)]
        public async Task RemoteCall_ReportsTheErrorOfAPortNobodyServesOrOfALateReply(ushort port, ACPNativeMethods.AcpErrorCode code)
        {
            // Only 16302 gets a server here, so 16301 has nothing behind it and yields the
            // unregistered-port error.
            using var slow = new AcpServer("slow", 16302);
            // The handler sleeps 1000 ms, longer than the 500 and 200 passed to the call, so its
            // reply arrives late and the call reports a timeout.
            slow.ReadWriteRequestEvent += request => { Thread.Sleep(1000); return new ReadWriteResponse(); };
            slow.Start();

            var result = await Resolve<IRemoteCallProvider>().CallAsync<VarAccessRespList>(Ip, port, 0, 0, 500, 200);

            // A failed call carries the mapped error text and no response.
            Assert.Equal(ACPNativeMethods.GetError(code), result.Error);
            Assert.Null(result.Response);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FileTransfer_CopiesTheFileWithProgressOrStopsWhenInterrupted(bool interrupt)
        {
            var source = Path.Combine(_fixture.Files, $"transfer-{interrupt}.bin");
            var content = new byte[300_000];
            // The fixed seed keeps the 300,000 bytes the same on every run, so a failure can be
            // reproduced.
            new Random(1).NextBytes(content);
            File.WriteAllBytes(source, content);
            var reports = new BlockingCollection<FileTransferEventArgs>();

            // The callback runs for each progress report; setting Interrupt on the first report
            // asks the service to stop.
            var result = Resolve<IFileTransferService>().Transfer(Ip, source, DebFolder, e =>
            {
                e.Interrupt = interrupt;
                reports.Add(e);
            });

            Assert.Null(result.Error);
            Assert.True(result.Response);
            // Each wait gives up after 5 s by cancelling, so a missing report fails the test
            // instead of hanging it.
            var first = reports.Take(new CancellationTokenSource(5000).Token);
            Assert.Equal(FileTransferStatus.InProgress, first.Status);
            // Resolves where the device keeps the transferred file on local disk, so its content
            // can be compared.
            var target = _fixture.Server.Find(Ip).PathOf($"{DebFolder}/transfer-{interrupt}.bin");
            if (interrupt)
            {
                // After an interrupt, no report may follow within 1 s and no file may be left on
                // the device. The call still returns success.
                Assert.False(reports.TryTake(out _, 1000));
                Assert.False(File.Exists(target));
                return;
            }
            var rest = new List<FileTransferEventArgs>();
            // LastOrDefault gives null on the empty list, so the loop always takes at least one
            // report and stops once Completed arrives.
            while (rest.LastOrDefault()?.Status != FileTransferStatus.Completed)
                rest.Add(reports.Take(new CancellationTokenSource(5000).Token));
            // More than one remaining report shows that progress came in steps, ending at exactly
            // 1.0.
            Assert.True(rest.Count > 1);
            Assert.Equal(1.0f, rest.Last().Progress);
            Assert.Equal(content, File.ReadAllBytes(target));
        }

        [Fact]
        public async Task InstallPackage_InstallsATransferredDebAndReportsItsStatus()
        {
            var device = _fixture.Server.Find(Ip);
            var deb = device.PathOf($"{DebFolder}/tool_1.0_amd64.deb");
            Directory.CreateDirectory(Path.GetDirectoryName(deb));
            // Writes a small archive header so the service has a file named like a package to
            // install.
            File.WriteAllBytes(deb, "!<arch>\ndebian-binary"u8.ToArray());
            var service = Resolve<IInstallPackageService>();

            var install = await service.InstallAsync<string>(Ip, "tool_1.0_amd64.deb", DebFolder);
            // The install response is an identifier, and GetStatusAsync uses it to ask how that
            // installation ended.
            var status = await service.GetStatusAsync<uint>(Ip, install.Response);

            Assert.Null(install.Error);
            Assert.Equal(AcpDevice.PluginService.Success, status.Response);
            // The server's plugin record maps the package name to the device file it installed.
            Assert.Equal(deb, _fixture.Server.Plugins.Installed(device)["tool_1.0_amd64.deb"]);
        }

        [Fact]
        public void Ssh_RunsACommandAndSftpUploadsAFile()
        {
            using var server = new SshServer();
            var local = Path.Combine(_fixture.Files, "upload.txt");
            File.WriteAllText(local, "package");
            var remoteFolder = server.Home + "/opt/upload";

            using (var ssh = Resolve<ISshClient>())
            {
                ssh.Initialize("127.0.0.1", server.Port, SshServer.User, SshServer.Password);
                ssh.Connect();
                // The command sends whoami to stderr and $USER to stdout, so the output and the
                // error string are checked apart.
                Assert.Equal("melmenex\n", ssh.RunCommand("whoami >&2; echo $USER", out var error));
                Assert.Equal("root\n", error);
                ssh.Disconnect();
            }
            using (var sftp = Resolve<ISftpClient>())
            {
                sftp.Initialize("127.0.0.1", server.Port, SshServer.User, SshServer.Password);
                sftp.Connect();
                sftp.UploadFile(local, remoteFolder);
                sftp.Disconnect();
            }

            // The upload went into a folder under the server's home on local disk, so the test can
            // read the file back there.
            Assert.Equal("package", File.ReadAllText(Path.Combine(remoteFolder, "upload.txt")));
        }

        [Fact]
        public void TargetService_SwitchesTheActiveDeviceAndReportsOnlyItsConnectionStatus()
        {
            var service = Resolve<ITargetService>();
            var changes = new List<string>();
            var statuses = new BlockingCollection<ConnectionStatus>();
            service.TargetDeviceChanging += (s, e) => changes.Add($"changing {e.OldDeviceIp} -> {e.NewDeviceIp}");
            service.TargetDeviceChanged += (s, e) => changes.Add($"changed {e.OldDeviceIp} -> {e.NewDeviceIp}");
            service.TargetDeviceStatusChanged += (s, e) => statuses.Add(e.Status);

            // The first switch starts with no earlier address, and every switch raises Changing
            // before Changed.
            service.TargetDeviceIp = Ip;
            service.TargetDeviceIp = OtherIp;
            // Restarting the fixture device must show up as status changes for the active target
            // only.
            _fixture.RestartDevice();

            // The expected order holds both switches in sequence, each with its Changing event
            // before its Changed event.
            Assert.Equal(new[] { $"changing  -> {Ip}", $"changed  -> {Ip}", $"changing {Ip} -> {OtherIp}", $"changed {Ip} -> {OtherIp}" }, changes);
            Assert.Same(Resolve<IClientPool>().Get(OtherIp), service.GetTargetClient());
            // Expects exactly one Disconnected and then one Connected, each within 5 s.
            Assert.Equal(ConnectionStatus.Disconnected, statuses.Take(new CancellationTokenSource(5000).Token));
            Assert.Equal(ConnectionStatus.Connected, statuses.Take(new CancellationTokenSource(5000).Token));
            // No further status may arrive within 500 ms, so an event from the inactive device
            // would fail here.
            Assert.False(statuses.TryTake(out _, 500));
        }
    }
}
