namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 메모리 테이블 데이터를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface IMemoryInfo
    {
        /// <summary>
        /// 메모리 전체 크기(MB)를 가져오거나 지정합니다.
        /// </summary>
        double TotalSize { get; set; }

        /// <summary>
        /// 메모리 사용량(MB)를 가져오거나 지정합니다.
        /// </summary>
        double UsageSize { get; set; }

        /// <summary>
        /// 메모리 사용률(%)을 가져오거나 지정합니다.
        /// </summary>
        double Load { get; set; }

        /// <summary>
        /// 메모리 타입을 가져오거나 지정합니다.
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// 메모리 정보 텍스트를 가져옵니다.
        /// </summary>
        string TotalSizeText { get; }

        /// <summary>
        /// 메모리 사용량 텍스트를 가져옵니다.
        /// </summary>
        string UsageSizeText { get; }

        /// <summary>
        /// 메모리 사용률 텍스트를 가져옵니다.
        /// </summary>
        string LoadText { get; }
    }
}
