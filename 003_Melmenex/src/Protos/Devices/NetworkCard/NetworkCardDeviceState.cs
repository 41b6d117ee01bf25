using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.NetworkCard {
	#region Enums
	/// <summary>
	/// Values are wire-protocol numbers; PassthroughState and EtherCatstate are modes here, not
	/// faults.
	/// </summary>
	public enum NetworkCardDeviceState {
	  /// <summary>
	  /// 无连接
	  /// </summary>
	  [pbr::OriginalName("NoCarrier")] NoCarrier = 0,
	  /// <summary>
	  /// 正常
	  /// </summary>
	  [pbr::OriginalName("Normal")] Normal = 1,
	  /// <summary>
	  /// 链路检测中
	  /// </summary>
	  [pbr::OriginalName("Looking")] Looking = 2,
	  /// <summary>
	  /// 异常
	  /// </summary>
	  [pbr::OriginalName("Abnormal")] Abnormal = 3,
	  /// <summary>
	  /// 穿透状态
	  /// </summary>
	  [pbr::OriginalName("PassthroughState")] PassthroughState = 4,
	  /// <summary>
	  /// EtherCAT状态
	  /// </summary>
	  [pbr::OriginalName("EtherCATState")] EtherCatstate = 5,
	}

	#endregion
}
