/*
 * Maps a bound bool to WPF visibility: true shows the element, while false, null or any non-bool
 * value collapses it. ConvertBack throws, so only one-way bindings can use it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace melmenex.ide.opcuaeditor.Convers
{
    public sealed class BoolVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isVisible = value is bool flag && flag;
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
