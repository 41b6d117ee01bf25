#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.OS.AdiSystem {
  #region Enums
  /// <summary>这是写在proto里面的Enum的注释</summary>
  public enum AdiSystemFunction {
    /// <summary>
    /// 网卡
    /// </summary>
    [pbr::OriginalName("Network")] Network = 0,
    /// <summary>
    /// CAN
    /// </summary>
    [pbr::OriginalName("CAN")] Can = 1,
    /// <summary>
    /// 串口
    /// </summary>
    [pbr::OriginalName("SerialPort")] SerialPort = 2,
    /// <summary>
    /// PCIE设备
    /// </summary>
    [pbr::OriginalName("PCIE")] Pcie = 3,
    /// <summary>
    /// 虚拟机
    /// </summary>
    [pbr::OriginalName("VirtualMachine")] VirtualMachine = 4,
    /// <summary>
    /// CPU
    /// </summary>
    [pbr::OriginalName("Cpu")] Cpu = 5,
    /// <summary>
    /// OLED显示屏
    /// </summary>
    [pbr::OriginalName("OLED")] Oled = 6,
    /// <summary>
    /// 隐藏
    /// </summary>
    [pbr::OriginalName("Hidden")] Hidden = 11,
  }

  /// <summary>
  /// 等待重启枚举类型：
  /// PCIEStatusUpdate: PCIE 状态更新需要重启RM,
  /// RealMenoryUpdate: 实时域内存配置发生变化，在开机前需要重置 memoryinfo
  /// PCIEDviceLoss： 前一次配置的透传设备已丢失(设备的ip或aipio port与当前扫描到的记录不一致）
  /// CpuModify：CPU核数在重启前修改，需要重启后生效
  /// CpuIsolate：CPU隔离核分配在重启前修改，需要重启后生效
  /// </summary>
  public enum RestartType {
    /// <summary>
    /// Value 0 is the protobuf default, so an unset restart type reads back as PciestatusUpdate.
    /// The device matches on these numbers, not the C# names, so the numbers must stay fixed.
    /// </summary>
    [pbr::OriginalName("PCIEStatusUpdate")] PciestatusUpdate = 0,
    /// <summary>
    /// The real-time domain memory configuration changed, and the memory info must be reset before
    /// startup.
    /// </summary>
    [pbr::OriginalName("RealMenoryUpdate")] RealMenoryUpdate = 1,
    /// <summary>
    /// A passthrough device from the previous configuration no longer matches the scanned record by
    /// IP or port.
    /// </summary>
    [pbr::OriginalName("PCIEDviceLoss")] PciedviceLoss = 2,
    /// <summary>
    /// The CPU core count was changed before the restart and takes effect only after it.
    /// </summary>
    [pbr::OriginalName("CpuModify")] CpuModify = 3,
    /// <summary>
    /// The isolated core assignment was changed and takes effect only after a restart.
    /// </summary>
    [pbr::OriginalName("CpuIsolate")] CpuIsolate = 4,
  }

  /// <summary>
  /// 结构体版本编号
  /// </summary>
  public enum VirtualizationType {
    /// <summary>
    /// 未检测出结构体版本
    /// </summary>
    [pbr::OriginalName("NoVirtual")] NoVirtual = 0,
    /// <summary>
    /// 第一版结构体
    /// </summary>
    [pbr::OriginalName("OneVirtual")] OneVirtual = 1,
    /// <summary>
    /// 第二版结构体
    /// </summary>
    [pbr::OriginalName("TwoVirtual")] TwoVirtual = 2,
  }
  #endregion
}

#endregion Designer generated code
