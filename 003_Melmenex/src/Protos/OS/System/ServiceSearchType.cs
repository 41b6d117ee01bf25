/*
 * Protobuf enum of service query kinds: None (original name ServiceSearchTypeNone) at zero, then
 * IsExist and IsRunning.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.System {

	#region Enums
	public enum ServiceSearchType {
	  /// <summary>
	  /// 服务查询操作
	  /// </summary>
	  [pbr::OriginalName("ServiceSearchTypeNone")] None = 0,
	  [pbr::OriginalName("IsExist")] IsExist = 1,
	  [pbr::OriginalName("IsRunning")] IsRunning = 2,
	}

	#endregion
}
