/*
 * Declares a disposable collection of IClient connections keyed by device IP string, supporting
 * lookup, creation on demand with an optional ConnectionType, removal and clearing.
 */
using System;
using Melmenex.Ide.TargetCore.Communication;

namespace Melmenex.Ide.TargetCore
{
    public interface IClientPool : IDisposable
    {
        bool Exists(string deviceIp);
        IClient Get(string deviceIp);
        IClient GetOrAdd(string deviceIp);
        IClient GetOrAdd(string deviceIp, ConnectionType connectionType);
        bool Remove(string deviceIp);

        void Clear();
    }
}
