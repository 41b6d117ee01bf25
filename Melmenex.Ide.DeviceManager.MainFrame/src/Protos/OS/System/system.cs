/*
 * Collects enums for system operations: the reason for a restart, actions on and queries about
 * services, the functions a system offers, and the virtualization type. RestartType,
 * SystemFunction and VirtualizationType have no none member. So 0 is a real choice there, and an
 * unset field reads as PciestatusUpdate, Network or OneVirtual.
 */
namespace Protos.OS.System {
    public enum RestartType {
        [Google.Protobuf.Reflection.OriginalName("PCIEStatusUpdate")] PciestatusUpdate = 0,
        [Google.Protobuf.Reflection.OriginalName("RealMenoryUpdate")] RealMenoryUpdate = 1,
        [Google.Protobuf.Reflection.OriginalName("PCIEDviceLoss")] PciedviceLoss = 2,
    }
    /// <summary>
    /// Start to Unmask run 1 to 7. None (0) is the unset value, and its protobuf name
    /// ServiceManagerTypeNone is kept in OriginalName for text forms.
    /// </summary>
    public enum ServiceManagerType {
        [Google.Protobuf.Reflection.OriginalName("ServiceManagerTypeNone")] None = 0,
        [Google.Protobuf.Reflection.OriginalName("Start")] Start = 1,
        [Google.Protobuf.Reflection.OriginalName("Stop")] Stop = 2,
        [Google.Protobuf.Reflection.OriginalName("Restart")] Restart = 3,
        [Google.Protobuf.Reflection.OriginalName("Disable")] Disable = 4,
        [Google.Protobuf.Reflection.OriginalName("Enable")] Enable = 5,
        [Google.Protobuf.Reflection.OriginalName("Mask")] Mask = 6,
        [Google.Protobuf.Reflection.OriginalName("Unmask")] Unmask = 7,
    }
    /// <summary>
    /// Same pattern: None at 0 stands for the protobuf name ServiceSearchTypeNone.
    /// </summary>
    public enum ServiceSearchType {
        [Google.Protobuf.Reflection.OriginalName("ServiceSearchTypeNone")] None = 0,
        [Google.Protobuf.Reflection.OriginalName("IsExist")] IsExist = 1,
        [Google.Protobuf.Reflection.OriginalName("IsRunning")] IsRunning = 2,
    }
    /// <summary>
    /// Members run 0 to 10 with no gaps, from Network to LogManager.
    /// </summary>
    public enum SystemFunction {
        [Google.Protobuf.Reflection.OriginalName("Network")] Network = 0,
        [Google.Protobuf.Reflection.OriginalName("CAN")] Can = 1,
        [Google.Protobuf.Reflection.OriginalName("SerialPort")] SerialPort = 2,
        [Google.Protobuf.Reflection.OriginalName("PCIE")] Pcie = 3,
        [Google.Protobuf.Reflection.OriginalName("VirtualMachine")] VirtualMachine = 4,
        [Google.Protobuf.Reflection.OriginalName("Cpu")] Cpu = 5,
        [Google.Protobuf.Reflection.OriginalName("OLED")] Oled = 6,
        [Google.Protobuf.Reflection.OriginalName("DualDomainManager")] DualDomainManager = 7,
        [Google.Protobuf.Reflection.OriginalName("TimeZoneManager")] TimeZoneManager = 8,
        [Google.Protobuf.Reflection.OriginalName("FileManager")] FileManager = 9,
        [Google.Protobuf.Reflection.OriginalName("LogManager")] LogManager = 10,
    }
    public enum VirtualizationType {
        [Google.Protobuf.Reflection.OriginalName("OneVirtual")] OneVirtual = 0,
        [Google.Protobuf.Reflection.OriginalName("TwoVirtual")] TwoVirtual = 1,
    }
}
