/*
 * Holds one enum result as a protobuf message and converts it to and from the wire format. Writing
 * goes through WriteTo, then WriteRawMessage, then InternalWriteTo. Parsing goes through
 * MergeFrom(CodedInputStream), then ReadRawMessage, then InternalMergeFrom. Fields with
 * unrecognized tags are kept in _unknownFields, so they survive cloning, merging, re-serialization
 * and equality checks.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace acp_idl.write {

#region Messages
/// <summary>
/// 변수 Write 응답
/// </summary>
public sealed partial class WriteResponse : pb::IMessage<WriteResponse>
    , pb::IBufferMessage
{
  /// <summary>
  /// The shared parser builds a fresh instance through the factory lambda for each parse and then
  /// merges the input into it.
  /// </summary>
  private static readonly pb::MessageParser<WriteResponse> _parser = new pb::MessageParser<WriteResponse>(() => new WriteResponse());
  /// <summary>
  /// Stays null until parsing or merging meets an unrecognized field, and every method here checks
  /// for that null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "result" field.</summary>
  public const int ResultFieldNumber = 1;

  /// <summary>
  /// 변수 Write 응답
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<WriteResponse> Parser { get { return _parser; } }

  /// <summary>
  /// 변수 Write 응답
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Takes the second entry of the file descriptor's message types.
    get { return global::acp_idl.write.AcpWriteReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WriteResponse() {
    OnConstruction();
  }

  /// <summary>
  /// A partial method with no implementing part is dropped by the compiler, along with the call to
  /// it in the constructor.
  /// </summary>
  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WriteResponse(WriteResponse other) : this() {
    result_ = other.result_;
    // Unknown fields are cloned rather than shared, so later merges into the copy leave the source
    // untouched.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WriteResponse Clone() {
    return new WriteResponse(this);
  }

  /// <summary>
  /// AcpErrFailed, the enum's zero, is the default value. A field holding it is never written, so
  /// an empty payload reads back as AcpErrFailed.
  /// </summary>
  private global::acp_idl.enumdef.Errors result_ = global::acp_idl.enumdef.Errors.AcpErrFailed;
  /// <summary>
  /// 읽기 요청 결과
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::acp_idl.enumdef.Errors Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as WriteResponse);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(WriteResponse other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Result != other.Result) return false;
    // Unknown fields take part in equality, so two messages with the same Result but different
    // unrecognized data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // The default (AcpErrFailed) is left out of the hash, which matches its absence on the wire.
    if (Result != global::acp_idl.enumdef.Errors.AcpErrFailed) hash ^= Result.GetHashCode();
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
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (Result != global::acp_idl.enumdef.Errors.AcpErrFailed) {
      // Tag 8 is (field 1 << 3) | wire type 0 (varint).
      output.WriteRawTag(8);
      output.WriteEnum((int) Result);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Result != global::acp_idl.enumdef.Errors.AcpErrFailed) {
      // Counts one byte for tag 8 plus the varint length of the value; for example, enum value 5
      // takes 1 + 1 = 2 bytes.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Result);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(WriteResponse other) {
    if (other == null) {
      return;
    }
    // Default values count as unset, so an AcpErrFailed in the other message never overwrites a
    // non-default result here.
    if (other.Result != global::acp_idl.enumdef.Errors.AcpErrFailed) {
      Result = other.Result;
    }
    // The other message's unknown fields are added to this message's set.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Parsing merges into the current state instead of resetting it, so an already non-default
    // Result stays unless the input carries field 1.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any other tag is kept as an unknown field rather than dropped, including field 1 sent
          // with a non-varint wire type.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // Each occurrence overwrites the last, so the final one wins. Integers not defined in
          // the enum are still cast and stored.
          Result = (global::acp_idl.enumdef.Errors) input.ReadEnum();
          break;
        }
      }
    }
  }
}

#endregion Messages

}

#endregion Designer generated code
