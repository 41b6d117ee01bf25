/*
 * Contract for transferring a file into a destination directory, with progress callbacks and an
 * output task ID.
 */
using melmenex.acpsharp.acp.native;
using System;

namespace melmenex.acpsharp.acp
{
    public interface IFileTransfer
    {
        ACPNativeMethods.AcpErrorCode Transfer(uint indexOffset,
    string filePath, string destDir,
    Action< FileTransferEventArgs> callback,out uint taskId);
    }
}
