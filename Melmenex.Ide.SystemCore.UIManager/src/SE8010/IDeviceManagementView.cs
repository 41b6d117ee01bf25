namespace Melmenex.Ide.SystemCore.UIManager.SE8010
{
    /// <summary>
    /// Local Device Management View
    /// </summary>
    public interface IDeviceManagementView<TDevice>
    {
        /// <summary>
        /// TDevice
        /// </summary>
        TDevice Device { get; set; }
    }
}
