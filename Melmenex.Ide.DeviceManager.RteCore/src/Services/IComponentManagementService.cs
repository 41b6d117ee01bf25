using Melmenex.Ide.DeviceManager.RteCore.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melmenex.Ide.DeviceManager.RteCore.Services
{
    /// <summary>
    /// The device's plugin service (port 770): its components and the jobs on them. A job's reply
    /// carries the uuid whose outcome StatusAsync waits for.
    /// </summary>
    public interface IComponentManagementService
    {
        Task<ComponentModel[]> GetComponentsAsync(string deviceIp);

        Task<Pulgin.installResp> InstallAsync(string deviceIp, ComponentModel component);

        Task<Pulgin.uninstallResp> UninstallAsync(string deviceIp, string componentName);

        Task<Pulgin.restartResp> RestartAsync(string deviceIp);

        Task<Pulgin.startResp> StartAsync(string deviceIp, string debname);

        Task<Pulgin.stopResp> StopAsync(string deviceIp, string debname);

        Task<Pulgin.enableResp> EnableAsync(string deviceIp, string debname);

        Task<Pulgin.disableResp> DisableAsync(string deviceIp, string debname);

        Task<Pulgin.flushResp> FlushAsync(string deviceIp);

        Task<Pulgin.statusResp> StatusAsync(string deviceIp, string guid, CancellationToken cancellationToken);

        /// <summary>Copies a local file into the device's package folder; progress in percent.</summary>
        Task<bool> TransferAsync(string deviceIp, string localpath, Action<double> callback, CancellationToken cancellationToken);
    }
}
