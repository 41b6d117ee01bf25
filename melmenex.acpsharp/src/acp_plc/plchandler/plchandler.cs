/*
 * Declares a Protocol Buffers enum of PLC operation identifiers, with warning suppressions scoped
 * to it. Each member keeps its schema name through OriginalName for reflection and JSON mapping.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace acp_plc.plchandler {

  /// <summary>
  /// Values are not contiguous: zero, then a block running upward from 20001.
  /// </summary>
  public enum Idgroups {
    /// <summary>
    /// Zero is the default for an unset field, so it marks no operation.
    /// </summary>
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
    /// <summary>
    /// A numeric value outside this list still parses and stays as a plain integer.
    /// </summary>
    [pbr::OriginalName("PLC_RTE_EVENTCALLBACK")] PlcRteEventcallback = 20013,
  }

}

#pragma warning restore 1591, 0612, 3021, 8981
#endregion Designer generated code
