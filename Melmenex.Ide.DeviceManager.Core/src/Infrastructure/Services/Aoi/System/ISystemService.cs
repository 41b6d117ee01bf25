/*
 * Power and service commands sent to a device chosen by its IP, each completing asynchronously
 * with a result object.
 */
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi.System
{
    public interface ISystemService : IAoiService
    {
        Task<ISystemManagerResult> ShutdownAsync(string deviceIp);

        Task<ISystemManagerResult> RebootAsync(string deviceIp);

        Task<ISystemManagerResult> SleepAsync(string deviceIp);

        Task<ISystemManagerResult> HibernateAsync(string deviceIp);

        Task<ISystemManagerResult> RebootRteServiceAsync(string deviceIp);

        /// <summary>
        /// Unlike the other calls, this returns existence and running flags rather than a plain
        /// success result.
        /// </summary>
        Task<ISystemSearchResult> GetRteServiceStatus(string deviceIp);
    }
}
