/*
 * Converts PLC strings to and from fixed-size byte buffers; UTF8 and Unicode are the only
 * instances, each sizing by character count and its code-unit width.
 */
using System.Text;

namespace melmenex.acpsharp.Marshaller
{
    /// <summary>
    /// PLC 字符串的编解码：STRING 为 UTF8，WSTRING 为 UTF-16；PLC 中字符串以一个 '\0' 字符结尾，所以字节长度多一个字符宽度。
    /// 字节长度固定为（长度 + 1）× 字符宽度：先是文本的编码字节，其余补 0。
    /// </summary>
    public sealed class StringMarshaller
    {
        public static readonly StringMarshaller UTF8 = new StringMarshaller(Encoding.UTF8, 1);
        public static readonly StringMarshaller Unicode = new StringMarshaller(Encoding.Unicode, 2);

        private readonly Encoding _encoding;
        private readonly int _terminatorSize;

        private StringMarshaller(Encoding encoding, int terminatorSize)
        {
            _encoding = encoding;
            _terminatorSize = terminatorSize;
        }

        public int MarshalSize(string value)
        {
            // Null counts as empty. For example, "AB" takes (2+1)×1 = 3 bytes under UTF8 and
            // (2+1)×2 = 6 under Unicode.
            return ((value ?? string.Empty).Length + 1) * _terminatorSize;
        }

        public byte[] Marshal(string value)
        {
            byte[] data = new byte[MarshalSize(value)];
            // Trailing '\0' characters are dropped before encoding, so the zeros left in the new
            // array form the terminator.
            string text = (value ?? string.Empty).TrimEnd('\0');
            _encoding.GetBytes(text, 0, text.Length, data, 0);
            return data;
        }

        public string Unmarshal(byte[] buffer, int offset, int length)
        {
            // Trimming drops the terminator and padding, so Marshal's output decodes back to its
            // text.
            return _encoding.GetString(buffer, offset, length).TrimEnd('\0');
        }
    }
}
