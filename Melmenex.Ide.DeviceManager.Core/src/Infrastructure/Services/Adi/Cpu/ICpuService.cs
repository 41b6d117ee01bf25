using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu
{
    /// <summary>
    /// CPU 서비스를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface ICpuService : IAdiService
    {
        /// <summary>
        /// CPU 정보를 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>CPU 정보</returns>
        Task<ICpuInfo> GetCpuInfoAsync(string deviceIp);

        /// <summary>
        /// CPU Core 정보를 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>CPU Core 정보 배열</returns>
        Task<ICpuCore[]> GetCpuCoresAsync(string deviceIp);

        /// <summary>
        /// CPU Real Core를 지정합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="coreIds">Real Core로 사용하는 Core ID 배열</param>
        /// <returns>성공 여부</returns>
        Task<bool> SetRealCoreAsync(string deviceIp, params int[] coreIds);
    }
}
