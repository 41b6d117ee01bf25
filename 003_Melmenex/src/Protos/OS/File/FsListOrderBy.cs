using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.File {

	#region Enums
	/// <summary>
	/// The sort key for file listings; 0 (FileName) is what an unset field reads as.
	/// </summary>
	public enum FsListOrderBy {
	  /// <summary>
	  /// 文件名字
	  /// </summary>
	  [pbr::OriginalName("FileName")] FileName = 0,
	  /// <summary>
	  /// 修改时间
	  /// </summary>
	  [pbr::OriginalName("ModifiedTime")] ModifiedTime = 1,
	  /// <summary>
	  /// 文件类型
	  /// </summary>
	  [pbr::OriginalName("FileType")] FileType = 2,
	}

	#endregion
}
