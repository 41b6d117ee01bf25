namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 로컬 장치 관리 뷰를 제공하는 인터페이스입니다.
    /// </summary>
    public interface IDeviceManagementView
    {
        /// <summary>
        /// 장치 인스턴스를 가져오거나 지정합니다.
        /// </summary>
        IDevice Device { get; set; }
    }
}
