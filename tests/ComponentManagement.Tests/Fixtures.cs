/*
 * Sets up everything the component tests talk to, once for the "Components" collection. That is a
 * device server read from devices.json with its state kept under a temporary folder, and a package
 * repository served from a folder tree of freshly built debs. It also sets the repository
 * credentials in environment variables and loads the plug-ins from the build output. Dispose stops
 * both servers and deletes the temporary folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using AcpDevice;
using Melmenex.Ide.PluginCore;
using PackageRepository;
using Xunit;

namespace ComponentManagement.Tests
{
    /// <summary>
    /// The device stand-in (127.0.0.1) and the package repository stand-in in this process, and the
    /// target manager plug-in loaded by PluginManager from the built Plugins folder. The repository
    /// holds demo 1.0.0 and 1.2.0 (components), logger 2.0.0 (a service) and tools 0.9.0 (a library).
    /// </summary>
    public sealed class ComponentsFixture : IDisposable
    {
        /// <summary>
        /// The address the device server answers on, used by every test.
        /// </summary>
        public const string Ip = "127.0.0.1";
        private readonly RepositoryServer _repository;

        public ComponentsFixture()
        {
            Files = Directory.CreateTempSubdirectory("component-tests").FullName;
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Path.Combine(Files, "devices"));
            Server.Start();
            // Debs are laid out as si-debian-release-rte/rte/<name>/<version>/ under the folder
            // the repository server serves.
            string rte = Path.Combine(Files, "repository", "si-debian-release-rte", "rte");
            Deb(Path.Combine(rte, "demo", "1.0.0"), "demo", "1.0.0", "cmp", "SF1000");
            Deb(Path.Combine(rte, "demo", "1.2.0"), "demo", "1.2.0", "cmp", "SF1000");
            Deb(Path.Combine(rte, "logger", "2.0.0"), "logger", "2.0.0", "service", "coAB");
            Deb(Path.Combine(rte, "tools", "0.9.0"), "tools", "0.9.0", "lib", "SF2000");
            // The variables hold the same user and password the server is created with, so
            // catalogue requests are accepted. The credential test changes the password variable
            // and then restores it.
            Environment.SetEnvironmentVariable(RepositoryServer.UserVariable, "melmenex");
            Environment.SetEnvironmentVariable(RepositoryServer.PasswordVariable, "repository-test");
            _repository = new RepositoryServer(Path.Combine(Files, "repository"), "melmenex", "repository-test");
            _repository.Start();
            // Plug-ins load last, once both servers are running.
            PluginManager.Instance.Initialize(Path.Combine(AppContext.BaseDirectory, "Plugins"));
        }

        public AcpDeviceServer Server { get; }
        public string Files { get; }

        /// <summary>Builds folder/name_version_amd64.deb with dpkg-deb.</summary>
        public static string Deb(string folder, string name, string version, string packType, string product)
        {
            // The package tree is built in its own temporary folder and deleted afterwards.
            // Product and Pack-Type in the control file are what the device reports back in
            // install and uninstall replies.
            var tree = Directory.CreateTempSubdirectory("deb-tree").FullName;
            Directory.CreateDirectory(Path.Combine(tree, "DEBIAN"));
            File.WriteAllText(Path.Combine(tree, "DEBIAN", "control"),
                $"Package: {name}\nVersion: {version}\nArchitecture: amd64\nMaintainer: Melmenex <dev@example.invalid>\nDescription: {name} component\nProduct: {product}\nPack-Type: {packType}\n");
            Directory.CreateDirectory(folder);
            var deb = Path.Combine(folder, $"{name}_{version}_amd64.deb");
            // Standard output is read to the end before WaitForExit, so a full pipe cannot stall
            // dpkg-deb. A non-zero exit fails the caller, whether that is a test or the fixture
            // constructor.
            using (var dpkg = Process.Start(new ProcessStartInfo("dpkg-deb", new[] { "--build", "-Zgzip", tree, deb }) { RedirectStandardOutput = true }))
            {
                dpkg.StandardOutput.ReadToEnd();
                dpkg.WaitForExit();
                Assert.Equal(0, dpkg.ExitCode);
            }
            Directory.Delete(tree, true);
            return deb;
        }

        public void Dispose()
        {
            // The repository server is disposed before the device server, and the shared folder is
            // deleted only after both.
            _repository.Dispose();
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    [CollectionDefinition("Components")]
    public sealed class ComponentsCollection : ICollectionFixture<ComponentsFixture> { }
}
