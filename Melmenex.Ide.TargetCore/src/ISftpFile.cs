/*
 * Declares one remote file system entry. It offers operations to delete, move, change permissions
 * and refresh the entry, along with its name, full path, length, owner and group ids, and access
 * and write times in local and UTC form. It also has flags for its entry type and nine read, write
 * and execute flags for owner, group and others, most of them settable.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 目标机上的一个SFTP文件或文件夹
    /// </summary>
    public interface ISftpFile
    {
        void Delete();
        void MoveTo(string destFileName);
        void SetPermissions(short mode);
        void UpdateStatus();

        string Name { get; }
        string FullName { get; }
        long Length { get; }
        int UserId { get; set; }
        int GroupId { get; set; }
        DateTime LastAccessTime { get; set; }
        DateTime LastAccessTimeUtc { get; set; }
        DateTime LastWriteTime { get; set; }
        DateTime LastWriteTimeUtc { get; set; }

        bool IsSocket { get; }
        bool IsSymbolicLink { get; }
        bool IsRegularFile { get; }
        bool IsBlockDevice { get; }
        bool IsDirectory { get; }
        bool IsCharacterDevice { get; }
        bool IsNamedPipe { get; }

        bool OwnerCanRead { get; set; }
        bool OwnerCanWrite { get; set; }
        bool OwnerCanExecute { get; set; }
        bool GroupCanRead { get; set; }
        bool GroupCanWrite { get; set; }
        bool GroupCanExecute { get; set; }
        bool OthersCanRead { get; set; }
        bool OthersCanWrite { get; set; }
        bool OthersCanExecute { get; set; }
    }
}
