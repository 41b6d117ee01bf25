/*
 * Reads CPU facts and per-core data from a device and sends it a list of core ids. Each of these
 * goes through one call on the injected remote-call provider. All three calls pass the Cpu group
 * (259 after Convert.ToUInt32), a CpuOffset value and the same 504, 1000 and 1000 arguments.
 * Results keep the provider's Error and map a non-null response into app-side types.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Protos.IdGroups;
using Protos.OS.CPU;
using Protos.Offset;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu
{
    class CpuService : AdiServiceBase, ICpuService
    {
        private readonly IRemoteCallProvider _remoteCallProvider;

        public CpuService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }

        public async Task<RemoteCallResult<CpuInfo>> GetCpuInfoAsync(string deviceIp)
        {
            var result = await _remoteCallProvider.CallAsync<GetCpuInfoOutput>(deviceIp, 504,
                            Convert.ToUInt32(FunctionCollention.Cpu), Convert.ToUInt32(CpuOffset.GetCpuInfo), 1000, 1000);
            var response = result.Response;

            // Temperature and Load are rounded to one decimal with Math.Round's default
            // half-to-even rule, so 45.25 becomes 45.2 and 45.75 becomes 45.8. A null response
            // leaves Response null while Error is still copied.
            var callResult = new RemoteCallResult<CpuInfo>
            {
                Error = result.Error,
                Response = response == null ? null : new CpuInfo
                {
                    Count = response.Count,
                    Temperature = Math.Round(response.Temperature, 1),
                    Load = Math.Round(response.Load, 1),
                    ModelName = response.ModelName,
                    Frequency = response.Frequency
                }
            };
            return callResult;
        }

        public async Task<RemoteCallResult<CpuCore[]>> GetCpuCoresAsync(string deviceIp)
        {
            var result = await _remoteCallProvider.CallAsync<GetCpuCoreListOutput>(deviceIp, 504, Convert.ToUInt32(Protos.IdGroups.FunctionCollention.Cpu), Convert.ToUInt32(CpuOffset.GetCpuCoreList), 1000, 1000);
            // A null response gives a null array rather than an empty one, and core Load is copied
            // unrounded.
            var callResult = new RemoteCallResult<CpuCore[]>
            {
                Error = result.Error,
                Response = result.Response?.CpuCoreInfo.Select(info => new CpuCore
                {
                    CpuId = info.CpuId,
                    IsRealCore = info.IsRealCore,
                    Load = info.Load
                }).ToArray()
            };
            return callResult;
        }

        /// <summary>
        /// Not async: the provider's task is returned directly, so anything CallAsync throws before
        /// returning its task reaches the caller at once.
        /// </summary>
        public Task<RemoteCallResult<bool>> SetRealCoreAsync(string deviceIp, params int[] coreIds)
        {
            var setRealCpuInput = new SetRealCpuInput();
            setRealCpuInput.CpuId.Add(coreIds);

            return _remoteCallProvider.CallAsync(deviceIp, 504, Convert.ToUInt32(Protos.IdGroups.FunctionCollention.Cpu),
                            Convert.ToUInt32(CpuOffset.SetRealCpu), setRealCpuInput, 1000, 1000);
        }
    }

}
