/*
 * Registers the target manager's services with the plugin manager when the plugin is initialized.
 * The SSH and SFTP clients are marked multi-instance, and the other services use the
 * registration's default lifetime.
 */
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.TargetManager
{
    internal class PluginEntry : IPluginEntry
    {
        public void Initialize(IPluginManager pluginManager)
        {
            pluginManager.Register<ITargetService, TargetService>();
            pluginManager.Register<ISshClient, SshClient>()
                .AsMultiInstance();
            pluginManager.Register<ISftpClient, SftpClient>()
                .AsMultiInstance();
            pluginManager.Register<IFileTransferService, FileTransferService>();
            pluginManager.Register<IInstallPackageService, InstallPackageService>();
            
            pluginManager.Register<IClientPool, ClientPool>();
            // Supplies the IRemoteCallProvider that InstallPackageService takes in its
            // constructor.
            pluginManager.Register<IRemoteCallProvider, RemoteCallProvider>();
        }
    }
}
