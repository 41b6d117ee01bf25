/*
 * Gives a view model a device of type TDevice that can be both read and replaced.
 */
namespace Melmenex.Ide.DeviceManager.Core
{
    public interface INavigationViewModelBase<TDevice>
    {
        TDevice Device { get; set; }
    }
}
