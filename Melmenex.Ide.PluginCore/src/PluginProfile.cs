/*
 * Maps Profile XML onto a path, a suffix, a scan flag and a Plugins list, for reading with
 * XmlSerializer.
 */
using System.Xml.Serialization;
namespace Melmenex.Ide.PluginCore {
    [XmlRoot("Profile")]
    public class PluginProfile {
        [XmlElement("Path")]
        public string Path { get; set; }
        [XmlElement("Suffix")]
        public string Suffix { get; set; }
        /// <summary>
        /// XmlSerializer accepts only true, false, 1 or 0 here; any other text makes
        /// deserialization fail.
        /// </summary>
        [XmlElement("AutoScan")]
        public bool AutoScan { get; set; }
        [XmlArray("Plugins")]
        [XmlArrayItem("Plugin")]
        public PluginInfo[] Plugins { get; set; }
    }
    public enum PluginType { None, Core, Service, DeskTop, Module }
}
