/*
 * Defines the commands for the desktop (Start, Restart, Shutdown, with Undefine at 0) and the kind
 * of status change reported after a switch.
 */
namespace Protos.OS.Desktop {
    public enum DesktopCtrl {
        [Google.Protobuf.Reflection.OriginalName("Undefine")] Undefine = 0,
        [Google.Protobuf.Reflection.OriginalName("Start")] Start = 1,
        [Google.Protobuf.Reflection.OriginalName("Restart")] Restart = 2,
        [Google.Protobuf.Reflection.OriginalName("Shutdown")] Shutdown = 3,
    }
    /// <summary>
    /// Only two outcomes exist, with 0 meaning stopped, so an unset value reads as a change to
    /// stopped.
    /// </summary>
    public enum DesktopStatusChangedType {
        /// <summary>
        /// 切换后变停止
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ChangedToStop")] ChangedToStop = 0,
        /// <summary>
        /// 切换后变运行
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ChangedToRunning")] ChangedToRunning = 1,
    }
}
