using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using System;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Pages
{
    /// <summary>
    /// Class DeviceOverviewPage.
    /// Implements the <see cref="IDeviceManagementPage" />
    /// </summary>
    /// <seealso cref="IDeviceManagementPage" />
    public class DeviceOverviewPage : IDeviceManagementPage
    {
        /// <summary>
        /// Gets the name of the group, null if not group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string GroupName => null;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name => Properties.Resources.Overview;

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description => string.Empty;      

        /// <summary>
        /// Gets the icon key.
        /// </summary>
        /// <value>The icon key.</value>
        public string IconKey => "Device.Overview";

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type => typeof(DeviceOverviewView);

        /// <summary>
        /// Gets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority => 0;
    }
}
