/*
 * Shows one page at a time beside a menu tree and tracks which menu items lead to it. Navigate
 * gets the page from PageProvider or builds it by reflection, and optionally sets its DataContext.
 * It then stores the page in the read-only CurrentPage, marks the matching items active, raises
 * Navigated, and finally tells the pages left and entered.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// A menu of <see cref="NavigationViewItem"/>s beside the page of the chosen item.
    /// </summary>
    public class NavigationView : Control, INavigationView
    {
        public static readonly DependencyProperty MenuItemsSourceProperty = DependencyProperty.Register(
            nameof(MenuItemsSource), typeof(IEnumerable), typeof(NavigationView));

        /// <summary>
        /// Read-only key: only Navigate can change CurrentPage.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentPagePropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(CurrentPage), typeof(object), typeof(NavigationView), new PropertyMetadata(null));

        public static readonly DependencyProperty CurrentPageProperty = CurrentPagePropertyKey.DependencyProperty;

        static NavigationView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationView),
                new FrameworkPropertyMetadata(typeof(NavigationView)));
        }

        /// <summary>
        /// The top-level <see cref="NavigationViewItem"/>s.
        /// </summary>
        public IEnumerable MenuItemsSource
        {
            get => (IEnumerable)GetValue(MenuItemsSourceProperty);
            set => SetValue(MenuItemsSourceProperty, value);
        }

        public object CurrentPage => GetValue(CurrentPageProperty);

        public INavigationViewPageProvider PageProvider { get; set; }

        public event NavigatedEventHandler Navigated;

        /// <summary>
        /// Shows the page of <paramref name="pageType"/>. The page left and the page shown are told
        /// (INavigationAware on the page or on its DataContext) after Navigated is raised.
        /// </summary>
        /// <returns><c>false</c> if no page was had for the type.</returns>
        public bool Navigate(Type pageType, object dataContext = null)
        {
            if (pageType == null)
            {
                return false;
            }

            // Without a provider, the type needs a public parameterless constructor, and a new
            // page is built on each call.
            object page = PageProvider != null ? PageProvider.GetPage(this, pageType) : Activator.CreateInstance(pageType);

            if (page == null)
            {
                return false;
            }

            // A page that is not a FrameworkElement takes no data context, and a null dataContext
            // leaves the page's own in place.
            if (dataContext != null && page is FrameworkElement element)
            {
                element.DataContext = dataContext;
            }

            // Read before the set, so the page being left can be told afterwards.
            object previous = CurrentPage;
            SetValue(CurrentPagePropertyKey, page);
            MarkActive(MenuItemsSource, pageType);

            Navigated?.Invoke(this, new NavigatedEventArgs(page));

            // A provider that returns the same instance again gets no from-notification, but the
            // page is still told it was navigated to. Neither returned task is awaited.
            if (!ReferenceEquals(previous, page))
            {
                GetNavigationAware(previous)?.OnNavigatedFromAsync();
            }
            GetNavigationAware(page)?.OnNavigatedToAsync();

            return true;
        }

        private static INavigationAware GetNavigationAware(object page)
        {
            // The page itself takes precedence over its DataContext.
            return page as INavigationAware ?? (page as FrameworkElement)?.DataContext as INavigationAware;
        }

        private static void MarkActive(IEnumerable items, Type pageType)
        {
            if (items == null)
            {
                return;
            }

            foreach (object item in items)
            {
                if (item is NavigationViewItem navigationViewItem)
                {
                    // Every item is set, so earlier marks are cleared. All items with the same
                    // target type become active, and none if nothing matches. Children of entries
                    // that are not NavigationViewItems are not visited.
                    navigationViewItem.IsActive = navigationViewItem.TargetPageType == pageType;
                    MarkActive(navigationViewItem.MenuItemsSource, pageType);
                }
            }
        }
    }
}
