using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AcpDevice;
using Melmenex.Ide.PluginCore;
using PackageRepository;
using Xunit;

namespace PackageInstallation.Tests
{
    /// <summary>
    /// The device stand-in (127.0.0.1) and the package repository stand-in in this process, and the
    /// target manager plug-in loaded by PluginManager from the built Plugins folder. The repository
    /// holds libacp 1.0.0 and 1.1.0 (shared) and 1.2.0 (not shared), each newer than the one before.
    /// </summary>
    public sealed class InstallFixture : IDisposable
    {
        public const string Repo = "si-debian-release-ecs";
        private readonly RepositoryServer _repository;

        public InstallFixture()
        {
            Files = Directory.CreateTempSubdirectory("package-installation-tests").FullName;
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Path.Combine(Files, "devices"));
            Server.Start();
            Repository = Path.Combine(Files, "repository");
            var modified = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            foreach (var (version, release) in new[] { ("1.0.0", "linux-x64/shared/Release"), ("1.1.0", "linux-x64/shared/Release"), ("1.2.0", "linux-x64/Release") })
            {
                File.SetLastWriteTimeUtc(Deb(Path.Combine(Repository, Repo, "sf/comm/libacp", version, release), "libacp", version, "acp"), modified);
                modified = modified.AddMonths(3);
            }
            Environment.SetEnvironmentVariable(RepositoryServer.UserVariable, "melmenex");
            Environment.SetEnvironmentVariable(RepositoryServer.PasswordVariable, "repository-test");
            _repository = new RepositoryServer(Repository, "melmenex", "repository-test");
            _repository.Start();
            PluginManager.Instance.Initialize(Path.Combine(AppContext.BaseDirectory, "Plugins"));
        }

        public AcpDeviceServer Server { get; }
        public string Files { get; }
        public string Repository { get; }

        /// <summary>A new empty folder under <see cref="Files"/>.</summary>
        public string NewFolder() => Directory.CreateDirectory(Path.Combine(Files, Guid.NewGuid().ToString())).FullName;

        /// <summary>Builds folder/name_version_amd64.deb with dpkg-deb; it ships the unit lib/systemd/system/service.service.</summary>
        public static string Deb(string folder, string name, string version, string service)
        {
            var tree = Directory.CreateTempSubdirectory("deb-tree").FullName;
            Directory.CreateDirectory(Path.Combine(tree, "DEBIAN"));
            File.WriteAllText(Path.Combine(tree, "DEBIAN", "control"),
                $"Package: {name}\nVersion: {version}\nArchitecture: amd64\nMaintainer: Melmenex <dev@example.invalid>\nDescription: {name}\n");
            Directory.CreateDirectory(Path.Combine(tree, "lib", "systemd", "system"));
            File.WriteAllText(Path.Combine(tree, "lib", "systemd", "system", service + ".service"), $"[Service]\nExecStart=/usr/bin/{service}\n");
            Directory.CreateDirectory(folder);
            var deb = Path.Combine(folder, $"{name}_{version}_amd64.deb");
            Run("dpkg-deb", "--build", "--root-owner-group", "-Zgzip", tree, deb);
            Directory.Delete(tree, true);
            return deb;
        }

        public static string Run(string file, params string[] args)
        {
            using var process = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }

