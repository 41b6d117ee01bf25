// Stand-in for the PLC IDE host's component system: type guids, plug-in lookup and dependency injection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using _3S.CoDeSys.Core.Components;

namespace _3S.CoDeSys.Core.Components
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class TypeGuidAttribute : Attribute
    {
        public Guid Guid { get; }
        public TypeGuidAttribute(string guid) { Guid = new Guid(guid); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ReleasedClassAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Interface)]
    public class ReleasedInterfaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Delegate)]
    public class ReleasedDelegateAttribute : Attribute { }

    public class InstanceFactory
    {
        /// <summary>The engine, the object manager or the online manager, whichever is a T.</summary>
        public T GetSystemInstance<T>() where T : class
        {
            foreach (object instance in new object[] { SystemInstances.Engine, SystemInstances.ObjectMgr, SystemInstances.OnlineMgr })
            {
                if (instance is T t)
                    return t;
            }
            return null;
        }
    }

    /// <summary>
    /// Finds the host's and the plug-ins' types: every assembly in the program's folder is loaded
    /// once, as a host loads its plug-in folder.
    /// </summary>
    public class ComponentManager
    {
        public static ComponentManager Singleton { get; } = new ComponentManager();
        public InstanceFactory InstanceFactory { get; } = new InstanceFactory();
        List<Type> types;

        public T CreateInstance<T>(Guid typeGuid)
        {
            Type type = Types().FirstOrDefault(t => t.GetCustomAttribute<TypeGuidAttribute>()?.Guid == typeGuid);
            if (type == null)
                throw new ArgumentException("No component with type guid " + typeGuid.ToString("B"));
            return (T)Activator.CreateInstance(type, true);
        }

        /// <summary>The one concrete class that implements the interface.</summary>
        public Type FindImplementation(Type interfaceType)
        {
            Type type = Types().FirstOrDefault(t => Implements(interfaceType, t));
            if (type == null)
                throw new ArgumentException("No component implements " + interfaceType.FullName);
            return type;
        }

        /// <summary>False for a type that cannot load (under Mono, a plug-in's WPF types).</summary>
        static bool Implements(Type interfaceType, Type type)
        {
            try { return interfaceType.IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface; }
            catch (Exception) { return false; }
        }

        List<Type> Types()
        {
            lock (this)
            {
                if (types != null)
                    return types;
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    try { Assembly.Load(AssemblyName.GetAssemblyName(file)); }
                    catch (Exception) { }
                }
                types = new List<Type>();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { types.AddRange(assembly.GetTypes()); }
                    catch (ReflectionTypeLoadException e) { types.AddRange(e.Types.Where(t => t != null)); }
                    catch (Exception) { }
                }
                return types;
            }
        }
    }
}

namespace _3S.CoDeSys.Core.ComponentModel
{
    public interface IDependencyInjectable
    {
        void InjectionComplete();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class InjectSingleInstanceAttribute : Attribute
    {
        public bool Shared { get; set; }
    }

    public interface ISharedSingleInstanceProvider<T>
    {
        T Value { get; }
    }

    public interface ISingleInstanceProvider<T>
    {
        T Create();
    }

    public enum DuplicationMethod { Shallow, Deep }

    [AttributeUsage(AttributeTargets.All)]
    public class StorageVersionAttribute : Attribute
    {
        public StorageVersionAttribute(string version) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DefaultSerializationAttribute : Attribute
    {
        public DefaultSerializationAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class StorageIgnorableAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DefaultDuplicationAttribute : Attribute
    {
        public DefaultDuplicationAttribute(DuplicationMethod method) { }
    }

    public class ComponentModel
    {
        public static ComponentModel Singleton { get; } = new ComponentModel();

        /// <summary>
        /// Fills each [InjectSingleInstance] property with a provider: a shared one hands out the
        /// system instance, the other creates a new instance of the implementing class.
        /// </summary>
        public void InjectDependencies(object target, Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.GetCustomAttribute<InjectSingleInstanceAttribute>() == null)
                    continue;
                Type providerType = typeof(Provider<>).MakeGenericType(property.PropertyType.GetGenericArguments()[0]);
                property.SetValue(target, Activator.CreateInstance(providerType));
            }
            (target as IDependencyInjectable)?.InjectionComplete();
        }

        class Provider<T> : ISharedSingleInstanceProvider<T>, ISingleInstanceProvider<T> where T : class
        {
            public T Value => ComponentManager.Singleton.InstanceFactory.GetSystemInstance<T>();
            public T Create() => (T)Activator.CreateInstance(ComponentManager.Singleton.FindImplementation(typeof(T)));
        }
    }
}
