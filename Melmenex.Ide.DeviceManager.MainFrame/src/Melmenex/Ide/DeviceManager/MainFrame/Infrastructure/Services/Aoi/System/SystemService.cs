/*
 * Sends system control and real-time service requests to a device over one remote-call port, and
 * turns each raw output into the caller-facing result types. The four control methods share
 * SystemCtrlAsync, which judges success only by the call error. Restarting the service passes on
 * the device's own success flag and message. The status query chains two searches through
 * SearchRteServiceAsync and merges them. Every call names a function group and an offset inside
 * it, both converted from enums to unsigned ids, and passes 1000 for the last two arguments.
 */
using System;
using System.Threading.Tasks;
using Protos.IdGroups;
using Protos.OS.MetaOS;
using Protos.OS.System;
using Protos.Offset;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System
{
    /// <summary>
    /// 系统服务：系统控制（关机、重启、睡眠、休眠）和实时服务的管理与查询，都在端口505上
    /// </summary>
    class SystemService : ISystemService
    {
        private const ushort PortAoi = 505;

        /// <summary>
        /// 实时服务名
        /// </summary>
        private const string RteServiceName = "melmenexrte";

        /// <summary>
        /// Carries every request; this class keeps no other state.
        /// </summary>
        private readonly IRemoteCallProvider _remoteCallProvider;

        public SystemService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }

        public Task<RemoteCallResult<SystemManagerResult>> ShutdownAsync(string deviceIp) => SystemCtrlAsync(deviceIp, SystemControlType.Shutdown);

        public Task<RemoteCallResult<SystemManagerResult>> RebootAsync(string deviceIp) => SystemCtrlAsync(deviceIp, SystemControlType.Reboot);

        public Task<RemoteCallResult<SystemManagerResult>> SleepAsync(string deviceIp) => SystemCtrlAsync(deviceIp, SystemControlType.Sleep);

        public Task<RemoteCallResult<SystemManagerResult>> HibernateAsync(string deviceIp) => SystemCtrlAsync(deviceIp, SystemControlType.Hibernate);

        /// <summary>
        /// The device answers before it goes down; a control it refuses comes back as Error.
        /// </summary>
        private async Task<RemoteCallResult<SystemManagerResult>> SystemCtrlAsync(string deviceIp, SystemControlType ctrlType)
        {
            // SystemCtrlOutput is never read; only whether the call returned an error matters.
            var result = await _remoteCallProvider.CallAsync<SystemCtrlInput, SystemCtrlOutput>(deviceIp, PortAoi,
                Convert.ToUInt32(FunctionCollention.SystemOperate), Convert.ToUInt32(SystemOperateOffset.SystemCtrl),
                new SystemCtrlInput { CtrlType = ctrlType }, 1000, 1000);
            return new RemoteCallResult<SystemManagerResult>
            {
                Error = result.Error,
                Response = result.Error == null ? new SystemManagerResult { IsSuccess = true } : null
            };
        }

        public async Task<RemoteCallResult<SystemManagerResult>> RebootRteServiceAsync(string deviceIp)
        {
            var result = await _remoteCallProvider.CallAsync<SystemServiceManagerInput, SystemServiceManagerOutput>(deviceIp, PortAoi,
                Convert.ToUInt32(FunctionCollention.SystemService), Convert.ToUInt32(SystemServiceOffset.SystemServiceManager),
                new SystemServiceManagerInput { ServiceName = RteServiceName, Type = ServiceManagerType.Restart }, 1000, 1000);
            var response = result.Response;
            // The device's IsSuccess and Message are passed through, so a call without error can
            // still report failure. With no response, Response stays null beside the error.
            return new RemoteCallResult<SystemManagerResult>
            {
                Error = result.Error,
                Response = response == null ? null : new SystemManagerResult { IsSuccess = response.IsSuccess, Message = response.Message }
            };
        }

        /// <summary>
        /// Two queries: whether the service exists, then (only if it does) whether it runs.
        /// </summary>
        public async Task<RemoteCallResult<SystemSearchResult>> GetRteServiceStatusAsync(string deviceIp)
        {
            var exist = await SearchRteServiceAsync(deviceIp, ServiceSearchType.IsExist);
            // Only a service confirmed to exist gets the second query. On an error or a missing
            // service, exist is reused as running and no second call is made.
            var running = exist.Response?.Result == true ? await SearchRteServiceAsync(deviceIp, ServiceSearchType.IsRunning) : exist;
            var response = running.Response;
            // A non-null response implies exist.Response is non-null, so the dereferences below
            // hold. Trace: exists true and running false gives IsExist true and IsRunning false.
            // Exists false gives IsExist false and IsRunning false, with exist's flag and message
            // used for both.
            return new RemoteCallResult<SystemSearchResult>
            {
                Error = running.Error,
                Response = response == null ? null : new SystemSearchResult
                {
                    IsSuccess = exist.Response.IsSuccess && response.IsSuccess,
                    Message = response.Message,
                    IsExist = exist.Response.Result,
                    IsRunning = exist.Response.Result && response.Result
                }
            };
        }

        /// <summary>
        /// The two status queries differ only in the search type.
        /// </summary>
        private Task<RemoteCallResult<SystemServiceSearchOutput>> SearchRteServiceAsync(string deviceIp, ServiceSearchType type)
        {
            return _remoteCallProvider.CallAsync<SystemServiceSearchInput, SystemServiceSearchOutput>(deviceIp, PortAoi,
                Convert.ToUInt32(FunctionCollention.SystemService), Convert.ToUInt32(SystemServiceOffset.SystemServiceSearch),
                new SystemServiceSearchInput { ServiceName = RteServiceName, Type = type }, 1000, 1000);
        }
    }
}
