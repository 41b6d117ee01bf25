using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.CanDevice {

	#region Enums
	/// <summary>
	/// The numeric values are the protocol values on the wire; do not renumber them.
	/// </summary>
	public enum CanStateEnum {
	  /// <summary>
	  /// 关闭
	  /// </summary>
	  [pbr::OriginalName("Down")] Down = 0,
	  /// <summary>
	  /// 打开
	  /// </summary>
	  [pbr::OriginalName("Up")] Up = 1,
	}

	#endregion
}
