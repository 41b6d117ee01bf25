using Google.Protobuf;
using Protos;
using Melmenex.Ide.TargetCore;
using System;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// Each call addresses a single device by IP; results and failures come back wrapped in
    /// RemoteCallResult.
    /// </summary>
    public interface IMemoryService
    {
        /// <summary>
        /// 获取设备内存信息
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <returns></returns>
        Task<RemoteCallResult<MemoryInfo>>GetMemoryInfoAsync(string deviceIp);

        /// <summary>
        /// 设置域的实际内存大小
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        Task<RemoteCallResult<bool>> SetRealDomainMemoryAsync(string deviceIp, int size);

        /// <summary>
        ///获取域的内存默认值
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <returns></returns>
        Task<RemoteCallResult<DomainMemoryDefaultValue>> GetDomainMemoryDefaultValueAsync(string deviceIp);

        /// <summary>
        /// 获取域的内存信息
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <returns></returns>
        Task<RemoteCallResult<DomainMemory>> GetDomainMemoryAsync(string deviceIp);

        /// <summary>
        /// 初始化内存配置
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <returns></returns>
        Task<RemoteCallResult<bool>> InitMemoryConfig(string deviceIp);
    }
}
