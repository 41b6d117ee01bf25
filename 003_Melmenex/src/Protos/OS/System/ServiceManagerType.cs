/*
 * Protobuf enum of service management operations: None (original name ServiceManagerTypeNone) at
 * zero, then Start through Unmask numbered 1 to 7.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.System {

	#region Enums
	public enum ServiceManagerType {
	  /// <summary>
	  /// 服务管理操作
	  /// </summary>
	  [pbr::OriginalName("ServiceManagerTypeNone")] None = 0,
	  [pbr::OriginalName("Start")] Start = 1,
	  [pbr::OriginalName("Stop")] Stop = 2,
	  [pbr::OriginalName("Restart")] Restart = 3,
	  [pbr::OriginalName("Disable")] Disable = 4,
	  [pbr::OriginalName("Enable")] Enable = 5,
	  [pbr::OriginalName("Mask")] Mask = 6,
	  [pbr::OriginalName("Unmask")] Unmask = 7,
	}

	#endregion
}
