using pbr = global::Google.Protobuf.Reflection;

namespace Protos.Devices.NetworkCard {

	#region Enums
	/// <summary>
	/// One enum covers both card add and remove events and state or address updates, so handlers
	/// must switch on every value.
	/// </summary>
	public enum NetworkCardChangeState {
	  /// <summary>
	  /// 增加网卡
	  /// </summary>
	  [pbr::OriginalName("Add")] Add = 0,
	  /// <summary>
	  /// 移除网卡
	  /// </summary>
	  [pbr::OriginalName("Remove")] Remove = 1,
	  /// <summary>
	  /// 改变网卡状态
	  /// </summary>
	  [pbr::OriginalName("ChangeState")] ChangeState = 2,
	  /// <summary>
	  /// 获取网口实时IP
	  /// </summary>
	  [pbr::OriginalName("GetAddress")] GetAddress = 3,
	}

	#endregion
}
