/*
 * Supplies page objects for a navigation view, caching them per page type in the Pages dictionary
 * of the nearest enclosing DeviceManagementView's view model, so revisiting a page reuses its
 * instance.
 */
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.Resources.Controls;
using System;
using System.Windows;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Services
{
    /// <summary>
    /// Class NavigationViewPageProvider.
    /// Implements the <see cref="INavigationViewPageProvider" />
    /// </summary>
    /// <seealso cref="INavigationViewPageProvider" />
    internal class NavigationViewPageProvider : INavigationViewPageProvider
    {
        /// <summary>
        /// Gets the page.
        /// </summary>
        /// <param name="navigationView">The navigation view.</param>
        /// <param name="pageType">Type of the page.</param>
        /// <returns>System.Object.</returns>
        public object GetPage(INavigationView navigationView, Type pageType)
        {
            var deviceManagementViewPages = VisualTreeHelperEx.FindAncestorByType<DeviceManagementView>(navigationView as DependencyObject)?.ViewModel.Pages;

            // When the navigation view is not a DependencyObject or has no DeviceManagementView
            // ancestor, a freshly resolved page is returned each time and nothing is cached.
            if (deviceManagementViewPages is null)
            {
                return PluginCore.PluginManager.Instance.Resolve(pageType);
            }

            if (!deviceManagementViewPages.TryGetValue(pageType, out var page))
            {
                // The assignment inside the call both stores the resolved object and hands it back
                // as the result.
                deviceManagementViewPages.Add(pageType, page = PluginCore.PluginManager.Instance.Resolve(pageType));
            }

            return page;
        }
    }
}
