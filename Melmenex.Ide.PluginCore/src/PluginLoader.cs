using System.IO;
using System.Xml.Serialization;
namespace Melmenex.Ide.PluginCore {
    /// <summary>
    /// 플러그인 프로파일을 로드함
    /// </summary>
    class PluginLoader {
        /// <summary>
        /// 플러그인 프로파일 로드
        /// </summary>
        /// <param name="profile">Xml 형태의 프로파일</param>
        /// <returns>플러그인 프로파일 정보</returns>
        public PluginProfile Load(string profile) {
            // Serializer is built for PluginProfile, so the XML root element must be named
            // Profile; any other root makes Deserialize throw InvalidOperationException.
            var serializer = new XmlSerializer(typeof(PluginProfile));

            using (var reader = new StringReader(profile)) {
                // Null profile fails in the StringReader constructor; malformed XML throws rather
                // than returning null.
                return (PluginProfile)serializer.Deserialize(reader);
            }
        }
    }
}
