/*
 * Protobuf enum for the outcome of one transfer: Success is 0, Failed is 1.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.FileTransfer {

	#region Enums
	public enum FiletransferStatus {
	  /// <summary>
	  /// 0 单次传输完成 1 单次传输失败
	  /// </summary>
	  [pbr::OriginalName("SUCCESS")] Success = 0,
	  [pbr::OriginalName("FAILED")] Failed = 1,
	}

	#endregion
}
