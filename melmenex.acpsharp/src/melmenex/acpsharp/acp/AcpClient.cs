/*
 * Connects to a PLC over ACP. It starts file transfers, reads and writes variables, manages
 * variable subscriptions and browses variables. Variable access wraps a protobuf request list in a
 * read-write request with IdGroup 0, and browsing uses IdGroup 1; both go to the request port, and
 * the response Data is merged into a fresh message that stays empty on failure. File-transfer
 * progress arrives through one static native callback, which finds the user callback by transfer
 * id in a static dictionary. That dictionary is shared by every instance, guarded by a lock, and
 * loses an entry once its transfer completes or is interrupted. Subscription calls build
 * SymbolSubReq messages and pass them to _acpSub.
 */
using Google.Protobuf;
using acp_idl.PlcAccess;
using acp_idl.write;
using melmenex.acpsharp.acp.native;
using melmenex.acpsharp.plcopen;
using melmenex.acpsharp.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace melmenex.acpsharp.acp
{
    public class AcpClient : BaseAcpClient, IDisposable, IFileTransfer, IPLCAccess
    {
        /// <summary>
        /// Rebuilt on every Transfer call from DeviceID and the transfer port, then passed to the
        /// native transfer call.
        /// </summary>
        private ACPNativeMethods.AcpDeviceAddr _acpDeviceAddr;
        /// <summary>
        /// Maps native transfer ids to user callbacks. Because it is static, one table serves every
        /// AcpClient instance, and every read or write of it takes _lockObj.
        /// </summary>
        private static readonly Dictionary<uint, Action<FileTransferEventArgs>> _callbackDic =
            new Dictionary<uint, Action<FileTransferEventArgs>>();

        private static readonly object _lockObj = new object();
        /// <summary>
        /// A single static delegate is handed to native code for every transfer and stays reachable
        /// for the life of the process, so the garbage collector cannot reclaim a callback that
        /// native code still holds. It returns 0 to keep going and -1 when the user callback set
        /// Interrupt.
        /// </summary>
        private static readonly ACPNativeMethods.FileTransferCallback _fileTransferCallback =
            (deviceId, nTransferId, progress, error, status, lpContext) =>
            {
                Action<FileTransferEventArgs> callback;
                lock (_lockObj)
                {
                    // The native transfer id is cast to uint to match the keys stored from
                    // Transfer's return value.
                    _callbackDic.TryGetValue((uint)nTransferId, out callback);
                }
                // Progress for an id with no registered callback is ignored and the transfer
                // continues; a report that arrives while Transfer is starting waits on the lock
                // until the entry is stored.
                if (callback == null)
                {
                    return 0;
                }

                // The native error code is converted through GetError and the status is cast to
                // FileTransferStatus. Interrupt starts as false, so only the user callback can
                // request a stop by setting it.
                FileTransferEventArgs args = new FileTransferEventArgs
                {
                    DeviceId = deviceId,
                    TransferId = nTransferId,
                    Progress = progress,
                    Error = ACPNativeMethods.GetError((ACPNativeMethods.AcpErrorCode)error),
                    Status = (FileTransferStatus)status,
                    Interrupt = false,
                };
                callback(args);
                // After completion or an interrupt the entry is dropped, so any later report for
                // that id takes the no-callback path and returns 0.
                if (args.Status == FileTransferStatus.Completed || args.Interrupt)
                {
                    lock (_lockObj)
                    {
                        _callbackDic.Remove((uint)nTransferId);
                    }
                }
                if (args.Interrupt)
                {
                    return -1;
                }
                return 0;
            };

        /// <summary>
        /// Defaults are 500 ms send and receive timeouts and a 10485760-byte (10 × 1024 × 1024, 10
        /// MiB) buffer. The last base argument is null in the position where the config constructor
        /// passes its connection-state callback.
        /// </summary>
        public AcpClient(string deviceID, ACPNativeMethods.ConnectionType connectionType = ACPNativeMethods.ConnectionType.TCP, int send_timeout_ms = 500, int rec_timeout_ms = 500, int buffer_size = 10485760) : base(deviceID, connectionType, send_timeout_ms, rec_timeout_ms, buffer_size, null)
        {
        }

        /// <summary>
        /// Uses the base overload that takes an explicit port and a reconnect flag.
        /// </summary>
        public AcpClient(string deviceID, ushort Port, ACPNativeMethods.ConnectionType connectionType = ACPNativeMethods.ConnectionType.TCP, bool isReconnect = false, int send_timeout_ms = 500, int rec_timeout_ms = 500, int buffer_size = 10485760) : base(deviceID, Port, connectionType, isReconnect, send_timeout_ms, rec_timeout_ms, buffer_size)
        {
        }

        /// <summary>
        /// Takes device id, connection type, timeouts, buffer size and the connection-state
        /// callback from config.
        /// </summary>
        public AcpClient(AcpClientConfig config) : base(config.DeviceID, config.ConnectionType, config.SendTimeoutMs, config.ReceiveTimeoutMs, config.BufferSize, config.ConnStateCallback)
        {
        }

        #region File Transfer
        /// <summary>
        /// On success taskId holds the native transfer id, and callback receives progress for that
        /// id until the transfer completes or is interrupted. On failure taskId is 0 and the last
        /// native error is returned.
        /// </summary>
        public ACPNativeMethods.AcpErrorCode Transfer(uint indexOffset, string filePath, string destDir, Action<FileTransferEventArgs> callback, out uint taskId)
        {
            ACPNativeMethods.libacp_makeAcpDeviceAddr(DeviceID, Ports.TransferPort, ref _acpDeviceAddr);

            taskId = 0;
            lock (_lockObj)
            {
            uint ret = ACPNativeMethods.AcpFileTransfer(
                _acpDeviceAddr,
                4098u,
                indexOffset,
                filePath,
                destDir,
                _fileTransferCallback,
                new IntPtr()); //传递context回调上下文，如果在回调不关注context可以传空
            // The native call returns the transfer id, 0 when it fails; the error then comes from
            // the last native error.
            if (ret == 0)
            {
                taskId = ret;
                return ACPNativeMethods.getError_Win();
            }
            // The indexer overwrites any earlier entry with the same id. A null callback is stored
            // as null, so progress for that id is then ignored.
            _callbackDic[ret] = callback;
            taskId = ret;
            return ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS;
            }
        }
        #endregion
         
        #region 变量读写相关
        /// <summary>
        /// 读变量
        /// </summary>
        /// <param name="varName">变量名</param>
        /// <param name="varInstance">变量实体类</param>
        /// <param name="innerError">PLC内部返回的子错误码</param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode ReadVar(string varName, IPlcOpenType varInstance, out string innerError)
        {
            // On success, innerError and the bytes come from the first response only.
            var retCode = ReadVar(varName, out byte[] buffer, out innerError);
            // Unmarshal runs only when bytes came back. Otherwise varInstance is left unchanged
            // and only the returned code shows what happened.
            if (buffer != null && buffer.Length > 0)
            {
                varInstance.Unmarshal(buffer);
            } 
            return retCode;
        }

        /// <summary>
        /// 读变量
        /// </summary>
        /// <param name="varName">变量名</param>
        /// <param name="varBuffer">变量值</param>
        /// <param name="innerError">PLC内部返回的子错误码</param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode ReadVar(string varName, out byte[] varBuffer, out string innerError)
        {
            //1.根据传入的变量名列表辊成protobuf数据
            var varAccessReqs = new VarAccessReqList();
            // A one-element list carrying only the name; reads send no value or size.
            varAccessReqs.VarAccessReqs.Add(new VarAccessReq()
            {
                VarInfo = new VarInfo()
                {
                    PszName = varName
                },
                AccessType = AccessType.Read,
            });
            //2.从PLC读取变量入参
            var retCode = AccessVarsInner(varAccessReqs, out VarAccessRespList varAccessResps);
            // Success with an empty response list also falls through, giving a null buffer and an
            // empty innerError.
            if (retCode == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS && varAccessResps?.VarAccessResps.Count > 0)
            {
                var varAccessResp = varAccessResps.VarAccessResps[0];
                innerError = varAccessResp.ErrorInfo;
                varBuffer = varAccessResp.VarInfo.Value.ToByteArray();
                return retCode;
            }
            varBuffer = null;
            innerError = string.Empty;
            return retCode;
        }

        /// <summary>
        /// 写变量
        /// </summary>
        /// <param name="varName">变量名</param>
        /// <param name="varInstance">要写入的变量</param>
        /// <param name="innerError">PLC内部返回的子错误码</param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode WriteVar(string varName, IPlcOpenType varInstance, out string innerError)
        {
            // The instance is marshalled to bytes and sent through the byte overload.
            return WriteVar(varName, varInstance.Marshal(), out innerError);
        }

        /// <summary>
        /// 写变量
        /// </summary>
        /// <param name="varName">变量名</param>
        /// <param name="varBuffer">变量BUF</param>
        /// <param name="innerError">PLC内部返回的子错误码</param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode WriteVar(string varName, byte[] varBuffer, out string innerError)
        {
            // Starts empty because AccessVarsInner fills the response list only on success, so a
            // failed call leaves no ErrorInfo to copy.
            innerError = string.Empty;

            //1.根据传入的变量名列表辊成protobuf数据
            var varAccessReqs = new VarAccessReqList();
            // The size sent with the value equals the buffer length; for example, a 4-byte value
            // sends UlSize 4.
            varAccessReqs.VarAccessReqs.Add(new VarAccessReq()
            {
                VarInfo = new VarInfo()
                {
                    PszName = varName,
                    Value = Google.Protobuf.ByteString.CopyFrom(varBuffer),
                    UlSize = (ulong)varBuffer.Length
                },
                AccessType = AccessType.Write,
            });

            //2.写入PLC
            var retCode = AccessVarsInner(varAccessReqs, out VarAccessRespList varAccessResps);
            // Only the first response's ErrorInfo is reported, since the request holds one
            // variable.
            if (varAccessResps?.VarAccessResps.Count > 0)
            {
                innerError = varAccessResps.VarAccessResps[0].ErrorInfo;
            }
            return retCode;
        }

        /// <summary>
        /// 读写变量接口,调用者需要保证顺序
        /// </summary>
        /// <param name="variableAccessItems"></param>
        /// <returns></returns>
        public ACPNativeMethods.AcpErrorCode AccessVars(IEnumerable<VariableAccessItem> variableAccessItems)
        {
            // Null or empty input returns ACP_ERR_INVAILD_INPUT_PARAM without contacting the PLC.
            if (variableAccessItems == null || !variableAccessItems.Any())
            {
                return ACPNativeMethods.AcpErrorCode.ACP_ERR_INVAILD_INPUT_PARAM;
            }
            var varAccessReqList = new VarAccessReqList();
            foreach (var varItem in variableAccessItems)
            {
                //1.根据传入的变量名列表辊成protobuf数据
                var varAccess = new VarAccessReq()
                {
                    VarInfo = new VarInfo()
                    {
                        PszName = varItem.VarName
                    },
                    AccessType = varItem.Type
                };
                // Reads carry only the name. Writes marshal VarInstance when set and fall back to
                // VarBuffer otherwise.
                if (varItem.Type == AccessType.Write)
                {
                    var writeBuffer = varItem.VarInstance?.Marshal() ?? varItem.VarBuffer;
                    varAccess.VarInfo.Value = Google.Protobuf.ByteString.CopyFrom(writeBuffer);
                    varAccess.VarInfo.UlSize = (ulong)writeBuffer.Length;
                }
                varAccessReqList.VarAccessReqs.Add(varAccess);
            }
            //2.和PLC读写接口
            var retCode = AccessVarsInner(varAccessReqList, out VarAccessRespList varAccessRespList);
            // Results are written back to the items only when the whole call succeeds; on failure
            // the items keep their previous values.
            if (retCode == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS)
            {
                foreach (var varAccess in varAccessRespList.VarAccessResps)
                {
                    // Responses are matched to items by name, not by position. With duplicate
                    // names, the first item receives every matching response; for example, two
                    // reads of "a" both land on the first item and the second stays unchanged.
                    var varItem = variableAccessItems.FirstOrDefault(item => item.VarName == varAccess.VarInfo.PszName);
                    if (varItem != null)
                    {
                        varItem.ErrorInfo = varAccess.ErrorInfo;
                        // ErrorInfo is updated even when a read returns an empty value; in that
                        // case the item's buffer or instance keeps its old content.
                        if (varItem.Type == AccessType.Read && varAccess.VarInfo.Value.Length > 0)
                        {
                            //读变量返回
                            if (varItem.VarInstance == null)
                            {
                                varItem.VarBuffer = varAccess.VarInfo.Value.ToByteArray();
                            }
                            else
                            {
                                varItem.VarInstance.Unmarshal(varAccess.VarInfo.Value.ToByteArray());
                            }
                        }
                    }
                }
            }
            return retCode;
        }

        //读写变量内部方法
        private ACPNativeMethods.AcpErrorCode AccessVarsInner(VarAccessReqList varAccessReqList, out VarAccessRespList varAccessRespList)
        {
            //0.转发到RdWrp处理
            varAccessRespList = new VarAccessRespList();
            // IdGroup 0 marks variable access on the request port; BrowseVar sends IdGroup 1 on
            // the same port.
            var readWriteRequest = new acp_idl.readwrite.ReadWriteRequest();
            readWriteRequest.IdGroup = 0;
            readWriteRequest.Data = varAccessReqList.ToByteString();
            var retCode = ReadWrite(Ports.ReqPort, readWriteRequest, out acp_idl.readwrite.ReadWriteResponse readWriteResponse, 0, 0);
            if (retCode == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS && readWriteResponse != null)
            {
                // Merging into the list created above means callers always get a non-null list,
                // which is empty when the call failed.
                varAccessRespList.MergeFrom(readWriteResponse.Data);
            }
            return retCode;
        }

        #endregion

        #region 变量订阅相关 subscribe
        /// <summary>
        /// 注册变量订阅回调，全局只需注册一次，所有变量订阅通知相关的变量结果都通过此回调去上来
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public new ACPNativeMethods.AcpErrorCode RegisterRouterEvent(Action<VariableSubscriptionResult> callback)
        {
            // The dual shared-memory connection type throws instead of returning an error code;
            // UnregisterRouterEvent has no such check.
            if (ConnectionType == ACPNativeMethods.ConnectionType.DualsSharedMemory)
            {
                throw new Exception(string.Format(Resources.NotSupportVariableSubscription, ConnectionType.ToString()));
            }
            return _acpSub.RegisterRouterEvent(callback);
        }

        /// <summary>
        /// 元变量订阅回调句柄
        /// </summary>
        /// <returns></returns>
        public new ACPNativeMethods.AcpErrorCode UnregisterRouterEvent()
        {
            return _acpSub.UnregisterRouterEvent();
        }

        /// <summary>
        /// 添加订阅变量
        /// </summary>
        /// <param name="varNames">变量名列表，以vector方式传入</param>
        /// <param name="reqid">要添加的变量请求ID，返回的回调数据中也包含此传入ID，可用于标记来自哪次请求的变量订阅响应数据</param>
        /// <param name="intervalms">订阅任务查询间隔时间，时间足够长时，PLCOpen变量会自动触发通知（该数值设置越小订阅任务查询消耗越快，而PLCOpen变量由于采用自动通知）</param>
        /// <returns></returns>
        public new ACPNativeMethods.AcpErrorCode AddBatchSubVar(string[] varNames, long reqid, uint intervalms)
        {
            Subplc.SymbolSubReq addSubRequest =
                new Subplc.SymbolSubReq()
                {
                    ReqType = Subplc.SymbolSubType.Add,
                    Intervalms = intervalms,
                    Reqid = reqid
                };
            // All names go in one request. The same reqid comes back in the subscription results,
            // so callers can tell which request a result belongs to.
            addSubRequest.Symbols.AddRange(varNames);
            return _acpSub.SubCall(addSubRequest);
        }

        /// <summary>
        /// 删除变量订阅
        /// </summary>
        /// <param name="subid">删除订阅ID</param>
        /// <returns></returns>
        public new ACPNativeMethods.AcpErrorCode DelBatchSubVar(long subid)
        {
            // A delete request carries only the subscription id, with no reqid or symbol names.
            Subplc.SymbolSubReq delSubRequest =
                new Subplc.SymbolSubReq()
                {
                    ReqType = Subplc.SymbolSubType.Del,
                    Subid = subid,
                };
            return _acpSub.SubCall(delSubRequest);
        }
        #endregion

        #region 浏览变量 browsevar
        /// <summary>
        /// 浏览变量
        /// </summary>
        /// <param name="varName">变量名，为".task1/ptask/pstruct/psr/data[1]",task1等为DLL名,可以分段查询，例如先不带参数查"task1/ptask/pstruct/psr/data"，将会返回psr下的所有子节点列表</param>
        /// <param name="response">浏览数据结果</param>
        /// <returns></returns>
        public new ACPNativeMethods.AcpErrorCode BrowseVar(string varName,out VarQueryResp response)
        {
            // A fresh response object is always returned; it stays empty when the call fails or no
            // response arrives.
            response = new VarQueryResp();

            //1.变量查询
            VarQueryReq varQueryReq = new VarQueryReq() { NodeName = varName };

            //2.在readwrite服务port上进行PLC数据操作
            acp_idl.readwrite.ReadWriteRequest readWriteRequest = new acp_idl.readwrite.ReadWriteRequest();
            // IdGroup 1 selects variable browsing, as opposed to 0 for variable reads and writes.
            readWriteRequest.IdGroup = 1;
            readWriteRequest.Data = varQueryReq.ToByteString();//经变量查询id，并转为proto对象
            var retCode = ReadWrite(Ports.ReqPort, readWriteRequest, out acp_idl.readwrite.ReadWriteResponse readWriteResponse, 0, 0);
            if (retCode == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS && readWriteResponse != null)
            {
                response.MergeFrom(readWriteResponse.Data);//浏览结果都保存在VarQueryResp对象的VarInfo列表中
            }
            return retCode;
        }
        #endregion
    }

    /// <summary>
    /// Holds the settings for the config constructor. Its defaults match the other constructors:
    /// 500 ms timeouts and a 10485760-byte buffer.
    /// </summary>
    public class AcpClientConfig
    {
        public string DeviceID { get; set; }
        /// <summary>
        /// Has no initializer, so it starts at the enum's default value rather than being set to
        /// TCP.
        /// </summary>
        public ACPNativeMethods.ConnectionType ConnectionType { get; set; }
        public int SendTimeoutMs { get; set; } = 500;
        public int ReceiveTimeoutMs { get; set; } = 500;
        public int BufferSize { get; set; } = 10485760;
        public bool IsReconnect { get; set; }
        public Action<ConnState> ConnStateCallback { get; set; }
    }
}
