/*
 * Holds the Protobuf file descriptor for the id-groups schema, which the static constructor builds
 * once from an embedded Base64 payload and which callers read through Descriptor. The schema binds
 * a single enum, FunctionCollention, and no messages.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.IdGroups {

  /// <summary>Holder for reflection information generated from Protos/id_groups.proto</summary>
  public static partial class IdGroupsReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/id_groups.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static IdGroupsReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZQcm90b3MvaWRfZ3JvdXBzLnByb3RvEglpZF9ncm91cHMq9AEKEkZ1bmN0",
            "aW9uQ29sbGVudGlvbhILCgdEZWZhdWx0EAASCQoERGlzaxCBAhILCgZNZW1v",
            "cnkQggISCAoDQ3B1EIMCEg8KClN5c3RlbUluZm8QhAISDwoKU2VyaWFsUG9y",
            "dBCBBBIOCglDYW5EZXZpY2UQggQSEAoLTmV0V29ya0NhcmQQgwQSDwoKUGlj",
            "ZURldmljZRCEBBISCg1TeXN0ZW1PcGVyYXRlEIUCEhMKDlZpcnR1YWxNYWNo",
            "aW5lEIEGEhIKDVN5c3RlbVNlcnZpY2UQggYSDwoKU3lzdGVtRmlsZRCBCBIM",
            "CgZEZXZpY2UQ0OgMQhKqAg9Qcm90b3MuSWRHcm91cHNiBnByb3RvMw=="));
      // The empty dependency array means this descriptor links against no other file. The type
      // table passes null for both extensions and messages, so only the enum gets a C# binding.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.IdGroups.FunctionCollention), }, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
