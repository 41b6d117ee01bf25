/*
 * Talks to a device's package service through the remote-call provider to list, install,
 * uninstall, restart, start, stop, enable, disable, refresh and poll packages, and uploads package
 * files with the file-transfer service. Every request method follows the same steps. It builds a
 * message tagged with a Uuid, sends it to the device IP on the fixed Port with its own operation
 * code, then checks the reply's ErrCode and echoed Uuid before handing it back. GetComponentsAsync
 * turns the device's package list into ComponentModel rows with localized labels, brushes and
 * visibility flags. TransferAsync uploads into destpath, the same directory InstallAsync names in
 * its request, so an upload normally comes before an install.
 */
using Newtonsoft.Json.Linq;
using Pulgin;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Repositories.Device;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc.Provider;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Commons;
using Melmenex.Ide.DeviceManager.Core.Properties;
using Melmenex.Ide.DeviceManager.RteCore.Component.Models;
using Melmenex.Ide.DeviceManager.RteCore.Enums;
using Melmenex.Ide.DeviceManager.RteCore.Models;
using Melmenex.Ide.DeviceManager.RteCore.Properties;
using Melmenex.Ide.DeviceManager.RteCore.Services.Rpc;
using Melmenex.Ide.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi;
using Melmenex.Ide.DeviceManager.RteCore.Component.Services;
using Melmenex.Ide.DeviceManager.RteCore.Models.AdiModels;
using Melmenex.Ide.DeviceManager.RteCore.Service.Rpc;
using Melmenex.Ide.DeviceManager.RteCore.ViewModels;
using Melmenex.Ide.Utilities.Security;
using melmenex.acpsharp.acp;
using System.Reflection.Emit;
using static Google.Protobuf.Reflection.DescriptorProto.Types;

namespace Melmenex.Ide.DeviceManager.RteCore.Component.Services
{
    /// <summary>
    /// Holds no state between calls beyond the two injected services, so one instance can serve
    /// several devices, each chosen by the deviceIp argument.
    /// </summary>
    public class ComponentManagementService : IComponentManagementService,IAdiService
    {
        /// <summary>
        /// Device port shared by every request in this class; changing it moves all ten operations
        /// at once.
        /// </summary>
        private const ushort Port = 0x0302;
        /// <summary>
        /// Remote directory used twice: as the upload target in TransferAsync2 and as the Path of
        /// the install request, which ties those two steps together.
        /// </summary>
        private const string destpath = "/opt/plugin/deb";

        /// <summary>
        /// Every device operation here goes through its Request method with the same leading
        /// arguments, differing only in the operation code (20001 to 20010) and, for StatusAsync,
        /// the final argument.
        /// </summary>
        private readonly IRemoteCallProvider _remoteCallProvider;
        private readonly IFileTransferService _fileTransferService;

        /// <summary>
        /// Both dependencies are stored as given without checks, so a null service only fails when
        /// a method first uses it.
        /// </summary>
        public ComponentManagementService(
            IRemoteCallProvider remoteCallProvider,
            IFileTransferService fileTransferService)
        {
            _remoteCallProvider = remoteCallProvider;
            _fileTransferService = fileTransferService;
        }

