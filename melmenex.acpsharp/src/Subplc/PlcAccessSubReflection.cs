/*
 * Builds the protobuf reflection descriptor for the subscription request, node and response
 * messages and their three enums, and exposes it through Descriptor. The static constructor runs
 * once, before the first use of the class. It decodes an embedded serialized descriptor and links
 * it to the generated CLR types. Callers only read Descriptor, which is already set when they do.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Subplc {
  
  /// <summary>Holder for reflection information generated from Protos/plc_access/PlcAccessSub.proto</summary>
  public static class PlcAccessSubReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/plc_access/PlcAccessSub.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The getter never builds the descriptor itself, because the static constructor has already
      // assigned it before any access.
      get { return descriptor; }
    }
    /// <summary>
    /// The value is assigned only once, in the static constructor, and is then shared by every
    /// reader.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// C# runs this constructor on first use of the class. If decoding or linking throws here,
    /// later uses of the class fail with TypeInitializationException.
    /// </summary>
    static PlcAccessSubReflection() {
      // The chunks are joined into one base64 string and decoded into the bytes of a serialized
      // FileDescriptorProto.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiRQcm90b3MvcGxjX2FjY3Nzcy9QbGNBY2Nlc3NTdWIucHJvdG8SBnN1YnBs",
            "YyKNAQoMU3ltYm9sU3ViUmVxEiYKB3JlcVR5cGUYASABKA4yFS5zdWJwbGMu",
            "U3ltYm9sU3ViVHlwZRINCgVyZXFpZBgCIAEoAxINCgVzdWJpZBgDIAEoAxIS",
            "CgppbnRlcnZhbG1zGAQgASgNEhIKCnN5bWJvbHNpemUYBSABKA0SDwoHc3lt",
            "Ym9scxgGIAMoCSJxCg1TeW1ib2xTdWJOb2RlEg4KBnN5bWJvbBgBIAEoCRIh",
            "CgR0eXBlGAIgASgOMhMuc3VicGxjLkdUeXBlQ2xhc3MzEgwKBHNpemUYAyAB",
            "KA0SEAoIdGltZU1TZWMYBCABKAQSDQoFdmFsdWUYBSABKAwijwEKDVN5bWJv",
            "bFN1YlJlc3ASIQoEdHlwZRgBIAEoDjITLnN1YnBsYy5TdWJSZXNwVHlwZRIN",
            "CgVyZXFpZBgCIAEoAxINCgVzdWJpZBgDIAEoAxIVCg1mYWxpZWRzeW1ib2xz",
            "GAQgAygJEiYKB3N5bWJvbHMYBSADKAsyFS5zdWJwbGMuU3ltYm9sU3ViTm9k",
            "ZSohCg1TeW1ib2xTdWJUeXBlEgcKA2FkZBAAEgcKA2RlbBABKloKC1N1YlJl",
            "c3BUeXBlEhMKD3N1YnNjcmliZWZhaWxlZBAAEg8KC3N1YnNjcmliZW9rEAES",
            "EgoOc3Vic2NyaWJlZGVsb2sQAhIRCg1zdWJzY3JpYmVkYXRhEAMq0gcKC0dU",
            "eXBlQ2xhc3MzEg8KC0dUWVBFM19CT09MEAASDgoKR1RZUEUzX0JJVBABEg8K",
            "C0dUWVBFM19CWVRFEAISDwoLR1RZUEUzX1dPUkQQAxIQCgxHVFlQRTNfRFdP",
            "UkQQBBIQCgxHVFlQRTNfTFdPUkQQBRIPCgtHVFlQRTNfU0lOVBAGEg4KCkdU",
            "WVBFM19JTlQQBxIPCgtHVFlQRTNfRElOVBAIEg8KC0dUWVBFM19MSU5UEAkS",
            "EAoMR1RZUEUzX1VTSU5UEAoSDwoLR1RZUEUzX1VJTlQQCxIQCgxHVFlQRTNf",
            "VURJTlQQDBIQCgxHVFlQRTNfVUxJTlQQDRIPCgtHVFlQRTNfUkVBTBAOEhAK",
            "DEdUWVBFM19MUkVBTBAPEhEKDUdUWVBFM19TVFJJTkcQEBISCg5HVFlQRTNf",
            "V1NUUklORxAREg8KC0dUWVBFM19USU1FEBISDwoLR1RZUEUzX0RBVEUQExIW",
            "ChJHVFlQRTNfREFURUFORFRJTUUQFBIUChBHVFlQRTNfVElNRU9GREFZEBUS",
            "EgoOR1RZUEUzX1BPSU5URVIQFhIUChBHVFlQRTNfUkVGRVJFTkNFEBcSEwoP",
            "R1RZUEUzX1NVQlJBTkdFEBgSDwoLR1RZUEUzX0VOVU0QGRIQCgxHVFlQRTNf",
            "QVJSQVkQGhIRCg1HVFlQRTNfUEFSQU1TEBsSEgoOR1RZUEUzX1VTRVJERUYQ",
            "HBIPCgtHVFlQRTNfTk9ORRAdEg4KCkdUWVBFM19BTlkQHhIRCg1HVFlQRTNf",
            "QU5ZQklUEB8SEgoOR1RZUEUzX0FOWURBVEUQIBIRCg1HVFlQRTNfQU5ZSU5U",
            "ECESEQoNR1RZUEUzX0FOWU5VTRAiEhIKDkdUWVBFM19BTllSRUFMECMSDwoL",
            "R1RZUEUzX0xBWlkQJBIQCgxHVFlQRTNfTFRJTUUQJRITCg9HVFlQRTNfQklU",
            "Q09OU1QQJhIQCgxHVFlQRTNfVVhJTlQQJxIQCgxHVFlQRTNfWFdPUkQQKBIP",
            "CgtHVFlQRTNfWElOVBApEhIKDkdUWVBFM19YU1JUSU5HECoSFgoSR1RZUEUz",
            "X1ZBUkxFTkFSUkFZECsSFAoQR1RZUEUzX0FOWVNUUklORxAsEhEKDUdUWVBF",
            "M19WRUNUT1IQLRIQCgxHVFlQRTNfTERBVEUQLhIXChNHVFlQRTNfTERBVEVB",
            "TkRUSU1FEC8SFQoRR1RZUEUzX0xUSU1FT0ZEQVkQMBIUChBHVFlQRTNfSU5U",
            "RVJGQUNFEDESEwoPR1RZUEUzX01BWF9UWVBFEDJiBnByb3RvMw=="));
      // The empty array means this descriptor has no dependencies. The enum types are listed in
      // the order of the top-level enums in the descriptor. Extensions are null. Each message
      // entry pairs a class with its parser and with property names in field order; those names
      // must line up with the descriptor's fields. The three null arguments mean no oneofs, no
      // nested enums and no nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Subplc.SymbolSubType), typeof(global::Subplc.SubRespType), typeof(global::Subplc.GTypeClass3), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Subplc.SymbolSubReq), global::Subplc.SymbolSubReq.Parser, new[]{ "ReqType", "Reqid", "Subid", "Intervalms", "Symbolsize", "Symbols" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Subplc.SymbolSubNode), global::Subplc.SymbolSubNode.Parser, new[]{ "Symbol", "Type", "Size", "TimeMSec", "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Subplc.SymbolSubResp), global::Subplc.SymbolSubResp.Parser, new[]{ "Type", "Reqid", "Subid", "Faliedsymbols", "Symbols" }, null, null, null)
          }));
    }
    #endregion
    
  }
}

#endregion Designer generated code
