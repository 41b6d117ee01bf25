/*
 * Describes the overview page to device management: no group, the localized Overview name, the
 * Device.Overview icon key, priority 0, and DeviceOverviewView as the view type to create.
 */
using System;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.PluginCore;

namespace Melmenex.Ide.DeviceManager.Wpf.Pages
{
    using Resources = Melmenex.Ide.DeviceManager.Properties.Resources;

    public class DeviceOverviewPage : IDeviceManagementPage
    {
        public string GroupName => null;

        public string Name => Resources.Overview;

        public string Description => string.Empty;

        public string IconKey => "Device.Overview";

        public Type Type => typeof(DeviceOverviewView);

        public int Priority => 0;
    }
}
