/*
 * Defines VarInfo as a Protocol Buffers message with ten scalar fields (two strings, two byte
 * strings, three uint and three ulong values), along with the reflection holder that builds the
 * file descriptor. The holder's static constructor decodes the embedded descriptor bytes and
 * registers four enum types and eight message classes, so that VarInfo.Descriptor resolves to the
 * first message type. To serialize, VarInfo writes each field that differs from its default,
 * tagged and in field-number order, and CalculateSize walks the same path to predict the byte
 * count. To parse, it dispatches on tags and keeps unrecognized fields, so they are written back
 * out. Merging, equality and hashing all treat zero or empty as unset.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace acp_idl.PlcAccess {

  /// <summary>Holder for reflection information generated from Protos/plc_accsss/PlcAccess.proto</summary>
  public static partial class PlcAccessReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/plc_accsss/PlcAccess.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the descriptor built by the static constructor, which the runtime runs before this
      // getter's first use, so callers never see it unassigned.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, by the static constructor, and never written again.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain, before any static member of this class is used, so
    /// descriptor construction happens lazily on first reflection access.
    /// </summary>
    static PlcAccessReflection() {
      // Decodes the concatenated text back into descriptor bytes; a malformed piece would throw
      // FormatException here, which surfaces to callers as a TypeInitializationException on this
      // class.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiFQcm90b3MvcGxjX2FjY3Nzcy9QbGNBY2Nlc3MucHJvdG8SEWFjcF9pZGwu",
            "UGxjQWNjZXNzIroBCgdWYXJJbmZvEg8KB3Bzek5hbWUYASABKAkSEAoIdWxU",
            "eXBlSWQYAiABKA0SDwoHcHN6VHlwZRgDIAEoCRIPCgd1c1JlZklkGAQgASgN",
            "EhAKCHVsT2Zmc2V0GAUgASgEEg4KBnVsU2l6ZRgGIAEoBBIQCghzekFjY2Vz",
            "cxgHIAEoDBISCgpieVN3YXBTaXplGAggASgNEg0KBXZhbHVlGAkgASgMEhMK",
            "C3VsVGltZVN0YW1wGAogASgEIm4KDFZhckFjY2Vzc1JlcRIrCgd2YXJJbmZv",
            "GAEgASgLMhouYWNwX2lkbC5QbGNBY2Nlc3MuVmFySW5mbxIxCgphY2Nlc3NU",
            "eXBlGAIgASgOMh0uYWNwX2lkbC5QbGNBY2Nlc3MuQWNjZXNzVHlwZSKzAQoN",
            "VmFyQWNjZXNzUmVzcBIrCgd2YXJJbmZvGAEgASgLMhouYWNwX2lkbC5QbGNB",
            "Y2Nlc3MuVmFySW5mbxIxCgphY2Nlc3NUeXBlGAIgASgOMh0uYWNwX2lkbC5Q",
            "bGNBY2Nlc3MuQWNjZXNzVHlwZRIvCglBY2Nlc3NSc3QYAyABKA4yHC5hY3Bf",
            "aWRsLlBsY0FjY2Vzcy5BY2Nlc3NSc3QSEQoJRXJyb3JJbmZvGAQgASgJIkoK",
            "EFZhckFjY2Vzc1JlcUxpc3QSNgoNdmFyQWNjZXNzUmVxcxgBIAMoCzIfLmFj",
            "cF9pZGwuUGxjQWNjZXNzLlZhckFjY2Vzc1JlcSJNChFWYXJBY2Nlc3NSZXNw",
            "TGlzdBI4Cg52YXJBY2Nlc3NSZXNwcxgBIAMoCzIgLmFjcF9pZGwuUGxjQWNj",
            "ZXNzLlZhckFjY2Vzc1Jlc3AiHwoLVmFyUXVlcnlSZXESEAoIbm9kZU5hbWUY",
            "ASABKAkiewoMVmFyUXVlcnlOb2RlEjUKCG5vZGVUeXBlGAEgASgOMiMuYWNw",
            "X2lkbC5QbGNBY2Nlc3MuVmFyUXVlcnlOb2RlVHlwZRIQCghub2RlTmFtZRgC",
            "IAEoCRIPCgd2YXJUeXBlGAMgASgNEhEKCW1hdGNoc2l6ZRgEIAEoDSI9CgxW",
            "YXJRdWVyeVJlc3ASLQoEbm9kZRgBIAMoCzIfLmFjcF9pZGwuUGxjQWNjZXNz",
            "LlZhclF1ZXJ5Tm9kZSokCghJZEdyb3VwcxINCglSZWFkV3JpdGUQABIJCgVR",
            "dWVyeRABKiEKCkFjY2Vzc1R5cGUSCAoEUmVhZBAAEgkKBVdyaXRlEAEqLQoJ",
            "QWNjZXNzUnN0Eg0KCUFjY2Vzc19PSxAAEhEKDUFjY2Vzc19GYWlsZWQQASoy",
            "ChBWYXJRdWVyeU5vZGVUeXBlEggKBHJvb3QQABIKCgZicmFuY2gQARIICgRs",
            "ZWFmEAJCOgoRYWNwX2lkbC5QbGNBY2Nlc3NaEWFjcF9pZGwvUGxjQWNjZXNz",
            "qgIRYWNwX2lkbC5QbGNBY2Nlc3NiBnByb3RvMw=="));
      // The empty array means the descriptor imports no other files, and the null means it
      // declares no extensions. The enum and message CLR types must appear in the same order as in
      // the descriptor, and each name array maps field numbers 1, 2, 3 and so on to property names
      // by position; VarInfo is listed first, which is why its Descriptor uses index 0.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::acp_idl.PlcAccess.IdGroups), typeof(global::acp_idl.PlcAccess.AccessType), typeof(global::acp_idl.PlcAccess.AccessRst), typeof(global::acp_idl.PlcAccess.VarQueryNodeType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarInfo), global::acp_idl.PlcAccess.VarInfo.Parser, new[]{ "PszName", "UlTypeId", "PszType", "UsRefId", "UlOffset", "UlSize", "SzAccess", "BySwapSize", "Value", "UlTimeStamp" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarAccessReq), global::acp_idl.PlcAccess.VarAccessReq.Parser, new[]{ "VarInfo", "AccessType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarAccessResp), global::acp_idl.PlcAccess.VarAccessResp.Parser, new[]{ "VarInfo", "AccessType", "AccessRst", "ErrorInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarAccessReqList), global::acp_idl.PlcAccess.VarAccessReqList.Parser, new[]{ "VarAccessReqs" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarAccessRespList), global::acp_idl.PlcAccess.VarAccessRespList.Parser, new[]{ "VarAccessResps" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarQueryReq), global::acp_idl.PlcAccess.VarQueryReq.Parser, new[]{ "NodeName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarQueryNode), global::acp_idl.PlcAccess.VarQueryNode.Parser, new[]{ "NodeType", "NodeName", "VarType", "Matchsize" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.PlcAccess.VarQueryResp), global::acp_idl.PlcAccess.VarQueryResp.Parser, new[]{ "Node" }, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed partial class VarInfo : pb::IMessage<VarInfo>, pb::IBufferMessage {
    /// <summary>
    /// Every parse made through Parser starts from a fresh VarInfo built by this factory, then
    /// fills it from the input.
    /// </summary>
    private static readonly pb::MessageParser<VarInfo> _parser = new pb::MessageParser<VarInfo>(() => new VarInfo());
    /// <summary>
    /// Stays null until parsing or merging meets a tag this class does not handle, so messages with
    /// only known fields carry no extra allocation.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VarInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 matches VarInfo's position as the first entry in the message list registered by
      // the reflection holder.
      get { return global::acp_idl.PlcAccess.PlcAccessReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VarInfo() {
    }

    /// <summary>
    /// Assignment is enough for every field, because strings and ByteString values are immutable
    /// and can be shared between the copy and the source; only the unknown-field set is cloned.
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
      // Returns a separate instance, so later setter calls on the clone leave this message
      // unchanged.
      return new VarInfo(this);
    }

    /// <summary>Field number for the "pszName" field.</summary>
    public const int PszNameFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null, and the setter throws on null, so the Length
    /// checks in hashing, writing and merging never meet a null.
    /// </summary>
    private string pszName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PszName {
      get { return pszName_; }
      set {
        pszName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ulTypeId" field.</summary>
    public const int UlTypeIdFieldNumber = 2;
    /// <summary>
    /// Zero here means absent on the wire, so a value of 0 is never serialized and cannot be told
    /// apart from unset.
    /// </summary>
    private uint ulTypeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint UlTypeId {
      get { return ulTypeId_; }
      set {
        ulTypeId_ = value;
      }
    }

    /// <summary>Field number for the "pszType" field.</summary>
    public const int PszTypeFieldNumber = 3;
    private string pszType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PszType {
      get { return pszType_; }
      set {
        pszType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "usRefId" field.</summary>
    public const int UsRefIdFieldNumber = 4;
    private uint usRefId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint UsRefId {
      get { return usRefId_; }
      set {
        usRefId_ = value;
      }
    }

    /// <summary>Field number for the "ulOffset" field.</summary>
    public const int UlOffsetFieldNumber = 5;
    private ulong ulOffset_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UlOffset {
      get { return ulOffset_; }
      set {
        ulOffset_ = value;
      }
    }

    /// <summary>Field number for the "ulSize" field.</summary>
    public const int UlSizeFieldNumber = 6;
    private ulong ulSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UlSize {
      get { return ulSize_; }
      set {
        ulSize_ = value;
      }
    }

    /// <summary>Field number for the "szAccess" field.</summary>
    public const int SzAccessFieldNumber = 7;
    /// <summary>
    /// Defaults to ByteString.Empty, and the setter rejects null, which keeps the Length checks
    /// throughout the class safe to call.
    /// </summary>
    private pb::ByteString szAccess_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString SzAccess {
      get { return szAccess_; }
      set {
        szAccess_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "bySwapSize" field.</summary>
    public const int BySwapSizeFieldNumber = 8;
    private uint bySwapSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint BySwapSize {
      get { return bySwapSize_; }
      set {
        bySwapSize_ = value;
      }
    }

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 9;
    private pb::ByteString value_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Value {
      get { return value_; }
      set {
        value_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ulTimeStamp" field.</summary>
    public const int UlTimeStampFieldNumber = 10;
    private ulong ulTimeStamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UlTimeStamp {
      get { return ulTimeStamp_; }
      set {
        ulTimeStamp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any object that is not a VarInfo becomes null through the cast, and the typed overload
      // returns false for null.
      return Equals(other as VarInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VarInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String inequality compares characters, and the ByteString comparisons below compare byte
      // content, so two separately built messages with the same data are equal.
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
      // The static object.Equals returns true when both unknown-field sets are null, and false
      // when only one of them is null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each non-default field only, so a field left at its
      // default contributes the same as an unset one, which matches how Equals treats them.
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
      // Produces JSON text for logging and debugging, not the binary wire format that WriteTo
      // emits.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the buffer-based writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each raw tag is the field number shifted left by three, OR'd with the wire type. For
      // example, 10 = (1<<3)|2 marks field 1 as length-delimited, 16 = (2<<3)|0 marks field 2 as a
      // varint, and 80 = (10<<3)|0 marks field 10.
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
      // Unrecognized fields kept from parsing are appended after the known ones, so passing a
      // message through this class does not drop them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field adds one tag byte, since every tag here is below 128 and fits in a
      // single varint byte, plus the encoded value. For example, PszName "abc" costs 1 + (1 length
      // byte + 3 bytes) = 5. This method must test the same conditions as InternalWriteTo, or the
      // computed size will not match the bytes actually written.
      int size = 0;
      if (PszName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PszName);
      }
      if (UlTypeId != 0) {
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
      // Merging from null leaves this message unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a zero or empty field in other cannot clear a value
      // here. For example, with UlSize 8 here and 0 in other, UlSize stays 8.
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
      // Combines both unknown-field sets, so fields this class does not recognize are kept from
      // both messages.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads from the stream through the buffer-based parser, which ends up in InternalMergeFrom
      // below and merges into this instance rather than replacing it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. When a tag repeats, the
      // later value overwrites the earlier one.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below goes into the unknown-field set, and that includes a known
            // field number sent with a different wire type. For example, field 2 sent
            // length-delimited arrives as tag 18 and lands here instead of in UlTypeId.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Assigning through the property passes the value through the setter's null check, so
            // the field keeps its never-null rule during parsing too.
            PszName = input.ReadString();
            break;
          }
          case 16: {
            UlTypeId = input.ReadUInt32();
            break;
          }
          case 26: {
            PszType = input.ReadString();
            break;
          }
          case 32: {
            UsRefId = input.ReadUInt32();
            break;
          }
          case 40: {
            UlOffset = input.ReadUInt64();
            break;
          }
          case 48: {
            UlSize = input.ReadUInt64();
            break;
          }
          case 58: {
            // ReadBytes yields a ByteString holding this field's payload, which replaces any
            // earlier SzAccess value instead of being appended to it.
            SzAccess = input.ReadBytes();
            break;
          }
          case 64: {
            BySwapSize = input.ReadUInt32();
            break;
          }
          case 74: {
            Value = input.ReadBytes();
            break;
          }
          case 80: {
            UlTimeStamp = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
