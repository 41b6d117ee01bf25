using System;

namespace Melmenex.Ide.PluginCore.Attributes
{
    /// <summary>
    /// The Guid PluginManager maps to and from the type (GetTypeFromGuid, GetGuidFromType).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
    public class TypeGuidAttribute : Attribute
    {
        public TypeGuidAttribute(string guid)
        {
            Guid = new Guid(guid);
        }

        public Guid Guid { get; }
    }
}
