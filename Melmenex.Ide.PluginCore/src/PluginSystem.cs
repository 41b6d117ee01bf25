/*
 * XML root of PluginSystem.xml, holding the Plugin entries that PluginManager loads in list order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Melmenex.Ide.PluginCore
{
    [XmlRoot("PluginSystem")]
    public class PluginSystem
    {
        [XmlArray("Plugins")]
        [XmlArrayItem("Plugin")]
        public List<Plugin> Plugins { get; set; } = new List<Plugin>();
    }
}
