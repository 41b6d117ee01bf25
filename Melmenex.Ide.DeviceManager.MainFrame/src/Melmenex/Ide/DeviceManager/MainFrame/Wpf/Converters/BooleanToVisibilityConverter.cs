/*
 * Maps a boolean to WPF Visibility for bindings and back again, using Collapsed rather than
 * Hidden, so a false value also gives up the element's layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Converters
{
    /// <summary>
    /// Class BooleanToVisibilityConverter.
    /// Implements the <see cref="IValueConverter" />
    /// </summary>
    /// <seealso cref="IValueConverter" />
    internal class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a real true gives Visible; false, null and any non-bool value all give
            // Collapsed.
            return value is bool boolValue && boolValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visible converts back to true, so Hidden and Collapsed both become false, and a
            // value that is not a Visibility also gives false.
            return value is Visibility visibility && visibility == Visibility.Visible;
        }
        
    }
}
