using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 장치 스캔 완료 이벤트 인자 클래스입니다.
    /// </summary>
    public class DeviceScanCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// <see cref="DeviceScanCompletedEventArgs"/> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="device">장치 인스턴스 정보</param>
        public DeviceScanCompletedEventArgs(IDevice device)
        {
            // The device is stored without a null check, so a null device is only caught later, in
            // ToString.
            this.Device = device;
        }

        /// <summary>
        /// 장치 인스턴스를 가져옵니다.
        /// </summary>
        public IDevice Device { get; }

        /// <summary>
        /// <see cref="DeviceScanCompletedEventArgs"/> 인스턴스 정보를 나타내는 문자열을 반환합니다.
        /// </summary>
        /// <returns><see cref="DeviceScanCompletedEventArgs"/> 인스턴스 정보를 나타내는 문자열</returns>
        public override string ToString()
        {
            // Unlike the control args, this dereferences Device and throws NullReferenceException
            // if it is null.
            return this.Device.ToString();
        }
    }
}
