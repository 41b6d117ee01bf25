using System.Threading;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Commons
{
    /// <summary>
    /// RPM 패키지 설치 서비스 클래스의 인터페이스입니다.
    /// </summary>
    public interface IInstallPackageService
    {
        /// <summary>
        /// RPM 패키지 설치 요청 RPC를 수행합니다.
        /// </summary>
        /// <typeparam name="T">설치 요청 RPC 응답 객체 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="fileName">설치할 파일 이름</param>
        /// <param name="destPath">설치 경로</param>
        /// <returns>설치 요청 결과</returns>
        Task<T> InstallAsync<T>(string deviceIp, string fileName, string destPath);

        /// <summary>
        /// RPM 패키지 설치 후 재시작 요청 RPC를 수행합니다.
        /// </summary>
        /// <typeparam name="T">설치 후 재시작 요청 RPC 응답 객체 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <returns>설치 후 재시작 요청 결과</returns>
        Task<T> RestartAsync<T>(string deviceIp);

        /// <summary>
        /// RPM 패키지 설치 상태 확인 요청 RPC를 수행합니다.
        /// </summary>
        /// <typeparam name="T">설치 상태 확인 요청 RPC 응답 객체 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="guid">메시지 고유 ID</param>
        /// <returns>설치 상태 확인 요청 결과</returns>
        Task<T> GetStatusAsync<T>(string deviceIp, string guid, CancellationToken cancellationToken = default);
    }
}
