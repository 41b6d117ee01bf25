using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi
{
    /// <summary>
    /// ADI服务（设备信息查询，端口504）的基类
    /// </summary>
    abstract class AdiServiceBase : IAdiService
    {
    }
}
