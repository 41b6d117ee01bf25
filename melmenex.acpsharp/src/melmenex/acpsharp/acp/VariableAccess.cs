/*
 * Plain result types for variable access and subscription. One type holds an accessed item with
 * its name, typed instance, raw buffer, access type and error text. Another holds the outcome of a
 * subscribe request, with the id needed to unsubscribe, the failed names and the subscribed
 * variables. A third holds each subscribed variable's type, arrival timestamp and data bytes.
 */
using melmenex.acpsharp.acp.native;
using melmenex.acpsharp.plcopen;
using System;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;
using acp_idl.readwrite;
using acp_idl.PlcAccess;
using Subplc;

namespace melmenex.acpsharp.acp
{
    #region 变量访问请求结果定义

    /// <summary>
    /// Result holder for a single variable access; its properties can be set from outside, unlike
    /// the subscription types below, whose setters are internal.
    /// </summary>
    public class VariableAccessItem
    {
        public string VarName { get; set; }

        public IPlcOpenType VarInstance { get; set; }

        public byte[] VarBuffer { get; set; }


        public AccessType Type { get; set; }

        public string ErrorInfo { get; set; }




    }
    #endregion
    #region 变量订阅返回结果
    /// <summary>
    /// 变量订阅返回结果
    /// </summary>
    public class VariableSubscriptionResult
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public long RequestId { get; internal set; }

        /// <summary>
        /// 返回的订阅Id ，退订时使用的订阅id
        /// </summary>
        public long SubId { get; internal set; }

        /// <summary>
        /// 订阅结果
        /// </summary>
        public SubRespType Type { get; internal set; }


        /// <summary>
        /// 订阅失败的变量名称
        /// </summary>
        public string[] FaliedVarNames { get; internal set; }
        /// <summary>
        /// 订阅成功的变量信息
        /// </summary>
        public SubscribedVariable[] Variables { get; internal set; }
    }
    /// <summary>
    /// 订阅成功的变量信息
    /// </summary>
    public class SubscribedVariable
    {

        /// <summary>
        /// 变量名称
        /// </summary>
        public string VarName { get; internal set; }

        public GTypeClass3 VarType { get; internal set; }//变量类型

        /// <summary>
        /// 订阅消息到达的时间戳
        /// </summary>
        public ulong TimeMSec { get; internal set; }


        /// <summary>
        /// 变量数据
        /// </summary>
        public byte[] VarBuffer { get; internal set; }
    }
    #endregion
}
