using Protos;
using Protos.Offset;
using Melmenex.Ide.TargetCore;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System
{
    /// <summary>
    /// Power operations share SystemManagerResult, so callers handle shutdown, reboot, sleep and
    /// hibernate alike; the device may drop off the network afterward.
    /// </summary>
    public interface ISystemService
    {
        /// <summary>
        /// 系统关机
        /// </summary>
        /// <returns></returns>
        Task<RemoteCallResult<SystemManagerResult>> ShutdownAsync(string deviceIp);

        /// <summary>
        /// 系统重启
        /// </summary>
        /// <returns></returns>
        Task<RemoteCallResult<SystemManagerResult>> RebootAsync(string deviceIp);

        /// <summary>
        /// 系统睡眠
        /// </summary>
        /// <returns></returns>
        Task<RemoteCallResult<SystemManagerResult>> SleepAsync(string deviceIp);

        /// <summary>
        /// 系统休眠
        /// </summary>
        /// <returns></returns>
        Task<RemoteCallResult<SystemManagerResult>> HibernateAsync(string deviceIp);

        /// <summary>
        /// 重启实时服务
        /// </summary>
        /// <returns></returns>
        Task<RemoteCallResult<SystemManagerResult>> RebootRteServiceAsync(string deviceIp);

        /// <summary>
        /// 获取实时服务状态
        /// </summary>
        /// <returns></returns>
        Task<RemoteCallResult<SystemSearchResult>> GetRteServiceStatusAsync(string deviceIp);
    }
}
