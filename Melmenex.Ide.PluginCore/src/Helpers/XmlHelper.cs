using System.IO;
using System.Xml.Serialization;

namespace Melmenex.Ide.PluginCore.Helpers
{
    public static class XmlHelper
    {
        /// <summary>
        /// Reads an XML file into T with XmlSerializer. A missing file or bad XML throws.
        /// </summary>
        public static T LoadFromFile<T>(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
