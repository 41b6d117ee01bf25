namespace Melmenex.Ide.PluginCore
{
    /// <summary>
    /// One Plugin element of a profile (PluginProfile.Plugins). No caller reads its content.
    /// </summary>
    public class PluginInfo
    {
    }
}
