namespace Melmenex.Ide.DeviceManager.Core.Infrastructure.Rpc
{
    /// <summary>
    /// ACP RPC 드라이버의 풀링 관리 클래스의 인터페이스입니다.
    /// </summary>
    /// <typeparam name="T">RPC를 수행하는 클라이언트 유형</typeparam>
    public interface IAcpClientPool<T>
    {
        /// <summary>
        /// 지정한 IP를 가지는 드라이버를 가져옵니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 Ip</param>
        /// <returns>드라이버</returns>
        T GetOrAdd(string deviceIp);

        /// <summary>
        /// 지정한 IP를 가지는 드라이버를 제거합니다.
        /// </summary>
        /// <param name="deviceIp">디바이스 Ip</param>
        /// <returns>성공 여부</returns>
        bool Remove(string deviceIp);

        /// <summary>
        /// 모든 드라이버를 제거합니다.
        /// </summary>
        void Clear();
    }
}
