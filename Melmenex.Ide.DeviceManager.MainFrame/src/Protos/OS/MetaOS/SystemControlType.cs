/*
 * Names the power actions for a system: shutdown, reboot, sleep and hibernate, numbered 1 to 4
 * with Undefine at 0.
 */
namespace Protos.OS.MetaOS {
    public enum SystemControlType {
        [Google.Protobuf.Reflection.OriginalName("Undefine")] Undefine = 0,
        [Google.Protobuf.Reflection.OriginalName("Shutdown")] Shutdown = 1,
        [Google.Protobuf.Reflection.OriginalName("Reboot")] Reboot = 2,
        [Google.Protobuf.Reflection.OriginalName("Sleep")] Sleep = 3,
        [Google.Protobuf.Reflection.OriginalName("Hibernate")] Hibernate = 4,
    }
}
