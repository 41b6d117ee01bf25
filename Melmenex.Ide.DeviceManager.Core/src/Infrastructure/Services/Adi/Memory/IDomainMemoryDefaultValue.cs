namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 도메인 메모리 테이블(DomainMemoryDefaultValue) 데이터를 담당하는 클래스의 인터페이스입니다.
    /// </summary>
    public interface IDomainMemoryDefaultValue
    {
        /// <summary>
        /// Real memory 도메인 최소값(MB)을 가져오거나 지정합니다.
        /// </summary>
        int RealMemoryMin { get; set; }

        /// <summary>
        /// Real memory 도메인 기본값(MB)을 가져오거나 지정합니다.
        /// </summary>
        int RealMemoryDefault { get; set; }

        /// <summary>
        /// Not real memory 도메인 최소값(MB)을 가져오거나 지정합니다.
        /// </summary>
        int NotRealMemoryMin { get; set; }
    }
}
