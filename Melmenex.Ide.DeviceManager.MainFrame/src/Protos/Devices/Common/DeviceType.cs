/*
 * Tells built-in devices (0) from expanded ones (1), so an unset field reads as BuiltIn.
 */
namespace Protos.Devices.Common {
    public enum DeviceType {
        [Google.Protobuf.Reflection.OriginalName("BuiltIn")] BuiltIn = 0,
        [Google.Protobuf.Reflection.OriginalName("Expand")] Expand = 1,
    }
}
