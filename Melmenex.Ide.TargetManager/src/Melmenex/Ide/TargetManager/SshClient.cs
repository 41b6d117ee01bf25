/*
 * Wraps an SSH.NET client behind the IDE's ISshClient. Initialize builds the library client from
 * host, port, user name and password; Connect, RunCommand, Disconnect and Dispose then forward to
 * it. Each of those four throws a plain Exception until Initialize has run.
 */
using Renci.SshNet;
using Melmenex.Ide.TargetCore;
using System;
using System.Runtime.CompilerServices;

namespace Melmenex.Ide.TargetManager
{
    class SshClient : Melmenex.Ide.TargetCore.ISshClient, IDisposable
    {

        Renci.SshNet.SshClient _proxy;

        public void Initialize(string host, int port, string username, string password)
        {

            // Calling this again replaces the client without disconnecting or disposing the one it
            // held before.
            _proxy = new Renci.SshNet.SshClient(host, port, username, password);
        }

        public void Connect()
        {
            if (_proxy == null) throw new Exception("Please initialize first");

            _proxy.Connect();
        }

        public string RunCommand(string commandText, out string error)
        {
            if (_proxy == null) throw new Exception("Please initialize first");

            // Standard output is returned and error text comes back through the out parameter; the
            // command's exit status is not passed on.
            var command = _proxy.RunCommand(commandText);
            error = command.Error;
            return command.Result;
        }

        public void Disconnect()
        {
            if (_proxy == null) throw new Exception("Please initialize first");

            _proxy.Disconnect();
        }

        public void Dispose()
        {
            // Before Initialize, a using block around this client throws on exit rather than doing
            // nothing.
            if (_proxy == null) throw new Exception("Please initialize first");

            _proxy.Dispose();
        }
    }
}
