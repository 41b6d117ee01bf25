/*
 * One version choice for a plugin. PluginManager loads the Version of the entry whose lowercase
 * time attribute parses as the latest date.
 */
using System.Xml.Serialization;

namespace Melmenex.Ide.PluginCore
{
    public class VersionControl
    {
        [XmlAttribute("Originator")]
        public string Originator { get; set; } = string.Empty;

        [XmlAttribute("Version")]
        public string Version { get; set; } = string.Empty;

        [XmlAttribute("time")]
        public string Time { get; set; } = string.Empty;
    }
}
