#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace acp_plc.plchandler {

  /// <summary>
  /// Zero is the protobuf default, so an unset field reads as not connected. Terminate sits at 255,
  /// apart from the 0 to 9 run, so new states can be added below it without renumbering.
  /// </summary>
  public enum PLC_HANDLER_STATUS_ENUM {
    [pbr::OriginalName("PLC_STATE_PLC_NOT_CONNECTED")] PlcStatePlcNotConnected = 0,
    [pbr::OriginalName("PLC_STATE_PLC_CONNECTED")] PlcStatePlcConnected = 1,
    [pbr::OriginalName("PLC_STATE_NO_SYMBOLS")] PlcStateNoSymbols = 2,
    [pbr::OriginalName("PLC_STATE_SYMBOLS_LOADED")] PlcStateSymbolsLoaded = 3,
    [pbr::OriginalName("PLC_STATE_RUNNING")] PlcStateRunning = 4,
    [pbr::OriginalName("PLC_STATE_DISCONNECT")] PlcStateDisconnect = 5,
    [pbr::OriginalName("PLC_STATE_NO_CONFIGURATION")] PlcStateNoConfiguration = 6,
    [pbr::OriginalName("PLC_STATE_PLC_NOT_CONNECTED_SYMBOLS_LOADED")] PlcStatePlcNotConnectedSymbolsLoaded = 7,
    [pbr::OriginalName("PLC_STATE_PLC_CONNECT_ERROR")] PlcStatePlcConnectError = 8,
    [pbr::OriginalName("PLC_STATE_PLC_CONFIG_ERROR")] PlcStatePlcConfigError = 9,
    [pbr::OriginalName("PLC_STATE_TERMINATE")] PlcStateTerminate = 255,
  }

  /// <summary>
  /// Zero is unknown, so a missing mode never defaults to an operational or locked state.
  /// </summary>
  public enum DEVICE_OPERATION_MODE_ENUM {
    [pbr::OriginalName("DEVICE_OPMODE_UNKNOWN")] DeviceOpmodeUnknown = 0,
    [pbr::OriginalName("DEVICE_OPMODE_DEBUG")] DeviceOpmodeDebug = 1,
    [pbr::OriginalName("DEVICE_OPMODE_LOCKED")] DeviceOpmodeLocked = 2,
    [pbr::OriginalName("DEVICE_OPMODE_OPERATIONAL")] DeviceOpmodeOperational = 3,
  }

  /// <summary>
  /// Zero is the running state here, so an unset or default field reads as running, not as unknown.
  /// Unknown sits apart at 255.
  /// </summary>
  public enum PLC_STATUS_ENUM {
    /// <summary>
    /// Renaming the member leaves the wire form unchanged, because the numeric value is what gets
    /// serialized. The OriginalName text is what JSON and text formats match, so it must stay
    /// exactly as spelled.
    /// </summary>
    [pbr::OriginalName("PLC_STATE_RUNNNING")] PlcStateRunnning = 0,
    [pbr::OriginalName("PLC_STATE_STOP")] PlcStateStop = 1,
    [pbr::OriginalName("PLC_STATE_STOP_ON_BP")] PlcStateStopOnBp = 2,
    [pbr::OriginalName("PLC_STATE_UNKNOWN")] PlcStateUnknown = 255,
  }

  /// <summary>
  /// Zero is reserved as invalid, so a request whose group was never set is not mistaken for a real
  /// command. Real group codes run contiguously from 20001 to 20013.
  /// </summary>
  public enum Idgroups {
    [pbr::OriginalName("IGR_INVALID")] IgrInvalid = 0,
    [pbr::OriginalName("PLC_READSYMBOL")] PlcReadsymbol = 20001,
    [pbr::OriginalName("PLC_WRITESYMBOL")] PlcWritesymbol = 20002,
    [pbr::OriginalName("PLC_SETAPPSTATUS")] PlcSetappstatus = 20003,
    [pbr::OriginalName("PLC_GETAPPSTATUS")] PlcGetappstatus = 20004,
    [pbr::OriginalName("PLC_GETSTATUS")] PlcGetstatus = 20005,
    [pbr::OriginalName("PLC_GETPLCSTATUS")] PlcGetplcstatus = 20006,
    [pbr::OriginalName("PLC_SETPLCSTATUS")] PlcSetplcstatus = 20007,
    [pbr::OriginalName("PLC_RESET")] PlcReset = 20008,
    [pbr::OriginalName("PLC_APPBACKUP")] PlcAppbackup = 20009,
    [pbr::OriginalName("PLC_APPRESTORE")] PlcApprestore = 20010,
    [pbr::OriginalName("PLC_APPRESET")] PlcAppreset = 20011,
    [pbr::OriginalName("PLC_SERIALBNUMBER")] PlcSerialbnumber = 20012,
    [pbr::OriginalName("PLC_RTE_EVENTCALLBACK")] PlcRteEventcallback = 20013,
  }

  /// <summary>
  /// Nonzero values are single bits 16 to 21 (65536 is 1&lt;&lt;16, 2097152 is 1&lt;&lt;21), so
  /// they never overlap the low class values 0 to 26. A high flag ORed with a low class therefore
  /// splits back cleanly, e.g. 131072 | 4 gives 131076.
  /// </summary>
  public enum PLC_TYPE_CLASS_HIGH {
    [pbr::OriginalName("TYPECLASS_SIMPLE")] TypeclassSimple = 0,
    [pbr::OriginalName("DATATYPE_USERDEF")] DatatypeUserdef = 65536,
    [pbr::OriginalName("DATATYPE_ARRAY")] DatatypeArray = 131072,
    [pbr::OriginalName("TYPECLASS_POINTER")] TypeclassPointer = 262144,
    [pbr::OriginalName("TYPECLASS_ENUM")] TypeclassEnum = 524288,
    [pbr::OriginalName("TYPECLASS_PROPERTY")] TypeclassProperty = 1048576,
    [pbr::OriginalName("TYPECLASS_REFERENCE")] TypeclassReference = 2097152,
  }

  /// <summary>
  /// DATATYPE_MAX is one past the last real class, so it works as a count or bound and not as a
  /// data type.
  /// </summary>
  public enum PLC_TYPE_CLASS_LOW {
    [pbr::OriginalName("DATATYPE_BOOL")] DatatypeBool = 0,
    [pbr::OriginalName("DATATYPE_SINT")] DatatypeSint = 1,
    [pbr::OriginalName("DATATYPE_USINT")] DatatypeUsint = 2,
    [pbr::OriginalName("DATATYPE_BYTE")] DatatypeByte = 3,
    [pbr::OriginalName("DATATYPE_INT")] DatatypeInt = 4,
    [pbr::OriginalName("DATATYPE_UINT")] DatatypeUint = 5,
    [pbr::OriginalName("DATATYPE_WORD")] DatatypeWord = 6,
    [pbr::OriginalName("DATATYPE_DINT")] DatatypeDint = 7,
    [pbr::OriginalName("DATATYPE_UDINT")] DatatypeUdint = 8,
    [pbr::OriginalName("DATATYPE_DWORD")] DatatypeDword = 9,
    [pbr::OriginalName("DATATYPE_REAL")] DatatypeReal = 10,
    [pbr::OriginalName("DATATYPE_LREAL")] DatatypeLreal = 11,
    [pbr::OriginalName("DATATYPE_TIME")] DatatypeTime = 12,
    [pbr::OriginalName("DATATYPE_STRING")] DatatypeString = 13,
    [pbr::OriginalName("DATATYPE_BITORBYTE")] DatatypeBitorbyte = 14,
    [pbr::OriginalName("DATATYPE_DATE")] DatatypeDate = 15,
    [pbr::OriginalName("DATATYPE_TOD")] DatatypeTod = 16,
    [pbr::OriginalName("DATATYPE_DT")] DatatypeDt = 17,
    [pbr::OriginalName("DATATYPE_REF")] DatatypeRef = 18,
    [pbr::OriginalName("DATATYPE_VOID")] DatatypeVoid = 19,
    [pbr::OriginalName("DATATYPE_LINT")] DatatypeLint = 20,
    [pbr::OriginalName("DATATYPE_ULINT")] DatatypeUlint = 21,
    [pbr::OriginalName("DATATYPE_LTIME")] DatatypeLtime = 22,
    [pbr::OriginalName("DATATYPE_WSTRING")] DatatypeWstring = 23,
    [pbr::OriginalName("DATATYPE_LWORD")] DatatypeLword = 24,
    [pbr::OriginalName("DATATYPE_BIT")] DatatypeBit = 25,
    [pbr::OriginalName("DATATYPE_MAX")] DatatypeMax = 26,
  }

}

#pragma warning restore 1591, 0612, 3021, 8981
#endregion Designer generated code
