/*
 * View model for the main window; it holds the DeviceScanningView to show and raises change
 * notification through SetProperty when that view is replaced.
 */
using Melmenex.Ide.DeviceManager.Wpf.Views;
using Melmenex.Ide.Utilities.Common;

namespace Melmenex.Ide.DeviceManager.Wpf.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private DeviceScanningView _deviceScanningView;

        public DeviceScanningView DeviceScanningView
        {
            get => _deviceScanningView;
            set => SetProperty(ref _deviceScanningView, value);
        }
    }
}
