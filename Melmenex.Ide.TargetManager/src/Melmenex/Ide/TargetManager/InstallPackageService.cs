/*
 * Sends install, restart and status requests to a device through the remote call provider, all on
 * one port and one function group. Install and restart each tag their request with a new GUID and
 * accept the reply only when it echoes that GUID, returning the GUID string as T. GetStatusAsync
 * takes such a GUID and polls the device every three seconds until the reported code is anything
 * other than 9, or until the call fails or is cancelled. Transport errors are passed on in Error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.TargetManager
{
    internal class InstallPackageService : IInstallPackageService
    {
        /// <summary>
        /// All three calls in this class target this single device port.
        /// </summary>
        private const ushort Port = 770;
        private readonly IRemoteCallProvider _remoteCallProvider;

        public InstallPackageService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }

        /// <summary>
        /// Response is the echoed Uuid cast through object to T, so the cast succeeds only when T
        /// is string or a type a string is assignable to. A missing reply, or a Uuid that differs
        /// from the one sent (case ignored), leaves Response default while Error is still passed
        /// on.
        /// </summary>
        public async Task<RemoteCallResult<T>> InstallAsync<T>(string deviceIp, string fileName, string destPath)
        {
            // A fresh GUID per call lets the reply be matched to this request.
            var uuid = Guid.NewGuid();
            var result = await _remoteCallProvider.CallAsync<Protos.OS.Device.installReq, Protos.OS.Device.installResp>(deviceIp, Port, Convert.ToUInt32(Protos.IdGroups.FunctionCollention.Device), Convert.ToUInt32(Protos.Offset.DeviceOffset.InstallReq), new Protos.OS.Device.installReq { Uuid = uuid.ToString(), DebName = fileName, Path = destPath }, 1000, 5000);
            return new RemoteCallResult<T>()
            {
                Error = result.Error,
                Response = result.Response == null || !string.Equals(result.Response.Uuid, uuid.ToString(), StringComparison.OrdinalIgnoreCase) ? default : (T)(object)result.Response.Uuid
            };
        }

        /// <summary>
        /// Same matching and casting rules as InstallAsync, with its own timing arguments.
        /// </summary>
        public async Task<RemoteCallResult<T>> RestartAsync<T>(string deviceIp)
        {
            var uuid = Guid.NewGuid();
            var result = await _remoteCallProvider.CallAsync<Protos.OS.Device.restartReq, Protos.OS.Device.restartResp>(deviceIp, Port, Convert.ToUInt32(Protos.IdGroups.FunctionCollention.Device), Convert.ToUInt32(Protos.Offset.DeviceOffset.RestartReq), new Protos.OS.Device.restartReq { Uuid = uuid.ToString() }, 2000, 5000);
            return new RemoteCallResult<T>()
            {
                Error = result.Error,
                Response = result.Response == null || !string.Equals(result.Response.Uuid, uuid.ToString(), StringComparison.OrdinalIgnoreCase) ? default : (T)(object)result.Response.Uuid
            };
        }

        /// <summary>
        /// Cancellation is checked only before each request, and a cancelled poll returns null
        /// rather than a result or an exception.
        /// </summary>
        public async Task<RemoteCallResult<T>> GetStatusAsync<T>(string deviceIp, string guid, CancellationToken cancellationToken = default)
        {
            while(true)
            {
                if (cancellationToken.IsCancellationRequested)
                    return null;
                var result = await _remoteCallProvider.CallAsync<Protos.OS.Device.statustReq, Protos.OS.Device.statusResp>(deviceIp, Port, Convert.ToUInt32(Protos.IdGroups.FunctionCollention.Device), Convert.ToUInt32(Protos.Offset.DeviceOffset.RestartResponse), new Protos.OS.Device.statustReq { Uuid = guid }, 2000, 5000);
                // A missing response ends polling at once, carrying only the transport error.
                if (result.Response == null)
                {
                    return new RemoteCallResult<T>()
                    {
                        Error = result.Error
                    };
                }
                else if (result.Response.ErrCode == 1 || result.Response.ErrCode != 9)
                {
                    // Any code other than 9 reaches this branch, so polling continues only while
                    // the device reports 9. For example, code 0 or 1 returns at once. ErrCode is
                    // boxed and then unboxed to T, so T must match its exact type.
                    return new RemoteCallResult<T>()
                    {
                        Response = (T)(object)result.Response.ErrCode
                    };
                }
                // Waits three seconds before the next status request.
                await Task.Delay(3 * 1000);
            }
        }
    }
}
