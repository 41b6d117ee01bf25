/*
 * Wraps the remote calls that read a device's CPU information, query and set which cores are
 * isolated, reboot the device and read why it waits to restart. Each call names the device by IP
 * and passes a port, a group id and an offset from ComId to the shared remote call provider.
 * GetCpuInfoAsync, GetCpuIsolationAsync and SetCpuIsolationAsync show a message box and return
 * null or false when a call fails. ExecuteRebootAsync and GetWaitRestartAsync return the response
 * as is, without checking the error. SetCpuIsolationAsync relies on GetWaitRestartAsync and polls
 * it until the device reports the pending restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CpuIsolation;
using Protos.Action;
using Protos.Errors;
using Protos.OS;
using Protos.OS.AdiSystem;
using Protos.OS.CPU;
using Protos.OS.MetaOS;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Models;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.TargetCore.Communication;
using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services
{
    ///<inheritdoc cref="ICpuCoreDistributionService"/>
    public class CpuCoreDistributionService : ICpuCoreDistributionService
    {
        /// <summary>
        /// Every call here uses PortAdi except ExecuteRebootAsync, which is the only one that uses
        /// PortAoi.
        /// </summary>
        private const UInt16 PortAdi = 504;
        private const UInt16 PortAoi = 505;
        private readonly IRemoteCallProvider _remoteCallProvider;

        /// <summary>
        /// 在初始化 <see cref="CpuCoreDistributionService"/> 类的新实例。
        /// </summary>
        /// <param name="remoteCallProvider">已经注册的远程调用</param>
        public CpuCoreDistributionService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }

        ///<inheritdoc cref="ICpuCoreDistributionService.GetCpuInfoAsync"/>
        public async Task<GetCpuInfoOutput> GetCpuInfoAsync(string deviceIp)
        {
            // No request body is sent; this overload takes only the response type.
            var result =
                await _remoteCallProvider.CallAsync<GetCpuInfoOutput>(deviceIp, PortAdi,
                    (uint)ComId.IdGrpoups.Cpu,
                    (uint)ComId.CpuOffsets.GetCpuInfo, 1000, 5000);
            // The transport error is checked before Response is read; the message shown is "ACP
            // Error : " followed by the error.
            if (result.Error != null)
            {
                ShowError("ACP Error : " + result.Error);
                return null;
            }

            return result.Response;
        }

        ///<inheritdoc cref="ICpuCoreDistributionService.GetCpuIsolationAsync"/>
        public async Task<CpuCoreIsolationResponse> GetCpuIsolationAsync(string deviceIp)
        {
            var request = new CpuCoreIsolationRequest()
            {
                Action = ActionType.TypeQuery,
            };
            // A query action: the same isolation offset is used for reading and for setting, and
            // only the Action field tells them apart.
            var callResult = await _remoteCallProvider.CallAsync<CpuCoreIsolationRequest, CpuCoreIsolationResponse>(deviceIp, PortAdi, 
                (uint)ComId.IdGrpoups.Cpu, 
                (uint)ComId.CpuOffsets.CpuIsolation,request,1000,5000);
            if (callResult.Error != null)
            {
                ShowError("ACP Error : " + callResult.Error);
                return null;
            }
            // A reply can arrive yet carry a device-side error code; that code is mapped to a
            // localized text by ErrorHelper.
            if (callResult.Response.ErrorCode != Errors.ErrOk)
            {
                ShowError(ErrorHelper.GetErrorMessage(callResult.Response.ErrorCode));
                return null;
            }
            return callResult.Response;
        }
        ///<inheritdoc cref="ICpuCoreDistributionService.SetCpuIsolationAsync"/>
        public async Task<bool> SetCpuIsolationAsync(string deviceIp,IEnumerable<CpuCoreInfo> realTimeDomainInfos, IEnumerable<CpuCoreInfo> nonRealTimeDomainInfos, CancellationToken cancellationToken)
        {
            // Only each core's Number is sent, in the order the sequences are enumerated;
            // IsAvailable is not part of the request.
            var request = new CpuCoreIsolationRequest()
            {
                Action = ActionType.TypeSet,
            };
            foreach (var information in realTimeDomainInfos)
            {
                request.IsolateCpus.Add(information.Number);
            }
            foreach (var information in nonRealTimeDomainInfos)
            {
                request.NonIsolateCpus.Add(information.Number);
            }
            // This set call passes larger numbers to CallAsync than the query calls do (2000 and
            // 10000 instead of 1000 and 5000).
            var callResult = await _remoteCallProvider.CallAsync<CpuCoreIsolationRequest, CpuCoreIsolationResponse>(deviceIp, PortAdi, 
                (uint)ComId.IdGrpoups.Cpu, 
                (uint)ComId.CpuOffsets.CpuIsolation,request,2000,10000);
            if (callResult.Error != null)
            {
                ShowError("ACP Error : " + callResult.Error);
                return false;
            }
            if (callResult.Response.ErrorCode != Errors.ErrOk)
            {
                ShowError(ErrorHelper.GetErrorMessage(callResult.Response.ErrorCode));
                return false;
            }
            // Setting only succeeds once the device lists CpuIsolate among its restart reasons. A
            // null result from a failed poll counts as not ready yet. The token is checked only at
            // the top of the loop, and Task.Delay is not given the token, so cancellation is seen
            // up to one delay plus one call later, and the method then returns false.
            while (!cancellationToken.IsCancellationRequested)
            {
                var restartResult = await GetWaitRestartAsync(deviceIp);
                if (restartResult?.RestartTypeList.Contains(RestartType.CpuIsolate) ?? false)
                {
                    return true;
                }
                await Task.Delay(1000);
            }
            return false;
        }
        ///<inheritdoc cref="ICpuCoreDistributionService.ExecuteRebootAsync"/>
        public async Task<SystemCtrlOutput?> ExecuteRebootAsync(string deviceIp)
        {
            // The reboot reply is returned without an error check; the view model awaits it and
            // ignores the value.
            var systemCtrlInput = new SystemCtrlInput { CtrlType = SystemControlType.Reboot };
            var resultDataRead = await _remoteCallProvider.CallAsync<SystemCtrlInput, SystemCtrlOutput>(deviceIp,
            PortAoi,
            (uint)ComId.IdGrpoups.SystemOperate,
            (uint)ComId.SystemOffsets.SystemCtrlInput, systemCtrlInput, 2000, 5000);
            return resultDataRead.Response;
        }

        ///<inheritdoc cref="ICpuCoreDistributionService.GetWaitRestartAsync"/>
        public async Task<GetWaitRestartOutput?> GetWaitRestartAsync(string deviceIp)
        {
            // No error check here: callers get Response directly. In the polling loop, a null
            // result simply leads to another try.
            var resultDataRead = await _remoteCallProvider.CallAsync<GetWaitRestartOutput>(deviceIp, PortAdi,
                                    (uint)ComId.IdGrpoups.SystemInfo,
                                    (uint)ComId.SystemOffsets.GetWaitRestart, 2000, 5000);
            return resultDataRead.Response;
        }

        /// <summary>
        /// Kept out of the async methods, so that they load WPF (the message box) only on an error.
        /// </summary>
        private static void ShowError(string message)
        {
            // The dialog title falls back to "MetaFacture" when there is no current application or
            // main window.
            MessageBox.Show(message, Application.Current?.MainWindow?.Title??"MetaFacture", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
