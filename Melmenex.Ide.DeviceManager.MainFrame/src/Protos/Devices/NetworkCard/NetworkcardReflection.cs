#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Devices.NetworkCard {

  /// <summary>Holder for reflection information generated from Protos/Devices/networkcard.proto</summary>
  public static partial class NetworkcardReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/Devices/networkcard.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The field is only assigned in the static constructor, and the runtime runs that
      // constructor before this getter can execute. So callers never see it unset. If the
      // constructor threw, the runtime throws TypeInitializationException here instead, and it
      // does so on every later access to the class.
      get { return descriptor; }
    }
    /// <summary>
    /// Holds the one descriptor instance built from the embedded bytes. It is written once in the
    /// static constructor and only read afterwards, so every caller of Descriptor shares the same
    /// object.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this static constructor at most once, and its type initialization is
    /// thread-safe, so concurrent first reads of Descriptor still build only one descriptor. Any
    /// exception escaping here, whether from bad base64 or from a descriptor that fails to build,
    /// leaves the whole class unusable for the rest of the process.
    /// </summary>
    static NetworkcardReflection() {
      // string.Concat joins the chunks in order before Convert.FromBase64String decodes them, so
      // the chunk boundaries carry no meaning. Only the full joined text matters. Editing,
      // reordering or dropping any chunk changes the decoded bytes, and then either decoding
      // throws FormatException or the descriptor built from the bytes no longer matches the C#
      // types listed below. The bytes should be changed only as a whole, never by hand.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiBQcm90b3MvRGV2aWNlcy9uZXR3b3JrY2FyZC5wcm90bxILbmV0d29ya2Nh",
            "cmQaG1Byb3Rvcy9EZXZpY2VzL2NvbW1vbi5wcm90byJtCh5EZWZhdWx0TmV0",
            "d3Jva0NvbmZpZ0xpc3RPdXRwdXQSSwocRGVmYXVsdE5ldHdvcmtDYXJkQ29u",
            "ZmlnTGlzdBgBIAMoCzIlLm5ldHdvcmtjYXJkLkRlZmF1bHROZXR3b3JrQ2Fy",
            "ZENvbmZpZyKMAgoYRGVmYXVsdE5ldHdvcmtDYXJkQ29uZmlnEgsKA0tleRgB",
            "IAEoCRIQCghOaWNrTmFtZRgCIAEoCRIVCg1JbnRlcmZhY2VOYW1lGAMgASgJ",
            "EhQKDFBhc3N0aHJvdWdodBgEIAEoCBINCgVGaXhlZBgFIAEoCBIPCgdHYXRl",
            "d2F5GAYgASgJEgwKBERIQ1AYByABKAgSOQoTSVBWNEFkZHJlc3NJbmZvTGlz",
            "dBgIIAMoCzIcLm5ldHdvcmtjYXJkLklQVjRBZGRyZXNzSW5mbxInCghFdGhl",
            "ckNBVBgJIAEoCzIVLm5ldHdvcmtjYXJkLkV0aGVyQ0FUEhIKCkRldmljZVBh",
            "dGgYCiABKAkiKAoIRXRoZXJDQVQSDgoGU3RhdHVzGAEgASgIEgwKBEJpbmQY",
            "AiABKAkiUwoYR2V0TmV0d29ya0NhcmRMaXN0T3V0cHV0EjcKD05ldHdvcmtD",
            "YXJkTGlzdBgBIAMoCzIeLm5ldHdvcmtjYXJkLk5ldHdvcmtDYXJkT3V0cHV0",
            "ItgCChFOZXR3b3JrQ2FyZE91dHB1dBILCgNLZXkYASABKAkSEAoITmlja05h",
            "bWUYAiABKAkSFQoNSW50ZXJmYWNlTmFtZRgDIAEoCRISCgpNYWNBZGRyZXNz",
            "GAQgASgJEkMKFk5ldHdvcmtDYXJkRGV2aWNlU3RhdGUYBSABKA4yIy5uZXR3",
            "b3JrY2FyZC5OZXR3b3JrQ2FyZERldmljZVN0YXRlEiYKCkRldmljZVR5cGUY",
            "BiABKA4yEi5jb21tb24uRGV2aWNlVHlwZRISCgpEZXZpY2VQYXRoGAcgASgJ",
            "EjUKD05ldHdvcmtDYXJkTW9kZRgIIAEoDjIcLm5ldHdvcmtjYXJkLk5ldHdv",
            "cmtDYXJkTW9kZRJBChVOZXR3b3JrQ2FyZENvbmdpZ1R5cGUYCSABKA4yIi5u",
            "ZXR3b3JrY2FyZC5OZXR3b3JrQ2FyZENvbmdpZ1R5cGUiJwoYR2V0TmV0d29y",
            "a0NhcmRTdGF0ZUlucHV0EgsKA0tleRgBIAEoCSJgChlHZXROZXR3b3JrQ2Fy",
            "ZFN0YXRlT3V0cHV0EkMKFk5ldHdvcmtDYXJkRGV2aWNlU3RhdGUYASABKA4y",
            "Iy5uZXR3b3JrY2FyZC5OZXR3b3JrQ2FyZERldmljZVN0YXRlIiYKF0dldElQ",
            "VjRBZGRyZXNzTGlzdElucHV0EgsKA0tleRgBIAEoCSJaChhHZXRJUFY0QWRk",
            "cmVzc0xpc3RPdXRwdXQSCwoDS2V5GAEgASgJEjEKC0FkZHJlc3NMaXN0GAIg",
            "AygLMhwubmV0d29ya2NhcmQuSVBWNEFkZHJlc3NJbmZvIjMKD0lQVjRBZGRy",
            "ZXNzSW5mbxIPCgdBZGRyZXNzGAEgASgJEg8KB05ldG1hc2sYAiABKAkiGgoL",
            "R2V0RE5TSW5wdXQSCwoDS2V5GAEgASgJIiYKDEdldEROU091dHB1dBIWCg5E",
            "TlNBZGRyZXNzTGlzdBgBIAMoCSIeCg9HZXRHYXRld2F5SW5wdXQSCwoDS2V5",
            "GAEgASgJIioKEEdldEdhdGV3YXlPdXRwdXQSFgoOR2F0ZXdheUFkZHJlc3MY",
            "ASABKAkiHAoNR2V0Um91dGVJbnB1dBILCgNLZXkYASABKAkiPwoOR2V0Um91",
            "dGVPdXRwdXQSLQoNUm91dGVJbmZvTGlzdBgBIAMoCzIWLm5ldHdvcmtjYXJk",
            "LlJvdXRlSW5mbyL0AQoUU2V0TmV0d29ya0NhcmRDb25maWcSCwoDS2V5GAEg",
            "ASgJEhYKDkdhdGV3YXlBZGRyZXNzGAIgASgJEjkKE0lQVjRBZGRyZXNzSW5m",
            "b0xpc3QYAyADKAsyHC5uZXR3b3JrY2FyZC5JUFY0QWRkcmVzc0luZm8SFgoO",
            "RE5TQWRkcmVzc0xpc3QYBCADKAkSLQoNUm91dGVJbmZvTGlzdBgFIAMoCzIW",
            "Lm5ldHdvcmtjYXJkLlJvdXRlSW5mbxI1Cg9OZXR3b3JrQ2FyZE1vZGUYBiAB",
            "KA4yHC5uZXR3b3JrY2FyZC5OZXR3b3JrQ2FyZE1vZGUiTQoJUm91dGVJbmZv",
            "Eg8KB0FkZHJlc3MYASABKAkSDwoHTmV0bWFzaxgCIAEoCRIPCgdHYXRld2F5",
            "GAMgASgJEg0KBVBvaW50GAQgASgDIiYKF0Rpc2FibGVOZXR3b3JrQ2FyZElu",
            "cHV0EgsKA0tleRgBIAEoCSImChdTZXROZXR3b3JrQ2FyZERIQ1BJbnB1dBIL",
            "CgNLZXkYASABKAkiMwoTRW5hYmxlRXRoZXJDQVRJbnB1dBILCgNLZXkYASAB",
            "KAkSDwoHQmluZENwdRgCIAEoBSIjChREaXNhYmxlRXRoZXJDQVRJbnB1dBIL",
            "CgNLZXkYASABKAkiJwoSQ2hlY2tJcEV4aXN0c0lucHV0EhEKCWlwQWRkcmVz",
            "cxgBIAEoCSJcChNDaGVja0lwRXhpc3RzT3V0cHV0Eg8KB0lzRXhpdHMYASAB",
            "KAgSCwoDS2V5GAIgASgJEhAKCE5pY2tOYW1lGAMgASgJEhUKDUludGVyZmFj",
            "ZU5hbWUYBCABKAkiaAoUTmV0d29ya01vbml0b3JPdXRwdXQSCwoDa2V5GAEg",
            "ASgJEkMKFk5ldHdvcmtDYXJkQ2hhbmdlU3RhdGUYAiABKA4yIy5uZXR3b3Jr",
            "Y2FyZC5OZXR3b3JrQ2FyZENoYW5nZVN0YXRlIkkKEkV0aGVyQ0F0TGlzdE91",
            "dHB1dBIzChBFdGhlckNBVEluZm9MaXN0GAEgAygLMhkubmV0d29ya2NhcmQu",
            "RXRoZXJDQVRJbmZvIiwKDEV0aGVyQ0FUSW5mbxILCgNLZXkYASABKAkSDwoH",
            "QmluZENwdRgCIAEoBSp3ChZOZXR3b3JrQ2FyZERldmljZVN0YXRlEg0KCU5v",
            "Q2FycmllchAAEgoKBk5vcm1hbBABEgsKB0xvb2tpbmcQAhIMCghBYm5vcm1h",
            "bBADEhQKEFBhc3N0aHJvdWdoU3RhdGUQBBIRCg1FdGhlckNBVFN0YXRlEAUq",
            "VgoVTmV0d29ya0NhcmRDb25naWdUeXBlEg0KCVVuZGVmaW5lZBAAEgwKCEV0",
            "aGVyY2F0EAESDAoIRXRoZXJuZXQQAhISCg5WaXJ0dWFsTmV0d29yaxADKk4K",
            "Fk5ldHdvcmtDYXJkQ2hhbmdlU3RhdGUSBwoDQWRkEAASCgoGUmVtb3ZlEAES",
            "DwoLQ2hhbmdlU3RhdGUQAhIOCgpHZXRBZGRyZXNzEAMqNAoPTmV0d29ya0Nh",
            "cmRNb2RlEggKBEF1dG8QABILCgdEaXNhYmxlEAESCgoGTWFudWFsEAJCHaoC",
            "GlByb3Rvcy5EZXZpY2VzLk5ldHdvcmtDYXJkYgZwcm90bzM="));
      // FromGeneratedCode parses the bytes and links them to their dependencies and CLR types. The
      // dependency array holds CommonReflection.Descriptor, and reading it runs that class's
      // static constructor first, so the common file's descriptor exists before this one is built.
      // The outer GeneratedClrTypeInfo lists four enum types, passes null for extensions, and then
      // gives one entry per message, twenty-seven in all. The library pairs these entries with the
      // descriptor's enums and messages by position, so their order must match the order inside
      // the bytes. Inserting or moving one entry shifts every mapping after it.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Protos.Devices.Common.CommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protos.Devices.NetworkCard.NetworkCardDeviceState), typeof(global::Protos.Devices.NetworkCard.NetworkCardCongigType), typeof(global::Protos.Devices.NetworkCard.NetworkCardChangeState), typeof(global::Protos.Devices.NetworkCard.NetworkCardMode), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.DefaultNetwrokConfigListOutput), global::Protos.Devices.NetworkCard.DefaultNetwrokConfigListOutput.Parser, new[]{ "DefaultNetworkCardConfigList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.DefaultNetworkCardConfig), global::Protos.Devices.NetworkCard.DefaultNetworkCardConfig.Parser, new[]{ "Key", "NickName", "InterfaceName", "Passthrought", "Fixed", "Gateway", "DHCP", "IPV4AddressInfoList", "EtherCAT", "DevicePath" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.EtherCAT), global::Protos.Devices.NetworkCard.EtherCAT.Parser, new[]{ "Status", "Bind" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetNetworkCardListOutput), global::Protos.Devices.NetworkCard.GetNetworkCardListOutput.Parser, new[]{ "NetworkCardList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.NetworkCardOutput), global::Protos.Devices.NetworkCard.NetworkCardOutput.Parser, new[]{ "Key", "NickName", "InterfaceName", "MacAddress", "NetworkCardDeviceState", "DeviceType", "DevicePath", "NetworkCardMode", "NetworkCardCongigType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetNetworkCardStateInput), global::Protos.Devices.NetworkCard.GetNetworkCardStateInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetNetworkCardStateOutput), global::Protos.Devices.NetworkCard.GetNetworkCardStateOutput.Parser, new[]{ "NetworkCardDeviceState" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetIPV4AddressListInput), global::Protos.Devices.NetworkCard.GetIPV4AddressListInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetIPV4AddressListOutput), global::Protos.Devices.NetworkCard.GetIPV4AddressListOutput.Parser, new[]{ "Key", "AddressList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.IPV4AddressInfo), global::Protos.Devices.NetworkCard.IPV4AddressInfo.Parser, new[]{ "Address", "Netmask" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetDNSInput), global::Protos.Devices.NetworkCard.GetDNSInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetDNSOutput), global::Protos.Devices.NetworkCard.GetDNSOutput.Parser, new[]{ "DNSAddressList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetGatewayInput), global::Protos.Devices.NetworkCard.GetGatewayInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetGatewayOutput), global::Protos.Devices.NetworkCard.GetGatewayOutput.Parser, new[]{ "GatewayAddress" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetRouteInput), global::Protos.Devices.NetworkCard.GetRouteInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.GetRouteOutput), global::Protos.Devices.NetworkCard.GetRouteOutput.Parser, new[]{ "RouteInfoList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.SetNetworkCardConfig), global::Protos.Devices.NetworkCard.SetNetworkCardConfig.Parser, new[]{ "Key", "GatewayAddress", "IPV4AddressInfoList", "DNSAddressList", "RouteInfoList", "NetworkCardMode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.RouteInfo), global::Protos.Devices.NetworkCard.RouteInfo.Parser, new[]{ "Address", "Netmask", "Gateway", "Point" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.DisableNetworkCardInput), global::Protos.Devices.NetworkCard.DisableNetworkCardInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.SetNetworkCardDHCPInput), global::Protos.Devices.NetworkCard.SetNetworkCardDHCPInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.EnableEtherCATInput), global::Protos.Devices.NetworkCard.EnableEtherCATInput.Parser, new[]{ "Key", "BindCpu" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.DisableEtherCATInput), global::Protos.Devices.NetworkCard.DisableEtherCATInput.Parser, new[]{ "Key" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.CheckIpExistsInput), global::Protos.Devices.NetworkCard.CheckIpExistsInput.Parser, new[]{ "IpAddress" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.CheckIpExistsOutput), global::Protos.Devices.NetworkCard.CheckIpExistsOutput.Parser, new[]{ "IsExits", "Key", "NickName", "InterfaceName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.NetworkMonitorOutput), global::Protos.Devices.NetworkCard.NetworkMonitorOutput.Parser, new[]{ "Key", "NetworkCardChangeState" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.EtherCAtListOutput), global::Protos.Devices.NetworkCard.EtherCAtListOutput.Parser, new[]{ "EtherCATInfoList" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protos.Devices.NetworkCard.EtherCATInfo), global::Protos.Devices.NetworkCard.EtherCATInfo.Parser, new[]{ "Key", "BindCpu" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
