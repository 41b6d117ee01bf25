using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services;
using Melmenex.Ide.PluginCore;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution
{
    public class PluginEntry : IPluginEntry
    {
        public void Initialize(IPluginManager pluginManager)
        {
            pluginManager.Register<ICpuCoreDistributionService, CpuCoreDistributionService>();
            // Pages are registered by name, so the management tab's ResolveAll lists this one beside
            // the others; its view and view model are built by the container when opened.
            pluginManager.Register<IDeviceManagementPage, CpuCoreDistributionPage>(nameof(CpuCoreDistributionPage));
        }
    }
}
