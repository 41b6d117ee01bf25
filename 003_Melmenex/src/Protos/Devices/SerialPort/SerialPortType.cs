/*
 * Protobuf enum of serial port kinds, where the default value 0 is Rs232 and Unknown is 3.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.SerialPort {

	#region Enums
	public enum SerialPortType {
	  /// <summary>
	  /// 串口类型
	  /// </summary>
	  [pbr::OriginalName("RS232")] Rs232 = 0,
	  [pbr::OriginalName("RS422")] Rs422 = 1,
	  [pbr::OriginalName("RS485")] Rs485 = 2,
	  [pbr::OriginalName("Unknown")] Unknown = 3,
	}

	#endregion
}
