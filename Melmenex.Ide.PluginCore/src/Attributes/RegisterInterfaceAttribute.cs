using System;

namespace Melmenex.Ide.PluginCore.Attributes
{
    /// <summary>
    /// The interface a [Register] class is registered under, by its full name. A generic one is
    /// named by its definition, the form Type.GetInterface finds the implemented interface by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class RegisterInterfaceAttribute : Attribute
    {
        public RegisterInterfaceAttribute(Type interfaceType)
        {
            FullName = (interfaceType.IsGenericType ? interfaceType.GetGenericTypeDefinition() : interfaceType).FullName;
        }

        public string FullName { get; }
    }
}
