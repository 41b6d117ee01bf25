/*
 * Carries a memory configuration in megabytes as four plain settable integers, plus a flag for the
 * initial configuration. Nothing here checks that the values meet their minimums.
 */
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 当前内存配置（单位MB）
    /// </summary>
    public class DomainMemory : IDomainMemory
    {
        public int RealMemory { get; set; }

        public int NotRealMemory { get; set; }

        public int RelaMemoryMin { get; set; }

        public int NotRealMemoryMin { get; set; }

        /// <summary>
        /// 是否为初始化配置
        /// </summary>
        public bool IsInitConfig { get; set; }
    }
}
