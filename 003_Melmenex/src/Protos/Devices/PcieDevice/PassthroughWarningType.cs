/*
 * Protobuf enum of passthrough warning kinds, with EtherCatPassthrough as its only value.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.PcieDevice {

	#region Enums
	public enum PassthroughWarningType {
	  /// <summary>
	  /// Ether穿透告警
	  /// </summary>
	  [pbr::OriginalName("EtherCatPassthrough")] EtherCatPassthrough = 0,
	}

	#endregion
}
