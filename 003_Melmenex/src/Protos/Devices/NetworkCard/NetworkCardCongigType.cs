using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.NetworkCard {

	#region Enums
	/// <summary>
	/// Undefined (0) is the fallback used when no configuration entry exists.
	/// </summary>
	public enum NetworkCardCongigType {
	  /// <summary>
	  /// 未设置，由于此设置内置于配置文件，配置信息不存在时使用
	  /// </summary>
	  [pbr::OriginalName("Undefined")] Undefined = 0,
	  /// <summary>
	  /// Ethercat总线卡
	  /// </summary>
	  [pbr::OriginalName("Ethercat")] Ethercat = 1,
	  /// <summary>
	  /// 外部以太网
	  /// </summary>
	  [pbr::OriginalName("Ethernet")] Ethernet = 2,
	  /// <summary>
	  /// 内部通信网卡
	  /// </summary>
	  [pbr::OriginalName("VirtualNetwork")] VirtualNetwork = 3,
	}

	#endregion
}
