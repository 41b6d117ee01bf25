/*
 * Declares the registration and resolution calls of a dependency container, each registration
 * returning TinyIoC's RegisterOptions so callers can chain options onto it. Types are registered
 * by interface and implementation, optionally under a name, by concrete type alone, or as a ready
 * instance. They are later resolved one at a time, all at once, or tentatively through TryResolve,
 * which reports failure instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Melmenex.Ide.PluginCore
{
    /// <summary>
    /// What a plugin entry and the host call on the plugin manager. PluginManager implements it.
    /// </summary>
    public interface IPluginManager
    {
        TinyIoCContainer.RegisterOptions Register<RegisterType, RegisterImplementation>() where RegisterType : class where RegisterImplementation : class, RegisterType;

        TinyIoCContainer.RegisterOptions Register<RegisterType, RegisterImplementation>(string name) where RegisterType : class where RegisterImplementation : class, RegisterType;

        TinyIoCContainer.RegisterOptions Register<RegisterType>() where RegisterType : class;

        TinyIoCContainer.RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class;

        object Resolve(Type resolveType);

        ResolveType Resolve<ResolveType>() where ResolveType : class;

        IEnumerable<ResolveType> ResolveAll<ResolveType>() where ResolveType : class;

        bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class;
    }
}
