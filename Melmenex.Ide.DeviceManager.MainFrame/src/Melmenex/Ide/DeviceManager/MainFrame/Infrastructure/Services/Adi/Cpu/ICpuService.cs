/*
 * Declares async remote calls to a device addressed by its IP string, each returning its payload
 * inside a RemoteCallResult.
 */
using Protos;
using Protos.Offset;
using Melmenex.Ide.TargetCore;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Cpu
{
    public interface ICpuService
    {
        Task<RemoteCallResult<CpuInfo>> GetCpuInfoAsync(string deviceIp);

        Task<RemoteCallResult<CpuCore[]>> GetCpuCoresAsync(string deviceIp);

        /// <summary>
        /// Because coreIds is params, callers may pass separate IDs, an array, or none at all.
        /// </summary>
        Task<RemoteCallResult<bool>> SetRealCoreAsync(string deviceIp, params int[] coreIds);
    }
}
