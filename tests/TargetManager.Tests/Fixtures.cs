using System;
using System.IO;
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
}
