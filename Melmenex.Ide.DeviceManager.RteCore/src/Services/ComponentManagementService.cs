/*
 * Talks to a plugin server on a remote device through IRemoteCallProvider to list, install,
 * uninstall, start, stop, enable, disable, restart and flush packages, and uploads package files
 * through IFileTransferService. Each one-shot call tags its request with a fresh GUID, sends it to
 * port 770 with its own operation code, and accepts the reply only if there is no transport error,
 * ErrCode is Success and the reply echoes the same Uuid. Every rejected reply is reported through
 * ErrorHelp.ShowMessageBox and yields null, and any exception yields null silently. TransferAsync
 * uploads into the same remote directory that InstallAsync sends as the install path, so an
 * uploaded file can then be installed by its DebName. StatusAsync polls with a caller-supplied
 * GUID until the device stops reporting Running.
 */
using Melmenex.Ide.DeviceManager.RteCore.Models;
using Melmenex.Ide.TargetCore;
using Protos.IdGroups;
using Protos.Offset;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Melmenex.Ide.DeviceManager.RteCore.Services
{
    /// <summary>
    /// Holds no mutable state beyond the two injected services, so a single instance can serve
    /// several devices, with the device chosen per call by deviceIp.
    /// </summary>
    public class ComponentManagementService : IComponentManagementService
    {
        /// <summary>
        /// Every remote call in this class, including the status poll, targets this port.
        /// </summary>
        private const ushort Port = 770;

        /// <summary>
        /// Shared by TransferAsync as the upload destination and by InstallAsync as the request
        /// Path; changing it in one place changes both, which keeps the two steps pointing at the
        /// same directory.
        /// </summary>
        private const string destpath = "/home/melmenex/opt/plugin/deb";

        /// <summary>
        /// Performs the typed request/response calls; its result exposes Error and Response, and
        /// the methods below check them in that order.
        /// </summary>
        private readonly IRemoteCallProvider _remoteCallProvider;

        /// <summary>
        /// Used only by TransferAsync2, which drives it synchronously on a pool thread.
        /// </summary>
        private readonly IFileTransferService _fileTransferService;

        /// <summary>
        /// Neither dependency is null-checked here; a null service surfaces later as an exception
        /// inside a call's try block, which turns into a null or false result.
        /// </summary>
        public ComponentManagementService(
            IRemoteCallProvider remoteCallProvider,
            IFileTransferService fileTransferService)
        {
            _remoteCallProvider = remoteCallProvider;
            _fileTransferService = fileTransferService;
        }

        /// <summary>
        /// Queries the device with operation code 20003 and maps each returned entry to a
        /// ComponentModel for display, returning null on any error rather than a partial list.
        /// </summary>
        public async Task<ComponentModel[]?> GetComponentsAsync(string deviceIp)
        {
            try
            {
                var list = new List<ComponentModel>();
                // A new GUID per request; the reply must echo it, which rejects a reply that
                // belongs to some other request.
                var uuid = Guid.NewGuid();
                Pulgin.queryReq check_req = new()
                {
                    Uuid = uuid.ToString()
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.queryReq, Pulgin.queryResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20003, check_req, 2000, 5000);
                // Transport-level failure: the error is shown and no response fields are read.
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                // A missing response and a non-Success code both land here; the message text is
                // chosen by which of the two occurred.
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                // The Uuid check comes last, so a reply with a matching Uuid but a failing ErrCode
                // is reported as a server error, not a Uuid mismatch.
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                // Serves only as the out target of DateTime.TryParse below; its starting value is
                // overwritten by every TryParse call.
                DateTime installTime = DateTime.Now;
                // An empty Info collection yields an empty array, not null. Any exception thrown
                // while mapping an entry (for example a null Product hitting .Length) is caught
                // below, so the whole result becomes null.
                foreach (Pulgin.queryRespDtat? item in resp.Info)
                {
                    // Type takes the first two characters of Product, with "co" replaced by "SF":
                    // "core-x" gives "SF", "io-mod" gives "io", and a one-character "x" stays "x".
                    // ProductName falls back to "other" only for an empty Product. An unparsable
                    // InstallTime becomes the current time. ColorE and ColorB switch together on
                    // the same condition (EdStatus 4 without SsStatus 1, or SsStatus 2), ColorS
                    // and ColorG on SsStatus 2 alone, ColorQ and ColorJ on EdStatus 3; each brush
                    // is newly created per entry.
                    list.Add(new ComponentModel
                    {
                        PacketType = item.PackType,
                        Type = item.Product.Length >= 2 ? item.Product.Substring(0, 2) == "co" ? "SF" : item.Product.Substring(0, 2) : item.Product,
                        ProductName = string.IsNullOrEmpty(item.Product) ? "other" : item.Product,
                        PluginName = item.Name,
                        Version = item.Version,
                        InitiateMode = item.Version,
                        InstallTime = DateTime.TryParse(item.InstallTime, out installTime) ? installTime : DateTime.Now,
                        EdStatus = item.EdStatus,
                        SsStatus = item.SsStatus,
                        DisableStatus = item.PackType != "lib",
                        Copyright = "Melmenex@ Automation",
                        DebName = item.DebName,
                        Size = ConvertBytesToReadableSize(item.Size),
                        Desc = item.Dec,
                        ColorE = ((item.EdStatus == 4 && item.SsStatus != 1) || item.SsStatus == 2) ? new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)) : new SolidColorBrush(Color.FromArgb(255, 16, 124, 16)),
                        ColorS = item.SsStatus == 2 ? new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)) : new SolidColorBrush(Color.FromArgb(255, 16, 124, 16)),
                        ColorB = ((item.EdStatus == 4 && item.SsStatus != 1) || item.SsStatus == 2) ? new SolidColorBrush(Color.FromArgb(255, 15, 108, 189)) : new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)),
                        ColorG = item.SsStatus == 2 ? new SolidColorBrush(Color.FromArgb(255, 15, 108, 189)) : new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)),
                        ColorQ = item.EdStatus == 3 ? new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)) : new SolidColorBrush(Color.FromArgb(255, 15, 108, 189)),
                        ColorJ = item.EdStatus == 3 ? new SolidColorBrush(Color.FromArgb(255, 16, 124, 16)) : new SolidColorBrush(Color.FromArgb(255, 232, 0, 0)),
                        ServiceVisibility = GetSerVisbilityStatus(item.SsStatus),
					    CmpVisibility = GetCmpVisbilityStatus(item.SsStatus)

				    }); ;
                }
                // Entries keep the order in which the device returned them.
                return list.ToArray();
            }
            catch (Exception)
            {
                // Swallows every exception, including ones from the mapping above, so callers only
                // see null and cannot tell a thrown error from a reported one.
                return null;
            }
        }

        /// <summary>
        /// Asks the device to install component.DebName from destpath; the file is expected to be
        /// there already, as TransferAsync places it. Only DebName is read from the component.
        /// </summary>
        public async Task<Pulgin.installResp?> InstallAsync(string deviceIp, ComponentModel component)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.installReq check_req = new()
                {
                    Uuid = uuid.ToString(),
                    DebName = component.DebName,
                    Path = destpath,
                };
                // Unlike most operations here, the code comes from DeviceOffset.InstallReq rather
                // than a literal number.
                var result = await _remoteCallProvider.CallAsync<Pulgin.installReq, Pulgin.installResp>(deviceIp, Port, (uint)FunctionCollention.Device, (uint)DeviceOffset.InstallReq, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                // Returned only after all three checks pass, so a non-null result always has
                // ErrCode Success and the request's Uuid.
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// componentName is sent as the request's DebName, so callers must pass the package's
        /// DebName, not its display name. Uses operation code 20002 and the same three-step reply
        /// check as the other calls.
        /// </summary>
        public async Task<Pulgin.uninstallResp?> UninstallAsync(string deviceIp, string componentName)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.uninstallReq check_req = new()
                {
                    Uuid = uuid.ToString(),
                    DebName = componentName
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.uninstallReq, Pulgin.uninstallResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20002, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a restart request with only a Uuid and no package name; the operation code comes
        /// from DeviceOffset.RestartReq.
        /// </summary>
        public async Task<Pulgin.restartResp?> RestartAsync(string deviceIp)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.restartReq check_req = new()
                {
                    Uuid = uuid.ToString()
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.restartReq, Pulgin.restartResp>(deviceIp, Port, (uint)FunctionCollention.Device, (uint)DeviceOffset.RestartReq, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Starts the package named by debname with operation code 20006; the reply is validated
        /// the same way as in GetComponentsAsync.
        /// </summary>
        public async Task<Pulgin.startResp?> StartAsync(string deviceIp, string debname)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.startReq check_req = new()
                {
                    Uuid = uuid.ToString(),
                    DebName = debname

                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.startReq, Pulgin.startResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20006, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Stops the package named by debname with operation code 20007, using the same validation
        /// and null-on-failure pattern.
        /// </summary>
        public async Task<Pulgin.stopResp?> StopAsync(string deviceIp, string debname)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.stopReq check_req = new()
                {
                    Uuid = uuid.ToString(),
                    DebName = debname
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.stopReq, Pulgin.stopResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20007, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Enables the package named by debname with operation code 20008; a null result means an
        /// error was either shown or swallowed.
        /// </summary>
        public async Task<Pulgin.enableResp?> EnableAsync(string deviceIp, string debname)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.enableReq check_req = new()
                {
                    Uuid = uuid.ToString(),
                    DebName = debname
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.enableReq, Pulgin.enableResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20008, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Disables the package named by debname with operation code 20009, following the same
        /// request and reply checks.
        /// </summary>
        public async Task<Pulgin.disableResp?> DisableAsync(string deviceIp, string debname)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.disableReq check_req = new()
                {
                    Uuid = uuid.ToString(),
                    DebName = debname
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.disableReq, Pulgin.disableResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20009, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a Uuid-only request with operation code 20010 and returns the validated reply.
        /// </summary>
        public async Task<Pulgin.flushResp?> FlushAsync(string deviceIp)
        {
            try
            {
                var uuid = Guid.NewGuid();
                Pulgin.flushReq check_req = new()
                {
                    Uuid = uuid.ToString()
                };
                var result = await _remoteCallProvider.CallAsync<Pulgin.flushReq, Pulgin.flushResp>(deviceIp, Port, (uint)FunctionCollention.Device, 20010, check_req, 2000, 5000);
                if (result.Error is not null)
                {
                    ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                    return null;
                }
                var resp = result.Response;
                if (resp == null || resp is not { ErrCode: (uint)ErrorCode.Success })
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + (resp == null ? LanguageManager.Instance["DataError"] : ErrorHelp.GetErrorMessage((ErrorCode)resp.ErrCode)));
                    return null;
                }
                if (resp.Uuid != uuid.ToString())
                {
                    ErrorHelp.ShowMessageBox($"PluginServer Error : {LanguageManager.Instance["restartuuidErr"]}");
                    return null;
                }
                return resp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Polls the device with a fixed request until the reply's ErrCode is anything other than
        /// Running, then returns that reply whether it signals success or failure. Unlike the other
        /// calls, the Uuid comes from the caller and is not compared with the reply, and a
        /// non-Success code shows no message.
        /// </summary>
        public async Task<Pulgin.statusResp?> StatusAsync(string deviceIp, string guid, CancellationToken cancellationToken)
        {
            try
            {
                // Built once and reused on every poll, so every attempt carries the same guid.
                var check_req = new Pulgin.statustReq
                {
                    Uuid = guid,
                };
                // Cancellation is checked only at the top of each round; a pending remote call or
                // delay still runs to its end, so returning null after cancellation can take up to
                // one call plus three seconds.
                while (!cancellationToken.IsCancellationRequested)
                {
                    // Uses DeviceOffset.RestartResponse as the operation code and 50000 as the
                    // last argument, ten times the 5000 used by the one-shot calls.
                    var result = await _remoteCallProvider.CallAsync<Pulgin.statustReq, Pulgin.statusResp>(deviceIp, Port, (uint)FunctionCollention.Device, (uint)DeviceOffset.RestartResponse, check_req, 2000, 50000);
                    if (result.Error is not null)
                    {
                        ErrorHelp.ShowMessageBox("ACP Error : " + result.Error);
                        return null;
                    }
                    var resp = result.Response;
                    if (resp == null) return null;
                    // The first pattern is already implied by the second unless Success equals
                    // Running, so in effect any code other than Running ends polling: Success
                    // returns the reply, and so does any other error code.
                    if (resp is { ErrCode: (uint)ErrorCode.Success } || resp is { ErrCode: not (uint)ErrorCode.Running })
                    {
                        return resp;
                    }
                    // Only a Running reply reaches here; the loop waits three seconds and asks
                    // again. No token is passed to the delay, so it always runs in full.
                    await Task.Delay(3000);
                }
                // Reached only when cancellation was seen at the loop check; callers cannot tell
                // this null from an error null.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>  
        /// Asynchronously transfers a local file to a specified remote device.  
        /// </summary>  
        /// <param name="deviceIp">The IP address of the target device.</param>  
        /// <param name="localpath">The local path of the file to transfer.</param>  
        /// <param name="callback">A callback action to report transfer progress.</param>  
        /// <param name="cancellationToken">A token to cancel the operation.</param>  
        /// <returns>  
        /// A task that represents the asynchronous operation. The task result is <c>true</c> if the transfer is successful; otherwise, <c>false</c>.  
        /// </returns>  
        public async Task<bool> TransferAsync(string deviceIp, string localpath, Action<double> callback, CancellationToken cancellationToken)
        {
            // Forwards to TransferAsync2 with the caller's token, which replaces that method's
            // default.
            return await TransferAsync2(deviceIp, localpath, callback, cancellationToken);
        }

        /// <summary>
        /// Runs the blocking transfer on a pool thread and turns its callback-driven completion
        /// into a single bool result.
        /// </summary>
        private async Task<bool> TransferAsync2(string deviceIp, string localpath, Action<double> callback, CancellationToken cancellationToken = default)
        {
            return await Task.Run(() =>
            {
                try
                {
                    bool FinishedFlag = false;
                    bool success = false;
                    // The callback flips the two local flags that the wait loop below reads;
                    // success is meaningful only once FinishedFlag is true.
                    var response = _fileTransferService.Transfer(deviceIp, localpath, destpath, args =>
                    {
                        // Each callback is run synchronously on the application's UI dispatcher,
                        // so the progress callback can touch UI state. This needs
                        // Application.Current to exist and the UI thread to be free to run the
                        // invoked work, or the flags are never set.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Cancellation is noticed only when a callback arrives: it asks the
                            // transfer to stop through args.Interrupt and ends the wait with a
                            // false result, whatever the status was.
                            if (cancellationToken.IsCancellationRequested)
                            {
                                args.Interrupt = true;
                                success = false;
                                FinishedFlag = true;
                                return;
                            }
                            switch (args.Status)
                            {
                                case FileTransferStatus.InProgress:
                                    // Progress is scaled by 100 before reporting, so an
                                    // args.Progress of 0.42 reaches the callback as 42.
                                    callback((args.Progress * 100));
                                    break;
                                case FileTransferStatus.Completed:
                                    success = true;
                                    FinishedFlag = true;
                                    break;
                                case FileTransferStatus.Failed:
                                    success = false;
                                    FinishedFlag = true;
                                    break;
                                default:
                                    break;
                            }
                        });
                    });
                    // If the transfer is not accepted at the start, false is returned at once
                    // without waiting for any callback.
                    if (!response.Response) return false;
                    // Blocks the pool thread in half-second steps until a Completed, Failed or
                    // cancellation callback sets the flag; there is no timeout, so a transfer that
                    // never reports a final status keeps this task running.
                    while (!FinishedFlag)
                    {
                        Thread.Sleep(500);
                    }
                    // True only when the last deciding callback was Completed and no cancellation
                    // was seen then.
                    return success;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }
		/// <summary>
		/// Status values 1 to 4 show the service-related UI and every other value, including 0,
		/// collapses it; the result is always the opposite of GetCmpVisbilityStatus for the same
		/// value.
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
        /// The mirror of GetSerVisbilityStatus: values 1 to 4 collapse the component UI and any
        /// other value shows it, so exactly one of the two is visible for each entry.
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


        /// <summary>
        /// Picks a localized text key by the flag, using LanguageManager so the text follows the
        /// current UI language.
        /// </summary>
        private static string GetAuthorizationStatus(bool value)
        {
            return value ? LanguageManager.Instance["BeAuthorized"] : LanguageManager.Instance["Unauthorized"];
        }

        /// <summary>
        /// Divides by powers of 1024 and prints two decimals in the current culture. For example,
        /// 1536 gives "1.50 KB" and 1048576 gives "1.00 MB". GB is the largest unit, so 5 TB prints
        /// as "5120.00 GB".
        /// </summary>
        public static string ConvertBytesToReadableSize(ulong bytes)
        {
            // Values below 1024 are printed whole, with no decimals, so 0 gives "0 Bytes".
            if (bytes < 1024)
            {
                return $"{bytes} Bytes";
            }
            else if (bytes < 1024 * 1024)
            {
                // The cast to double comes before the division; integer division would drop the
                // fraction, turning 1536 into 1 instead of 1.5.
                double kb = (double)bytes / 1024;
                return $"{kb:F2} KB";
            }
            else if (bytes < 1024 * 1024 * 1024)
            {
                double mb = (double)bytes / (1024 * 1024);
                return $"{mb:F2} MB";
            }
            else
            {
                // 1024 * 1024 * 1024 is 1073741824, which still fits in int, so the constant
                // expression does not overflow before the division.
                double gb = (double)bytes / (1024 * 1024 * 1024);
                return $"{gb:F2} GB";
            }
        }
    }
}
