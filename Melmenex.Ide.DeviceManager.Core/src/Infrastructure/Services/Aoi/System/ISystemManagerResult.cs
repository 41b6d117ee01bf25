/*
 * Result of a remote system command: success flag plus message.
 */
namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi.System
{
    public interface ISystemManagerResult
    {
        bool IsSuccess { get; set; }

        string Message { get; set; }
    }
}
