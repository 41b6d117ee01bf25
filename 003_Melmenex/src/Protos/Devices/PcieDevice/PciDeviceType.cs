using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.PcieDevice {

	#region Enums
	/// <summary>
	/// Unknown is 0, so unset fields read as an unknown device.
	/// </summary>
	public enum PciDeviceType {
	  /// <summary>
	  /// 未知设备
	  /// </summary>
	  [pbr::OriginalName("Unknown")] Unknown = 0,
	  /// <summary>
	  /// 网卡
	  /// </summary>
	  [pbr::OriginalName("NetworkCard")] NetworkCard = 1,
	  /// <summary>
	  /// 显卡
	  /// </summary>
	  [pbr::OriginalName("DisplayCard")] DisplayCard = 2,
	}

	#endregion
}
