#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Devices.SerialPort {

  /// <summary>Holder for reflection information generated from Protos/Devices/serial_port.proto</summary>
  public static partial class SerialPortReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/Devices/serial_port.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static SerialPortReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiBQcm90b3MvRGV2aWNlcy9zZXJpYWxfcG9ydC5wcm90bxILc2VyaWFsX3Bv",
            "cnQaG1Byb3Rvcy9EZXZpY2VzL2NvbW1vbi5wcm90byJ6Cg5TZXJpYWxQb3J0",
            "SW5mbxILCgNLZXkYASABKAkSJgoKRGV2aWNlVHlwZRgCIAEoDjISLmNvbW1v",
            "bi5EZXZpY2VUeXBlEjMKDlNlcmlhbFBvcnRUeXBlGAMgASgOMhsuc2VyaWFs",
            "X3BvcnQuU2VyaWFsUG9ydFR5cGUiQwoPU2VyaWFsUG9ydEluZm9zEjAKC1Nl",
            "cmlhbFBvcnRzGAEgAygLMhsuc2VyaWFsX3BvcnQuU2VyaWFsUG9ydEluZm8i",
            "QgoVU2VyaWFsUG9ydFR5cGVNZXNzYWdlEikKBHR5cGUYASABKA4yGy5zZXJp",
            "YWxfcG9ydC5TZXJpYWxQb3J0VHlwZSIrChdTZXJpYWxQb3J0RGlzcGxheVNj",
            "cmVlbhIQCghtZXNzYWdlcxgBIAMoCSo+Cg5TZXJpYWxQb3J0VHlwZRIJCgVS",
            "UzIzMhAAEgkKBVJTNDIyEAESCQoFUlM0ODUQAhILCgdVbmtub3duEANCHKoC",
            "GVByb3Rvcy5EZXZpY2VzLlNlcmlhbFBvcnRiBnByb3RvMw=="));
      // Reading CommonReflection.Descriptor in the dependency array runs that class's static
      // constructor first, so the common descriptor exists before this one is linked against it.
      // The type table lists the SerialPortType enum, then passes null for extensions, then lists
      // four message classes. Each message entry pairs a class with its Parser and the property
      // names for its fields. The trailing nulls mean none of these messages has oneofs, nested
      // enums or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Protos.Devices.Common.CommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.Devices.SerialPort.SerialPortType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.SerialPort.SerialPortInfo), global::Protos.Devices.SerialPort.SerialPortInfo.Parser, new[]{ "Key", "DeviceType", "SerialPortType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.SerialPort.SerialPortInfos), global::Protos.Devices.SerialPort.SerialPortInfos.Parser, new[]{ "SerialPorts" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.SerialPort.SerialPortTypeMessage), global::Protos.Devices.SerialPort.SerialPortTypeMessage.Parser, new[]{ "Type" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.SerialPort.SerialPortDisplayScreen), global::Protos.Devices.SerialPort.SerialPortDisplayScreen.Parser, new[]{ "Messages" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
