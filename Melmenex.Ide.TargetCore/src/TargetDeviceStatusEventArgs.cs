/*
 * Carries one ConnectionStatus for ITargetService.TargetDeviceStatusChanged notifications;
 * ToString returns the status name.
 */
using System;

namespace Melmenex.Ide.TargetCore
{
    public class TargetDeviceStatusEventArgs : EventArgs
    {
        public ConnectionStatus Status { get; }
        public TargetDeviceStatusEventArgs(ConnectionStatus status)
        {
            Status = status;
        }
        public override string ToString() => Status.ToString();

    }
}
