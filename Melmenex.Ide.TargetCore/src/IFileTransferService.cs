using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 提供主机和目标机之间的文件传输能力.
    /// </summary>
    public interface IFileTransferService
    {
        /// <summary>
        /// 传输指定的文件到本机或者远程目标机
        /// </summary>
        /// <param name="deviceIp">目标设备的IP地址</param>
        /// <param name="srcFilePath">源文件路径</param>
        /// <param name="destFolderPath">存放文件的目标文件夹的绝对路径</param>
        RemoteCallResult<bool> Transfer(string deviceIp, string srcFilePath, string destFolderPath, Action<FileTransferEventArgs> callback);
    }
}
