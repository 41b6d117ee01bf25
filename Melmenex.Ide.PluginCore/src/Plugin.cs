/*
 * An XML-serialized plugin description: its Guid attribute, which also names the plugin's folder,
 * the version strings it offers, and the VersionControl entries PluginManager uses to choose one.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Melmenex.Ide.PluginCore
{
    public class Plugin
    {
        [XmlAttribute("Guid")]
        public string Guid { get; set; } = string.Empty;

        [XmlArray("Versions")]
        [XmlArrayItem("Version")]
        public List<string> Versions { get; set; } = new List<string>();

        [XmlArray("VersionControls")]
        [XmlArrayItem("VersionControl")]
        public List<VersionControl> VersionControls { get; set; } = new List<VersionControl>();
    }
}
