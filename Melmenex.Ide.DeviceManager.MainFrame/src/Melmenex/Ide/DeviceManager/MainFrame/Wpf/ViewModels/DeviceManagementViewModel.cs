/*
 * Builds the two-level navigation tree of the device management screen from the groups and pages
 * that plugins register, and tracks the current device and its connection state. Initialize nests
 * each page under the group whose name matches its GroupName and orders items by Priority. It then
 * records which group or page each item was built from, so a language change can rewrite captions
 * in place. AttachEvents and DetachEvents subscribe to the client for Device's IP and to scan
 * results, so they need Device set and should be called as a pair.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Models;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.Utilities.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xaml;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    public class DeviceManagementViewModel : ViewModelBase
    {
        private readonly IDeviceManagementService<IDevice> _deviceManagementService;
        private readonly IClientPool _clientPool;

        private IDevice _device;
        public IDevice Device 
        {
            get => _device;
            set => SetProperty(ref _device, value);
        }

        public ObservableCollection<NavigationViewItem> NavigationItems { get; set; }

        /// <summary>
        /// Maps each navigation item instance, at any depth, to the group or page it was built
        /// from. It is keyed by the item itself, so the mapping still works after Content is
        /// replaced.
        /// </summary>
        private readonly Dictionary<NavigationViewItem, object> _navigationItemWithGroupPagedic = new Dictionary<NavigationViewItem, object>();

        internal IDictionary<Type, object> Pages { get; } = new Dictionary<Type, object>();

        private bool _isConnected = true;

        public bool IsConnected
        {
            get => _isConnected;
            set => SetProperty(ref _isConnected, value);
        }

        public DeviceManagementViewModel(IDeviceManagementService<IDevice> deviceManagementService, IClientPool clientPool)
        {
            _deviceManagementService = deviceManagementService;
            _clientPool = clientPool;

            Initialize();
            // Subscribed after Initialize, so NavigationItems already exists when the handler
            // runs.
            deviceManagementService.LanguageChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(IsConnected));
                ChangeNavigationItemContent(NavigationItems, _navigationItemWithGroupPagedic);
            };
        }

        /// <summary>
        /// Walks the tree depth first and sets each mapped item's Content to the current Name of
        /// its group, or of its page when it is not a group. Unmapped items keep their Content, but
        /// their children are still visited. Pages have a null MenuItemsSource, which ends the
        /// recursion at the null check.
        /// </summary>
        private void ChangeNavigationItemContent(IEnumerable<NavigationViewItem>? navigationViewItems, IDictionary<NavigationViewItem, object> navigationItemWithGroupPagedic)
        {
            if (navigationViewItems is null) return;

            foreach (NavigationViewItem navigationViewItem in navigationViewItems)
            {
                if (navigationItemWithGroupPagedic.TryGetValue(navigationViewItem, out object? groupOrPage))
                {
                    navigationViewItem.Content = (groupOrPage as IDeviceManagementGroup)?.Name
                        ?? (groupOrPage as IDeviceManagementPage)?.Name;
                }
                ChangeNavigationItemContent(navigationViewItem.MenuItemsSource as IEnumerable<NavigationViewItem>,
                    navigationItemWithGroupPagedic);
            }
        }
        private void Initialize()
        {
            var groups = PluginManager.Instance.ResolveAll<IDeviceManagementGroup>().ToList();
            var pages = PluginManager.Instance.ResolveAll<IDeviceManagementPage>().ToList();

            // Copies are taken before FindAllPages removes grouped pages from pages, so the cache
            // step can still match the pages nested under groups.
            var tempGroups = groups.ToList();
            var tempPages = pages.ToList();
            // Concat and OrderBy run the group selector, and so every FindAllPages removal, before
            // the page selector reads pages. As a result, only pages with no matching group reach
            // the top level. Groups and those pages are then sorted together, e.g. group 2, page
            // 1, group 3 become page 1, group 2, group 3.
            var itemDatas = groups.Select(group => ConvertGroupToNavigationViewItemData(group, FindAllPages(group.Name, pages)))
                .Concat(pages.Select(page => ConvertPageToNavigationViewItemData(page)))
                .OrderBy(data => data.Priority).ToArray();
            NavigationItems = new ObservableCollection<NavigationViewItem>(GetNavigationViewItems(itemDatas));

            // Must run while each item's Content is still the Name it was built from, because
            // matching is by that string.
            CacheNavigationViewItems(NavigationItems, tempGroups, tempPages, _navigationItemWithGroupPagedic);
        }

        /// <summary>
        /// Pairs each item whose Content is a string with the first group, else the first page,
        /// that has exactly that Name. It descends into children only after a match, so an
        /// unmatched item is skipped together with its subtree.
        /// </summary>
        private static void CacheNavigationViewItems(IEnumerable<NavigationViewItem> navigationItems, IEnumerable<IDeviceManagementGroup> groups,
            IEnumerable<IDeviceManagementPage> pages, IDictionary<NavigationViewItem, object> navigationItemWithGroupPagedic)
        {
            if (navigationItems is null) return;

            foreach (NavigationViewItem item in navigationItems)
            {
                if (item.Content is string header)
                {
                    object groupOrPage = (object)groups.FirstOrDefault(group => group.Name == header)
                        ?? pages.FirstOrDefault(page => page.Name == header);

                    if (groupOrPage != null)
                    {
                        navigationItemWithGroupPagedic.Add(item, groupOrPage);
                        CacheNavigationViewItems(item.MenuItemsSource as IEnumerable<NavigationViewItem>, groups, pages,
                            navigationItemWithGroupPagedic);
                    }
                }
            }

        }

        /// <summary>
        /// A null Items (a page) gives no MenuItemsSource, while a group always gets an array,
        /// which is empty if it has no pages.
        /// </summary>
        private static NavigationViewItem[] GetNavigationViewItems(IEnumerable<NavigationViewItemData> itemDatas)
            => itemDatas.Select(item => new NavigationViewItem
            {
                Content = item.Name,
                Icon = item.Icon,
                TargetPageType = item.Type,
                MenuItemsSource = item.Items is null ? null : GetNavigationViewItems(item.Items)
            }).ToArray();

        /// <summary>
        /// Iterates from the end so RemoveAt does not shift entries not yet visited, and removes
        /// the matches from the caller's list. Results are sorted by ascending Priority, e.g. 5, 2,
        /// 9 gives 2, 5, 9.
        /// </summary>
        private static NavigationViewItemData[] FindAllPages(string gropuName, List<IDeviceManagementPage> pages)
        {
            var foundPages = new List<NavigationViewItemData>();
            for (var i = pages.Count - 1; i >= 0; i--)
            {
                IDeviceManagementPage page = pages[i];

                if (string.Equals(page.GroupName, gropuName))
                {
                    foundPages.Add(ConvertPageToNavigationViewItemData(page));
                    pages.RemoveAt(i);
                }
            }

            foundPages.Sort((a, b) => a.Priority - b.Priority);
            return foundPages.ToArray();
        }

        /// <summary>
        /// An icon is set only when IconKey resolves to an ImageSource in the application
        /// resources. Pages carry no Items, which marks them as leaves.
        /// </summary>
        private static NavigationViewItemData ConvertPageToNavigationViewItemData(IDeviceManagementPage page)
        => new()
        {
            Name = page.Name,
            Description = page.Description,
            Type = page.Type,
            Icon = page.IconKey != null && Application.Current.TryFindResource(page.IconKey) is ImageSource source
                ? new ImageIcon { Source = source, SourceKey = page.IconKey, Width = 16, Height = 16 }
                : null,
            Priority = page.Priority
        };

        private static NavigationViewItemData ConvertGroupToNavigationViewItemData(IDeviceManagementGroup group, NavigationViewItemData[] items)
        => new()
        {
            Name = group.Name,
            Description = group.Description,
            Type = group.Type,
            Icon = group.IconKey != null && Application.Current.TryFindResource(group.IconKey) is ImageSource source
                ? new ImageIcon { Source = source, SourceKey = group.IconKey, Width = 16, Height = 16 }
                : null,
            Priority = group.Priority,
            Items = items
        };

        public void AttachEvents()
        {
            _clientPool.GetOrAdd(Device.DeviceIp).ConnectionStatusChanged += DeviceManagementViewModel_ConnectionStatusChanged;
            _deviceManagementService.DeviceScanCompleted += DeviceManagementService_DeviceScanCompleted;
        }

        public void DetachEvents()
        {
            // Device is only replaced by a scan result with the same DeviceIp, so this reaches the
            // client for the same IP used in AttachEvents.
            _clientPool.GetOrAdd(Device.DeviceIp).ConnectionStatusChanged -= DeviceManagementViewModel_ConnectionStatusChanged;
            _deviceManagementService.DeviceScanCompleted -= DeviceManagementService_DeviceScanCompleted;
        }

        private void DeviceManagementViewModel_ConnectionStatusChanged(object? sender, ClientConnectionStatusChangedEventArgs e)
        {
            // Invoke runs the assignment on the UI thread and waits for it. Any status other than
            // Connected counts as disconnected.
            Application.Current.Dispatcher.Invoke(() => IsConnected = e.Status == ConnectionStatus.Connected);
        }

        private void DeviceManagementService_DeviceScanCompleted(object? sender, DeviceScanCompletedEventArgs<IDevice> e)
        {
            // Scan results for other devices are ignored. A match replaces the whole Device object
            // and raises its change notification.
            if (e.Device.DeviceIp == Device.DeviceIp)
            {
                Device = e.Device;
            }
        }
    }
}
