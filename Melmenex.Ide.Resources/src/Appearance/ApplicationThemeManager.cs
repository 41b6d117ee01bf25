using System;
using System.Linq;
using System.Windows;

namespace Melmenex.Ide.Resources.Appearance
{
    public static class ApplicationThemeManager
    {
        private const string ThemesPath = "pack://application:,,,/Melmenex.Ide.Resources;component/Themes/";

        private static ApplicationTheme _appTheme = ApplicationTheme.Light;

        /// <summary>
        /// The theme in use (Light until set). Setting it puts Themes/Light.xaml or Themes/Dark.xaml
        /// of this assembly into the application's merged resources, in place of the other one.
        /// </summary>
        public static ApplicationTheme AppTheme
        {
            get => _appTheme;
            set
            {
                _appTheme = value;

                var dictionaries = Application.Current?.Resources.MergedDictionaries;
                if (dictionaries == null)
                {
                    return;
                }

                foreach (var old in dictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith(ThemesPath, StringComparison.Ordinal)).ToList())
                {
                    dictionaries.Remove(old);
                }

                dictionaries.Add(new ResourceDictionary { Source = new Uri(ThemesPath + value + ".xaml", UriKind.Absolute) });
            }
        }
    }
}
