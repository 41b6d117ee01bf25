using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CpuIsolation;
using Protos.OS.AdiSystem;
using Protos.OS.CPU;
using Protos.OS.MetaOS;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Models;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services
{
    /// <summary>
    /// CPU核数分配服务接口
    /// </summary>
    public interface ICpuCoreDistributionService
    {
        /// <summary>
        /// 获取CPU核数信息
        /// </summary>
        /// <param name="deviceIp">设备IP</param>
        /// <returns></returns>
        Task<GetCpuInfoOutput> GetCpuInfoAsync(String deviceIp);

        /// <summary>
        /// 获取Cpu隔离核信息
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <returns></returns>
        Task<CpuCoreIsolationResponse> GetCpuIsolationAsync(String deviceIp);

        /// <summary>
        /// 执行重启命令
        /// </summary>
        /// <returns></returns>
        Task<SystemCtrlOutput> ExecuteRebootAsync(String deviceIp);

        /// <summary>
        /// 获取待重启消息
        /// </summary>
        /// <returns></returns>
        Task<GetWaitRestartOutput> GetWaitRestartAsync(String deviceIp);

        /// <summary>
        /// 设置Cpu隔离核
        /// </summary>
        /// <param name="deviceIp">设备IP</param>
        /// <param name="realTimeDomainInfos">实时域Cpu核数信息</param>
        /// <param name="nonRealTimeDomainInfos">非实时域Cpu核数信息</param>
        /// <param name="cancellationToken">取消令牌</param>
        /// <returns></returns>
        Task<bool> SetCpuIsolationAsync(String deviceIp, IEnumerable<CpuCoreInfo> realTimeDomainInfos, IEnumerable<CpuCoreInfo> nonRealTimeDomainInfos, CancellationToken cancellationToken);
    }
}
