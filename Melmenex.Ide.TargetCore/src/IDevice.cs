/*
 * Exposes read-only identity and version strings for one target device; the interface declares
 * only getters, so callers cannot change these values through it.
 */
namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 描述和表示设备信息
    /// </summary>
    public interface IDevice
    {
        string HostName { get; }

        string DeviceIp { get; }

        string ProductType { get; }

        string MacAddress { get; }

        string SerialNumber { get; }

        string Sn { get; }

        string AcpDeviceId { get; }

        string AcpVersion { get;  }

        string RteVersion { get; }

        string MetaOsVersion { get; }
    }
}
