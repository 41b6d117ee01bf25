using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CpuIsolation;
using Protos.OS;
using Protos.OS.AdiSystem;
using Protos.OS.CPU;
using Protos.OS.MetaOS;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Models;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services
{
    /// <summary>
    ///     支持CpuCore分配
    /// </summary>
    public interface ICpuCoreDistributionService
    {
        /// <summary>
        /// 获取Cpu信息
        /// </summary>
        /// <param name="deviceIp">Ip</param>
        /// <returns>GetCpuInfoOutput</returns>
        Task<GetCpuInfoOutput?> GetCpuInfoAsync(string deviceIp);
        /// <summary>
        /// 获取实时Cpu核心
        /// </summary>
        /// <param name="deviceIp">Ip</param>
        /// <returns>CpuCoreIsolationResponse</returns>
        Task<CpuCoreIsolationResponse?> GetCpuIsolationAsync(string deviceIp);
        /// <summary>
        /// 预设实时Cpu核心
        /// </summary>
        /// <param name="deviceIp">Ip</param>
        /// <param name="realTimeDomainInfos">实时域Cpu信息</param>
        /// <param name="nonRealTimeDomainInfos">非实时域Cpu信息</param>
        /// <param name="cancellationToken">控制程序取消</param>
        /// <returns>true设置成功，反之失败</returns>
        Task<bool> SetCpuIsolationAsync(string deviceIp, System.Collections.Generic.IEnumerable<CpuCoreInfo> realTimeDomainInfos,
            System.Collections.Generic.IEnumerable<CpuCoreInfo> nonRealTimeDomainInfos,
            CancellationToken cancellationToken);
        /// <summary>
        /// 重启操作
        /// </summary>
        /// <param name="deviceIp">Ip</param>
        /// <returns>SystemCtrlOutput</returns>
        Task<SystemCtrlOutput?> ExecuteRebootAsync(string deviceIp);
        /// <summary>
        /// 获取准备重启的方式
        /// </summary>
        /// <param name="deviceIp">Ip</param>
        /// <returns>GetWaitRestartOutput</returns>
        Task<GetWaitRestartOutput?> GetWaitRestartAsync(string deviceIp);
    }
}
