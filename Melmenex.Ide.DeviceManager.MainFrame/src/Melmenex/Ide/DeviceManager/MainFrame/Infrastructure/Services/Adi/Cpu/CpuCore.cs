using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu
{
    /// <summary>
    /// CPU核信息
    /// </summary>
    public class CpuCore : ICpuCore
    {
        /// <summary>
        /// 核编号
        /// </summary>
        public int CpuId { get; set; }

        /// <summary>
        /// 是否为实域核
        /// </summary>
        public bool IsRealCore { get; set; }

        /// <summary>
        /// 核负载
        /// </summary>
        public double Load { get; set; }
    }
}
