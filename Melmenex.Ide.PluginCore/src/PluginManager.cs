/*
 * Loads the plugin assemblies listed in a PluginSystem.xml file and wires their types into one
 * shared TinyIoCContainer, which the rest of the class exposes through pass-through methods.
 * Initialize reads the XML. LoadPlugins then picks one version folder per plugin, loads its single
 * *.mtplug.dll, checks its version and GuidAttribute, records the plugin, loads extra referenced
 * files and scans the plugin's types. Scan starts IPluginEntry classes and registers classes
 * marked with RegisterAttribute. Scanned types and the container's Registered event both feed two
 * maps between TypeGuidAttribute values and types. Plugin queries return nothing until Initialize
 * has run, while the container wrappers work from construction on.
 */
using Melmenex.Ide.PluginCore.Attributes;
using Melmenex.Ide.PluginCore.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melmenex.Ide.PluginCore
{
    public class PluginManager : IPluginManager
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the single PluginManager on first access to
        /// Instance, and the private constructor stops other code from making a second one, so
        /// every caller shares one container and one set of maps.
        /// </summary>
        private static readonly Lazy<PluginManager> _instance = new Lazy<PluginManager>(() => new PluginManager());
        /// <summary>
        /// The one container behind every Register, Resolve and related wrapper below; Scan
        /// registers plugin types into it as well.
        /// </summary>
        private readonly TinyIoCContainer _tinyIoCContainer;
        /// <summary>
        /// Null until Initialize finds and reads PluginSystem.xml; GetPluginSystem returns it as it
        /// is.
        /// </summary>
        private PluginSystem _pluginSystem;
        /// <summary>
        /// Loaded plugins keyed by their Guid string, compared ignoring case, so "ABC" and "abc"
        /// count as the same plugin, both for the duplicate check in LoadPlugins and for GetPlugin
        /// and ContainsPlugin.
        /// </summary>
        private readonly IDictionary<string, Plugin> _plugins = new Dictionary<string, Plugin>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Two-way maps between TypeGuidAttribute values and types, filled only by AddTypeGuid,
        /// which adds to both together, so each Guid in one map has its type in the other.
        /// </summary>
        private readonly IDictionary<Guid, Type> _guidTypeDic = new Dictionary<Guid, Type>();
        private readonly IDictionary<Type, Guid> _typeGuidDic = new Dictionary<Type, Guid>();

        public static PluginManager Instance => _instance.Value;

        private PluginManager()
        {
            _tinyIoCContainer = new TinyIoCContainer();
            // Whenever the container raises Registered, its event argument goes to AddTypeGuid, so
            // types registered through Scan or the Register wrappers can enter the Guid maps as
            // well.
            _tinyIoCContainer.Registered += (s, e) => AddTypeGuid(e);
        }

        /// <summary>
        /// Reads PluginSystem.xml from the plugin root and loads the plugins it lists. If the file
        /// is missing, it returns without changing anything. A second call reloads the XML, and
        /// LoadPlugins skips plugins already in _plugins.
        /// </summary>
        public void Initialize(string pluginSystemPath = null)
        {
            // Path.Combine resolves a relative pluginSystemPath against the application base
            // directory and uses a rooted one as given. With the default, a base directory of
            // C:\App\bin\Debug\ gives C:\App\bin\Debug\../../Plugins, which GetFullPath turns into
            // C:\App\Plugins.
            string pluginSystemFullPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pluginSystemPath ?? "../../Plugins"));
            string pluginSystemXmlFullPath = Path.Combine(pluginSystemFullPath, "PluginSystem.xml");
            if (!File.Exists(pluginSystemXmlFullPath))
            {
                return;
            }

            // The deserialized list drives everything that follows, and LoadPlugins uses the same
            // root folder to find each plugin's directory.
            _pluginSystem = XmlHelper.LoadFromFile<PluginSystem>(pluginSystemXmlFullPath);
            LoadPlugins(pluginSystemFullPath);
        }

        /// <summary>
        /// Walks the Plugin entries in XML order and loads at most one assembly per entry. Each
        /// entry must pass every check in turn. A failed check, or an exception caught below, moves
        /// on to the next entry without touching the others, so a bad entry only leaves that plugin
        /// out of _plugins.
        /// </summary>
        private void LoadPlugins(string pluginSystemFullPath)
        {
            // The ?. chain turns a null _pluginSystem or a null Plugins list into null, and
            // comparing that with true handles it the same as an empty list.
            if (_pluginSystem?.Plugins?.Any() != true)
            {
                return;
            }

            foreach (Plugin plugin in _pluginSystem.Plugins)
            {
                try
                {
                    // Each plugin lives in a folder named by its Guid string under the plugin
                    // root, laid out as Plugins/<Guid>/<version>/.
                    string pluginPath = Path.Combine(pluginSystemFullPath, plugin.Guid);
                    if (!Directory.Exists(pluginPath))
                    {
                        continue;
                    }

                    // A plugin with no listed Versions can't be loaded, because every path below
                    // ends with a version taken from this list or checked against it.
                    if (plugin.Versions?.Any() != true)
                    {
                        continue;
                    }

                    // Picks the VersionControl entry with the latest Time that DateTime parses in
                    // the current culture, ignoring entries whose times are blank or unparseable.
                    // Given two entries whose times both parse, the later time wins whatever their
                    // order in the list. If no time parses, the first entry is used, and an empty
                    // or null list gives null.
                    VersionControl versionControl = plugin.VersionControls?.Where(item => !string.IsNullOrWhiteSpace(item.Time) && DateTime.TryParse(item.Time, out _))
                        .OrderByDescending(item => DateTime.Parse(item.Time))
                        .FirstOrDefault() ?? plugin.VersionControls?.FirstOrDefault();
                    string versionInUse = versionControl?.Version;
                    // A null version here means no VersionControl entry was found, or its Version
                    // was null. The fallback then takes the last item of the sequence
                    // VersionHelper.Sort returns for Versions.
                    if (versionInUse == null)
                    {
                        versionInUse = VersionHelper.Sort(plugin.Versions).LastOrDefault();
                    }
                    // Still null when that sequence is empty, and the plugin is skipped.
                    if (versionInUse == null)
                    {
                        continue;
                    }
                    // A Guid already loaded, by an earlier entry in this list or by an earlier
                    // Initialize call, is not loaded again. Only successful loads are recorded, so
                    // if the first entry for a Guid fails a later check, a later entry with the
                    // same Guid still gets its turn.
                    if (_plugins.TryGetValue(plugin.Guid, out _))
                    {
                        continue;
                    }
                    // The version text NULL, in any case, turns the plugin off without loading
                    // anything.
                    if (string.Equals(versionInUse, "NULL", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // NEWEST, in any case, selects the greatest entry of Versions under
                    // VersionHelper.VersionComparison.
                    if (string.Equals(versionInUse, "NEWEST", StringComparison.OrdinalIgnoreCase))
                    {
                        versionInUse = plugin.Versions.OrderByDescending(item => item, Comparer<string>.Create(VersionHelper.VersionComparison))
                           .FirstOrDefault();
                    }
                    else
                    {
                        // Any other version must appear in Versions, compared ignoring case. The
                        // spelling from the list then replaces it; that spelling names the folder
                        // and is compared with the assembly version below. A version missing from
                        // the list skips the plugin.
                        versionInUse = plugin.Versions.FirstOrDefault(v => string.Equals(v, versionInUse, StringComparison.OrdinalIgnoreCase));
                        if (versionInUse == null)
                        {
                            continue;
                        }
                    }

                    // The chosen version names a subfolder of the plugin's Guid folder.
                    string versionPath = Path.Combine(pluginPath, versionInUse);
                    if (!Directory.Exists(versionPath))
                    {
                        continue;
                    }

                    // Only the top level of the version folder is searched, and exactly one file
                    // there must end in .mtplug.dll. None and several both skip the plugin, so it
                    // is never ambiguous which assembly is the plugin.
                    string[] pluginDlls = Directory.GetFiles(versionPath, "*.mtplug.dll", SearchOption.TopDirectoryOnly);
                    if (pluginDlls.Length == 0)
                    {
                        continue;
                    }

                    if (pluginDlls.Length > 1)
                    {
                        continue;
                    }

                    // The assembly is loaded before its identity is checked. A file that fails
                    // either check below is therefore already loaded into the process, but none of
                    // its types are scanned or registered.
                    Assembly pluginAssembly = Assembly.UnsafeLoadFrom(pluginDlls[0]);
                    // The assembly's version, printed as text, must equal the chosen version
                    // ignoring case. A folder named 1.2 therefore does not match an assembly whose
                    // version prints as 1.2.0.0.
                    if (!string.Equals(pluginAssembly.GetName().Version.ToString(), versionInUse, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // The assembly-level GuidAttribute must match the XML Guid as text, ignoring
                    // case but not formatting. A value written with braces in one place and
                    // without them in the other does not match, and a missing attribute gives
                    // null, which fails too.
                    var guidAtt = pluginAssembly.GetCustomAttribute(typeof(System.Runtime.InteropServices.GuidAttribute)) as System.Runtime.InteropServices.GuidAttribute;
                    if (!string.Equals(guidAtt?.Value, plugin.Guid, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // The plugin is recorded before its extra references load and its types are
                    // scanned. An exception from GetTypes in Scan therefore still leaves it listed
                    // in GetPlugins and blocks any later entry with the same Guid.
                    _plugins.Add(plugin.Guid, plugin);
                    // Runs before Scan, so the extra assemblies are already loaded when the
                    // plugin's types are enumerated.
                    LoadAdditionalFileReferences(pluginAssembly);
                    Scan(pluginAssembly);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Loads the files named by each AdditionalFileReferencesAttribute on the plugin assembly,
        /// taking their paths relative to the folder the assembly was loaded from. Files that don't
        /// exist are skipped, and attributes flagged Unmanaged load nothing here. A file that fails
        /// to load is passed over without affecting the rest.
        /// </summary>
        private void LoadAdditionalFileReferences(Assembly assembly)
        {
            var references = assembly.GetCustomAttributes<AdditionalFileReferencesAttribute>();
            if (references == null)
            {
                return;
            }

            string assemblyDir = Path.GetDirectoryName(assembly.Location);
            foreach (AdditionalFileReferencesAttribute reference in references)
            {
                string[] referencedFiles = reference?.ReferencedFiles;
                if (referencedFiles != null && referencedFiles.Any())
                {
                    foreach (string referencedFile in referencedFiles)
                    {
                        // A relative entry resolves into the assembly's folder, while a rooted
                        // entry replaces that folder under Path.Combine.
                        string filePath = Path.Combine(assemblyDir, referencedFile);
                        if (File.Exists(filePath))
                        {
                            if (!reference.Unmanaged)
                            {
                                try
                                {
                                    Assembly.UnsafeLoadFrom(filePath);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Goes through every type of a loaded plugin assembly. Each type first offers its
        /// TypeGuidAttribute to the Guid maps. A concrete class is then either started as an
        /// IPluginEntry or, if it carries RegisterAttribute, registered in the container. An
        /// exception on one type skips only that type. GetTypes runs outside that guard, though, so
        /// an exception from it ends the scan and reaches the catch in LoadPlugins.
        /// </summary>
        private void Scan(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                try
                {
                    // Runs before the class check, so interfaces and abstract types that carry a
                    // TypeGuidAttribute are mapped too.
                    AddTypeGuid(type);
                    if (!type.IsClass || type.IsAbstract)
                    {
                        continue;
                    }

                    // An IPluginEntry class is created with its parameterless constructor and
                    // handed this manager. The continue means any RegisterAttribute on such a
                    // class is not acted on here.
                    if (typeof(IPluginEntry).IsAssignableFrom(type))
                    {
                        IPluginEntry pluginEntry = (IPluginEntry)Activator.CreateInstance(type);
                        pluginEntry.Initialize(this);
                        continue;
                    }

                    // Any other concrete class is registered only if it carries RegisterAttribute,
                    // whose Shared flag is read in both branches below.
                    RegisterAttribute registerAtt = type.GetCustomAttribute<RegisterAttribute>();
                    if (registerAtt == null)
                    {
                        continue;
                    }

                    // Only the first RegisterInterfaceAttribute counts. Without one, the class is
                    // registered under its own type; with one, it is registered under the named
                    // interface.
                    RegisterInterfaceAttribute registerInterfaceAtt = type.GetCustomAttributes<RegisterInterfaceAttribute>().FirstOrDefault();
                    if (registerInterfaceAtt == null)
                    {
                        var registerOptions = Register(type);
                        // Shared makes the registration a singleton through the RegisterOptions
                        // the container returned.
                        if (registerAtt.Shared)
                        {
                            registerOptions.AsSingleton();
                        }
                    }
                    else
                    {
                        // GetInterface looks up the attribute's FullName among the interfaces the
                        // class implements. If the class doesn't implement it, the class is left
                        // unregistered.
                        Type registerInterface = type.GetInterface(registerInterfaceAtt.FullName);
                        if (registerInterface != null)
                        {
                            var registerOptions = Register(registerInterface, type);
                            if (registerAtt.Shared)
                            {
                                registerOptions.AsSingleton();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Adds a type to both Guid maps when it carries a TypeGuidAttribute. The first type seen
        /// for a Guid wins, and a later type with the same Guid goes into neither map. One type
        /// always yields the same Guid, so the Guid check also keeps a type from being added twice
        /// to _typeGuidDic.
        /// </summary>
        private void AddTypeGuid(Type type)
        {
            TypeGuidAttribute typeGuidAtt = type.GetCustomAttribute<TypeGuidAttribute>();
            if (typeGuidAtt == null)
            {
                return;
            }

            Guid typeGuid = typeGuidAtt.Guid;
            if (_guidTypeDic.TryGetValue(typeGuid, out _))
            {
                return;
            }

            _guidTypeDic.Add(typeGuid, type);
            _typeGuidDic.Add(type, typeGuid);
        }

        public PluginSystem GetPluginSystem()
        {
            return _pluginSystem;
        }

        /// <summary>
        /// GetPlugins and GetPluginGuids return the dictionary's own Values and Keys views rather
        /// than copies. They reflect later loads, and enumerating one while Initialize adds plugins
        /// throws.
        /// </summary>
        public IEnumerable<Plugin> GetPlugins()
        {
            return _plugins.Values;
        }

        public IEnumerable<string> GetPluginGuids()
        {
            return _plugins.Keys;
        }

        /// <summary>
        /// The null check is needed because Dictionary throws on a null key. The lookup ignores
        /// case, and an unknown or null key gives null.
        /// </summary>
        public Plugin GetPlugin(string pluginKey)
        {
            if (pluginKey != null && _plugins.TryGetValue(pluginKey, out Plugin result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Uses the same null guard as GetPlugin, so null gives false.
        /// </summary>
        public bool ContainsPlugin(string pluginKey)
        {
            if (pluginKey != null)
            {
                return _plugins.ContainsKey(pluginKey);
            }

            return false;
        }

        /// <summary>
        /// Only Guids added by AddTypeGuid are known; any other Guid gives null.
        /// </summary>
        public Type GetTypeFromGuid(Guid guid)
        {
            if (!_guidTypeDic.TryGetValue(guid, out Type result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// A type that AddTypeGuid never added gives Guid.Empty rather than throwing.
        /// </summary>
        public Guid GetGuidFromType(Type type)
        {
            if (!_typeGuidDic.TryGetValue(type, out Guid result))
            {
                return Guid.Empty;
            }

            return result;
        }

        /// <summary>
        /// The AutoRegister overloads forward their arguments unchanged to the same container that
        /// Scan registers plugin types into.
        /// </summary>
        public void AutoRegister()
        {
            _tinyIoCContainer.AutoRegister();
        }

        public void AutoRegister(DuplicateImplementationActions duplicateAction)
        {
            _tinyIoCContainer.AutoRegister(duplicateAction);
        }

        public void AutoRegister(DuplicateImplementationActions duplicateAction, Func<Type, bool> registrationPredicate)
        {
            _tinyIoCContainer.AutoRegister(duplicateAction, registrationPredicate);
        }

        public void AutoRegister(Func<Type, bool> registrationPredicate)
        {
            _tinyIoCContainer.AutoRegister(registrationPredicate);
        }

        public void AutoRegister(IEnumerable<Assembly> assemblies)
        {
            _tinyIoCContainer.AutoRegister(assemblies);
        }

        public void AutoRegister(IEnumerable<Assembly> assemblies, DuplicateImplementationActions duplicateAction)
        {
            _tinyIoCContainer.AutoRegister(assemblies, duplicateAction);
        }

        public void AutoRegister(IEnumerable<Assembly> assemblies, DuplicateImplementationActions duplicateAction, Func<Type, bool> registrationPredicate)
        {
            _tinyIoCContainer.AutoRegister(assemblies, duplicateAction, registrationPredicate);
        }

        public void AutoRegister(IEnumerable<Assembly> assemblies, Func<Type, bool> registrationPredicate)
        {
            _tinyIoCContainer.AutoRegister(assemblies, registrationPredicate);
        }

        /// <summary>
        /// BuildUp forwards to the shared container, so plugin types that Scan registered are
        /// visible to it.
        /// </summary>
        public void BuildUp(object input)
        {
            _tinyIoCContainer.BuildUp(input);
        }

        public void BuildUp(object input, ResolveOptions resolveOptions)
        {
            _tinyIoCContainer.BuildUp(input, resolveOptions);
        }

        /// <summary>
        /// The CanResolve overloads only forward. Their answer comes from the shared container, so
        /// it depends on what has been registered by then; for plugin types, that means after
        /// Initialize.
        /// </summary>
        public bool CanResolve(Type resolveType)
        {
            return _tinyIoCContainer.CanResolve(resolveType);
        }

        public bool CanResolve(Type resolveType, NamedParameterOverloads parameters)
        {
            return _tinyIoCContainer.CanResolve(resolveType, parameters);
        }

        public bool CanResolve(Type resolveType, NamedParameterOverloads parameters, ResolveOptions options)
        {
            return _tinyIoCContainer.CanResolve(resolveType, parameters, options);
        }

        public bool CanResolve(Type resolveType, ResolveOptions options)
        {
            return _tinyIoCContainer.CanResolve(resolveType, options);
        }

        public bool CanResolve(Type resolveType, string name, NamedParameterOverloads parameters)
        {
            return _tinyIoCContainer.CanResolve(resolveType, name, parameters);
        }

        public bool CanResolve(Type resolveType, string name, NamedParameterOverloads parameters, ResolveOptions options)
        {
            return _tinyIoCContainer.CanResolve(resolveType, name, parameters, options);
        }

        public bool CanResolve(Type resolveType, string name, ResolveOptions options)
        {
            return _tinyIoCContainer.CanResolve(resolveType, name, options);
        }

        public bool CanResolve<ResolveType>() where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>();
        }

        public bool CanResolve<ResolveType>(NamedParameterOverloads parameters) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(parameters);
        }

        public bool CanResolve<ResolveType>(NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(parameters, options);
        }

        public bool CanResolve<ResolveType>(ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(options);
        }

        public bool CanResolve<ResolveType>(string name) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(name);
        }

        public bool CanResolve<ResolveType>(string name, NamedParameterOverloads parameters) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(name, parameters);
        }

        public bool CanResolve<ResolveType>(string name, NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(name, parameters, options);
        }

        public bool CanResolve<ResolveType>(string name, ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.CanResolve<ResolveType>(name, options);
        }

        /// <summary>
        /// Returns the container's child as a plain TinyIoCContainer, so registrations made on it
        /// do not go through these wrappers.
        /// </summary>
        public TinyIoCContainer GetChildContainer()
        {
            return _tinyIoCContainer.GetChildContainer();
        }

        /// <summary>
        /// Each Register overload forwards to the shared container and returns its RegisterOptions,
        /// which callers can use as Scan does with AsSingleton. Registrations go to the container
        /// whose Registered event the constructor routes to AddTypeGuid.
        /// </summary>
        public TinyIoCContainer.RegisterOptions Register(Type registerType)
        {
            return _tinyIoCContainer.Register(registerType);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, Func<TinyIoCContainer, NamedParameterOverloads, object> factory)
        {
            return _tinyIoCContainer.Register(registerType, factory);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, Func<TinyIoCContainer, NamedParameterOverloads, object> factory, string name)
        {
            return _tinyIoCContainer.Register(registerType, factory, name);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, object instance)
        {
            return _tinyIoCContainer.Register(registerType, instance);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, object instance, string name)
        {
            return _tinyIoCContainer.Register(registerType, instance, name);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, string name)
        {
            return _tinyIoCContainer.Register(registerType, name);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, Type registerImplementation)
        {
            return _tinyIoCContainer.Register(registerType, registerImplementation);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, Type registerImplementation, object instance)
        {
            return _tinyIoCContainer.Register(registerType, registerImplementation, instance);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, Type registerImplementation, object instance, string name)
        {
            return _tinyIoCContainer.Register(registerType, registerImplementation, instance, name);
        }

        public TinyIoCContainer.RegisterOptions Register(Type registerType, Type registerImplementation, string name)
        {
            return _tinyIoCContainer.Register(registerType, registerImplementation, name);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType
        {
            return _tinyIoCContainer.Register<RegisterType, RegisterImplementation>();
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType, RegisterImplementation>(RegisterImplementation instance) where RegisterType : class where RegisterImplementation : class, RegisterType
        {
            return _tinyIoCContainer.Register<RegisterType, RegisterImplementation>(instance);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType, RegisterImplementation>(RegisterImplementation instance, string name) where RegisterType : class where RegisterImplementation : class, RegisterType
        {
            return _tinyIoCContainer.Register<RegisterType, RegisterImplementation>(instance, name);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType, RegisterImplementation>(string name) where RegisterType : class where RegisterImplementation : class, RegisterType
        {
            return _tinyIoCContainer.Register<RegisterType, RegisterImplementation>(name);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType>() where RegisterType : class
        {
            return _tinyIoCContainer.Register<RegisterType>();
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory) where RegisterType : class
        {
            return _tinyIoCContainer.Register<RegisterType>(factory);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory, string name) where RegisterType : class
        {
            return _tinyIoCContainer.Register<RegisterType>(factory, name);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            // Calls the container's generic Register with the type argument inferred from
            // instance, so the instance is registered under RegisterType.
            return _tinyIoCContainer.Register(instance);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType>(RegisterType instance, string name) where RegisterType : class
        {
            return _tinyIoCContainer.Register(instance, name);
        }

        public TinyIoCContainer.RegisterOptions Register<RegisterType>(string name) where RegisterType : class
        {
            return _tinyIoCContainer.Register<RegisterType>(name);
        }

        /// <summary>
        /// RegisterMultiple forwards as well and returns the container's MultiRegisterOptions.
        /// </summary>
        public TinyIoCContainer.MultiRegisterOptions RegisterMultiple(Type registrationType, IEnumerable<Type> implementationTypes)
        {
            return _tinyIoCContainer.RegisterMultiple(registrationType, implementationTypes);
        }

        public TinyIoCContainer.MultiRegisterOptions RegisterMultiple<RegisterType>(IEnumerable<Type> implementationTypes)
        {
            return _tinyIoCContainer.RegisterMultiple<RegisterType>(implementationTypes);
        }

        /// <summary>
        /// The Resolve overloads forward to the shared container. Plugin types registered by Scan
        /// become resolvable once Initialize has scanned their assembly.
        /// </summary>
        public object Resolve(Type resolveType)
        {
            return _tinyIoCContainer.Resolve(resolveType);
        }

        public object Resolve(Type resolveType, NamedParameterOverloads parameters)
        {
            return _tinyIoCContainer.Resolve(resolveType, parameters);
        }

        public object Resolve(Type resolveType, NamedParameterOverloads parameters, ResolveOptions options)
        {
            return _tinyIoCContainer.Resolve(resolveType, parameters, options);
        }

        public object Resolve(Type resolveType, ResolveOptions options)
        {
            return _tinyIoCContainer.Resolve(resolveType, options);
        }

        public object Resolve(Type resolveType, string name)
        {
            return _tinyIoCContainer.Resolve(resolveType, name);
        }

        public object Resolve(Type resolveType, string name, NamedParameterOverloads parameters)
        {
            return _tinyIoCContainer.Resolve(resolveType, name, parameters);
        }

        public object Resolve(Type resolveType, string name, NamedParameterOverloads parameters, ResolveOptions options)
        {
            return _tinyIoCContainer.Resolve(resolveType, name, parameters, options);
        }

        public object Resolve(Type resolveType, string name, ResolveOptions options)
        {
            return _tinyIoCContainer.Resolve(resolveType, name, options);
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>();
        }

        public ResolveType Resolve<ResolveType>(NamedParameterOverloads parameters) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(parameters);
        }

        public ResolveType Resolve<ResolveType>(NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(parameters, options);
        }

        public ResolveType Resolve<ResolveType>(ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(options);
        }

        public ResolveType Resolve<ResolveType>(string name) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(name);
        }

        public ResolveType Resolve<ResolveType>(string name, NamedParameterOverloads parameters) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(name, parameters);
        }

        public ResolveType Resolve<ResolveType>(string name, NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(name, parameters, options);
        }

        public ResolveType Resolve<ResolveType>(string name, ResolveOptions options) where ResolveType : class
        {
            return _tinyIoCContainer.Resolve<ResolveType>(name, options);
        }

        /// <summary>
        /// ResolveAll forwards to the container, passing includeUnnamed through as given.
        /// </summary>
        public IEnumerable<object> ResolveAll(Type resolveType)
        {
            return _tinyIoCContainer.ResolveAll(resolveType);
        }

        public IEnumerable<object> ResolveAll(Type resolveType, bool includeUnnamed)
        {
            return _tinyIoCContainer.ResolveAll(resolveType, includeUnnamed);
        }

        public IEnumerable<ResolveType> ResolveAll<ResolveType>() where ResolveType : class
        {
            return _tinyIoCContainer.ResolveAll<ResolveType>();
        }

        public IEnumerable<ResolveType> ResolveAll<ResolveType>(bool includeUnnamed) where ResolveType : class
        {
            return _tinyIoCContainer.ResolveAll<ResolveType>(includeUnnamed);
        }

        /// <summary>
        /// The TryResolve overloads forward to the container's TryResolve and return its bool
        /// result and out value unchanged.
        /// </summary>
        public bool TryResolve(Type resolveType, NamedParameterOverloads parameters, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, parameters, out resolvedType);
        }

        public bool TryResolve(Type resolveType, NamedParameterOverloads parameters, ResolveOptions options, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, parameters, options, out resolvedType);
        }

        public bool TryResolve(Type resolveType, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, out resolvedType);
        }

        public bool TryResolve(Type resolveType, ResolveOptions options, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, options, out resolvedType);
        }

        public bool TryResolve(Type resolveType, string name, NamedParameterOverloads parameters, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, name, parameters, out resolvedType);
        }

        public bool TryResolve(Type resolveType, string name, NamedParameterOverloads parameters, ResolveOptions options, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, name, parameters, options, out resolvedType);
        }

        public bool TryResolve(Type resolveType, string name, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, name, out resolvedType);
        }

        public bool TryResolve(Type resolveType, string name, ResolveOptions options, out object resolvedType)
        {
            return _tinyIoCContainer.TryResolve(resolveType, name, options, out resolvedType);
        }

        public bool TryResolve<ResolveType>(NamedParameterOverloads parameters, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(parameters, out resolvedType);
        }

        public bool TryResolve<ResolveType>(NamedParameterOverloads parameters, ResolveOptions options, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(parameters, options, out resolvedType);
        }

        public bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(out resolvedType);
        }

        public bool TryResolve<ResolveType>(ResolveOptions options, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(options, out resolvedType);
        }

        public bool TryResolve<ResolveType>(string name, NamedParameterOverloads parameters, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(name, parameters, out resolvedType);
        }

        public bool TryResolve<ResolveType>(string name, NamedParameterOverloads parameters, ResolveOptions options, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(name, parameters, options, out resolvedType);
        }

        public bool TryResolve<ResolveType>(string name, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve<ResolveType>(name, out resolvedType);
        }

        public bool TryResolve<ResolveType>(string name, ResolveOptions options, out ResolveType resolvedType) where ResolveType : class
        {
            return _tinyIoCContainer.TryResolve(name, options, out resolvedType);
        }

        /// <summary>
        /// The Unregister overloads forward and return the container's result.
        /// </summary>
        public bool Unregister(Type registerType)
        {
            return _tinyIoCContainer.Unregister(registerType);
        }

        public bool Unregister(Type registerType, string name)
        {
            return _tinyIoCContainer.Unregister(registerType, name);
        }

        public bool Unregister<RegisterType>()
        {
            // Converts to the Type overload with typeof, so, unlike the generic
            // Register<RegisterType> and Resolve<ResolveType> wrappers, it puts no class
            // constraint on RegisterType.
            return _tinyIoCContainer.Unregister(typeof(RegisterType));
        }

        public bool Unregister<RegisterType>(string name)
        {
            return _tinyIoCContainer.Unregister(typeof(RegisterType), name);
        }
    }
}
