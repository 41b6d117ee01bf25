/*
 * Names the actions a device control event can carry; None is first, so it is the default value.
 */
namespace Melmenex.Ide.DeviceManager.Core
{
    public enum DeviceControlAction
    {
        None,
        Refresh,
        Shutdown,
        Reboot,
        Sleep,
        Hibernate,
        RebootRte,
        InstallRteComponent,
        DeviceRestarting,
        DeviceDown,
        RTEReboot,
        RtePluginServiceInstalled
    }
}
