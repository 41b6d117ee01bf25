// Stands in for TinyIoC (third-party IoC container, not served): the option and parameter types
// that PluginManager passes through to the container. Compiled into Melmenex.Ide.PluginCore.
using System.Collections.Generic;

namespace Melmenex.Ide.PluginCore
{
    /// <summary>
    /// Constructor arguments by parameter name, for the constructor of the type being resolved.
    /// </summary>
    public class NamedParameterOverloads : Dictionary<string, object>
    {
    }

    /// <summary>
    /// Accepted by the resolve members; no caller sets an option.
    /// </summary>
    public class ResolveOptions
    {
    }

    /// <summary>
    /// What AutoRegister does with an interface or abstract base that several classes implement.
    /// </summary>
    public enum DuplicateImplementationActions
    {
        RegisterSingle,
        RegisterMultiple,
        Fail
    }
}
