// Stands in for the controller devices on the network: one loopback server holding one or more
// devices, answering the requests stubs/libacp carries (ping 100, PLC variables 600/601, topics,
// component routers, device scan, file transfer).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Subplc;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace AcpDevice
{
    /// <summary>Answers one port of a device; throw AcpDeviceException to answer an error code.</summary>
    public delegate byte[] PortHandler(Device device, uint group, uint offset, byte[] data);

    public sealed class AcpDeviceException : Exception
    {
        public AcpDeviceException(AcpErrorCode code) : base(code.ToString()) { Code = code; }
        public AcpErrorCode Code { get; }
    }

    /// <summary>One client or component connection.</summary>
    public sealed class Connection
    {
        private readonly Stream _stream;

        internal Connection(Stream stream) { _stream = stream; }

        internal Device Device;
        internal string Name;
        internal readonly HashSet<string> Topics = new HashSet<string>();
        internal FileStream Upload;
        internal string UploadPath;
        internal int UploadError;

        internal void Send(Frame frame)
        {
            var bytes = frame.ToBytes();
            lock (_stream)
            {
                try { _stream.Write(bytes); }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }
        }
    }

    public sealed class AcpDeviceServer : IDisposable
    {
        /// <summary>The environment variable stubs/libacp reads its endpoint from.</summary>
        public const string EndpointVariable = "ACP_DEVICE_ENDPOINT";

        private readonly List<Device> _devices;
        private readonly List<Connection> _connections = new List<Connection>();
        private readonly Dictionary<(Device, ushort), Connection> _routes = new Dictionary<(Device, ushort), Connection>();
        private readonly ConcurrentDictionary<uint, (Connection Client, uint Invoke, Connection Component)> _forwards = new ConcurrentDictionary<uint, (Connection, uint, Connection)>();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private TcpListener _listener;
        private int _invoke;

        public AcpDeviceServer(IEnumerable<DeviceSettings> devices, string filesRoot)
        {
            _devices = devices.Select(d => new Device(d, filesRoot)).ToList();
            Handlers[100] = (device, group, offset, data) => new byte[] { 1 };
            Handlers[600] = (device, group, offset, data) => group == 0 ? device.AccessVars(data)
                : group == 1 ? device.Browse(data)
                : throw new AcpDeviceException(AcpErrorCode.ACP_ERR_INVAILD_IDGROUP);
            Handlers[PluginService.Port] = Plugins.Handle;
            CpuIsolationHandlers.Attach(this);
            SystemHandlers.Attach(this);
        }

        /// <summary>The plugin service on port 770 (PluginService.cs).</summary>
        public PluginService Plugins { get; } = new PluginService();

        /// <summary>
        /// Reads the settings file ({"Variables": [...], "Devices": [...]}); a device without its own
        /// variables gets the file's list, as do the extra device addresses given.
        /// </summary>
        public static AcpDeviceServer FromSettings(string settingsFile, string filesRoot, params string[] extraIps)
        {
            var doc = JsonSerializer.Deserialize<SettingsFile>(File.ReadAllText(settingsFile));
            var devices = (doc.Devices ?? new List<DeviceSettings>()).Concat(extraIps.Select(ip => new DeviceSettings { Ip = ip })).ToList();
            foreach (var d in devices)
                d.Variables ??= doc.Variables;
            return new AcpDeviceServer(devices, filesRoot);
        }

        private sealed class SettingsFile
        {
            public List<VariableSettings> Variables { get; set; }
            public List<DeviceSettings> Devices { get; set; }
        }

        public IReadOnlyList<Device> Devices => _devices;

        /// <summary>Request handlers by port; ports not here go to the component that registered them.</summary>
        public Dictionary<ushort, PortHandler> Handlers { get; } = new Dictionary<ushort, PortHandler>();

        public int Port { get; private set; }

        public Device Find(string ip) => _devices.FirstOrDefault(d => d.Settings.Ip == ip);

        /// <summary>
        /// Listens on 127.0.0.1 (port 0 picks a free one) and sets ACP_DEVICE_ENDPOINT in this
        /// process, so libacp loaded here (and processes started from here) reach this server.
        /// </summary>
        public void Start(int port = 0)
        {
            // In a test the callers block pool threads on their calls while the device answers
            // on the pool too: enough threads from the start, so no answer waits for the pool.
            ThreadPool.SetMinThreads(32, 32);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            PublishEndpoint("127.0.0.1:" + Port);
            _ = AcceptAsync();
        }

        /// <summary>Sets ACP_DEVICE_ENDPOINT for this process, native code included.</summary>
        public static void PublishEndpoint(string endpoint)
        {
            Environment.SetEnvironmentVariable(EndpointVariable, endpoint);
            if (!OperatingSystem.IsWindows())
                setenv(EndpointVariable, endpoint, 1);
        }

        [DllImport("libc.so.6")]
        private static extern int setenv(string name, string value, int overwrite);

        public void Dispose()
        {
            _stop.Cancel();
            _listener?.Stop();
        }

        private async Task AcceptAsync()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(_stop.Token); }
                catch (Exception) { return; }
                client.NoDelay = true;
                _ = Task.Run(() => ServeAsync(client));
            }
        }

        private async Task ServeAsync(TcpClient client)
        {
            using (client)
            using (_stop.Token.Register(client.Close))
            {
                var stream = client.GetStream();
                var connection = new Connection(stream);
                Frame frame;
                while (connection.Device?.Online != false && (frame = await Frame.ReadAsync(stream, _stop.Token)) != null)
                {
                    try
                    {
                        Handle(connection, frame);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine($"AcpDevice: frame {frame.Type} port {frame.Port}: {e.Message}");
                    }
                }
                Close(connection);
            }
        }

        private void Handle(Connection c, Frame f)
        {
            Frame reply = new Frame { Type = Frame.Rsp, Port = f.Port, Group = f.Group, Offset = f.Offset, Invoke = f.Invoke };
            switch (f.Type)
            {
                case Frame.Hello:
                    var ip = f.Data.Length == 6 ? new IPAddress(f.Data.AsSpan(0, 4)).ToString() : null;
                    c.Device = ip == null ? null : Find(ip) is { Online: true } found ? found : null;
                    c.Name = f.Topic;
                    c.Send(new Frame { Type = Frame.Hello, Err = c.Device == null ? (int)AcpErrorCode.ACP_ERR_HOSTUNREACHABLE : 0 });
                    if (c.Device != null)
                        lock (_connections) _connections.Add(c);
                    return;
                case Frame.Scan:
                    foreach (var device in _devices.Where(d => d.Online))
                        c.Send(new Frame { Type = Frame.Scan, Data = device.ScanRecord() });
                    c.Send(new Frame { Type = Frame.Scan });
                    return;
            }
            if (c.Device?.Online != true)
                return;
            switch (f.Type)
            {
                case Frame.Req:
                    if (f.Port == 601)
                    {
                        var resp = c.Device.Subscribe(c, SymbolSubReq.Parser.ParseFrom(f.Data));
                        c.Send(new Frame { Type = Frame.Evt, Port = 601, Data = resp.ToByteArray() });
                        return;
                    }
                    if (Handlers.TryGetValue(f.Port, out var handler))
                    {
                        try { reply.Data = handler(c.Device, f.Group, f.Offset, f.Data) ?? Array.Empty<byte>(); }
                        catch (AcpDeviceException e) { reply.Err = (int)e.Code; }
                        catch (InvalidProtocolBufferException) { reply.Err = (int)AcpErrorCode.ACP_ERR_DESERIALIZED; }
                        break;
                    }
                    Connection component;
                    lock (_routes) _routes.TryGetValue((c.Device, f.Port), out component);
                    if (component == null)
                    {
                        reply.Err = (int)AcpErrorCode.ACP_ERR_PORT_UNREGISTER;
                        break;
                    }
                    var invoke = (uint)Interlocked.Increment(ref _invoke);
                    _forwards[invoke] = (c, f.Invoke, component);
                    component.Send(new Frame { Type = Frame.Req, Port = f.Port, Group = f.Group, Offset = f.Offset, Invoke = invoke, Data = f.Data });
                    return;
                case Frame.Rsp:
                    if (_forwards.TryRemove(f.Invoke, out var forward))
                        forward.Client.Send(new Frame { Type = Frame.Rsp, Port = f.Port, Group = f.Group, Offset = f.Offset, Invoke = forward.Invoke, Err = f.Err, Data = f.Data });
                    return;
                case Frame.Pub:
                    List<Connection> subscribers;
                    lock (_connections) subscribers = _connections.Where(s => s.Device == c.Device && s.Topics.Contains(f.Topic)).ToList();
                    foreach (var s in subscribers)
                        s.Send(f);
                    return;
                case Frame.Sub:
                case Frame.Unsub:
                    lock (_connections)
                    {
                        if (f.Type == Frame.Sub) c.Topics.Add(f.Topic);
                        else c.Topics.Remove(f.Topic);
                    }
                    break;
                case Frame.Route:
                case Frame.Unroute:
                    lock (_routes)
                    {
                        var key = (c.Device, f.Port);
                        if (f.Type == Frame.Unroute) _routes.Remove(key);
                        else if (_routes.TryGetValue(key, out var holder) && holder != c) reply.Err = (int)AcpErrorCode.ACP_ERR_PORT_ALREADY_REGISTER;
                        else _routes[key] = c;
                    }
                    break;
                case Frame.FileBegin:
                case Frame.FileData:
                case Frame.FileEnd:
                case Frame.FileAbort:
                    Transfer(c, f);
                    return;
                default:
                    return;
            }
            c.Send(reply);
        }

        /// <summary>Copies a file into the device's folder: written beside, moved in place at the end.</summary>
        private static void Transfer(Connection c, Frame f)
        {
            try
            {
                switch (f.Type)
                {
                    case Frame.FileBegin:
                        c.UploadError = 0;
                        c.UploadPath = c.Device.PathOf(Path.Combine(f.Topic, Path.GetFileName(System.Text.Encoding.UTF8.GetString(f.Data))));
                        if (c.UploadPath == null)
                        {
                            c.UploadError = (int)AcpErrorCode.ACP_ERR_FILESYSTEM_CREATEFILE_FAIL;
                            return;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(c.UploadPath));
                        c.Upload = new FileStream(c.UploadPath + ".part", FileMode.Create);
                        return;
                    case Frame.FileData:
                        c.Upload?.Write(f.Data);
                        return;
                    case Frame.FileEnd:
                        if (c.Upload != null)
                        {
                            c.Upload.Dispose();
                            c.Upload = null;
                            File.Move(c.UploadPath + ".part", c.UploadPath, true);
                        }
                        c.Send(new Frame { Type = Frame.FileEnd, Invoke = f.Invoke, Err = c.UploadError });
                        return;
                    default:
                        DropUpload(c);
                        return;
                }
            }
            catch (IOException)
            {
                DropUpload(c);
                c.UploadError = (int)AcpErrorCode.ACP_ERR_FILESYSTEM_FILEWRITE_FAIL;
                if (f.Type == Frame.FileEnd)
                    c.Send(new Frame { Type = Frame.FileEnd, Invoke = f.Invoke, Err = c.UploadError });
            }
        }

        private static void DropUpload(Connection c)
        {
            if (c.Upload == null)
                return;
            c.Upload.Dispose();
            c.Upload = null;
            File.Delete(c.UploadPath + ".part");
        }

        private void Close(Connection c)
        {
            DropUpload(c);
            lock (_connections) _connections.Remove(c);
            lock (_routes)
            {
                foreach (var key in _routes.Where(r => r.Value == c).Select(r => r.Key).ToList())
                    _routes.Remove(key);
            }
            foreach (var (invoke, forward) in _forwards.Where(p => p.Value.Component == c).ToList())
            {
                if (_forwards.TryRemove(invoke, out _))
                    forward.Client.Send(new Frame { Type = Frame.Rsp, Invoke = forward.Invoke, Err = (int)AcpErrorCode.ACP_ERR_CMP_OFFLINE });
            }
            c.Device?.Drop(c);
        }
    }
}
