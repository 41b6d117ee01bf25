/*
 * Backs the package installation window: it gathers host, port and credentials, takes a service
 * package from a local file or a download, and installs it on the remote device. Both commands
 * validate through CheckInpputs and then call the UI InstallAsync, which runs the worker
 * InstallAsync behind a progress ring. The worker uploads over SFTP into
 * PackageTransferFolderPath, then over SSH stops the service, removes the old package, installs
 * the new one and restarts it. An empty result means success and closes the window with
 * DialogResult true.
 */
using System;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.Utilities.Common;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Helpers;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Helpers;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    /// <summary>
    /// Defines the package installation view model.
    /// Implements the <see cref="Melmenex.Ide.Utilities.Common.ViewModelBase" />
    /// </summary>
    /// <seealso cref="Melmenex.Ide.Utilities.Common.ViewModelBase" />
    public class PackageInstallationViewModel : ViewModelBase
    {
        /// <summary>
        /// The ip
        /// </summary>
        private string _iP;
        
        /// <summary>
        /// The port
        /// </summary>
        private string _port = "2224";
        /// <summary>
        /// The username
        /// </summary>
        private string _username;

        /// <summary>
        /// The password
        /// </summary>
        private string _password;
        /// <summary>
        /// The offline install command
        /// </summary>
        private ICommand _offlineInstallCommand;
        /// <summary>
        /// The online install command
        /// </summary>
        private ICommand _onlineInstallCommand;

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                return string.Format(Properties.Resources.InstallService, ServiceName);
            }
        }

        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>The name of the service.</value>
        public string ServiceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the package.
        /// </summary>
        /// <value>The name of the package.</value>
        public string PackageName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PackageInstallationViewModel"/> is shared.
        /// </summary>
        /// <value><c>true</c> if shared; otherwise, <c>false</c>.</value>
        public bool Shared { get; set; }

        /// <summary>
        /// Optional shell text run on the device ahead of the install steps; null or whitespace
        /// means nothing is prepended.
        /// </summary>
        public string Precommand { get; set; }

        /// <summary>
        /// Gets or sets the ip.
        /// </summary>
        /// <value>The ip.</value>
        public string IP
        {
            get
            {
                return _iP;
            }
            set
            {
                SetProperty(ref _iP, value, nameof(IP));
            }
        }
        /// <summary>
        /// The port stays text so the box can hold any input; CheckInpputs parses it, and the
        /// backing field starts as "2224".
        /// </summary>
        public string Port
        {
            get
            {
                return _port;
            }
            set
            {
                SetProperty(ref _port, value, nameof(Port));
            }
        }

        /// <summary>
        /// Serves both as the SFTP upload target and as the folder in the path handed to dpkg -i,
        /// so the two always agree.
        /// </summary>
        public string PackageTransferFolderPath { get; set; } = @"opt/plugin/deb";

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                SetProperty(ref _username, value, nameof(Username));
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetProperty(ref _password, value, nameof(Password));
            }
        }

        /// <summary>
        /// Gets the offline install command.
        /// </summary>
        /// <value>The offline install command.</value>
        public ICommand OfflineInstallCommand
        {
            get
            {
                // Created once on first read and then reused; the command parameter must be the
                // owning PackageInstallationWindow, which owns the file dialog and is closed on
                // success.
                return _offlineInstallCommand ??= new RelayCommand<PackageInstallationWindow>(async (packageInstallationWindow) =>
                {
                    // Inputs are checked before the file dialog, so the user is never asked for a
                    // file when a field is missing or the port does not parse.
                    if (!CheckInpputs(packageInstallationWindow, out int port))
                    {
                        return;
                    }

                    OpenFileDialog openFileDialog = new()
                    {
                        Filter = Properties.Resources.DebFilter,
                        Title = Properties.Resources.DebTitle
                    };

                    // ShowDialog returns a nullable bool, so comparing with true treats both false
                    // (cancel) and null as no selection.
                    if (openFileDialog.ShowDialog(packageInstallationWindow) == true)
                    {
                        await InstallAsync(packageInstallationWindow, openFileDialog.FileName, port);
                    }
                });
            }
        }

        /// <summary>
        /// Gets the online install command.
        /// </summary>
        /// <value>The online install command.</value>
        public ICommand OnlineInstallCommand
        {
            get
            {
                return _onlineInstallCommand ??= new RelayCommand<PackageInstallationWindow>(async (packageInstallationWindow) =>
                {
                    // The download address is looked up before the inputs are checked, so a
                    // package missing on the server is reported even when fields are also empty.
                    string packageServerDownloadUrl = JFrogService.GetLatestDownloadUri(PackageName, Shared);

                    if (string.IsNullOrWhiteSpace(packageServerDownloadUrl))
                    {
                        MessageBoxHelper.ShowError(Properties.Resources.OnlineInstallError);
                        return;
                    }

                    if (!CheckInpputs(packageInstallationWindow, out int port))
                    {
                        return;
                    }

                    // A new GUID-named folder under the temp path keeps repeated downloads apart;
                    // the finally block deletes it after success, failure or an exception.
                    string downloadPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                    try
                    {
                        string message = string.Format(Properties.Resources.DownloadServicePackage, ServiceName);

                        CancellationTokenSource cancellationTokenSource = new();

                        DownloadResult result = await ProgressHelper.ShowProgressBarWindow(message, (callback, token) =>
                        {

                            // The adapter drops the status value and forwards only progress and
                            // message to the progress window's callback.
                            return JFrogHelper.DownloadAsync(packageServerDownloadUrl, downloadPath, ((status, progress, message) =>
                            {
                                callback.Invoke(progress, message);
                            }), token);

                        }, cancellationTokenSource, packageInstallationWindow);

                        if (!result.Success)
                        {
                            MessageBoxHelper.ShowError(result.Message);

                            return;
                        }

                        // The package is expected in the download folder under the URL's last path
                        // segment, e.g. a URL ending in "svc_1.2.deb" gives
                        // downloadPath\svc_1.2.deb; a file stored under another name makes
                        // InstallAsync report FileNotFound.
                        await InstallAsync(packageInstallationWindow, Path.Combine(downloadPath, Path.GetFileName(packageServerDownloadUrl)), port);
                    }
                    finally
                    {
                        // Cleanup errors, such as a file still in use, are swallowed so they never
                        // replace the install outcome or escape the command.
                        try
                        {
                            if (Directory.Exists(downloadPath))
                            {
                                Directory.Delete(downloadPath, true);
                            }
                        }
                        catch
                        { }
                    }
                });
            }
        }

        /// <summary>
        /// Checks the inpputs.
        /// </summary>
        /// <param name="packageInstallationWindow">The package installation window.</param>
        /// <returns><c>true</c> if the inputs are valid, <c>false</c> otherwise.</returns>
        private bool CheckInpputs(PackageInstallationWindow packageInstallationWindow, out int port)
        {
            // The out parameter is assigned first because C# requires it on every return path,
            // including the early failures; callers use it only when the method returns true.
            port = 2224;
            // Checks stop at the first problem, in the order IP, port present, port parses,
            // username, password, so the user sees one error box at a time.
            if (string.IsNullOrEmpty(IP))
            {
                MessageBoxHelper.ShowError(string.Format(Properties.Resources.EmptyInput, Properties.Resources.IPAddress));

                return false;
            }

            if (string.IsNullOrEmpty(Port))
            {
                MessageBoxHelper.ShowError(string.Format(Properties.Resources.EmptyInput, Properties.Resources.Port));

                return false;
            }

            // int.TryParse fails for non-numeric text or a value beyond int range such as
            // "99999999999", setting port to 0 before false is returned.
            if (!int.TryParse(Port, out port))
            {
                MessageBoxHelper.ShowError(string.Format(Properties.Resources.InvalidPort, Port));

                return false;
            }

            if (string.IsNullOrEmpty(Username))
            {
                MessageBoxHelper.ShowError(string.Format(Properties.Resources.EmptyInput, Properties.Resources.Username));

                return false;
            }

            if (string.IsNullOrEmpty(Password))
            {
                MessageBoxHelper.ShowError(string.Format(Properties.Resources.EmptyInput, Properties.Resources.Password));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Services the install.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task InstallAsync(PackageInstallationWindow packageInstallationWindow, string filePath, int port)
        {
            if (!File.Exists(filePath))
            {
                MessageBoxHelper.ShowError(string.Format(Properties.Resources.FileNotFound, filePath));

                return;
            }

            // The worker task starts here and is handed to ShowProgressRingWindow, whose awaited
            // result is the worker's string.
            string result = await ProgressHelper.ShowProgressRingWindow(string.Format(Properties.Resources.InstallingService, ServiceName),
                InstallAsync(filePath, port));

            // A null or blank result is the worker's success signal, so the dialog reports true to
            // its opener and closes.
            if (string.IsNullOrWhiteSpace(result))
            {
                packageInstallationWindow.DialogResult = true;

                packageInstallationWindow.Close();
            }
            else if (result.IndexOf('\n') == -1)
            {
                // A single-line result, such as a caught exception's message, is shown as an
                // error, while multi-line command output goes to an info box instead.
                MessageBoxHelper.ShowError(result);
            }
            else
            {
                MessageBoxHelper.ShowInfo(result);
            }
        }

        /// <summary>
        /// Installs the asynchronous.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Task&lt;System.String&gt;.</returns>
        internal async Task<string> InstallAsync(string filePath, int port)
        {
            // Task.Run keeps the blocking SFTP and SSH calls off the UI thread; the view model's
            // properties are read from that worker thread.
            return await Task.Run(() =>
            {
                try
                {
                    using ISftpClient sftpClient = PluginCore.PluginManager.Instance.Resolve<ISftpClient>();

                    sftpClient.Initialize(IP, port, Username, Password);

                    sftpClient.Connect();

                    // The upload must finish before the SSH session starts, because dpkg -i
                    // installs the file from this folder.
                    sftpClient.UploadFile(filePath, PackageTransferFolderPath);

                    // The client is disconnected here but disposed only when the try block ends,
                    // since its using declaration spans the whole block.
                    sftpClient.Disconnect();
                    
                    using ISshClient sshClient = PluginCore.PluginManager.Instance.Resolve<ISshClient>();

                   sshClient.Initialize(IP, port, Username, Password);

                    sshClient.Connect();

                    // Appending "; " lets the stop command follow the precommand whatever its exit
                    // status.
                    string preCommad = string.IsNullOrWhiteSpace(Precommand) ? string.Empty : (Precommand + "; ");

                    // The password, names and the package's path are quoted, so a space in a file name stays one word.
                    string Quote(string text) => "'" + text?.Replace("'", "'\\''") + "'";

                    // Steps are joined by ";" so each runs even if the one before failed, except
                    // that start runs only after a successful install through "&&"; echo $? thus
                    // prints the install's status if it failed, else the start's. Only the first
                    // sudo reads the piped password. A name such as O'Brien becomes 'O'\''Brien'.
                    string command = preCommad + $"echo {Quote(Password)} | sudo -S systemctl stop {Quote(ServiceName)}; " +
                                     $"sudo dpkg -r {Quote(PackageName)}; " +
                                     $"sudo dpkg -i {Quote(PackageTransferFolderPath + "/" + Path.GetFileName(filePath))} && " +
                                     $"sudo systemctl start {Quote(ServiceName)}; echo $?";

                    string message = sshClient.RunCommand(command, out string error);

                    sshClient.Disconnect();

                    // The last line is the exit status of the install and start: 0 is success.
                    return message.TrimEnd().Split('\n')[^1] == "0" ? null : string.IsNullOrWhiteSpace(error) ? message : error;
                }
                catch (Exception ex)
                {
                    // Every exception becomes a returned string, so the awaiting caller never sees
                    // a throw from this worker; the exact password-rejection message is swapped
                    // for the localized PermissionDenied text.
                    return ex.Message == "Permission denied (password)." ? Properties.Resources.PermissionDenied : ex.Message;
                }

            });
        }
    }
}
