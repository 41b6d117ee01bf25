/*
 * Declares three PLC type-class enums and a static holder that builds their schema descriptor once
 * from embedded bytes. The holder registers the enums in declaration order: high flag bits, low
 * base data types, and per-type sizes. The high values sit at bits 16 to 21 and are ORed onto a
 * low base type. The size enum pairs with the low enum by name, not by number. No message types
 * are registered, only the enums.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code
namespace acp_plc.plchandler {

  /// <summary>Holder for reflection information generated from plcclasstype.proto</summary>
  public static class PlcclasstypeReflection {
    #region Descriptor
    /// <summary>
    /// Assigned once in the static constructor and read only through Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once on first access; the null message list matches a schema that holds only the three
    /// enums, given in the order they are declared.
    /// </summary>
    static PlcclasstypeReflection() {
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(
          string.Concat(
            "ChJwbGNjbGFzc3R5cGUucHJvdG8SEmFjcF9wbGMucGxjaGFuZGxlciq+AQoT",
            "UExDX1RZUEVfQ0xBU1NfSElHSBIUChBUWVBFQ0xBU1NfU0lNUExFEAASFgoQ",
            "REFUQVRZUEVfVVNFUkRFRhCAgAQSFAoOREFUQVRZUEVfQVJSQVkQgIAIEhcK",
            "EVRZUEVDTEFTU19QT0lOVEVSEICAEBIUCg5UWVBFQ0xBU1NfRU5VTRCAgCAS",
            "GAoSVFlQRUNMQVNTX1BST1BFUlRZEICAQBIaChNUWVBFQ0xBU1NfUkVGRVJF",
            "TkNFEICAgAEqnwQKElBMQ19UWVBFX0NMQVNTX0xPVxIRCg1EQVRBVFlQRV9C",
            "T09MEAASEQoNREFUQVRZUEVfU0lOVBABEhIKDkRBVEFUWVBFX1VTSU5UEAIS",
            "EQoNREFUQVRZUEVfQllURRADEhAKDERBVEFUWVBFX0lOVBAEEhEKDURBVEFU",
            "WVBFX1VJTlQQBRIRCg1EQVRBVFlQRV9XT1JEEAYSEQoNREFUQVRZUEVfRElO",
            "VBAHEhIKDkRBVEFUWVBFX1VESU5UEAgSEgoOREFUQVRZUEVfRFdPUkQQCRIR",
            "Cg1EQVRBVFlQRV9SRUFMEAoSEgoOREFUQVRZUEVfTFJFQUwQCxIRCg1EQVRB",
            "VFlQRV9USU1FEAwSEwoPREFUQVRZUEVfU1RSSU5HEA0SFgoSREFUQVRZUEVf",
            "QklUT1JCWVRFEA4SEQoNREFUQVRZUEVfREFURRAPEhAKDERBVEFUWVBFX1RP",
            "RBAQEg8KC0RBVEFUWVBFX0RUEBESEAoMREFUQVRZUEVfUkVGEBISEQoNREFU",
            "QVRZUEVfVk9JRBATEhEKDURBVEFUWVBFX0xJTlQQFBISCg5EQVRBVFlQRV9V",
            "TElOVBAVEhIKDkRBVEFUWVBFX0xUSU1FEBYSFAoQREFUQVRZUEVfV1NUUklO",
            "RxAXEhIKDkRBVEFUWVBFX0xXT1JEEBgSEAoMREFUQVRZUEVfQklUEBkSEAoM",
            "REFUQVRZUEVfTUFYEBoqgAUKE1BMQ19UWVBFX0NMQVNTX1NJWkUSGQoVREFU",
            "QVRZUEVfSU5WQUxJRF9TSVpFEAASFgoSREFUQVRZUEVfQk9PTF9TSVpFEAES",
            "FgoSREFUQVRZUEVfU0lOVF9TSVpFEAESFwoTREFUQVRZUEVfVVNJTlRfU0la",
            "RRABEhYKEkRBVEFUWVBFX0JZVEVfU0laRRABEhUKEURBVEFUWVBFX0lOVF9T",
            "SVpFEAISFgoSREFUQVRZUEVfVUlOVF9TSVpFEAISFgoSREFUQVRZUEVfV09S",
            "RF9TSVpFEAISFgoSREFUQVRZUEVfRElOVF9TSVpFEAQSFwoTREFUQVRZUEVf",
            "VURJTlRfU0laRRAEEhcKE0RBVEFUWVBFX0RXT1JEX1NJWkUQBBIWChJEQVRB",
            "VFlQRV9SRUFMX1NJWkUQBBIXChNEQVRBVFlQRV9MUkVBTF9TSVpFEAgSFgoS",
            "REFUQVRZUEVfVElNRV9TSVpFEAQSGAoUREFUQVRZUEVfU1RSSU5HX1NJWkUQ",
            "UBIbChdEQVRBVFlQRV9CSVRPUkJZVEVfU0laRRABEhYKEkRBVEFUWVBFX0RB",
            "VEVfU0laRRAEEhUKEURBVEFUWVBFX1RPRF9TSVpFEAQSFAoQREFUQVRZUEVf",
            "RFRfU0laRRAEEhYKEkRBVEFUWVBFX0xJTlRfU0laRRAIEhcKE0RBVEFUWVBF",
            "X1VMSU5UX1NJWkUQCBIXChNEQVRBVFlQRV9MVElNRV9TSVpFEAgSGQoVREFU",
            "QVRZUEVfV1NUUklOR19TSVpFEAISFwoTREFUQVRZUEVfTFdPUkRfU0laRRAI",
            "EhUKEURBVEFUWVBFX0JJVF9TSVpFEAEaAhABQj0KEmFjcF9wbGMucGxjaGFu",
            "ZGxlcloSYWNwX3BsYy9wbGNoYW5kbGVyqgISYWNwX3BsYy5wbGNoYW5kbGVy",
            "YgZwcm90bzM=")),
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::acp_plc.plchandler.PLC_TYPE_CLASS_HIGH), typeof(global::acp_plc.plchandler.PLC_TYPE_CLASS_LOW), typeof(global::acp_plc.plchandler.PLC_TYPE_CLASS_SIZE), }, null, null));
    }
    #endregion

  }
  #region Enums
  /// <summary>
  /// PLC 타입 enum 정의 
  /// </summary>
  public enum PLC_TYPE_CLASS_HIGH {
    /// <summary>
    /// Type class high
    /// </summary>
    [pbr::OriginalName("TYPECLASS_SIMPLE")] TypeclassSimple = 0,
    /// <summary>
    /// A flag that is OR'd to the TYPECLASS value to indicate that the type is a user defined type
    /// </summary>
    [pbr::OriginalName("DATATYPE_USERDEF")] UserdefinedFlag = 65536,
    /// <summary>
    /// The flags occupy separate bits: 1 &lt;&lt; 16 for user-defined, 1 &lt;&lt; 17 here, and 1
    /// &lt;&lt; 18 through 1 &lt;&lt; 21 below. All sit above the 0 to 26 range of the low enum, so
    /// a combined value splits cleanly. For example, an array of DINT is 131072 | 7 = 131079, and
    /// masking with 0xFFFF gives 7 back.
    /// </summary>
    [pbr::OriginalName("DATATYPE_ARRAY")] ArrayFlag = 131072,
    [pbr::OriginalName("TYPECLASS_POINTER")] PointerFlag = 262144,
    [pbr::OriginalName("TYPECLASS_ENUM")] EnumFlag = 524288,
    [pbr::OriginalName("TYPECLASS_PROPERTY")] PropertyFlag = 1048576,
    [pbr::OriginalName("TYPECLASS_REFERENCE")] ReferenceFlag = 2097152,
  }

  /// <summary>
  /// Base data types are numbered 0 to 26 with no gaps; DatatypeMax is one past Bit, the last type
  /// listed.
  /// </summary>
  public enum PLC_TYPE_CLASS_LOW {
    /// <summary>
    /// Type class low
    /// </summary>
    [pbr::OriginalName("DATATYPE_BOOL")] Bitfield = 0,
    [pbr::OriginalName("DATATYPE_SINT")] SInt = 1,
    [pbr::OriginalName("DATATYPE_USINT")] USInt = 2,
    [pbr::OriginalName("DATATYPE_BYTE")] Byte = 3,
    [pbr::OriginalName("DATATYPE_INT")] PlcInt = 4,
    [pbr::OriginalName("DATATYPE_UINT")] UInt = 5,
    [pbr::OriginalName("DATATYPE_WORD")] Word = 6,
    [pbr::OriginalName("DATATYPE_DINT")] DInt = 7,
    [pbr::OriginalName("DATATYPE_UDINT")] UDInt = 8,
    [pbr::OriginalName("DATATYPE_DWORD")] DWord = 9,
    [pbr::OriginalName("DATATYPE_REAL")] Real = 10,
    [pbr::OriginalName("DATATYPE_LREAL")] LReal = 11,
    [pbr::OriginalName("DATATYPE_TIME")] Time = 12,
    [pbr::OriginalName("DATATYPE_STRING")] PlcString = 13,
    [pbr::OriginalName("DATATYPE_BITORBYTE")] Bitorbyte = 14,
    [pbr::OriginalName("DATATYPE_DATE")] Date = 15,
    [pbr::OriginalName("DATATYPE_TOD")] Tod = 16,
    [pbr::OriginalName("DATATYPE_DT")] Dt = 17,
    [pbr::OriginalName("DATATYPE_REF")] Ref = 18,
    [pbr::OriginalName("DATATYPE_VOID")] Void = 19,
    [pbr::OriginalName("DATATYPE_LINT")] LInt = 20,
    [pbr::OriginalName("DATATYPE_ULINT")] ULInt = 21,
    [pbr::OriginalName("DATATYPE_LTIME")] LTime = 22,
    [pbr::OriginalName("DATATYPE_WSTRING")] WString = 23,
    [pbr::OriginalName("DATATYPE_LWORD")] LWord = 24,
    [pbr::OriginalName("DATATYPE_BIT")] Bit = 25,
    [pbr::OriginalName("DATATYPE_MAX")] DatatypeMax = 26,
  }

  /// <summary>
  /// Several members share one value, which C# allows, but converting such a value back to a name
  /// through ToString or Enum.GetName may return any of the aliases, so compare numbers, not names.
  /// The values do not line up with PLC_TYPE_CLASS_LOW (Bitfield is 0 but BoolSize is 1), so
  /// casting a low type to this enum gives the wrong entry; pair the two enums by name.
  /// </summary>
  public enum PLC_TYPE_CLASS_SIZE {
    /// <summary>
    /// Zero is the invalid entry, so the default value of this enum means an invalid size.
    /// </summary>
    [pbr::OriginalName("DATATYPE_INVALID_SIZE")] DatatypeInvalidSize = 0,
    [pbr::OriginalName("DATATYPE_BOOL_SIZE")] BoolSize = 1,
    [pbr::OriginalName("DATATYPE_SINT_SIZE")] SIntSize = 1,
    [pbr::OriginalName("DATATYPE_USINT_SIZE")] USIntSize = 1,
    [pbr::OriginalName("DATATYPE_BYTE_SIZE")] ByteSize = 1,
    [pbr::OriginalName("DATATYPE_INT_SIZE")] PlcIntSize = 2,
    [pbr::OriginalName("DATATYPE_UINT_SIZE")] UIntSize = 2,
    [pbr::OriginalName("DATATYPE_WORD_SIZE")] WordSize = 2,
    [pbr::OriginalName("DATATYPE_DINT_SIZE")] DIntSize = 4,
    [pbr::OriginalName("DATATYPE_UDINT_SIZE")] UDIntSize = 4,
    [pbr::OriginalName("DATATYPE_DWORD_SIZE")] DWordSize = 4,
    [pbr::OriginalName("DATATYPE_REAL_SIZE")] RealSize = 4,
    [pbr::OriginalName("DATATYPE_LREAL_SIZE")] LRealSize = 8,
    [pbr::OriginalName("DATATYPE_TIME_SIZE")] TimeSize = 4,
    /// <summary>
    /// StringSize is the only entry above 8.
    /// </summary>
    [pbr::OriginalName("DATATYPE_STRING_SIZE")] StringSize = 80,
    [pbr::OriginalName("DATATYPE_BITORBYTE_SIZE")] BitorbyteSize = 1,
    [pbr::OriginalName("DATATYPE_DATE_SIZE")] DateSize = 4,
    [pbr::OriginalName("DATATYPE_TOD_SIZE")] TodSize = 4,
    [pbr::OriginalName("DATATYPE_DT_SIZE")] DtSize = 4,
    [pbr::OriginalName("DATATYPE_LINT_SIZE")] LIntSize = 8,
    [pbr::OriginalName("DATATYPE_ULINT_SIZE")] ULIntSize = 8,
    [pbr::OriginalName("DATATYPE_LTIME_SIZE")] LTimeSize = 8,
    [pbr::OriginalName("DATATYPE_WSTRING_SIZE")] WStringSize = 2,
    [pbr::OriginalName("DATATYPE_LWORD_SIZE")] LWordSize = 8,
    /// <summary>
    /// There are no entries for Ref, Void or DatatypeMax from the low enum, so a lookup by name
    /// finds no size for those types.
    /// </summary>
    [pbr::OriginalName("DATATYPE_BIT_SIZE")] BitSize = 1,
  }

  #endregion

}

#endregion Designer generated code
