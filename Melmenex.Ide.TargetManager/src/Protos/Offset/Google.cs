/*
 * Two enums map names to fixed integer codes. Each member is tagged with OriginalName, so protobuf
 * reflection sees the same name as the member.
 */
using Google.Protobuf.Reflection;

namespace Protos.Offset
{
    public enum DeviceOffset
    {
        [OriginalName("None")]
        None = 0,
        [OriginalName("InstallReq")]
        InstallReq = 20001,
        [OriginalName("RestartReq")]
        RestartReq = 20004,
        [OriginalName("RestartResponse")]
        RestartResponse = 20005,
    }
}

namespace Protos.IdGroups
{
    public enum FunctionCollention
    {
        [OriginalName("Default")]
        Default = 0,
        [OriginalName("Device")]
        Device = 210000
    }
}
