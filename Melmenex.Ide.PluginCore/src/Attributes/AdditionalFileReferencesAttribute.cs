using System;

namespace Melmenex.Ide.PluginCore.Attributes
{
    /// <summary>
    /// Files beside the plugin assembly that PluginManager loads before scanning it; Unmanaged
    /// ones are left to the plugin.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class AdditionalFileReferencesAttribute : Attribute
    {
        public AdditionalFileReferencesAttribute(params string[] referencedFiles)
        {
            ReferencedFiles = referencedFiles;
        }

        public string[] ReferencedFiles { get; }

        public bool Unmanaged { get; set; }
    }
}
