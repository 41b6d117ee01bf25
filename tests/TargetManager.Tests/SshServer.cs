using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Threading;
using Xunit;

namespace TargetManager.Tests
{
    /// <summary>
    /// Debian's openssh-server on a loopback port of its own with a host key made here. The device's
    /// user (password login, root unless a uid is given) is seen only by this sshd: it runs in a mount
    /// namespace whose /etc/passwd and /etc/shadow are copies with that user added, so nothing on the
    /// machine changes. Extra sshd_config lines (e.g. SetEnv) come with the constructor. Needs root
    /// (as CI runs). Also linked into tests/PackageInstallation.Tests.
    /// </summary>
    public sealed class SshServer : IDisposable
    {
        public const string User = "melmenex", Password = "melmenex-test";
        private readonly Process _sshd;
        private readonly string _folder;

        public SshServer(int uid = 0, params string[] config)
        {
            _folder = Directory.CreateTempSubdirectory("ssh-device").FullName;
            File.SetUnixFileMode(_folder, (UnixFileMode)0b111_101_101);
            string ssh = Directory.CreateDirectory(Path.Combine(_folder, "ssh"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute).FullName;
            Home = Directory.CreateDirectory(Path.Combine(_folder, "home")).FullName;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Run("ssh-keygen", "-q", "-t", "ed25519", "-N", "", "-f", Path.Combine(ssh, "host_key"));
            Hash = Run("perl", "-e", $"print crypt('{Password}', '$6$' . join('', map {{ ('a'..'z')[rand 26] }} 1..16))");
            File.WriteAllText(Path.Combine(ssh, "passwd"), File.ReadAllText("/etc/passwd") + $"{User}:x:{uid}:{uid}::{Home}:/bin/sh\n");
            File.WriteAllText(Path.Combine(ssh, "shadow"), File.ReadAllText("/etc/shadow") + $"{User}:{Hash}:20000:0:99999:7:::\n");
            File.WriteAllLines(Path.Combine(ssh, "sshd_config"), new[]
            {
                $"Port {Port}", "ListenAddress 127.0.0.1", $"HostKey {ssh}/host_key", $"PidFile {ssh}/sshd.pid",
                "UsePAM no", "PasswordAuthentication yes", "PermitRootLogin yes", "StrictModes no", "Subsystem sftp internal-sftp",
            }.Concat(config));
            Run("chown", "-R", $"{uid}:{uid}", Home);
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

        /// <summary>The user's home folder.</summary>
        public string Home { get; }

        /// <summary>The user's password as crypt(3) gives it for a shadow file.</summary>
        public string Hash { get; }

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
            _sshd.Kill(true);
            _sshd.WaitForExit();
            Directory.Delete(_folder, true);
        }
    }
}
