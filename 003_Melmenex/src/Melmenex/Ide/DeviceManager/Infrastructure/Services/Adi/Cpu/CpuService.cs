/*
 * Reads CPU summary and per-core data from a device and assigns cores to the real domain. Each
 * method makes one call on the injected remote call provider at port 504, using the Cpu function
 * group and a CpuOffset. Replies are mapped onto the local CpuInfo and CpuCore models, and a
 * failed read yields null rather than an exception.
 */
using Protos.IdGroups;
using Protos.OS.CPU;
using Protos.Offset;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Infrastructure.Services.Adi.Cpu
{
    /// <summary>
    /// CPU服务
    /// </summary>
    class CpuService : AdiServiceBase, ICpuService
    {
        private readonly IRemoteCallProvider _remoteCallProvider;

        public CpuService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }

        /// <summary>
        /// 获取CPU信息
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>CPU信息</returns>
        public async Task<ICpuInfo> GetCpuInfoAsync(string deviceIp)
        {
            var data = await _remoteCallProvider.Request<GetCpuInfoOutput>(deviceIp, 504, Convert.ToUInt32(FunctionCollention.Cpu), Convert.ToUInt32(CpuOffset.GetCpuInfo));
            if (data == null)
            {
                return null;
            }
            // Temperature and Load are rounded to one decimal, so 47.26 becomes 47.3. Count,
            // ModelName and Frequency are copied unchanged.
            return new CpuInfo
            {
                Count = data.Count,
                Temperature = Math.Round(data.Temperature, 1),
                Load = Math.Round(data.Load, 1),
                ModelName = data.ModelName,
                Frequency = data.Frequency
            };
        }

        /// <summary>
        /// 获取CPU核信息
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>CPU核信息</returns>
        public async Task<ICpuCore[]> GetCpuCoresAsync(string deviceIp)
        {
            var data = await _remoteCallProvider.Request<GetCpuCoreListOutput>(deviceIp,
              504, Convert.ToUInt32(FunctionCollention.Cpu), Convert.ToUInt32(CpuOffset.GetCpuCoreList));
            // The null-conditional gives a null array when the call failed. An empty core list
            // gives an empty array; otherwise there is one CpuCore per entry.
            return data?.CpuCoreInfo.Select(info => new CpuCore
            {
                CpuId = info.CpuId,
                IsRealCore = info.IsRealCore,
                Load = info.Load
            }).ToArray();
        }

        /// <summary>
        /// 设置实域CPU核
        /// </summary>
        /// <param name="deviceIp">设备IP地址</param>
        /// <param name="coreIds">核ID</param>
        /// <returns>操作结果</returns>
        public Task<bool> SetRealCoreAsync(string deviceIp, params int[] coreIds)
        {
            var inputMessasge = new SetRealCpuInput();
            // All given IDs are added to the repeated CpuId field, and calling with no IDs sends
            // an empty list. The provider's task is returned without awaiting.
            inputMessasge.CpuId.Add(coreIds);
            return _remoteCallProvider.Request(deviceIp,
              504, Convert.ToUInt32(FunctionCollention.Cpu), Convert.ToUInt32(CpuOffset.SetRealCpu), inputMessasge);
        }
    }

}
