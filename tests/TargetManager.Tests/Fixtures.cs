using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AcpDevice;
using Melmenex.Ide.PluginCore;
using Xunit;

namespace TargetManager.Tests
{
    /// <summary>
    /// The device stand-in in this process (devices 127.0.0.1 and 127.0.0.2) and the target manager
    /// plug-in loaded by PluginManager from the built Plugins folder.
    /// </summary>
    public sealed class TargetFixture : IDisposable
    {
        public const string Ip = "127.0.0.1", OtherIp = "127.0.0.2";

        public TargetFixture()
        {
            Files = Directory.CreateTempSubdirectory("target-tests").FullName;
            StartDevice();
            PluginManager.Instance.Initialize(Path.Combine(AppContext.BaseDirectory, "Plugins"));
        }

        public AcpDeviceServer Server { get; private set; }
        public string Files { get; }

        /// <summary>Stops the device stand-in (every connection drops) and starts it again.</summary>
        public void RestartDevice()
        {
            Server.Dispose();
            StartDevice();
        }

        private void StartDevice()
        {
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Files, OtherIp);
            Server.Start();
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    [CollectionDefinition("Target")]
    public sealed class TargetCollection : ICollectionFixture<TargetFixture> { }

    /// <summary>
    /// Debian's openssh-server on a loopback port of its own with a host key made here. The device's
    /// user (password login) is seen only by this sshd: it runs in a mount namespace whose
    /// /etc/passwd and /etc/shadow are copies with that user added, so nothing on the machine changes.
    /// Needs root (as CI runs).
    /// </summary>
    public sealed class SshServer : IDisposable
    {
        public const string User = "melmenex", Password = "melmenex-test";
        private readonly Process _sshd;

        public SshServer()
        {
            Home = Directory.CreateTempSubdirectory("ssh-device").FullName;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Run("ssh-keygen", "-q", "-t", "ed25519", "-N", "", "-f", Path.Combine(Home, "host_key"));
            string hash = Run("perl", "-e", $"print crypt('{Password}', '$6$' . join('', map {{ ('a'..'z')[rand 26] }} 1..16))");
            File.WriteAllText(Path.Combine(Home, "passwd"), File.ReadAllText("/etc/passwd") + $"{User}:x:0:0::{Home}:/bin/sh\n");
            File.WriteAllText(Path.Combine(Home, "shadow"), File.ReadAllText("/etc/shadow") + $"{User}:{hash}:20000:0:99999:7:::\n");
            File.WriteAllLines(Path.Combine(Home, "sshd_config"), new[]
            {
                $"Port {Port}", "ListenAddress 127.0.0.1", $"HostKey {Home}/host_key", $"PidFile {Home}/sshd.pid",
                "UsePAM no", "PasswordAuthentication yes", "PermitRootLogin yes", "StrictModes no", "Subsystem sftp internal-sftp",
            });
            _sshd = Process.Start(new ProcessStartInfo("unshare", new[] { "-m", "sh", "-c",
                $"mount -t tmpfs tmpfs /run && mkdir /run/sshd && mount --bind {Home}/passwd /etc/passwd && mount --bind {Home}/shadow /etc/shadow && exec /usr/sbin/sshd -D -e -f {Home}/sshd_config" })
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

        /// <summary>The user's home folder, also the folder of the server's own files.</summary>
        public string Home { get; }

        private static string Run(string file, params string[] args)
        {
            using var process = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }

        public void Dispose()
        {
            _sshd.Kill(true);
            _sshd.WaitForExit();
            Directory.Delete(Home, true);
        }
    }
}
