using System;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Views;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution
{
    /// <summary>
    /// The entry of the CPU core distribution page in the device management tab's menu.
    /// </summary>
    public class CpuCoreDistributionPage : IDeviceManagementPage
    {
        public string GroupName => null;

        public string Name => Properties.Resources.CpuCoreManagement;

        public string Description => Properties.Resources.DistributeCoreDescription;

        public string IconKey => "Device.CpuCore";

        public Type Type => typeof(CpuCoreDistributionView);

        public int Priority => 2;
    }
}
