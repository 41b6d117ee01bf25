using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.RteCore.Pages;
using Melmenex.Ide.DeviceManager.RteCore.Services;
using Melmenex.Ide.DeviceManager.RteCore.ViewModels;
using Melmenex.Ide.DeviceManager.RteCore.Views;
using Melmenex.Ide.PluginCore;

namespace Melmenex.Ide.DeviceManager.RteCore
{
    public class PluginEntry : IPluginEntry
    {
        public void Initialize(IPluginManager pluginManager)
        {
            pluginManager.Register<IComponentManagementService, ComponentManagementService>().AsSingleton();
            // Pages are registered by name, so ResolveAll lists every one.
            pluginManager.Register<IDeviceManagementPage, ComponentManagementPage>(nameof(ComponentManagementPage));
            // Each management tab gets its own page and view model.
            pluginManager.Register<ComponentManagementView>().AsMultiInstance();
            pluginManager.Register<ComponentManagementViewModel>().AsMultiInstance();
        }
    }
}
