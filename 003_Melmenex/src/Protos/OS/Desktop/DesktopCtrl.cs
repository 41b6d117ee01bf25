using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.Desktop {

	#region Enums
	/// <summary>
	/// Undefine (0) is the unset value, and devices should not act on it.
	/// </summary>
	public enum DesktopCtrl {
	  /// <summary>
	  /// 未定义
	  /// </summary>
	  [pbr::OriginalName("Undefine")] Undefine = 0,
	  /// <summary>
	  /// 启动桌面
	  /// </summary>
	  [pbr::OriginalName("Start")] Start = 1,
	  /// <summary>
	  /// 重启桌面
	  /// </summary>
	  [pbr::OriginalName("Restart")] Restart = 2,
	  /// <summary>
	  /// 关闭桌面
	  /// </summary>
	  [pbr::OriginalName("Shutdown")] Shutdown = 3,
	}

	#endregion
}
