/*
 * Builds the device management navigation tree from plugins and tracks the connection state and
 * scan updates of one device. Initialize resolves every group and page plugin, nests each page
 * under the group whose Name equals its GroupName, keeps the remaining pages at top level, and
 * orders the result by Priority before wrapping it in NavigationViewItems. Device must be set
 * before AttachEvents, which subscribes to the device's pooled ACP client and the service's
 * scan-completed event. DetachEvents removes the same handlers.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.Utilities.Common;
using Melmenex.Ide.DeviceManager.Wpf.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmenex.Ide.PluginCore;
using System.Windows.Controls;
using Melmenex.Ide.Resources.Controls;
using System.Windows.Media;
using System.Windows;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc;
using melmenex.acpsharp.acp;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    public class DeviceManagementViewModel : ViewModelBase
    {
        private readonly IDeviceManagementService _deviceManagementService;
        private readonly IAcpClientPool<AcpClient> _acpClientPool;

        private IDevice _device;
        public IDevice Device
        {
            get => _device;
            set => SetProperty(ref _device, value);
        }
        public ObservableCollection<NavigationViewItem> NavigationItems { get; set; }
        internal IDictionary<Type, object> Pages { get; } = new Dictionary<Type, object>();

        public DeviceManagementViewModel(IDeviceManagementService deviceManagementService, IAcpClientPool<AcpClient> acpClientPool)
        {
            _deviceManagementService = deviceManagementService;
            _acpClientPool = acpClientPool;

            Initialize();
        }

        private void Initialize()
        {
            // Pages are materialized into a List because FindAllPages removes grouped pages from
            // it.
            var groups = PluginManager.Instance.ResolveAll<IDeviceManagementGroup>().ToList();
            var pages = PluginManager.Instance.ResolveAll<IDeviceManagementPage>().ToList();
            // The removal relies on Concat enumerating all groups before it reads pages. So when
            // ToArray runs, grouped pages are already gone and only ungrouped pages reach the
            // second Select. OrderBy is stable, so a group and a top-level page with equal
            // Priority keep that order: group first.
            var itemDatas = groups.Select((group) => ConvertGroupToNavigationViewItemData(group, FindAllPages(group.Name, pages)))
                .Concat(pages.Select((page) => ConvertPageToNavigationViewItemData(page)))
                .OrderBy((data) => data.Priority).ToArray();
            NavigationItems = new ObservableCollection<NavigationViewItem>(GetNavigationViewItems(itemDatas));
        }

        /// <summary>
        /// Recurses into group children. MenuItemsSource gets an unmaterialized sequence, so each
        /// enumeration of it builds new NavigationViewItem objects. Only the top level is fixed in
        /// the ObservableCollection.
        /// </summary>
        private static IEnumerable<NavigationViewItem> GetNavigationViewItems(IEnumerable<NavigationViewItemData> itemDatas)
        {
            return itemDatas.Select((item) =>
            {
                return new NavigationViewItem()
                {
                    Content = item.Name,
                    Icon = item.Icon,
                    TargetPageType = item.Type,
                    MenuItemsSource = item.Items == null ? null : GetNavigationViewItems(item.Items)
                };
            });
        }

        /// <summary>
        /// Walks the list backwards so RemoveAt never shifts an index not yet visited. Example:
        /// pages [A(g1), B(g2), C(g1)] with group g1 takes C at i=2, then A at i=0, and leaves [B].
        /// The items [C, A] are then sorted by Priority. If two groups share a name, the first one
        /// takes every matching page.
        /// </summary>
        private static NavigationViewItemData[] FindAllPages (string gropuName, List<IDeviceManagementPage> pages)
        {
            List<NavigationViewItemData> items = new List<NavigationViewItemData>();
            for (int i = pages.Count - 1; i >= 0; i--)
            {
                var page = pages[i];
                // Ordinal, case-sensitive match; a null GroupName only matches a group whose Name
                // is null.
                if(string.Equals(page.GroupName, gropuName))
                {
                    items.Add(ConvertPageToNavigationViewItemData(page));
                    pages.RemoveAt(i);
                }
            }
            items.Sort((a, b) => a.Priority - b.Priority);
            return items.ToArray();
        }

        /// <summary>
        /// Icon is null when IconKey is null, when the resource is not found, or when the resource
        /// is not an ImageSource. Otherwise it becomes a 16x16 ImageIcon. Items is not set, so
        /// pages have no children.
        /// </summary>
        private static NavigationViewItemData ConvertPageToNavigationViewItemData(IDeviceManagementPage page)
        {
            return new NavigationViewItemData()
            {
                Name = page.Name,
                Description = page.Description,
                Icon = page.IconKey is null ? null : Application.Current.TryFindResource(page.IconKey) is ImageSource imageSource
                    ? new ImageIcon { Source = imageSource, Width = 16, Height = 16 } : null,
                Type = page.Type,
                Priority = page.Priority,
            };
        }

        /// <summary>
        /// Items always comes from FindAllPages and is never null. A group with no matching pages
        /// therefore still gets an empty MenuItemsSource.
        /// </summary>
        private static NavigationViewItemData ConvertGroupToNavigationViewItemData(IDeviceManagementGroup group, NavigationViewItemData[] items)
        {
            return new NavigationViewItemData()
            {
                Name = group.Name,
                Description = group.Description,
                Icon = group.IconKey is null ? null : Application.Current.TryFindResource(group.IconKey) is ImageSource imageSource
                    ? new ImageIcon { Source = imageSource, Width = 16, Height = 16 } : null,
                Type = group.Type,
                Priority = group.Priority,
                Items = items,
            };
        }

        /// <summary>
        /// Starts true (see the field below), so the UI shows connected until the first connection
        /// callback reports otherwise.
        /// </summary>
        public bool IsConnected
        {
            get => _isConnected;
            set => SetProperty(ref _isConnected, value);
        }
        private bool _isConnected = true;
        /// <summary>
        /// Throws if Device is null. GetOrAdd may create the pool entry for this IP. Scan
        /// completion only swaps Device for one with the same DeviceIp, so DetachEvents finds the
        /// same client.
        /// </summary>
        public void AttachEvents()
        {
            var client = _acpClientPool.GetOrAdd(Device.DeviceIp);
            client.ConnStateCallback += ConnStateCallback;
            _deviceManagementService.DeviceScanCompleted += DeviceManagementService_DeviceScanCompleted;
        }

        public void DetachEvents()
        {
            var client = _acpClientPool.GetOrAdd(Device.DeviceIp);
            client.ConnStateCallback -= ConnStateCallback;
            _deviceManagementService.DeviceScanCompleted -= DeviceManagementService_DeviceScanCompleted;
        }

        /// <summary>
        /// The callback may arrive off the UI thread, so Invoke runs the update on the dispatcher
        /// and blocks until it is done. Every state except ConnReady sets IsConnected to false.
        /// </summary>
        private void ConnStateCallback(ConnState state)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                /// 不使用 <see cref="ConnState.ConnClosing"/>
                /// <see cref="ConnState.ConnClosing"/> 不代表连接已关闭
                return IsConnected = state == ConnState.ConnReady;
            });
        }

        /// <summary>
        /// Ignores scans of other devices. A match replaces the whole Device, and SetProperty
        /// notifies bindings.
        /// </summary>
        private void DeviceManagementService_DeviceScanCompleted(object sender, DeviceScanCompletedEventArgs e)
        {
            if (e.Device.DeviceIp == Device.DeviceIp)
            {
                Device = e.Device;
            }
        }
    }
}
