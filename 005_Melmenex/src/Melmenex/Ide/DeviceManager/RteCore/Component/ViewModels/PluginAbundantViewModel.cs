/*
 * Drives the detail view of one plugin on one device. FiltrationComponentModel holds the chosen
 * ComponentModel, and the commands install, update, uninstall, start, stop, enable or disable it
 * through IComponentManagementService at _deviceIp. Most device actions follow one chain: confirm
 * with the user, send the request, treat a null response or a non-Success ErrCode as failure, then
 * poll StatusAsync with the response Uuid inside a timed progress-ring window. Installs first
 * download the package to the temp folder and transfer it to the device, feeding ProgressValue.
 * Chains that succeed raise the static Notify event.
 */
using Pulgin;
using Melmenex.Ide.DeviceManager.Core.DataModels;
using Melmenex.Ide.DeviceManager.DataModels;
using Melmenex.Ide.DeviceManager.RteCore.Component.Installer;
using Melmenex.Ide.DeviceManager.RteCore.Component.Models;
using Melmenex.Ide.DeviceManager.RteCore.Component.Services;
using Melmenex.Ide.DeviceManager.RteCore.Component.Services.Cleint;
using Melmenex.Ide.DeviceManager.RteCore.Component.ViewModels.Commands;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Extensions;
using Melmenex.Ide.Utilities.Helpers;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.RteCore.Component.ViewModels
{
    /// <summary>
    /// 插件详细信息的ViewModel类，处理相关业务
    /// </summary>
    public class PluginAbundantViewModel : ViewModelBase
    {
        #region 事件
        /// <summary>
        /// 表述更新版本针对当前插件进行通知
        /// </summary>
        public delegate void NotifyEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 表述更新版本针对当前插件进行通知
        /// </summary>
        public static event NotifyEventHandler? Notify;
        #endregion

        #region 字段
        private System.Windows.Visibility _installedMessageEnabled;

        private System.Windows.Visibility _publishedMessageEnabled;

        private System.Windows.Visibility _installedUpdateEnabled;

        /// <summary>
        /// Version picked in the version list; SelectionVersionChanged looks it up together with
        /// the current PluginName in JFrogService.AllComponents.
        /// </summary>
        private string _selectVersion;

        /// <summary>
        /// Target version for UpdateCommand; when it equals the installed
        /// FiltrationComponentModel.Version the update is rejected instead of installed.
        /// </summary>
        private string _selectUpdateVersion;

        /// <summary>
        /// Service behind every device request in this class, fixed for the lifetime of the view
        /// model.
        /// </summary>
        private readonly IComponentManagementService _componentManagementService;
        /// <summary>
        /// Readonly address set once in the constructor and passed unchanged to every service call
        /// here, so one instance only ever talks to one device.
        /// </summary>
        private readonly string _deviceIp;

        /// <summary>
        /// Each command is created on the first read of its property and cached in its field, so
        /// later reads return the same instance.
        /// </summary>
        private System.Windows.Input.ICommand? _oninstallCommand;

        private System.Windows.Input.ICommand? _uninstallCommand;

        private System.Windows.Input.ICommand? _startStopCommand;
        private System.Windows.Input.ICommand? _serEnableDisCommand;

        private System.Windows.Input.ICommand? _enableDisCommand;

        private System.Windows.Input.ICommand? _updateCommand;

        /// <summary>
        /// Non-generic RelayCommand whose can-execute delegate returns CanUpdate, the flag that
        /// SelecteChanged sets.
        /// </summary>
        private RelayCommand? _selectionVersionChanged;

        /// <summary>
        /// Token source for the download and transfer of the current install. InstallPlugin
        /// replaces it on each call and CancelCommand cancels whichever one is current. The install
        /// request and the status polls after the transfer use their own token sources, so
        /// cancelling this one does not reach them.
        /// </summary>
        private System.Threading.CancellationTokenSource? _ctsTrassion;

        private System.Windows.Input.ICommand? _cancelCommand;
        #endregion

        #region 用于进度条显示
        //进度条数据和控制
        private double _progressValue = 0;
        //进度条是选中插件的属性
        private bool _select = false;

        //进度圈
        private System.Windows.Visibility _proVisibility = System.Windows.Visibility.Hidden;

        //获取可选版本集合
        private ObservableCollection<string> _versionItems = new ObservableCollection<string>();
        //获取可选版本集合
        private ObservableCollection<string> _updateVersionItems = new ObservableCollection<string>();

        //用于筛选用于展示
        private ComponentModel _filtrationComponentModel = new ComponentModel();

        //是否进行更新
        private bool CanUpdate = true;
        #endregion


        /// <summary>
        /// 构造方法
        /// </summary>
        public PluginAbundantViewModel(IComponentManagementService componentManagementService, string deviceIp)
        {
            // The service and the device address cannot change after construction; working with a
            // different device needs a new instance.
            _componentManagementService = componentManagementService;
            _deviceIp = deviceIp;
        }


        #region 定义属性
        /// <summary>
        /// 选择版本展示控制
        /// </summary>
        public System.Windows.Visibility InstalledMessageEnabled
        {
            get=> _installedMessageEnabled;
            set => SetProperty(ref _installedMessageEnabled, value);
        }

        /// <summary>
        /// 选择版本展示控制
        /// </summary>
        public System.Windows.Visibility PublishedMessageEnabled
        {
            get => _publishedMessageEnabled;
            set => SetProperty(ref _publishedMessageEnabled, value);
        }
        public System.Windows.Visibility InstalledUpdateEnabled
        {
            get => _installedUpdateEnabled;
            set => SetProperty(ref _installedUpdateEnabled, value);
        }

        /// <summary>
        /// 筛选插件类
        /// </summary>
        public ComponentModel FiltrationComponentModel
        {
            // Replaced wholesale by SelectionVersionChanged with an entry from
            // JFrogService.AllComponents. Commands read this property when they run, so changing
            // the version between two commands switches the DebName and FullPath that they use.
            get => _filtrationComponentModel;
            set => SetProperty(ref _filtrationComponentModel, value);
        }

        /// <summary>
        /// 可选择版本集合
        /// </summary>
        public ObservableCollection<string> VersionItems
        {
            // Assigning a new collection swaps the instance through SetProperty, while adding to
            // the existing one relies on ObservableCollection's own change events.
            get => _versionItems;
            set => SetProperty(ref _versionItems, value);
        }

        ///<summary>
        ///可选择更新版本集合
        ///</summary>
        public ObservableCollection<string> UpdateVersionItems
        {
            get => _updateVersionItems;
            set => SetProperty(ref _updateVersionItems, value);
        }

        /// <summary>
        /// 选择版本
        /// </summary>
        public string SelectVersion
        {
            get => _selectVersion;
            set => SetProperty(ref _selectVersion, value);
        }

        /// <summary>
        /// 选择更新版本
        /// </summary>
        public string SelectUpdateVersion
        {
            get => _selectUpdateVersion;
            set => SetProperty(ref _selectUpdateVersion, value);
        }

        /// <summary>
        /// 进度条控制
        /// </summary>
        public double ProgressValue
        {
            // Written by both the download callback and the transfer callback, so the bar shows
            // download progress first and then follows the transfer values; nothing in this class
            // resets it to zero.
            get => _progressValue;
            set => SetProperty(ref _progressValue, value);
        }

        //进度条是选中插件的属性
        public bool Select
        {
            get => _select;
            set => SetProperty(ref _select, value);
        }
        //进度条控制
        public System.Windows.Visibility ProVisibility
        {
            // Set to Visible when InstallPlugin starts. It is hidden when the download fails, when
            // the transfer fails, or when the transfer succeeds just before the install
            // confirmation appears.
            get => _proVisibility;
            set => SetProperty(ref _proVisibility, value);
        }
        #endregion

        #region  安装命令
        public System.Windows.Input.ICommand OninstallCommand
        {
            // Installs whatever FiltrationComponentModel holds when the command executes; the
            // command parameter is only used to find the owning window.
            get => _oninstallCommand ?? (_oninstallCommand = new RelayCommand<System.Windows.DependencyObject>(obj => InstallPlugin(FiltrationComponentModel, obj)));
        }
        #endregion

        #region 卸载命令
        public System.Windows.Input.ICommand UninstallCommand
        {
            // Uninstall chain: confirm, send UninstallAsync for DebName, then poll status. For
            // PackType "cmp" it also offers a device restart. The async lambda runs inside
            // RelayCommand, so the command returns to WPF at its first await.
            get => _uninstallCommand ?? (_uninstallCommand = new RelayCommand<System.Windows.DependencyObject>(async (obj) =>
            {
                // Nothing is sent unless the user picks OK; the caption falls back to the nameof
                // text when there is no main window or no title.
                if (Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["UnstallChoose"],
                      System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                       System.Windows.MessageBoxButton.OKCancel,
                       System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    // DebName identifies the package to the device. The response carries a Uuid
                    // for the status poll and a PackType that picks the next branch.
                    var uninstallRespon = await _componentManagementService.UninstallAsync(_deviceIp, FiltrationComponentModel.DebName);
                    // Failure rule used throughout: a null response shows a generic localized
                    // message, and a response whose ErrCode is not Success shows the text
                    // ErrorHelp maps from that ErrorCode. Either way the chain stops here.
                    if (uninstallRespon == null || uninstallRespon.ErrCode != (uint)ErrorCode.Success)
                    {
                        ErrorHelp.ShowMessageBox( uninstallRespon == null ? LanguageManager.Instance["FailureUninstall"] : ErrorHelp.GetErrorMessage((ErrorCode)uninstallRespon.ErrCode));
                        return;
                    }
                    // Only PackType "cmp" leads to the restart prompt; any other value, including
                    // null, takes the else branch and finishes after one status poll.
                    if (uninstallRespon.PackType == "cmp")
                    {
                        // Created after UninstallAsync has returned, so its timer covers only the
                        // status poll that follows.
                        var cancellationTokenSource = new CancellationTokenSource();
                        // 50000 ms gives the status poll 50 seconds before the token is cancelled.
                        cancellationTokenSource.CancelAfter(50000);
                        // The StatusAsync task starts as soon as this argument is evaluated,
                        // before ShowProgressRingWindow runs. The window receives the same token
                        // source and, as owner, obj's window, or null when obj is null.
                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Uninstalling"], _componentManagementService.StatusAsync(_deviceIp, uninstallRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailureUninstall"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }
                        // The restart is optional. Choosing Cancel ends the chain with the
                        // component already uninstalled, and Notify is not raised.
                        if (Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["UninstallSuccess"],
                        System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                         System.Windows.MessageBoxButton.OKCancel,
                         System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                        {
                            // A new 50-second source for the restart phase, so the time already
                            // spent on the uninstall poll and the prompt does not shorten it.
                            // RestartAsync itself is not given this token.
                            cancellationTokenSource = new CancellationTokenSource();
                            cancellationTokenSource.CancelAfter(50000);
                            // Restart takes only the device address; the Uuid in its response is
                            // what the next status poll waits on.
                            var restartResult = await _componentManagementService.RestartAsync(_deviceIp);
                            if (restartResult == null || restartResult.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( restartResult == null ? LanguageManager.Instance["FailureUninstall"] : ErrorHelp.GetErrorMessage((ErrorCode)restartResult.ErrCode));
                                return;
                            }

                            var statusResult1 = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Restarting"], _componentManagementService.StatusAsync(_deviceIp, restartResult.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                            if (statusResult1 == null || statusResult1.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( statusResult1 == null ? LanguageManager.Instance["FailureUninstall"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult1.ErrCode));

                                return;
                            }
                            // Static event: every subscriber hears it no matter which instance
                            // raised it. Here it is raised only after the last status poll of the
                            // chain reports Success.
                            Notify?.Invoke(this, EventArgs.Empty);

                        }

                    }
                    else
                    {
                        // Packages that are not "cmp" need no restart, so success of this single
                        // 50-second poll ends the uninstall.
                        var cancellationTokenSource = new CancellationTokenSource();
                        cancellationTokenSource.CancelAfter(50000);
                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Uninstalling"], _componentManagementService.StatusAsync(_deviceIp, uninstallRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailureUninstall"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }

                        Notify?.Invoke(this, EventArgs.Empty);

                    }


                }
            }));
        }
        #endregion
        #region 启用/停用命令
        public System.Windows.Input.ICommand StartStopCommand
        {
            // Start or stop of the plugin's running state, keyed on SerRunningStatus. It follows
            // the same confirm, request and poll pattern as uninstall, but with a 20-second limit
            // and no restart offer.
            get => _startStopCommand ?? (_startStopCommand = new RelayCommand<System.Windows.DependencyObject>(async (obj) =>
            {
                // The status field holds localized display text, so the check compares it with the
                // localized Running1 string. Any other value, including null, counts as stopped
                // and leads to a start.
                bool Boolvalue = FiltrationComponentModel.SerRunningStatus == LanguageManager.Instance["Running1"];
                if (Melmenex.Ide.Resources.Controls.MessageBox.Show(Boolvalue ? LanguageManager.Instance["StopChoose2"] :
                    LanguageManager.Instance["StartChoose2"],
                        System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                        System.Windows.MessageBoxButton.OKCancel,
                        System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    // Repeats the Boolvalue test to pick the progress text: Disabling1 while
                    // stopping, Enabling1 while starting.
                    string message = FiltrationComponentModel.SerRunningStatus == LanguageManager.Instance["Running1"]
                               ? LanguageManager.Instance["Disabling1"] : LanguageManager.Instance["Enabling1"];
                    var cancellationTokenSource = new CancellationTokenSource();
                    // The 20-second timer starts before the StopAsync or StartAsync request is
                    // sent, so the request and the status poll share that one deadline.
                    cancellationTokenSource.CancelAfter(20000);
                    if (Boolvalue)
                    {
                        //执行停用
                        var stopRespon = await _componentManagementService.StopAsync(_deviceIp, FiltrationComponentModel.DebName);
                        if (stopRespon == null || stopRespon.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( stopRespon == null ? LanguageManager.Instance["FailedStart"] : ErrorHelp.GetErrorMessage((ErrorCode)stopRespon.ErrCode));
                            return;
                        }

                        // The poll follows the Uuid returned by the stop request, and its timeout
                        // is whatever remains of the 20 seconds.
                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(message, _componentManagementService.StatusAsync(_deviceIp, stopRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailedStart"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }
                        Notify?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        //执行启用
                        var startRespon = await _componentManagementService.StartAsync(_deviceIp, FiltrationComponentModel.DebName);
                        if (startRespon == null || startRespon.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( startRespon == null ? LanguageManager.Instance["FailedStop"] : ErrorHelp.GetErrorMessage((ErrorCode)startRespon.ErrCode));
                            return;
                        }

                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(message, _componentManagementService.StatusAsync(_deviceIp, startRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailedStop"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }

                        Notify?.Invoke(this, EventArgs.Empty);
                    }
                }
            }));

        }

        /// <summary>
        /// 启用/用停插件服务
        /// </summary>
        public System.Windows.Input.ICommand SerEnableDisCommand
        {
            // Enables or disables the plugin service, keyed on SerStartStatus matching the
            // localized Enabled text. It calls DisableAsync or EnableAsync and ends after one
            // status poll, with no restart offer.
            get => _serEnableDisCommand ?? (_serEnableDisCommand = new RelayCommand<System.Windows.DependencyObject>(async (obj) =>
            {
                // As with the running check, anything other than the Enabled text, including null,
                // counts as disabled and leads to EnableAsync.
                bool Boolvalue = FiltrationComponentModel.SerStartStatus == LanguageManager.Instance["Enabled"];
                if (Melmenex.Ide.Resources.Controls.MessageBox.Show(Boolvalue ? LanguageManager.Instance["StopChoose1"] :
                    LanguageManager.Instance["StartChoose1"],
                        System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                        System.Windows.MessageBoxButton.OKCancel,
                        System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    string message = FiltrationComponentModel.SerStartStatus == LanguageManager.Instance["Enabled"]
                               ? LanguageManager.Instance["Disabling"] : LanguageManager.Instance["Enabling1"];
                    var cancellationTokenSource = new CancellationTokenSource();
                    // Twenty seconds from this point covers the request and the status poll
                    // together.
                    cancellationTokenSource.CancelAfter(20000);
                    if (Boolvalue)
                    {
                        //执行停用
                        var stopRespon = await _componentManagementService.DisableAsync(_deviceIp, FiltrationComponentModel.DebName);
                        if (stopRespon == null || stopRespon.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( stopRespon == null ? LanguageManager.Instance["FailureDisable"] : ErrorHelp.GetErrorMessage((ErrorCode)stopRespon.ErrCode));
                            return;
                        }

                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(message, _componentManagementService.StatusAsync(_deviceIp, stopRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailureDisable"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }
                        Notify?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        //执行启用
                        var startRespon = await _componentManagementService.EnableAsync(_deviceIp, FiltrationComponentModel.DebName);
                        if (startRespon == null || startRespon.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( startRespon == null ? LanguageManager.Instance["FailedEnable"] : ErrorHelp.GetErrorMessage((ErrorCode)startRespon.ErrCode));
                            return;
                        }

                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(message, _componentManagementService.StatusAsync(_deviceIp, startRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailedEnable"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));

                            return;
                        }

                        Notify?.Invoke(this, EventArgs.Empty);
                    }
                }
            }));
        }

        /// <summary>
        /// 启用/停用组件
        /// </summary>
        public System.Windows.Input.ICommand EnableDisCommand
        {
            // Enables or disables the component, keyed on CmpRunningStatus matching the localized
            // Running text. It calls the same DisableAsync and EnableAsync as SerEnableDisCommand,
            // but after a successful poll in either direction it offers a device restart.
            get => _enableDisCommand ?? (_enableDisCommand = new RelayCommand<System.Windows.DependencyObject>(async (obj) =>
            {
                bool Boolvalue = FiltrationComponentModel.CmpRunningStatus == LanguageManager.Instance["Running"];
                if (Melmenex.Ide.Resources.Controls.MessageBox.Show(Boolvalue ? LanguageManager.Instance["StopChoose"] :
                    LanguageManager.Instance["StartChoose"],
                        System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                        System.Windows.MessageBoxButton.OKCancel,
                        System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    string message = FiltrationComponentModel.CmpRunningStatus == LanguageManager.Instance["Running"]
                               ? LanguageManager.Instance["Disabling"] : LanguageManager.Instance["Enabling"];
                    var cancellationTokenSource = new CancellationTokenSource();
                    cancellationTokenSource.CancelAfter(20000);
                    if (Boolvalue)
                    {
                        //执行停用
                        var stopRespon = await _componentManagementService.DisableAsync(_deviceIp, FiltrationComponentModel.DebName);
                        if (stopRespon == null || stopRespon.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( stopRespon == null ? LanguageManager.Instance["FailureDisable"] : ErrorHelp.GetErrorMessage((ErrorCode)stopRespon.ErrCode));
                            return;
                        }

                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(message, _componentManagementService.StatusAsync(_deviceIp, stopRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailureDisable"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }
                        // Notify is raised only if the user accepts the restart and both the
                        // restart request and its poll succeed. Choosing Cancel leaves the
                        // component disabled and raises no event.
                        if (Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["Disablesuccessfully"],
                          System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                           System.Windows.MessageBoxButton.OKCancel,
                           System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                        {
                            // A fresh 50-second source for the restart poll, replacing the
                            // 20-second one, part of which has already run out.
                            cancellationTokenSource = new CancellationTokenSource();
                            cancellationTokenSource.CancelAfter(50000);
                            var restartResult = await _componentManagementService.RestartAsync(_deviceIp);
                            if (restartResult == null || restartResult.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( restartResult == null ? LanguageManager.Instance["RestartFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)restartResult.ErrCode));
                                return;
                            }

                            var statusResult1 = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Restarting"], _componentManagementService.StatusAsync(_deviceIp, restartResult.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                            if (statusResult1 == null || statusResult1.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( statusResult1 == null ? LanguageManager.Instance["FailureDisable"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult1.ErrCode));

                                return;
                            }
                            Notify?.Invoke(this, EventArgs.Empty);

                        }
                    }
                    else
                    {
                        //执行启用
                        var startRespon = await _componentManagementService.EnableAsync(_deviceIp, FiltrationComponentModel.DebName);
                        if (startRespon == null || startRespon.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( startRespon == null ? LanguageManager.Instance["FailedEnable"] : ErrorHelp.GetErrorMessage((ErrorCode)startRespon.ErrCode));
                            return;
                        }

                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(message, _componentManagementService.StatusAsync(_deviceIp, startRespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["FailedEnable"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));

                            return;
                        }
                        // Same restart offer after enabling; Cancel leaves the component enabled
                        // and raises no event.
                        if (Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["Enabledsuccessfully"],
                          System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                           System.Windows.MessageBoxButton.OKCancel,
                           System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                        {
                            cancellationTokenSource = new CancellationTokenSource();
                            cancellationTokenSource.CancelAfter(50000);
                            var restartResult = await _componentManagementService.RestartAsync(_deviceIp);
                            if (restartResult == null || restartResult.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( restartResult == null ? LanguageManager.Instance["RestartFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)restartResult.ErrCode));

                                return;
                            }

                            var statusResult1 = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Restarting"], _componentManagementService.StatusAsync(_deviceIp, restartResult.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                            if (statusResult1 == null || statusResult1.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( statusResult1 == null ? LanguageManager.Instance["FailedEnable"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult1.ErrCode));
                                return;
                            }
                            Notify?.Invoke(this, EventArgs.Empty);

                        }
                    }

                }
            }));
        }
        #endregion

        #region 更新命令
        public System.Windows.Input.ICommand UpdateCommand
        {
            // An update installs another catalogue entry of the same plugin: it finds the entry
            // for the chosen version and passes it to InstallPlugin instead of
            // FiltrationComponentModel.
            get => _updateCommand ?? (_updateCommand = new RelayCommand<System.Windows.DependencyObject>( obj =>
            {
                // Choosing the version that is already shown as installed is rejected with the
                // InstallationFailed1 message, and nothing is downloaded.
                if (SelectUpdateVersion == FiltrationComponentModel.Version)
                {
                   Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["InstallationFailed1"],
                            System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                            System.Windows.MessageBoxImage.Error);
                }
                else
                {
                    // The first entry whose PluginName and Version both match is installed, and
                    // the loop stops. If no entry matches, the command does nothing and shows no
                    // message. Example: with PluginName A and SelectUpdateVersion 2.0, it installs
                    // the A 2.0 entry while the view still shows A 1.0.
                    foreach (var item in JFrogService.AllComponents)
                    {
                        if (item.PluginName == FiltrationComponentModel.PluginName && item.Version == SelectUpdateVersion)
                        {
                            InstallPlugin(item, obj);
                            break;
                        }
                    }
                  
                }
            }));
        }
        #endregion

        #region 版本选择更换时触发命令
        /// <summary>
        /// 版本选择更换时触发命令
        /// </summary>
        public RelayCommand SelectionVersionChanged
        {
            get
            {
                // Built on the first read only; later reads return the same command.
                if (_selectionVersionChanged == null)
                {
                    // This command can run only while CanUpdate is true, and only SelecteChanged
                    // changes that flag.
                    _selectionVersionChanged = new RelayCommand(() =>
                    {
                        // There is no break, so when several catalogue entries share the
                        // PluginName and SelectVersion, the last one wins. When none match,
                        // FiltrationComponentModel keeps its previous value.
                        foreach (var plugin in JFrogService.AllComponents)
                        {
                            if (plugin.Version == SelectVersion && plugin.PluginName ==
                                FiltrationComponentModel.PluginName)
                            {
                                // Replacing the model re-points every command at this entry,
                                // including the DebName used by uninstall and the FullPath used by
                                // install.
                                FiltrationComponentModel = plugin;
                            }
                        }
                    }, () => CanUpdate);

                }

                return _selectionVersionChanged;
            }

        }
        #endregion

        #region 安装
        /// <summary>
        /// 安装
        /// </summary>
        public async void InstallPlugin(ComponentModel componentModel, System.Windows.DependencyObject dependencyObject)
        {

            // InstallPlugin is async void, so OninstallCommand and UpdateCommand return at its
            // first await and cannot observe its outcome. The owning window is found once and used
            // both as owner of the progress windows and as dispatcher for progress updates. When
            // the parameter or its window is null, the progress callbacks update nothing.
            Window? owner = dependencyObject?.FindWindow();

            // The package is saved in the user's temp folder under the file name taken from
            // FullPath. For a FullPath ending in plugin_1.0.deb, the local file is the temp folder
            // plus plugin_1.0.deb.
            string downloadPath = Path.GetTempPath();
            //组件下载链接
            string url = componentModel.FullPath;
            // Replaces the previous source, so from here on CancelCommand cancels only this
            // install's download and transfer.
            _ctsTrassion = new CancellationTokenSource();
            //可视化进度条加载
            ProVisibility = System.Windows.Visibility.Visible;
            //下载文件
            bool success = await Melmenex.Ide.Utilities.Helpers.JFrogHelper.DownLoadAsync(url, downloadPath, (status, progress, message) =>
            {
                //主线程进行更新（跨线程更新需要在主线程操作）
                owner?.Dispatcher.Invoke(() =>
               {
                   ProgressValue = progress;
               });
            }, _ctsTrassion.Token);
            // On a false result the bar is hidden, the InstallationFailed message is shown, and
            // nothing is sent to the device.
            if (!success)
            {

                   Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["InstallationFailed"],
                            System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                            System.Windows.MessageBoxImage.Error);

                ProVisibility = System.Windows.Visibility.Hidden;
                return;
            }
            // Rebuilds the local path as downloadPath plus the last segment of the URL, so the
            // transfer expects the download to have been saved under that name.
            var pathall = Path.Combine(downloadPath, Path.GetFileName(url));
            //开始传输
            if (await _componentManagementService.TransferAsync(_deviceIp, pathall, (double progress) =>
            {
                //主线程进行更新（跨线程更新需要在主线程操作）
                owner?.Dispatcher.Invoke(() =>
                {
                    ProgressValue = progress;
                });
            }, _ctsTrassion.Token))
            {
                // The bar is hidden before the install prompt, so only the progress-ring windows
                // that follow show progress from here on.
                ProVisibility = System.Windows.Visibility.Hidden;
                if (Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["InstallChoose"],
                          System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                           System.Windows.MessageBoxButton.OKCancel,
                           System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                {
                    // Install sends the whole ComponentModel passed in, not just a DebName. When
                    // UpdateCommand is the caller, that entry differs from
                    // FiltrationComponentModel.
                    var installrespon = await _componentManagementService.InstallAsync(_deviceIp, componentModel);
                    if (installrespon == null || installrespon.ErrCode != (uint)ErrorCode.Success)
                    {
                        

                        ErrorHelp.ShowMessageBox( installrespon == null ? LanguageManager.Instance["InstallationFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)installrespon.ErrCode));
                        return;
                    }
                    // As with uninstall, "cmp" packages get a restart offer after the status poll,
                    // and other pack types finish after one poll.
                    if (installrespon.PackType == "cmp")
                    {
                        var cancellationTokenSource = new CancellationTokenSource();
                        cancellationTokenSource.CancelAfter(50000);
                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Installing"], _componentManagementService.StatusAsync(_deviceIp, installrespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, owner);
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["InstallationFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }
                        // Choosing Cancel here leaves the package installed without a restart and
                        // without Notify.
                        if (Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["DownloadSuccess"],
                       System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                        System.Windows.MessageBoxButton.OKCancel,
                        System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.OK)
                        {
                            // A new 50-second window for the restart poll, independent of the time
                            // used by the install poll.
                            cancellationTokenSource = new CancellationTokenSource();
                            cancellationTokenSource.CancelAfter(50000);
                            var restartResult = await _componentManagementService.RestartAsync(_deviceIp);
                            if (restartResult == null || restartResult.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( restartResult == null ? LanguageManager.Instance["RestartFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)restartResult.ErrCode));
                                return;
                            }

                            var statusResult1 = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Restarting"], _componentManagementService.StatusAsync(_deviceIp, restartResult.Uuid, cancellationTokenSource.Token), cancellationTokenSource, owner);
                            if (statusResult1 == null || statusResult1.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox( statusResult1 == null ? LanguageManager.Instance["RestartFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult1.ErrCode));

                                return;
                            }

                            Notify?.Invoke(this, EventArgs.Empty);

                        }


                    }
                    else
                    {
                        // Other pack types finish after this single 50-second poll, followed by
                        // Notify on success.
                        var cancellationTokenSource = new CancellationTokenSource();
                        cancellationTokenSource.CancelAfter(50000);
                        var statusResult = await ProgressHelper.ShowProgressRingWindow<statusResp?>(LanguageManager.Instance["Restarting"], _componentManagementService.StatusAsync(_deviceIp, installrespon.Uuid, cancellationTokenSource.Token), cancellationTokenSource, owner);
                        if (statusResult == null || statusResult.ErrCode != (uint)ErrorCode.Success)
                        {
                            ErrorHelp.ShowMessageBox( statusResult == null ? LanguageManager.Instance["InstallationFailed"] : ErrorHelp.GetErrorMessage((ErrorCode)statusResult.ErrCode));
                            return;
                        }
                        Notify?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // A false TransferAsync result shows TransmissionFailed and hides the bar; this
                // method does not delete the downloaded file.
                Melmenex.Ide.Resources.Controls.MessageBox.Show(LanguageManager.Instance["TransmissionFailed"],
                         System.Windows.Application.Current?.MainWindow?.Title ?? nameof(Product.MetaFacture),
                         System.Windows.MessageBoxImage.Error);
                ProVisibility = System.Windows.Visibility.Hidden;
                return;
            }
        }
        #endregion

        #region 取消命令
        /// <summary>
        /// 取消命令
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get => _cancelCommand ?? (_cancelCommand = new RelayCommand(() =>
            {
                // Cancels the download and transfer token of the latest InstallPlugin call only.
                // Before any install _ctsTrassion is null, and the call does nothing.
                _ctsTrassion?.Cancel();
            }));
        }
        #endregion

        /// <summary>
        /// 更改版本
        /// </summary>
        public void SelecteChanged(bool isUpdate)
        {
            // Sets the flag read by SelectionVersionChanged's can-execute delegate; false blocks
            // version switching through that command.
            CanUpdate = isUpdate;
        }
    }
}
