/*
 * Generated Protocol Buffers code for Protos/offset.proto, built the same way. A static
 * constructor decodes the embedded descriptor once, before OffsetReflection is first used, and
 * registers the DeviceOffset enum. DeviceOffset gives fixed numbers to request and response kinds,
 * with None as the proto3 zero default.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Offset {

  /// <summary>Holder for reflection information generated from Protos/offset.proto</summary>
  public static class OffsetReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/offset.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before Descriptor is first read, so the descriptor is built only once per
    /// process.
    /// </summary>
    static OffsetReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat("ChNQcm90b3Mvb2Zmc2V0LnByb3RvEgZvZmZzZXQqUwoMRGV2",
            "aWNrU3Ktj4W4EzfFIO8eekCIUMBSYlqVavN1IBbcQgSkOVRgLGYHRgqBJRJ3",
            "YXJ0UmVxEKSc", "ARIVCg9SZXN0YXJ0UmVzcG9uc2UQpZwBQhCqAg1Qcm90",
            "b3MuT2Zmc2V0YgZwcm90bzM="));
      // The descriptor data and the DeviceOffset enum are produced together from the proto file,
      // so changes belong in the proto and a regeneration rather than in this file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.Offset.DeviceOffset), }, null, null));
    }
    #endregion

  }
  #region Enums
  /// <summary>
  ///  设备传输偏移量定义
  /// </summary>
  public enum DeviceOffset {
    /// <summary>
    /// 未知
    /// </summary>
    [pbr::OriginalName("None")] None = 0,
    /// <summary>
    /// 安装传输
    /// </summary>
    [pbr::OriginalName("InstallReq")] InstallReq = 20001,
    /// <summary>
    /// 重启传输
    /// </summary>
    [pbr::OriginalName("RestartReq")] RestartReq = 20004,
    /// <summary>
    /// 重启传输响应
    /// </summary>
    [pbr::OriginalName("RestartResponse")] RestartResponse = 20005,
  }

  #endregion

}

#endregion Designer generated code
