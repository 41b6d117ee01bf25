/*
 * Wraps an SSH.NET SFTP client behind the ISftpClient interface. Initialize must run first because
 * it builds the underlying client, and every other public method, including Dispose, throws if it
 * has not run. Connect must follow before any transfer or listing. Uploads create any missing
 * remote folders along the target path before writing.
 */
using System;
using System.Linq;
using System.Threading;
using Melmenex.Ide.TargetCore;
using System.Collections.Generic;
using Renci.SshNet;

namespace Melmenex.Ide.TargetManager {
    class SftpClient: Melmenex.Ide.TargetCore.ISftpClient, IDisposable
    {
        Renci.SshNet.SftpClient _proxy;
        /// <summary>
        /// Builds the client only. No connection is opened until Connect is called.
        /// </summary>
        public void Initialize (string host, int port, string username, string password)
        {
            _proxy = new Renci.SshNet.SftpClient(host, port, username, password);
            
        }
        public void Connect()
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            _proxy.Connect();
        }
        /// <summary>
        /// The remote file keeps the local file name inside the target folder. For example, folder
        /// "/data/app" and local path "C:\x\a.bin" give the remote path "/data/app/a.bin".
        /// </summary>
        public void UploadFile (string localFilePath, string remoteFoldPath, Action<ulong> uploadCallback = null)
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            CreateDirectory(remoteFoldPath);

            // Sharing with ReadWrite lets the local file be read even while another process has it
            // open for writing.
            using (var file = new System.IO.FileStream (localFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
                _proxy.UploadFile (input: file, path: remoteFoldPath + "/" + System.IO.Path.GetFileName (localFilePath), uploadCallback);
            }
        }
        public void DownloadFile (string path, System.IO.Stream output, Action<ulong> downloadCallback = null)
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            _proxy.DownloadFile(path, output, downloadCallback);
            
        }
        public void DeleteFile(string path)
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            _proxy.DeleteFile(path);
        }
        public System.Threading.Tasks.Task DeleteFileAsync(string path, CancellationToken cancellationToken)
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            return _proxy.DeleteFileAsync(path, cancellationToken);
        }
        public void DeleteDirectory(string path)
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            _proxy.DeleteDirectory(path);
            
        }
        public IEnumerable<ISftpFile> ListDirectory(string path, Action<int> listCallback = null)
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            // Each returned entry is wrapped in SftpFile, so callers see only the ISftpFile
            // interface.
            return _proxy.ListDirectory(path).Select(x=> new SftpFile(x));
        }
        public void Disconnect()
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            _proxy.Disconnect();
        }
        /// <summary>
        /// Creates each missing level of the path in turn. For example, "/a/b/c" checks "/a", then
        /// "/a/b", then "/a/b/c", and a relative "a/b" checks "a", then "a/b". An empty path or "/"
        /// has no parts, so nothing is created. This method does not check for initialization
        /// itself and relies on its caller having done so.
        /// </summary>
        void CreateDirectory (string path)
        {
            string[] path_parts = path.Split (new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var prefix = path.FirstOrDefault () == '/' ? "/" : string.Empty;
            var _path = string.Empty;
            foreach (string part in path_parts) {
                // Only the first part gets the prefix, so an absolute path stays absolute and
                // later parts are joined with "/".
                _path = string.IsNullOrEmpty (_path) ? prefix + part : _path + "/" + part;
                if (!_proxy.Exists (_path))
                    _proxy.CreateDirectory (_path);
            }
        }
        public void Dispose()
        {
            if(_proxy == null)
            {
                throw new Exception("Please initialize first");
            }
            _proxy.Dispose();
        }
    }
    
}
