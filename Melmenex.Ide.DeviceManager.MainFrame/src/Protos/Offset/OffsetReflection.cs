/*
 * Holds the Protobuf file descriptor for the offset schema, which consists only of thirteen enum
 * types, from DiskOffset to DeviceOffset, and no messages. The static constructor decodes the
 * embedded Base64 payload and links it with no dependencies. Callers reach the result only through
 * Descriptor, and their first use of it triggers that construction.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Offset {

  /// <summary>Holder for reflection information generated from Protos/offset.proto</summary>
  public static partial class OffsetReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/offset.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The runtime completes the static constructor before the first call here, so callers
      // receive the built descriptor rather than null.
      get { return descriptor; }
    }
    /// <summary>
    /// Only the static constructor writes this field, so after type initialization every caller
    /// sees the same instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once per application domain. If decoding or linking throws, the exception
    /// surfaces as TypeInitializationException, and every later access to this class fails the same
    /// way.
    /// </summary>
    static OffsetReflection() {
      // string.Concat joins the fixed chunks into one Base64 text before decoding, so the chunks
      // only make sense together and in this order. A malformed result makes FromBase64String
      // throw FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNQcm90b3Mvb2Zmc2V0LnByb3RvEgZvZmZzZXQqLgoKRGlza09mZnNldBIP",
            "CgtEaXNrVW5rbm93bhAAEg8KC0dldERpc2tJbmZvEAEqhQEKDE1lbW9yeU9m",
            "ZnNldBIRCg1NZW1vcnlVbmtub3duEAASEQoNR2V0TWVtb3J5SW5mbxABEhQK",
            "EEdldERvbWFpbkRlZmF1bHQQAhIRCg1TZXRSZWFsTWVtb3J5EAMSEwoPR2V0",
            "RG9tYWluTWVub3J5EAQSEQoNU2V0SW5pdENvbmZpZxAFKk8KCUNwdU9mZnNl",
            "dBIOCgpDcHVVbmtub3duEAASDgoKR2V0Q3B1SW5mbxABEhIKDkdldENwdUNv",
            "cmVMaXN0EAISDgoKU2V0UmVhbENwdRADKtMBChBTeXN0ZW1JbmZvT2Zmc2V0",
            "EhUKEVN5c3RlbUluZm9Vbmtub3duEAASEQoNR2V0U3lzdGVtSW5mbxABEhMK",
            "D0dldEZ1bmN0b2luTGlzdBACEg0KCUNoZWNrVXNlchADEhEKDUdldFN5c3Rl",
            "bVRpbWUQBBIXChNTeXN0ZW1EZXNrdG9wU3RhdHVzEAUSGQoVR2V0VmlydHVh",
            "bGl6YXRpb25UeXBlEAYSFgoSR2V0QU9JRnVuY3RvaW5MaXN0EAcSEgoOR2V0",
            "V2FpdFJlc3RhcnQQCCqTAQoTU3lzdGVtT3BlcmF0ZU9mZnNldBIYChRTeXN0",
            "ZW1PcGVyYXRlVW5rbm93bhAAEg4KClN5c3RlbUN0cmwQARIRCg1TeXN0ZW1U",
            "aW1lU2V0EAISDQoJU3lzdGVtTlRQEAMSEQoNU3lzdGVtRGVza3RvcBAEEh0K",
            "GVN5c3RlbURlc2t0b3BTdGF0dXNDaGFuZ2UQBSqeAQoQU2VyaWFsUG9ydE9m",
            "ZnNldBIVChFTZXJpYWxQb3J0VW5rbm93bhAAEhUKEUdldFNlcmlhbFBvcnRM",
            "aXN0EAESEgoOSW5pdFNlcmlhbFBvcnQQAhIVChFHZXRTZXJpYWxQb3J0SW5m",
            "bxADEhEKDVNldFNlcmlhbFBvcnQQBBIeChpTZXRTZXJpYWxQb3J0RGlzcGxh",
            "eVNjcmVlbhAFKsoBCglDYW5PZmZzZXQSDgoKQ2FuVW5rbm93bhAAEhcKE0dl",
            "dEFsbENhbkludGVyZmFjZXMQARIPCgtHZXRDYW5TdGF0ZRACEhMKD1NldENh",
            "bkludGVyZmFjZRADEiIKHlNldFR4UXVldWVBbmRTdGFydENhbkludGVyZmFj",
            "ZRAEEhQKEFN0b3BDYW5JbnRlcmZhY2UQBRIdChlHZXRDYW5EZXZpY2VEZWZh",
            "dWx0Q29uZmlnEAYSFQoRU3RhcnRDYW5JbnRlcmZhY2UQByrnAgoRTmV0d29y",
            "a0NhcmRPZmZzZXQSFgoSTmV0d29ya0NhcmRVbmtub3duEAASFgoSR2V0TmV0",
            "d29ya0NhcmRMaXN0EAESEgoOR2V0SVBWNEFkZHJlc3MQAhIOCgpHZXRHYXRl",
            "d2F5EAMSDgoKR2V0RE5TTGlzdBAEEgwKCEdldFJvdXRlEAUSFAoQU2V0TmV0",
            "d29ya0NvbmZpZxAGEhYKEkRpc2FibGVOZXR3b3JrQ2FyZBAHEgsKB1NldERI",
            "Q1AQCBISCg5FbmFibGVFdGhlckNBVBAJEhMKD0Rpc2FibGVFdGhlckNBVBAK",
            "EiMKH0dldERlZmF1bHROZXR3b3JrQ2FyZENvbmZpZ0xpc3QQCxIRCg1DaGVj",
            "a0lwRXhpc3RzEAwSFwoTR2V0TmV0d29ya0NhcmRTdGF0ZRANEhIKDk5ldHdv",
            "cmtNb25pdG9yEA4SFwoTR2V0RXRoZXJDQVRJbmZvTGlzdBAPKtQBChBQY2ll",
            "RGV2aWNlT2Zmc2V0EhUKEVBjaWVEZXZjaWVVbmtub3duEAASGAoUR2V0TWFj",
            "aGluZVBjaWVEZXZpY2UQARIiCh5Jc01hY2hpbmVQY2llRGV2aWNlUGFzc3Ro",
            "cm91Z2gQAhIQCgxHZXRQY2lEZXZpY2UQAxIgChxHZXRNYWNoaW5lSW50ZXJu",
            "YWxQY2llRGV2aWNlEAQSHAoYU2V0UGNpZURldmljZVBhc3N0aHJvdWdoEAUS",
            "GQoVUGFzc3Rocm91Z2hXcmluZ0NoZWNrEAYqhwEKFFZpcnR1YWxNYWNoaW5l",
            "T2Zmc2V0EhkKFVZpcnR1YWxNYWNoaW5lVW5rbm93bhAAEhcKE1N0YXJ0Vmly",
            "dHVhbE1hY2hpbmUQARIaChZHZXRWaXJ0dWFsTWFjaGluZVN0YXRlEAISHwob",
            "U3RhcnRWaXJ0dWFsTWFjaGluZUJ5U3RhdHVzEAMqegoTU3lzdGVtU2Vydmlj",
            "ZU9mZnNldBIYChRTeXN0ZW1TZXJ2aWNlVW5rbm93bhAAEhYKElN0YXJ0U3lz",
            "dGVtU2VydmljZRABEhgKFFN5c3RlbVNlcnZpY2VNYW5hZ2VyEAISFwoTU3lz",
            "dGVtU2VydmljZVNlYXJjaBADKrABChBTeXN0ZW1GaWxlT2Zmc2V0EhUKEVN5",
            "c3RlbUZpbGVVbmtub3duEAASDgoKU3lzdGVtTG9ncxABEhYKElN5c3RlbUZp",
            "bGVUcmFuc2ZlchACEhIKDlN5c3RlbUZpbGVMaXN0EAMSHAoYUmV0cmFuc21p",
            "c3Npb25TeXN0ZW1GaWxlEAQSGwoXU3lzdGVtRmlsZVBhZ2lhdGlvbkxpc3QQ",
            "BRIOCgpGaWxlVXBsb2FkEAYqUwoMRGV2aWNlT2Zmc2V0EggKBE5vbmUQABIQ",
            "CgpJbnN0YWxsUmVxEKGcARIQCgpSZXN0YXJ0UmVxEKScARIVCg9SZXN0YXJ0",
            "UmVzcG9uc2UQpZwBQhCqAg1Qcm90b3MuT2Zmc2V0YgZwcm90bzM="));
      // The type table lists thirteen enum classes and passes null for extensions and for
      // messages, since the schema defines no messages. The empty dependency array means no other
      // descriptor must be initialized first, unlike the serial port descriptor, which reads the
      // common one.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.Offset.DiskOffset), typeof(global::Protos.Offset.MemoryOffset), typeof(global::Protos.Offset.CpuOffset), typeof(global::Protos.Offset.SystemInfoOffset), typeof(global::Protos.Offset.SystemOperateOffset), typeof(global::Protos.Offset.SerialPortOffset), typeof(global::Protos.Offset.CanOffset), typeof(global::Protos.Offset.NetworkCardOffset), typeof(global::Protos.Offset.PcieDeviceOffset), typeof(global::Protos.Offset.VirtualMachineOffset), typeof(global::Protos.Offset.SystemServiceOffset), typeof(global::Protos.Offset.SystemFileOffset), typeof(global::Protos.Offset.DeviceOffset), }, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
