using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.Common {

	#region Enums
	/// <summary>
	/// Expand covers devices added beyond the built-in ones; the values match the wire protocol.
	/// </summary>
	public enum DeviceType {
	  /// <summary>
	  /// 内置
	  /// </summary>
	  [pbr::OriginalName("BuiltIn")] BuiltIn = 0,
	  /// <summary>
	  /// 扩展 指PCI指卡以及MTB增加的
	  /// </summary>
	  [pbr::OriginalName("Expand")] Expand = 1,
	}

	#endregion
}
