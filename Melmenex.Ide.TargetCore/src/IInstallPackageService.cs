/*
 * Declares asynchronous install, restart and status queries against a device addressed by IP, each
 * wrapping a caller-chosen result type in RemoteCallResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Melmenex.Ide.TargetCore
{
    public interface IInstallPackageService
    {
        Task<RemoteCallResult<T>> InstallAsync<T>(string deviceIp, string fileName, string destPath);
        Task<RemoteCallResult<T>> RestartAsync<T>(string deviceIp);
        Task<RemoteCallResult<T>> GetStatusAsync<T>(string deviceIp, string guid, CancellationToken cancellationToken = default);
    }
}
