/*
 * Describes the component management entry in the device management tab's menu, which opens
 * ComponentManagementView.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.RteCore.Views;
using System;

namespace Melmenex.Ide.DeviceManager.RteCore.Pages
{
    /// <summary>
    /// The component management entry of the device management tab's menu.
    /// </summary>
    public class ComponentManagementPage : IDeviceManagementPage
    {
        public string GroupName => null;

        /// <summary>
        /// Looked up on every read, so it follows the current UI culture; a missing resource shows
        /// the key itself.
        /// </summary>
        public string Name => LanguageManager.Instance["ComponentManagement"];

        public string Description => string.Empty;

        public string IconKey => "Device.Component";

        public Type Type => typeof(ComponentManagementView);

        public int Priority => 1;
    }
}
