using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// Clients are keyed by device IP, so at most one client exists per address.
    /// </summary>
    public interface IClientPool : IDisposable
    {
        bool Exists(string deviceIp);
        IClient Get(string deviceIp);
        IClient GetOrAdd(string deviceIp);
        bool Remove(string deviceIp);

        void Clear();
    }
}
