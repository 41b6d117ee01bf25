/*
 * Lists the two states a CAN interface can report, Down as 0 and Up as 1.
 */
namespace Protos.Devices.CanDevice {
    public enum CanStateEnum {
        [Google.Protobuf.Reflection.OriginalName("Down")] Down = 0,
        [Google.Protobuf.Reflection.OriginalName("Up")] Up = 1,
    }
}
