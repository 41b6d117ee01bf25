using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// An entry of a <see cref="NavigationView"/>: clicking it shows the page of TargetPageType.
    /// Its MenuItemsSource holds the entries listed under it.
    /// </summary>
    public class NavigationViewItem : ContentControl
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(IconElement), typeof(NavigationViewItem));

        public static readonly DependencyProperty TargetPageTypeProperty = DependencyProperty.Register(
            nameof(TargetPageType), typeof(Type), typeof(NavigationViewItem));

        public static readonly DependencyProperty MenuItemsSourceProperty = DependencyProperty.Register(
            nameof(MenuItemsSource), typeof(IEnumerable), typeof(NavigationViewItem));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(NavigationViewItem), new PropertyMetadata(false));

        static NavigationViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationViewItem),
                new FrameworkPropertyMetadata(typeof(NavigationViewItem)));
        }

        public IconElement Icon
        {
            get => (IconElement)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Type TargetPageType
        {
            get => (Type)GetValue(TargetPageTypeProperty);
            set => SetValue(TargetPageTypeProperty, value);
        }

        public IEnumerable MenuItemsSource
        {
            get => (IEnumerable)GetValue(MenuItemsSourceProperty);
            set => SetValue(MenuItemsSourceProperty, value);
        }

        /// <summary>
        /// Set by the navigation view while this entry's page is shown.
        /// </summary>
        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            // Handled, so the entries this one sits under do not navigate as well.
            if (TargetPageType != null)
            {
                VisualTreeHelperEx.FindAncestorByType<NavigationView>(this)?.Navigate(TargetPageType);
                e.Handled = true;
            }
        }
    }
}
