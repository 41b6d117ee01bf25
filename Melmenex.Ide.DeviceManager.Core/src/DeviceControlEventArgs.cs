using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 장치 제어 이벤트 인자 클래스입니다.
    /// </summary>
    public class DeviceControlEventArgs : EventArgs
    {
        /// <summary>
        /// <see cref="DeviceControlEventArgs"/> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="device">장치 인스턴스 정보</param>
        /// <param name="action">장치 제어 액션</param>
        public DeviceControlEventArgs(IDevice device, DeviceControlAction action)
        {
            // There is no null check, so Device may be null. Handlers of this event must allow for
            // that.
            this.Device = device;
            this.Action = action;
        }

        /// <summary>
        /// 장치 인스턴스 정보를 가져옵니다.
        /// </summary>
        public IDevice Device { get; }

        /// <summary>
        /// 장치 제어 액션을 가져옵니다.
        /// </summary>
        public DeviceControlAction Action { get; }

        /// <summary>
        /// <see cref="DeviceControlEventArgs"/> 인스턴스 정보를 나타내는 문자열을 반환합니다.
        /// </summary>
        /// <returns><see cref="DeviceControlEventArgs"/> 인스턴스 정보를 나타내는 문자열</returns>
        public override string ToString()
        {
            // Interpolation prints a null Device as empty text, so this never throws. For example,
            // a null device with an action gives ": " followed by the action name.
            return $"{this.Device}: {this.Action}";
        }
    }
}
