// Stands in for one controller device: its identity (what a scan reports), its PLC variables with
// their subscriptions, and its file system (a folder per device).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using acp_idl.PlcAccess;
using Google.Protobuf;
using Subplc;

namespace AcpDevice
{
    public sealed class VariableSettings
    {
        public string Name { get; set; }
        /// <summary>PLC type as GTypeClass3 names it without its prefix: BOOL, INT, REAL, STRING, ARRAY, USERDEF …</summary>
        public string Type { get; set; }
        public int Size { get; set; }
    }

    public sealed class DeviceSettings
    {
        public string Ip { get; set; }
        public string HostName { get; set; } = "plc";
        public string ProductType { get; set; } = "PLC";
        public string MacAddress { get; set; } = "02:00:00:00:00:01";
        public string SerialNumber { get; set; } = "0000";
        public string Sn { get; set; } = "0000";
        public string AcpVersion { get; set; } = "1.0.0";
        public string RteVersion { get; set; } = "1.0.0";
        public string MetaOsVersion { get; set; } = "MetaOS";
        public List<VariableSettings> Variables { get; set; }
    }

    public sealed class Device
    {
        private sealed class Variable
        {
            public GTypeClass3 Type;
            public byte[] Value;
            public ulong Time;
        }

        private sealed class Subscription
        {
            public Connection Connection;
            public long Reqid;
            public string[] Names;
        }

        private static readonly char[] Separators = { '.', '/' };
        private readonly Dictionary<string, Variable> _variables = new Dictionary<string, Variable>();
        private readonly Dictionary<long, Subscription> _subscriptions = new Dictionary<long, Subscription>();
        private long _lastSubId;

        public Device(DeviceSettings settings, string filesRoot)
        {
            if (!IsLocalOrDocumentation(settings.Ip))
                throw new ArgumentException($"{settings.Ip}: only loopback or documentation addresses");
            Settings = settings;
            FilesRoot = Path.GetFullPath(Path.Combine(filesRoot, settings.Ip));
            Directory.CreateDirectory(FilesRoot);
            foreach (var v in settings.Variables ?? new List<VariableSettings>())
                _variables[v.Name] = new Variable { Type = Enum.Parse<GTypeClass3>("Gtype3" + v.Type, true), Value = new byte[v.Size] };
        }

        public DeviceSettings Settings { get; }

        /// <summary>The folder that holds this device's files.</summary>
        public string FilesRoot { get; }

        /// <summary>Until when the device is off (rebooting; MaxValue once shut down): it takes no connection then.</summary>
        public DateTime DownUntil { get; set; }

        public bool Online => DateTime.UtcNow >= DownUntil;

        /// <summary>
        /// The local path of a path on the device; null when it would leave the device's folder.
        /// </summary>
        public string PathOf(string devicePath)
        {
            var path = Path.GetFullPath(Path.Combine(FilesRoot, (devicePath ?? string.Empty).TrimStart('/')));
            return path == FilesRoot || path.StartsWith(FilesRoot + Path.DirectorySeparatorChar) ? path : null;
        }

        internal static bool IsLocalOrDocumentation(string ip)
        {
            if (!IPAddress.TryParse(ip, out var address) || address.GetAddressBytes().Length != 4)
                return false;
            var b = address.GetAddressBytes();
            return b[0] == 127 || (b[0] == 192 && b[1] == 0 && b[2] == 2) || (b[0] == 198 && b[1] == 51 && b[2] == 100) || (b[0] == 203 && b[1] == 0 && b[2] == 113);
        }

        /// <summary>The device as a scan reports it (the native AcpDevice struct: nine 32-byte texts and one of 256).</summary>
        internal byte[] ScanRecord()
        {
            var s = Settings;
            var fields = new[] { s.Ip, s.ProductType, s.MacAddress, s.SerialNumber, s.Sn, s.Ip + ".1.1", s.AcpVersion, s.RteVersion, s.MetaOsVersion, s.HostName };
            var record = new byte[9 * 32 + 256];
            int at = 0;
            for (int i = 0; i < fields.Length; i++)
            {
                int size = i == 8 ? 256 : 32;
                var text = Encoding.UTF8.GetBytes(fields[i] ?? string.Empty);
                Array.Copy(text, 0, record, at, Math.Min(text.Length, size - 1));
                at += size;
            }
            return record;
        }

