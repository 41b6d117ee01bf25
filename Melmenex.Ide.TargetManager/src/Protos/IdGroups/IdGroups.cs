/*
 * Generated Protocol Buffers code for Protos/id_groups.proto. The static constructor decodes the
 * embedded base64 descriptor and builds the file descriptor from it, with no dependencies.
 * FunctionCollention is the only generated type it registers. The OriginalName attributes let
 * reflection map the enum values back to their proto names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.IdGroups {

  /// <summary>Holder for reflection information generated from Protos/id_groups.proto</summary>
  public static class IdGroupsReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/id_groups.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static IdGroupsReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat("ChZQcm90b3MvaWRfZ3JvdXBzLnByb3RvEglpZF9ncm91cHMq",
            "LwoSRnVuY3Rpb25Db2xsZW50aW9uEgsKB0RlZmF1bHQQABIMCgZEZXZpY2UQ",
            "0OgMQhKqAg9Qcm90b3MuSWRHcm91cHNiBnByb3RvMw=="));
      // The empty dependency array means the proto imports no other file; the listed enum types
      // must match the enums declared below.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.IdGroups.FunctionCollention), }, null, null));
    }
    #endregion

  }
  #region Enums
  /// <summary>
  /// 功能集定义
  /// </summary>
  public enum FunctionCollention {
    /// <summary>
    /// 未知
    /// </summary>
    [pbr::OriginalName("Default")] Default = 0,
    /// <summary>
    /// 设备
    /// </summary>
    [pbr::OriginalName("Device")] Device = 210000,
  }

  #endregion

}

#endregion Designer generated code
