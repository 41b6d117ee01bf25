/*
 * Pairs a tab's header text, built from the device IP and host name, with the device management
 * view shown in that tab.
 */
using Melmenex.Ide.SystemCore.UIManager.SE8010;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.DeviceManager.Models
{
    /// <summary>
    /// 设备管理 TabItem 数据
    /// </summary>
    public class TabItemData
    {
        public string Header { get; set; }

        public IDeviceManagementView<IDevice> Content { get; set; }
    }
}
