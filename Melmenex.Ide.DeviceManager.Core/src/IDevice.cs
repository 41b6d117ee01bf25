namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 장치 정보를 제공하는 인터페이스입니다.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// 호스트명을 가져옵니다.
        /// </summary>
        string HostName { get; }

        /// <summary>
        /// 디바이스 아이피를 가져옵니다.
        /// </summary>
        string DeviceIp { get; }

        /// <summary>
        /// 제품 유형을 가져옵니다.
        /// </summary>
        string ProductType { get; }

        /// <summary>
        /// MAC 주소를 가져옵니다.
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// 일련번호를 가져옵니다.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// SN을 가져옵니다.
        /// </summary>
        string Sn { get; }

        /// <summary>
        /// ADI가 제공하는 ID(ASID/ADID)를 가져옵니다.
        /// </summary>
        string AcpDeviceId { get; }

        /// <summary>
        /// ADI의 버전을 가져옵니다.
        /// </summary>
        string AcpVersion { get; }

        /// <summary>
        /// RTE 버전을 가져옵니다.
        /// </summary>
        string RteVersion { get; }

        /// <summary>
        /// Synergy 버전을 가져옵니다.
        /// </summary>
        string MetaOsVersion { get; }
    }
}
