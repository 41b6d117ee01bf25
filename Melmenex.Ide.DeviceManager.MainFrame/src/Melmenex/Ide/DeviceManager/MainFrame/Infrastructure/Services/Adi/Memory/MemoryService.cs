/*
 * Wraps the Memory function group of the remote call provider. Each method issues one CallAsync to
 * port 504 with FunctionCollention.Memory and a MemoryOffset. The read methods map the protobuf
 * reply onto a local model and copy the call's Error into the RemoteCallResult, leaving Response
 * null when no reply was obtained. The two write methods return the provider's
 * RemoteCallResult<bool> unchanged and pass explicit timeout arguments. The only state the methods
 * share is the injected provider, so they can be called in any order.
 */
using Melmenex.Ide.TargetCore;
using Melmenex.Ide.DeviceManager.Core.Infrastructure.Services.Adi.Memory;
using System;
using System.Threading.Tasks;
using Protos.OS.Memory;
using Protos.IdGroups;
using Protos.Offset;
using Melmenex.Ide.DeviceManager.Core;

namespace Melmenex.Ide.DeviceManager.MainFrame.Infrastructure.Services.Adi.Memory
{
    /// <summary>
    /// 内存服务
    /// </summary>
    class MemoryService : AdiServiceBase, IMemoryService
    {
        private readonly IRemoteCallProvider _remoteCallProvider;

        public MemoryService(IRemoteCallProvider remoteCallProvider)
        {
            _remoteCallProvider = remoteCallProvider;
        }
        /// <summary>
        /// 获取实域内存分配信息
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>内存分配信息</returns>
        public async Task<RemoteCallResult<MemoryInfo>> GetMemoryInfoAsync(string deviceIp)
        {
            // When the call fails or the reply cannot be parsed, Response is null and Error says
            // why, so callers must treat a null Response as "no data".
            var result = await _remoteCallProvider.CallAsync<GetMemoryInfoOutput>(deviceIp,
              504, Convert.ToUInt32(FunctionCollention.Memory), Convert.ToUInt32(MemoryOffset.GetMemoryInfo));
            var data = result.Response;
            if (data == null)
            {
                return new RemoteCallResult<MemoryInfo> { Error = result.Error };
            }
            // TotalSize is used as received and only rounded to two decimals, while UsedSize is
            // first divided by 1024 twice. So UsedSize 3145728 gives 3.0, and with TotalSize 8.0
            // the load is 3.0 / 8.0 * 100 = 37.5. A total of 0 makes the double division give
            // Infinity or NaN.
            var totalSize = Math.Round(data.TotalSize, 2);
            var usageSize = Math.Round((double)data.UsedSize / 1024 / 1024, 2);
            return new RemoteCallResult<MemoryInfo>
            {
                Error = result.Error,
                Response = new MemoryInfo
                {
                    TotalSize = totalSize,
                    UsageSize = usageSize,
                    Load = Math.Round(usageSize / totalSize * 100, 1),
                    Type = data.Type
                }
            };
        }

        /// <summary>
        /// 设置实域内存
        /// </summary>
        /// <param name="deviceIp">设备IP</param>
        /// <param name="size">大小</param>
        /// <returns></returns>
        public async Task<RemoteCallResult<bool>> SetRealDomainMemoryAsync(string deviceIp, int size)
        {
            // SetRealMemoryInput is the request message type, and the size goes in unchanged.
            // 10000 and 1000 are passed as the trailing timeout arguments instead of relying on
            // defaults. The provider's result is returned without mapping.
            return await _remoteCallProvider.CallAsync<SetRealMemoryInput>(
              deviceIp,
              504,
              Convert.ToUInt32(FunctionCollention.Memory),
              Convert.ToUInt32(MemoryOffset.SetRealMemory),
              new SetRealMemoryInput { Size = size },
              10000,
              1000
            ); ;
        }

        /// <summary>
        /// 获取内存区默认值
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>实域内存默认值（单位MB）</returns>
        public async Task<RemoteCallResult<DomainMemoryDefaultValue>> GetDomainMemoryDefaultValueAsync(string deviceIp)
        {
            // The reply's Rela-spelled fields are copied one to one onto the model's Real
            // properties, with no unit conversion. Error is carried over whether or not a reply
            // arrived.
            var result = await _remoteCallProvider.CallAsync<GetDomainMemoryDefaultValueOutput>(deviceIp,
              504, Convert.ToUInt32(FunctionCollention.Memory), Convert.ToUInt32(MemoryOffset.GetDomainDefault));
            var data = result.Response;
            return new RemoteCallResult<DomainMemoryDefaultValue>
            {
                Error = result.Error,
                Response = data == null ? null : new DomainMemoryDefaultValue
                {
                    RealMemoryMin = data.RelaMemoryMin,
                    RealMemoryDefault = data.RelaMemoryDefault,
                    NotRealMemoryMin = data.NotRelaMemoryMin
                }
            };
        }
        /// <summary>
        /// 获取当前内存配置
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>内存分配信息</returns>
        public async Task<RemoteCallResult<DomainMemory>> GetDomainMemoryAsync(string deviceIp)
        {
            // A null reply means the request failed; Response is then null, with the error,
            // instead of a partial configuration.
            var result = await _remoteCallProvider.CallAsync<GetDomainMenoryOutput>(deviceIp,
              504, Convert.ToUInt32(FunctionCollention.Memory), Convert.ToUInt32(MemoryOffset.GetDomainMenory));
            // IsInitConfig is true only for MemoryConfigType.InitConfig, so CustomConfig or any
            // other value gives false. The memory sizes and minimums are copied unchanged.
            var data = result.Response;
            return new RemoteCallResult<DomainMemory>
            {
                Error = result.Error,
                Response = data == null ? null : new DomainMemory
                {
                    RealMemory = data.RelaMemory,
                    NotRealMemory = data.NotRelaMemory,
                    RelaMemoryMin = data.RelaMemoryMin,
                    NotRealMemoryMin = data.NotRelaMemoryMin,
                    IsInitConfig = data.MemoryConfigType == MemoryConfigType.InitConfig
                }
            };
        }

        /// <summary>
        /// 初始化内存配置
        /// </summary>
        /// <param name="deviceIp">IP地址</param>
        /// <returns>操作结果</returns>
        public async Task<RemoteCallResult<bool>> InitMemoryConfig(string deviceIp)
        {
            // The non-generic CallAsync overload sends no input message. It uses the same 10000
            // and 1000 timeout arguments as SetRealDomainMemoryAsync and returns the provider's
            // RemoteCallResult<bool> as is.
            return await _remoteCallProvider.CallAsync(deviceIp,
              504, Convert.ToUInt32(FunctionCollention.Memory), Convert.ToUInt32(MemoryOffset.SetInitConfig), 10000, 1000);
        }
    }
}
