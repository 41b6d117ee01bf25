/*
 * Hosts the device tabs in a window sized to three quarters of the work area. Its close is always
 * cancelled and turned into a hide. With several tabs open, closing first asks for confirmation
 * and then clears them all; a single tab is cleared without asking.
 */
using System.ComponentModel;
using System.Windows;
using Melmenex.Ide.DeviceManager.ViewModels;
using Melmenex.Ide.Resources.Controls;
using MessageBox = Melmenex.Ide.Resources.Controls.MessageBox;

namespace Melmenex.Ide.DeviceManager.Views
{
    /// <summary>
    /// 设备管理窗口
    /// </summary>
    public partial class DeviceManagementWindow : FluentWindow
    {
        public DeviceManagementWindow()
        {
            InitializeComponent();
            // 设置窗口大小
            Width = SystemParameters.WorkArea.Width * 0.75;
            // For a 1920 by 1040 work area, this gives 1440 by 780.
            Height = SystemParameters.WorkArea.Height * 0.75;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            var tabItems = (DataContext as DeviceManagementWindowViewModel).TabItems;
            if(tabItems.Count == 0)
            {
                Hide();
            }else if(tabItems.Count == 1)
            {
                tabItems.Clear();
                Hide();
            }
            else if (MessageBox.Show(Properties.Resources.CloseAllTabsTip, Properties.Resources.TargetManager, MessageBoxButton.OKCancel, MessageBoxImage.Question, this) 
                == MessageBoxResult.OK)
            {
                tabItems.Clear();
                Hide();
            }
            else
            {
                // Queued on the dispatcher, so the window is reactivated after this close handler
                // returns.
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    Activate();
                }));
            }
            // Cancelling before base.OnClosing keeps the instance alive for reuse while still
            // raising Closing for its subscribers.
            e.Cancel = true;
            base.OnClosing(e);
        }
    }
}
