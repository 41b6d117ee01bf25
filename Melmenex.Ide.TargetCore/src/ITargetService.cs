using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 桌面主机和目标机沟通的服务接口
    /// </summary>
    public interface ITargetService
    {
        /// <summary>
        /// Changing fires before the active device switches and Changed after it, so handlers that
        /// need the old device must use Changing. The Notify methods raise these events on behalf
        /// of other components, so callers must keep that order. ScanAsync takes its timeout in
        /// seconds, unlike the millisecond timeouts of remote calls, and may return null rather
        /// than an empty array.
        /// </summary>
        event EventHandler<TargetDeviceChangingEventArgs> TargetDeviceChanging;
        event EventHandler<TargetDeviceChangedEventArgs> TargetDeviceChanged;
        event EventHandler<TargetDeviceStatusEventArgs> TargetDeviceStatusChanged;

        /// <summary>
        /// 当前目标机的IP
        /// </summary>
        string TargetDeviceIp { get; set; }

        /// <summary>
        /// 指示当前路径选择器是否正在触发路径不可用
        /// </summary>
        bool IsTriggeringActivePath { get; set; }

        /// <summary>
        /// 取得当前目标机的连接客户端
        /// </summary>
        IClient GetTargetClient();

        /// <summary>
        /// 通知当前设备发生变化
        /// </summary>
        void NotifyTargetDeviceChanging(TargetDeviceChangingEventArgs e);

        /// <summary>
        /// 通知目标设备发生变化
        /// </summary>
        void NotifyTargetDeviceChanged(TargetDeviceChangedEventArgs e);

        /// <summary>
        /// 通知目标设备状态发生变化
        /// </summary>
        void NotifyTargetDeviceStatusChanged(TargetDeviceStatusEventArgs e);

        /// <summary>
        /// 扫描目标机
        /// </summary>
        /// <param name="timeout">扫描超时时间（秒）</param>
        /// <returns>返回设备列表，如果发生异常或严重错误则返回null</returns>
        Task<IDevice[]> ScanAsync(int timeout = 3);

        /// <summary>
        /// 查询指定IP的设备
        /// </summary>
        /// <param name="deviceIp">IP地址字符串</param>
        Task<IDevice> FindDeviceAsync(string deviceIp);

        /// <summary>
        /// 扫描目标机
        /// </summary>
        /// <param name="callback">该回调函数会在扫描该局域网下的活跃计算机每出现一个调用一次</param>
        /// <param name="cancellationToken">取消令牌</param>
        /// <returns>任务</returns>
        Task ScanDevicesAsync(Action<IDevice> callback, CancellationToken cancellationToken);
    }
}
