/*
 * Backs the main window's theme and language toggles and holds the device scanning view the window
 * shows. The theme toggle writes the global ApplicationThemeManager.AppTheme and then re-raises
 * IsLight. The language toggle flips IsEnglish, raises its change and broadcasts the chosen
 * culture through the device management service resolved from the plugin manager.
 */
using Melmenex.Ide.DeviceManager.MainFrame.Properties;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.Resources.Appearance;
using Melmenex.Ide.Utilities.Common;
using System.Windows.Input;
using System.Globalization;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.DeviceManager.Core;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private DeviceScanningView _deviceScanningView;
        private bool _showTitleHeader;
        private ICommand _changeThemeCommand;
        private ICommand _changeLanguageCommand;
        /// <summary>
        /// Chinese uses the zh-CHS culture name and English uses en-US; the language toggle
        /// switches between exactly these two.
        /// </summary>
        private static readonly CultureInfo zh_Culture = new CultureInfo("zh-CHS");
        private static readonly CultureInfo en_Culture = new CultureInfo("en-US");

        public DeviceScanningView DeviceScanningView { get => _deviceScanningView; set => SetProperty(ref _deviceScanningView, value); }

        /// <summary>
        /// 显示标题头部
        /// </summary>
        public bool ShowTitleHeader { get => _showTitleHeader; set => SetProperty(ref _showTitleHeader, value); }

        /// <summary>
        /// Computed from the global theme, so it raises no change by itself; ChangeThemeCommand
        /// raises it after switching.
        /// </summary>
        public bool IsLight => ApplicationThemeManager.AppTheme == ApplicationTheme.Light;

        public ICommand ChangeThemeCommand =>
            _changeThemeCommand ?? (_changeThemeCommand = new RelayCommand(() =>
            {
                // Dark switches to Light, and Light or any other theme switches to Dark.
                if (ApplicationThemeManager.AppTheme == ApplicationTheme.Dark)
                {
                    ApplicationThemeManager.AppTheme = ApplicationTheme.Light;
                }
                else
                {
                    ApplicationThemeManager.AppTheme = ApplicationTheme.Dark;
                }

                OnPropertyChanged(nameof(IsLight));
            }));

        public ICommand ChangeLanguageCommand =>
            _changeLanguageCommand ?? (_changeLanguageCommand = new RelayCommand(() =>
             {
                 CultureInfo culture;

                 if (IsEnglish)
                 {
                     IsEnglish = false;
                     culture = zh_Culture;
                 }
                 else
                 {
                     IsEnglish = true;
                     culture = en_Culture;
                 }
                 // IsEnglish has a private setter with no notification, so its change is raised
                 // here by hand before the culture is broadcast.
                 OnPropertyChanged(nameof(IsEnglish));
                 PluginManager.Instance.Resolve<IDeviceManagementService<TargetCore.IDevice>>().NotifyLanguageChanged(new LanguageChangedEventArgs(culture));
             }));

        /// <summary>
        /// Starts from the current UI culture. For example, en-GB gives "en" and true, so the first
        /// toggle selects zh-CHS; fr-FR gives false, so the first toggle selects en-US.
        /// </summary>
        public bool IsEnglish { get; private set; } = CultureInfo.CurrentUICulture?.TwoLetterISOLanguageName == "en";
    }
}
