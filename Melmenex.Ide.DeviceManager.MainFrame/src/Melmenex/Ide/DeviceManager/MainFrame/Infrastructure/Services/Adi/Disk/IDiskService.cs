/*
 * Declares one async remote call that fetches DiskInfo from the device at the given IP, wrapped in
 * RemoteCallResult.
 */
using Google.Protobuf;
using Protos;
using Melmenex.Ide.TargetCore;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Disk
{
    public interface IDiskService
    {
        Task<RemoteCallResult<DiskInfo>> GetDiskInfoAsync(string deviceIp);
    }
}
