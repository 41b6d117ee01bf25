/*
 * Window hosting the device scanning view. It is sized to three quarters of the screen work area:
 * a 1920x1040 work area gives 1440x780. On load it hands the scanning view to its view model. Each
 * time it becomes visible, it shows the OK and Cancel buttons only when shown through ShowDialog.
 * While the application's main window is open, closing this window hides it and notifies the
 * service instead. When the main window closes, this window really closes.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.Wpf.ViewModels;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.Resources.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using Melmenex.Ide.PluginCore;

namespace Melmenex.Ide.DeviceManager.Wpf.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : FluentWindow
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly IDeviceManagementService _deviceManagementService;

        public MainWindow(MainWindowViewModel viewModel, IDeviceManagementService deviceManagementService)
        {
            _deviceManagementService = deviceManagementService;
            _viewModel = viewModel;
            InitializeComponent();

            // 设置宽高为当前屏幕工作区的 3/4
            Width = SystemParameters.WorkArea.Width * 0.75;
            Height = SystemParameters.WorkArea.Height * 0.75;

            DataContext = viewModel;
            Loaded += (s, e) =>
            {
                var view = PluginManager.Instance.Resolve<DeviceScanningView>();
                _viewModel.DeviceScanningView = view;
            };

            // 监听 IsVisibleChanged 事件
            IsVisibleChanged += (s, e) =>
            {
                // Reads Window's non-public _showingAsDialog field by reflection. If the field is
                // missing or not a bool, the buttons stay collapsed.
                if (e.NewValue is bool isVisible && isVisible)
                {
                    var view = PluginManager.Instance.Resolve<DeviceScanningView>();
                    // 当窗口可见状态变为 true 时检查 _showingAsDialog
                    var showingAsDialog = typeof(Window).GetField("_showingAsDialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(this) as bool? ?? false;
                    view.Btn_OK.Visibility = view.Btn_Cancel.Visibility = showingAsDialog ? Visibility.Visible : Visibility.Collapsed;
                }
            };

            // Only when another window is the application's main window; this window then follows
            // its close.
            if (Application.Current.MainWindow != null && Application.Current.MainWindow != this)
            {
                Application.Current.MainWindow.Closed += MainWindow_Closed;
            }
        }

        /// <summary>
        /// Set before the forced Close so OnClosing lets that close through instead of hiding.
        /// </summary>
        private bool _isMainWindowClosed;
        private void MainWindow_Closed(object sender, EventArgs e)
        {
            _isMainWindowClosed = true;
            Close();
        }

        internal IDevice Device { get; set; }

        /// <summary>
        /// A user close of a secondary window is cancelled and turned into Hide, so its state
        /// survives for reuse. If this window is itself the main window, it closes normally.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!_isMainWindowClosed)
            {
                if (Application.Current?.MainWindow != this)
                {
                    e.Cancel = true;
                    Hide();

                    // Tells listeners the window is hidden, since no Closed event will follow.
                    _deviceManagementService.NotifyDeviceScanningWindowHidden(EventArgs.Empty);
                }
            }

            base.OnClosing(e);
        }
    }
}
