/*
 * Describes a disposable connection that raises ConnectionStatusChanged when its status changes.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    public interface IClient : IDisposable
    {
        event EventHandler<ClientConnectionStatusChangedEventArgs> ConnectionStatusChanged;
    }
}
