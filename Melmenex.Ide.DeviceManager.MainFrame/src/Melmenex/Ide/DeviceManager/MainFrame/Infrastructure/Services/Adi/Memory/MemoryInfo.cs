using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 内存信息
    /// </summary>
    public class MemoryInfo : IMemoryInfo
    {
        /// <summary>
        /// 内存总容量（单位MB）
        /// </summary>
        public double TotalSize { get; set; }

        /// <summary>
        /// 内存使用容量（单位MB）
        /// </summary>
        public double UsageSize { get; set; }

        /// <summary>
        /// 内存总负载（使用容量/总容量）
        /// </summary>
        public double Load { get; set; }

        /// <summary>
        /// 内存类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 表头显示文本-内存总容量（单位MB）
        /// </summary>
        public string TotalSizeText => $"{TotalSize:F2}MB";

        /// <summary>
        /// 表头显示文本-内存使用容量（单位MB）
        /// </summary>
        public string UsageSizeText => $"{UsageSize:F2}MB";

        /// <summary>
        /// 表头显示文本-内存总负载
        /// </summary>
        public string LoadText => $"{Load:F1}%";
    }
}
