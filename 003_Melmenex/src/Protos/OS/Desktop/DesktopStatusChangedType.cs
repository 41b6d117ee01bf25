/*
 * Protobuf enum telling whether the desktop changed to stopped (0) or to running (1).
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.Desktop {

	#region Enums
	public enum DesktopStatusChangedType {
	  /// <summary>
	  /// 桌面变成停止状态
	  /// </summary>
	  [pbr::OriginalName("ChangedToStop")] ChangedToStop = 0,
	  /// <summary>
	  /// 桌面变成运行状态
	  /// </summary>
	  [pbr::OriginalName("ChangedToRunning")] ChangedToRunning = 1,
	}

	#endregion
}
