/*
 * Tests the plug-in manager on real plug-in assemblies compiled in memory with Roslyn. Each test
 * writes one or more versions of a plug-in into its own folder under Plugins, writes a
 * PluginSystem.xml naming the versions and which one to load, and calls Initialize. It then checks
 * which assembly version loaded, or that the plug-in was refused. Every plug-in assembly carries a
 * P.Marker class tagged with the plug-in's Guid, so GetTypeFromGuid shows which version loaded.
 * Other tests cover registration lifetimes and the Guid-to-type map for host types.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melmenex.Ide.PluginCore.Attributes;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;

// PluginManager is one per process: the tests share it and must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melmenex.Ide.PluginCore.Tests
{
    /// <summary>
    /// These types are declared here so the compiled plug-ins and the tests refer to the same
    /// interfaces.
    /// </summary>
    public interface IJobService
    {
    }

    public interface IJobPage<T>
    {
    }

    /// <summary>
    /// Both classes claim the same Guid. Only the first one registered keeps it.
    /// </summary>
    [TypeGuid("6f1d2a44-0c1e-4c55-9a43-1f0d7c2b9e01")]
    public class HostService
    {
    }

    [TypeGuid("6f1d2a44-0c1e-4c55-9a43-1f0d7c2b9e01")]
    public class SameGuidService
    {
    }

    public class PluginManagerTests
    {
        /// <summary>
        /// The time given to a VersionControl element that names none.
        /// </summary>
        private const string Time = "2024-01-01 08:00:00";

        /// <summary>
        /// Compile references are every assembly of the running platform plus PluginCore and this
        /// test assembly. That lets plug-in code use the attributes, IPluginEntry and the
        /// interfaces above, and Distinct drops the duplicate paths.
        /// </summary>
        private static readonly MetadataReference[] References = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
            .Concat(new[] { typeof(PluginManager).Assembly.Location, typeof(PluginManagerTests).Assembly.Location })
            .Distinct()
            .Select(item => (MetadataReference)MetadataReference.CreateFromFile(item))
            .ToArray();

        private readonly PluginManager _manager = PluginManager.Instance;
        /// <summary>
        /// xUnit creates one instance per test, so each test gets a fresh folder and Initialize
        /// sees only that test's plug-in and PluginSystem.xml.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Plugins", Guid.NewGuid().ToString("N"))).FullName;
        // Each test's plugin has its own Guid and assembly name, as the process keeps every loaded one.
        private readonly string _guid = Guid.NewGuid().ToString();

        /// <summary>
        /// A plugin assembly with the given version and assembly Guid, whose class P.Marker carries
        /// the plugin's Guid as TypeGuid, so GetTypeFromGuid tells whether and which one loaded.
        /// </summary>
        private byte[] Compile(string version, string code = "", string assemblyGuid = null)
        {
            // The assembly Guid defaults to the plug-in Guid. Passing a different one lets a test
            // break the Guid rule.
            string source = "using Melmenex.Ide.PluginCore; using Melmenex.Ide.PluginCore.Attributes; using Melmenex.Ide.PluginCore.Tests;"
                + $"[assembly: System.Runtime.InteropServices.Guid(\"{assemblyGuid ?? _guid}\")][assembly: System.Reflection.AssemblyVersion(\"{version}\")]"
                + $"namespace P {{ [TypeGuid(\"{_guid}\")] public class Marker {{ }} {code} }}";
            // The assembly name embeds the Guid without dashes, so it is unique for each test.
            var compilation = CSharpCompilation.Create("Plugin" + _guid.Replace("-", ""), new[] { CSharpSyntaxTree.ParseText(source) }, References,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            using (var stream = new MemoryStream())
            {
                var result = compilation.Emit(stream);
                // On failure, the compiler diagnostics become the assert message.
                Assert.True(result.Success, string.Join(Environment.NewLine, result.Diagnostics));
                return stream.ToArray();
            }
        }

        private string VersionFolder(string version)
        {
            // The layout is <folder>/<plugin Guid>/<version>/, and this folder name is what the
            // assembly version is checked against.
            return Directory.CreateDirectory(Path.Combine(_folder, _guid, version)).FullName;
        }

        /// <summary>
        /// One Plugin element; each version control is "version" or "version@time".
        /// </summary>
        private void WritePluginSystem(string[] versions, params string[] versionControls)
        {
            new XElement("PluginSystem", new XElement("Plugins", new XElement("Plugin", new XAttribute("Guid", _guid),
                new XElement("Versions", versions.Select(item => new XElement("Version", item))),
                new XElement("VersionControls", versionControls.Select(item => new XElement("VersionControl",
                    new XAttribute("Version", item.Split('@')[0]), new XAttribute("time", item.Split('@').Skip(1).FirstOrDefault() ?? Time)))))))
                .Save(Path.Combine(_folder, "PluginSystem.xml"));
        }

        private string LoadedVersion()
        {
            // Null when no type is mapped to this plug-in's Guid, which means no version loaded.
            return _manager.GetTypeFromGuid(new Guid(_guid))?.Assembly.GetName().Version.ToString();
        }

        [Fact]
        public void Initialize_LoadsPluginAndResolvesItsServices()
        {
            // Entry registers JobService in code as multi-instance. The other classes register by
            // attribute: Shared gives one instance, plain Register gives a new one per Resolve,
            // and RegisterInterface exposes Page as IJobPage<int>.
            const string code = "public class Entry : IPluginEntry { public void Initialize(IPluginManager manager) { manager.Register<IJobService, JobService>().AsMultiInstance(); } }"
                + "public class JobService : IJobService { }"
                + "[Register(Shared = true)] public class SharedService { }"
                + "[Register] public class PlainService { }"
                + "[Register, RegisterInterface(typeof(IJobPage<int>))] public class Page : IJobPage<int> { }";
            File.WriteAllBytes(Path.Combine(VersionFolder("1.0.0.0"), "Job.mtplug.dll"), Compile("1.0.0.0", code));
            WritePluginSystem(new[] { "1.0.0.0" }, "1.0.0.0");

            _manager.Initialize(_folder);

            Assert.True(_manager.ContainsPlugin(_guid));
            var plugin = _manager.GetTypeFromGuid(new Guid(_guid)).Assembly;
            Assert.Equal(new Guid(_guid), _manager.GetGuidFromType(plugin.GetType("P.Marker")));
            // A multi-instance registration yields two different objects.
            Assert.NotSame(_manager.Resolve<IJobService>(), _manager.Resolve<IJobService>());
            Type shared = plugin.GetType("P.SharedService");
            Assert.Same(_manager.Resolve(shared), _manager.Resolve(shared));
            Type plain = plugin.GetType("P.PlainService");
            Assert.NotSame(_manager.Resolve(plain), _manager.Resolve(plain));
            Assert.Equal("P.Page", Assert.Single(_manager.ResolveAll<IJobPage<int>>()).GetType().FullName);
            // TryResolve succeeds and gives the same instance Resolve returns.
            Assert.True(_manager.TryResolve(out IJobPage<int> page));
            Assert.Same(_manager.Resolve<IJobPage<int>>(), page);
        }

        [Theory]
        [InlineData("1.0.0.0,2.0.0.0", "2.0.0.0@2023-06-01 08:00:00;1.0.0.0@2024-01-01 08:00:00", "1.0.0.0")]
        [InlineData("1.0.0.0,2.0.0.0", "", "2.0.0.0")]
        [InlineData("2.0.0.0,10.0.0.0,9.0.0.0", "NEWEST", "10.0.0.0")]
        [InlineData("1.0.0.0", "Null", null)]
        [InlineData("1.0.0.0", "3.0.0.0", null)]
        public void Initialize_PicksVersionByVersionControl(string versions, string versionControls, string expected)
        {
            foreach (string version in versions.Split(',').Append("3.0.0.0"))
            {
                File.WriteAllBytes(Path.Combine(VersionFolder(version), "V.mtplug.dll"), Compile(version));
            }
            // An empty control string gives an empty array, so no VersionControl elements are
            // written.
            WritePluginSystem(versions.Split(','), versionControls.Split(';', StringSplitOptions.RemoveEmptyEntries));

            _manager.Initialize(_folder);

            Assert.Equal(expected, LoadedVersion());
        }

        [Theory]
        [InlineData("no dll at the top of the version folder")]
        [InlineData("two dlls")]
        [InlineData("assembly version differs from the folder")]
        [InlineData("assembly Guid differs")]
        public void Initialize_SkipsPluginBreakingALayoutRule(string rule)
        {
            byte[] dll = Compile(rule.StartsWith("assembly version") ? "1.0.0.0" : "2.0.0.0", assemblyGuid: rule.StartsWith("assembly Guid") ? Guid.NewGuid().ToString() : null);
            string folder = VersionFolder("2.0.0.0");
            File.WriteAllBytes(Path.Combine(rule.StartsWith("no dll") ? Directory.CreateDirectory(Path.Combine(folder, "lib")).FullName : folder, "A.mtplug.dll"), dll);
            if (rule == "two dlls")
            {
                File.WriteAllBytes(Path.Combine(folder, "B.mtplug.dll"), dll);
            }
            WritePluginSystem(new[] { "2.0.0.0" }, "2.0.0.0");

            _manager.Initialize(_folder);

            Assert.False(_manager.ContainsPlugin(_guid));
            Assert.Null(LoadedVersion());
        }

        [Fact]
        public void TypeGuid_HostRegistrationsAreMappedAndTheFirstClaimKeepsTheGuid()
        {
            var guid = new Guid("6f1d2a44-0c1e-4c55-9a43-1f0d7c2b9e01");

            // Register reads the TypeGuid attribute. Because HostService claims the Guid first,
            // SameGuidService stays unmapped.
            _manager.Register<HostService>();
            _manager.Register<SameGuidService>();

            Assert.Equal(typeof(HostService), _manager.GetTypeFromGuid(guid));
            Assert.Equal(guid, _manager.GetGuidFromType(typeof(HostService)));
            Assert.Equal(Guid.Empty, _manager.GetGuidFromType(typeof(SameGuidService)));
            // An unknown Guid maps to no type.
            Assert.Null(_manager.GetTypeFromGuid(Guid.NewGuid()));
        }
    }
}
