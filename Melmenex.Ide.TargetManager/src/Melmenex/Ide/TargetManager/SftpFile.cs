/*
 * Wraps an SSH.NET SFTP file behind the IDE's own ISftpFile interface so callers never touch the
 * library type directly. Every method and property forwards straight to the wrapped object, and
 * the wrapper holds no state of its own. Reads therefore return whatever the wrapped file
 * currently holds, and writes change that same object.
 */
using Renci.SshNet.Sftp;
using Melmenex.Ide.TargetCore;
using System;

namespace Melmenex.Ide.TargetManager
{
    class SftpFile : Melmenex.Ide.TargetCore.ISftpFile
    {

        /// <summary>
        /// Set once in the constructor and never null-checked, so a null argument only shows up
        /// when a member is first used.
        /// </summary>
        readonly Renci.SshNet.Sftp.ISftpFile _proxy;
        public SftpFile(Renci.SshNet.Sftp.ISftpFile _proxy)
        {
            this._proxy = _proxy;
        }

        public void Delete()
        {
            _proxy.Delete();
        }

        public void MoveTo(string destFileName)
        {
            _proxy.MoveTo(destFileName);
        }

        /// <summary>
        /// The mode goes to the library unchanged; any range check or reading of its digits happens
        /// there, not here.
        /// </summary>
        public void SetPermissions(short mode)
        {
            _proxy.SetPermissions(mode);
        }

        /// <summary>
        /// Forwarded as is; because nothing is cached in the wrapper, properties read after this
        /// call come straight from the wrapped file.
        /// </summary>
        public void UpdateStatus()
        {
            _proxy.UpdateStatus();
        }

        public bool IsSocket => _proxy.IsSocket;

        /// <summary>
        /// Permission, owner and group setters write straight into the wrapped object, so two
        /// wrappers around the same file see each other's changes.
        /// </summary>
        public bool OthersCanRead { get => _proxy.OthersCanRead; set => _proxy.OthersCanRead = value; }
        public bool GroupCanExecute { get => _proxy.GroupCanExecute; set => _proxy.GroupCanExecute = value; }
        public bool GroupCanWrite { get => _proxy.GroupCanWrite; set => _proxy.GroupCanWrite = value; }
        public bool GroupCanRead { get => _proxy.GroupCanRead; set => _proxy.GroupCanRead = value; }
        public bool OwnerCanExecute { get => _proxy.OwnerCanExecute; set => _proxy.OwnerCanExecute = value; }
        public bool OwnerCanWrite { get => _proxy.OwnerCanWrite; set => _proxy.OwnerCanWrite = value; }
        public bool OwnerCanRead { get => _proxy.OwnerCanRead; set => _proxy.OwnerCanRead = value; }

        public bool IsNamedPipe => _proxy.IsNamedPipe;

        public bool IsCharacterDevice => _proxy.IsCharacterDevice;

        public bool IsDirectory => _proxy.IsDirectory;

        public bool IsBlockDevice => _proxy.IsBlockDevice;

        public bool IsRegularFile => _proxy.IsRegularFile;

        public bool IsSymbolicLink => _proxy.IsSymbolicLink;

        public bool OthersCanExecute { get => _proxy.OthersCanExecute; set => _proxy.OthersCanExecute = value; }

        public int GroupId { get => _proxy.GroupId; set => _proxy.GroupId = value; }
        public int UserId { get => _proxy.UserId; set => _proxy.UserId = value; }

        public long Length => _proxy.Length;

        /// <summary>
        /// The UTC and local time pairs are forwarded separately; any conversion between them is
        /// left to the wrapped object.
        /// </summary>
        public DateTime LastWriteTimeUtc { get => _proxy.LastWriteTimeUtc; set => _proxy.LastWriteTimeUtc = value; }
        public DateTime LastAccessTimeUtc { get => _proxy.LastAccessTimeUtc; set => _proxy.LastAccessTimeUtc = value; }
        public DateTime LastWriteTime { get => _proxy.LastWriteTime; set => _proxy.LastWriteTime = value; }
        public DateTime LastAccessTime { get => _proxy.LastAccessTime; set => _proxy.LastAccessTime = value; }

        public string Name => _proxy.Name;

        public string FullName => _proxy.FullName;

        public bool OthersCanWrite { get => _proxy.OthersCanWrite; set => _proxy.OthersCanWrite = value; }
    }
}
