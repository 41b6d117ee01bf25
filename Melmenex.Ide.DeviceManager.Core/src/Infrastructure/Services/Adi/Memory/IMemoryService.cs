using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 메모리 서비스를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface IMemoryService : IAdiService
    {
        /// <summary>
        /// 메모리 정보를 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>메모리 정보</returns>
        Task<IMemoryInfo> GetMemoryInfoAsync(string deviceIp);

        /// <summary>
        /// Real 도메인에 대한 메모리를 설정합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="size">Real 도메인 할당 메모리(MB)</param>
        /// <returns>성공 여부</returns>
        Task<bool> SetRealDomainMemoryAsync(string deviceIp, int size);

        /// <summary>
        /// 도메인 메모리 설정에 관한 기본값을 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>도메인 메모리 기본값</returns>
        Task<IDomainMemoryDefaultValue> GetDomainMemoryDefaultValueAsync(string deviceIp);

        /// <summary>
        /// 도메인 메모리 설정을 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>도메인 메모리 정보</returns>
        Task<IDomainMemory> GetDomainMemoryAsync(string deviceIp);

        /// <summary>
        /// 도메인 메모리 초기화 설정을 위한 메모리와 코어를 설정합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>성공 여부</returns>
        Task<bool> InitMemoryConfig(string deviceIp);
    }
}
