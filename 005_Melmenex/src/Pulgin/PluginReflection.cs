/*
 * Builds the protobuf file descriptor for the Pulgin message types once per process and exposes it
 * through a read-only static property. The static constructor decodes a base64 string into the
 * serialized descriptor bytes. It then passes those bytes to FileDescriptor.FromGeneratedCode with
 * one GeneratedClrTypeInfo per message, which links each CLR type to its parser and its property
 * names. Reading Descriptor triggers the static constructor first, because C# runs a static
 * constructor before any static member is accessed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pulgin {

  /// <summary>Holder for reflection information generated from Component/Proto/plugin.proto</summary>
  public static class PluginReflection {
    #region Descriptor
    /// <summary>
    /// Once the static constructor has completed, this getter returns the descriptor it built. If
    /// that constructor threw, every access here throws TypeInitializationException instead.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor and never reassigned, so all callers share one
    /// descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor once and serializes concurrent first accesses, so the
    /// descriptor is never built twice.
    /// </summary>
    static PluginReflection() {
      // The pieces are concatenated before decoding, so where the string is split has no meaning;
      // a malformed string makes FromBase64String throw FormatException and leaves the type
      // unusable.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChxDb21wb25lbnQvUHJvdG8vcGx1Z2luLnByb3RvEgZwdWxnaW4iOQoKaW5z",
            "dGFsbFJlcRIMCgR1dWlkGAEgASgJEg8KB2RlYk5hbWUYAiABKAkSDAoEcGF0",
            "aBgDIAEoCSJgCgtpbnN0YWxsUmVzcBIMCgR1dWlkGAEgASgJEg8KB3BhY2th",
            "Z2UYAiABKAkSEAoIcGFja1R5cGUYAyABKAkSDwoHcHJvZHVjdBgEIAEoCRIP",
            "CgdlcnJDb2RlGAUgASgNIi0KDHVuaW5zdGFsbFJlcRIMCgR1dWlkGAEgASgJ",
            "Eg8KB2RlYk5hbWUYAiABKAkiYgoNdW5pbnN0YWxsUmVzcBIMCgR1dWlkGAEg",
            "ASgJEg8KB3BhY2thZ2UYAiABKAkSEAoIcGFja1R5cGUYAyABKAkSDwoHcHJv",
            "ZHVjdBgEIAEoCRIPCgdlcnJDb2RlGAUgASgNIhgKCHF1ZXJ5UmVxEgwKBHV1",
            "aWQYASABKAkiTwoJcXVlcnlSZXNwEgwKBHV1aWQYASABKAkSDwoHZXJyQ29k",
            "ZRgCIAEoDRIjCgRpbmZvGAMgAygLMhUucHVsZ2luLnF1ZXJ5UmVzcER0YXQi",
            "2gEKDXF1ZXJ5UmVzcER0YXQSDwoHcGFja2FnZRgBIAEoCRIQCghwYWNrVHlw",
            "ZRgCIAEoCRIMCgRuYW1lGAMgASgJEg8KB3ZlcnNpb24YBCABKAkSEwoLaW5z",
            "dGFsbFRpbWUYBSABKAkSDwoHZGViTmFtZRgGIAEoCRIPCgdwcm9kdWN0GAcg",
            "ASgJEhEKCWNvcHlyaWdodBgIIAEoCRILCgNkZWMYCSABKAkSEAoIc3NTdGF0",
            "dXMYCiABKA0SEAoIZWRTdGF0dXMYCyABKA0SDAoEc2l6ZRgMIAEoDSIaCgpy",
            "ZXN0YXJ0UmVxEgwKBHV1aWQYASABKAkiLAoLcmVzdGFydFJlc3ASDAoEdXVp",
            "ZBgBIAEoCRIPCgdlcnJDb2RlGAIgASgNIhoKCnN0YXR1c3RSZXESDAoEdXVp",
            "ZBgBIAEoCSIrCgpzdGF0dXNSZXNwEgwKBHV1aWQYASABKAkSDwoHZXJyQ29k",
            "ZRgCIAEoDSIpCghzdGFydFJlcRIMCgR1dWlkGAEgASgJEg8KB2RlYk5hbWUY",
            "AiABKAkiKgoJc3RhcnRSZXNwEgwKBHV1aWQYASABKAkSDwoHZXJyQ29kZRgC",
            "IAEoDSIoCgdzdG9wUmVxEgwKBHV1aWQYASABKAkSDwoHZGViTmFtZRgCIAEo",
            "CSIpCghzdG9wUmVzcBIMCgR1dWlkGAEgASgJEg8KB2VyckNvZGUYAiABKA0i",
            "KgoJZW5hYmxlUmVxEgwKBHV1aWQYASABKAkSDwoHZGViTmFtZRgCIAEoCSIr",
            "CgplbmFibGVSZXNwEgwKBHV1aWQYASABKAkSDwoHZXJyQ29kZRgCIAEoDSIr",
            "CgpkaXNhYmxlUmVxEgwKBHV1aWQYASABKAkSDwoHZGViTmFtZRgCIAEoCSIs",
            "CgtkaXNhYmxlUmVzcBIMCgR1dWlkGAEgASgJEg8KB2VyckNvZGUYAiABKA0i",
            "GAoIZmx1c2hSZXESDAoEdXVpZBgBIAEoCSIqCglmbHVzaFJlc3ASDAoEdXVp",
            "ZBgBIAEoCRIPCgdlcnJDb2RlGAIgASgNYgZwcm90bzM="));
      // The empty array passes no dependency descriptors, and the outer nulls pass no file-level
      // enums or extensions. Entries in the inner array are matched by position to the messages in
      // the serialized descriptor, so reordering them misaligns types and messages. Each entry
      // gives a message type, its parser and its CLR property names in field order, then null for
      // oneofs, nested enums, extensions and nested types. For example, queryResp lists "Uuid",
      // "ErrCode" and "Info", one name for each of its fields. A name that no longer matches a
      // property breaks reflection over that field.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.installReq), global::Pulgin.installReq.Parser, new[]{ "Uuid", "DebName", "Path" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.installResp), global::Pulgin.installResp.Parser, new[]{ "Uuid", "Package", "PackType", "Product", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.uninstallReq), global::Pulgin.uninstallReq.Parser, new[]{ "Uuid", "DebName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.uninstallResp), global::Pulgin.uninstallResp.Parser, new[]{ "Uuid", "Package", "PackType", "Product", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.queryReq), global::Pulgin.queryReq.Parser, new[]{ "Uuid" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.queryResp), global::Pulgin.queryResp.Parser, new[]{ "Uuid", "ErrCode", "Info" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.queryRespDtat), global::Pulgin.queryRespDtat.Parser, new[]{ "Package", "PackType", "Name", "Version", "InstallTime", "DebName", "Product", "Copyright", "Dec", "SsStatus", "EdStatus", "Size" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.restartReq), global::Pulgin.restartReq.Parser, new[]{ "Uuid" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.restartResp), global::Pulgin.restartResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.statustReq), global::Pulgin.statustReq.Parser, new[]{ "Uuid" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.statusResp), global::Pulgin.statusResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.startReq), global::Pulgin.startReq.Parser, new[]{ "Uuid", "DebName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.startResp), global::Pulgin.startResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.stopReq), global::Pulgin.stopReq.Parser, new[]{ "Uuid", "DebName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.stopResp), global::Pulgin.stopResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.enableReq), global::Pulgin.enableReq.Parser, new[]{ "Uuid", "DebName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.enableResp), global::Pulgin.enableResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.disableReq), global::Pulgin.disableReq.Parser, new[]{ "Uuid", "DebName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.disableResp), global::Pulgin.disableResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.flushReq), global::Pulgin.flushReq.Parser, new[]{ "Uuid" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pulgin.flushResp), global::Pulgin.flushResp.Parser, new[]{ "Uuid", "ErrCode" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
