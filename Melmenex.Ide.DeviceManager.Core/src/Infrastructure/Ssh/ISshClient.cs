using System;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Ssh
{
    /// <summary>
    /// SSH 클라이언트를 담당하는 인터페이스입니다.
    /// </summary>
    public interface ISshClient : IDisposable
    {
        /// <summary>
        /// SSH 클라이언트를 초기화합니다.
        /// </summary>
        /// <param name="host">호스트</param>
        /// <param name="port">포트</param>
        /// <param name="username">사용자의명</param>
        /// <param name="password">사용자 비밀번호</param>
        void Initialize(string host, int port, string username, string password);

        /// <summary>
        /// SSH 클라이언트를 초기화하고 서버에 연결합니다.
        /// </summary>
        void Connect();

        /// <summary>
        /// shell 명령어를 실행합니다.
        /// </summary>
        /// <param name="commandText">shell 명령어 문자열</param>
        /// <param name="error">SSH 명령어 실행 중 발생한 에러</param>
        /// <returns>명령 실행 결과</returns>
        string RunCommand(string commandText, out string error);

        /// <summary>
        /// 서버와 연결을 해제합니다.
        /// </summary>
        void Disconnect();
    }
}
