/*
 * Generated protobuf enums assign fixed integer codes to requests, grouped into system info,
 * system operations, system services and virtual machine control. Each enum reserves zero for its
 * Unknown member, and an unset protobuf enum field reads as zero. The OriginalName attributes keep
 * the .proto spellings, which can differ in casing from the C# member names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Offset {

  #region Enums
  /// <summary>
  /// These integers go on the wire, so renumbering a member breaks compatibility with peers built
  /// from the same .proto definition.
  /// </summary>
  public enum SystemInfoOffset {
    [pbr::OriginalName("SystemInfoUnknown")] SystemInfoUnknown = 0,
    [pbr::OriginalName("GetSystemInfo")] GetSystemInfo = 1,
    [pbr::OriginalName("GetFunctoinList")] GetFunctoinList = 2,
    [pbr::OriginalName("CheckUser")] CheckUser = 3,
    [pbr::OriginalName("GetSystemTime")] GetSystemTime = 4,
    [pbr::OriginalName("SystemDesktopStatus")] SystemDesktopStatus = 5,
    [pbr::OriginalName("GetVirtualizationType")] GetVirtualizationType = 6,
    /// <summary>
    /// The C# name is re-cased to GetAoifunctoinList, while protobuf JSON formatting and parsing
    /// use the OriginalName string.
    /// </summary>
    [pbr::OriginalName("GetAOIFunctoinList")] GetAoifunctoinList = 7,
    [pbr::OriginalName("GetWaitRestart")] GetWaitRestart = 8,
  }

  public enum SystemOperateOffset {
    [pbr::OriginalName("SystemOperateUnknown")] SystemOperateUnknown = 0,
    [pbr::OriginalName("SystemCtrl")] SystemCtrl = 1,
    [pbr::OriginalName("SystemTimeSet")] SystemTimeSet = 2,
    /// <summary>
    /// In the same way, the C# member SystemNtp maps to the proto name SystemNTP.
    /// </summary>
    [pbr::OriginalName("SystemNTP")] SystemNtp = 3,
    [pbr::OriginalName("SystemDesktop")] SystemDesktop = 4,
    [pbr::OriginalName("SystemDesktopStatusChange")] SystemDesktopStatusChange = 5,
  }

  public enum SystemServiceOffset {
    [pbr::OriginalName("SystemServiceUnknown")] SystemServiceUnknown = 0,
    [pbr::OriginalName("StartSystemService")] StartSystemService = 1,
    [pbr::OriginalName("SystemServiceManager")] SystemServiceManager = 2,
    [pbr::OriginalName("SystemServiceSearch")] SystemServiceSearch = 3,
  }

  public enum VirtualMachineOffset {
    [pbr::OriginalName("VirtualMachineUnknown")] VirtualMachineUnknown = 0,
    [pbr::OriginalName("StartVirtualMachine")] StartVirtualMachine = 1,
    [pbr::OriginalName("GetVirtualMachineState")] GetVirtualMachineState = 2,
    [pbr::OriginalName("StartVirtualMachineByStatus")] StartVirtualMachineByStatus = 3,
  }
  #endregion

}

#endregion Designer generated code
