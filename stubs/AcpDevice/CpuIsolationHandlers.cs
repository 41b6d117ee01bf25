// Stands in for the device's CPU core isolation: the CPU info (port 504, group Cpu 0x0103, offset 1),
// the isolation query and set (0x0103, offset 4), the restarts waiting to be done (SystemInfo 0x0104,
// offset 8) and the reboot (port 505, SystemOperate 0x0105, offset 1) that applies a set isolation.
using System.Collections.Generic;
using System.Linq;
using CpuIsolation;
using Google.Protobuf;
using Protos.Action;
using Protos.Errors;
using Protos.OS.AdiSystem;
using Protos.OS.CPU;
using Protos.OS.MetaOS;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace AcpDevice
{
    public sealed class CpuIsolationHandlers
    {
        public const ushort PortAdi = 504, PortAoi = 505;
        public const uint GroupCpu = 0x0103, GroupSystemInfo = 0x0104, GroupSystemOperate = 0x0105;
        public const uint GetCpuInfo = 1, CpuIsolation = 4, GetWaitRestart = 8, SystemCtrl = 1;

        /// <summary>
        /// Each device's CPU: cores 0 … CoreCount - 1, core 0 kept by the system (it stays
        /// non-real-time), at most MaxIsolated real-time cores; the last core starts real-time.
        /// </summary>
        public const int CoreCount = 4, MaxIsolated = CoreCount - 1;
        public const string ModelName = "Stand-in quad-core CPU", Frequency = "1.8 GHz";
        private static readonly int[] Unsupported = { 0 };

        private sealed class State
        {
            public SortedSet<int> Isolated = new SortedSet<int> { CoreCount - 1 };
            /// <summary>The isolation set and waiting for a reboot, or null.</summary>
            public SortedSet<int> Staged;
        }

        private readonly Dictionary<Device, State> _states = new Dictionary<Device, State>();

        /// <summary>Adds the handlers to the server's tables of ports 504 and 505.</summary>
        public static void Attach(AcpDeviceServer server)
        {
            var handlers = new CpuIsolationHandlers();
            var adi = OffsetHandlers.Of(server, PortAdi);
            adi[GroupCpu, GetCpuInfo] = (device, group, offset, data) =>
                new GetCpuInfoOutput { Count = CoreCount, ModelName = ModelName, Frequency = Frequency }.ToByteArray();
            adi[GroupCpu, CpuIsolation] = handlers.Isolation;
            adi[GroupSystemInfo, GetWaitRestart] = handlers.WaitRestart;
            OffsetHandlers.Of(server, PortAoi)[GroupSystemOperate, SystemCtrl] = handlers.Control;
        }

        private State StateOf(Device device)
        {
            if (!_states.TryGetValue(device, out var state))
                _states[device] = state = new State();
            return state;
        }

        private byte[] Isolation(Device device, uint group, uint offset, byte[] data)
        {
            var request = CpuCoreIsolationRequest.Parser.ParseFrom(data);
            lock (_states)
            {
                var state = StateOf(device);
                var error = request.Action == ActionType.TypeSet ? Set(state, request) : Errors.ErrOk;
                var response = new CpuCoreIsolationResponse { ErrorCode = error, TotalCpu = CoreCount, MaxIsolatedCpus = MaxIsolated };
                response.IsolatedCpus.AddRange(state.Isolated);
                response.UnsupportedCpus.AddRange(Unsupported);
                return response.ToByteArray();
            }
        }

        /// <summary>
        /// Every core in exactly one list, neither list empty, at most MaxIsolated isolated, and the
        /// system's cores where they are; the split then waits for a reboot.
        /// </summary>
        private static Errors Set(State state, CpuCoreIsolationRequest request)
        {
            var all = request.IsolateCpus.Concat(request.NonIsolateCpus).OrderBy(c => c);
            if (!all.SequenceEqual(Enumerable.Range(0, CoreCount)) || request.IsolateCpus.Count == 0
                || request.NonIsolateCpus.Count == 0 || request.IsolateCpus.Count > MaxIsolated)
                return Errors.ErrParameter;
            if (Unsupported.Any(c => request.IsolateCpus.Contains(c) != state.Isolated.Contains(c)))
                return Errors.ErrUnisolateBindedCpu;
            state.Staged = new SortedSet<int>(request.IsolateCpus);
            return Errors.ErrOk;
        }

        private byte[] WaitRestart(Device device, uint group, uint offset, byte[] data)
        {
            var output = new GetWaitRestartOutput();
            lock (_states)
            {
                if (StateOf(device).Staged != null)
                    output.RestartTypeList.Add(RestartType.CpuIsolate);
            }
            return output.ToByteArray();
        }

        private byte[] Control(Device device, uint group, uint offset, byte[] data)
        {
            switch (SystemCtrlInput.Parser.ParseFrom(data).CtrlType)
            {
                case SystemControlType.Reboot:
                    lock (_states)
                    {
                        var state = StateOf(device);
                        state.Isolated = state.Staged ?? state.Isolated;
                        state.Staged = null;
                    }
                    return new SystemCtrlOutput().ToByteArray();
                default:
                    throw new AcpDeviceException(AcpErrorCode.ACP_ERR_ILLEGAL_PARAM);
            }
        }
    }
}