        /// <summary>
        /// Returns one ComponentModel per entry in the reply's Info list, or an empty array when
        /// that list is empty. It returns null on a missing reply, an ErrCode other than 1, a
        /// mismatched Uuid or any exception, so callers cannot tell those failures apart.
        /// </summary>
        public async Task<ComponentModel[]> GetComponentsAsync(string deviceIp)
        {
            try
            {
                // 创建部件管理 组件列表的列表
                List<ComponentModel> componentModels = new List<ComponentModel>();
                // A fresh Guid per call lets the reply be matched to this request through the
                // echoed Uuid checked below.
                var uuid = Guid.NewGuid();

                // 创建TCP模块需要请求的数据
                var query_request = new queryReq {Uuid=uuid.ToString()};

                var query_response = await _remoteCallProvider.Request<queryReq, queryResp>(
                        deviceIp,
                        Port,
                        210000,
                        20003,
                        query_request,
                        2000,
                        5000);
                // Unlike the command methods, a failing query is reported as null rather than by
                // returning the reply with its ErrCode.
                if (query_response == null || query_response?.ErrCode != 1)
                {
                    return null;
                }

                // A reply carrying a different Uuid answers some other request and is discarded.
                if (query_response.Uuid != uuid.ToString()) return null;

                // nowDate only serves as the out variable of DateTime.TryParse below; an
                // InstallTime that does not parse falls back to the current time, read again at
                // that moment.
                var nowDate = DateTime.Now;

                //TCP模块需要执行的操作
                   foreach (var info in query_response.Info)
                    {
                        // Labels come from two device codes. EdStatus 3 or 0 counts as running,
                        // and CmpShowStatus then offers Stop; only 3 counts as enabled. SsStatus 1
                        // gives the Running1 and Disabled1 texts. Brushes switch on the same
                        // codes: ColorE and ColorB on EdStatus 4 with SsStatus not 1, or on
                        // SsStatus 2; ColorS and ColorG on SsStatus 2; ColorQ and ColorJ on
                        // EdStatus 3. An empty Product becomes "other", and only PackType "lib"
                        // clears DisableStatus. Example: EdStatus 4 with SsStatus 0 gives Stop,
                        // Stop1, Disabled, and Start offered.
                        componentModels.Add(new ComponentModel()
                        {
                            PacketType = info.Package,
                            Type = info.PackType,
                            ProductName = string.IsNullOrEmpty(info.Product) ? "other" : info.Product,
                            PluginName = info.Name,
                            Version = info.Version,
                            InitiateMode = info.Version,
                            InstallTime = DateTime.TryParse(info.InstallTime, out nowDate) ? nowDate : DateTime.Now,
                            CmpRunningStatus = info.EdStatus == 3 || info.EdStatus == 0 ? LanguageManager.Instance["Running"] : LanguageManager.Instance["Stop"],
                            SerRunningStatus = info.SsStatus == 1 ? LanguageManager.Instance["Running1"] : LanguageManager.Instance["Stop1"],
                            SerStartStatus = info.EdStatus == 3 ? LanguageManager.Instance["Enabled"] : LanguageManager.Instance["Disabled"],
                            CmpShowStatus = info.EdStatus == 3 || info.EdStatus == 0 ? LanguageManager.Instance["Stop"] : LanguageManager.Instance["Start"],
                            SerShowStatus = info.SsStatus == 1 ? LanguageManager.Instance["Disabled1"] : LanguageManager.Instance["Enabled1"],
                            SerShowstartStatus = info.EdStatus == 3 ? LanguageManager.Instance["Stop"] : LanguageManager.Instance["Start"],
                            DisableStatus = info.PackType == "lib" ? false : true,
                            Copyright = "Melmenex@ Automation",
                            DebName = info.DebName,
                            Size = ConvertBytesToReadableSize(info.Size),
                            Desc = info.Dec,
                            ColorE = (info.EdStatus == 4 && info.SsStatus != 1) || info.SsStatus == 2 ? new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)) : new SolidColorBrush(Color.FromArgb(255, 16, 124, 16)),
                            ColorS = info.SsStatus == 2 ? new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)) : new SolidColorBrush(Color.FromArgb(255, 16, 124, 16)),
                            ColorB = (info.EdStatus == 4 && info.SsStatus != 1) || info.SsStatus == 2 ? new SolidColorBrush(Color.FromArgb(255, 15, 108, 189)) : new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)),
                            ColorG = info.SsStatus == 2 ? new SolidColorBrush(Color.FromArgb(255, 15, 108, 189)) : new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)),
                            ColorQ = info.EdStatus == 3 ? new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)) : new SolidColorBrush(Color.FromArgb(255, 15, 108, 189)),
                            ColorJ = info.EdStatus == 3 ? new SolidColorBrush(Color.FromArgb(255, 16, 124, 16)) : new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)),
                            ServiceVisibility = GetSerVisbilityStatus(info.SsStatus),
                            CmpVisibility=GetCmpVisbilityStatus(info.SsStatus),
                        });
                    }
                // The array keeps the order in which the device listed its packages.
                return componentModels.ToArray();
            }
            catch (Exception ex)
            {
                // Any exception from the request or the mapping is written to the debug output and
                // turned into null.
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 安装部件
        /// </summary>
        public async Task<installResp> InstallAsync(string deviceIp, ComponentModel component)
        {
            // Asks the device to install component.DebName from destpath. A reply whose ErrCode is
            // not 1 is returned as is, so callers can read the failing code. Null means no reply,
            // an unmatched Uuid or an exception.
            try
            {
                var uuid = Guid.NewGuid();

                // 创建TCP模块需要请求的数据
                var install_request = new installReq { 
                    Uuid= uuid.ToString() ,
                    DebName = component.DebName,
                    Path = destpath,
                };


                var install_response = await _remoteCallProvider.Request<installReq, installResp>(
                        deviceIp,
                        Port,
                        210000,
                        20001,
                        install_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (install_response == null || install_response?.ErrCode != 1)
                {
                    // install_response may itself be null here, in which case null goes back to
                    // the caller.
                    return install_response;
                }

                // The Uuid is only compared after ErrCode is 1, so a failing reply is returned
                // even when its Uuid does not match.
                if (install_response.Uuid != uuid.ToString())
                {
                    return null;
                }
                return install_response;
            }
            catch (Exception ex)
            {
                // Exceptions become null, the same value used for a missing or unmatched reply.
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 卸载部件
        /// </summary>
        public async Task<uninstallResp> UninstallAsync(string deviceIp, string componentName)
        {
            // Same pattern as InstallAsync, but componentName is sent as DebName with no path,
            // since the device only needs to know which package to remove.
            try
            {
                var uuid = Guid.NewGuid();
                // 创建TCP模块需要请求的数据
                var uninstall_request = new uninstallReq { 
                    Uuid= uuid.ToString() ,
                    DebName = componentName,
                };

                var uninstall_response = await _remoteCallProvider.Request<uninstallReq, uninstallResp>(
                        deviceIp,
                        Port,
                        210000,
                        20002,
                        uninstall_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (uninstall_response == null || uninstall_response?.ErrCode != 1)
                {
                    // A failing reply is passed back unchanged so the caller can show its ErrCode.
                    return uninstall_response;
                }

                if (uninstall_response?.Uuid != uuid.ToString())
                {
                    return null;
                }

                return uninstall_response;

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 重启服务
        /// </summary>
        public async Task<restartResp> RestartAsync(string deviceIp)
        {
            // The restart request carries only the Uuid and names no package; ErrCode and Uuid are
            // handled as in InstallAsync.
            try
            {
                var uuid = Guid.NewGuid();
                // 创建TCP模块需要请求的数据
                var restart_request = new restartReq { Uuid= uuid.ToString() };

                var restart_response = await _remoteCallProvider.Request<restartReq, restartResp>(
                        deviceIp,
                        Port,
                        210000,
                        20004,
                        restart_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (restart_response == null || restart_response?.ErrCode != 1)
                {
                    return restart_response;
                }

                // Reached only with ErrCode 1; a reply for another Uuid is treated as no answer.
                if (restart_response?.Uuid != uuid.ToString())
                {
                    return null;
                }

                return restart_response;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 部件启动
        /// </summary>
        public async Task<startResp> StartAsync(string deviceIp, string debname)
        {
            // Starts the package named by debname. A reply with ErrCode other than 1 is returned
            // for the caller to inspect, and null covers no reply, a Uuid mismatch or an
            // exception.
            try
            {
                var uuid = Guid.NewGuid();
                // 创建TCP模块需要请求的数据
                var start_request = new startReq { 
                    Uuid=uuid.ToString(),
                    DebName =debname 
                };

                var start_response = await _remoteCallProvider.Request<startReq, startResp>(
                        deviceIp,
                        Port,
                        210000,
                        20006,
                        start_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (start_response == null || start_response?.ErrCode != 1)
                {
                    return start_response;
                }

                // A successful reply is only trusted if it echoes this call's Uuid.
                if (start_response?.Uuid != uuid.ToString())
                {
                    return null;
                }

                return start_response;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 部件停止
        /// </summary>
        public async Task<stopResp> StopAsync(string deviceIp,string debname)
        {
            // Stops the package named by debname, with the same result rules as StartAsync.
            try
            {
                var uuid = Guid.NewGuid();
                // 创建TCP模块需要请求的数据
                var stop_request = new stopReq {
                    Uuid=uuid.ToString(),
                    DebName=debname
                };

                var stop_response = await _remoteCallProvider.Request<stopReq, stopResp>(
                        deviceIp,
                        Port,
                        210000,
                        20007,
                        stop_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (stop_response == null || stop_response?.ErrCode != 1)
                {
                    return stop_response;
                }

                if (stop_response?.Uuid != uuid.ToString())
                {
                    return null;
                }

                return stop_response;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 启用
        /// </summary>
        public async Task<enableResp> EnableAsync(string deviceIp, string debname)
        {
            // Sends debname with operation code 20008. A non-1 ErrCode comes back in the reply,
            // and a mismatched Uuid or an exception yields null.
            try
            {
                var uuid = Guid.NewGuid();
                // 创建TCP模块需要请求的数据
                var enable_request = new enableReq 
                {
                    Uuid = uuid.ToString(),
                    DebName = debname,
                };

                var enable_response = await _remoteCallProvider.Request<enableReq, enableResp>(
                        deviceIp,
                        Port,
                        210000,
                        20008,
                        enable_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (enable_response == null || enable_response?.ErrCode != 1)
                {
                    return enable_response;
                }

                if (enable_response?.Uuid != uuid.ToString())
                {
                    return null;
                }

                return enable_response;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 禁用
        /// </summary>
        public async Task<disableResp> DisableAsync(string deviceIp, string debname)
        {
            // Mirror of EnableAsync with operation code 20009; only the request type and code
            // differ.
            try
            {
                var uuid = Guid.NewGuid();
                // 创建TCP模块需要请求的数据
                var disable_request = new disableReq 
                {
                    Uuid= uuid.ToString(),
                    DebName=debname
                };

                var disable_response = await _remoteCallProvider.Request<disableReq, disableResp>(
                        deviceIp,
                        Port,
                        210000,
                        20009,
                        disable_request,
                        2000,
                        5000);

                //TCP模块需要执行的操作
                if (disable_response == null || disable_response?.ErrCode != 1)
                {
                    return disable_response;
                }

                if (disable_response?.Uuid != uuid.ToString())
                {
                    return null;
                }

                return disable_response;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 刷新部件
        /// </summary>
        public async Task<flushResp> FlushAsync( string deviceIp)
        {
            // Unlike the other commands, this method has no try/catch, so an exception from
            // Request reaches the caller instead of becoming null.
            var uuid = Guid.NewGuid();
            // 创建TCP模块需要请求的数据
            var flush_request = new flushReq 
            {
                Uuid = uuid.ToString()
            };

            var flush_response = await _remoteCallProvider.Request<flushReq, flushResp>(
                    deviceIp,
                    Port,
                    210000,
                    20010,
                    flush_request,
                    2000,
                    5000);

            //TCP模块需要执行的操作
            if (flush_response == null || flush_response?.ErrCode != 1)
            {
                return flush_response;
            }

            // The Uuid check runs only after ErrCode is 1, as in the other commands.
            if (flush_response?.Uuid != uuid.ToString())
            {
                return null;
            }

            return flush_response;
        }

        /// <summary>
        /// 查询部件是否禁用
        /// </summary>
        public async Task<statusResp> StatusAsync(
            string deviceIp,
            string guid, CancellationToken cancellationToken)
        {
            // Polls using the caller's guid as Uuid, reusing one request object every round, and
            // never compares the reply's Uuid.
            try
            {
                var statust_request = new statustReq { Uuid = guid };

                // The loop only repeats while ErrCode is 9. A null reply or any other code, 1
                // included, ends it and is returned.
                while (true)
                {
                    //取消状态
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // Cancellation is checked once per round, before each request, so a cancel
                        // during a request or the delay takes effect on the next round.
                        return null;
                    }
                    // The final argument is 50000 here, against 5000 in every other call in this
                    // class.
                    var statust_response = await _remoteCallProvider.Request<statustReq, statusResp>(
                           deviceIp,
                           Port,
                           210000,
                           20005,
                           statust_request,
                           2000,
                           50000);

                    if (statust_response == null || statust_response?.ErrCode == 1 || statust_response?.ErrCode != 9)
                    {
                        return statust_response;
                    }
                    // Waits three seconds between polls. The delay does not take the token, so a
                    // cancel can wait up to that long plus one request.
                    await Task.Delay(3000);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Public entry that forwards to TransferAsync2; the result is true only when the transfer
        /// service reports Succeeded.
        /// </summary>
        public async Task<bool> TransferAsync(
            string deviceIp,
            string localpath,
            Action<double> callback,
            CancellationToken cancellationToken)
        {
            bool success =await TransferAsync2(deviceIp, localpath, callback, cancellationToken);
            return success;
        }

        /// <summary>
        /// The work runs inside Task.Run because it blocks in a sleep loop while progress callbacks
        /// are marshalled to the UI dispatcher. If that wait ran on the UI thread, Invoke calls
        /// from other threads could not get through.
        /// </summary>
        private async Task<bool> TransferAsync2(
            string deviceIp,
            string localpath,
            Action<double> callback,
            CancellationToken cancellationToken = default)
        {
            var success = await Task.Run<bool>(() =>
            {
                try
                {

                    // These two locals are shared between the callback, which runs on the
                    // dispatcher, and the wait loop below, which runs on this pool thread.
                    bool isFinished = false;
                    bool success = false;
                    // Uploads localpath into destpath. A false result returns at once without
                    // entering the wait loop.
                    var result = _fileTransferService.Transfer<FileTransferEventArgs>(deviceIp, localpath, destpath, e =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            //取消状态
                            if (cancellationToken.IsCancellationRequested)
                            {
                                // Interrupt asks the transfer to stop, and the wait then ends with
                                // false even if part of the file was sent.
                                e.Interrupt = true;
                                success = false;
                                isFinished = true;
                                return;
                            }
                            // None and any unlisted status change nothing, so the wait continues.
                            switch (e.Status)
                            {
                                case FileTransferStatus.None:
                                    return;
                                case FileTransferStatus.Transfering:
                                    // Progress is scaled by 100 before reaching the callback, so
                                    // 0.42 is reported as 42.
                                    callback((double)(e.Progress * 100));
                                    break;
                                case FileTransferStatus.Succeeded:
                                    success = true;
                                    isFinished = true;
                                    break;
                                case FileTransferStatus.Failed:
                                    success = false;
                                    isFinished = true;
                                    break;
                                default: return;
                            }
                        });
                    });

                    if (!result)
                    {
                        return false;
                    }

                    // Checks every 500 ms; the loop ends only once the callback has seen a cancel,
                    // Succeeded or Failed.
                    while (!isFinished)
                    {
                        System.Threading.Thread.Sleep(500);
                    }

                    return success;

                }
                catch (Exception ex)
                {
                    // An exception from Transfer or the wait is logged and reported as a failed
                    // transfer.
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                    return false;
                }
            });

            return success;
        }


        /// <summary>
        /// Maps SsStatus 1 to 4 to Visible and every other value, 0 included, to Collapsed.
        /// GetCmpVisbilityStatus is its exact inverse, so for any SsStatus exactly one of
        /// ServiceVisibility and CmpVisibility is Visible.
        /// </summary>
        private static Visibility GetSerVisbilityStatus(uint value)
        {
            switch (value)
            {
                case 1:
                    return Visibility.Visible;
                case 2:
                    return Visibility.Visible;
                case 3:
                    return Visibility.Visible;
                case 4:
                    return Visibility.Visible;
                default:
                    return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Inverse of GetSerVisbilityStatus: SsStatus 3 gives Collapsed here and Visible there,
        /// while SsStatus 0 gives Visible here.
        /// </summary>
        private static Visibility GetCmpVisbilityStatus(uint value)
        {
            switch (value)
            {
                case 1:
                    return Visibility.Collapsed;
                case 2:
                    return Visibility.Collapsed;
                case 3:
                    return Visibility.Collapsed;
                case 4:
                    return Visibility.Collapsed;
                default:
                    return Visibility.Visible;
            }
        }
        private static string GetAuthorizationStatus(bool value) => value ? LanguageManager.Instance["BeAuthorized"] : LanguageManager.Instance["Unauthorized"];
        /// <summary>
        /// Uses 1024-based steps and two decimals in the current culture: 1023 gives "1023 Bytes",
        /// 1536 gives "1.50 KB", and 5,000,000,000 gives "4.66 GB". Anything at or above 1024³
        /// stays in GB however large, and that product still fits in an int, so the comparison
        /// cannot overflow.
        /// </summary>
        public static string ConvertBytesToReadableSize(ulong bytes)
        {
            if (bytes < 1024)
                return $"{bytes} Bytes";
            else if (bytes < 1024 * 1024)
                return $"{(double)bytes / 1024:F2} KB";
            else if (bytes < 1024 * 1024 * 1024)
                return $"{(double)bytes / (1024 * 1024):F2} MB";
            else
                return $"{(double)bytes / (1024 * 1024 * 1024):F2} GB";
        }
    }
}
