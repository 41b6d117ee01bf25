/*
 * Fetches disk capacity from a device through the remote call provider and turns it into a
 * display-ready DiskInfo, wrapped together with the call's Error. The raw sizes are divided by
 * 1024 twice and rounded to one decimal. The load percentage is derived from those rounded values.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Disk;
using Melmenex.Ide.TargetCore;
using System;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Disk
{
    /// <summary>
    /// 磁盘服务
    /// </summary>
    class DiskService : AdiServiceBase, IDiskService
    {
        private readonly IRemoteCallProvider _remoteCallProvider;

        public DiskService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }

        /// <summary>
        /// 获取磁盘信息
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>磁盘信息</returns>
        public async Task<RemoteCallResult<DiskInfo>> GetDiskInfoAsync(string deviceIp)
        {
            var result = await _remoteCallProvider.CallAsync<Protos.OS.Disk.GetDiskInfoOutput>(deviceIp,
                504, Convert.ToUInt32(Protos.IdGroups.FunctionCollention.Disk), Convert.ToUInt32(Protos.Offset.DiskOffset.GetDiskInfo));
            var data = result.Response;
            if (data == null)
            {
                return new RemoteCallResult<DiskInfo> { Error = result.Error };
            }
            // For example, TotalSize 524288000 gives 500.0, and with usage 125.0 the load is 125.0
            // / 500.0 * 100 = 25.0. A total of 0 makes the double division yield Infinity or NaN
            // rather than throw.
            var totalSize = Math.Round((double)data.TotalSize / 1024 / 1024, 1);
            var usageSize = Math.Round((double)data.UsageSize / 1024 / 1024, 1);
            return new RemoteCallResult<DiskInfo>
            {
                Error = result.Error,
                Response = new DiskInfo
                {
                    TotalSize = totalSize,
                    UsageSize = usageSize,
                    Load = Math.Round(usageSize / totalSize * 100, 1)
                }
            };
        }
    }
}
