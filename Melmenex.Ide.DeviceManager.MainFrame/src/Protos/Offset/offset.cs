/*
 * Numbers the operations within each function group of FunctionCollention. A call names a group
 * and one of these offsets, as CpuService does with Cpu and CpuOffset.GetCpuInfo (259 and 1).
 * Every enum but DeviceOffset counts up from 1 after an unknown member at 0, so the same small
 * offset means different operations in different groups. CpuService passes these numbers as uint,
 * so renumbering a member changes the operation a call asks for.
 */
namespace Protos.Offset {
    /// <summary>
    /// Start appears twice: alone at 7 and combined with SetTxQueue at 4, while StopCanInterface
    /// sits at 5.
    /// </summary>
    public enum CanOffset {
        [Google.Protobuf.Reflection.OriginalName("CanUnknown")] CanUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetAllCanInterfaces")] GetAllCanInterfaces = 1,
        [Google.Protobuf.Reflection.OriginalName("GetCanState")] GetCanState = 2,
        [Google.Protobuf.Reflection.OriginalName("SetCanInterface")] SetCanInterface = 3,
        [Google.Protobuf.Reflection.OriginalName("SetTxQueueAndStartCanInterface")] SetTxQueueAndStartCanInterface = 4,
        [Google.Protobuf.Reflection.OriginalName("StopCanInterface")] StopCanInterface = 5,
        [Google.Protobuf.Reflection.OriginalName("GetCanDeviceDefaultConfig")] GetCanDeviceDefaultConfig = 6,
        [Google.Protobuf.Reflection.OriginalName("StartCanInterface")] StartCanInterface = 7,
    }
    /// <summary>
    /// All four members are used by CpuService except CpuUnknown: GetCpuInfo (1) returns
    /// GetCpuInfoOutput and GetCpuCoreList (2) returns GetCpuCoreListOutput. SetRealCpu (3) takes
    /// SetRealCpuInput and yields a bool result.
    /// </summary>
    public enum CpuOffset {
        [Google.Protobuf.Reflection.OriginalName("CpuUnknown")] CpuUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetCpuInfo")] GetCpuInfo = 1,
        [Google.Protobuf.Reflection.OriginalName("GetCpuCoreList")] GetCpuCoreList = 2,
        [Google.Protobuf.Reflection.OriginalName("SetRealCpu")] SetRealCpu = 3,
    }
    /// <summary>
    /// Unlike the other offset enums, this has None rather than an unknown member at 0 and starts
    /// its real members at 20001. 20002 and 20003 are not members, and RestartReq and
    /// RestartResponse are adjacent at 20004 and 20005.
    /// </summary>
    public enum DeviceOffset {
        [Google.Protobuf.Reflection.OriginalName("None")] None = 0,
        [Google.Protobuf.Reflection.OriginalName("InstallReq")] InstallReq = 20001,
        [Google.Protobuf.Reflection.OriginalName("RestartReq")] RestartReq = 20004,
        [Google.Protobuf.Reflection.OriginalName("RestartResponse")] RestartResponse = 20005,
    }
    /// <summary>
    /// The disk group has a single operation, GetDiskInfo at 1.
    /// </summary>
    public enum DiskOffset {
        [Google.Protobuf.Reflection.OriginalName("DiskUnknown")] DiskUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetDiskInfo")] GetDiskInfo = 1,
    }
    /// <summary>
    /// Memory operations run 1 to 5 with no gaps, and each C# name matches its OriginalName.
    /// </summary>
    public enum MemoryOffset {
        [Google.Protobuf.Reflection.OriginalName("MemoryUnknown")] MemoryUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetMemoryInfo")] GetMemoryInfo = 1,
        [Google.Protobuf.Reflection.OriginalName("GetDomainDefault")] GetDomainDefault = 2,
        [Google.Protobuf.Reflection.OriginalName("SetRealMemory")] SetRealMemory = 3,
        [Google.Protobuf.Reflection.OriginalName("GetDomainMenory")] GetDomainMenory = 4,
        [Google.Protobuf.Reflection.OriginalName("SetInitConfig")] SetInitConfig = 5,
    }
    /// <summary>
    /// The largest table, running 1 to 15. Several C# names change the case of the protobuf names,
    /// for example GetDnslist for GetDNSList and GetEtherCatinfoList for GetEtherCATInfoList. Text
    /// forms such as JSON use the OriginalName spelling.
    /// </summary>
    public enum NetworkCardOffset {
        [Google.Protobuf.Reflection.OriginalName("NetworkCardUnknown")] NetworkCardUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetNetworkCardList")] GetNetworkCardList = 1,
        [Google.Protobuf.Reflection.OriginalName("GetIPV4Address")] GetIpv4Address = 2,
        [Google.Protobuf.Reflection.OriginalName("GetGateway")] GetGateway = 3,
        [Google.Protobuf.Reflection.OriginalName("GetDNSList")] GetDnslist = 4,
        [Google.Protobuf.Reflection.OriginalName("GetRoute")] GetRoute = 5,
        [Google.Protobuf.Reflection.OriginalName("SetNetworkConfig")] SetNetworkConfig = 6,
        [Google.Protobuf.Reflection.OriginalName("DisableNetworkCard")] DisableNetworkCard = 7,
        [Google.Protobuf.Reflection.OriginalName("SetDHCP")] SetDhcp = 8,
        [Google.Protobuf.Reflection.OriginalName("EnableEtherCAT")] EnableEtherCat = 9,
        [Google.Protobuf.Reflection.OriginalName("DisableEtherCAT")] DisableEtherCat = 10,
        [Google.Protobuf.Reflection.OriginalName("GetDefaultNetworkCardConfigList")] GetDefaultNetworkCardConfigList = 11,
        [Google.Protobuf.Reflection.OriginalName("CheckIpExists")] CheckIpExists = 12,
        [Google.Protobuf.Reflection.OriginalName("GetNetworkCardState")] GetNetworkCardState = 13,
        [Google.Protobuf.Reflection.OriginalName("NetworkMonitor")] NetworkMonitor = 14,
        [Google.Protobuf.Reflection.OriginalName("GetEtherCATInfoList")] GetEtherCatinfoList = 15,
    }
    /// <summary>
    /// Operations run 1 to 6, and every C# name matches its OriginalName, so the text and C# forms
    /// agree.
    /// </summary>
    public enum PcieDeviceOffset {
        [Google.Protobuf.Reflection.OriginalName("PcieDevcieUnknown")] PcieDevcieUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetMachinePcieDevice")] GetMachinePcieDevice = 1,
        [Google.Protobuf.Reflection.OriginalName("IsMachinePcieDevicePassthrough")] IsMachinePcieDevicePassthrough = 2,
        [Google.Protobuf.Reflection.OriginalName("GetPciDevice")] GetPciDevice = 3,
        [Google.Protobuf.Reflection.OriginalName("GetMachineInternalPcieDevice")] GetMachineInternalPcieDevice = 4,
        [Google.Protobuf.Reflection.OriginalName("SetPcieDevicePassthrough")] SetPcieDevicePassthrough = 5,
        [Google.Protobuf.Reflection.OriginalName("PassthroughWringCheck")] PassthroughWringCheck = 6,
    }
    /// <summary>
    /// Serial port operations run 1 to 5 with no gaps, and every name matches its OriginalName.
    /// </summary>
    public enum SerialPortOffset {
        [Google.Protobuf.Reflection.OriginalName("SerialPortUnknown")] SerialPortUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("GetSerialPortList")] GetSerialPortList = 1,
        [Google.Protobuf.Reflection.OriginalName("InitSerialPort")] InitSerialPort = 2,
        [Google.Protobuf.Reflection.OriginalName("GetSerialPortInfo")] GetSerialPortInfo = 3,
        [Google.Protobuf.Reflection.OriginalName("SetSerialPort")] SetSerialPort = 4,
        [Google.Protobuf.Reflection.OriginalName("SetSerialPortDisplayScreen")] SetSerialPortDisplayScreen = 5,
    }
    /// <summary>
    /// SystemFileList (3) and SystemFilePagiationList (5) are separate offsets, so a paged listing
    /// is asked for with its own number rather than as an option of the plain one. FileUpload at 6
    /// is the last member.
    /// </summary>
    public enum SystemFileOffset {
        [Google.Protobuf.Reflection.OriginalName("SystemFileUnknown")] SystemFileUnknown = 0,
        [Google.Protobuf.Reflection.OriginalName("SystemLogs")] SystemLogs = 1,
        [Google.Protobuf.Reflection.OriginalName("SystemFileTransfer")] SystemFileTransfer = 2,
        [Google.Protobuf.Reflection.OriginalName("SystemFileList")] SystemFileList = 3,
        [Google.Protobuf.Reflection.OriginalName("RetransmissionSystemFile")] RetransmissionSystemFile = 4,
        [Google.Protobuf.Reflection.OriginalName("SystemFilePagiationList")] SystemFilePagiationList = 5,
        [Google.Protobuf.Reflection.OriginalName("FileUpload")] FileUpload = 6,
    }
}
