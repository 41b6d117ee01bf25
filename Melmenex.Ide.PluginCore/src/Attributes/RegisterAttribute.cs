using System;

namespace Melmenex.Ide.PluginCore.Attributes
{
    /// <summary>
    /// Marks a plugin class that PluginManager registers while scanning: as itself, or under the
    /// interface named by RegisterInterfaceAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class RegisterAttribute : Attribute
    {
        /// <summary>
        /// True: the container hands out one instance.
        /// </summary>
        public bool Shared { get; set; }
    }
}
