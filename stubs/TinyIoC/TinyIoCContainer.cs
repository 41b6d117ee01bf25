// Stands in for TinyIoC's container (third-party IoC container, not served): the members
// PluginManager calls, plus the Registered event it subscribes to. Compiled into
// Melmenex.Ide.PluginCore.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmenex.Ide.PluginCore
{
    /// <summary>
    /// Registrations are keyed by type and name (unnamed = ""); a new one replaces the old.
    /// A concrete type registered as itself, and a factory, give a new object per resolve; a type
    /// registered under another type, and an instance, give one object. Unregistered concrete
    /// classes are built on resolve. Constructors: the one with the most parameters that can all
    /// be supplied (named parameters, registered or buildable types, default values).
    /// </summary>
    public class TinyIoCContainer
    {
        private readonly TinyIoCContainer _parent;
        private readonly OrderedDictionary<(Type, string), RegisterOptions> _registrations = new OrderedDictionary<(Type, string), RegisterOptions>();

        /// <summary>
        /// Raised after each registration with the implementation type (the registered type for a
        /// factory).
        /// </summary>
        public event EventHandler<Type> Registered;

        public TinyIoCContainer()
        {
        }

        private TinyIoCContainer(TinyIoCContainer parent)
        {
            _parent = parent;
        }

        public sealed class RegisterOptions
        {
            internal Type Implementation;
            internal object Instance;
            internal Func<TinyIoCContainer, NamedParameterOverloads, object> Factory;
            internal bool Singleton;
            private object _single;

            public RegisterOptions AsSingleton()
            {
                Singleton = true;
                return this;
            }

            public RegisterOptions AsMultiInstance()
            {
                Singleton = false;
                return this;
            }

            internal object Get(TinyIoCContainer container, NamedParameterOverloads parameters)
            {
                if (Instance != null)
                {
                    return Instance;
                }

                if (!Singleton)
                {
                    return Create(container, parameters);
                }

                lock (this)
                {
                    return _single ??= Create(container, parameters);
                }
            }

            private object Create(TinyIoCContainer container, NamedParameterOverloads parameters)
            {
                return Factory != null ? Factory(container, parameters ?? new NamedParameterOverloads()) : container.Construct(Implementation, parameters);
            }
        }

        public sealed class MultiRegisterOptions
        {
            private readonly List<RegisterOptions> _options;

            internal MultiRegisterOptions(List<RegisterOptions> options)
            {
                _options = options;
            }

            public MultiRegisterOptions AsSingleton()
            {
                _options.ForEach(item => item.AsSingleton());
                return this;
            }

            public MultiRegisterOptions AsMultiInstance()
            {
                _options.ForEach(item => item.AsMultiInstance());
                return this;
            }
        }

        public TinyIoCContainer GetChildContainer() => new TinyIoCContainer(this);

        #region Register
        private RegisterOptions Add(Type registerType, string name, RegisterOptions options, Type registeredType)
        {
            lock (_registrations)
            {
                _registrations[(registerType, name ?? string.Empty)] = options;
            }

            Registered?.Invoke(this, registeredType);
            return options;
        }

        public RegisterOptions Register(Type registerType, Type registerImplementation, string name)
        {
            if (!registerType.IsAssignableFrom(registerImplementation))
            {
                throw new ArgumentException($"{registerImplementation.FullName} is not a {registerType.FullName}.");
            }

            // A concrete type registered under a different concrete base becomes a singleton here.
            // TinyIoC makes a singleton only when the registered type is an interface or an
            // abstract class, and otherwise gives a new object on each resolve.
            return Add(registerType, name, new RegisterOptions { Implementation = registerImplementation, Singleton = registerType != registerImplementation }, registerImplementation);
        }

        public RegisterOptions Register(Type registerType, Type registerImplementation, object instance, string name)
        {
            if (!registerType.IsInstanceOfType(instance) || !registerImplementation.IsInstanceOfType(instance))
            {
                throw new ArgumentException($"The instance is not a {registerImplementation.FullName}.");
            }

            return Add(registerType, name, new RegisterOptions { Implementation = registerImplementation, Instance = instance, Singleton = true }, registerImplementation);
        }

        public RegisterOptions Register(Type registerType, Func<TinyIoCContainer, NamedParameterOverloads, object> factory, string name)
        {
            return Add(registerType, name, new RegisterOptions { Implementation = registerType, Factory = factory }, registerType);
        }

        public RegisterOptions Register(Type registerType) => Register(registerType, registerType, string.Empty);
        public RegisterOptions Register(Type registerType, string name) => Register(registerType, registerType, name);
        public RegisterOptions Register(Type registerType, Type registerImplementation) => Register(registerType, registerImplementation, string.Empty);
        public RegisterOptions Register(Type registerType, object instance) => Register(registerType, instance.GetType(), instance, string.Empty);
        public RegisterOptions Register(Type registerType, object instance, string name) => Register(registerType, instance.GetType(), instance, name);
        public RegisterOptions Register(Type registerType, Type registerImplementation, object instance) => Register(registerType, registerImplementation, instance, string.Empty);
        public RegisterOptions Register(Type registerType, Func<TinyIoCContainer, NamedParameterOverloads, object> factory) => Register(registerType, factory, string.Empty);
        public RegisterOptions Register<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType => Register(typeof(RegisterType), typeof(RegisterImplementation), string.Empty);
        public RegisterOptions Register<RegisterType, RegisterImplementation>(string name) where RegisterType : class where RegisterImplementation : class, RegisterType => Register(typeof(RegisterType), typeof(RegisterImplementation), name);
        public RegisterOptions Register<RegisterType, RegisterImplementation>(RegisterImplementation instance) where RegisterType : class where RegisterImplementation : class, RegisterType => Register(typeof(RegisterType), typeof(RegisterImplementation), instance, string.Empty);
        public RegisterOptions Register<RegisterType, RegisterImplementation>(RegisterImplementation instance, string name) where RegisterType : class where RegisterImplementation : class, RegisterType => Register(typeof(RegisterType), typeof(RegisterImplementation), instance, name);
        public RegisterOptions Register<RegisterType>() where RegisterType : class => Register(typeof(RegisterType), typeof(RegisterType), string.Empty);
        public RegisterOptions Register<RegisterType>(string name) where RegisterType : class => Register(typeof(RegisterType), typeof(RegisterType), name);
        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class => Register(typeof(RegisterType), instance.GetType(), instance, string.Empty);
        public RegisterOptions Register<RegisterType>(RegisterType instance, string name) where RegisterType : class => Register(typeof(RegisterType), instance.GetType(), instance, name);
        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory) where RegisterType : class => Register(typeof(RegisterType), factory, string.Empty);
        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory, string name) where RegisterType : class => Register(typeof(RegisterType), factory, name);

        /// <summary>
        /// Each implementation is registered under its full name, so ResolveAll returns them all.
        /// </summary>
        public MultiRegisterOptions RegisterMultiple(Type registrationType, IEnumerable<Type> implementationTypes)
        {
            // An implementation type that appears twice just overwrites its own registration under
            // the same full name; TinyIoC rejects such a list with an ArgumentException.
            return new MultiRegisterOptions(implementationTypes.Select(item => Register(registrationType, item, item.FullName)).ToList());
        }

        public MultiRegisterOptions RegisterMultiple<RegisterType>(IEnumerable<Type> implementationTypes) => RegisterMultiple(typeof(RegisterType), implementationTypes);

        public bool Unregister(Type registerType) => Unregister(registerType, string.Empty);

        public bool Unregister(Type registerType, string name)
        {
            lock (_registrations)
            {
                return _registrations.Remove((registerType, name ?? string.Empty));
            }
        }
        #endregion

        #region AutoRegister
        /// <summary>
        /// Registers each concrete class of the assemblies (loaded ones, less the framework's, when
        /// none are given) as itself, and under each interface and abstract base declared in them.
        /// </summary>
        public void AutoRegister(IEnumerable<Assembly> assemblies, DuplicateImplementationActions duplicateAction, Func<Type, bool> registrationPredicate)
        {
            Assembly[] scanned = assemblies.ToArray();
            Type[] types = scanned.SelectMany(GetTypes)
                .Where(item => item.IsClass && !item.IsAbstract && !item.IsGenericTypeDefinition && (registrationPredicate == null || registrationPredicate(item)))
                .ToArray();
            foreach (Type type in types)
            {
                Register(type);
            }

            var services = types.SelectMany(type => type.GetInterfaces().Concat(BaseTypes(type)).Select(service => (service, type)))
                .Where(item => scanned.Contains(item.service.Assembly) && !item.service.ContainsGenericParameters)
                .GroupBy(item => item.service, item => item.type);
            foreach (var service in services)
            {
                Type[] implementations = service.ToArray();
                if (implementations.Length == 1 || duplicateAction == DuplicateImplementationActions.RegisterSingle)
                {
                    Register(service.Key, implementations[0]);
                }
                else if (duplicateAction == DuplicateImplementationActions.RegisterMultiple)
                {
                    RegisterMultiple(service.Key, implementations);
                }
                else
                {
                    // Here the Fail case throws InvalidOperationException; TinyIoC throws its own
                    // TinyIoCAutoRegistrationException.
                    throw new InvalidOperationException($"{service.Key.FullName} has {implementations.Length} implementations.");
                }
            }
        }

        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(item => item != null).ToArray();
            }
        }

        private static IEnumerable<Type> BaseTypes(Type type)
        {
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsAbstract)
                {
                    yield return baseType;
                }
            }
        }

        private static IEnumerable<Assembly> LoadedAssemblies()
        {
            string[] framework = { "System", "Microsoft", "mscorlib", "netstandard" };
            return AppDomain.CurrentDomain.GetAssemblies().Where(item => !item.IsDynamic && !framework.Any(name => item.GetName().Name.StartsWith(name, StringComparison.Ordinal)));
        }

        public void AutoRegister() => AutoRegister(LoadedAssemblies(), DuplicateImplementationActions.RegisterSingle, null);
        public void AutoRegister(DuplicateImplementationActions duplicateAction) => AutoRegister(LoadedAssemblies(), duplicateAction, null);
        public void AutoRegister(DuplicateImplementationActions duplicateAction, Func<Type, bool> registrationPredicate) => AutoRegister(LoadedAssemblies(), duplicateAction, registrationPredicate);
        public void AutoRegister(Func<Type, bool> registrationPredicate) => AutoRegister(LoadedAssemblies(), DuplicateImplementationActions.RegisterSingle, registrationPredicate);
        public void AutoRegister(IEnumerable<Assembly> assemblies) => AutoRegister(assemblies, DuplicateImplementationActions.RegisterSingle, null);
        public void AutoRegister(IEnumerable<Assembly> assemblies, DuplicateImplementationActions duplicateAction) => AutoRegister(assemblies, duplicateAction, null);
        public void AutoRegister(IEnumerable<Assembly> assemblies, Func<Type, bool> registrationPredicate) => AutoRegister(assemblies, DuplicateImplementationActions.RegisterSingle, registrationPredicate);
        #endregion

        #region Resolve
        /// <summary>
        /// A named lookup falls back to the unnamed registration; a child falls back to its parent.
        /// </summary>
        private RegisterOptions Find(Type type, string name)
        {
            for (TinyIoCContainer container = this; container != null; container = container._parent)
            {
                lock (container._registrations)
                {
                    if (container._registrations.TryGetValue((type, name ?? string.Empty), out RegisterOptions options))
                    {
                        return options;
                    }
                }
            }

            // This fallback to the unnamed registration always happens, because ResolveOptions is
            // never read. With TinyIoC's default options, a named resolve that finds no
            // registration of that name fails instead.
            return string.IsNullOrEmpty(name) ? null : Find(type, null);
        }

        private ConstructorInfo FindConstructor(Type type, NamedParameterOverloads parameters, HashSet<Type> building)
        {
            // A type already being built further up is not buildable again (no endless recursion).
            if (type == null || !type.IsClass || type.IsAbstract || type == typeof(string) || !building.Add(type))
            {
                return null;
            }

            ConstructorInfo constructor = type.GetConstructors()
                .OrderByDescending(item => item.GetParameters().Length)
                .FirstOrDefault(item => item.GetParameters().All(parameter => parameters?.ContainsKey(parameter.Name) == true
                    || parameter.HasDefaultValue || Find(parameter.ParameterType, null) != null || FindConstructor(parameter.ParameterType, null, building) != null));
            building.Remove(type);
            return constructor;
        }

        internal object Construct(Type type, NamedParameterOverloads parameters)
        {
            // An unresolvable type raises InvalidOperationException here, where TinyIoC raises
            // TinyIoCResolutionException.
            ConstructorInfo constructor = FindConstructor(type, parameters, new HashSet<Type>())
                ?? throw new InvalidOperationException($"Unable to resolve {type.FullName}: no constructor can be supplied.");
            object[] arguments = constructor.GetParameters()
                .Select(item => parameters != null && parameters.TryGetValue(item.Name, out object value) ? value
                    : item.HasDefaultValue && Find(item.ParameterType, null) == null ? item.DefaultValue : Resolve(item.ParameterType))
                .ToArray();
            return constructor.Invoke(arguments);
        }

        /// <summary>
        /// options is never read, so an unregistered concrete class is always built. In TinyIoC,
        /// ResolveOptions can make an unregistered type fail instead.
        /// </summary>
        public object Resolve(Type resolveType, string name, NamedParameterOverloads parameters, ResolveOptions options)
        {
            RegisterOptions registration = Find(resolveType, name);
            if (registration != null)
            {
                return registration.Get(this, parameters);
            }

            return Construct(resolveType, parameters);
        }

        public bool CanResolve(Type resolveType, string name, NamedParameterOverloads parameters, ResolveOptions options)
        {
            return Find(resolveType, name) != null || FindConstructor(resolveType, parameters, new HashSet<Type>()) != null;
        }

        public bool TryResolve(Type resolveType, string name, NamedParameterOverloads parameters, ResolveOptions options, out object resolvedType)
        {
            // Only an unresolvable type gives false; a constructor that throws still throws.
            bool canResolve = CanResolve(resolveType, name, parameters, options);
            // In TinyIoC, a constructor that throws is wrapped in its resolution exception, which
            // TryResolve catches and turns into false.
            resolvedType = canResolve ? Resolve(resolveType, name, parameters, options) : null;
            return canResolve;
        }

        /// <summary>
        /// Named registrations, and the unnamed one when includeUnnamed, in registration order;
        /// a child's registration hides its parent's of the same name.
        /// </summary>
        public IEnumerable<object> ResolveAll(Type resolveType, bool includeUnnamed)
        {
            var names = new HashSet<string>();
            var result = new List<object>();
            for (TinyIoCContainer container = this; container != null; container = container._parent)
            {
                KeyValuePair<(Type, string), RegisterOptions>[] registrations;
                lock (container._registrations)
                {
                    registrations = container._registrations.Where(item => item.Key.Item1 == resolveType).ToArray();
                }

                foreach (var registration in registrations)
                {
                    if ((includeUnnamed || registration.Key.Item2.Length > 0) && names.Add(registration.Key.Item2))
                    {
                        result.Add(registration.Value.Get(this, null));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the empty writable properties whose type is registered.
        /// </summary>
        public void BuildUp(object input, ResolveOptions resolveOptions)
        {
            foreach (PropertyInfo property in input.GetType().GetProperties())
            {
                // Only properties whose type is registered are filled here. TinyIoC tries every
                // empty writable reference-type property, builds unregistered classes too, and
                // skips any that fails to resolve.
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 && Find(property.PropertyType, null) != null && property.GetValue(input) == null)
                {
                    property.SetValue(input, Resolve(property.PropertyType, null, null, resolveOptions));
                }
            }
        }

        public void BuildUp(object input) => BuildUp(input, null);

        public object Resolve(Type resolveType) => Resolve(resolveType, null, null, null);
        public object Resolve(Type resolveType, NamedParameterOverloads parameters) => Resolve(resolveType, null, parameters, null);
        public object Resolve(Type resolveType, NamedParameterOverloads parameters, ResolveOptions options) => Resolve(resolveType, null, parameters, options);
        public object Resolve(Type resolveType, ResolveOptions options) => Resolve(resolveType, null, null, options);
        public object Resolve(Type resolveType, string name) => Resolve(resolveType, name, null, null);
        public object Resolve(Type resolveType, string name, NamedParameterOverloads parameters) => Resolve(resolveType, name, parameters, null);
        public object Resolve(Type resolveType, string name, ResolveOptions options) => Resolve(resolveType, name, null, options);
        public ResolveType Resolve<ResolveType>() where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), null, null, null);
        public ResolveType Resolve<ResolveType>(NamedParameterOverloads parameters) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), null, parameters, null);
        public ResolveType Resolve<ResolveType>(NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), null, parameters, options);
        public ResolveType Resolve<ResolveType>(ResolveOptions options) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), null, null, options);
        public ResolveType Resolve<ResolveType>(string name) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), name, null, null);
        public ResolveType Resolve<ResolveType>(string name, NamedParameterOverloads parameters) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), name, parameters, null);
        public ResolveType Resolve<ResolveType>(string name, NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), name, parameters, options);
        public ResolveType Resolve<ResolveType>(string name, ResolveOptions options) where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType), name, null, options);

        public IEnumerable<object> ResolveAll(Type resolveType) => ResolveAll(resolveType, true);
        public IEnumerable<ResolveType> ResolveAll<ResolveType>() where ResolveType : class => ResolveAll(typeof(ResolveType), true).Cast<ResolveType>();
        public IEnumerable<ResolveType> ResolveAll<ResolveType>(bool includeUnnamed) where ResolveType : class => ResolveAll(typeof(ResolveType), includeUnnamed).Cast<ResolveType>();

        public bool CanResolve(Type resolveType) => CanResolve(resolveType, null, null, null);
        public bool CanResolve(Type resolveType, NamedParameterOverloads parameters) => CanResolve(resolveType, null, parameters, null);
        public bool CanResolve(Type resolveType, NamedParameterOverloads parameters, ResolveOptions options) => CanResolve(resolveType, null, parameters, options);
        public bool CanResolve(Type resolveType, ResolveOptions options) => CanResolve(resolveType, null, null, options);
        public bool CanResolve(Type resolveType, string name, NamedParameterOverloads parameters) => CanResolve(resolveType, name, parameters, null);
        public bool CanResolve(Type resolveType, string name, ResolveOptions options) => CanResolve(resolveType, name, null, options);
        public bool CanResolve<ResolveType>() where ResolveType : class => CanResolve(typeof(ResolveType), null, null, null);
        public bool CanResolve<ResolveType>(NamedParameterOverloads parameters) where ResolveType : class => CanResolve(typeof(ResolveType), null, parameters, null);
        public bool CanResolve<ResolveType>(NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class => CanResolve(typeof(ResolveType), null, parameters, options);
        public bool CanResolve<ResolveType>(ResolveOptions options) where ResolveType : class => CanResolve(typeof(ResolveType), null, null, options);
        public bool CanResolve<ResolveType>(string name) where ResolveType : class => CanResolve(typeof(ResolveType), name, null, null);
        public bool CanResolve<ResolveType>(string name, NamedParameterOverloads parameters) where ResolveType : class => CanResolve(typeof(ResolveType), name, parameters, null);
        public bool CanResolve<ResolveType>(string name, NamedParameterOverloads parameters, ResolveOptions options) where ResolveType : class => CanResolve(typeof(ResolveType), name, parameters, options);
        public bool CanResolve<ResolveType>(string name, ResolveOptions options) where ResolveType : class => CanResolve(typeof(ResolveType), name, null, options);

        public bool TryResolve(Type resolveType, out object resolvedType) => TryResolve(resolveType, null, null, null, out resolvedType);
        public bool TryResolve(Type resolveType, NamedParameterOverloads parameters, out object resolvedType) => TryResolve(resolveType, null, parameters, null, out resolvedType);
        public bool TryResolve(Type resolveType, NamedParameterOverloads parameters, ResolveOptions options, out object resolvedType) => TryResolve(resolveType, null, parameters, options, out resolvedType);
        public bool TryResolve(Type resolveType, ResolveOptions options, out object resolvedType) => TryResolve(resolveType, null, null, options, out resolvedType);
        public bool TryResolve(Type resolveType, string name, out object resolvedType) => TryResolve(resolveType, name, null, null, out resolvedType);
        public bool TryResolve(Type resolveType, string name, NamedParameterOverloads parameters, out object resolvedType) => TryResolve(resolveType, name, parameters, null, out resolvedType);
        public bool TryResolve(Type resolveType, string name, ResolveOptions options, out object resolvedType) => TryResolve(resolveType, name, null, options, out resolvedType);
        public bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class => TryResolve(null, null, null, out resolvedType);
        public bool TryResolve<ResolveType>(NamedParameterOverloads parameters, out ResolveType resolvedType) where ResolveType : class => TryResolve(null, parameters, null, out resolvedType);
        public bool TryResolve<ResolveType>(NamedParameterOverloads parameters, ResolveOptions options, out ResolveType resolvedType) where ResolveType : class => TryResolve(null, parameters, options, out resolvedType);
        public bool TryResolve<ResolveType>(ResolveOptions options, out ResolveType resolvedType) where ResolveType : class => TryResolve(null, null, options, out resolvedType);
        public bool TryResolve<ResolveType>(string name, out ResolveType resolvedType) where ResolveType : class => TryResolve(name, null, null, out resolvedType);
        public bool TryResolve<ResolveType>(string name, NamedParameterOverloads parameters, out ResolveType resolvedType) where ResolveType : class => TryResolve(name, parameters, null, out resolvedType);
        public bool TryResolve<ResolveType>(string name, ResolveOptions options, out ResolveType resolvedType) where ResolveType : class => TryResolve(name, null, options, out resolvedType);

        public bool TryResolve<ResolveType>(string name, NamedParameterOverloads parameters, ResolveOptions options, out ResolveType resolvedType) where ResolveType : class
        {
            bool result = TryResolve(typeof(ResolveType), name, parameters, options, out object resolved);
            resolvedType = (ResolveType)resolved;
            return result;
        }
        #endregion
    }
}
