/*
 * Holds the outcome of a system or service operation as a success flag and a message. After a
 * system control, Message stays null.
 */
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi.System;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Aoi.System
{
    /// <summary>
    /// 系统操作结果
    /// </summary>
    public class SystemManagerResult : ISystemManagerResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }
    }
}
