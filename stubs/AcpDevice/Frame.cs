// Stands in for the controller's wire protocol: the frame stubs/libacp and this device stand-in
// exchange (little endian: u32 length of the rest, u8 type, u16 port, u32 group, u32 offset,
// u32 invoke, i32 err, u16 topic length, topic, data).
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AcpDevice
{
    public sealed class Frame
    {
        public const byte Hello = 1, Req = 2, Rsp = 3, Evt = 4, Pub = 5, Sub = 6, Unsub = 7, Route = 8, Unroute = 9,
            Scan = 10, FileBegin = 11, FileData = 12, FileEnd = 13, FileAbort = 14;
        private const int HeaderSize = 21;

        public byte Type;
        public ushort Port;
        public uint Group, Offset, Invoke;
        public int Err;
        public string Topic = string.Empty;
        public byte[] Data = Array.Empty<byte>();

        /// <summary>
        /// Returns null when the peer closed the connection.
        /// </summary>
        public static async Task<Frame> ReadAsync(Stream stream, CancellationToken token)
        {
            var size = new byte[4];
            if (!await ReadExactlyAsync(stream, size, token))
                return null;
            var body = new byte[BinaryPrimitives.ReadUInt32LittleEndian(size)];
            if (body.Length < HeaderSize || !await ReadExactlyAsync(stream, body, token))
                return null;
            var span = body.AsSpan();
            int topicLength = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(19));
            return new Frame
            {
                Type = body[0],
                Port = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(1)),
                Group = BinaryPrimitives.ReadUInt32LittleEndian(span.Slice(3)),
                Offset = BinaryPrimitives.ReadUInt32LittleEndian(span.Slice(7)),
                Invoke = BinaryPrimitives.ReadUInt32LittleEndian(span.Slice(11)),
                Err = BinaryPrimitives.ReadInt32LittleEndian(span.Slice(15)),
                Topic = Encoding.UTF8.GetString(body, HeaderSize, topicLength),
                Data = span.Slice(HeaderSize + topicLength).ToArray(),
            };
        }

        public byte[] ToBytes()
        {
            var topic = Encoding.UTF8.GetBytes(Topic ?? string.Empty);
            var buffer = new byte[4 + HeaderSize + topic.Length + Data.Length];
            var span = buffer.AsSpan();
            BinaryPrimitives.WriteUInt32LittleEndian(span, (uint)(buffer.Length - 4));
            buffer[4] = Type;
            BinaryPrimitives.WriteUInt16LittleEndian(span.Slice(5), Port);
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(7), Group);
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(11), Offset);
            BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(15), Invoke);
            BinaryPrimitives.WriteInt32LittleEndian(span.Slice(19), Err);
            BinaryPrimitives.WriteUInt16LittleEndian(span.Slice(23), (ushort)topic.Length);
            topic.CopyTo(buffer, 4 + HeaderSize);
            Data.CopyTo(buffer, 4 + HeaderSize + topic.Length);
            return buffer;
        }

        private static async Task<bool> ReadExactlyAsync(Stream stream, byte[] buffer, CancellationToken token)
        {
            try
            {
                await stream.ReadExactlyAsync(buffer, token);
                return true;
            }
            catch (Exception e) when (e is EndOfStreamException || e is IOException || e is OperationCanceledException || e is ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
