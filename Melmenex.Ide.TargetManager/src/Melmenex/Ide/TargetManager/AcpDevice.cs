/*
 * Holds the descriptive strings of one scanned device. ConvertFrom copies them field by field from
 * the native ACP device record. Device identity depends on DeviceIp alone: two devices with the
 * same IP compare equal and hash alike, whatever their host name, MAC or versions. The class is
 * also its own equality comparer, so it can be passed wherever an IEqualityComparer<IDevice> is
 * taken.
 */
using System;
using System.Collections.Generic;
using Melmenex.Ide.TargetCore;
using melmenex.acpsharp.acp.native;

namespace Melmenex.Ide.TargetManager
{
    /// <summary>
    /// 设备
    /// </summary>
    class AcpDevice : IDevice, IEqualityComparer<IDevice>, IEquatable<IDevice>
    {
        /// <summary>
        /// 主机名
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// 设备IP
        /// </summary>
        public string DeviceIp { get; set; }

        /// <summary>
        /// 产品的型号
        /// </summary>
        public string ProductType { get; set; }

        /// <summary>
        /// Mac地址, "02-03-04-08-ED-59-DA"
        /// </summary>
        public string MacAddress { get; set; }        

        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// ACP 扫描器和扫描到的设备程序之间的密钥，SN码
        /// </summary>
        public string Sn { get; set; }        

        /// <summary>
        /// 设备ACP ID
        /// </summary>
        public string AcpDeviceId { get; set; }

        /// <summary>
        /// 版本号, 3.0.2
        /// </summary>
        public string AcpVersion { get; set; }

        /// <summary>
        /// RTE版本
        /// </summary>
        public string RteVersion { get; set; }

        /// <summary>
        /// 操作系统版本，如 Debian Linux Bullseye，使用临时VPN接口配置的临时IP地址
        /// </summary>
        public string MetaOsVersion { get; set; }

        public override string ToString()
        {
            return DeviceIp + " - " + HostName;
        }

        #region 等于操作符
        /// <summary>
        /// 对象是否相等
        /// </summary>
        public bool Equals(IDevice x, IDevice y)
        {
            // The reference check makes two nulls equal before the null test below rejects a
            // single null.
            if (ReferenceEquals(x, y))
                return true;

            if (x == null || y == null)
                return false;

            // Only the IP is compared, through the interface, so an AcpDevice can equal another
            // IDevice implementation that has the same DeviceIp.
            return x.DeviceIp == y.DeviceIp;
        }

        /// <summary>
        /// 返回对象哈希值
        /// </summary>
        public int GetHashCode(IDevice obj)
        {
            if (obj == null)
                return 0;
            // Uses the object's own GetHashCode; for an AcpDevice that is the DeviceIp hash, which
            // keeps it in step with the IP comparison above.
            return obj.GetHashCode();
        }

        /// <summary>
        /// 是否相等
        /// </summary>
        public bool Equals(IDevice other)
        {
            return Equals(this, other);
        }
        #endregion

        public override bool Equals(object obj)
        {
            IDevice d = obj as IDevice;
            // Null and non-IDevice objects give false; any other object goes through the IP
            // comparison.
            return d != null && Equals(d);
        }

        public override int GetHashCode()
        {
            return DeviceIp.GetHashCode();
        }

        /// <summary>
        /// Builds a new managed device on every call and does no validation, so the native strings
        /// pass through unchanged.
        /// </summary>
        public static IDevice ConvertFrom(ACPNativeMethods.AcpDevice device)
        {
            return new AcpDevice
            {
                HostName = device.szHostName,
                DeviceIp = device.szDeviceIp,
                ProductType = device.szProdType,
                MacAddress = device.szMacAddr,
                SerialNumber = device.szSerailNumber,
                Sn = device.szSn,
                AcpDeviceId = device.szAcpDeviceId,
                AcpVersion = device.szAcpVersion,
                RteVersion = device.szRteVersion,
                MetaOsVersion = device.szMetaOsVersion
            };
        }
    }
}
