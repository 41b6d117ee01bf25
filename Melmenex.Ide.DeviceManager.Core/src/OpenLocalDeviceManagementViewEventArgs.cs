using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 로컬 장치 관리 뷰 열기 이벤트 인자 클래스입니다.
    /// </summary>
    public class OpenLocalDeviceManagementViewEventArgs : EventArgs
    {
        /// <summary>
        /// <see cref="OpenLocalDeviceManagementViewEventArgs"/> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="device">장치 인스턴스 정보</param>
        public OpenLocalDeviceManagementViewEventArgs(IDevice device)
        {
            this.Device = device;
        }

        /// <summary>
        /// 장치 인스턴스를 가져옵니다.
        /// </summary>
        public IDevice Device { get; }

        /// <summary>
        /// <see cref="OpenLocalDeviceManagementViewEventArgs"/> 인스턴스 정보를 나타내는 문자열을 반환합니다.
        /// </summary>
        /// <returns><see cref="OpenLocalDeviceManagementViewEventArgs"/> 인스턴스 정보를 나타내는 문자열</returns>
        public override string ToString()
        {
            // A null Device throws here. A null HostName or DeviceIp prints as empty, for example
            // " - " followed by the IP.
            return $"{this.Device.HostName} - {this.Device.DeviceIp}";
        }
    }
}
