/*
 * Reports whether a file transfer succeeded or failed; success is 0, so an unset status reads as
 * success.
 */
namespace Protos.OS.FileTransfer {
    public enum FiletransferStatus {
        /// <summary>
        /// 成功
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("SUCCESS")] Success = 0,
        /// <summary>
        /// 失败
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("FAILED")] Failed = 1,
    }
}