        /// <summary>Port 600, group 0: reads return the stored bytes, writes store them.</summary>
        internal byte[] AccessVars(byte[] data)
        {
            var resps = new VarAccessRespList();
            foreach (var req in VarAccessReqList.Parser.ParseFrom(data).VarAccessReqs)
            {
                var info = new VarInfo { PszName = req.VarInfo?.PszName ?? string.Empty };
                var error = req.AccessType == AccessType.Write ? Write(info.PszName, req.VarInfo?.Value.ToByteArray() ?? Array.Empty<byte>()) : null;
                lock (_variables)
                {
                    if (!_variables.TryGetValue(info.PszName, out var v))
                        error = "unknown variable " + info.PszName;
                    else if (error == null)
                    {
                        info.PszType = v.Type.ToString();
                        info.UlTypeId = (uint)v.Type;
                        info.UlSize = (ulong)v.Value.Length;
                        info.UlTimeStamp = v.Time;
                        if (req.AccessType == AccessType.Read)
                            info.Value = ByteString.CopyFrom(v.Value);
                    }
                }
                resps.VarAccessResps.Add(new VarAccessResp
                {
                    VarInfo = info,
                    AccessType = req.AccessType,
                    AccessRst = error == null ? AccessRst.AccessOk : AccessRst.AccessFailed,
                    ErrorInfo = error ?? string.Empty,
                });
            }
            return resps.ToByteArray();
        }

        private string Write(string name, byte[] value)
        {
            var pushes = new List<(Connection, SymbolSubResp)>();
            lock (_variables)
            {
                if (!_variables.TryGetValue(name, out var v))
                    return "unknown variable " + name;
                if (value.Length != v.Value.Length)
                    return $"size mismatch: {value.Length} bytes written to {name} of {v.Value.Length}";
                v.Value = value;
                v.Time = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                foreach (var s in _subscriptions.Where(s => s.Value.Names.Contains(name)))
                {
                    var resp = new SymbolSubResp { Type = SubRespType.Subscribedata, Reqid = s.Value.Reqid, Subid = s.Key };
                    resp.Symbols.Add(Node(name, v));
                    pushes.Add((s.Value.Connection, resp));
                }
            }
            foreach (var (connection, resp) in pushes)
                connection.Send(new Frame { Type = Frame.Evt, Port = 601, Data = resp.ToByteArray() });
            return null;
        }

        /// <summary>Port 600, group 1: the children of a node, names split at '.' and '/'.</summary>
        internal byte[] Browse(byte[] data)
        {
            var prefix = VarQueryReq.Parser.ParseFrom(data).NodeName.Trim(Separators).Replace('/', '.');
            var nodes = new List<VarQueryNode>();
            lock (_variables)
            {
                foreach (var (fullName, v) in _variables)
                {
                    var name = fullName.Replace('/', '.');
                    string rest = prefix.Length == 0 ? name
                        : name == prefix ? string.Empty
                        : name.StartsWith(prefix) && Separators.Contains(name[prefix.Length]) ? name.Substring(prefix.Length + 1)
                        : null;
                    if (rest == null)
                        continue;
                    int cut = rest.IndexOfAny(Separators);
                    var child = cut < 0 ? fullName : fullName.Substring(0, name.Length - rest.Length + cut);
                    var node = nodes.FirstOrDefault(n => n.NodeName == child);
                    if (node == null)
                        nodes.Add(node = new VarQueryNode { NodeName = child, NodeType = cut < 0 ? VarQueryNodeType.Leaf : VarQueryNodeType.Branch, VarType = cut < 0 ? (uint)v.Type : 0 });
                    node.Matchsize++;
                }
            }
            var resp = new VarQueryResp();
            resp.Node.AddRange(nodes);
            return resp.ToByteArray();
        }

        /// <summary>Port 601: adds or deletes a subscription; the answer goes back as a router event.</summary>
        internal SymbolSubResp Subscribe(Connection connection, SymbolSubReq req)
        {
            var resp = new SymbolSubResp { Reqid = req.Reqid };
            lock (_variables)
            {
                if (req.ReqType == SymbolSubType.Del)
                {
                    resp.Subid = req.Subid;
                    resp.Type = _subscriptions.Remove(req.Subid) ? SubRespType.Subscribedelok : SubRespType.Subscribefailed;
                    return resp;
                }
                var known = req.Symbols.Where(_variables.ContainsKey).Distinct().ToArray();
                resp.Faliedsymbols.AddRange(req.Symbols.Except(known));
                if (known.Length == 0)
                {
                    resp.Type = SubRespType.Subscribefailed;
                    return resp;
                }
                resp.Type = SubRespType.Subscribeok;
                resp.Subid = ++_lastSubId;
                resp.Symbols.AddRange(known.Select(n => Node(n, _variables[n])));
                _subscriptions[resp.Subid] = new Subscription { Connection = connection, Reqid = req.Reqid, Names = known };
            }
            return resp;
        }

        internal void Drop(Connection connection)
        {
            lock (_variables)
            {
                foreach (var id in _subscriptions.Where(s => s.Value.Connection == connection).Select(s => s.Key).ToList())
                    _subscriptions.Remove(id);
            }
        }

        private static SymbolSubNode Node(string name, Variable v)
        {
            return new SymbolSubNode { Symbol = name, Type = v.Type, Size = (uint)v.Value.Length, TimeMSec = v.Time, Value = ByteString.CopyFrom(v.Value) };
        }
    }
}
