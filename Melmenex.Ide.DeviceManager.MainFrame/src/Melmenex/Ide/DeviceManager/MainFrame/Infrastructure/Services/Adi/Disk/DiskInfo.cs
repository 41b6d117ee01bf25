using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Disk;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Disk
{
    /// <summary>
    /// 磁盘信息
    /// </summary>
    public class DiskInfo : IDiskInfo
    {
        /// <summary>
        /// 磁盘总容量（单位GB）
        /// </summary>
        public double TotalSize { get; set; }

        /// <summary>
        /// 磁盘使用容量（单位GB）
        /// </summary>
        public double UsageSize { get; set; }

        /// <summary>
        /// 磁盘总负载（总使用空间/总容量）
        /// </summary>
        public double Load { get; set; }

        /// <summary>
        /// 表头显示文本-磁盘总容量（单位GB）
        /// </summary>
        public string TotalSizeText => $"{TotalSize:F1}GB";

        /// <summary>
        /// 表头显示文本-磁盘使用容量（单位GB)
        /// </summary>
        public string UsageSizeText => $"{UsageSize:F1}GB";

        /// <summary>
        /// 磁盘总负载（总使用空间/总容量）
        /// </summary>
        public string LoadText => $"{Load:F1}%";
    }
}
