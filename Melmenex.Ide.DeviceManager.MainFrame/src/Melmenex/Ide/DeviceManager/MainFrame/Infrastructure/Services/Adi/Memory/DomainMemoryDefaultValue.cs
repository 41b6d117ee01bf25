/*
 * Carries default memory area values in megabytes: the minimums for the RealMemory and
 * NotRealMemory areas and the default RealMemory size. It has no logic of its own.
 */
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 内存区默认值（单位MB）
    /// </summary>
    public class DomainMemoryDefaultValue : IDomainMemoryDefaultValue
    {
        public int RealMemoryMin { get; set; }

        public int RealMemoryDefault { get; set; }

        public int NotRealMemoryMin { get; set; }
    }
}
