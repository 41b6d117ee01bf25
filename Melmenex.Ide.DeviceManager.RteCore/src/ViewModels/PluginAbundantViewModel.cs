/*
 * Manages one software component on the device at _deviceIp, exposing bindable state for the
 * current component, its version lists and progress, plus commands that uninstall, start or stop,
 * enable or disable, update and install it through IComponentManagementService. Most device
 * operations follow one shape: ask the user to confirm, send the request, check ErrCode, then poll
 * StatusAsync with the returned Uuid behind a progress-ring window tied to a timed
 * CancellationTokenSource. Some success paths offer a restart that is polled the same way, and
 * completed paths raise the static Notify event. Installs download the package to a temporary
 * folder, transfer it to the device and delete the folder afterwards. FiltrationComponentModel is
 * the state every command reads; SelectionVersionChanged replaces it from
 * JFrogService.AllComponents.
 */
using Pulgin;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.RteCore.Installer;
using Melmenex.Ide.DeviceManager.RteCore.Models;
using Melmenex.Ide.DeviceManager.RteCore.Services;
using Melmenex.Ide.DeviceManager.RteCore.Views;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Extensions;
using Melmenex.Ide.Utilities.Helpers;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using MessageBoxEx = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.DeviceManager.RteCore.ViewModels;
/// <summary>
/// The view model is bound to one device address and one current component model; commands act on
/// whatever FiltrationComponentModel holds at the moment they run.
/// </summary>
public class PluginAbundantViewModel : ViewModelBase
{
    private ObservableCollection<string> _versionItems = [];
    private ObservableCollection<string> _updateVersionItems = [];
    private Visibility _installedMessageEnabled;
    private Visibility _publishedMessageEnabled;
    private Visibility _installedUpdateEnabled;
    private string _selectVersion;
    private string _selectUpdateVersion;
    /// <summary>
    /// Every device request and status poll goes through this service, with _deviceIp as the first
    /// argument.
    /// </summary>
    private readonly IComponentManagementService _componentManagementService;
    /// <summary>
    /// Fixed at construction, so one instance always talks to the same device.
    /// </summary>
    private readonly string _deviceIp;
    /// <summary>
    /// 筛选组件模型
    /// </summary>
    private ComponentModel _filtrationComponentModel = new();
    private double _progressValue;
    private bool _select;
    private ICommand _oninstallCommand;
    private ICommand _uninstallCommand;
    private ICommand _startStopCommand;
    private ICommand _serEnableDisCommand;
    private ICommand _enableDisCommand;
    private ICommand _updateCommand;
    private ICommand _cancelCommand;
    private RelayCommand _selectionVersionChanged;
    /// <summary>
    /// Returned by the CanExecute of SelectionVersionChanged and set through SelecteChanged; it
    /// starts true, so version switching is allowed until a caller turns it off.
    /// </summary>
    private bool CanUpdate = true;
    /// <summary>
    /// Created anew by each InstallPlugin call and shared by its download and transfer steps;
    /// CancelCommand cancels whichever source is current. Status polls use their own sources, not
    /// this one.
    /// </summary>
    private CancellationTokenSource _ctsTrassion;
    /// <summary>
    /// Starts Hidden; InstallPlugin shows it for the download and transfer phases and hides it
    /// again on transfer success or on either failure message.
    /// </summary>
    private Visibility _proVisibility = Visibility.Hidden;
    public PluginAbundantViewModel(IComponentManagementService componentManagementService, string deviceIp)
    {
        _componentManagementService = componentManagementService;
        _deviceIp = deviceIp;
        // Raising PropertyChanged for FiltrationComponentModel makes bindings read the model again
        // after a language switch. The status checks in the commands compare model text with
        // localized strings, so the displayed text and the comparison strings must come from the
        // same language.
        PluginManager.Instance.Resolve<IDeviceManagementService<IDevice>>().LanguageChanged += (s, e) =>
        {
            OnPropertyChanged(nameof(FiltrationComponentModel));
        };
    }
    public Visibility InstalledMessageEnabled
    {
        get => _installedMessageEnabled;
        set => SetProperty(ref _installedMessageEnabled, value);
    }
    public Visibility PublishedMessageEnabled
    {
        get => _publishedMessageEnabled;
        set => SetProperty(ref _publishedMessageEnabled, value);
    }
    public Visibility InstalledUpdateEnabled
    {
        get => _installedUpdateEnabled;
        set => SetProperty(ref _installedUpdateEnabled, value);
    }
    public ComponentModel FiltrationComponentModel
    {
        get => _filtrationComponentModel;
        set => SetProperty(ref _filtrationComponentModel, value);
    }
    public ObservableCollection<string> VersionItems
    {
        get => _versionItems;
        set => SetProperty(ref _versionItems, value);
    }
    public ObservableCollection<string> UpdateVersionItems
    {
        get => _updateVersionItems;
        set => SetProperty(ref _updateVersionItems, value);
    }
    public string SelectVersion
    {
        get => _selectVersion;
        set => SetProperty(ref _selectVersion, value);
    }
    public string SelectUpdateVersion
    {
        get => _selectUpdateVersion;
        set => SetProperty(ref _selectUpdateVersion, value);
    }
    public double ProgressValue
    {
        get => _progressValue;
        set => SetProperty(ref _progressValue, value);
    }
    public bool Select
    {
        get => _select;
        set => SetProperty(ref _select, value);
    }
    public Visibility ProVisibility
    {
        get => _proVisibility;
        set => SetProperty(ref _proVisibility, value);
    }
    /// <summary>
    /// The command parameter only serves to find the owner window for progress and dialogs; the
    /// component installed is always the current FiltrationComponentModel.
    /// </summary>
    public ICommand OninstallCommand => _oninstallCommand ??= new RelayCommand<DependencyObject>(obj =>
     {
         InstallPlugin(FiltrationComponentModel, obj);
     });
    public ICommand UninstallCommand => _uninstallCommand ??= new RelayCommand<DependencyObject>(async obj =>
    {
        // Any answer other than OK ends the command before any device call. When there is no main
        // window or title, the dialogs fall back to "MetaFacture" as the title.
        if (MessageBoxEx.Show(LanguageManager.Instance["UninstallChoose"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) != MessageBoxResult.OK)
        {
            return;
        }
        // Any package whose DebName contains "melmenexrte" is refused before any call is made to
        // the device. The check is case sensitive and runs after the user has already confirmed.
        if (FiltrationComponentModel.DebName.Contains("melmenexrte"))
        {
            MessageBoxEx.Show(LanguageManager.Instance["Unrte"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OK, MessageBoxImage.Hand);
            return;
        }
        // A null reply ends the command without a message. A non-success ErrCode is shown as a
        // PluginServer error and stops the flow before any status polling.
        uninstallResp uninstallRep = await _componentManagementService.UninstallAsync(_deviceIp, FiltrationComponentModel.DebName);
        if(uninstallRep == null)
            return;
        if (uninstallRep.ErrCode != (uint)ErrorCode.Success)
        {
            ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)uninstallRep.ErrCode));
            return;
        }
        // The package type in the reply decides the flow. "cmp" packages get a status poll
        // followed by an optional restart, and every other type gets only the status poll and then
        // Notify.
        if (uninstallRep.PackType == "cmp")
        {
            // 50000 ms gives the uninstall status poll 50 seconds. The same source is passed as
            // the poll's token and to the progress window, so the window and the poll share one
            // timeout.
            var cts = new System.Threading.CancellationTokenSource();
            cts.CancelAfter(50000);
            var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Uninstalling"],
                                         _componentManagementService.StatusAsync(_deviceIp, uninstallRep.Uuid, cts.Token), cts, obj?.FindWindow());
            if (statusRep == null) return;
            if (statusRep.ErrCode != (uint)ErrorCode.Success)
            {
                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                return;
            }
            if (MessageBoxEx.Show(LanguageManager.Instance["UninstallSuccess"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
            {
                // A fresh source gives the restart its own 50-second budget. Its timer starts
                // before RestartAsync is awaited and RestartAsync is not given the token, so time
                // spent in that call already counts against the later restart status poll.
                cts = new System.Threading.CancellationTokenSource();
                cts.CancelAfter(50000);
                var restartRep = await _componentManagementService.RestartAsync(_deviceIp);
                if (restartRep == null) return;
                if (restartRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)restartRep.ErrCode));
                    return;
                }
                var statusRep1 = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Restarting"],
                                              _componentManagementService.StatusAsync(_deviceIp, restartRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep1 == null) return;
                if (statusRep1.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep1.ErrCode));
                    return;
                }
                // For "cmp" packages Notify fires only after the restart succeeds. If the user
                // declines the restart, the uninstall has still happened but no Notify is raised.
                Notify?.Invoke(this, EventArgs.Empty);
            }
        }
        else
        {
            var cts = new System.Threading.CancellationTokenSource();
            cts.CancelAfter(50000);
            var statusRep2 = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Uninstalling"],
                                         _componentManagementService.StatusAsync(_deviceIp, uninstallRep.Uuid, cts.Token), cts, obj?.FindWindow());
            if (statusRep2 == null) return;
            if (statusRep2.ErrCode != (uint)ErrorCode.Success)
            {
                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep2.ErrCode));
                return;
            }
            Notify?.Invoke(this, EventArgs.Empty);
        }
    });
    public ICommand StartStopCommand => _startStopCommand ??= new RelayCommand<DependencyObject>(async obj =>
    {
        // Running state is read by comparing the displayed SerRunningStatus text with the
        // localized "Running1" string. Any other text, including null, is treated as stopped, so
        // the command offers a start.
        bool isActive = FiltrationComponentModel.SerRunningStatus == LanguageManager.Instance["Running1"];
        string confirmMessage = !isActive ? LanguageManager.Instance["StartChoose2"] : LanguageManager.Instance["StopChoose2"];

        if (MessageBoxEx.Show(confirmMessage, Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
        {
            // The same comparison picks the progress label: "Disabling1" when stopping and
            // "Enabling1" when starting.
            string message = FiltrationComponentModel.SerRunningStatus == LanguageManager.Instance["Running1"] ?
            LanguageManager.Instance["Disabling1"] : LanguageManager.Instance["Enabling1"];
            var cts = new CancellationTokenSource();
            // Start and stop use a 20-second budget. The source is created before StopAsync or
            // StartAsync is awaited, so the request time counts against the status poll's timeout.
            cts.CancelAfter(20000);
            if (isActive)
            {
                stopResp stopRep = await _componentManagementService.StopAsync(_deviceIp, FiltrationComponentModel.DebName);
                if (stopRep == null) return;
                if (stopRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)stopRep.ErrCode));
                    return;
                }
                var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(message,
                                          _componentManagementService.StatusAsync(_deviceIp, stopRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep == null) return;
                if (statusRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                    return;
                }
                // Raised only after the stop status reports success; every failure path returns
                // before this.
                Notify?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                startResp startRep = await _componentManagementService.StartAsync(_deviceIp, FiltrationComponentModel.DebName);
                if (startRep == null) return;
                if (startRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)startRep.ErrCode));
                    return;
                }
                var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(message,
                                           _componentManagementService.StatusAsync(_deviceIp, startRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep == null) return;
                if (statusRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                    return;
                }
                Notify?.Invoke(this, EventArgs.Empty);
            }
        }
    });
    /// <summary>
    /// Works on the enabled state read from SerStartStatus, as opposed to the running state used by
    /// StartStopCommand. It calls the same DisableAsync and EnableAsync as EnableDisCommand, but
    /// never offers a restart.
    /// </summary>
    public ICommand SerEnableDisCommand => _serEnableDisCommand ??= new RelayCommand<DependencyObject>(async obj =>
    {
        // SerStartStatus equal to the localized "Enabled" text means disable. Any other value,
        // including null, leads to enable.
        bool isActive = FiltrationComponentModel.SerStartStatus == LanguageManager.Instance["Enabled"];
        string confirmMessage = !isActive ? LanguageManager.Instance["StartChoose1"] : LanguageManager.Instance["StopChoose1"];

        if (MessageBoxEx.Show(confirmMessage, Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
        {
            string message = FiltrationComponentModel.SerStartStatus == LanguageManager.Instance["Enabled"] ?
            LanguageManager.Instance["Disabling"] : LanguageManager.Instance["Enabling1"];
            var cts = new CancellationTokenSource();
            cts.CancelAfter(20000);
            // Both branches poll StatusAsync with the Uuid from their own reply, under the single
            // 20-second source created above.
            if (isActive)
            {
                disableResp disRep = await _componentManagementService.DisableAsync(_deviceIp, FiltrationComponentModel.DebName);
                if (disRep == null)
                    return;
                if (disRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)disRep.ErrCode));
                    return;
                }
                var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(
                                           message, _componentManagementService.StatusAsync(_deviceIp, disRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep == null) return;
                if (statusRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                    return;
                }
                Notify?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                enableResp enaRep = await _componentManagementService.EnableAsync(_deviceIp, FiltrationComponentModel.DebName);
                if (enaRep == null)
                    return;
                if (enaRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)enaRep.ErrCode));
                    return;
                }
                var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(message,
                                            _componentManagementService.StatusAsync(_deviceIp, enaRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep == null) return;
                if (statusRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                    return;
                }
                Notify?.Invoke(this, EventArgs.Empty);
            }
        }
    });

    /// <summary>
    /// Running state here comes from CmpRunningStatus compared with the localized "Running". After
    /// a successful disable or enable, the user is offered a restart with a fresh 50-second budget.
    /// </summary>
    public ICommand EnableDisCommand => _enableDisCommand ??= new RelayCommand<DependencyObject>(async obj =>
    {
        bool isActive = FiltrationComponentModel.CmpRunningStatus == LanguageManager.Instance["Running"];
        string confirmMessage = !isActive ? LanguageManager.Instance["StartChoose"] : LanguageManager.Instance["StopChoose"];

        if (MessageBoxEx.Show(confirmMessage, Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
        {
            string message = FiltrationComponentModel.CmpRunningStatus == LanguageManager.Instance["Running"] ?
            LanguageManager.Instance["Disabling"] : LanguageManager.Instance["Enabling"];
            var cts = new CancellationTokenSource();
            cts.CancelAfter(20000);
            if (isActive)
            {
                // Same DisableAsync as SerEnableDisCommand. The difference is the restart prompt
                // that follows a successful status poll.
                disableResp disRep = await _componentManagementService.DisableAsync(_deviceIp, FiltrationComponentModel.DebName);
                if (disRep == null)
                    return;
                if (disRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)disRep.ErrCode));
                    return;
                }
                var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(message,
                                _componentManagementService.StatusAsync(_deviceIp, disRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep == null)
                    return;
                if (statusRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                    return;
                }
                // OK starts the restart chain. Cancel ends the command after the disable has
                // already taken effect, and no Notify is raised.
                if (MessageBoxEx.Show(LanguageManager.Instance["Disablesuccessfully"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                {
                    cts = new CancellationTokenSource();
                    cts.CancelAfter(50000);
                    var restartRep = await _componentManagementService.RestartAsync(_deviceIp);
                    if (restartRep == null)
                        return;
                    if (restartRep.ErrCode != (uint)ErrorCode.Success)
                    {
                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)restartRep.ErrCode));
                        return;
                    }
                    var statusRep1 = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Restarting"],
                                                _componentManagementService.StatusAsync(_deviceIp, restartRep.Uuid, cts.Token), cts, obj?.FindWindow());
                    if (statusRep1 == null)
                        return;
                    if (statusRep1.ErrCode != (uint)ErrorCode.Success)
                    {
                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep1.ErrCode));
                        return;
                    }
                    Notify?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                enableResp enaRep = await _componentManagementService.EnableAsync(_deviceIp, FiltrationComponentModel.DebName);
                if (enaRep == null)
                    return;
                if (enaRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)enaRep.ErrCode));
                    return;
                }
                var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(message,
                                            _componentManagementService.StatusAsync(_deviceIp, enaRep.Uuid, cts.Token), cts, obj?.FindWindow());
                if (statusRep == null)
                    return;
                if (statusRep.ErrCode != (uint)ErrorCode.Success)
                {
                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                    return;
                }
                // Mirrors the disable branch. Notify fires only if the user accepts the restart
                // and both RestartAsync and its status poll succeed.
                if (MessageBoxEx.Show(LanguageManager.Instance["Enabledsuccessfully"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                {
                    cts = new CancellationTokenSource();
                    cts.CancelAfter(50000);
                    var restartRep = await _componentManagementService.RestartAsync(_deviceIp);
                    if (restartRep == null)
                        return;
                    if (restartRep.ErrCode != (uint)ErrorCode.Success)
                    {
                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)restartRep.ErrCode));
                        return;
                    }
                    var statusRep1 = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Restarting"],
                                                _componentManagementService.StatusAsync(_deviceIp, restartRep.Uuid, cts.Token), cts, obj?.FindWindow());
                    if (statusRep1 == null)
                        return;
                    if (statusRep1.ErrCode != (uint)ErrorCode.Success)
                    {
                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep1.ErrCode));
                        return;
                    }
                    Notify?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    });
    /// <summary>
    /// 事件处理程序
    /// </summary>
    public static event NotifyEventHandler Notify;
    /// <summary>
    /// 安装包
    /// </summary>
    public ICommand UpdateCommand => _updateCommand ??= new RelayCommand<DependencyObject>(obj =>
    {
        // Picking the version already installed is rejected with a message. The comparison is
        // plain string equality, so two null values also count as the same version.
        if (SelectUpdateVersion == FiltrationComponentModel.Version)
        {
            MessageBoxEx.Show(LanguageManager.Instance["InstallationFailed1"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OK, MessageBoxImage.Hand);
            return;
        }
        // The first catalogue entry whose name matches case-insensitively and whose version equals
        // SelectUpdateVersion exactly is installed. When no entry matches, the command does
        // nothing and shows no message.
        foreach (var item in JFrogService.AllComponents)
        {
            if (item.PluginName.Equals(FiltrationComponentModel.PluginName, StringComparison.OrdinalIgnoreCase) && item.Version == SelectUpdateVersion)
            {
                InstallPlugin(item, obj);
                return;
            }
        }
    });
    /// <summary>
    /// Sets the gate that SelectionVersionChanged reports from CanExecute.
    /// </summary>
    public void SelecteChanged(bool isUpdate)
    {
        CanUpdate = isUpdate;
    }
    /// <summary>
    /// 切换版本号
    /// </summary>
    public RelayCommand SelectionVersionChanged => _selectionVersionChanged ??= new RelayCommand(() =>
    {
        // The name comparison here is case-sensitive, unlike UpdateCommand. The loop does not stop
        // at a match, so when the catalogue holds duplicates the last matching entry becomes
        // FiltrationComponentModel. With no match, the current model stays.
        foreach (var item in JFrogService.AllComponents)
        {
            if (item.Version == SelectVersion && item.PluginName == FiltrationComponentModel.PluginName)
            {
                FiltrationComponentModel = item;
            }
        }
    }, () => { return CanUpdate; });
    /// <summary>
    /// 进度条
    /// </summary>
    public async void InstallPlugin(ComponentModel componentModel, DependencyObject dependencyObject)
    {
        Window owner = dependencyObject?.FindWindow();
        // A new GUID folder under the temp path keeps concurrent or repeated installs from sharing
        // files, for example <temp>\<guid> for each call.
        string downloadPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        try
        {
            string url = componentModel.FullPath;
            // Replacing the source means a CancelCommand issued now affects only this install. The
            // previous source is replaced without being cancelled.
            _ctsTrassion = new();
            ProVisibility = Visibility.Visible;
            // Progress callbacks are marshalled onto the owner window's dispatcher before
            // ProgressValue is set. When no owner window is found, the download still runs but
            // ProgressValue is not updated.
            DownloadResult downloadResult = await JFrogHelper.DownloadAsync(url, downloadPath, (status, progress, message) =>
            {
                owner?.Dispatcher.Invoke(()=> ProgressValue = progress);
            }, _ctsTrassion.Token);
            if (!downloadResult.Success)
            {
                MessageBoxEx.Show(LanguageManager.Instance["InstallationFailed"] + "\n" + downloadResult.Message, Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OK, MessageBoxImage.Hand);
                ProVisibility = Visibility.Hidden;
                return;
            }
            // The local file is expected under the download folder with the URL's last path
            // segment as its name. For example, a URL ending in "a/b/c.deb" gives
            // <downloadPath>\c.deb.
            string installpath = Path.Combine(downloadPath, Path.GetFileName(url));
            // The transfer shares the same cancellation token as the download, so one
            // CancelCommand stops whichever phase is running. A false result goes to the
            // TransmissionFailed branch.
            bool succ = await _componentManagementService.TransferAsync(_deviceIp, installpath, progress =>
            {
                owner?.Dispatcher.Invoke(() => ProgressValue = progress);
            }, _ctsTrassion.Token);
            if (succ)
            {
                // The progress bar is hidden before the install prompt. If the user cancels the
                // prompt, the file has been transferred but nothing is installed, and the temp
                // folder is still removed in finally.
                ProVisibility = Visibility.Hidden;
                if (MessageBoxEx.Show(LanguageManager.Instance["InstallChoose"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                {
                    // Unlike the other commands, the install request receives the whole component
                    // model instead of only DebName.
                    installResp installRep = await _componentManagementService.InstallAsync(_deviceIp, componentModel);
                    if (installRep == null)
                        return;
                    if (installRep.ErrCode != (uint)ErrorCode.Success)
                    {
                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)installRep.ErrCode));
                        return;
                    }
                    // As with uninstall, "cmp" packages go through a status poll and an optional
                    // restart, while other types are polled once and then raise Notify.
                    if (installRep.PackType == "cmp")
                    {
                        var cts = new CancellationTokenSource();
                        cts.CancelAfter(50000);
                        var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Installing"],
                                                _componentManagementService.StatusAsync(_deviceIp, installRep.Uuid, cts.Token), cts, owner);
                        if (statusRep == null)
                            return;
                        if (statusRep.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                            return;
                        }
                        // The restart is optional. Declining it leaves the component installed,
                        // and Notify is not raised.
                        if (MessageBoxEx.Show(LanguageManager.Instance["DownloadSuccess"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                        {
                            cts = new System.Threading.CancellationTokenSource();
                            cts.CancelAfter(50000);
                            var restartRep = await _componentManagementService.RestartAsync(_deviceIp);
                            if (restartRep == null)
                                return;
                            if (restartRep.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)restartRep.ErrCode));
                                return;
                            }
                            var statusRep1 = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Restarting"],
                                                            _componentManagementService.StatusAsync(_deviceIp, restartRep.Uuid, cts.Token), cts, owner);
                            if (statusRep1 == null)
                                return;
                            if (statusRep1.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep1.ErrCode));
                                return;
                            }
                            Notify?.Invoke(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        var cts = new CancellationTokenSource();
                        cts.CancelAfter(50000);
                        // Polls the install Uuid, not a restart Uuid, with a 50-second budget;
                        // success raises Notify directly.
                        var statusRep = await ProgressHelper.ShowProgressRingWindow<statusResp>(LanguageManager.Instance["Restarting"],
                                                        _componentManagementService.StatusAsync(_deviceIp, installRep.Uuid, cts.Token), cts, owner);
                        if (statusRep == null)
                            return;
                        if (statusRep.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRep.ErrCode));
                            return;
                        }
                        Notify?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                MessageBoxEx.Show(LanguageManager.Instance["TransmissionFailed"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OK, MessageBoxImage.Hand);
                ProVisibility = Visibility.Hidden;
            }
        }
        finally
        {
            // The finally block runs on every exit, including early returns and exceptions from
            // awaited calls, so the downloaded package is always removed when deletion is
            // possible. Errors from the recursive delete are swallowed so they cannot replace the
            // outcome already reported.
            try
            {
                if (Directory.Exists(downloadPath))
                {
                    Directory.Delete(downloadPath, true);
                }
            }
            catch { }
        }
    }
    /// <summary>
    /// Cancels only the download and transfer token of the most recent InstallPlugin. It has no
    /// effect on the status polls, which use their own timed sources, and does nothing before the
    /// first install.
    /// </summary>
    public ICommand CancelCommand => _cancelCommand ??= new RelayCommand(() =>
     {
         _ctsTrassion?.Cancel();
     });
    /// <summary>
    /// Signature used by the static Notify event, matching EventHandler in shape.
    /// </summary>
    public delegate void NotifyEventHandler(object sender, EventArgs e);
}
