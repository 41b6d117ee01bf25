/*
 * Window hosting the device scanning view. When it is not the application's main window, closing
 * hides it instead, so the same instance can be shown again. Each time it becomes visible, it
 * decides whether the scanning view's OK and Cancel buttons appear and, when shown as a dialog,
 * centers itself over its owner. IsShowOKCancelButton must therefore be set before the window is
 * shown.
 */
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Services;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using Melmenex.Ide.PluginCore;
using Melmenex.Ide.Resources.Controls;
using Melmenex.Ide.TargetCore;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : FluentWindow
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly DeviceManagementService _deviceManagementService;
        public MainWindow(MainWindowViewModel viewModel, DeviceManagementService deviceManagementService)
        {
            _deviceManagementService = deviceManagementService;
            _viewModel = viewModel;
            InitializeComponent();

            // Sized to three quarters of the work area, e.g. a 1920 by 1040 work area gives 1440
            // by 780.
            Width = SystemParameters.WorkArea.Width * 0.75;
            Height = SystemParameters.WorkArea.Height * 0.75;

            DataContext = viewModel;
            // The title header shows only on the main window. The value is stored in the view
            // model.
            ShowTitleHeader = this == Application.Current.MainWindow;

            Loaded += (s, e) =>
            {
                _viewModel.DeviceScanningView = PluginManager.Instance.Resolve<Views.DeviceScanningView>();
            };

            IsVisibleChanged += (s, e) =>
            {
                if(e.NewValue is true)
                {
                    var view = PluginManager.Instance.Resolve<DeviceScanningView>();

                    // Both buttons appear only for a modal window with IsShowOKCancelButton set;
                    // otherwise both are collapsed.
                    view.Btn_OK.Visibility = IsModal && IsShowOKCancelButton ? Visibility.Visible : Visibility.Collapsed;
                    view.Btn_Cancel.Visibility = IsModal && IsShowOKCancelButton ? Visibility.Visible : Visibility.Collapsed;

                    if (IsModal)
                    {
                        CenterToParent(this, Owner);
                    }
                }
            };
        }

        // 判断是否为模态窗口
        private bool IsModal
        {
            get
            {
                // Reads WPF's non-public _showingAsDialog field through reflection. If the field
                // is not found, the window counts as non-modal.
                var fieldInfo = typeof(Window).GetField("_showingAsDialog", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                return fieldInfo?.GetValue(this) is true;
            }
        }

        // 根据父窗口居中当前窗口（支持模态和非模态）
        private static void CenterToParent(Window child, Window parent)
        {
            if (child == null || parent == null) return;

            // 获取父窗口的 DPI 缩放比例
            var source = PresentationSource.FromVisual(parent);
            // PointToScreen returns device pixels while Left and Top are device-independent units,
            // so sizes are scaled by the parent's DPI factor (1.0 without a composition target)
            // and the result is divided back.
            double dpiX = 1.0;
            double dpiY = 1.0;
            if(source?.CompositionTarget != null)
            {
                dpiX = source.CompositionTarget.TransformToDevice.M11;
                dpiY = source.CompositionTarget.TransformToDevice.M22;
            }

            // 父窗口的物理尺寸
            double parentWidth = parent.ActualWidth * dpiX;
            double parentHeight = parent.ActualHeight * dpiY;

            // 父窗口左上角的物理坐标
            var parentPosition = parent.PointToScreen(new Point(0, 0));
            double parentX = parentPosition.X;
            double parentY = parentPosition.Y;

            // 子窗口的物理尺寸
            double childWidth = child.Width * dpiX;
            double childHeight = child.Height * dpiY;

            // 计算子窗口的逻辑坐标
            double left = parentX / dpiX + (parentWidth - childWidth) / (2 * dpiX);
            double top = parentY / dpiY + (parentHeight - childHeight) / (2 * dpiY);

            // 设置窗口位置
            child.Left = left;
            child.Top = top;
        }

        internal IDevice Device { get; set; }
        internal bool IsShowOKCancelButton { get; set; }

        public bool ShowTitleHeader
        {
            get => _viewModel.ShowTitleHeader;
            set => _viewModel.ShowTitleHeader = value;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // A secondary window cancels the close, hides itself and notifies the service, while
            // the main window closes normally.
            if (Application.Current?.MainWindow != this)
            {
                e.Cancel = true;
                Hide();
                _deviceManagementService.NotifyDeviceScanningWindowHidden(EventArgs.Empty);
            }
            base.OnClosing(e);
        }
    }
}
