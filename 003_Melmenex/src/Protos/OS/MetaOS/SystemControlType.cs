using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.MetaOS {

	#region Enums
	/// <summary>
	/// Undefine (0) is the unset value; the other values are power actions sent to the device.
	/// </summary>
	public enum SystemControlType {
	  /// <summary>
	  /// 枚举：0 未定义
	  /// </summary>
	  [pbr::OriginalName("Undefine")] Undefine = 0,
	  /// <summary>
	  /// 枚举：1 关机
	  /// </summary>
	  [pbr::OriginalName("Shutdown")] Shutdown = 1,
	  /// <summary>
	  /// 枚举：2 重启
	  /// </summary>
	  [pbr::OriginalName("Reboot")] Reboot = 2,
	  /// <summary>
	  /// 枚举：3 睡眠
	  /// </summary>
	  [pbr::OriginalName("Sleep")] Sleep = 3,
	  /// <summary>
	  /// 枚举：4 休眠
	  /// </summary>
	  [pbr::OriginalName("Hibernate")] Hibernate = 4,
	}

	#endregion
}
