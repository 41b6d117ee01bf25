using acp_idl.PlcAccess;
using melmenex.acpsharp.acp.native;
using melmenex.acpsharp.plcopen;
using System;
using System.Collections.Generic;

namespace melmenex.acpsharp.acp
{
    /// <summary>
    /// Every call returns the native error code; the variable methods also give a text error
    /// through innerError.
    /// </summary>
    public interface IPLCAccess
    {
        /// <summary>
        /// 
        /// 读取Plc变量
        /// 
        /// Attention: the size of varName should be STRING_TRANS_SIZE
        /// </summary>
        ACPNativeMethods.AcpErrorCode ReadVar(string varName, IPlcOpenType varInstance, out string? innerError);
        
        /// <summary>
        /// 
        /// 读取Plc变量
        /// 
        /// Attention: the size of varName should be STRING_TRANS_SIZE
        /// </summary>
        ACPNativeMethods.AcpErrorCode ReadVar(string varName, out byte[] varBuffer, out string? innerError);


        /// <summary>
        /// 
        /// 写 Plc 变量
        /// 
        /// Attention: the size of varName should be 32
        /// 
        /// </summary>
        ACPNativeMethods.AcpErrorCode WriteVar(string varName, IPlcOpenType varInstance, out string? innerError);

        /// <summary>
        /// 写 Plc 变量
        /// 
        /// Attention: the size of varName should be 32
        /// </summary>
        ACPNativeMethods.AcpErrorCode WriteVar(string varName, byte[] varBuffer, out string? innerError);

        /// <summary>
        /// 批量进行 变量的读取和写入
        /// 和 ACP组件 建立Plc变量的订阅通道，当 Plc 变量发生变化的时候，Plc会推送到ACP组件的Callback
        /// 变量标识 唯一：编号+偏移               
        /// PLC 是可以根据 编号+偏移 来推送 变量数据 给订阅logic
        /// 
        /// 根据 响应数量确定是否扩容
        /// AcpErrorCode libacp_PLCAccess_VarAccess(vector<uint32> dw_ids, 
        ///                                         vector<uint32> dw_offsets,
        ///                                         Logic_Access_Type access_type,
        ///                                         Logic_Response_result_cb* response_result_cb);
        /// </summary>
        ACPNativeMethods.AcpErrorCode AccessVars(IEnumerable<VariableAccessItem> variableAccessItems);

        /// <summary>
        /// 注册 handle_router 主动推送事件回调。
        /// </summary>
        ACPNativeMethods.AcpErrorCode RegisterRouterEvent(Action<VariableSubscriptionResult> callback);

        /// <summary>
        /// 解注册 handle_router 主动推送事件回调。
        /// </summary>
        ACPNativeMethods.AcpErrorCode UnregisterRouterEvent();

        /// <summary>
        /// 批量查询 变量
        /// 一组变量的订阅，可以用一个name进行订阅，name存在重复，相当于一堆变量变化都往一处推
        /// 需求方提供此功能，对订阅的所有变量进行重映射，推送时候对name进行取消，附带变量映射函数，将变量指定给某个指定的变量
        /// 整理出一个重映射的map
        /// 建议最多一个client一个ACP服务器最多订阅256个变量，每个变量响应返回数据的长度最多1024字节，数据内容可以是bool, sint, int, di, w, b, string, 
        /// 订阅数据发生变化时推送的数据，每次最多返回8个变量的订阅内容
        /// 建议先把name和向目标订阅函数的映射关系，保存到map中（响应请求消息）
        /// 一对多，变量的请求可以选择性否决，
        /// 默认，如果A有一个需求，B有一个需求，其实调用n个rPC即可，一次rPC请求一个或者一组变量解决了一个需求
        ///    每个请求的变量数量最多不能超过256
        /// 首先优先底层通信协议的优化，当前API体验下的优化没有意义
        /// 考虑用c的数组去实现封装，需要分两部分，1.能添加、删除 2.能用下标
        /// 默认 = 1
        /// 订阅，底层一般情况下使用异步模式
        /// 同步还是异步，通过增加线程，去手动进行实现同步，设置时间
        ///          阻塞，同步
        ///          支持异步，在回调函数里，增加从异步退出为同步的功能(只需要判断subid is 0, 更新out subid，触发信号量)       
        /// 这两个函数行为如下：响应保证不断开和连接           
        /// Sub_Ack返回响应及其错误码，这个错误码使用JETXX的全局错误码，告诉
        /// 并且，同时通过notify方向的，推送xxx变量被订阅，给PLC使用
        /// 通过修改附加的订阅属性，实现同一个订阅进行周期修改
        /// </summary>
        ACPNativeMethods.AcpErrorCode AddBatchSubVar(string[] varNames, long requestId, uint interval);

        /// <summary>
        /// 删除订阅。同时通过notify方向的，推送xxx变量被取消订阅，给PLC使用
        /// </summary>
        ACPNativeMethods.AcpErrorCode DelBatchSubVar(long subId);

        /// <summary>
        /// 浏览变量信息
        /// </summary>
        ACPNativeMethods.AcpErrorCode BrowseVar(string varName, out acp_idl.PlcAccess.VarQueryResp response);
    }
}
