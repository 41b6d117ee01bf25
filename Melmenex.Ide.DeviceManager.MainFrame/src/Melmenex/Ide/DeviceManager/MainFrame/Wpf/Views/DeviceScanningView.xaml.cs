/*
 * Code-behind for the device scanning list: it starts a scan whenever the control loads and
 * forwards grid and text box input to DeviceScanningViewModel.
 */
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views
{
    /// <summary>
    /// DeviceScanningView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceScanningView : UserControl
    {
        private readonly DeviceScanningViewModel _viewModel;
        public DeviceScanningView(DeviceScanningViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            DataContext = viewModel;

            // Loaded can fire again when the control is re-added to a visual tree, and each time
            // starts a new scan.
            Loaded += (s, e) =>
            {
                _viewModel.ScanCommand.Execute(null);
            };
        }

        private void ScanTimeoutTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Copies the binding validation state of the timeout box into the view model.
            _viewModel.IsValidConnectionTimeout = !Validation.GetHasError(sender as TextBox);
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The clicked element's DataContext is its row's DeviceViewModel. Only connected
            // devices open local management.
            if(e.OriginalSource is FrameworkElement element
                && element.DataContext is DeviceViewModel device
                && device.IsConnected)
            {
                this._viewModel.LocalManageCommand.Execute(device.Device);
            }
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Delete)
            {
                // Delete removes the row of the element holding focus from the device list.
                _viewModel.Devices.Remove((e.OriginalSource as FrameworkElement).DataContext as DeviceViewModel);
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if(dataGrid.SelectedItem is not null)
            {
                dataGrid.ScrollIntoView(dataGrid.SelectedItem);   
            }
        }
    }
}
