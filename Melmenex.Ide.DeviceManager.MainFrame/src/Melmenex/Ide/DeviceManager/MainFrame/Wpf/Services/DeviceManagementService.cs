/*
 * Acts as the device manager's outward service: each Notify method raises the matching event to
 * subscribers, and the Show and Get methods hand out windows and views resolved from the plugin
 * manager. The scanning UI is the resolved MainWindow, shown either modally as a picker whose
 * chosen Device is returned, or modelessly as a standalone window. NotifyLanguageChanged also
 * keeps CurrentCulture and the calling thread's cultures in step with the announced language.
 */
using Melmenex.Ide.DeviceManager.Core;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.Views;
using Melmenex.Ide.TargetCore;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using IDeviceManagementService = Melmenex.Ide.SystemCore.UIManager.SE8010.IDeviceManagementService<Melmenex.Ide.TargetCore.IDevice>;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Services
{
    /// <summary>
    /// Class DeviceManagementService.
    /// Implements the <see cref="IDeviceManagementService{IDevice}" />
    /// Implements the <see cref="IDeviceManagementService" />
    /// </summary>
    /// <seealso cref="IDeviceManagementService{IDevice}" />
    /// <seealso cref="IDeviceManagementService" />
    public class DeviceManagementService : IDeviceManagementService<IDevice>, IDeviceManagementService
    {
        /// <summary>
        /// Occurs when [device scan completed].
        /// </summary>
        public event EventHandler<DeviceScanCompletedEventArgs<IDevice>> DeviceScanCompleted;

        /// <summary>
        /// Occurs when [device scanning window hidden].
        /// </summary>
        public event EventHandler DeviceScanningWindowHidden;

        /// <summary>
        /// Occurs when [device control].
        /// </summary>
        public event EventHandler<DeviceControlEventArgs<IDevice>> DeviceControl;

        /// <summary>
        /// Occurs when [open local device management view].
        /// </summary>
        public event EventHandler<SystemCore.UIManager.SE8010.OpenLocalDeviceManagementViewEventArgs<IDevice>> OpenLocalDeviceManagementView;

        /// <summary>
        /// Occurs when [language changed].
        /// </summary>
        public event EventHandler<LanguageChangedEventArgs> LanguageChanged;

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        /// <value>The current culture.</value>
        public CultureInfo CurrentCulture { get; private set; }

        #region IDeviceManagementService<IDevice>
        /// <summary>
        /// Notifies the device scan completed.
        /// </summary>
        /// <param name="e">The <see cref="DeviceScanCompletedEventArgs{IDevice}"/> instance containing the event data.</param>
        public void NotifyDeviceScanCompleted(DeviceScanCompletedEventArgs<IDevice> e)
        {
            // The null-conditional invoke makes each notification do nothing when no handler is
            // subscribed.
            DeviceScanCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Notifies the device scanning window hidden.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void NotifyDeviceScanningWindowHidden(EventArgs e)
        {
            DeviceScanningWindowHidden?.Invoke(this, e);
        }

        /// <summary>
        /// Notifies the device control.
        /// </summary>
        /// <param name="e">The <see cref="DeviceControlEventArgs{IDevice}"/> instance containing the event data.</param>
        public void NotifyDeviceControl(DeviceControlEventArgs<IDevice> e)
        {
            DeviceControl?.Invoke(this, e);
        }

        /// <summary>
        /// Notifies the language changed.
        /// </summary>
        /// <param name="e">The <see cref="LanguageChangedEventArgs"/> instance containing the event data.</param>
        public void NotifyLanguageChanged(LanguageChangedEventArgs e)
        {
            // The culture is stored and applied before the event fires, so handlers reading
            // CurrentCulture or the thread's culture already see the new language.
            CurrentCulture = e.Culture;

            // Only the thread running this method is changed; other threads keep their own
            // culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = e.Culture;

            System.Threading.Thread.CurrentThread.CurrentUICulture = e.Culture;

            LanguageChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Gets the main window.
        /// </summary>
        /// <returns>Window.</returns>
        public Window GetMainWindow()
        {
            return PluginCore.PluginManager.Instance.Resolve<MainWindow>();
        }

        /// <summary>
        /// Notifies the open local device management view.
        /// </summary>
        /// <param name="e">The <see cref="SystemCore.UIManager.SE8010.OpenLocalDeviceManagementViewEventArgs{IDevice}"/> instance containing the event data.</param>
        public void NotifyOpenLocalDeviceManagementView(SystemCore.UIManager.SE8010.OpenLocalDeviceManagementViewEventArgs<IDevice> e)
        {
            OpenLocalDeviceManagementView?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the device scanning dialog.
        /// </summary>
        /// <returns>IDevice.</returns>
        public IDevice ShowDeviceScanningDialog(Window owner = null, bool showOKCancelButton = true)
        {
            if (owner is null)
            {
                // With no owner given, the first active window that is not a MainWindow is chosen,
                // falling back to the application's main window; MainWindow is excluded because
                // WPF does not let a window own itself.
                owner = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is not MainWindow && window.IsActive)
                    ?? Application.Current.MainWindow;
            }

            MainWindow mainWindow = PluginCore.PluginManager.Instance.Resolve<MainWindow>();

            // Cleared before showing so the returned Device reflects only what is chosen in this
            // session, not a choice left from an earlier one.
            mainWindow.Device = null;

            mainWindow.Owner = owner;

            // The dialog form is fixed-size, kept off the taskbar and centred on its owner, unlike
            // the resizable, taskbar-visible, screen-centred form that ShowDeviceScanningWindow
            // sets up.
            mainWindow.IsShowOKCancelButton = showOKCancelButton;

            mainWindow.ResizeMode = ResizeMode.NoResize;

            mainWindow.ShowInTaskbar = false;

            mainWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // ShowDialog blocks until the window closes; the Device the window holds then is
            // returned, null when none was set.
            mainWindow.ShowDialog();

            return mainWindow.Device;

        }

        /// <summary>
        /// Shows the device scanning window.
        /// </summary>
        public void ShowDeviceScanningWindow(Window owner = null)
        {
            if (owner is null)
            {
                owner = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is not MainWindow && window.IsActive)
                    ?? Application.Current.MainWindow;
            }

            MainWindow mainWindow = PluginCore.PluginManager.Instance.Resolve<MainWindow>();

            mainWindow.Device = null;

            mainWindow.Owner = owner;

            // This modeless form does not set IsShowOKCancelButton, so the window keeps whatever
            // value it last had.
            mainWindow.ResizeMode = ResizeMode.CanResize;

            mainWindow.ShowInTaskbar = true;

            mainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Show returns at once without waiting for the user, so no device is returned here.
            mainWindow.Show();
        }

        /// <summary>
        /// Gets the device management view.
        /// </summary>
        /// <returns>IDeviceManagementView.</returns>
        public SystemCore.UIManager.SE8010.IDeviceManagementView<IDevice> GetDeviceManagementView()
        {
            // Resolved from the plugin manager on each call; whether that gives a shared instance
            // depends on how the type is registered there.
            return PluginCore.PluginManager.Instance.Resolve<SystemCore.UIManager.SE8010.IDeviceManagementView<IDevice>>();
        }
        #endregion
    }
}
