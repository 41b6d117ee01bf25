using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.Log {

	#region Enums
	/// <summary>
	/// Undefine (0) tells the front end that the log file does not exist, so it can prompt the user
	/// to check the log setting.
	/// </summary>
	public enum LogFileType {
	  /// <summary>
	  /// 枚举：0
	  ///LOG 文件不存在前端可以提示信息“日志文件不存在，请查看日志用的配置是否打开”
	  /// </summary>
	  [pbr::OriginalName("Undefine")] Undefine = 0,
	  /// <summary>
	  /// 枚举：1
	  /// 获取所有LOG
	  /// </summary>
	  [pbr::OriginalName("All")] All = 1,
	  /// <summary>
	  /// 枚举：2
	  /// 获取系统LOG
	  /// </summary>
	  [pbr::OriginalName("System")] System = 2,
	  /// <summary>
	  /// 枚举：3
	  /// 获取服务LOG
	  /// </summary>
	  [pbr::OriginalName("Service")] Service = 3,
	  /// <summary>
	  /// 枚举：4
	  /// 获取运行时LOG
	  /// </summary>
	  [pbr::OriginalName("Runtime")] Runtime = 4,
	}

	#endregion
}
