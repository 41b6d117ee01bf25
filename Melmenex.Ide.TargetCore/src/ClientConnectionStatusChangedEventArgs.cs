/*
 * Carries one ConnectionStatus value to handlers of IClient.ConnectionStatusChanged; the status is
 * fixed at construction, and ToString returns its name.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    public class ClientConnectionStatusChangedEventArgs : EventArgs
    {
        public ConnectionStatus Status { get; }
        public ClientConnectionStatusChangedEventArgs(ConnectionStatus status)
        {
            Status = status;
        }
        public override string ToString() => Status.ToString();

    }
}
