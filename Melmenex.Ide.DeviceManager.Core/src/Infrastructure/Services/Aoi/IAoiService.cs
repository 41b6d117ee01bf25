namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Aoi
{
    /// <summary>
    /// AOI 서비스를 나타내는 인터페이스입니다.
    /// </summary>
    public interface IAoiService
    {
    }
}
