/*
 * Backs a view that splits a device's CPU cores between a real-time list and a non-real-time list.
 * GetCpuInfo loads the model name and the isolation state through the service, then fills the two
 * displayed lists and two snapshot lists. AddCpuInfo and DeleteCpuInfo move one core at a time
 * between the lists, keeping each list in ascending order by core number. CheckCommand sends both
 * lists to the device and can then reboot it and wait for it to come back. On success it reloads;
 * on failure Rollback restores the snapshot. A request counter makes an older, slower load drop
 * its results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Models;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Properties;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Services;
using Melmenex.Ide.DeviceManager.CpuCoreDistribution.Views;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.Utilities.Extensions;
using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.ViewModels
{
    public class CpuCoreDistributionViewModel : ViewModelBase, INavigationViewModelBase<IDevice>, INavigationAware
    {
        private int _totalCpu;
        private string _modelName;
        public int TotalCpu { get { return _totalCpu; } set { SetProperty(ref _totalCpu, value); } }
        public string ModelName { get { return _modelName; } set { SetProperty(ref _modelName, value); } }

        private int _distributableCount;
        public int DistributableCount { get { return _distributableCount; } set { SetProperty(ref _distributableCount, value); } }
        private ObservableCollection<CpuCoreInfo> _realTimeDomainInfo = new ObservableCollection<CpuCoreInfo>();
        private ObservableCollection<CpuCoreInfo> _nonRealTimeDomainInfo = new ObservableCollection<CpuCoreInfo>();
        /// <summary>
        /// Snapshot of the last loaded state, used only by Rollback. Rollback puts these same
        /// objects back into the displayed lists rather than copies.
        /// </summary>
        private readonly List<CpuCoreInfo> InitRealTimeDomainInfo=new List<CpuCoreInfo>();
        private readonly List<CpuCoreInfo> InitNonRealTimeDomainInfo=new List<CpuCoreInfo>();
        /// <summary>
        /// Set to true when the user declines the reboot after a successful set; each GetCpuInfo
        /// call resets it to false.
        /// </summary>
        private bool _isRestarStatus;

        /// <summary>
        /// Makes the first navigation load the data; later navigations keep what is shown until
        /// Refresh is used.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Incremented by every GetCpuInfo call. A load whose number is no longer current stops
        /// after its next await.
        /// </summary>
        private int _cpuInfoRequest;

        private ICommand _checkCommand;
        private ICommand _refreshCommand;
        private readonly ICpuCoreDistributionService _cpuCoreDistributionService;

        private RelayCommand<CpuCoreInfo> _addCpuInfo;
        private RelayCommand<CpuCoreInfo> _deleteCpuInfo;
        private IDevice _device;
        

        public CpuCoreDistributionViewModel(ICpuCoreDistributionService cpuCoreDistributionService)
        {
            _cpuCoreDistributionService = cpuCoreDistributionService;
        }

        public bool IsRestarStatus
        {
            get => _isRestarStatus;
            set => SetProperty(ref _isRestarStatus, value);
        }

        public ObservableCollection<CpuCoreInfo> RealTimeDomainInfo
        {
            get { return _realTimeDomainInfo; }
            set { SetProperty(ref _realTimeDomainInfo, value); }
        }

        public ObservableCollection<CpuCoreInfo> NonRealTimeDomainInfo
        {
            get { return _nonRealTimeDomainInfo; }
            set { SetProperty(ref _nonRealTimeDomainInfo, value); }
        }

        public async Task OnNavigatedToAsync()
        {
            // Runs on the UI thread. GetCpuInfo is async void, so the dispatched action finishes
            // at GetCpuInfo's first await, not when loading is done, and _isInitialized is set
            // while the load is still running.
            await Application.Current?.Dispatcher.InvokeAsync(() =>
            {
                if (_isInitialized)
                {
                    return;
                }

                GetCpuInfo();
                _isInitialized = true;
            });
        }

        public async void GetCpuInfo()
        {
            // Example: Refresh clicked twice. The first load gets 1 and the second gets 2. When
            // the first load's service call returns, 1 != 2, so it returns without touching the
            // lists.
            var request = ++_cpuInfoRequest;
            IsRestarStatus = false;
            if (RealTimeDomainInfo != null || NonRealTimeDomainInfo != null)
            {
                // The lists are cleared before any call. If a call fails, the view is left with
                // empty lists.
                RealTimeDomainInfo.Clear();
                InitRealTimeDomainInfo.Clear();
                NonRealTimeDomainInfo.Clear();
                InitNonRealTimeDomainInfo.Clear();
            }

            var getCpuInfoOutput=await _cpuCoreDistributionService.GetCpuInfoAsync(Device.DeviceIp);
            // A null result means the service has already shown its error.
            if (getCpuInfoOutput == null || request != _cpuInfoRequest)
            {
                return;
            }
            ModelName = getCpuInfoOutput.ModelName;
            var response =
                await _cpuCoreDistributionService.GetCpuIsolationAsync(Device.DeviceIp);
            if (response == null || request != _cpuInfoRequest)
            {
                return;
            }
            // The core count comes from the isolation reply, not from the CPU info reply.
            TotalCpu = response.TotalCpu;
            DistributableCount = response.MaxIsolatedCpus;
            // Each core number from 0 to TotalCpu-1 goes to the real-time list if it is in
            // IsolatedCpus, and to the other list if not. It is marked unavailable if it is in
            // UnsupportedCpus. Example: TotalCpu 4, IsolatedCpus [2,3], UnsupportedCpus [0] gives
            // real-time 2 and 3, both available, and non-real-time 0 (unavailable) and 1. Numbers
            // at or above TotalCpu are never looked at.
            for (var i = 0; i < TotalCpu; i++)
            {
                if (Array.Exists(response.IsolatedCpus.ToArray(), element => element == i))
                {
                    if (Array.Exists(response.UnsupportedCpus.ToArray(), element => element == i))
                    {
                        RealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = false, Number = i});
                        // The snapshot gets its own instances, built with the same values as the
                        // displayed entry.
                        InitRealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = false, Number = i});
                    }
                    else
                    {
                        RealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = true, Number = i});
                        InitRealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = true, Number = i});
                    }
                }
                else
                {
                    if (Array.Exists(response.UnsupportedCpus.ToArray(), element => element == i))
                    {
                        NonRealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = false, Number = i});
                        InitNonRealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = false, Number = i});
                    }
                    else
                    {
                        NonRealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = true, Number = i});
                        InitNonRealTimeDomainInfo.Add(new CpuCoreInfo(){IsAvailable = true, Number = i});
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the displayed lists with the snapshot taken by the last GetCpuInfo; the moves
        /// made since then are lost.
        /// </summary>
        public void Rollback()
        {
            RealTimeDomainInfo.Clear();
            NonRealTimeDomainInfo.Clear();
            foreach (var information in InitRealTimeDomainInfo)
            {
                RealTimeDomainInfo.Add(information);
            }
            foreach (var information in InitNonRealTimeDomainInfo)
            {
                NonRealTimeDomainInfo.Add(information);
            }
        }
        public ICommand CheckCommand
        {
            // Flow: send the split, then ask whether to reboot. On Yes, reboot and wait for the
            // device; on No, mark that a restart is pending. Any failure on the way restores the
            // loaded split.
            get => _checkCommand ?? (_checkCommand = new RelayCommand<DependencyObject>(async (obj) =>
            {
                try
                {
                    var cancellationTokenSource = new CancellationTokenSource();
                    // The same source both limits the polling in SetCpuIsolationAsync to 10
                    // seconds and is handed to the progress window.
                    cancellationTokenSource.CancelAfter(10*1000);
                    // A false result covers a refused or failed set as well as a timeout while
                    // waiting for the device to report the pending restart.
                    if (!await ProgressHelper.ShowProgressRingWindow(Properties.Resources.CheckKernelStatus,
                            _cpuCoreDistributionService.SetCpuIsolationAsync(Device.DeviceIp,RealTimeDomainInfo, NonRealTimeDomainInfo, cancellationTokenSource.Token),
                            cancellationTokenSource,
                            obj?.FindWindow()))
                    {
                        Rollback();
                        return;
                    }
                    if (MessageBox.Show(Properties.Resources.CoreSuccess, Application.Current?.MainWindow?.Title??"MetaFacture",
                        MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        // The reboot reply is not checked; the wait below decides whether the
                        // device came back.
                        await _cpuCoreDistributionService.ExecuteRebootAsync(Device.DeviceIp);
                        cancellationTokenSource = new CancellationTokenSource();
                        // A fresh source is needed because the first one may already be cancelled;
                        // the device gets 60 seconds to answer again.
                        cancellationTokenSource.CancelAfter(60 * 1000);
                        if (await ProgressHelper.ShowProgressRingWindow(Properties.Resources.RestartingMachine,
                                RebootCompletedAsync(cancellationTokenSource.Token), cancellationTokenSource,
                                obj?.FindWindow()))
                        {
                            // Reloads from the device so that the lists show the split the device
                            // applied after restarting.
                            GetCpuInfo();
                            return;
                        }
                        else
                        {
                            Rollback();
                        }
                    }
                    else
                    {
                        // The split stays as edited and is marked as waiting for a restart.
                        IsRestarStatus = true;
                    }
                }
                catch (Exception)
                {
                }
            }));
        }
        public ICommand RefreshCommand
        {
            get => _refreshCommand ?? (_refreshCommand = new RelayCommand<DependencyObject>((obj) =>
            {
                try
                {
                    GetCpuInfo();
                }
                catch (Exception)
                {
                }
            }));
        }
        /// <summary>
        /// Waits 3 seconds first, then asks for CPU info once per second until a reply comes (true)
        /// or the token is cancelled (false). Each failed poll goes through GetCpuInfoAsync, which
        /// shows its error message box.
        /// </summary>
        private async Task<bool> RebootCompletedAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Delay(3000);
                while (true)
                {
                    var response =
                        await _cpuCoreDistributionService.GetCpuInfoAsync(Device.DeviceIp);
                    // Checked after the call, so a reply that arrives after cancellation still
                    // yields false.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                    if (response != null)
                    {
                        return true;
                    }
                    await Task.Delay(1000);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        public RelayCommand<CpuCoreInfo> AddCpuInfo
        {
            get
            {
                if (_addCpuInfo == null)
                {
                    _addCpuInfo = new RelayCommand<CpuCoreInfo>(AddCpuInfo_Execute, AddCpuInfo_CanExecute);
                }

                return _addCpuInfo;
            }
        }
        /// <summary>
        /// Moves a core from the non-real-time list to the real-time list. The move is refused
        /// while only one non-real-time core is left, so that list never becomes empty. Example:
        /// non-real-time [1] and real-time [0,2,3]; adding 1 shows the NotSeparable message and
        /// changes nothing.
        /// </summary>
        private void AddCpuInfo_Execute(CpuCoreInfo parameter)
        {
            if (parameter == null)
            {
                return;
            }

            if (NonRealTimeDomainInfo.Count == 1)
            {
                ShowNotSeparable();
                return;
            }
            // The insert comes first and keeps ascending order. Remove then finds the same object
            // by reference, since CpuCoreInfo does not override Equals.
            Insert(RealTimeDomainInfo, parameter, (x, y) => x.Number.CompareTo(y.Number));
            NonRealTimeDomainInfo.Remove(parameter);
        }
        /// <summary>
        /// Always allowed; the refusal is made inside the execute method instead.
        /// </summary>
        private bool AddCpuInfo_CanExecute(object parameter)
        {
            return true;
        }
        public RelayCommand<CpuCoreInfo> DeleteCpuInfo
        {
            get
            {
                if (_deleteCpuInfo == null)
                {
                    _deleteCpuInfo = new RelayCommand<CpuCoreInfo>(DeleteCpuInfo_Execute, DeleteCpuInfo_CanExecute);
                }

                return _deleteCpuInfo;
            }
        }

        /// <summary>
        /// Mirrors AddCpuInfo_Execute in the other direction: it keeps at least one core in the
        /// real-time list.
        /// </summary>
        private void DeleteCpuInfo_Execute(CpuCoreInfo parameter)
        {
            if (parameter == null)
            {
                return;
            }

            if (RealTimeDomainInfo.Count == 1)
            {
                ShowNotSeparable();
                return;
            }
            Insert(NonRealTimeDomainInfo, parameter, (x, y) => x.Number.CompareTo(y.Number));
            RealTimeDomainInfo.Remove(parameter);
        }
        private bool DeleteCpuInfo_CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// Kept out of the moves, so that they load WPF (the message box) only when refused.
        /// </summary>
        private static void ShowNotSeparable()
        {
            MessageBox.Show(Properties.Resources.NotSeparable, "MetaFacture",
                MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        /// <summary>
        /// Nothing to release or save when the view is left.
        /// </summary>
        public Task OnNavigatedFromAsync()
        {
            return Task.CompletedTask;
        }

        public IDevice Device
        {
            get => _device;
            set => SetProperty(ref _device, value);
        }
        /// <summary>
        /// Sorted insert: the list must already be in the order the comparison gives, or the
        /// position found is meaningless.
        /// </summary>
        public static void Insert<T>(IList<T> source, T item, Comparison<T> comparison)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (comparison == null)
            {
                throw new ArgumentNullException(nameof(comparison));
            }

            var index = GetInsertIndex(source, item, comparison);
            source.Insert(index, item);
        }
        /// <summary>
        /// Linear scan that counts the elements until the first one that compares greater than the
        /// item. An empty source gives 0, and an item greater than every element gives the element
        /// count.
        /// </summary>
        public static int GetInsertIndex<T>(IEnumerable<T> source, T item, Comparison<T> comparison)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (comparison == null)
            {
                throw new ArgumentNullException(nameof(comparison));
            }

            var index = 0;
            foreach (var variable in source)
            {
                // Using > 0 rather than >= 0 places the item after any equal elements. Example:
                // [0,2,5] with item 3: 0 and 2 are not greater, 5 is, so the index is 2 and the
                // list becomes [0,2,3,5].
                if (comparison(variable, item) > 0)
                {
                    break;
                }
                index++;
            }

            return index;
        }
    }
}
