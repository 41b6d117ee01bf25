/*
 * Describes a page, the group it belongs to by GroupName, and its display data, type and priority.
 */
using System;

namespace Melmenex.Ide.DeviceManager.Core
{
    public interface IDeviceManagementPage
    {
        string GroupName { get; }
        string Name { get; }
        string Description { get; }
        string IconKey { get; }
        Type Type { get; }
        int Priority { get; }
    }
}
