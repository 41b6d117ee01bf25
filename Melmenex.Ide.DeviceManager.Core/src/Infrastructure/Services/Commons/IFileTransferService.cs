using System;

namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Commons
{
    /// <summary>
    /// 파일 전송을 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface IFileTransferService
    {
        /// <summary>
        /// 파일 서버에 파일을 전송합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 IP</param>
        /// <param name="srcFilePath">송신할 파일 경로</param>
        /// <param name="destFolderPath">대상 디렉터리 경로</param>
        /// <param name="callback">진행률 처리 콜백</param>
        /// <returns>성공 여부</returns>
        bool Transfer<T>(
            string deviceIp,
            string srcFilePath,
            string destFolderPath,
            Action<T> callback);
    }
}
