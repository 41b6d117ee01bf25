namespace Melmenex.Ide.DeviceManager.RteCore
{
    /// <summary>The plugin service's errCode.</summary>
    public enum ErrorCode : uint
    {
        Success = 1,
        Failed = 2,
        /// <summary>No such package on the device.</summary>
        NotFound = 3,
        /// <summary>The job is still running (status only).</summary>
        Running = 9,
    }
}
