#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Errors {

    #region Enums
    /// <summary>
    /// Each family of codes starts at its own base value, with gaps between families. General codes
    /// run from 0, network from 256, service from 288, client from 320, device sessions from 368,
    /// server channels from 384, client channels from 416, gateway from 448, sockets from 512,
    /// layer 7 from 768, binary tags from 1024, applications from 1280, TLS from 1536, certificates
    /// from 1792, file transfer from 2048, variable access from 2304, edge from 2560 and redundancy
    /// from 2816. Values already sent over the wire must keep their numbers, so new codes should
    /// only take unused numbers.
    /// </summary>
    public enum Errors {
      /// <summary>
      /// Zero has to stay first because proto3 uses it as the default for an unset field. A reply
      /// that carries no error field therefore reads back as ErrOk, and ErrCertOk and
      /// MonitoringErrOk share this same value.
      /// </summary>
      [pbr::OriginalName("ERR_OK")] ErrOk = 0,
      [pbr::OriginalName("ERR_FAILED")] ErrFailed = 1,
      [pbr::OriginalName("ERR_PARAMETER")] ErrParameter = 2,
      [pbr::OriginalName("ERR_NOTINITIALIZED")] ErrNotinitialized = 3,
      [pbr::OriginalName("ERR_VERSION")] ErrVersion = 4,
      [pbr::OriginalName("ERR_TIMEOUT")] ErrTimeout = 5,
      [pbr::OriginalName("ERR_NOBUFFER")] ErrNobuffer = 6,
      [pbr::OriginalName("ERR_PENDING")] ErrPending = 7,
      [pbr::OriginalName("ERR_NUMPENDING")] ErrNumpending = 8,
      [pbr::OriginalName("ERR_NOTIMPLEMENTED")] ErrNotimplemented = 9,
      [pbr::OriginalName("ERR_INVALIDID")] ErrInvalidid = 10,
      [pbr::OriginalName("ERR_OVERFLOW")] ErrOverflow = 11,
      [pbr::OriginalName("ERR_BUFFERSIZE")] ErrBuffersize = 12,
      [pbr::OriginalName("ERR_NO_OBJECT")] ErrNoObject = 13,
      /// <summary>
      /// ErrNomemory and ErrNoMemory are separate values, 14 and 15, so a check for a memory
      /// shortage has to test both.
      /// </summary>
      [pbr::OriginalName("ERR_NOMEMORY")] ErrNomemory = 14,
      /// <summary>
      ///Not enough memory available
      /// </summary>
      [pbr::OriginalName("ERR_NO_MEMORY")] ErrNoMemory = 15,
      [pbr::OriginalName("ERR_DUPLICATE")] ErrDuplicate = 16,
      [pbr::OriginalName("ERR_MEMORY_OVERWRITE")] ErrMemoryOverwrite = 17,
      [pbr::OriginalName("ERR_INVALID_HANDLE")] ErrInvalidHandle = 18,
      [pbr::OriginalName("ERR_END_OF_OBJECT")] ErrEndOfObject = 19,
      [pbr::OriginalName("ERR_NO_CHANGE")] ErrNoChange = 20,
      [pbr::OriginalName("ERR_INVALID_INTERFACE")] ErrInvalidInterface = 21,
      [pbr::OriginalName("ERR_NOT_SUPPORTED")] ErrNotSupported = 22,
      [pbr::OriginalName("ERR_NO_ACCESS_RIGHTS")] ErrNoAccessRights = 23,
      [pbr::OriginalName("ERR_OUT_OF_LIMITS")] ErrOutOfLimits = 24,
      [pbr::OriginalName("ERR_ENTRIES_REMAINING")] ErrEntriesRemaining = 25,
      [pbr::OriginalName("ERR_INVALID_SESSION_ID")] ErrInvalidSessionId = 26,
      [pbr::OriginalName("ERR_EXCEPTION")] ErrException = 27,
      [pbr::OriginalName("ERR_SIGNATURE_MISMATCH")] ErrSignatureMismatch = 28,
      [pbr::OriginalName("ERR_VERSION_MISMATCH")] ErrVersionMismatch = 29,
      [pbr::OriginalName("ERR_TYPE_MISMATCH")] ErrTypeMismatch = 30,
      [pbr::OriginalName("ERR_ID_MISMATCH")] ErrIdMismatch = 31,
      /// <summary>
      ///No consistency - extern error
      /// </summary>
      [pbr::OriginalName("ERR_NO_CONSISTENCY")] ErrNoConsistency = 32,
      [pbr::OriginalName("ERR_NO_COMM_CYCLE")] ErrNoCommCycle = 33,
      [pbr::OriginalName("ERR_DONT_SUSPEND_TASK")] ErrDontSuspendTask = 34,
      [pbr::OriginalName("ERR_MEMORY_LOCK_FAILED")] ErrMemoryLockFailed = 35,
      [pbr::OriginalName("ERR_LICENSE_MISSING")] ErrLicenseMissing = 36,
      [pbr::OriginalName("ERR_OPERATION_DENIED")] ErrOperationDenied = 37,
      [pbr::OriginalName("ERR_DEVICE")] ErrDevice = 38,
      [pbr::OriginalName("ERR_DISK_FULL")] ErrDiskFull = 39,
      [pbr::OriginalName("ERR_CRC_FAILED")] ErrCrcFailed = 40,
      [pbr::OriginalName("ERR_MEDIA_ERASE")] ErrMediaErase = 41,
      [pbr::OriginalName("ERR_FILE_ERROR")] ErrFileError = 42,
      [pbr::OriginalName("ERR_NO_RETAIN_MEMORY")] ErrNoRetainMemory = 43,
      [pbr::OriginalName("ERR_OUT_OF_LIMITS_MIN")] ErrOutOfLimitsMin = 44,
      [pbr::OriginalName("ERR_OUT_OF_LIMITS_MAX")] ErrOutOfLimitsMax = 45,
      [pbr::OriginalName("ERR_SIZE_MISMATCH")] ErrSizeMismatch = 46,
      [pbr::OriginalName("ERR_CALL_AGAIN")] ErrCallAgain = 47,
      [pbr::OriginalName("ERR_NOTHING_TO_DO")] ErrNothingToDo = 48,
      [pbr::OriginalName("ERR_SECURITY_CHECKS_FAILED")] ErrSecurityChecksFailed = 49,
      [pbr::OriginalName("ERR_INVALID_SEQUENCE")] ErrInvalidSequence = 50,
      [pbr::OriginalName("ERR_INVALID_REFERENCE")] ErrInvalidReference = 51,
      [pbr::OriginalName("ERR_CONVERSION_INCOMPLETE")] ErrConversionIncomplete = 52,
      [pbr::OriginalName("ERR_TOO_MANY_RETRIES")] ErrTooManyRetries = 53,
      [pbr::OriginalName("ERR_ALIGNMENT")] ErrAlignment = 54,
      [pbr::OriginalName("ERR_CHANGE_PASSWORD")] ErrChangePassword = 55,
      [pbr::OriginalName("ERR_REAUTHENTICATE")] ErrReauthenticate = 56,
      [pbr::OriginalName("ERR_RELOGIN")] ErrRelogin = 57,
      [pbr::OriginalName("ERR_INVALID_URL")] ErrInvalidUrl = 58,
      [pbr::OriginalName("ERR_INVALID_STATE")] ErrInvalidState = 59,
      [pbr::OriginalName("ERR_USER_MISMATCH")] ErrUserMismatch = 60,
      [pbr::OriginalName("ERR_NOT_READY_YET")] ErrNotReadyYet = 61,
      [pbr::OriginalName("ERR_ACTIVATE_USERMGMT")] ErrActivateUsermgmt = 62,
      [pbr::OriginalName("ERR_NO_USERMGMT")] ErrNoUsermgmt = 63,
      [pbr::OriginalName("ERR_INVALID_ENCODING")] ErrInvalidEncoding = 64,
      [pbr::OriginalName("ERR_TARGET_MISMATCH")] ErrTargetMismatch = 65,
      [pbr::OriginalName("ERR_CLIENT_IN_RO_MODE")] ErrClientInRoMode = 66,
      [pbr::OriginalName("ERR_LICENSE_EXCEEDED")] ErrLicenseExceeded = 67,
      [pbr::OriginalName("ERR_ASYNC_EXCEPTION")] ErrAsyncException = 68,
      [pbr::OriginalName("ERR_NO_SIGNATURE")] ErrNoSignature = 69,
      [pbr::OriginalName("ERR_NO_AUTHENTICATED")] ErrNoAuthenticated = 70,
      [pbr::OriginalName("ERR_UNISOLATE_BINDED_CPU")] ErrUnisolateBindedCpu = 71,
      /// <summary>
      /// The general codes stop at 71 and the network family starts at 256, leaving room for
      /// general codes to grow without reaching the network range.
      /// </summary>
      [pbr::OriginalName("ERR_NET_FAILED")] ErrNetFailed = 256,
      [pbr::OriginalName("ERR_NET_NOTCONNECTED")] ErrNetNotconnected = 257,
      /// <summary>
      /// message head->len &gt; maxBuffersize
      /// </summary>
      [pbr::OriginalName("ERR_NET_MSGSIZE")] ErrNetMsgsize = 258,
      /// <summary>
      /// variable source AMS-ID and variable target AMS-ID do not match (AdsAddRoute)
      /// </summary>
      [pbr::OriginalName("ERR_NET_NOROUTE")] ErrNetNoroute = 259,
      [pbr::OriginalName("ERR_NET_TIMEOUT")] ErrNetTimeout = 260,
      /// <summary>
      /// the incoming package doesn't fit the CDLPRO specification
      /// </summary>
      [pbr::OriginalName("ERR_NET_PKGINVALID")] ErrNetPkginvalid = 261,
      /// <summary>
      /// while converting a logical to a physical routerADS address, the target system or IP-address could not be determined (AdsAddRoute)
      /// </summary>
      [pbr::OriginalName("ERR_NET_INVALIDADDR")] ErrNetInvalidaddr = 262,
      /// <summary>
      /// Service codes start at 288, which is 256 + 32, so they share the lower 256 block with the
      /// network codes.
      /// </summary>
      [pbr::OriginalName("ERR_SVC_PKGINVALID")] ErrSvcPkginvalid = 288,
      [pbr::OriginalName("ERR_SVC_INVALIDSERVICE")] ErrSvcInvalidservice = 289,
      [pbr::OriginalName("ERR_SVC_VERSION_MISMATCH")] ErrSvcVersionMismatch = 290,
      /// <summary>
      /// on client side:  write error when marshal the request
      /// 	on server side:  read  error when unmarshal the request
      /// </summary>
      [pbr::OriginalName("ERR_CLNT_PKGINVALID")] ErrClntPkginvalid = 320,
      /// <summary>
      /// session ID invalid for user login
      /// </summary>
      [pbr::OriginalName("ERR_DEVS_LOGINFAILED")] ErrDevsLoginfailed = 368,
      [pbr::OriginalName("ERR_DEVS_SESSIONTIMEOUT")] ErrDevsSessiontimeout = 369,
      [pbr::OriginalName("ERR_DEVS_CHANNELCLOSED")] ErrDevsChannelclosed = 370,
      /// <summary>
      /// wrong channel id within header of gateway package.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_CHINVALID")] ErrChsChinvalid = 384,
      /// <summary>
      /// channel is not active, i.e. server closed channel before.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_TIMEOUT")] ErrChsTimeout = 385,
      /// <summary>
      /// wrong protocol version in channel package header.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_PROTOCOL")] ErrChsProtocol = 386,
      /// <summary>
      /// no matching sender in reception acknowledge message.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_CHECKSUM")] ErrChsChecksum = 387,
      /// <summary>
      /// ErrChsModehost and ErrChsModepeer, and their client counterparts at 420 and 421, are
      /// distinct codes. The server family starts at 384 and the client family at 416, so the same
      /// fault sits at the same offset in each, for example 387 and 419 for the checksum.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_MODEHOST")] ErrChsModehost = 388,
      /// <summary>
      /// wrong channel mode received.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_MODEPEER")] ErrChsModepeer = 389,
      /// <summary>
      /// wrong number of channel protocol instances.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_NUMCHANNELS")] ErrChsNumchannels = 390,
      /// <summary>
      /// channel not existing or closed.
      /// </summary>
      [pbr::OriginalName("ERR_CHS_CLOSED")] ErrChsClosed = 391,
      /// <summary>
      /// size of message to send from client or server must be less than max packet size
      /// </summary>
      [pbr::OriginalName("ERR_CHS_MESSAGESIZE")] ErrChsMessagesize = 392,
      /// <summary>
      /// received request must be handled within a receive callback function. A reqId
      /// </summary>
      [pbr::OriginalName("ERR_CHS_REQNOTHANDLED")] ErrChsReqnothandled = 393,
      [pbr::OriginalName("ERR_CHS_SHUTDOWN")] ErrChsShutdown = 394,
      [pbr::OriginalName("ERR_CHS_ENCRYPTION_NOT_READY_YET")] ErrChsEncryptionNotReadyYet = 395,
      [pbr::OriginalName("ERR_CHS_NOTSERVER")] ErrChsNotserver = 396,
      /// <summary>
      /// wrong channel id within header of gateway package.
      /// </summary>
      [pbr::OriginalName("ERR_CHC_CHINVALID")] ErrChcChinvalid = 416,
      /// <summary>
      /// Receive Timeout, no packet from server got within the specified time.
      /// </summary>
      [pbr::OriginalName("ERR_CHC_TIMEOUT")] ErrChcTimeout = 417,
      /// <summary>
      /// wrong protocol version in channel package header.
      /// </summary>
      [pbr::OriginalName("ERR_CHC_PROTOCOL")] ErrChcProtocol = 418,
      /// <summary>
      /// no matching sender in reception acknowledge message.
      /// </summary>
      [pbr::OriginalName("ERR_CHC_CHECKSUM")] ErrChcChecksum = 419,
      [pbr::OriginalName("ERR_CHC_MODEHOST")] ErrChcModehost = 420,
      [pbr::OriginalName("ERR_CHC_MODEPEER")] ErrChcModepeer = 421,
      /// <summary>
      /// wrong number of channel protocol instances.
      /// </summary>
      [pbr::OriginalName("ERR_CHC_NUMCHANNELS")] ErrChcNumchannels = 422,
      /// <summary>
      /// channel not existing or closed.
      /// </summary>
      [pbr::OriginalName("ERR_CHC_CLOSED")] ErrChcClosed = 423,
      /// <summary>
      /// size of message to send from client or server must be less than max packet size
      /// </summary>
      [pbr::OriginalName("ERR_CHC_MESSAGESIZE")] ErrChcMessagesize = 424,
      /// <summary>
      /// no more channel buffer available
      /// </summary>
      [pbr::OriginalName("ERR_CHC_NOCHBUFFER")] ErrChcNochbuffer = 425,
      /// <summary>
      /// Gateway codes start at 448, which is 384 + 64, still inside the 256 to 511 communication
      /// block.
      /// </summary>
      [pbr::OriginalName("ERR_GW_INVALIDPKG")] ErrGwInvalidpkg = 448,
      /// <summary>
      /// not used
      /// </summary>
      [pbr::OriginalName("ERR_GW_PROTOCOL")] ErrGwProtocol = 449,
      [pbr::OriginalName("ERR_GW_VERSION")] ErrGwVersion = 450,
      [pbr::OriginalName("ERR_GW_NOAUTHMODULE")] ErrGwNoauthmodule = 451,
      [pbr::OriginalName("ERR_GW_UNKNOWNCMD")] ErrGwUnknowncmd = 452,
      /// <summary>
      /// client request has been canceled
      /// </summary>
      [pbr::OriginalName("ERR_GW_REQCANCELED")] ErrGwReqcanceled = 453,
      /// <summary>
      /// request not found - maybe already processed (handled response)
      /// </summary>
      [pbr::OriginalName("ERR_GW_REQUNKNOWN")] ErrGwRequnknown = 454,
      /// <summary>
      /// cancel command failed
      /// </summary>
      [pbr::OriginalName("ERR_GW_CANCELFAILED")] ErrGwCancelfailed = 455,
      /// <summary>
      /// wrong connection id within header of gateway package
      /// </summary>
      [pbr::OriginalName("ERR_GW_INVALIDCONN")] ErrGwInvalidconn = 456,
      /// <summary>
      /// currently max. 10 connections are supported - please retry later
      /// </summary>
      [pbr::OriginalName("ERR_GW_NUMCONNECTIONS")] ErrGwNumconnections = 457,
      /// <summary>
      /// GWREQ_NOTIFY - event index is invalid or no event mask present
      /// </summary>
      [pbr::OriginalName("ERR_GW_PARAMETER_NOT_SUPPORTED")] ErrGwParameterNotSupported = 458,
      /// <summary>
      /// unknown service command within request handler (IncomingRequest)
      /// </summary>
      [pbr::OriginalName("ERR_GW_COMMAND_NOT_SUPPORTED")] ErrGwCommandNotSupported = 459,
      /// <summary>
      /// at least one client operation had timeout (e.g. notification sending)
      /// </summary>
      [pbr::OriginalName("ERR_GW_CLIENT_TIMEOUT")] ErrGwClientTimeout = 460,
      [pbr::OriginalName("ERR_GW_TIMEOUT")] ErrGwTimeout = 461,
      /// <summary>
      /// Socket codes start at 512, which is 2 × 256, and run to 528.
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_NOTINITIALIZED")] ErrSockNotinitialized = 512,
      [pbr::OriginalName("ERR_SOCK_NOTSOCKET")] ErrSockNotsocket = 513,
      /// <summary>
      /// address family not supported
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_AFUNSUPPORTED")] ErrSockAfunsupported = 514,
      /// <summary>
      /// protocol not supported
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_PROTOUNSUPPORTED")] ErrSockProtounsupported = 515,
      /// <summary>
      /// buffer size exceeded
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_NOBUFFER")] ErrSockNobuffer = 516,
      /// <summary>
      /// operation would block
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_WOULDBLOCK")] ErrSockWouldblock = 517,
      /// <summary>
      /// local address already in use
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_ADDRINUSE")] ErrSockAddrinuse = 518,
      /// <summary>
      /// given addressdoes not fit, wrong address or port
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_ADDRNOTAVAILABLE")] ErrSockAddrnotavailable = 519,
      /// <summary>
      /// connection request refused
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_CONNREFUSED")] ErrSockConnrefused = 520,
      /// <summary>
      /// connection timed out
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_TIMEDOUT")] ErrSockTimedout = 521,
      /// <summary>
      /// host not found
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_HOSTNOTFOUND")] ErrSockHostnotfound = 522,
      /// <summary>
      /// no route to host
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_HOSTUNREACHABLE")] ErrSockHostunreachable = 523,
      /// <summary>
      /// address is already connected
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_ISCONNECTED")] ErrSockIsconnected = 524,
      /// <summary>
      /// socket is not connected
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_NOTCONNECTED")] ErrSockNotconnected = 525,
      /// <summary>
      /// connection has been closed
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_SHUTDOWN")] ErrSockShutdown = 526,
      /// <summary>
      /// message too long
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_MSGSIZE")] ErrSockMsgsize = 527,
      /// <summary>
      /// socket is closed
      /// </summary>
      [pbr::OriginalName("ERR_SOCK_CLOSED")] ErrSockClosed = 528,
      /// <summary>
      /// Layer 7 codes start at 768, which is 3 × 256.
      /// </summary>
      [pbr::OriginalName("ERR_L7_TAG_MISSING")] ErrL7TagMissing = 768,
      [pbr::OriginalName("ERR_L7_UNKNOWNCMDGROUP")] ErrL7Unknowncmdgroup = 769,
      [pbr::OriginalName("ERR_L7_UNKNOWNCMD")] ErrL7Unknowncmd = 770,
      [pbr::OriginalName("ERR_L7_INCOMPLETE")] ErrL7Incomplete = 771,
      [pbr::OriginalName("ERR_L7_PROTOCOLMISMATCH")] ErrL7Protocolmismatch = 772,
      /// <summary>
      /// Binary tag codes start at 1024, which is 4 × 256.
      /// </summary>
      [pbr::OriginalName("ERR_BTAG_TAGOVERLAP")] ErrBtagTagoverlap = 1024,
      [pbr::OriginalName("ERR_BTAG_BUFFEROVERRUN")] ErrBtagBufferoverrun = 1025,
      [pbr::OriginalName("ERR_BTAG_MAXNESTINGDEPTH")] ErrBtagMaxnestingdepth = 1026,
      [pbr::OriginalName("ERR_BTAG_NOTAG")] ErrBtagNotag = 1027,
      [pbr::OriginalName("ERR_BTAG_NODATATAG")] ErrBtagNodatatag = 1028,
      [pbr::OriginalName("ERR_BTAG_NOCONTAINERTAG")] ErrBtagNocontainertag = 1029,
      [pbr::OriginalName("ERR_BTAG_NOTTOPLEVEL")] ErrBtagNottoplevel = 1030,
      /// <summary>
      ///read: tag size in header of message is not a multiple of 16
      ///write: accumulated tag size while writing subtags is not a multiple of 16
      /// </summary>
      [pbr::OriginalName("ERR_BTAG_ALIGNMENT")] ErrBtagAlignment = 1031,
      /// <summary>
      /// Application codes start at 1280, which is 5 × 256, and run to 1304.
      /// </summary>
      [pbr::OriginalName("ERR_APP_EXISTS")] ErrAppExists = 1280,
      [pbr::OriginalName("ERR_APP_NOT_EXIST")] ErrAppNotExist = 1281,
      [pbr::OriginalName("ERR_APP_INVALID_SESSIONID")] ErrAppInvalidSessionid = 1282,
      [pbr::OriginalName("ERR_APP_INVALID_DATAID")] ErrAppInvalidDataid = 1283,
      [pbr::OriginalName("ERR_APP_NOT_LOADED")] ErrAppNotLoaded = 1284,
      [pbr::OriginalName("ERR_APP_NO_SESSIONID")] ErrAppNoSessionid = 1285,
      [pbr::OriginalName("ERR_APP_UNRESOLVED_REFERENCE")] ErrAppUnresolvedReference = 1286,
      [pbr::OriginalName("ERR_APP_SIGNATURE_MISMATCH")] ErrAppSignatureMismatch = 1287,
      [pbr::OriginalName("ERR_APP_LOAD_RETAIN_DATA_FAILED")] ErrAppLoadRetainDataFailed = 1288,
      [pbr::OriginalName("ERR_APP_VERSION_MISMATCH")] ErrAppVersionMismatch = 1289,
      /// <summary>
      ///RetainHeader mismatch between Boot.app and Loader.bin loaded in memory
      /// </summary>
      [pbr::OriginalName("ERR_APP_RETAIN_MISMATCH")] ErrAppRetainMismatch = 1290,
      /// <summary>
      ///Debugger could not perform a single cycle, because currently the application had halted on a breakpoint.
      /// </summary>
      [pbr::OriginalName("ERR_APP_SINGLECYCLE_ON_BREAKPOINT")] ErrAppSinglecycleOnBreakpoint = 1291,
      /// <summary>
      ///Create boot project by copying all files could not be performed completely.
      /// </summary>
      [pbr::OriginalName("ERR_APP_CREATE_BOOTPROJECT_FAILED")] ErrAppCreateBootprojectFailed = 1292,
      /// <summary>
      ///Conditional breakpoint expression is too complex to be interpreted during runtime.
      /// </summary>
      [pbr::OriginalName("ERR_APP_BP_CONDITION_TOO_COMPLEX")] ErrAppBpConditionTooComplex = 1293,
      /// <summary>
      ///Breakpoint could not be deleted, as it was never set. Therefore it could not be deleted.
      /// </summary>
      [pbr::OriginalName("ERR_APP_BP_BREAKPOINT_NOT_SET")] ErrAppBpBreakpointNotSet = 1294,
      /// <summary>
      ///Run-time error in debugger occurred. Interpretation of breakpoint code would take too long (Max code words reached).
      /// </summary>
      [pbr::OriginalName("ERR_APP_BP_INTERP_CODE_TOO_COMPLEX")] ErrAppBpInterpCodeTooComplex = 1295,
      /// <summary>
      ///Create boot project by copying all files could not be performed completely, as the disk is full.
      /// </summary>
      [pbr::OriginalName("ERR_APP_CREATE_BOOTPROJECT_FAILED_DISK_FULL")] ErrAppCreateBootprojectFailedDiskFull = 1296,
      /// <summary>
      ///Error during loading of CIntegration modules
      /// </summary>
      [pbr::OriginalName("ERR_APP_LOADING_CINTEGRATION_MODULES")] ErrAppLoadingCintegrationModules = 1297,
      /// <summary>
      ///The area could not be initialized due to missing default values with used variables in the area.
      /// </summary>
      [pbr::OriginalName("ERR_APP_DONT_INIT_AREA")] ErrAppDontInitArea = 1298,
      /// <summary>
      ///The mapped area could not be found.
      /// </summary>
      [pbr::OriginalName("ERR_APP_MAPPED_AREA_NOT_FOUND")] ErrAppMappedAreaNotFound = 1299,
      [pbr::OriginalName("ERR_APP_SIGNATURE_MISSING")] ErrAppSignatureMissing = 1300,
      [pbr::OriginalName("ERR_APP_DECRYPTION_FAILED")] ErrAppDecryptionFailed = 1301,
      [pbr::OriginalName("ERR_APP_ENCRYPTION_MISSING")] ErrAppEncryptionMissing = 1302,
      [pbr::OriginalName("ERR_APP_SIGNATURE_AND_ENCRYPTION_MISSING")] ErrAppSignatureAndEncryptionMissing = 1303,
      /// <summary>
      ///Breakpoint could not be deleted for unknown reason, please check log files
      /// </summary>
      [pbr::OriginalName("ERR_APP_BP_BREAKPOINT_NOT_DELETED")] ErrAppBpBreakpointNotDeleted = 1304,
      /// <summary>
      /// TLS codes start at 1536, which is 6 × 256.
      /// </summary>
      [pbr::OriginalName("ERR_TLS_INTERNAL")] ErrTlsInternal = 1536,
      [pbr::OriginalName("ERR_TLS_RAND_NOT_INIT")] ErrTlsRandNotInit = 1537,
      [pbr::OriginalName("ERR_TLS_INVALID_SOCKETTYPE")] ErrTlsInvalidSockettype = 1538,
      [pbr::OriginalName("ERR_TLS_ALREADY_STARTED")] ErrTlsAlreadyStarted = 1539,
      [pbr::OriginalName("ERR_TLS_CONNECTION_CLOSED")] ErrTlsConnectionClosed = 1540,
      [pbr::OriginalName("ERR_TLS_RETRY_OPERATION")] ErrTlsRetryOperation = 1541,
      [pbr::OriginalName("ERR_TLS_IO_SYSTEM")] ErrTlsIoSystem = 1542,
      [pbr::OriginalName("ERR_TLS_WANT_READ")] ErrTlsWantRead = 1543,
      [pbr::OriginalName("ERR_TLS_WANT_WRITE")] ErrTlsWantWrite = 1544,
      [pbr::OriginalName("ERR_TLS_CERT_INVALID")] ErrTlsCertInvalid = 1545,
      [pbr::OriginalName("ERR_TLS_CERT_SELFSIGNED")] ErrTlsCertSelfsigned = 1546,
      [pbr::OriginalName("ERR_TLS_CERT_EXPIRED")] ErrTlsCertExpired = 1547,
      /// <summary>
      /// ErrCertOk carries PreferredAlias = false and holds the same value 0 as ErrOk.
      /// Google.Protobuf therefore uses the name ERR_OK when it turns 0 into text. In C#,
      /// Enum.ToString for a shared value may return either member name, so logs should not rely on
      /// which one appears.
      /// </summary>
      [pbr::OriginalName("ERR_CERT_OK", PreferredAlias = false)] ErrCertOk = 0,
      /// <summary>
      /// Values 1792 to 1799 each belong to two members: the preferred name on this line and the
      /// next seven, and a non-preferred alias further down. Decoding gives only the number, so
      /// both names mean the same thing to code that compares values.
      /// </summary>
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_GET_ISSUER_CERT")] ErrCertUnableToGetIssuerCert = 1792,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_GET_CRL")] ErrCertUnableToGetCrl = 1793,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_DECRYPT_CERT_SIGNATURE")] ErrCertUnableToDecryptCertSignature = 1794,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_DECRYPT_CRL_SIGNATURE")] ErrCertUnableToDecryptCrlSignature = 1795,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_DECODE_ISSUER_PUBLIC_KEY")] ErrCertUnableToDecodeIssuerPublicKey = 1796,
      [pbr::OriginalName("ERR_CERT_SIGNATURE_FAILURE")] ErrCertSignatureFailure = 1797,
      [pbr::OriginalName("ERR_CERT_CRL_SIGNATURE_FAILURE")] ErrCertCrlSignatureFailure = 1798,
      [pbr::OriginalName("ERR_CERT_NOT_YET_VALID")] ErrCertNotYetValid = 1799,
      [pbr::OriginalName("ERR_CERT_HAS_EXPIRED")] ErrCertHasExpired = 1780,
      [pbr::OriginalName("ERR_CERT_CRL_NOT_YET_VALID")] ErrCertCrlNotYetValid = 1781,
      [pbr::OriginalName("ERR_CERT_CRL_HAS_EXPIRED")] ErrCertCrlHasExpired = 1782,
      [pbr::OriginalName("ERR_CERT_ERROR_IN_CERT_NOT_BEFORE_FIELD")] ErrCertErrorInCertNotBeforeField = 1783,
      [pbr::OriginalName("ERR_CERT_ERROR_IN_CERT_NOT_AFTER_FIELD")] ErrCertErrorInCertNotAfterField = 1784,
      [pbr::OriginalName("ERR_CERT_ERROR_IN_CRL_LAST_UPDATE_FIELD")] ErrCertErrorInCrlLastUpdateField = 1785,
      [pbr::OriginalName("ERR_CERT_ERROR_IN_CRL_NEXT_UPDATE_FIELD")] ErrCertErrorInCrlNextUpdateField = 1786,
      [pbr::OriginalName("ERR_CERT_OUT_OF_MEM")] ErrCertOutOfMem = 1787,
      [pbr::OriginalName("ERR_CERT_DEPTH_ZERO_SELF_SIGNED_CERT")] ErrCertDepthZeroSelfSignedCert = 1788,
      [pbr::OriginalName("ERR_CERT_SELF_SIGNED_CERT_IN_CHAIN")] ErrCertSelfSignedCertInChain = 1789,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_GET_ISSUER_CERT_LOCALLY")] ErrCertUnableToGetIssuerCertLocally = 1790,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_VERIFY_LEAF_SIGNATURE")] ErrCertUnableToVerifyLeafSignature = 1791,
      /// <summary>
      /// From here to ErrCertSubjectIssuerMismatch, each member is a non-preferred alias of a value
      /// already named above, for example ErrCertChainTooLong == ErrCertUnableToGetIssuerCert ==
      /// 1792. A C# switch that lists both names of one value as case labels will not compile.
      /// </summary>
      [pbr::OriginalName("ERR_CERT_CHAIN_TOO_LONG", PreferredAlias = false)] ErrCertChainTooLong = 1792,
      [pbr::OriginalName("ERR_CERT_REVOKED", PreferredAlias = false)] ErrCertRevoked = 1793,
      [pbr::OriginalName("ERR_CERT_INVALID_CA", PreferredAlias = false)] ErrCertInvalidCa = 1794,
      [pbr::OriginalName("ERR_CERT_PATH_LENGTH_EXCEEDED", PreferredAlias = false)] ErrCertPathLengthExceeded = 1795,
      [pbr::OriginalName("ERR_CERT_INVALID_PURPOSE", PreferredAlias = false)] ErrCertInvalidPurpose = 1796,
      [pbr::OriginalName("ERR_CERT_UNTRUSTED", PreferredAlias = false)] ErrCertUntrusted = 1797,
      [pbr::OriginalName("ERR_CERT_REJECTED", PreferredAlias = false)] ErrCertRejected = 1798,
      [pbr::OriginalName("ERR_CERT_SUBJECT_ISSUER_MISMATCH", PreferredAlias = false)] ErrCertSubjectIssuerMismatch = 1799,
      /// <summary>
      /// From 1800 onward each certificate value has exactly one name again, running up to 1836.
      /// </summary>
      [pbr::OriginalName("ERR_CERT_AKID_SKID_MISMATCH")] ErrCertAkidSkidMismatch = 1800,
      [pbr::OriginalName("ERR_CERT_AKID_ISSUER_SERIAL_MISMATCH")] ErrCertAkidIssuerSerialMismatch = 1801,
      [pbr::OriginalName("ERR_CERT_KEYUSAGE_NO_CERTSIGN")] ErrCertKeyusageNoCertsign = 1802,
      [pbr::OriginalName("ERR_CERT_UNABLE_TO_GET_CRL_ISSUER")] ErrCertUnableToGetCrlIssuer = 1803,
      [pbr::OriginalName("ERR_CERT_UNHANDLED_CRITICAL_EXTENSION")] ErrCertUnhandledCriticalExtension = 1804,
      [pbr::OriginalName("ERR_CERT_KEYUSAGE_NO_CRL_SIGN")] ErrCertKeyusageNoCrlSign = 1805,
      [pbr::OriginalName("ERR_CERT_UNHANDLED_CRITICAL_CRL_EXTENSION")] ErrCertUnhandledCriticalCrlExtension = 1806,
      [pbr::OriginalName("ERR_CERT_INVALID_NON_CA")] ErrCertInvalidNonCa = 1807,
      [pbr::OriginalName("ERR_CERT_PROXY_PATH_LENGTH_EXCEEDED")] ErrCertProxyPathLengthExceeded = 1808,
      [pbr::OriginalName("ERR_CERT_KEYUSAGE_NO_DIGITAL_SIGNATURE")] ErrCertKeyusageNoDigitalSignature = 1809,
      [pbr::OriginalName("ERR_CERT_PROXY_CERTIFICATES_NOT_ALLOWED")] ErrCertProxyCertificatesNotAllowed = 1810,
      [pbr::OriginalName("ERR_CERT_INVALID_EXTENSION")] ErrCertInvalidExtension = 1811,
      [pbr::OriginalName("ERR_CERT_INVALID_POLICY_EXTENSION")] ErrCertInvalidPolicyExtension = 1812,
      [pbr::OriginalName("ERR_CERT_NO_EXPLICIT_POLICY")] ErrCertNoExplicitPolicy = 1813,
      [pbr::OriginalName("ERR_CERT_DIFFERENT_CRL_SCOPE")] ErrCertDifferentCrlScope = 1814,
      [pbr::OriginalName("ERR_CERT_UNSUPPORTED_EXTENSION_FEATURE")] ErrCertUnsupportedExtensionFeature = 1815,
      [pbr::OriginalName("ERR_CERT_UNNESTED_RESOURCE")] ErrCertUnnestedResource = 1816,
      [pbr::OriginalName("ERR_CERT_PERMITTED_VIOLATION")] ErrCertPermittedViolation = 1817,
      [pbr::OriginalName("ERR_CERT_EXCLUDED_VIOLATION")] ErrCertExcludedViolation = 1818,
      [pbr::OriginalName("ERR_CERT_SUBTREE_MINMAX")] ErrCertSubtreeMinmax = 1819,
      [pbr::OriginalName("ERR_CERT_UNSUPPORTED_CONSTRAINT_TYPE")] ErrCertUnsupportedConstraintType = 1820,
      [pbr::OriginalName("ERR_CERT_UNSUPPORTED_CONSTRAINT_SYNTAX")] ErrCertUnsupportedConstraintSyntax = 1821,
      [pbr::OriginalName("ERR_CERT_UNSUPPORTED_NAME_SYNTAX")] ErrCertUnsupportedNameSyntax = 1822,
      [pbr::OriginalName("ERR_CERT_CRL_PATH_VALIDATION_ERROR")] ErrCertCrlPathValidationError = 1823,
      [pbr::OriginalName("ERR_CERT_APPLICATION_VERIFICATION")] ErrCertApplicationVerification = 1824,
      /// <summary>
      ///common
      /// </summary>
      [pbr::OriginalName("ERR_CERT_MISSING")] ErrCertMissing = 1825,
      [pbr::OriginalName("ERR_CERT_UNKNOWN_ERROR")] ErrCertUnknownError = 1826,
      [pbr::OriginalName("ERR_P12_UNKNOWN_ERROR")] ErrP12UnknownError = 1827,
      [pbr::OriginalName("ERR_P12_MAC_INVALID")] ErrP12MacInvalid = 1828,
      [pbr::OriginalName("ERR_P12_UNSUPPORTED_CIPHER")] ErrP12UnsupportedCipher = 1829,
      [pbr::OriginalName("ERR_P12_UNSUPPORTED_DIGEST")] ErrP12UnsupportedDigest = 1830,
      [pbr::OriginalName("ERR_P12_UNSUPPORTED_OPTION")] ErrP12UnsupportedOption = 1831,
      [pbr::OriginalName("ERR_P12_PARSE_ERROR")] ErrP12ParseError = 1832,
      [pbr::OriginalName("ERR_P12_KEY_NOMATCH")] ErrP12KeyNomatch = 1833,
      [pbr::OriginalName("ERR_P12_NO_KEY")] ErrP12NoKey = 1834,
      [pbr::OriginalName("ERR_P12_NO_CERT")] ErrP12NoCert = 1835,
      /// <summary>
      ///missing service
      /// </summary>
      [pbr::OriginalName("ERR_DMS_SERVICE_NOT_RUNNING")] ErrDmsServiceNotRunning = 1836,
      /// <summary>
      /// Monitoring codes reuse the values 0 to 22, which already belong to the general codes. They
      /// are all non-preferred aliases, so a plain number cannot tell you whether it is a
      /// monitoring result or a general code. The context of the call decides which meaning
      /// applies. For example, 5 is both ErrTimeout and MonitoringErrInvalidPointer, and text
      /// output shows ERR_TIMEOUT.
      /// </summary>
      [pbr::OriginalName("MONITORING_ERR_OK", PreferredAlias = false)] MonitoringErrOk = 0,
      [pbr::OriginalName("MONITORING_ERR_INVALID_AREA", PreferredAlias = false)] MonitoringErrInvalidArea = 1,
      [pbr::OriginalName("MONITORING_ERR_UNSUPPORTED_DATATYPE", PreferredAlias = false)] MonitoringErrUnsupportedDatatype = 2,
      /// <summary>
      /// A size of zero gets its own result, value 3, which is the same number as
      /// ErrNotinitialized.
      /// </summary>
      [pbr::OriginalName("MONITORING_ERR_SIZE_0", PreferredAlias = false)] MonitoringErrSize0 = 3,
      [pbr::OriginalName("MONITORING_ERR_NOBP", PreferredAlias = false)] MonitoringErrNobp = 4,
      [pbr::OriginalName("MONITORING_ERR_INVALID_POINTER", PreferredAlias = false)] MonitoringErrInvalidPointer = 5,
      [pbr::OriginalName("MONITORING_ERR_NESTING_DEPTH", PreferredAlias = false)] MonitoringErrNestingDepth = 6,
      [pbr::OriginalName("MONITORING_ERR_NO_CONSISTENCY", PreferredAlias = false)] MonitoringErrNoConsistency = 7,
      [pbr::OriginalName("MONITORING_ERR_BUFFERSIZE_EXCEEDED", PreferredAlias = false)] MonitoringErrBuffersizeExceeded = 8,
      /// <summary>
      ///IEC Index indicators
      /// </summary>
      [pbr::OriginalName("MONITORING_ERR_INVALID_INDEX", PreferredAlias = false)] MonitoringErrInvalidIndex = 9,
      /// <summary>
      ///IEC Operator indicators
      /// </summary>
      [pbr::OriginalName("MONITORING_ERR_UNSUPPORTED_OPERATOR", PreferredAlias = false)] MonitoringErrUnsupportedOperator = 10,
      /// <summary>
      ///std IEC indicators
      /// </summary>
      [pbr::OriginalName("MONITORING_ERR_OPERATION_DENIED", PreferredAlias = false)] MonitoringErrOperationDenied = 11,
      [pbr::OriginalName("MONITORING_ERR_EXCEPTION", PreferredAlias = false)] MonitoringErrException = 12,
      [pbr::OriginalName("MONITORING_ERR_STACK_OVERFLOW", PreferredAlias = false)] MonitoringErrStackOverflow = 13,
      [pbr::OriginalName("MONITORING_ERR_STACK_UNDERFLOW", PreferredAlias = false)] MonitoringErrStackUnderflow = 14,
      [pbr::OriginalName("MONITORING_ERR_IOPARAM", PreferredAlias = false)] MonitoringErrIoparam = 15,
      [pbr::OriginalName("MONITORING_ERR_DIVISIONBYZERO", PreferredAlias = false)] MonitoringErrDivisionbyzero = 16,
      [pbr::OriginalName("MONITORING_ERR_INVALIDBRANCHOFFSET", PreferredAlias = false)] MonitoringErrInvalidbranchoffset = 17,
      [pbr::OriginalName("MONITORING_ERR_NOAPP", PreferredAlias = false)] MonitoringErrNoapp = 18,
      [pbr::OriginalName("MONITORING_ERR_WRONGFUNCTION", PreferredAlias = false)] MonitoringErrWrongfunction = 19,
      [pbr::OriginalName("MONITORING_ERR_FORCE_FAILED", PreferredAlias = false)] MonitoringErrForceFailed = 20,
      [pbr::OriginalName("MONITORING_ERR_FAILED", PreferredAlias = false)] MonitoringErrFailed = 21,
      [pbr::OriginalName("MONITORING_ERR_UNKNOWN", PreferredAlias = false)] MonitoringErrUnknown = 22,
      /// <summary>
      /// File transfer codes start at 2048, which is 8 × 256.
      /// </summary>
      [pbr::OriginalName("ERR_FT_FILE_SIZE_MISMATCH")] ErrFtFileSizeMismatch = 2048,
      [pbr::OriginalName("ERR_FT_CRC_MISMATCH")] ErrFtCrcMismatch = 2049,
      /// <summary>
      /// Variable access codes start at 2304, which is 9 × 256.
      /// </summary>
      [pbr::OriginalName("ERR_IECVARACC_UNKNOWN_NODE_TYPE")] ErrIecvaraccUnknownNodeType = 2304,
      [pbr::OriginalName("ERR_IECVARACC_NO_CHILD_NODE")] ErrIecvaraccNoChildNode = 2305,
      [pbr::OriginalName("ERR_IECVARACC_CONFIG_CHANGED")] ErrIecvaraccConfigChanged = 2306,
      [pbr::OriginalName("ERR_IECVARACC_SYNC_CONSISTENCY_DENIED")] ErrIecvaraccSyncConsistencyDenied = 2307,
      /// <summary>
      /// Edge codes start at 2560, which is 10 × 256.
      /// </summary>
      [pbr::OriginalName("ERR_EDGE_INVALID_MESSAGEID")] ErrEdgeInvalidMessageid = 2560,
      [pbr::OriginalName("ERR_EDGE_INVALID_STATE")] ErrEdgeInvalidState = 2561,
      [pbr::OriginalName("ERR_EDGE_SESSIONID_INVALID")] ErrEdgeSessionidInvalid = 2562,
      [pbr::OriginalName("ERR_EDGE_PKGINVALID")] ErrEdgePkginvalid = 2563,
      [pbr::OriginalName("ERR_EDGE_NOBUFFER")] ErrEdgeNobuffer = 2564,
      [pbr::OriginalName("ERR_EDGE_TIMEOUT")] ErrEdgeTimeout = 2565,
      [pbr::OriginalName("ERR_EDGE_VAR_MISMATCH")] ErrEdgeVarMismatch = 2566,
      [pbr::OriginalName("ERR_EDGE_PLC_NOT_CONNECTED")] ErrEdgePlcNotConnected = 2567,
      [pbr::OriginalName("ERR_EDGE_PLC_NO_CYCLIC_LIST_DEFINED")] ErrEdgePlcNoCyclicListDefined = 2568,
      [pbr::OriginalName("ERR_EDGE_COMM_FATAL")] ErrEdgeCommFatal = 2569,
      /// <summary>
      /// The redundancy codes 2816 to 2818 hold the preferred names. The first three signature
      /// codes below are non-preferred aliases of the same values, so 2816 converts to text as
      /// ERR_REDU_TOO_TAGS even when it came from signature checking.
      /// </summary>
      [pbr::OriginalName("ERR_REDU_TOO_TAGS")] ErrReduTooTags = 2816,
      [pbr::OriginalName("ERR_REDU_MEMORY")] ErrReduMemory = 2817,
      [pbr::OriginalName("ERR_REDU_CLIENT_CREATION_ERR")] ErrReduClientCreationErr = 2818,
      /// <summary>
      /// The signature codes share the 2816 base with the redundancy codes. From 2819 on, the
      /// values belong to signatures alone and have single names up to 2834.
      /// </summary>
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_SIGNERS", PreferredAlias = false)] ErrDmSigSigMalformedSigners = 2816,
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_SIGNER", PreferredAlias = false)] ErrDmSigSigMalformedSigner = 2817,
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_PUBLIC_KEY", PreferredAlias = false)] ErrDmSigSigMalformedPublicKey = 2818,
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_CERTIFICATE")] ErrDmSigSigMalformedCertificate = 2819,
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_SIGNATURE")] ErrDmSigSigMalformedSignature = 2820,
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_DIGEST")] ErrDmSigSigMalformedDigest = 2821,
      [pbr::OriginalName("ERR_DM_SIG_SIG_MALFORMED_ADDITIONAL_ATTRIBUTE")] ErrDmSigSigMalformedAdditionalAttribute = 2822,
      [pbr::OriginalName("ERR_DM_SIG_SIG_NO_SIGNERS")] ErrDmSigSigNoSigners = 2823,
      [pbr::OriginalName("ERR_DM_SIG_SIG_UNKNOWN_SIG_ALGORITHM")] ErrDmSigSigUnknownSigAlgorithm = 2824,
      [pbr::OriginalName("ERR_DM_SIG_SIG_UNKNOWN_ADDITIONAL_ATTRIBUTE")] ErrDmSigSigUnknownAdditionalAttribute = 2825,
      [pbr::OriginalName("ERR_DM_SIG_SIG_VERIFY_ERROR")] ErrDmSigSigVerifyError = 2826,
      [pbr::OriginalName("ERR_DM_SIG_SIG_DID_NOT_VERIFY")] ErrDmSigSigDidNotVerify = 2827,
      [pbr::OriginalName("ERR_DM_SIG_SIG_NO_SIGNATURES")] ErrDmSigSigNoSignatures = 2828,
      [pbr::OriginalName("ERR_DM_SIG_SIG_NO_SUPPORTED_SIGNATURES")] ErrDmSigSigNoSupportedSignatures = 2829,
      [pbr::OriginalName("ERR_DM_SIG_SIG_NO_CERTIFICATES")] ErrDmSigSigNoCertificates = 2830,
      [pbr::OriginalName("ERR_DM_SIG_SIG_PUBLIC_KEY_MISMATCH_BETWEEN_CERTIFICATE_AND_SIGNATURES_RECORD")] ErrDmSigSigPublicKeyMismatchBetweenCertificateAndSignaturesRecord = 2831,
      [pbr::OriginalName("ERR_DM_SIG_SIG_SIG_ALG_MISMATCH_BETWEEN_SIGNATURES_AND_DIGESTS_RECORDS")] ErrDmSigSigSigAlgMismatchBetweenSignaturesAndDigestsRecords = 2832,
      [pbr::OriginalName("ERR_DM_SIG_SIG_CFA_DIGEST_DID_NOT_VERIFY")] ErrDmSigSigCfaDigestDidNotVerify = 2833,
      [pbr::OriginalName("ERR_DM_SIG_CFA_SIG_BLOCK_UNKNOWN_ENTRY_ID")] ErrDmSigCfaSigBlockUnknownEntryId = 2834,
      /// <summary>
      /// ErrOemStart = 32768 and ErrOemEnd = 65535 only mark the bounds of the range left for
      /// device makers. Values between them have no member, so Enum.IsDefined returns false for
      /// them. They still cast to and from Errors, and Google.Protobuf keeps an unnamed value as
      /// its number when decoding.
      /// </summary>
      [pbr::OriginalName("ERR_OEM_START")] ErrOemStart = 32768,
      [pbr::OriginalName("ERR_OEM_END")] ErrOemEnd = 65535,
    }

    #endregion

}

#endregion Designer generated code
