using System;
using System.Threading.Tasks;
using System.Windows;

namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 장치 관리 기능을 제공하는 서비스 인터페이스입니다.
    /// </summary>
    public interface IDeviceManagementService
    {
        /// <summary>
        /// 장치 스캔이 완료될 때 발생하는 이벤트입니다.
        /// </summary>
        event EventHandler<DeviceScanCompletedEventArgs> DeviceScanCompleted;

        /// <summary>
        /// 장치 스캔 팝업을 닫을 때 발생하는 이벤트입니다.
        /// </summary>
        event EventHandler DeviceScanningWindowHidden;

        /// <summary>
        /// 로컬 장치 관리 뷰를 열어야 할 때 발생하는 이벤트입니다.
        /// </summary>
        event EventHandler<OpenLocalDeviceManagementViewEventArgs> OpenLocalDeviceManagementView;

        /// <summary>
        /// 장치 제어 작업이 수행될 때 발생하는 이벤트입니다.
        /// </summary>
        event EventHandler<DeviceControlEventArgs> DeviceControl;

        /// <summary>
        /// 장치 스캔 완료를 통지합니다.
        /// </summary>
        /// <param name="e"><see cref="DeviceScanCompletedEventArgs"/></param>
        void NotifyDeviceScanCompleted(DeviceScanCompletedEventArgs e);

        /// <summary>
        /// 로컬 장치 관리 뷰 열기를 통지합니다.
        /// </summary>
        /// <param name="e"><see cref="OpenLocalDeviceManagementViewEventArgs"/></param>
        void NotifyOpenLocalDeviceManagementView(OpenLocalDeviceManagementViewEventArgs e);

        /// <summary>
        /// 장치 스캔 팝업 창 숨기기를 통지합니다.
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/></param>
        void NotifyDeviceScanningWindowHidden(EventArgs e);

        /// <summary>
        /// 장치 제어 작업을 수행합니다.
        /// </summary>
        /// <param name="e"><see cref="DeviceControlEventArgs"/></param>
        void NotifyDeviceControl(DeviceControlEventArgs e);

        /// <summary>
        /// 장치 스캔 팝업을 표시합니다.
        /// </summary>
        /// <param name="owner">소유자 윈도우</param>
        /// <returns>로컬 장치 관리 뷰를 열도록 선택한 장치 정보</returns>
        IDevice ShowDeviceScanningDialog(Window owner = null);

        /// <summary>
        /// 장치 스캔 팝업을 표시합니다.
        /// </summary>
        /// <param name="owner">소유자 윈도우</param>
        void ShowDeviceScanningWindow(Window owner = null);

        /// <summary>
        /// 장치를 스캔합니다.
        /// </summary>
        /// <param name="timeout">Acp Timeout</param>
        /// <returns>발견한 장치 배열</returns>
        Task<IDevice[]> ScanAsync(int timeout = 3);

        /// <summary>
        /// 장치를 검색합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 아이피 정보</param>
        /// <returns>발견한 장치</returns>
        Task<IDevice> FindDeviceAsync(string deviceIp);

        /// <summary>
        /// 메인 윈도우를 반환합니다.
        /// </summary>
        /// <returns>메인 윈도우</returns>
        Window GetMainWindow();

        /// <summary>
        /// 로컬 장치 관리 뷰를 반환합니다.
        /// </summary>
        /// <returns>로컬 장치 관리 뷰</returns>
        IDeviceManagementView GetDeviceManagementView();

        /// <summary>
        /// 지정한 IP를 가지는 드라이버를 제거합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 Ip</param>
        /// <returns>성공 여부</returns>
        bool RemoveAcpClient(string deviceIp);

        /// <summary>
        /// 모든 드라이버를 제거합니다.
        /// </summary>
        void ClearAcpClientPool();
    }
}
