using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 面相对象的SFTP协议客户端接口
    /// </summary>
    public interface ISftpClient : IDisposable
    {
        /// <summary>
        /// Must be called before Connect; it only stores the host, port and credentials.
        /// </summary>
        void Initialize(string host, int port, string username, string password);

        /// <summary>
        /// 连接目标机
        /// </summary>
        void Connect();

        /// <summary>
        /// 上传（推送）文件到目标机
        /// </summary>
        /// <param name="localFilePath">本地文件路径</param>
        /// <param name="remoteFoldPath">目标机折叠文件夹路径，必须是绝对路径</param>
        void UploadFile(string localFilePath, string remoteFoldPath, Action<ulong> uploadCallback = null);

        /// <summary>
        /// 与目标机断开连接
        /// </summary>
        void Disconnect();
    }
}
