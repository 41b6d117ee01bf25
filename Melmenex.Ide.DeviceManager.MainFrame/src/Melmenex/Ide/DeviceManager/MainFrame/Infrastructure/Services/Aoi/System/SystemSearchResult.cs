/*
 * Holds a service status answer: whether the query succeeded, its message, and whether the service
 * exists and runs. SystemService fills it from two separate queries.
 */
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi.System;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System
{
    /// <summary>
    /// 服务查询结果
    /// </summary>
    public class SystemSearchResult : ISystemSearchResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        public bool IsExist { get; set; }

        public bool IsRunning { get; set; }
    }
}
