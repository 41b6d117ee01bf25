/*
 * Loads and shows two plugin lists: a published catalog, queried on a background thread, and the
 * components installed on the current Device, read through the component management service.
 * OnNavigatedToAsync loads both once. Each load rebuilds a master list
 * (ScreenPublishedComponentModels or ScreenInstallComponentModels) and a product dropdown, then
 * fills the bound filtered collection through the product and search-text setters. After either
 * load, CompareVersion links the two master lists by plugin name, so the load that finishes second
 * produces the links. Commands install a local package file and refresh the device's component
 * state, both ending with a reload of the installed list. Device must be set before any load or
 * command runs.
 */
using Microsoft.Win32;
using Pulgin;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.RteCore.Installer;
using Melmenex.Ide.DeviceManager.RteCore.Models;
using Melmenex.Ide.DeviceManager.RteCore.Services;
using Melmenex.Ide.PluginCore.Helpers;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Extensions;
using Melmenex.Ide.Utilities.Helpers;
using Melmenex.Ide.TargetCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.DeviceManager.RteCore.ViewModels
{
    public class ComponentManagementViewModel : ViewModelBase, INavigationViewModelBase<IDevice>, INavigationAware
    {
        #region property
        /// <summary>
        /// Filtered view of ScreenInstallComponentModels bound to the installed pane; the filters
        /// clear and refill this same collection instead of replacing it.
        /// </summary>
        public ObservableCollection<PluginAbundantViewModel> InstalledComponentplugins
        {
            get { return _installedcomponentplugins; }
            set { SetProperty(ref _installedcomponentplugins, value); }
        }

        /// <summary>
        /// The details panel is shown only when the selection really changes; the filters hide it
        /// first and then show it again by selecting an item.
        /// </summary>
        public PluginAbundantViewModel SelectedInstalledItem
        {
            get => _selectedInstalledItem;
            set
            {
                if (SetProperty(ref _selectedInstalledItem, value))
                    IsVisibilityInstalled = Visibility.Visible;
            }
        }

        public PluginAbundantViewModel SelectedPublishedItem
        {
            get => _selectedPublishedItem;
            set
            {
                // The old item is told it lost selection before the swap and the new one that it
                // gained it; assigning the same item again runs both calls and leaves it selected.
                _selectedPublishedItem?.SelecteChanged(false);
                if (SetProperty(ref _selectedPublishedItem, value))
                    IsVisibilityPublished = Visibility.Visible;
                _selectedPublishedItem?.SelecteChanged(true);
            }
        }

        public Visibility IsVisibilityInstalled
        {
            get => _isVisibilityInstalled;
            set => SetProperty(ref _isVisibilityInstalled, value);
        }

        public Visibility IsVisibilityPublished
        {
            get => _isVisibilityPublished;
            set => SetProperty(ref _isVisibilityPublished, value);
        }

        /// <summary>
        /// A load adds to this list in place and then assigns a new distinct list, because Add on a
        /// List raises no change notification for the dropdown.
        /// </summary>
        public List<string> PublishedProductItems
        {
            get => _publishedProductItems;
            set => SetProperty(ref _publishedProductItems, value);
        }

        public string PublishedSelectProduct
        {
            get => _publishedSelectProduct;
            set
            {
                // The filter runs on every assignment, even with an unchanged value, so
                // re-assigning the current product after a reload rebuilds the view.
                SetProperty(ref _publishedSelectProduct, value);
                GetProductPluginMessage(value);
            }
        }

        public List<string> InstalledProductItems
        {
            get => _installedProductItems;
            set => SetProperty(ref _installedProductItems, value);
        }

        public string InstalledSelectProduct
        {
            get => _installedSelectProduct;
            set
            {
                SetProperty(ref _installedSelectProduct, value);
                GetProductPluginInstallMessage(value);
            }
        }

        public string PublishedText
        {
            get => _publishedText;
            set
            {
                // Whitespace-only input is stored as empty, so blank input falls back to the
                // product filter and repeated blanks do not filter again.
                var newValue = string.IsNullOrWhiteSpace(value) ? string.Empty : value;
                if (SetProperty(ref _publishedText, newValue))
                    GetPublishedNamePluginMessage(newValue);
            }
        }

        public string InstallText
        {
            get => _installText;
            set
            {
                var newValue = string.IsNullOrWhiteSpace(value) ? string.Empty : value;
                if (SetProperty(ref _installText, newValue))
                    GetInstallNamePluginMessage(newValue);
            }
        }

        /// <summary>
        /// Filtered view of ScreenPublishedComponentModels bound to the published pane, rebuilt in
        /// place like InstalledComponentplugins.
        /// </summary>
        public ObservableCollection<PluginAbundantViewModel> PublishedComponentplugins
        {
            get => _publishedcomponentplugins;
            set => SetProperty(ref _publishedcomponentplugins, value);
        }

        public async Task OnNavigatedToAsync()
        {
            // Runs on the UI dispatcher because the loads touch bound collections. The
            // _isInitialized check means the loads and the Notify subscription happen only on the
            // first navigation, and later visits keep the existing lists.
            await Application.Current?.Dispatcher.InvokeAsync(() =>
            {
                if (_isInitialized)
                {
                    return;
                }

                _isInitialized = true;
                GetAllPluginMessage();
                GetInstallMessage();
                PluginAbundantViewModel.Notify += PluginAbundantViewModel_Notify;
            })!;
        }

        public IDevice? Device
        {
            get => _device;
            set => SetProperty(ref _device, value);
        }

        /// <summary>
        /// Notify is a static event, so any PluginAbundantViewModel raising it makes this view
        /// model reload the installed list from the device.
        /// </summary>
        private void PluginAbundantViewModel_Notify(object? sender, EventArgs e)
        {
            GetInstallMessage();
        }
        #endregion            
        #region field
        /// <summary>
        /// Set once by OnNavigatedToAsync and never cleared in this class, not even by
        /// OnNavigatedFromAsync.
        /// </summary>
        private bool _isInitialized;
        private ObservableCollection<PluginAbundantViewModel> _installedcomponentplugins = [];
        private readonly IDeviceManagementService<IDevice> _deviceManagementService;
        private readonly IComponentManagementService _componentManagementService;
        private Visibility _isVisibilityInstalled = Visibility.Hidden;
        private Visibility _isVisibilityPublished = Visibility.Hidden;
        /// <summary>
        /// Both dropdowns start with "All". The product filters treat that exact, case-sensitive
        /// text as no filter.
        /// </summary>
        private List<string> _publishedProductItems = ["All"];
        private List<string> _installedProductItems = ["All"];
        private PluginAbundantViewModel?  _selectedInstalledItem;
        private PluginAbundantViewModel? _selectedPublishedItem;
        private string _publishedText = string.Empty;

        private string _installText = string.Empty;
        private string _publishedSelectProduct;
        private string _installedSelectProduct;
        private ObservableCollection<PluginAbundantViewModel> _publishedcomponentplugins = [];
        /// <summary>
        /// Master lists filled by the two loads; the bound collections above only ever hold entries
        /// taken from these lists.
        /// </summary>
        public List<PluginAbundantViewModel> ScreenPublishedComponentModels = [];
        public List<PluginAbundantViewModel> ScreenInstallComponentModels = [];
        private IDevice? _device;
        /// <summary>
        /// Model of the installed item that was selected before the last reload, used by
        /// GetProductPluginInstallMessage to select the same plugin again.
        /// </summary>
        ComponentModel? selectMessage;

        /// <summary>
        /// These fields hold the offline install panel's state: transfer progress, the chosen file
        /// name, and which status row is visible.
        /// </summary>
        private double _unprogressValue;
        private Visibility _unprogressVisibility = Visibility.Collapsed;
        private Visibility _unpsuccessVisibility = Visibility.Collapsed;
        private Visibility _unpmessVisibility;
        private string _unpluginName = null!;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ComponentManagementViewModel(IDeviceManagementService<IDevice> deviceManagementService, IComponentManagementService componentManagementService)
        {
            _deviceManagementService = deviceManagementService;
            _componentManagementService = componentManagementService;
        }
        #endregion
        #region instance
        /// <summary>
        /// 获取所有插件信息
        /// </summary>
        public async void GetAllPluginMessage()
        {
            // On a reload the master list and dropdown are reset to just "All";
            // PublishedComponentplugins is rebuilt later, through PublishedSelectProduct.
            if (ScreenPublishedComponentModels.Count != 0)
            {
                ScreenPublishedComponentModels.Clear();
                PublishedProductItems.Clear();
                PublishedProductItems.Add("All");
            }

            // The catalog query with "*" runs on a thread-pool thread. The await then resumes on
            // the caller's context, so the collections below are changed there.
            var componentModels = await Task.Run(() =>
            {
                return JFrogService.GetComponents("*");
            });

            if (componentModels is null)
            {
                return;
            }

            // Builds each plugin name's version list, ordered by Sort with
            // VersionHelper.VersionComparison and then reversed. Index 0 is therefore the version
            // that GetHighestVersions, using the same comparison, takes as the last one.
            var groupVers = componentModels
                .GroupBy(item => item.PluginName)
                .Select(group => new
                {
                    Name = group.Key,
                    Versions = group.Select(item => item.Version).Sort(VersionHelper.VersionComparison).Reverse().ToArray(),
                });

            // One entry per plugin name, holding the model that GetHighestVersions picked, in name
            // order ignoring case.
            foreach (var plugins in GetHighestVersions(componentModels).ToArray())
            {
                // Each entry stores the device address it was created with, so entries built
                // before Device changes keep the earlier address until the next load.
                var pluginAbundantViewModel = new PluginAbundantViewModel(_componentManagementService,Device!.DeviceIp)
                {
                    //已安装插件的信息，默认隐藏
                    InstalledMessageEnabled = Visibility.Collapsed,
                    //界面插件列表中的信息，默认可视化
                    PublishedMessageEnabled = Visibility.Visible,
                    InstalledUpdateEnabled = Visibility.Collapsed,
                    FiltrationComponentModel = plugins
                };

                // GroupBy keys are unique, so exactly one group matches and VersionItems gets
                // every published version of this plugin. The group holds at least this model, so
                // index 0 exists at the next step.
                foreach (var item in groupVers)
                {
                    if (item.Name == plugins.PluginName)
                    {
                        foreach (var version in item.Versions)
                        {
                            pluginAbundantViewModel.VersionItems.Add(version);
                        }
                    }
                }

                pluginAbundantViewModel.SelectVersion = pluginAbundantViewModel.VersionItems[0];
                ScreenPublishedComponentModels.Add(pluginAbundantViewModel);
                // Product names are shortened with SpanName before going into the dropdown;
                // duplicates are removed after the loop.
                PublishedProductItems.Add(SpanName(plugins.ProductName!));
            }

            // Distinct ignoring case keeps the first spelling. Example: "SF100A" gives "SF1" and
            // "sf105" gives "sf1", and they become one "SF1" entry.
            PublishedProductItems = [.. PublishedProductItems.Distinct(StringComparer.OrdinalIgnoreCase)];
            // Index 0 is always "All", because it is added first and Distinct keeps first
            // occurrences; the setter then fills PublishedComponentplugins with everything.
            PublishedSelectProduct = PublishedProductItems[0];

            // Returns early if the installed list is still empty; when the installed load finishes
            // later, its own call does the linking.
            CompareVersion();
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        public void GetProductPluginMessage(string productName)
        {
            PublishedComponentplugins.Clear();
            // Hidden first; selecting index 0 below shows the details panel again through
            // SelectedPublishedItem.
            IsVisibilityPublished = Visibility.Hidden;
            if (productName.Equals("All"))
            {
                foreach (var publishedCmp in ScreenPublishedComponentModels)
                {
                    PublishedComponentplugins.Add(publishedCmp);
                }
            }
            else
            {
                foreach (var publishedCmp in ScreenPublishedComponentModels)
                {
                    // Case-insensitive substring test on the full product name, so the shortened
                    // entry "SF1" matches both "SF100A" and "sf105".
                    if (publishedCmp.FiltrationComponentModel.ProductName!.ToUpper().Contains(productName.ToUpper()))
                    {
                        PublishedComponentplugins.Add(publishedCmp);
                    }
                }
            }

            // With no matches, SelectedPublishedItem keeps its previous value and the details
            // panel stays hidden.
            if (PublishedComponentplugins.Count != 0)
            {
                SelectedPublishedItem = PublishedComponentplugins[0];
            }
        }

        /// <summary>
        /// 获取单个插件信息
        /// </summary>
        public void GetPublishedNamePluginMessage(string pluginName)
        {
            // Empty search text restores the current product filter instead of listing every
            // plugin.
            if (string.IsNullOrWhiteSpace(pluginName))
            {
                GetProductPluginMessage(PublishedSelectProduct);
                return;
            }

            PublishedComponentplugins.Clear();
            IsVisibilityPublished = Visibility.Hidden;
            // The name search covers every published plugin, whatever product is selected in the
            // dropdown.
            foreach (var publishedCmp in ScreenPublishedComponentModels)
            {
                if (publishedCmp.FiltrationComponentModel.PluginName!.IndexOf(pluginName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    PublishedComponentplugins.Add(publishedCmp);
                }
            }

            if (PublishedComponentplugins.Count != 0)
            {
                SelectedPublishedItem = PublishedComponentplugins[0];
            }
        }

        /// <summary>
        /// 获取所有已安装插件信息
        /// </summary>
        public async void GetInstallMessage()
        {
            // The method is async void, so this catch stops failures, such as a device query that
            // throws, from being rethrown on the dispatcher; they end the reload silently.
            try
            {
                if (ScreenInstallComponentModels.Count != 0)
                {
                    // The selection's model is saved before clearing, so the reloaded view can
                    // select the same plugin.
                    if (SelectedInstalledItem != null)
                        selectMessage = SelectedInstalledItem.FiltrationComponentModel;
                    ScreenInstallComponentModels.Clear();
                    InstalledProductItems.Clear();
                    InstalledProductItems.Add("All");
                }
                var InstallComponentModels = await _componentManagementService.GetComponentsAsync(Device!.DeviceIp);
                // If the service returns null, the master list stays cleared but the bound view
                // still shows the old entries.
                if (InstallComponentModels is null)
                {
                    return;
                }

                // Installed plugins are listed alphabetically, ignoring case.
                foreach (var plugins in InstallComponentModels.OrderBy(cm => cm.PluginName, StringComparer.OrdinalIgnoreCase).ToArray())
                {
                    var pluginAbundantViewModel = new PluginAbundantViewModel(_componentManagementService, Device!.DeviceIp)
                    {
                        //已安装插件的信息，默认显示
                        InstalledMessageEnabled = Visibility.Visible,
                        //界面插件列表中的信息，默认隐藏
                        PublishedMessageEnabled = Visibility.Collapsed,
                        InstalledUpdateEnabled = Visibility.Collapsed,
                        FiltrationComponentModel = plugins
                    };
                    ScreenInstallComponentModels.Add(pluginAbundantViewModel);
                    InstalledProductItems.Add(SpanName(plugins.ProductName!));
                }

                InstalledProductItems = [.. InstalledProductItems.Distinct(StringComparer.OrdinalIgnoreCase)];
                // The previous product filter is kept if it still exists; if it is gone, "All".
                if (InstalledSelectProduct != null)
                {
                    InstalledSelectProduct = InstalledProductItems.Where(item => item == InstalledSelectProduct).FirstOrDefault() ?? InstalledProductItems[0];
                }
                else
                {
                    InstalledSelectProduct = InstalledProductItems[0];
                }
                
                // CompareVersion changes the entry objects that the views already hold, so the
                // shown items pick up their update state. RefreshPage then applies any search
                // text, which replaces the product-filtered view.
                CompareVersion();
                RefreshPage();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 刷新页面
        /// </summary>
        public void RefreshPage()
        {
            // Non-empty search text takes priority: it replaces the product-filtered view with a
            // name search over the whole master list.
            if (!InstallText.IsNullOrEmpty())
            {
                GetInstallNamePluginMessage(InstallText);
            }
            if (!PublishedText.IsNullOrEmpty())
            {
                GetPublishedNamePluginMessage(PublishedText);
            }
        }

        /// <summary>
        /// 获取产品信息
        /// </summary>
        public void GetProductPluginInstallMessage(string productName)
        {
            InstalledComponentplugins.Clear();
            IsVisibilityInstalled = Visibility.Hidden;
            if (productName.Equals("All"))
            {
                foreach (var installedCmp in ScreenInstallComponentModels)
                {
                    InstalledComponentplugins.Add(installedCmp);
                }
            }
            else
            {
                // IndexOf with OrdinalIgnoreCase matches the same way as the published side's
                // ToUpper and Contains check.
                foreach (var installedCmp in ScreenInstallComponentModels.Where(plugin => plugin.FiltrationComponentModel.ProductName!.IndexOf(productName, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    InstalledComponentplugins.Add(installedCmp);
                }
            }
            // Selects the entry whose model equals selectMessage by ComponentModel.Equals.
            // Otherwise it takes the first entry, or null when the view is empty.
            SelectedInstalledItem = InstalledComponentplugins.FirstOrDefault(item => item.FiltrationComponentModel.Equals(selectMessage)) ?? InstalledComponentplugins.FirstOrDefault();
        }

        /// <summary>
        /// 获取单个已安装插件
        /// </summary>
        public void GetInstallNamePluginMessage(string pluginName)
        {
            // Empty text falls back to the product filter, which also restores the saved
            // selection.
            if (string.IsNullOrWhiteSpace(pluginName))
            {
                GetProductPluginInstallMessage(InstalledSelectProduct);
                return;
            }

            InstalledComponentplugins.Clear();
            IsVisibilityInstalled = Visibility.Hidden;
            foreach (var installedCmp in ScreenInstallComponentModels)
            {
                if (installedCmp.FiltrationComponentModel.PluginName!.IndexOf(pluginName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    InstalledComponentplugins.Add(installedCmp);
                }
            }

            if (InstalledComponentplugins.Count != 0)
            {
                SelectedInstalledItem = InstalledComponentplugins[0];
            }
        }
        /// <summary>
        /// Updated from the transfer's progress callback, on the owner window's dispatcher.
        /// </summary>
        public double UnprogressValue
        {
            get => _unprogressValue;
            set => SetProperty(ref _unprogressValue, value);
        }

        public Visibility UnprogressVisibility
        {
            get => _unprogressVisibility;
            set => SetProperty(ref _unprogressVisibility, value);
        }
        public Visibility UnsuccessVisibility
        {
            get => _unpsuccessVisibility;
            set => SetProperty(ref _unpsuccessVisibility, value);
        }
        public Visibility UnmessVisibility
        {
            get => _unpmessVisibility;
            set => SetProperty(ref _unpmessVisibility, value);
        }
        public string UnpluginName
        {
            get => _unpluginName;
            set => SetProperty(ref _unpluginName, value);
        }
        /// <summary>
        /// Replaced on each offline install, so CancelTokenCommand cancels the transfer that
        /// started most recently.
        /// </summary>
        private CancellationTokenSource? _ctsOffinstall;
        private ICommand? _offinstallCommand;

        /// <summary>
        /// Offline install: pick a local package, transfer it to Device with progress, ask whether
        /// to install, and install it by file name. It then waits for the device task under a
        /// progress ring and reloads the installed list. For PackType "cmp", a restart prompt and a
        /// second wait come before the reload.
        /// </summary>
        public ICommand OffinstallCommand => _offinstallCommand ??= new RelayCommand<DependencyObject>(async (obj) =>
        {
            try
            {
                // The window found from the command parameter supplies the dispatcher for progress
                // updates, and progress rings are placed over it.
                var owner = obj?.FindWindow();
                _ctsOffinstall = new CancellationTokenSource();
                var openFileDialog = new OpenFileDialog
                {
                    Title = LanguageManager.Instance["SelectFile"],
                    Filter = LanguageManager.Instance["DebFilter"]
                };

                var dialogResult = openFileDialog.ShowDialog();
                // ShowDialog returns a nullable bool; cancel or close gives false or null, and
                // nothing else happens.
                if (dialogResult == true)
                {
                    var fileName = openFileDialog.FileName;
                    var fileNamesWithoutPath = Path.GetFileName(fileName);
                    // Only the bare file name is shown and later sent to InstallAsync; the full
                    // path is used just for the transfer.
                    UnpluginName = fileNamesWithoutPath;
                    UnprogressVisibility = Visibility.Visible;
                    UnmessVisibility = Visibility.Visible;
                    UnsuccessVisibility = Visibility.Collapsed;

                    // Each progress report is passed synchronously to the owner window's
                    // dispatcher; with no owner window the bar does not move. The token lets
                    // CancelTokenCommand stop the transfer.
                    var transferRes = await _componentManagementService.TransferAsync(Device!.DeviceIp, fileName, progress =>
                    {
                        owner?.Dispatcher.Invoke(() =>
                        {
                            return UnprogressValue = progress;
                        });
                    }, _ctsOffinstall.Token);

                    if (transferRes)
                    {
                        UnmessVisibility = Visibility.Collapsed;
                        UnsuccessVisibility = Visibility.Visible;
                        // Answering No skips the install; the progress panel is then collapsed at
                        // the end of this branch.
                        if ((MessageBox.Show(LanguageManager.Instance["InstallChoose"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.YesNo, MessageBoxImage.Asterisk)) == MessageBoxResult.Yes)
                        {
                            UnprogressVisibility = Visibility.Collapsed;
                            // The device finds the package by DebName alone, the same bare name
                            // that was transferred.
                            var installRes = await _componentManagementService.InstallAsync(Device!.DeviceIp, new ComponentModel { DebName = fileNamesWithoutPath });
                            if (installRes is null)
                            {
                                return;
                            }
                            if (installRes.ErrCode != (uint)ErrorCode.Success)
                            {
                                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)installRes.ErrCode));
                                return;
                            }
                            // "cmp" packages go through install, an optional restart and then the
                            // reload; other package types wait for the install and reload.
                            if (installRes.PackType == "cmp")
                            {
                                var cancellationTokenSource = new CancellationTokenSource();
                                // CancelAfter takes milliseconds, so each wait is limited to 50
                                // seconds; the same source goes to the progress ring together with
                                // the status task.
                                cancellationTokenSource.CancelAfter(50000);
                                string msg = LanguageManager.Instance["Installing"];
                                // StatusAsync follows the device task named by installRes.Uuid;
                                // its reply is checked in the same way as the install reply.
                                var statusRes = await ProgressHelper.ShowProgressRingWindow(msg, _componentManagementService.StatusAsync(Device!.DeviceIp, installRes.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                                if (statusRes is null)
                                {
                                    return;
                                }
                                if (statusRes.ErrCode != (uint)ErrorCode.Success)
                                {
                                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRes.ErrCode));
                                    return;
                                }
                                // Answering No leaves the component installed with no restart and
                                // no reload of the list.
                                if ((MessageBox.Show(LanguageManager.Instance["DownloadSuccess"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.YesNo, MessageBoxImage.Asterisk)) == MessageBoxResult.Yes)
                                {
                                    // A fresh 50-second source starts before RestartAsync, so time
                                    // spent in that call counts toward the restart wait.
                                    cancellationTokenSource = new CancellationTokenSource();
                                    cancellationTokenSource.CancelAfter(50000);
                                    var restartRes = await _componentManagementService.RestartAsync(Device!.DeviceIp);
                                    if (restartRes is null)
                                    {
                                        return;
                                    }
                                    if (restartRes.ErrCode != (uint)ErrorCode.Success)
                                    {
                                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)restartRes.ErrCode));
                                        return;
                                    }

                                    var msg1 = LanguageManager.Instance["Restarting"];
                                    // The second wait follows the restart task's Uuid, not the
                                    // install task's.
                                    var statusRes2 = await ProgressHelper.ShowProgressRingWindow(msg1, _componentManagementService.StatusAsync(Device!.DeviceIp, restartRes.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                                    if (statusRes2 is null)
                                    {
                                        return;
                                    }
                                    if (statusRes2.ErrCode != (uint)ErrorCode.Success)
                                    {
                                        ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRes2.ErrCode));
                                        return;
                                    }
                                    GetInstallMessage();
                                }
                            }
                            else
                            {
                                var cancellationTokenSource = new CancellationTokenSource();
                                cancellationTokenSource.CancelAfter(50000);
                                string msg = LanguageManager.Instance["Installing"];
                                var statusRes = await ProgressHelper.ShowProgressRingWindow(msg, _componentManagementService.StatusAsync(Device!.DeviceIp, installRes.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
                                if (statusRes is null)
                                {
                                    return;
                                }
                                if (statusRes.ErrCode != (uint)ErrorCode.Success)
                                {
                                    ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRes.ErrCode));
                                    return;
                                }

                                GetInstallMessage();
                            }

                        }
                        // Reached when the install prompt is declined or the install branch ends
                        // without an early return; after an accepted prompt the panel is already
                        // collapsed.
                        UnprogressVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // A failed transfer hides the progress panel and reports the failure
                        // without trying to install.
                        UnprogressVisibility = Visibility.Collapsed;
                        MessageBox.Show(LanguageManager.Instance["TransmissionFailed"], Application.Current?.MainWindow?.Title ?? "MetaFacture", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception)
            {

            }

        });

        private ICommand? _refreshCommand;

        /// <summary>
        /// Asks the device to flush, waits up to 50 seconds for the resulting task, then reloads
        /// the installed list; a null reply from either call ends the command with no message.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new RelayCommand<DependencyObject>(async (obj) =>
        {
            var flushRes = await _componentManagementService.FlushAsync(Device!.DeviceIp);
            if (flushRes is null)
            {
                return;
            }
            if (flushRes == null || flushRes.ErrCode != (uint)ErrorCode.Success)
            {
                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)flushRes.ErrCode));
                return;
            }

            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(50000);
            string msg = LanguageManager.Instance["Refresh1"];
            var statusRes = await ProgressHelper.ShowProgressRingWindow(msg, _componentManagementService.StatusAsync(Device!.DeviceIp, flushRes.Uuid, cancellationTokenSource.Token), cancellationTokenSource, obj?.FindWindow());
            if (statusRes is null)
            {
                return;
            }
            if (statusRes.ErrCode != (uint)ErrorCode.Success)
            {
                ErrorHelp.ShowMessageBox("PluginServer Error : " + ErrorHelp.GetErrorMessage((ErrorCode)statusRes.ErrCode));
                return;
            }

            GetInstallMessage();
            return;
        });
        private ICommand? _cancelTokenCommand;

        public ICommand CancelTokenCommand => _cancelTokenCommand ??= new RelayCommand(() =>
        {
            // Only the transfer receives this token; the install, restart and status steps use
            // their own sources.
            _ctsOffinstall?.Cancel();
            return;
        });
        /// <summary>
        /// 对比版本号
        /// </summary>
        private void CompareVersion()
        {
            try
            {
                // Both master lists must be non-empty; otherwise no entry is changed.
                if (ScreenInstallComponentModels.Count == 0 || ScreenPublishedComponentModels.Count == 0)
                {
                    return;
                }
                foreach (var screenPublishedPluginAbundantViewModel in ScreenPublishedComponentModels)
                {
                    // Every published entry is reset to "N/a" first, so only plugins still
                    // installed show an installed version.
                    screenPublishedPluginAbundantViewModel.FiltrationComponentModel.InitiateMode = "N/a";
                }
                foreach (var screenInstallPluginAbundantViewModel in ScreenInstallComponentModels)
                {
                    foreach (var screenPublishedPluginAbundantViewModel in ScreenPublishedComponentModels)
                    {
                        // Every installed entry is checked against every published entry by plugin
                        // name, ignoring case; installed entries without a Version are skipped.
                        if (screenInstallPluginAbundantViewModel.FiltrationComponentModel.Version != null &&
                            screenInstallPluginAbundantViewModel.FiltrationComponentModel.PluginName!.Equals(screenPublishedPluginAbundantViewModel.FiltrationComponentModel.PluginName, StringComparison.OrdinalIgnoreCase))
                        {
                            // Example: installed "Foo" at 1.2 and published "foo" with versions
                            // 1.5 and 1.2. The published entry's InitiateMode becomes "1.2". The
                            // installed entry shows its update control, shares the published
                            // VersionItems object as UpdateVersionItems, and takes the published
                            // SelectVersion as its default target.
                            screenPublishedPluginAbundantViewModel.FiltrationComponentModel.InitiateMode = screenInstallPluginAbundantViewModel.FiltrationComponentModel.Version;
                            screenInstallPluginAbundantViewModel.InstalledUpdateEnabled = Visibility.Visible;
                            screenInstallPluginAbundantViewModel.UpdateVersionItems = screenPublishedPluginAbundantViewModel.VersionItems;
                            screenInstallPluginAbundantViewModel.SelectUpdateVersion = screenPublishedPluginAbundantViewModel.SelectVersion;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Groups by exact PluginName and orders the groups by name ignoring case. It sorts each
        /// group's models with VersionHelper.VersionComparison on Version and takes the last one;
        /// groups are never empty, so no group yields a default.
        /// </summary>
        private static IEnumerable<ComponentModel> GetHighestVersions(List<ComponentModel> items)
        {
            return items
                .GroupBy(item => item.PluginName)
                .OrderBy(item => item.Key, StringComparer.OrdinalIgnoreCase)
                .Select(group => group.Sort((a, b) => VersionHelper.VersionComparison(a.Version, b.Version)).LastOrDefault());
        }
        /// <summary>
        /// Leaving keeps all state; the next OnNavigatedToAsync returns at once because
        /// _isInitialized stays set.
        /// </summary>
        public Task OnNavigatedFromAsync()
        {
            return Task.CompletedTask;
        }

        public void AttachEvents()
        {
            // Each call adds one more subscription, so it needs a matching DetachEvents to avoid
            // repeated handler calls.
            _deviceManagementService.DeviceControl += DeviceManagementService_DeviceControl;
        }

        public void DetachEvents()
        {
            _deviceManagementService.DeviceControl -= DeviceManagementService_DeviceControl;
        }

        private void DeviceManagementService_DeviceControl(object sender, DeviceControlEventArgs<IDevice> e)
        {
        }

        /// <summary>
        /// If the text contains "SF" anywhere, ignoring case, it is cut to its first three
        /// characters; otherwise it comes back unchanged. Examples: "SF100A" gives "SF1", "ABSF9"
        /// gives "ABS", "SF" stays "SF" since it is shorter than three, and "X200" stays "X200".
        /// </summary>
        public string SpanName(string input)
        {
            if (input.IndexOf("SF", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                if (input.Length < 3)
                {
                    return input;
                }
                return input.Substring(0, 3);
            }
            return input;
        }
        #endregion

    }
}
