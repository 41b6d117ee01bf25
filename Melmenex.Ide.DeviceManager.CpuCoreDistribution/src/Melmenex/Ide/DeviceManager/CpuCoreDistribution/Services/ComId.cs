/*
 * Holds the numbers that pick the remote operation in each device call: a group value plus an
 * offset value within that group. The service casts both to uint before passing them to CallAsync.
 */
using System;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services
{
    internal class ComId
    {
        /// <summary>
        /// 对象类型
        /// </summary>
        internal enum IdGrpoups : UInt32
        {
            /// <summary>
            /// The service pairs Cpu with CpuOffsets values, and pairs SystemInfo and SystemOperate
            /// with SystemOffsets values.
            /// </summary>
            Cpu = 0x0103,
            SystemInfo = 0x0104,
            SystemOperate = 0x0105
        }

        /// <summary>
        /// 对象属性
        /// </summary>
        internal enum CpuOffsets : UInt32
        {
            CpuUnknown = 0x00,
            GetCpuInfo = 0x01, //获取cpuinfo信息
            GetCpuCoreList = 0x02, //获取核心品列表
            SetRealCpu = 0x03, //设置实时Cpu
            CpuIsolation = 0x04 //预实时Cpu
        }
        /// <summary>
        /// 4.1.	MetaOS操作枚举
        /// </summary>
        internal enum SystemOffsets : UInt32
        {
            SystemCtrlInput = 0x01,//系统控制 重启/关机
            GetWaitRestart = 0x08,//获取等待启动的原因
        }
    }
}