        public void Dispose()
        {
            _repository.Dispose();
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    [CollectionDefinition("Install")]
    public sealed class InstallCollection : ICollectionFixture<InstallFixture> { }

    /// <summary>
    /// A device reached over SSH: Debian's openssh-server on a loopback port of its own with a host
    /// key made here, in a mount namespace whose /etc/passwd and /etc/shadow are copies with the
    /// device's user (not root) added, so nothing on the machine changes. The session's PATH starts
    /// with stubs/DeviceCommands and DEVICE_ROOT names the folder standing for the device's "/", which
    /// holds the device's own /etc/shadow for sudo. Needs root (as CI runs).
    /// </summary>
    public sealed class DeviceSshServer : IDisposable
    {
        public const string User = "melmenex", Password = "melmenex-test";
        private const int Uid = 4242;
        private readonly Process _sshd;
        private readonly string _folder;

        public DeviceSshServer()
        {
            _folder = Directory.CreateTempSubdirectory("ssh-device").FullName;
            File.SetUnixFileMode(_folder, (UnixFileMode)0b111_101_101);
            string ssh = Directory.CreateDirectory(Path.Combine(_folder, "ssh"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute).FullName;
            Home = Directory.CreateDirectory(Path.Combine(_folder, "home")).FullName;
            Root = Directory.CreateDirectory(Path.Combine(_folder, "device", "etc")).Parent.FullName;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            InstallFixture.Run("ssh-keygen", "-q", "-t", "ed25519", "-N", "", "-f", Path.Combine(ssh, "host_key"));
            string hash = InstallFixture.Run("perl", "-e", $"print crypt('{Password}', '$6$' . join('', map {{ ('a'..'z')[rand 26] }} 1..16))");
            File.WriteAllText(Path.Combine(ssh, "passwd"), File.ReadAllText("/etc/passwd") + $"{User}:x:{Uid}:{Uid}::{Home}:/bin/sh\n");
            File.WriteAllText(Path.Combine(ssh, "shadow"), File.ReadAllText("/etc/shadow") + $"{User}:{hash}:20000:0:99999:7:::\n");
            File.WriteAllText(Path.Combine(Root, "etc", "shadow"), $"{User}:{hash}:20000:0:99999:7:::\n");
            File.WriteAllLines(Path.Combine(ssh, "sshd_config"), new[]
            {
                $"Port {Port}", "ListenAddress 127.0.0.1", $"HostKey {ssh}/host_key", $"PidFile {ssh}/sshd.pid",
                "UsePAM no", "PasswordAuthentication yes", "StrictModes no", "Subsystem sftp internal-sftp",
                $"SetEnv PATH={Path.Combine(AppContext.BaseDirectory, "DeviceCommands")}:/usr/bin:/bin DEVICE_ROOT={Root}",
            });
            InstallFixture.Run("chown", "-R", $"{Uid}:{Uid}", Home, Root);
            _sshd = Process.Start(new ProcessStartInfo("unshare", new[] { "-m", "sh", "-c",
                $"mount -t tmpfs tmpfs /run && mkdir /run/sshd && mount --bind {ssh}/passwd /etc/passwd && mount --bind {ssh}/shadow /etc/shadow && exec /usr/sbin/sshd -D -e -f {ssh}/sshd_config" })
            { RedirectStandardError = true });
            _sshd.BeginErrorReadLine();
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) break;
                }
                catch (SocketException) when (i < 50 && !_sshd.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public int Port { get; }

        /// <summary>The device user's home, where the SFTP upload's relative folder lies.</summary>
        public string Home { get; }

        /// <summary>The folder standing for the device's "/".</summary>
        public string Root { get; }

        /// <summary>Writes a file of the device (a path under <see cref="Root"/>) that its user owns.</summary>
        public void AddFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, path)));
            File.WriteAllText(Path.Combine(Root, path), text);
            InstallFixture.Run("chown", "-R", $"{Uid}:{Uid}", Root);
        }

        /// <summary>What the device's commands were asked, one line each.</summary>
        public string[] Commands() => File.ReadAllLines(Path.Combine(Root, "var/log/commands.log"));

        /// <summary>The installed version of a package, or null.</summary>
        public string Installed(string package)
        {
            string file = Path.Combine(Root, "var/lib/dpkg/info", package + ".version");
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        public bool Running(string service) => File.Exists(Path.Combine(Root, "run/systemd/units", service + ".service"));

        public void Dispose()
        {
            _sshd.Kill(true);
            _sshd.WaitForExit();
            Directory.Delete(_folder, true);
        }
    }
}
