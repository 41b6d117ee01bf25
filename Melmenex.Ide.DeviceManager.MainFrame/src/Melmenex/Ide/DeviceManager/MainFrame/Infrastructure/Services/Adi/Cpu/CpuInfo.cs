using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu
{
    /// <summary>
    /// CPU整体信息
    /// </summary>
    public class CpuInfo : ICpuInfo
    {
        /// <summary>
        /// 核数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        public double Temperature { get; set; }

        /// <summary>
        /// 负载
        /// </summary>
        public double Load { get; set; }

        /// <summary>
        /// 模型名
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// 频率
        /// </summary>
        public string Frequency { get; set; }

        /// <summary>
        /// 表头显示文本
        /// </summary>
        public string TemperatureText => $"{Temperature:F1}℃";

        /// <summary>
        /// 表头显示文本
        /// </summary>
        public string LoadText => $"{Load:F1}%";

    }
}
