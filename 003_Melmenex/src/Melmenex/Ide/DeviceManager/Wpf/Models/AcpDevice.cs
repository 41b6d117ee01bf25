/*
 * Holds one device found by the native ACP scan, with its identity and version strings. Equality
 * is value-based: two devices are equal when all ten string properties match. The same logic
 * serves IEqualityComparer, IEquatable and object.Equals, so devices compare the same way in
 * lists, sets and dictionaries.
 */
using System.Collections.Generic;
using Melmenex.Ide.DeviceManager.Core;

namespace Melmenex.Ide.DeviceManager.Wpf.Models
{
    internal class AcpDevice : IDevice, IEqualityComparer<IDevice>, System.IEquatable<IDevice>
    {
        public string HostName { get; set; }

        public string DeviceIp { get; set; }

        public string ProductType { get; set; }

        public string MacAddress { get; set; }

        public string SerialNumber { get; set; }

        public string Sn { get; set; }

        public string AcpDeviceId { get; set; }

        public string AcpVersion { get; set; }

        public string RteVersion { get; set; }

        public string MetaOsVersion { get; set; }

        public override string ToString()
        {
            return DeviceIp + " - " + HostName;
        }

        /// <summary>
        /// Two references to the same object, or two nulls, are equal, and one null side is
        /// unequal. Otherwise each property is compared with C# string ==, which is ordinal and
        /// case-sensitive.
        /// </summary>
        public bool Equals(IDevice x, IDevice y)
        {
            if (x == y)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.HostName == y.HostName &&
                    x.DeviceIp == y.DeviceIp &&
                    x.ProductType == y.ProductType &&
                    x.MacAddress == y.MacAddress &&
                    x.SerialNumber == y.SerialNumber &&
                    x.Sn == y.Sn &&
                    x.AcpDeviceId == y.AcpDeviceId &&
                    x.AcpVersion == y.AcpVersion &&
                    x.RteVersion == y.RteVersion &&
                    x.MetaOsVersion == y.MetaOsVersion;
        }

        /// <summary>
        /// Null hashes to 0; otherwise the device's own GetHashCode is used, which for AcpDevice
        /// XORs all its property hashes.
        /// </summary>
        public int GetHashCode(IDevice obj)
        {
            if (obj == null)
            {
                return 0;
            }

            return obj.GetHashCode();
        }

        public bool Equals(IDevice other)
        {
            // Delegates to the two-argument comparer, with this as the left side.
            return this.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            // Any IDevice whose ten properties match compares equal, not only an AcpDevice.
            return obj is IDevice device && this.Equals(device);
        }

        public override int GetHashCode()
        {
            // XORs the same ten fields that Equals compares, so equal devices get equal hashes.
            // Every property must be non-null here, since calling GetHashCode on a null string
            // throws NullReferenceException.
            return this.HostName.GetHashCode() ^
                this.DeviceIp.GetHashCode() ^
                this.ProductType.GetHashCode() ^
                this.MacAddress.GetHashCode() ^
                this.SerialNumber.GetHashCode() ^
                this.Sn.GetHashCode() ^
                this.AcpDeviceId.GetHashCode() ^
                this.AcpVersion.GetHashCode() ^
                this.RteVersion.GetHashCode() ^
                this.MetaOsVersion.GetHashCode();
        }

        /// <summary>
        /// Copies the native structure's string fields one-to-one into the properties; the field
        /// names differ from the property names, for example szProdType goes to ProductType.
        /// </summary>
        public static IDevice ConvertFrom(melmenex.acpsharp.acp.native.ACPNativeMethods.AcpDevice device)
        {
            return new AcpDevice()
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
                MetaOsVersion = device.szMetaOsVersion,
            };
        }
    }
}
