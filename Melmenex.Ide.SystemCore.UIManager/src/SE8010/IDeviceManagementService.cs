using System;
using System.Windows;

namespace Melmenex.Ide.SystemCore.UIManager.SE8010
{
    /// <summary>
    /// Device Management Service
    /// </summary>
    public interface IDeviceManagementService<TDevice>
    {
        /// <summary>
        /// Local Device Management View를 Open할 때 발생되는 이벤트
        /// </summary>
        event EventHandler<OpenLocalDeviceManagementViewEventArgs<TDevice>> OpenLocalDeviceManagementView;

        /// <summary>
        /// Local Device Management View를 Open할 때, 이벤트를 호출
        /// </summary>
        void NotifyOpenLocalDeviceManagementView(OpenLocalDeviceManagementViewEventArgs<TDevice> e);

        /// <summary>
        /// Device Scanning Dialog를 Open
        /// </summary>
        TDevice ShowDeviceScanningDialog(Window owner = null, bool showOKCancelButton = true);

        /// <summary>
        /// Device Scanning Window를 Open
        /// </summary>
        void ShowDeviceScanningWindow(Window owner = null);

        /// <summary>
        /// LocalDevice Management View 를 반환
        /// </summary>
        IDeviceManagementView<TDevice> GetDeviceManagementView();
    }
}
