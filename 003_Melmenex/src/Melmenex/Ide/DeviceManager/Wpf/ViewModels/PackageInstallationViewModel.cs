/*
 * Drives the dialog that installs a Debian service package on a device over SSH. The package is
 * either a local .deb picked in a file dialog or the newest Artifactory build, which is downloaded
 * to the temp folder under a progress bar. Both paths check the connection fields with
 * CheckInpputs. Install then uploads the file over SFTP and runs shell commands that stop the
 * service, remove the old package, install the new one and start the service again. Empty error
 * output closes the dialog with DialogResult true; anything else is shown as an error.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Win32;
using Renci.SshNet.Common;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Ssh;
using Melmenex.Ide.DeviceManager.Wpf.Helpers;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Helpers;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    using Resources = Melmenex.Ide.DeviceManager.Properties.Resources;

    public class PackageInstallationViewModel : ViewModelBase
    {
        public string Title
        {
            get => string.Format(Resources.InstallService, ServiceName);
        }

        /// <summary>
        /// ServiceName is the systemctl unit and PackageName is both the dpkg package and the
        /// Artifactory component; both go into the remote command.
        /// </summary>
        public string ServiceName { get; set; }

        public string PackageName { get; set; }

        public bool Shared { get; set; }

        /// <summary>
        /// Remote folder, relative as written, that receives the upload; the installed file path is
        /// this folder plus the file name.
        /// </summary>
        public string PackageTransferFolderPath { get; set; } = "opt/plugin/deb";

        /// <summary>
        /// Optional shell command run before the install steps, joined to them with "; ".
        /// </summary>
        public string Precommand { get; set; }

        private string _iP;
        public string IP
        {
            get => _iP;
            set => SetProperty(ref _iP, value);
        }

        private string _port = "2224";
        public string Port
        {
            get => _port;
            set => SetProperty(ref _port, value);
        }

        private string _username;
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private ICommand _offlineInstallCommand;
        public ICommand OfflineInstallCommand
        {
            get => _offlineInstallCommand ??= new RelayCommand<PackageInstallationWindow>((packageInstallationWindow) =>
            {
                // Inputs are checked before the file dialog, so the user is not asked for a file
                // when the connection settings are unusable.
                if (!CheckInpputs(packageInstallationWindow, out int port))
                {
                    return;
                }

                OpenFileDialog openFileDialog = new()
                {
                    Filter = Resources.DebFilter,
                    Title = Resources.DebTitle,
                };

                // ShowDialog returns a nullable bool; only an explicit true, meaning a file was
                // chosen, continues.
                if (openFileDialog.ShowDialog(packageInstallationWindow) == true)
                {
                    Install(packageInstallationWindow, openFileDialog.FileName, port);
                }
            });
        }

        private ICommand _onlineInstallCommand;
        public ICommand OnlineInstallCommand
        {
            get => _onlineInstallCommand ??= new RelayCommand<PackageInstallationWindow>(async (packageInstallationWindow) =>
            {
                // The Artifactory lookup runs synchronously before the first await, so an
                // unreachable server or missing build is reported before the inputs are checked.
                string packageServerDownloadUrl = JFrogService.GetLatestDownloadUri(PackageName, this.Shared);

                if (string.IsNullOrWhiteSpace(packageServerDownloadUrl))
                {
                    MessageBoxHelper.ShowError(Resources.OnlineInstallError, packageInstallationWindow);
                    return;
                }

                if (!CheckInpputs(packageInstallationWindow, out int port))
                {
                    return;
                }

                // The download goes to the temp folder. Install later looks for it as the temp
                // folder plus the URL's last segment, for example .../Release/abc.deb gives
                // <temp>\abc.deb. If no file exists there, Install reports file not found.
                string downloadPath = Path.GetTempPath();
                string progressBarTitle = string.Format(Resources.DownloadServicePackage, ServiceName);
                var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                // One token source goes to both the progress window and the download, and
                // installation runs only when the window returns true.
                bool result = await ProgressHelper.ShowProgressBarWindow(progressBarTitle, (callback) =>
                {
                    return JFrogHelper.DownLoadAsync(packageServerDownloadUrl, downloadPath, (status, progress, message) =>
                    {
                        // Only progress and message are forwarded; the status argument is dropped.
                        callback(progress, message);
                    }, cancellationTokenSource.Token);
                }, cancellationTokenSource, packageInstallationWindow);

                if (result)
                {
                    Install(packageInstallationWindow, Path.Combine(downloadPath, Path.GetFileName(packageServerDownloadUrl)), port);
                }
            });
        }

        private bool CheckInpputs(PackageInstallationWindow packageInstallationWindow, out int port)
        {
            // Preset so the out parameter has a value on every early return; TryParse overwrites
            // it, with 0 when parsing fails.
            port = 2224;

            // Checks run in order (IP, empty port, numeric port, username, password), and the
            // first failure shows its message and returns false.
            if (string.IsNullOrEmpty(IP))
            {
                MessageBoxHelper.ShowError(string.Format(Resources.EmptyInput, Resources.IPAddress), packageInstallationWindow);
                return false;
            }

            if (string.IsNullOrEmpty(Port))
            {
                MessageBoxHelper.ShowError(string.Format(Resources.EmptyInput, Resources.Port), packageInstallationWindow);
                return false;
            }

            if (!int.TryParse(Port, out port))
            {
                MessageBoxHelper.ShowError(string.Format(Resources.InvalidPort, Port), packageInstallationWindow);
                return false;
            }

            if (string.IsNullOrEmpty(Username))
            {
                MessageBoxHelper.ShowError(string.Format(Resources.EmptyInput, Resources.Username), packageInstallationWindow);
                return false;
            }

            if (string.IsNullOrEmpty(Password))
            {
                MessageBoxHelper.ShowError(string.Format(Resources.EmptyInput, Resources.Password), packageInstallationWindow);
                return false;
            }

            return true;
        }

        private async void Install(PackageInstallationWindow packageInstallationWindow, string filePath, int port)
        {
            // File existence is checked first, so a missing download or a moved local file gives a
            // file-not-found message instead of an SFTP error.
            if (!File.Exists(filePath))
            {
                MessageBoxHelper.ShowError(string.Format(Resources.FileNotFound, filePath), packageInstallationWindow);
                return;
            }

            // Transfer File and Install

            string result = await ProgressHelper.ShowProgressRingWindow(string.Format(Resources.InstallingService, ServiceName), this.InstallAsync(filePath, port), packageInstallationWindow);

            // Install succeeded
            if (string.IsNullOrWhiteSpace(result))
            {
                // Close Login window
                packageInstallationWindow.DialogResult = true;
                packageInstallationWindow.Close();
            }
            else
            {
                // Show result
                if (result.IndexOf('\n') == -1)
                {
                    MessageBoxHelper.ShowError(result, packageInstallationWindow);
                }
                else
                {
                    System.Windows.MessageBox.Show(packageInstallationWindow, result, packageInstallationWindow.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
        }

        private async Task<string> InstallAsync(string filePath, int port)
        {
            // Runs on a thread-pool thread while the progress ring is shown; every failure is
            // returned as a message instead of thrown.
            return await Task.Run(() =>
            {
                try
                {
                    // The upload and the command use separate SFTP and SSH sessions with the same
                    // host, port and credentials, and the SFTP session is closed before the SSH
                    // one opens.
                    using (var sftpClient = PluginManager.Instance.Resolve<ISftpClient>())
                    {
                        sftpClient.Initialize(IP, port, Username, Password);

                        sftpClient.Connect();
                        sftpClient.UploadFile(filePath, PackageTransferFolderPath);
                        sftpClient.Disconnect();

                        using (var sshClient = PluginManager.Instance.Resolve<ISshClient>())
                        {
                            sshClient.Initialize(IP, port, Username, Password);
                            sshClient.Connect();

                            string packageFilePath = PackageTransferFolderPath + "/" + Path.GetFileName(filePath);
                            string appCommand = string.IsNullOrWhiteSpace(Precommand) ? string.Empty : Precommand + "; ";
                            // Every argument is single-quoted, and the steps are joined with ";",
                            // so each step runs even when an earlier one fails. Only the first
                            // sudo receives the password on stdin through -S. For example, service
                            // svc and package pkg give: stop 'svc'; dpkg -r 'pkg'; dpkg -i
                            // 'opt/plugin/deb/pkg.deb'; start 'svc'.
                            appCommand += $"echo {QuoteShellArgument(Password)} | sudo -S systemctl stop {QuoteShellArgument(ServiceName)}; sudo dpkg -r {QuoteShellArgument(PackageName)}; " +
                                                    $"sudo dpkg -i {QuoteShellArgument(packageFilePath)}; sudo systemctl start {QuoteShellArgument(ServiceName)}";
                            string command_output = sshClient.RunCommand(appCommand, out var error_result);
                            sshClient.Disconnect();

                            // The returned command output is not used; success means error_result
                            // is blank, which yields null.
                            return string.IsNullOrWhiteSpace(error_result) ? null : error_result;
                        }
                    }
                }
                catch (SshAuthenticationException ex) when (ex.Message == "Permission denied (password).")
                {
                    return Resources.PermissionDenied;
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            });
        }

        private static string QuoteShellArgument(string value)
        {
            // Wraps the value in single quotes and replaces each embedded quote with '\'' (close,
            // escaped quote, reopen). For example, it's becomes 'it'\''s', and null becomes ''.
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }
    }
}
