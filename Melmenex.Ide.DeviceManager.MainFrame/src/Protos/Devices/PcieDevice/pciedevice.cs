/*
 * Holds the PCI device kinds, with Unknown as 0, and a passthrough warning type whose only member
 * is EtherCatPassthrough at 0.
 */
namespace Protos.Devices.PcieDevice {
    public enum PassthroughWarningType {
        [Google.Protobuf.Reflection.OriginalName("EtherCatPassthrough")] EtherCatPassthrough = 0,
    }
    public enum PciDeviceType {
        [Google.Protobuf.Reflection.OriginalName("Unknown")] Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("NetworkCard")] NetworkCard = 1,
        [Google.Protobuf.Reflection.OriginalName("DisplayCard")] DisplayCard = 2,
    }
}
