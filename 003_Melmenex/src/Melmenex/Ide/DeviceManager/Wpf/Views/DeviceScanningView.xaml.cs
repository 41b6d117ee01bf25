/*
 * Code-behind for the device scan list. It starts a scan whenever the view loads and passes
 * TextBox validation state to the view model. It turns grid double-clicks into local management of
 * connected devices, lets Delete remove rows, and keeps the selected row scrolled into view.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melmenex.Ide.DeviceManager.Wpf.ViewModels;

namespace Melmenex.Ide.DeviceManager.Wpf.Views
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
            // Loaded can fire again after the control is re-added to the tree, and each time it
            // starts a new scan.
            Loaded += (s, e) =>
            {
                _viewModel.ScanCommand.Execute(null);
            };
        }

        private void ScanTimeoutTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reads the WPF binding validation state, so an invalid timeout blocks use until the
            // text passes validation.
            _viewModel.IsValidConnectionTimeout = !Validation.GetHasError(sender as TextBox);
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Clicks that land on something other than a device row, or on a disconnected device,
            // do nothing.
            if (e.OriginalSource is FrameworkElement frameworkElement
                && frameworkElement.DataContext is DeviceViewModel deviceViewModel
                && deviceViewModel.IsConnected)
            {
                _viewModel.LocalManageCommand.Execute(deviceViewModel.Device);
            }
        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // Removes the row that owns the focused element, not necessarily the selected
                // rows.
                _viewModel.Devices.Remove((e.OriginalSource as FrameworkElement).DataContext as DeviceViewModel);
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var grid = sender as DataGrid;
            if (grid.SelectedItem != null)
            {
                grid.ScrollIntoView(grid.SelectedItem);
            }
        }
    }
}
