namespace Melmenex.Ide.PluginCore
{
    /// <summary>
    /// A plugin's start: PluginManager creates each public class implementing it (parameterless
    /// constructor) while scanning the plugin assembly and calls Initialize once.
    /// </summary>
    public interface IPluginEntry
    {
        void Initialize(IPluginManager pluginManager);
    }
}
