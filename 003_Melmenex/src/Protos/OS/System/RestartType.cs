using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.System {

	#region Enums
	/// <summary>
	/// These are reasons for a restart; RealMenoryUpdate follows a change to the real-domain memory
	/// size.
	/// </summary>
	public enum RestartType {
	  /// <summary>
	  /// PCIE卡状态变化
	  /// </summary>
	  [pbr::OriginalName("PCIEStatusUpdate")] PciestatusUpdate = 0,
	  /// <summary>
	  /// 实域内存区大小变化
	  /// </summary>
	  [pbr::OriginalName("RealMenoryUpdate")] RealMenoryUpdate = 1,
	  /// <summary>
	  /// PCIE设备丢失
	  /// </summary>
	  [pbr::OriginalName("PCIEDviceLoss")] PciedviceLoss = 2,
	}

	#endregion
}
