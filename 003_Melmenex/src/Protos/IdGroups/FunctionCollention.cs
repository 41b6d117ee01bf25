/*
 * Protobuf enum of function group IDs. Services convert these with Convert.ToUInt32 into the
 * idGroup argument of a remote call, so Cpu becomes 259.
 */
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.IdGroups {
	#region Enums
	public enum FunctionCollention {
	  /// <summary>
	  ///功能ID 文字类型枚举 
	  /// </summary>
	  [pbr::OriginalName("Default")] Default = 0,
	  [pbr::OriginalName("Disk")] Disk = 257,
	  [pbr::OriginalName("Memory")] Memory = 258,
	  [pbr::OriginalName("Cpu")] Cpu = 259,
	  [pbr::OriginalName("SystemInfo")] SystemInfo = 260,
	  [pbr::OriginalName("SerialPort")] SerialPort = 513,
	  [pbr::OriginalName("CanDevice")] CanDevice = 514,
	  [pbr::OriginalName("NetWorkCard")] NetWorkCard = 515,
	  [pbr::OriginalName("PiceDevice")] PiceDevice = 516,
	  /// <summary>
	  /// Values are set explicitly, so declaration order does not follow numeric order:
	  /// SystemOperate, 261, is listed after the 513–516 entries.
	  /// </summary>
	  [pbr::OriginalName("SystemOperate")] SystemOperate = 261,
	  [pbr::OriginalName("VirtualMachine")] VirtualMachine = 769,
	  [pbr::OriginalName("SystemService")] SystemService = 770,
	  [pbr::OriginalName("SystemFile")] SystemFile = 1025,
	  [pbr::OriginalName("Device")] Device = 210000,
	}

	#endregion
}
