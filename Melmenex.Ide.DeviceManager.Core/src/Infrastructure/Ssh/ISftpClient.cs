using System;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Ssh
{
    /// <summary>
    /// SFTP 클라이언트를 담당하는 인터페이스입니다.
    /// </summary>
    public interface ISftpClient : IDisposable
    {
        /// <summary>
        /// SFTP 클라이언트를 초기화합니다.
        /// </summary>
        /// <param name="host">호스트</param>
        /// <param name="port">포트</param>
        /// <param name="username">사용자의명</param>
        /// <param name="password">사용자 비밀번호</param>
        void Initialize(string host, int port, string username, string password);

        /// <summary>
        /// SFTP 클라이언트를 초기화하고 서버에 연결합니다.
        /// </summary>
        void Connect();

        /// <summary>
        /// 파일을 업로드합니다.
        /// </summary>
        /// <param name="localFilePath">로컬 단말 파일 경로</param>
        /// <param name="remoteFoldPath">원격지 서버 파일 경로</param>
        /// <param name="downloadCallback">진행률 처리 콜백</param>
        void UploadFile(string localFilePath, string remoteFoldPath, Action<ulong> downloadCallback = null);

        /// <summary>
        /// 서버와 연결을 해제합니다.
        /// </summary>
        void Disconnect();
    }
}
