/*
 * Describes a navigation group through its display name, description, icon key, type and priority.
 */
using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    public interface IDeviceManagementGroup
    {
        string Name { get; }
        string Description { get; }
        string IconKey { get; }
        Type Type { get; }
        int Priority { get; }
    }
}
