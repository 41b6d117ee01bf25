using System;
using System.IO;
using System.Linq;
using AcpDevice;
using Melmenex.Ide.PluginCore;
using PackageRepository;
using TargetManager.Tests;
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
            SshServer.Run("dpkg-deb", "--build", "--root-owner-group", "-Zgzip", tree, deb);
            Directory.Delete(tree, true);
            return deb;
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
    /// A device reached over SSH: the target manager tests' SshServer with a user that is not root.
    /// The session's PATH starts with a copy of stubs/DeviceCommands in the device's usr/local/bin and
    /// DEVICE_ROOT names the folder standing for the device's "/", which holds the device's own
    /// /etc/shadow for sudo.
    /// </summary>
    public sealed class DeviceSshServer : IDisposable
    {
        public const string User = SshServer.User, Password = SshServer.Password;
        private const int Uid = 4242;
        private readonly SshServer _sshd;

        public DeviceSshServer()
        {
            Root = Directory.CreateTempSubdirectory("ssh-device-root").FullName;
            // Copied into the device's own usr/local/bin: the user cannot enter a checkout that only root may.
            var commands = Directory.CreateDirectory(Path.Combine(Root, "usr/local/bin")).FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "DeviceCommands")))
                File.Copy(file, Path.Combine(commands, Path.GetFileName(file)));
            _sshd = new SshServer(Uid, $"SetEnv PATH={commands}:/usr/bin:/bin DEVICE_ROOT={Root}");
            AddFile("etc/shadow", $"{User}:{_sshd.Hash}:20000:0:99999:7:::\n");
        }

        public int Port => _sshd.Port;

        /// <summary>The device user's home, where the SFTP upload's relative folder lies.</summary>
        public string Home => _sshd.Home;

        /// <summary>The folder standing for the device's "/".</summary>
        public string Root { get; }

        /// <summary>Writes a file of the device (a path under <see cref="Root"/>) that its user owns.</summary>
        public void AddFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, path)));
            File.WriteAllText(Path.Combine(Root, path), text);
            SshServer.Run("chown", "-R", $"{Uid}:{Uid}", Root);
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
            _sshd.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
