/*
 * Maps a protobuf schema for PLC handler messages onto C# types: a static holder builds the file
 * descriptor once from embedded serialized bytes and registers four enums and ten message classes
 * against it. VarInfo is the message for one PLC variable, carrying its name, type id, offset,
 * size, access bytes, raw value and timestamp. VarInfo reads and writes the protobuf wire format
 * through the buffer-based write and parse contexts, and it skips any field still at its zero or
 * empty default. Tags it does not recognise go into an unknown-field set, so they survive a round
 * trip. VarInfo's Descriptor reads the holder's Descriptor, so the first such read runs the
 * holder's static constructor.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code
namespace acp_plc.plchandler {

  /// <summary>Holder for reflection information generated from plchandler.proto</summary>
  public static class PlchandlerReflection {

    #region Descriptor
    /// <summary>
    /// Set once by the static constructor and never reassigned afterwards; each message Descriptor
    /// property reads it through the public getter.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once, before the first access to Descriptor, and parses the embedded schema bytes. The
    /// empty dependency array means the schema imports no other descriptor. The enum and message
    /// type lists are paired with the schema's declarations by position, so the first message
    /// entry, VarInfo, is the one VarInfo.Descriptor reads as MessageTypes[0].
    /// </summary>
    static PlchandlerReflection() {
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(
          string.Concat(
            "ChBwbGNoYW5kbGVyLnByb3RvEhJhY3BfcGxjLnBsY2hhbmRsZXIiugEKB1Zh",
            "ckluZm8SDwoHcHN6TmFtZRgBIAEoCRIQCgh1bFR5cGVJZBgCIAEoDRIPCgdw",
            "c3pUeXBlGAMgASgJEg8KB3VzUmVmSWQYBCABKA0SEAoIdWxPZmZzZXQYBSAB",
            "KAQSDgoGdWxTaXplGAYgASgEEhAKCHN6QWNjZXNzGAcgASgMEhIKCmJ5U3dh",
            "cFNpemUYCCABKA0SDQoFdmFsdWUYCSABKAwSEwoLdWxUaW1lU3RhbXAYCiAB",
            "KAQiNwoHVmFyTGlzdBIsCgd2YXJpbmZvGAEgAygLMhsuYWNwX3BsYy5wbGNo",
            "YW5kbGVyLlZhckluZm8iRgoMUkVTRVRfT1BUSU9OEjYKB3Jlc2V0b3AYASAB",
            "KA4yJS5hY3BfcGxjLnBsY2hhbmRsZXIuUkVTRVRfT1BUSU9OX0VOVU0iVgoV",
            "REVWSUNFX09QRVJBVElPTl9NT0RFEj0KBWRldm9wGAEgASgOMi4uYWNwX3Bs",
            "Yy5wbGNoYW5kbGVyLkRFVklDRV9PUEVSQVRJT05fTU9ERV9FTlVNIkkKGUJh",
            "Y2t1cElFQ0FwcGxpY2F0aW9uc0FyZ3MSFgoOYmFja3VwRmlsZVBhdGgYASAB",
            "KAkSFAoMZm91cmNlQmFja3VwGAIgASgIIlEKGlJlc3RvcmVJRUNBcHBsaWNh",
            "dGlvbnNBcmdzEhcKD3Jlc3RvcmVGaWxlUGF0aBgBIAEoCRIaChJiU3RhcnRC",
            "b290cHJvamVjdHMYAiABKAgiZAoVQXBwbGljYXRpb25TdGF0dXNBcmdzEjMK",
            "BnN0YXR1cxgBIAEoDjIjLmFjcF9wbGMucGxjaGFuZGxlci5QTENfU1RBVFVT",
            "X0VOVU0SFgoOcHN6QXBwbGljYXRpb24YAiABKAkiZgoUUmVzZXRBcHBsaWNh",
            "dGlvbkFyZ3MSNgoHcmVzZXRvcBgBIAEoDjIlLmFjcF9wbGMucGxjaGFuZGxl",
            "ci5SRVNFVF9PUFRJT05fRU5VTRIWCg5wc3pBcHBsaWNhdGlvbhgCIAEoCSJA",
            "CglQbGNTdGF0dXMSMwoGc3RhdHVzGAEgASgOMiMuYWNwX3BsYy5wbGNoYW5k",
            "bGVyLlBMQ19TVEFUVVNfRU5VTSJPChBQbGNIYW5kbGVyU3RhdHVzEjsKBnN0",
            "YXR1cxgBIAEoDjIrLmFjcF9wbGMucGxjaGFuZGxlci5QTENfSEFORExFUl9T",
            "VEFUVVNfRU5VTSpRChFSRVNFVF9PUFRJT05fRU5VTRISCg5QTENfUkVTRVRf",
            "V0FSTRAAEhIKDlBMQ19SRVNFVF9DT0xEEAESFAoQUExDX1JFU0VUX09SSUdJ",
            "ThACKokBChpERVZJQ0VfT1BFUkFUSU9OX01PREVfRU5VTRIZChVERVZJQ0Vf",
            "T1BNT0RFX1VOS05PV04QABIXChNERVZJQ0VfT1BNT0RFX0RFQlVHEAESGAoU",
            "REVWSUNFX09QTU9ERV9MT0NLRUQQAhIdChlERVZJQ0VfT1BNT0RFX09QRVJB",
            "VElPTkFMEAMqbwoPUExDX1NUQVRVU19FTlVNEhYKElBMQ19TVEFURV9SVU5O",
            "TklORxAAEhIKDlBMQ19TVEFURV9TVE9QEAESGAoUUExDX1NUQVRFX1NUT1Bf",
            "T05fQlAQAhIWChFQTENfU1RBVEVfVU5LTk9XThD/ASrrAgoXUExDX0hBTkRM",
            "RVJfU1RBVFVTX0VOVU0SHwobUExDX1NUQVRFX1BMQ19OT1RfQ09OTkVDVEVE",
            "EAASGwoXUExDX1NUQVRFX1BMQ19DT05ORUNURUQQARIYChRQTENfU1RBVEVf",
            "Tk9fU1lNQk9MUxACEhwKGFBMQ19TVEFURV9TWU1CT0xTX0xPQURFRBADEhUK",
            "EVBMQ19TVEFURV9SVU5OSU5HEAQSGAoUUExDX1NUQVRFX0RJU0NPTk5FQ1QQ",
            "BRIeChpQTENfU1RBVEVfTk9fQ09ORklHVVJBVElPThAGEi4KKlBMQ19TVEFU",
            "RV9QTENfTk9UX0NPTk5FQ1RFRF9TWU1CT0xTX0xPQURFRBAHEh8KG1BMQ19T",
            "VEFURV9QTENfQ09OTkVDVF9FUlJPUhAIEh4KGlBMQ19TVEFURV9QTENfQ09O",
            "RklHX0VSUk9SEAkSGAoTUExDX1NUQVRFX1RFUk1JTkFURRD/AUI9ChJhY3Bf",
            "cGxjLnBsY2hhbmRsZXJaEmFjcF9wbGMvcGxjaGFuZGxlcqoCEmFjcF9wbGMu",
            "cGxjaGFuZGxlcmIGcHJvdG8z")),
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::acp_plc.plchandler.RESET_OPTION_ENUM), typeof(global::acp_plc.plchandler.DEVICE_OPERATION_MODE_ENUM), typeof(global::acp_plc.plchandler.PLC_STATUS_ENUM), typeof(global::acp_plc.plchandler.PLC_HANDLER_STATUS_ENUM), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.VarInfo), global::acp_plc.plchandler.VarInfo.Parser, new[]{ "PszName", "UlTypeId", "PszType", "UsRefId", "UlOffset", "UlSize", "SzAccess", "BySwapSize", "Value", "UlTimeStamp" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.VarList), global::acp_plc.plchandler.VarList.Parser, new[]{ "Varinfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.RESET_OPTION), global::acp_plc.plchandler.RESET_OPTION.Parser, new[]{ "Resetop" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.DEVICE_OPERATION_MODE), global::acp_plc.plchandler.DEVICE_OPERATION_MODE.Parser, new[]{ "Devop" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.BackupIECApplicationsArgs), global::acp_plc.plchandler.BackupIECApplicationsArgs.Parser, new[]{ "BackupFilePath", "FourceBackup" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.RestoreIECApplicationsArgs), global::acp_plc.plchandler.RestoreIECApplicationsArgs.Parser, new[]{ "RestoreFilePath", "BStartBootprojects" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.ApplicationStatusArgs), global::acp_plc.plchandler.ApplicationStatusArgs.Parser, new[]{ "Status", "PszApplication" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.ResetApplicationArgs), global::acp_plc.plchandler.ResetApplicationArgs.Parser, new[]{ "Resetop", "PszApplication" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.PlcStatus), global::acp_plc.plchandler.PlcStatus.Parser, new[]{ "Status" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_plc.plchandler.PlcHandlerStatus), global::acp_plc.plchandler.PlcHandlerStatus.Parser, new[]{ "Status" }, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Enums
  /// <summary>
  /// Warm is 0, which makes it the value that an unset field of this enum type reads as.
  /// </summary>
  public enum RESET_OPTION_ENUM {
    [pbr::OriginalName("PLC_RESET_WARM")] Warm = 0,
    [pbr::OriginalName("PLC_RESET_COLD")] Cold = 1,
    [pbr::OriginalName("PLC_RESET_ORIGIN")] Origin = 2,
  }

  /// <summary>
  /// enum 타입
  /// </summary>
  public enum DEVICE_OPERATION_MODE_ENUM {
    /// <summary>
    /// Unknown is 0, so an operation mode that was never set reads back as Unknown rather than as a
    /// real mode.
    /// </summary>
    [pbr::OriginalName("DEVICE_OPMODE_UNKNOWN")] Unknown = 0,
    [pbr::OriginalName("DEVICE_OPMODE_DEBUG")] Debug = 1,
    [pbr::OriginalName("DEVICE_OPMODE_LOCKED")] Locked = 2,
    [pbr::OriginalName("DEVICE_OPMODE_OPERATIONAL")] Operational = 3,
  }

  /// <summary>
  /// 
  ///PLC 정보
  /// </summary>
  public enum PLC_STATUS_ENUM {
    /// <summary>
    /// Running is 0, so an unset status decodes as Running rather than Unknown; code that must tell
    /// the two apart cannot rely on the default value.
    /// </summary>
    [pbr::OriginalName("PLC_STATE_RUNNING")] Running = 0,
    [pbr::OriginalName("PLC_STATE_STOP")] Stop = 1,
    [pbr::OriginalName("PLC_STATE_STOP_ON_BP")] StopOnBp = 2,
    /// <summary>
    /// Unknown sits at 255 instead of following the sequence, leaving 3 to 254 without members; a
    /// received number with no member still converts to this enum type as a bare integer.
    /// </summary>
    [pbr::OriginalName("PLC_STATE_UNKNOWN")] Unknown = 255,
  }

  /// <summary>
  /// 
  ///PLC Handler 정보 
  /// </summary>
  public enum PLC_HANDLER_STATUS_ENUM {
    /// <summary>
    /// Not-connected is 0, so an unset handler status reads as PlcNotConnected; the states run 0
    /// through 9, with StateTerminate standing apart at 255.
    /// </summary>
    [pbr::OriginalName("PLC_STATE_PLC_NOT_CONNECTED")] PlcNotConnected = 0,
    [pbr::OriginalName("PLC_STATE_PLC_CONNECTED")] PlcConnected = 1,
    [pbr::OriginalName("PLC_STATE_NO_SYMBOLS")] NoSymbols = 2,
    [pbr::OriginalName("PLC_STATE_SYMBOLS_LOADED")] SymbolsLoaded = 3,
    [pbr::OriginalName("PLC_STATE_RUNNING")] StateRunning = 4,
    [pbr::OriginalName("PLC_STATE_DISCONNECT")] StateDisconnect = 5,
    [pbr::OriginalName("PLC_STATE_NO_CONFIGURATION")] StateNoConfiguration = 6,
    [pbr::OriginalName("PLC_STATE_PLC_NOT_CONNECTED_SYMBOLS_LOADED")] StatePlcNotConnectedSymbolsLoaded = 7,
    [pbr::OriginalName("PLC_STATE_PLC_CONNECT_ERROR")] StatePlcConnectError = 8,
    [pbr::OriginalName("PLC_STATE_PLC_CONFIG_ERROR")] StatePlcConfigError = 9,
    [pbr::OriginalName("PLC_STATE_TERMINATE")] StateTerminate = 255,
  }

  #endregion

  #region Messages
  /// <summary>
  /// 
  ///PLC 변수 정보
  /// </summary>
  public sealed class VarInfo : pb::IMessage<VarInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser behind Parser; each parse creates a fresh VarInfo through the factory lambda
    /// and fills it from the input.
    /// </summary>
    private static readonly pb::MessageParser<VarInfo> _parser = new pb::MessageParser<VarInfo>(() => new VarInfo());
    /// <summary>
    /// Stays null until an unrecognised tag is read. It is written back after the known fields, so
    /// unrecognised data survives a read-modify-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VarInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 relies on VarInfo being the first message type the holder registers.
      get { return global::acp_plc.plchandler.PlchandlerReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VarInfo() {
    }

    /// <summary>
    /// Copies field by field. Strings and ByteString instances are immutable, so sharing them with
    /// the source is enough. The unknown-field set is cloned, so later merges into either copy do
    /// not affect the other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VarInfo(VarInfo other) : this() {
      pszName_ = other.pszName_;
      ulTypeId_ = other.ulTypeId_;
      pszType_ = other.pszType_;
      usRefId_ = other.usRefId_;
      ulOffset_ = other.ulOffset_;
      ulSize_ = other.ulSize_;
      szAccess_ = other.szAccess_;
      bySwapSize_ = other.bySwapSize_;
      value_ = other.value_;
      ulTimeStamp_ = other.ulTimeStamp_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VarInfo Clone() {
      // Deep copy through the copy constructor; changing the clone's fields leaves this instance
      // unchanged.
      return new VarInfo(this);
    }

    /// <summary>Field number for the "pszName" field.</summary>
    public const int PszNameFieldNumber = 1;
    ///*
    ///Variable 또는 Symbol name 
    ///예) PLC_PRG.fbC, PLC_PRG.nCountShort for simple datatypes
    ///    PLC_PRG.fbC.stTag, PLC_PRG.sVars.nCount for complex datatypes
    ///*/
    private string pszName_ = "";
    public string PszName {
      get { return pszName_; }
      set {
        // Null is rejected with an exception rather than stored, which keeps string and byte
        // fields non-null; to clear a field, assign an empty string or ByteString.Empty.
        pszName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ulTypeId" field.</summary>
    public const int UlTypeIdFieldNumber = 2;
    private uint ulTypeId_;
    /// <summary>
    /// PLC Datatype class
    /// </summary>
    public uint UlTypeId {
      get { return ulTypeId_; }
      set {
        ulTypeId_ = value;
      }
    }

    /// <summary>Field number for the "pszType" field.</summary>
    public const int PszTypeFieldNumber = 3;
    private string pszType_ = "";
    /// <summary>
    /// PLC Datatype. ex) ST_TAG, BOOL, SINT...
    /// </summary>
    public string PszType {
      get { return pszType_; }
      set {
        pszType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "usRefId" field.</summary>
    public const int UsRefIdFieldNumber = 4;
    private uint usRefId_;
    /// <summary>
    /// reserved 0
    /// </summary>
    public uint UsRefId {
      get { return usRefId_; }
      set {
        usRefId_ = value;
      }
    }

    /// <summary>Field number for the "ulOffset" field.</summary>
    public const int UlOffsetFieldNumber = 5;
    private ulong ulOffset_;
    /// <summary>
    /// DataArea에서 offset
    /// </summary>
    public ulong UlOffset {
      get { return ulOffset_; }
      set {
        ulOffset_ = value;
      }
    }

    /// <summary>Field number for the "ulSize" field.</summary>
    public const int UlSizeFieldNumber = 6;
    private ulong ulSize_;
    /// <summary>
    /// 사이즈 
    /// </summary>
    public ulong UlSize {
      get { return ulSize_; }
      set {
        ulSize_ = value;
      }
    }

    /// <summary>Field number for the "szAccess" field.</summary>
    public const int SzAccessFieldNumber = 7;
    /// <summary>
    /// Defaults to the empty ByteString, so the Length checks in hashing, writing and merging never
    /// meet null.
    /// </summary>
    private pb::ByteString szAccess_ = pb::ByteString.Empty;
    /// <summary>
    /// ro/rw/io/...
    /// </summary>
    public pb::ByteString SzAccess {
      get { return szAccess_; }
      set {
        szAccess_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "bySwapSize" field.</summary>
    public const int BySwapSizeFieldNumber = 8;
    private uint bySwapSize_;
    /// <summary>
    /// byte swap size.
    /// </summary>
    public uint BySwapSize {
      get { return bySwapSize_; }
      set {
        bySwapSize_ = value;
      }
    }

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 9;
    /// <summary>
    /// Holds the variable's content as raw bytes; nothing in this class interprets them by UlTypeId
    /// or BySwapSize, so any decoding is up to the caller.
    /// </summary>
    private pb::ByteString value_ = pb::ByteString.Empty;
    /// <summary>
    /// string value
    /// </summary>
    public pb::ByteString Value {
      get { return value_; }
      set {
        value_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ulTimeStamp" field.</summary>
    public const int UlTimeStampFieldNumber = 10;
    private ulong ulTimeStamp_;
    /// <summary>
    /// read_timestamp.
    /// </summary>
    public ulong UlTimeStamp {
      get { return ulTimeStamp_; }
      set {
        ulTimeStamp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as VarInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VarInfo other) {
      // The null and self checks come first, so the field comparisons below run only for a
      // distinct instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every field is compared: strings by value, and ByteString fields by content through their
      // equality operator. Two messages parsed from the same bytes therefore compare equal.
      if (PszName != other.PszName) return false;
      if (UlTypeId != other.UlTypeId) return false;
      if (PszType != other.PszType) return false;
      if (UsRefId != other.UsRefId) return false;
      if (UlOffset != other.UlOffset) return false;
      if (UlSize != other.UlSize) return false;
      if (SzAccess != other.SzAccess) return false;
      if (BySwapSize != other.BySwapSize) return false;
      if (Value != other.Value) return false;
      if (UlTimeStamp != other.UlTimeStamp) return false;
      // Unknown fields take part too, so messages that differ only in unrecognised tags are not
      // equal; two null sets count as equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, which is consistent with
      // Equals treating a default field the same as one never set. For example, an instance with
      // only UlTypeId 7 hashes to 1 ^ 7 = 6, since a uint hashes to its own value.
      int hash = 1;
      if (PszName.Length != 0) hash ^= PszName.GetHashCode();
      if (UlTypeId != 0) hash ^= UlTypeId.GetHashCode();
      if (PszType.Length != 0) hash ^= PszType.GetHashCode();
      if (UsRefId != 0) hash ^= UsRefId.GetHashCode();
      if (UlOffset != 0UL) hash ^= UlOffset.GetHashCode();
      if (UlSize != 0UL) hash ^= UlSize.GetHashCode();
      if (SzAccess.Length != 0) hash ^= SzAccess.GetHashCode();
      if (BySwapSize != 0) hash ^= BySwapSize.GetHashCode();
      if (Value.Length != 0) hash ^= Value.GetHashCode();
      if (UlTimeStamp != 0UL) hash ^= UlTimeStamp.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the buffer-based InternalWriteTo through WriteRawMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag byte is the field number shifted left three bits, ORed with the wire type. So 10
      // is field 1 with type 2 (length-delimited), 16 is field 2 with type 0 (varint), and so on
      // up to 80 for field 10 as a varint. Fields at their default are skipped entirely, so an
      // all-default VarInfo serializes to zero bytes.
      if (PszName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(PszName);
      }
      if (UlTypeId != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(UlTypeId);
      }
      if (PszType.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(PszType);
      }
      if (UsRefId != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(UsRefId);
      }
      if (UlOffset != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(UlOffset);
      }
      if (UlSize != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(UlSize);
      }
      if (SzAccess.Length != 0) {
        // Tag 58 is field 7 (7 << 3 = 56) plus wire type 2, followed by a length prefix and the
        // raw bytes.
        output.WriteRawTag(58);
        output.WriteBytes(SzAccess);
      }
      if (BySwapSize != 0) {
        output.WriteRawTag(64);
        output.WriteUInt32(BySwapSize);
      }
      if (Value.Length != 0) {
        output.WriteRawTag(74);
        output.WriteBytes(Value);
      }
      if (UlTimeStamp != 0UL) {
        output.WriteRawTag(80);
        output.WriteUInt64(UlTimeStamp);
      }
      // Unknown fields are appended after all known fields, in their original encoded form.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror InternalWriteTo field for field, because this size is what buffers and length
      // prefixes are sized from. Each present field costs one tag byte, since every field number
      // here is 15 or less, plus its encoded size.
      int size = 0;
      if (PszName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PszName);
      }
      if (UlTypeId != 0) {
        // For example, UlTypeId 300 needs a two-byte varint, so this adds 1 + 2 = 3 bytes; a value
        // of 100 would add 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UlTypeId);
      }
      if (PszType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PszType);
      }
      if (UsRefId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UsRefId);
      }
      if (UlOffset != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UlOffset);
      }
      if (UlSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UlSize);
      }
      if (SzAccess.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(SzAccess);
      }
      if (BySwapSize != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(BySwapSize);
      }
      if (Value.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Value);
      }
      if (UlTimeStamp != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UlTimeStamp);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VarInfo other) {
      // A null source is ignored rather than treated as an error.
      if (other == null) {
        return;
      }
      // Only non-default source fields overwrite this instance, so merging cannot reset a field to
      // empty or zero. For example, merging a message with UlSize 0 leaves the current UlSize in
      // place.
      if (other.PszName.Length != 0) {
        PszName = other.PszName;
      }
      if (other.UlTypeId != 0) {
        UlTypeId = other.UlTypeId;
      }
      if (other.PszType.Length != 0) {
        PszType = other.PszType;
      }
      if (other.UsRefId != 0) {
        UsRefId = other.UsRefId;
      }
      if (other.UlOffset != 0UL) {
        UlOffset = other.UlOffset;
      }
      if (other.UlSize != 0UL) {
        UlSize = other.UlSize;
      }
      if (other.SzAccess.Length != 0) {
        SzAccess = other.SzAccess;
      }
      if (other.BySwapSize != 0) {
        BySwapSize = other.BySwapSize;
      }
      if (other.Value.Length != 0) {
        Value = other.Value;
      }
      if (other.UlTimeStamp != 0UL) {
        UlTimeStamp = other.UlTimeStamp;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads through the buffer-based InternalMergeFrom; values already in this instance stay
      // unless the input carries that field.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
      // limit; when a known field appears more than once, the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags with an unknown field number, or with a known number but an unexpected wire type,
          // land here and are stored in _unknownFields instead of failing the parse.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            PszName = input.ReadString();
            continue;
          }
          case 16: {
            UlTypeId = input.ReadUInt32();
            continue;
          }
          case 26: {
            PszType = input.ReadString();
            continue;
          }
          case 32: {
            UsRefId = input.ReadUInt32();
            continue;
          }
          case 40: {
            UlOffset = input.ReadUInt64();
            continue;
          }
          case 48: {
            UlSize = input.ReadUInt64();
            continue;
          }
          case 58: {
            SzAccess = input.ReadBytes();
            continue;
          }
          case 64: {
            BySwapSize = input.ReadUInt32();
            continue;
          }
          case 74: {
            Value = input.ReadBytes();
            continue;
          }
          // Tag 80 is field 10 (10 << 3) with varint wire type 0.
          case 80: {
            UlTimeStamp = input.ReadUInt64();
            continue;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
