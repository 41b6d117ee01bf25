using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.File {

	#region Enums
	/// <summary>
	/// Unset means ascending, since Asc is 0.
	/// </summary>
	public enum FsListOrderType {
	  /// <summary>
	  /// 升序格式
	  /// </summary>
	  [pbr::OriginalName("ASC")] Asc = 0,
	  /// <summary>
	  /// 降序格式
	  /// </summary>
	  [pbr::OriginalName("DESC")] Desc = 1,
	}

	#endregion
}
