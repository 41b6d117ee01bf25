/*
 * Wraps an AcpClient as an IClient. It relays the native connection-state callback as
 * ConnectionStatusChanged, with the proxy as sender and ConnState cast to ConnectionStatus by
 * numeric value. Dispose disposes the wrapped client.
 */
using melmenex.acpsharp.acp;
using System;
using Melmenex.Ide.TargetCore;

namespace Melmenex.Ide.TargetManager
{
    class ClientProxy : IClient
    {
        public ClientProxy(melmenex.acpsharp.acp.AcpClient client)
        {
            this.Client = client;

            client.ConnStateCallback += (ConnState state) => this.ConnectionStatusChanged?.Invoke(this, new ClientConnectionStatusChangedEventArgs((ConnectionStatus)state));
        }

        public void Dispose()
        {
            this.Client.Dispose();
        }

        public event EventHandler<ClientConnectionStatusChangedEventArgs> ConnectionStatusChanged;

        public AcpClient Client { get; }
    }
}
