/*
 * Forwards file transfers to the injected remote call provider and adds the fixed Offset value to
 * every request. The overload without a connection type leaves that choice to the provider's own
 * matching overload.
 */
using System;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.TargetCore.Communication;

namespace Melmenex.Ide.TargetManager
{
    internal class FileTransferService : IFileTransferService
    {
        /// <summary>
        /// Both Transfer overloads pass this value as the provider's offset argument.
        /// </summary>
        private const ushort Offset = 12289;
        private readonly IRemoteCallProvider _remoteCallProvider;
        public FileTransferService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }
        public RemoteCallResult<bool> Transfer(string deviceIp, string srcFilePath, string destFolderPath,
            Action<FileTransferEventArgs> callback)
        {
            return _remoteCallProvider.Transfer(deviceIp, Offset, srcFilePath, destFolderPath, callback);
        }

        public RemoteCallResult<bool> Transfer(string deviceIp, ConnectionType connectionType, string srcFilePath, string destFolderPath, Action<FileTransferEventArgs> callback)
        {
            return _remoteCallProvider.Transfer(deviceIp, connectionType, Offset, srcFilePath, destFolderPath, callback);
        }
    }
}
