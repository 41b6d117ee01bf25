using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.NetworkCard {

	#region Enums
	/// <summary>
	/// Disable sits between Auto and Manual numerically, so do not assume the order means anything.
	/// </summary>
	public enum NetworkCardMode {
	  /// <summary>
	  /// 自动
	  /// </summary>
	  [pbr::OriginalName("Auto")] Auto = 0,
	  /// <summary>
	  /// 未启用
	  /// </summary>
	  [pbr::OriginalName("Disable")] Disable = 1,
	  /// <summary>
	  /// 手动
	  /// </summary>
	  [pbr::OriginalName("Manual")] Manual = 2,
	}

	#endregion
}
