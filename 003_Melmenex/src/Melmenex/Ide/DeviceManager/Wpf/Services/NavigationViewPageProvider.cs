/*
 * Supplies page instances to a navigation view. It keeps one instance per page type in the Pages
 * map of the enclosing DeviceManagementView's view model, so returning to a page reuses the same
 * object. With no such ancestor, or no Pages map, a new instance is resolved on every call.
 */
using System;
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Helpers;

namespace Melmenex.Ide.DeviceManager.Wpf.Services
{
    internal class NavigationViewPageProvider : INavigationViewPageProvider
    {
        public object GetPage(INavigationView navigationView, Type pageType)
        {
            var deviceManagementView = VisualTreeHelperEx.FindAncestorByType<DeviceManagementView>(navigationView as System.Windows.DependencyObject);
            var pages = deviceManagementView?.ViewModel.Pages;
            if (pages == null)
            {
                return PluginManager.Instance.Resolve(pageType);
            }

            if (!pages.TryGetValue(pageType, out object page))
            {
                pages.Add(pageType, page = PluginManager.Instance.Resolve(pageType));
            }

            return page;
        }
    }
}
