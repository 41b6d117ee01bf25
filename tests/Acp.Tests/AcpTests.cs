using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using AcpDevice;
using acp_idl.PlcAccess;
using acp_idl.readwrite;
using acp_idl.write;
using Google.Protobuf;
using melmenex.acpsharp.acp;
using melmenex.acpsharp.acp.native;
using melmenex.acpsharp.plcopen;
using Subplc;
using Xunit;
using static melmenex.acpsharp.acp.native.ACPNativeMethods.AcpErrorCode;

namespace Acp.Tests
{
    /// <summary>The device stand-in in this process; libacp finds it through ACP_DEVICE_ENDPOINT.</summary>
    public sealed class DeviceFixture : IDisposable
    {
        /// <summary>
        /// Each fixture hands a fresh temporary folder to the server; Dispose stops the server
        /// first and then deletes that folder recursively.
        /// </summary>
        public DeviceFixture()
        {
            Files = Directory.CreateTempSubdirectory("acp-tests").FullName;
            Server = AcpDeviceServer.FromSettings(Path.Combine(AppContext.BaseDirectory, "devices.json"), Files);
            Server.Start();
        }

        public AcpDeviceServer Server { get; }
        public string Files { get; }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Files, true);
        }
    }

    /// <summary>
    /// xUnit builds one DeviceFixture for the "Device" collection and passes that same instance to
    /// each class marked with it, so all AcpTests cases share one running server.
    /// </summary>
    [CollectionDefinition("Device")]
    public sealed class DeviceCollection : ICollectionFixture<DeviceFixture> { }

    [Collection("Device")]
    public class AcpTests
    {
        private const string Local = "127.0.0.1.1.1";
        private readonly DeviceFixture _device;

        public AcpTests(DeviceFixture device) { _device = device; }

        [Fact]
        public void ConnectsAndChecksTheConnection()
        {
            using var client = new AcpClient(Local);
            Assert.Equal(ConnState.SuccessfulConnection, client.State);
            Assert.Equal(ConnState.SuccessfulConnection, client.GetConnState());
        }

        [Fact]
        public void WrittenVariablesOfSeveralTypesReadBack()
        {
            using var client = new AcpClient(Local);
            var array = new ARRAY<INT>(5);
            // The elements get -200, -100, 0, 100 and 200, so both negative and positive values
            // travel through the array.
            for (int i = 0; i < 5; i++) array[i] = new INT((short)(i * 100 - 200));
            var names = new[] { "Application.PLC_PRG.Var1", "Application.PLC_PRG.Var2", "Application.PLC_PRG.Var3", "Application.PLC_PRG.Var4", "Application.PLC_PRG.Var5", "Application.GVL.lrSetpoint" };
            var written = new IPlcOpenType[] { new BOOL(true), new INT(-1234), new REAL(3.5f), new STRING("hello"), array, new LREAL(-0.125) };
            // Each read target is a fresh default of the same type and size as the value written,
            // so comparing the Marshal output checks every byte and not just the parsed value.
            var read = new IPlcOpenType[] { new BOOL(), new INT(), new REAL(), new STRING(), new ARRAY<INT>(5), new LREAL() };
            for (int i = 0; i < names.Length; i++)
            {
                Assert.Equal(ACP_ERR_SUCCESS, client.WriteVar(names[i], written[i], out var writeError));
                Assert.Equal(string.Empty, writeError);
                Assert.Equal(ACP_ERR_SUCCESS, client.ReadVar(names[i], read[i], out _));
                Assert.Equal(written[i].Marshal(), read[i].Marshal());
            }
            // A STRING keeps its fixed size padded with NUL characters, so the text is compared
            // only after trimming them.
            Assert.Equal("hello", ((STRING)read[3]).Value.TrimEnd('\0'));
        }

        public class Label : STRUCT { public STRING Text; public INT Count; }

        /// <summary>A STRING keeps its fixed size whatever its characters, alone and inside a STRUCT.</summary>
        [Fact]
        public void NonAsciiStringsReadBackAloneAndInAStruct()
        {
            using var client = new AcpClient(Local);
            Assert.Equal(ACP_ERR_SUCCESS, client.WriteVar("Application.PLC_PRG.Var4", new STRING("温度=25℃"), out var error));
            Assert.Equal(string.Empty, error);
            var text = new STRING();
            Assert.Equal(ACP_ERR_SUCCESS, client.ReadVar("Application.PLC_PRG.Var4", text, out _));
            Assert.Equal("温度=25℃", text.Value.TrimEnd('\0'));

            var label = new Label();
            // Text and Count are set without being assigned first, so the STRUCT instance must
            // create its own member fields.
            label.Text.Value = "Grüße";
            label.Count.Value = 7;
            Assert.Equal(ACP_ERR_SUCCESS, client.WriteVar("Application.GVL.stLabel", label, out error));
            Assert.Equal(string.Empty, error);
            var back = new Label();
            Assert.Equal(ACP_ERR_SUCCESS, client.ReadVar("Application.GVL.stLabel", back, out _));
            Assert.Equal(("Grüße", (short)7), (back.Text.Value.TrimEnd('\0'), back.Count.Value));
        }

        [Fact]
        public void AccessVarsWritesAndReadsInOneCall()
        {
            using var client = new AcpClient(Local);
            // One call carries two writes: a typed TIME instance, and a raw 8-byte buffer with no
            // VarInstance.
            Assert.Equal(ACP_ERR_SUCCESS, client.AccessVars(new[]
            {
                new VariableAccessItem { VarName = "Application.GVL.tCycle", Type = AccessType.Write, VarInstance = new TIME(TimeSpan.FromMilliseconds(250)) },
                new VariableAccessItem { VarName = "Application.PLC_PRG.Var6", Type = AccessType.Write, VarBuffer = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 } },
            }));
            var reads = new[]
            {
                new VariableAccessItem { VarName = "Application.GVL.tCycle", Type = AccessType.Read, VarInstance = new TIME() },
                new VariableAccessItem { VarName = "Application.PLC_PRG.Var6", Type = AccessType.Read },
            };
            Assert.Equal(ACP_ERR_SUCCESS, client.AccessVars(reads));
            Assert.Equal(TimeSpan.FromMilliseconds(250), ((TIME)reads[0].VarInstance).Value);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, reads[1].VarBuffer);
        }

        [Fact]
        public void BrowseListsTheChildrenOfANode()
        {
            using var client = new AcpClient(Local);
            // The path may be dotted or slash-separated: "Application/GVL" lists the node whose
            // children come back with dotted names such as "Application.GVL.lrSetpoint", and
            // top-level children come back in the order PLC_PRG, then GVL.
            Assert.Equal(ACP_ERR_SUCCESS, client.BrowseVar("Application", out var top));
            Assert.Equal(new[] { "Application.PLC_PRG", "Application.GVL" }, top.Node.Select(n => n.NodeName));
            Assert.Equal(ACP_ERR_SUCCESS, client.BrowseVar("Application/GVL", out var gvl));
            var leaf = gvl.Node.Single(n => n.NodeName == "Application.GVL.lrSetpoint");
            Assert.Equal(VarQueryNodeType.Leaf, leaf.NodeType);
            // A leaf reports its type as a GTypeClass3 value cast to uint.
            Assert.Equal((uint)GTypeClass3.Gtype3Lreal, leaf.VarType);
        }

        [Fact]
        public void SubscriptionPushesWrittenValuesUntilDeleted()
        {
            const string name = "Application.GVL.dwCounter";
            using var client = new AcpClient(Local);
            // Router callbacks are queued here so that each step can wait up to five seconds for
            // the next message, in arrival order.
            var results = new BlockingCollection<VariableSubscriptionResult>();
            Assert.Equal(ACP_ERR_SUCCESS, client.RegisterRouterEvent(results.Add));
            // One of the two names does not exist, yet the subscription still succeeds: 7 comes
            // back as the request id, and the missing name is listed in FaliedVarNames.
            Assert.Equal(ACP_ERR_SUCCESS, client.AddBatchSubVar(new[] { name, "Application.GVL.none" }, 7, 100));
            Assert.True(results.TryTake(out var added, 5000));
            Assert.Equal((SubRespType.Subscribeok, 7L), (added.Type, added.RequestId));
            Assert.Equal(new[] { "Application.GVL.none" }, added.FaliedVarNames);

            client.WriteVar(name, new DWORD(42), out _);
            Assert.True(results.TryTake(out var pushed, 5000));
            Assert.Equal(SubRespType.Subscribedata, pushed.Type);
            // The pushed value is the DWORD's four bytes in the order BitConverter gives them on
            // this machine.
            Assert.Equal(BitConverter.GetBytes(42u), pushed.Variables.Single().VarBuffer);

            Assert.Equal(ACP_ERR_SUCCESS, client.DelBatchSubVar(added.SubId));
            Assert.True(results.TryTake(out var deleted, 5000));
            Assert.Equal(SubRespType.Subscribedelok, deleted.Type);
            // After Subscribedelok, a further write must bring no message within 300 ms.
            client.WriteVar(name, new DWORD(43), out _);
            Assert.False(results.TryTake(out _, 300));
        }

        /// <summary>Also the raw call (AcpCall) job: the bytes go to the component's port and back.</summary>
        [Fact]
        public void AcpServerAnswersAClientsRawCall()
        {
            // Each AcpServer in these tests listens on its own port: 16200, 16201 or 16202.
            using var server = new AcpServer("echo", 16200);
            // The handler replies with the request bytes reversed and IdGroup appended, so a
            // single reply shows both the data and the group that reached the server.
            server.ReadWriteRequestEvent += req => new ReadWriteResponse { Data = ByteString.CopyFrom(req.Data.Reverse().Append((byte)req.IdGroup).ToArray()) };
            Assert.Equal(ACP_ERR_SUCCESS, server.Start());
            using var client = new AcpClient(Local);
            // 16200 selects the server above, and 9 comes back as the last reply byte, so the
            // second argument is delivered as IdGroup.
            Assert.Equal(ACP_ERR_SUCCESS, client.AcpCall(16200, 9, 0, new byte[] { 1, 2, 3 }, out var reply));
            Assert.Equal(new byte[] { 3, 2, 1, 9 }, reply);

            // with no handler attached the server answers with an empty reply
            using var silent = new AcpServer("silent", 16202);
            Assert.Equal(ACP_ERR_SUCCESS, silent.Start());
            Assert.Equal(ACP_ERR_SUCCESS, client.AcpCall(16202, 9, 0, new byte[] { 1 }, out reply));
            Assert.Empty(reply);
        }

        /// <summary>
        /// Through public members only: AcpServerNode.Init is internal, so no caller outside the
        /// library reaches a node's RequestCallback; clients subscribe to what is published.
        /// </summary>
        [Fact]
        public void TopicMessagesReachSubscribers()
        {
            using var server = new AcpServer("topics", 16201);
            Assert.Equal(ACP_ERR_SUCCESS, server.Start());
            Assert.Equal(ACP_ERR_SUCCESS, server.Subscribe("plc/state", new Request()));
            using var client = new AcpClient(Local);
            using var listener = new AcpClient(Local);
            // Both subscribing clients share this handler and this queue, so messages are told
            // apart by topic, group and offset; only the first payload byte is kept.
            var got = new BlockingCollection<(uint Group, uint Offset, string Topic, byte Data)>();
            var handler = new Action<uint, uint, string, IntPtr, uint, IntPtr>((g, o, topic, data, len, ctx) => got.Add((g, o, topic, Marshal.ReadByte(data))));
            Assert.Equal(ACP_ERR_SUCCESS, client.libacp_Subscribe("plc/cmd", handler, IntPtr.Zero));
            Assert.Equal(ACP_ERR_SUCCESS, listener.libacp_Subscribe("plc/state", handler, IntPtr.Zero));
            // A third topic with its own queue shows that a message goes only to subscribers of
            // its own topic.
            var stray = new BlockingCollection<string>();
            Assert.Equal(ACP_ERR_SUCCESS, client.libacp_Subscribe("plc/other", new Action<uint, uint, string, IntPtr, uint, IntPtr>((g, o, topic, data, len, ctx) => stray.Add(topic)), IntPtr.Zero));

            // A server-side publish on plc/cmd reaches the client's handler with IdGroup, Offset
            // and the first data byte unpacked from the ReadWriteRequest.
            server.Publish("plc/cmd", new Request { ReadWriteReq = new ReadWriteRequest { IdGroup = 3, Offset = 4, Data = ByteString.CopyFrom(5) } });
            Assert.True(got.TryTake(out var message, 5000));
            Assert.Equal((3u, 4u, "plc/cmd", (byte)5), message);

            // A client-side publish takes unmanaged memory; this one-byte buffer is freed as soon
            // as libacp_Publish returns, and the subscriber is still expected to see the value 7.
            var payload = Marshal.AllocHGlobal(1);
            Marshal.WriteByte(payload, 7);
            Assert.Equal(ACP_ERR_SUCCESS, client.libacp_Publish(1, 2, "plc/state", payload, 1));
            Marshal.FreeHGlobal(payload);
            Assert.True(got.TryTake(out message, 5000));
            Assert.Equal((1u, 2u, "plc/state", (byte)7), message);
            Assert.Empty(stray);
        }

        [Fact]
        public void TransferCopiesAFileIntoTheDevice()
        {
            var source = Path.Combine(Directory.CreateTempSubdirectory("acp-source").FullName, "pkg.deb");
            // 200000 bytes of the repeating pattern 0 to 255, so any dropped, reordered or
            // truncated data fails the byte comparison.
            File.WriteAllBytes(source, Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray());
            using var client = new AcpClient(Local);
            var ended = new BlockingCollection<FileTransferEventArgs>();
            // Callbacks with status InProgress are skipped and only the final one is queued; the
            // destination is a folder, and the file keeps its name there, as the check on
            // /tmp/upload/pkg.deb shows.
            Assert.Equal(ACP_ERR_SUCCESS, client.Transfer(0, source, "/tmp/upload", e => { if (e.Status != FileTransferStatus.InProgress) ended.Add(e); }, out var id));
            // A transfer that starts returns a non-zero id, while the missing-file case below
            // returns 0.
            Assert.NotEqual(0u, id);
            Assert.True(ended.TryTake(out var end, 10000));
            Assert.Equal((FileTransferStatus.Completed, 1f), (end.Status, end.Progress));
            // Find picks the fixture's device by IP, and PathOf maps the device path to a local
            // file, so the upload is compared byte for byte with the source.
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(_device.Server.Find("127.0.0.1").PathOf("/tmp/upload/pkg.deb")));
            Directory.Delete(Path.GetDirectoryName(source), true);
        }

        [Fact]
        public async Task ScanReportsTheDevicesHeld()
        {
            // Devices arrive through a callback into a ConcurrentBag, whose order is not defined,
            // so the IPs are sorted before they are compared.
            var found = new ConcurrentBag<ACPNativeMethods.AcpDevice>();
            await ACPNativeMethods.ScanDevicesAsync(found.Add, 2);
            Assert.Equal(new[] { "127.0.0.1", "192.0.2.10" }, found.Select(d => d.szDeviceIp).OrderBy(ip => ip));
            Assert.Equal("plc-doc", found.Single(d => d.szDeviceIp == "192.0.2.10").szHostName);
        }

        [Theory]
        [InlineData("Application.GVL.missing", 0)]
        [InlineData("Application.GVL.missing", 4)]
        public void AccessErrorsComeBackPerVariable(string name, int writeSize)
        {
            using var client = new AcpClient(Local);
            string error;
            // A write size of 0 selects ReadVar; any other size selects WriteVar with that many
            // zero bytes. Both cases use a name that does not exist.
            var code = writeSize == 0 ? client.ReadVar(name, out byte[] _, out error) : client.WriteVar(name, new byte[writeSize], out error);
            // For a missing variable the call itself succeeds, and the failure shows only in the
            // per-variable error text.
            Assert.Equal(ACP_ERR_SUCCESS, code);
            Assert.NotEmpty(error);
        }

        [Fact]
        public void TransferOfAMissingFileFails()
        {
            using var client = new AcpClient(Local);
            // A missing source is reported straight from Transfer as
            // ACP_ERR_FILESYSTEM_FILE_NO_EXIST with id 0, and the empty callback is never waited
            // on.
            Assert.Equal(ACP_ERR_FILESYSTEM_FILE_NO_EXIST, client.Transfer(0, "/nonexistent/pkg.deb", "/tmp", e => { }, out var id));
            Assert.Equal(0u, id);
        }
    }

    /// <summary>
    /// PublishEndpoint changes an environment variable that every AcpClient in the process connects
    /// through, so this collection must not run alongside the Device collection.
    /// </summary>
    [CollectionDefinition("Endpoint", DisableParallelization = true)]
    public sealed class EndpointCollection { }

    /// <summary>Points libacp at a closed port for a while, so it runs alone.</summary>
    [Collection("Endpoint")]
    public class NothingListeningTests
    {
        [Fact]
        public void ConnectingWithNothingListeningFails()
        {
            // Binding to port 0 lets the OS pick a free port, and stopping the listener at once
            // leaves a port that nothing listens on.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closed = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The previous endpoint is saved so that the finally block can restore it for later
            // tests.
            var saved = Environment.GetEnvironmentVariable(AcpDeviceServer.EndpointVariable);
            AcpDeviceServer.PublishEndpoint("127.0.0.1:" + closed);
            try
            {
                // The AcpClient constructor throws a plain Exception whose message names the error
                // code, here ACP_ERR_CONN_REFUSED.
                var e = Assert.Throws<Exception>(() => new AcpClient("127.0.0.1.1.1"));
                Assert.Contains(nameof(ACP_ERR_CONN_REFUSED), e.Message);
            }
            finally
            {
                if (saved != null) AcpDeviceServer.PublishEndpoint(saved);
            }
        }
    }
}
