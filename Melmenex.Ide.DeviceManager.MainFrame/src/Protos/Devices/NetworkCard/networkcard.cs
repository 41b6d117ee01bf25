/*
 * Gathers the enums that describe network cards: a change kind, a configuration type, a device
 * state and a mode. The numbers are what gets carried for each member, so reordering or
 * renumbering members changes what is sent or read.
 */
namespace Protos.Devices.NetworkCard {
    public enum NetworkCardChangeState {
        [Google.Protobuf.Reflection.OriginalName("Add")] Add = 0,
        [Google.Protobuf.Reflection.OriginalName("Remove")] Remove = 1,
        [Google.Protobuf.Reflection.OriginalName("ChangeState")] ChangeState = 2,
        [Google.Protobuf.Reflection.OriginalName("GetAddress")] GetAddress = 3,
    }
    public enum NetworkCardCongigType {
        /// <summary>
        /// Undefined at 0 is what an unset field reads as.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("Undefined")] Undefined = 0,
        [Google.Protobuf.Reflection.OriginalName("Ethercat")] Ethercat = 1,
        [Google.Protobuf.Reflection.OriginalName("Ethernet")] Ethernet = 2,
        [Google.Protobuf.Reflection.OriginalName("VirtualNetwork")] VirtualNetwork = 3,
    }
    public enum NetworkCardDeviceState {
        [Google.Protobuf.Reflection.OriginalName("NoCarrier")] NoCarrier = 0,
        [Google.Protobuf.Reflection.OriginalName("Normal")] Normal = 1,
        [Google.Protobuf.Reflection.OriginalName("Looking")] Looking = 2,
        [Google.Protobuf.Reflection.OriginalName("Abnormal")] Abnormal = 3,
        [Google.Protobuf.Reflection.OriginalName("PassthroughState")] PassthroughState = 4,
        /// <summary>
        /// The C# name EtherCatstate differs from the protobuf name EtherCATState kept in
        /// OriginalName, which Google.Protobuf uses for text forms such as JSON.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("EtherCATState")] EtherCatstate = 5,
    }
    public enum NetworkCardMode {
        [Google.Protobuf.Reflection.OriginalName("Auto")] Auto = 0,
        [Google.Protobuf.Reflection.OriginalName("Disable")] Disable = 1,
        [Google.Protobuf.Reflection.OriginalName("Manual")] Manual = 2,
    }
}
