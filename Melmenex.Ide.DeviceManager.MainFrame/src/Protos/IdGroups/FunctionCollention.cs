/*
 * Numbers the function groups a remote call is addressed to; CpuService passes Cpu through
 * Convert.ToUInt32, which sends 259.
 */
namespace Protos.IdGroups {
    public enum FunctionCollention {
        [Google.Protobuf.Reflection.OriginalName("Default")] Default = 0,
        [Google.Protobuf.Reflection.OriginalName("Disk")] Disk = 257,
        [Google.Protobuf.Reflection.OriginalName("Memory")] Memory = 258,
        [Google.Protobuf.Reflection.OriginalName("Cpu")] Cpu = 259,
        [Google.Protobuf.Reflection.OriginalName("SystemInfo")] SystemInfo = 260,
        [Google.Protobuf.Reflection.OriginalName("SerialPort")] SerialPort = 513,
        [Google.Protobuf.Reflection.OriginalName("CanDevice")] CanDevice = 514,
        [Google.Protobuf.Reflection.OriginalName("NetWorkCard")] NetWorkCard = 515,
        [Google.Protobuf.Reflection.OriginalName("PiceDevice")] PiceDevice = 516,
        /// <summary>
        /// Members are not in numeric order: SystemOperate (261) follows PiceDevice (516), so
        /// nothing should assume declaration order matches value order.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("SystemOperate")] SystemOperate = 261,
        [Google.Protobuf.Reflection.OriginalName("VirtualMachine")] VirtualMachine = 769,
        [Google.Protobuf.Reflection.OriginalName("SystemService")] SystemService = 770,
        [Google.Protobuf.Reflection.OriginalName("SystemFile")] SystemFile = 1025,
        /// <summary>
        /// Device, at 210000, lies far outside the range of every other group.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("Device")] Device = 210000,
    }
}
