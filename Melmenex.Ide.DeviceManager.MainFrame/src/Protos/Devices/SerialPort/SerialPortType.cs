/*
 * Names the serial standards RS232, RS422 and RS485; Unknown is 3, so an unset field reads as
 * Rs232, not Unknown.
 */
namespace Protos.Devices.SerialPort {
    public enum SerialPortType {
        [Google.Protobuf.Reflection.OriginalName("RS232")] Rs232 = 0,
        [Google.Protobuf.Reflection.OriginalName("RS422")] Rs422 = 1,
        [Google.Protobuf.Reflection.OriginalName("RS485")] Rs485 = 2,
        [Google.Protobuf.Reflection.OriginalName("Unknown")] Unknown = 3,
    }
}
