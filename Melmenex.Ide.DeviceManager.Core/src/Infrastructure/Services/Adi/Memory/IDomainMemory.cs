namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 도메인 메모리 테이블(DomainMemory) 데이터를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface IDomainMemory
    {
        /// <summary>
        /// Real 도메인 할당 메모리(MB)를 가져오거나 지정합니다.
        /// </summary>
        int RealMemory { get; set; }

        /// <summary>
        /// Not Real 도메인 할당 메모리(MB)를 가져오거나 지정합니다.
        /// </summary>
        int NotRealMemory { get; set; }

        /// <summary>
        /// Real 도메인 최소 할당 메모리(MB)를 가져오거나 지정합니다.
        /// </summary>
        int RelaMemoryMin { get; set; }

        /// <summary>
        /// Not Real 도메인 최소 할당 메모리(MB)를 가져오거나 지정합니다.
        /// </summary>
        int NotRealMemoryMin { get; set; }

        /// <summary>
        /// 초기화 도메인 설정 여부를 가져오거나 지정합니다.
        /// </summary>
        bool IsInitConfig { get; set; }
    }
}
