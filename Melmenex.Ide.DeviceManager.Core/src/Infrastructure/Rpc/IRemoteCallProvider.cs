using System;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc
{
    /// <summary>
    /// 원격 호스트에 Call 메소드를 전송을 담당하는 인터페이스입니다.
    /// </summary>
    public interface IRemoteCallProvider
    {
        /// <summary>
        /// Request 메소드를 수행합니다. 입력 메시지 데이터가 있으며 출력 메시지 데이터가 있는 경우 사용합니다.
        /// </summary>
        /// <typeparam name="TInput">입력 메시지 유형</typeparam>
        /// <typeparam name="TOutput">출력 메시지 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="port">포트</param>
        /// <param name="idGroup">메소드가 그룹되어있는 ID</param>
        /// <param name="offset">메소드의 오프셋 ID</param>
        /// <param name="message">입력 메시지</param>
        /// <param name="sendTimeout">송신 타임아웃</param>
        /// <param name="receiveTimeout">수신 타임아웃</param>
        /// <returns>출력 메시지</returns>
        Task<TOutput> Request<TInput, TOutput>(string deviceIp, ushort port, uint idGroup, uint offset, TInput message, int sendTimeout = 1000, int receiveTimeout = 1000) where TOutput : new();

        /// <summary>
        /// Request 메소드를 수행합니다. 입력 메시지 데이터가 없으며 출력 메시지 데이터가 있는 경우 사용합니다.
        /// </summary>
        /// <typeparam name="TOutput">출력 메시지 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="port">포트</param>
        /// <param name="idGroup">ID 그룹</param>
        /// <param name="offset">ID 오프셋</param>
        /// <param name="sendTimeout">송신 타임아웃</param>
        /// <param name="receiveTimeout">수신 타임아웃</param>
        /// <returns>출력 메시지</returns>
        Task<TOutput> Request<TOutput>(string deviceIp, ushort port, uint idGroup, uint offset, int sendTimeout = 1000, int receiveTimeout = 1000) where TOutput : new();

        /// <summary>
        /// Request 메소드를 수행합니다. 입력 메시지 데이터가 있으며 출력 메시지 데이터가 없는 경우 사용합니다.
        /// </summary>
        /// <typeparam name="TInput">입력 메시지 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="port">포트</param>
        /// <param name="idGroup">ID 그룹</param>
        /// <param name="offset">ID 오프셋</param>
        /// <param name="message">입력 메시지</param>
        /// <param name="sendTimeout">송신 타임아웃</param>
        /// <param name="receiveTimeout">수신 타임아웃</param>
        /// <returns>성공 여부</returns>
        Task<bool> Request<TInput>(string deviceIp, ushort port, uint idGroup, uint offset, TInput message, int sendTimeout = 1000, int receiveTimeout = 1000);

        /// <summary>
        /// Request 메소드를 수행합니다. 입력 메시지 데이터가 없으며 출력 메시지 데이터가 없는 경우 사용합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="port">포트</param>
        /// <param name="idGroup">ID 그룹</param>
        /// <param name="offset">ID 오프셋</param>
        /// <param name="sendTimeout">송신 타임아웃</param>
        /// <param name="receiveTimeout">수신 타임아웃</param>
        /// <returns>성공 여부</returns>
        Task<bool> Request(string deviceIp, ushort port, uint idGroup, uint offset, int sendTimeout = 1000, int receiveTimeout = 1000);

        /// <summary>
        /// 파일 서버에 파일을 전송합니다.
        /// </summary>
        /// <typeparam name="T">파일 업로드 객체 유형</typeparam>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="port">포트</param>
        /// <param name="srcFilePath">송신할 파일 경로</param>
        /// <param name="destFolderPath">대상 디렉터리 경로</param>
        /// <param name="callback">진행률 처리 콜백</param>
        /// <returns>성공 여부</returns>
        bool Transfer<T>(string deviceIp, ushort port, string srcFilePath, string destFolderPath, Action<T> callback);
    }
}
