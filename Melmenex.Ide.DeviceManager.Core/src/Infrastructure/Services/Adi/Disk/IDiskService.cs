using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Disk
{
    /// <summary>
    /// 디스크 서비스를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface IDiskService : IAdiService
    {
        /// <summary>
        /// RAMFS 디스크 정보를 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>디스크 정보</returns>
        Task<IDiskInfo> GetDiskInfoAsync(string deviceIp);
    }
}
