namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu
{
    /// <summary>
    /// Core 테이블 데이터를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface ICpuCore
    {
        /// <summary>
        /// CPU ID를 가져오거나 지정합니다.
        /// </summary>
        int CpuId { get; set; }

        /// <summary>
        /// Real Core 사용 여부를 가져오거나 지정합니다.
        /// </summary>
        bool IsRealCore { get; set; }

        /// <summary>
        /// CPU 로드를 가져오거나 지정합니다.
        /// </summary>
        double Load { get; set; }
    }
}
