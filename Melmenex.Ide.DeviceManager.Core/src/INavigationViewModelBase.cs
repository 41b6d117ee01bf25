namespace Melmenex.Ide.DeviceManager.Core
{
    /// <summary>
    /// 내비게이션 뷰모델 기본 클래스입니다.
    /// </summary>
    public interface INavigationViewModelBase
    {
        /// <summary>
        /// 장치 인스턴스를 가져오거나 지정합니다.
        /// </summary>
        IDevice Device { get; set; }
    }
}
