/*
 * Carries just one settable Error string and no response.
 */
namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 无响应数据的远程调用结果，Error为null表示成功
    /// </summary>
    public class RemoteCallResult
    {
        public string Error { get; set; }
    }
}
