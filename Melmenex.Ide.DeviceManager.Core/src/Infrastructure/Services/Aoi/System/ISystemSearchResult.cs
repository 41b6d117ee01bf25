/*
 * Status-query result: query success and message, plus whether the queried item exists and is
 * running.
 */
namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi.System
{
    public interface ISystemSearchResult
    {
        bool IsSuccess { get; set; }

        string Message { get; set; }

        bool IsExist { get; set; }

        bool IsRunning { get; set; }
    }
}
