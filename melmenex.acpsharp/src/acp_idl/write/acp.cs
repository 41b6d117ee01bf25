/*
 * Defines a protocol-buffers message, Request, that holds at most one of seven sub-requests,
 * together with a static holder that builds the descriptor describing it. AcpReflection's static
 * constructor decodes embedded descriptor bytes and links them to eight dependency descriptors.
 * Request.Descriptor indexes into that result, so any reflection on Request triggers this setup
 * first. Request keeps the chosen sub-message in one object field and records which case is set in
 * a separate enum field. Accessors, equality, hashing, serialization, sizing and merging all
 * branch on that enum.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace acp_idl.write {

  /// <summary>Holder for reflection information generated from Protos/acp_idl/acp.proto</summary>
  public static class AcpReflection {
    #region Descriptor
    /// <summary>File descriptor for Protos/acp_idl/acp.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property forces the static constructor to run, so the returned descriptor is
      // already built and linked to its dependencies.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first use of any static member, and decodes the Base64 text into the
    /// serialized descriptor bytes.
    /// </summary>
    static AcpReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChhQcm90b3MvYWNwX2lkbC9hY3AucHJvdG8SB2FjcF9pZGwaIFByb3Rvcy9h",
            "Y3BfaWRsL2FjcF9lbnVtZGVmLnByb3RvGh1Qcm90b3MvYWNwX2lkbC9hY3Bf",
            "cmVhZC5wcm90bxoeUHJvdG9zL2FjcF9pZGwvYWNwX3dyaXRlLnByb3RvGilQ",
            "cm90b3MvYWNwX2lkbC9hY3BfYWRkX25vdGlmaWNhdGlvbi5wcm90bxopUHJv",
            "dG9zL2FjcF9pZGwvYWNwX2RlbF9ub3RpZmljYXRpb24ucHJvdG8aI1Byb3Rv",
            "cy9hY3BfaWRsL2FjcF9yZWFkX3N0YXRlLnByb3RvGiNQcm90b3MvYWNwX2lk",
            "bC9hY3Bfd3JpdGVfY3RybC5wcm90bxojUHJvdG9zL2FjcF9pZGwvYWNwX3Jl",
            "YWRfd3JpdGUucHJvdG8iswMKB1JlcXVlc3QSLAoHUmVhZFJlcRgBIAEoCzIZ",
            "LmFjcF9pZGwucmVhZC5SZWFkUmVxdWVzdEgAEi8KCFdyaXRlUmVxGAIgASgL",
            "MhsuYWNwX2lkbC53cml0ZS5Xcml0ZVJlcXVlc3RIABI+CgxBZGROb3RpZnlS",
            "ZXEYAyABKAsyJi5hY3BfaWRsLm5vdGlmeS5BZGROb3RpZmljYXRpb25SZXF1",
            "ZXN0SAASQQoMRGVsTm90aWZ5UmVxGAQgASgLMikuYWNwX2lkbC5ub3RpZnku",
            "RGVsZXRlTm90aWZpY2F0aW9uUmVxdWVzdEgAEjwKDFJlYWRTdGF0ZVJlcRgF",
            "IAEoCzIkLmFjcF9pZGwucmVhZF9zdGF0ZS5SZWFkU3RhdGVSZXF1ZXN0SAAS",
            "PAoMV3JpdGVDdHJsUmVxGAYgASgLMiQuYWNwX2lkbC53cml0ZV9jdHJsLldy",
            "aXRlQ3RybFJlcXVlc3RIABI7CgxSZWFkV3JpdGVSZXEYByABKAsyIy5hY3Bf",
            "aWRsLnJlYWR3cml0ZS5SZWFkV3JpdGVSZXF1ZXN0SABCDQoLUmVxdWVzdFR5",
            "cGUi7AMKCFJlc3BvbnNlEi4KCFJlYWRSZXNwGAEgASgLMhouYWNwX2lkbC5y",
            "ZWFkLlJlYWRSZXNwb25zZUgAEjEKCVdyaXRlUmVzcBgCIAEoCzIcLmFjcF9p",
            "ZGwud3JpdGUuV3JpdGVSZXNwb25zZUgAEkAKDUFkZE5vdGlmeVJlc3AYAyAB",
            "KAsyJy5hY3BfaWRsLm5vdGlmeS5BZGROb3RpZmljYXRpb25SZXNwb25zZUgA",
            "EkMKDURlbE5vdGlmeVJlc3AYBCABKAsyKi5hY3BfaWRsLm5vdGlmeS5EZWxl",
            "dGVOb3RpZmljYXRpb25SZXNwb25zZUgAEj4KDVJlYWRTdGF0ZVJlc3AYBSAB",
            "KAsyJS5hY3BfaWRsLnJlYWRfc3RhdGUuUmVhZFN0YXRlUmVzcG9uc2VIABI+",
            "Cg1Xcml0ZUN0cmxSZXNwGAYgASgLMiUuYWNwX2lkbC53cml0ZV9jdHJsLldy",
            "aXRlQ3RybFJlc3BvbnNlSAASPQoNUmVhZFdyaXRlUmVzcBgHIAEoCzIkLmFj",
            "cF9pZGwucmVhZHdyaXRlLlJlYWRXcml0ZVJlc3BvbnNlSAASJwoGUmVzdWx0",
            "GAggASgOMhcuYWNwX2lkbC5lbnVtZGVmLkVycm9yc0IOCgxSZXNwb25zZVR5",
            "cGVCLgoNYWNwX2lkbC53cml0ZVoNYWNwX2lkbC93cml0ZaoCDWFjcF9pZGwu",
            "d3JpdGViBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes and resolves references against the dependency
      // descriptors passed in. The type-info list maps message index 0 to Request and index 1 to
      // Response, with their property names and oneof names; Request.Descriptor relies on this
      // order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { acp_idl.enumdef.AcpEnumdefReflection.Descriptor, acp_idl.read.AcpReadReflection.Descriptor, AcpWriteReflection.Descriptor, acp_idl.notify.AcpAddNotificationReflection.Descriptor, acp_idl.notify.AcpDelNotificationReflection.Descriptor, acp_idl.read_state.AcpReadStateReflection.Descriptor, acp_idl.write_ctrl.AcpWriteCtrlReflection.Descriptor, acp_idl.readwrite.AcpReadWriteReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.write.Request), global::acp_idl.write.Request.Parser, new[]{ "ReadReq", "WriteReq", "AddNotifyReq", "DelNotifyReq", "ReadStateReq", "WriteCtrlReq", "ReadWriteReq" }, new[]{ "RequestType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::acp_idl.write.Response), global::acp_idl.write.Response.Parser, new[]{ "ReadResp", "WriteResp", "AddNotifyResp", "DelNotifyResp", "ReadStateResp", "WriteCtrlResp", "ReadWriteResp", "Result" }, new[]{ "ResponseType" }, null, null, null)
          }));
    }
    #endregion
  }
  #region Messages
  public sealed class Request : pb::IMessage<Request>
      , pb::IBufferMessage
  {
    /// <summary>
    /// A single shared parser whose factory yields an empty Request, which parsing then fills
    /// through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Request> _parser = new pb::MessageParser<Request>(() => new Request());
    /// <summary>
    /// Holds fields read with tags this message does not recognize, so they are written back out
    /// and take part in equality and hashing; it stays null until such a field is seen.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Request> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 matches Request's position in the type-info list built by AcpReflection.
      get { return global::acp_idl.write.AcpReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Request() {
    }

    /// <summary>
    /// Copies only the active case, through that sub-message's Clone; when other's case is None, no
    /// sub-message is set. A null argument throws NullReferenceException when RequestTypeCase is
    /// read.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Request(Request other) : this() {
      switch (other.RequestTypeCase) {
        case RequestTypeOneofCase.ReadReq:
          ReadReq = other.ReadReq.Clone();
          break;
        case RequestTypeOneofCase.WriteReq:
          WriteReq = other.WriteReq.Clone();
          break;
        case RequestTypeOneofCase.AddNotifyReq:
          AddNotifyReq = other.AddNotifyReq.Clone();
          break;
        case RequestTypeOneofCase.DelNotifyReq:
          DelNotifyReq = other.DelNotifyReq.Clone();
          break;
        case RequestTypeOneofCase.ReadStateReq:
          ReadStateReq = other.ReadStateReq.Clone();
          break;
        case RequestTypeOneofCase.WriteCtrlReq:
          WriteCtrlReq = other.WriteCtrlReq.Clone();
          break;
        case RequestTypeOneofCase.ReadWriteReq:
          ReadWriteReq = other.ReadWriteReq.Clone();
          break;
      }

      // Carries the other message's unrecognized fields over through UnknownFieldSet.Clone.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Request Clone() {
      return new Request(this);
    }

    /// <summary>Field number for the "ReadReq" field.</summary>
    public const int ReadReqFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public acp_idl.read.ReadRequest ReadReq {
      // Returns null whenever a different case is active, so reading an inactive property never
      // attempts a bad cast.
      get { return requestTypeCase_ == RequestTypeOneofCase.ReadReq ? (acp_idl.read.ReadRequest) requestType_ : null; }
      // Assigning replaces whatever case was active, and assigning null clears the whole oneof.
      // For example, after WriteReq = w, setting ReadReq = null makes RequestTypeCase None, and
      // WriteReq then reads as null.
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.ReadReq;
      }
    }

    /// <summary>Field number for the "WriteReq" field.</summary>
    public const int WriteReqFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::acp_idl.write.WriteRequest WriteReq {
      get { return requestTypeCase_ == RequestTypeOneofCase.WriteReq ? (global::acp_idl.write.WriteRequest) requestType_ : null; }
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.WriteReq;
      }
    }

    /// <summary>Field number for the "AddNotifyReq" field.</summary>
    public const int AddNotifyReqFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public acp_idl.notify.AddNotificationRequest AddNotifyReq {
      get { return requestTypeCase_ == RequestTypeOneofCase.AddNotifyReq ? (acp_idl.notify.AddNotificationRequest) requestType_ : null; }
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.AddNotifyReq;
      }
    }

    /// <summary>Field number for the "DelNotifyReq" field.</summary>
    public const int DelNotifyReqFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public acp_idl.notify.DeleteNotificationRequest DelNotifyReq {
      get { return requestTypeCase_ == RequestTypeOneofCase.DelNotifyReq ? (acp_idl.notify.DeleteNotificationRequest) requestType_ : null; }
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.DelNotifyReq;
      }
    }

    /// <summary>Field number for the "ReadStateReq" field.</summary>
    public const int ReadStateReqFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public acp_idl.read_state.ReadStateRequest ReadStateReq {
      get { return requestTypeCase_ == RequestTypeOneofCase.ReadStateReq ? (acp_idl.read_state.ReadStateRequest) requestType_ : null; }
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.ReadStateReq;
      }
    }

    /// <summary>Field number for the "WriteCtrlReq" field.</summary>
    public const int WriteCtrlReqFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public acp_idl.write_ctrl.WriteCtrlRequest WriteCtrlReq {
      get { return requestTypeCase_ == RequestTypeOneofCase.WriteCtrlReq ? (acp_idl.write_ctrl.WriteCtrlRequest) requestType_ : null; }
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.WriteCtrlReq;
      }
    }

    /// <summary>Field number for the "ReadWriteReq" field.</summary>
    public const int ReadWriteReqFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public acp_idl.readwrite.ReadWriteRequest ReadWriteReq {
      get { return requestTypeCase_ == RequestTypeOneofCase.ReadWriteReq ? (acp_idl.readwrite.ReadWriteRequest) requestType_ : null; }
      set {
        requestType_ = value;
        requestTypeCase_ = value == null ? RequestTypeOneofCase.None : RequestTypeOneofCase.ReadWriteReq;
      }
    }

    /// <summary>
    /// Shared storage for all seven cases. Only the setters and ClearRequestType write it, so its
    /// runtime type always matches requestTypeCase_.
    /// </summary>
    private object requestType_;
    /// <summary>Enum of possible cases for the "RequestType" oneof.</summary>
    public enum RequestTypeOneofCase {
      /// <summary>
      /// None marks an empty oneof. Every other value equals that case's field number, 1 through 7,
      /// so casting the case to int gives the field number.
      /// </summary>
      None = 0,
      ReadReq = 1,
      WriteReq = 2,
      AddNotifyReq = 3,
      DelNotifyReq = 4,
      ReadStateReq = 5,
      WriteCtrlReq = 6,
      ReadWriteReq = 7,
    }
    /// <summary>
    /// A new Request starts with no case set.
    /// </summary>
    private RequestTypeOneofCase requestTypeCase_ = RequestTypeOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RequestTypeOneofCase RequestTypeCase {
      get { return requestTypeCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearRequestType() {
      // Resets both the case and the stored object so that no getter can return a leftover value.
      requestTypeCase_ = RequestTypeOneofCase.None;
      requestType_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast yields null for objects of any other type, which the typed overload treats as
      // unequal.
      return Equals(other as Request);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Request other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each getter returns null for an inactive case, so cases set on neither side pass through
      // object.Equals(null, null). Cases that are set are compared with the nested message's own
      // Equals.
      if (!object.Equals(ReadReq, other.ReadReq)) return false;
      if (!object.Equals(WriteReq, other.WriteReq)) return false;
      if (!object.Equals(AddNotifyReq, other.AddNotifyReq)) return false;
      if (!object.Equals(DelNotifyReq, other.DelNotifyReq)) return false;
      if (!object.Equals(ReadStateReq, other.ReadStateReq)) return false;
      if (!object.Equals(WriteCtrlReq, other.WriteCtrlReq)) return false;
      if (!object.Equals(ReadWriteReq, other.ReadWriteReq)) return false;
      if (RequestTypeCase != other.RequestTypeCase) return false;
      // This resolves to the static object.Equals, so two null unknown-field sets compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1, then XORs in the active sub-message's hash and the case number. For
      // example, with ReadReq hash h the result is 1 ^ h ^ 1 = h, and with WriteReq hash h it is 1
      // ^ h ^ 2 = h ^ 3.
      int hash = 1;
      if (requestTypeCase_ == RequestTypeOneofCase.ReadReq) hash ^= ReadReq.GetHashCode();
      if (requestTypeCase_ == RequestTypeOneofCase.WriteReq) hash ^= WriteReq.GetHashCode();
      if (requestTypeCase_ == RequestTypeOneofCase.AddNotifyReq) hash ^= AddNotifyReq.GetHashCode();
      if (requestTypeCase_ == RequestTypeOneofCase.DelNotifyReq) hash ^= DelNotifyReq.GetHashCode();
      if (requestTypeCase_ == RequestTypeOneofCase.ReadStateReq) hash ^= ReadStateReq.GetHashCode();
      if (requestTypeCase_ == RequestTypeOneofCase.WriteCtrlReq) hash ^= WriteCtrlReq.GetHashCode();
      if (requestTypeCase_ == RequestTypeOneofCase.ReadWriteReq) hash ^= ReadWriteReq.GetHashCode();
      // Mixing in the case number separates messages whose sub-messages hash alike but sit in
      // different cases.
      hash ^= (int) requestTypeCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON-style diagnostic text through JsonFormatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes into InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left three bits, ORed with wire type 2
      // (length-delimited). Field 1 gives (1 << 3) | 2 = 10, and field 7 gives (7 << 3) | 2 = 58.
      if (requestTypeCase_ == RequestTypeOneofCase.ReadReq) {
        output.WriteRawTag(10);
        // WriteMessage writes the sub-message's length prefix and then its body.
        output.WriteMessage(ReadReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.WriteReq) {
        output.WriteRawTag(18);
        output.WriteMessage(WriteReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.AddNotifyReq) {
        output.WriteRawTag(26);
        output.WriteMessage(AddNotifyReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.DelNotifyReq) {
        output.WriteRawTag(34);
        output.WriteMessage(DelNotifyReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.ReadStateReq) {
        output.WriteRawTag(42);
        output.WriteMessage(ReadStateReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.WriteCtrlReq) {
        output.WriteRawTag(50);
        output.WriteMessage(WriteCtrlReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.ReadWriteReq) {
        output.WriteRawTag(58);
        output.WriteMessage(ReadWriteReq);
      }
      // Unknown fields are written after the active case, so they survive a parse-and-write round
      // trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // This must mirror InternalWriteTo. Each case adds 1 byte because every tag here, 10 through
      // 58, is under 128 and fits in one varint byte.
      int size = 0;
      if (requestTypeCase_ == RequestTypeOneofCase.ReadReq) {
        // ComputeMessageSize includes both the length prefix and the sub-message body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReadReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.WriteReq) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.AddNotifyReq) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AddNotifyReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.DelNotifyReq) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DelNotifyReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.ReadStateReq) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReadStateReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.WriteCtrlReq) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteCtrlReq);
      }
      if (requestTypeCase_ == RequestTypeOneofCase.ReadWriteReq) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReadWriteReq);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Request other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // When both messages hold the same case, the sub-messages merge field by field. When this
      // message holds a different case, that case's getter returns null, so a fresh instance
      // replaces it. For example, if this holds WriteReq and other holds ReadReq, the WriteReq is
      // dropped and the case becomes ReadReq.
      switch (other.RequestTypeCase) {
        case RequestTypeOneofCase.ReadReq:
          if (ReadReq == null) {
            ReadReq = new global::acp_idl.read.ReadRequest();
          }
          ReadReq.MergeFrom(other.ReadReq);
          break;
        case RequestTypeOneofCase.WriteReq:
          if (WriteReq == null) {
            WriteReq = new global::acp_idl.write.WriteRequest();
          }
          WriteReq.MergeFrom(other.WriteReq);
          break;
        case RequestTypeOneofCase.AddNotifyReq:
          if (AddNotifyReq == null) {
            AddNotifyReq = new global::acp_idl.notify.AddNotificationRequest();
          }
          AddNotifyReq.MergeFrom(other.AddNotifyReq);
          break;
        case RequestTypeOneofCase.DelNotifyReq:
          if (DelNotifyReq == null) {
            DelNotifyReq = new global::acp_idl.notify.DeleteNotificationRequest();
          }
          DelNotifyReq.MergeFrom(other.DelNotifyReq);
          break;
        case RequestTypeOneofCase.ReadStateReq:
          if (ReadStateReq == null) {
            ReadStateReq = new global::acp_idl.read_state.ReadStateRequest();
          }
          ReadStateReq.MergeFrom(other.ReadStateReq);
          break;
        case RequestTypeOneofCase.WriteCtrlReq:
          if (WriteCtrlReq == null) {
            WriteCtrlReq = new global::acp_idl.write_ctrl.WriteCtrlRequest();
          }
          WriteCtrlReq.MergeFrom(other.WriteCtrlReq);
          break;
        case RequestTypeOneofCase.ReadWriteReq:
          if (ReadWriteReq == null) {
            ReadWriteReq = new global::acp_idl.readwrite.ReadWriteRequest();
          }
          ReadWriteReq.MergeFrom(other.ReadWriteReq);
          break;
      }
      // Unknown fields from both sides are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage dispatches to InternalMergeFrom below.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input or at the end of the current length-limited message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are kept as unknown fields, and so are known field numbers
            // arriving with another wire type. For example, tag 8 (field 1 as a varint) lands
            // here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A fresh sub-message is seeded with the current value only when this same case is
            // already active. Repeated occurrences of field 1 therefore merge, while an earlier
            // different case is discarded.
            global::acp_idl.read.ReadRequest subBuilder = new global::acp_idl.read.ReadRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.ReadReq) {
              subBuilder.MergeFrom(ReadReq);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the setter switches the active case to ReadReq.
            ReadReq = subBuilder;
            break;
          }
          // This follows the same seed, read and assign pattern as field 1, for field 2.
          case 18: {
            global::acp_idl.write.WriteRequest subBuilder = new global::acp_idl.write.WriteRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.WriteReq) {
              subBuilder.MergeFrom(WriteReq);
            }
            input.ReadMessage(subBuilder);
            WriteReq = subBuilder;
            break;
          }
          // Field 3, AddNotifyReq, is handled the same way; the last case seen in the stream
          // determines RequestTypeCase.
          case 26: {
            global::acp_idl.notify.AddNotificationRequest subBuilder = new global::acp_idl.notify.AddNotificationRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.AddNotifyReq) {
              subBuilder.MergeFrom(AddNotifyReq);
            }
            input.ReadMessage(subBuilder);
            AddNotifyReq = subBuilder;
            break;
          }
          // Field 4 merges into an existing DelNotifyReq only if it is the active case.
          case 34: {
            global::acp_idl.notify.DeleteNotificationRequest subBuilder = new global::acp_idl.notify.DeleteNotificationRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.DelNotifyReq) {
              subBuilder.MergeFrom(DelNotifyReq);
            }
            input.ReadMessage(subBuilder);
            DelNotifyReq = subBuilder;
            break;
          }
          // Field 5 repeats the pattern for ReadStateReq.
          case 42: {
            global::acp_idl.read_state.ReadStateRequest subBuilder = new global::acp_idl.read_state.ReadStateRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.ReadStateReq) {
              subBuilder.MergeFrom(ReadStateReq);
            }
            input.ReadMessage(subBuilder);
            ReadStateReq = subBuilder;
            break;
          }
          // Field 6 repeats the pattern for WriteCtrlReq.
          case 50: {
            global::acp_idl.write_ctrl.WriteCtrlRequest subBuilder = new global::acp_idl.write_ctrl.WriteCtrlRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.WriteCtrlReq) {
              subBuilder.MergeFrom(WriteCtrlReq);
            }
            input.ReadMessage(subBuilder);
            WriteCtrlReq = subBuilder;
            break;
          }
          // Field 7 (tag 58) completes the oneof; any later occurrence of a different case in the
          // input replaces this one.
          case 58: {
            global::acp_idl.readwrite.ReadWriteRequest subBuilder = new global::acp_idl.readwrite.ReadWriteRequest();
            if (requestTypeCase_ == RequestTypeOneofCase.ReadWriteReq) {
              subBuilder.MergeFrom(ReadWriteReq);
            }
            input.ReadMessage(subBuilder);
            ReadWriteReq = subBuilder;
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
