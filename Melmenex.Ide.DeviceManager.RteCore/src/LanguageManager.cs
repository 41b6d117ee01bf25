using System.Resources;

namespace Melmenex.Ide.DeviceManager.RteCore
{
    /// <summary>
    /// The page's strings (Properties/Resources.resx) in the current UI culture, which the device
    /// manager sets on a language change.
    /// </summary>
    public class LanguageManager
    {
        private readonly ResourceManager _resources = new ResourceManager("Melmenex.Ide.DeviceManager.RteCore.Properties.Resources", typeof(LanguageManager).Assembly);

        public static LanguageManager Instance { get; } = new LanguageManager();

        public string this[string key] => _resources.GetString(key) ?? key;
    }
}
