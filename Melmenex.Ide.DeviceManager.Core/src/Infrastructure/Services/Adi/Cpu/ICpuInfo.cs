namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Cpu
{
    /// <summary>
    /// Cpu 테이블 데이터를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface ICpuInfo
    {
        /// <summary>
        /// 테이블 개수를 가져오거나 지정합니다.
        /// </summary>
        int Count { get; set; }

        /// <summary>
        /// CPU 온도를 가져오거나 지정합니다.
        /// </summary>
        double Temperature { get; set; }

        /// <summary>
        /// CPU 전체 로드를 가져오거나 지정합니다.
        /// </summary>
        double Load { get; set; }

        /// <summary>
        /// CPU 모델명을 가져오거나 지정합니다.
        /// </summary>
        string ModelName { get; set; }

        /// <summary>
        /// CPU clock frequency를 가져오거나 지정합니다.
        /// </summary>
        string Frequency { get; set; }

        /// <summary>
        /// CPU 온도 텍스트를 가져옵니다.
        /// </summary>
        string TemperatureText { get; }

        /// <summary>
        /// CPU 로드 텍스트를 가져옵니다.
        /// </summary>
        string LoadText { get; }
    }
}
