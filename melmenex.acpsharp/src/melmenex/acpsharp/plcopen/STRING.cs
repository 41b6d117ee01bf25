/*
 * Holds a string padded or limited to a length fixed at construction, 80 characters by default.
 * Every assignment to Value, including from the constructors, Unmarshal and the implicit
 * conversion, goes through one setter. That setter rejects text longer than the limit and pads
 * shorter text with null characters. Byte size, marshalling and unmarshalling are handed to the
 * shared UTF-8 string marshaller and work on that padded value.
 */
using melmenex.acpsharp.Marshaller;
using melmenex.acpsharp.Properties;
using System;

namespace melmenex.acpsharp.plcopen
{
    public sealed class STRING : PlcOpenBaseType<string>
    {
        internal const int DefaultLength = 80;
        private readonly int _len;
        private char[] _chars;
        private string _value;
        public STRING() : this(DefaultLength)
        { }

        public STRING(string value) : this(DefaultLength, value)
        { }

        public STRING(int len) : this(len, null)
        { }

        /// <summary>
        /// The length stays fixed for the life of the instance, and the value is set through the
        /// Value setter so it is padded the same way.
        /// </summary>
        public STRING(int len, string value)
        {
            _len = len;
            Value = value;
        }

        public override Subplc.GTypeClass3 DataType => Subplc.GTypeClass3.Gtype3String;

        public override string Value
        {
            get => _value;
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // The check uses the character count, not the UTF-8 byte count, so multibyte text
                // can still fit. Unmarshalled text longer than the limit throws here too.
                if (value.Length > _len)
                {
                    throw new Exception(string.Format(Resources.OutOfStringLength, value.Length, _len));
                }

                if (_chars == null)
                {
                    _chars = new char[_len];
                }

                // Worked example: with a length of 5, "ab" becomes "ab\0\0\0", so the stored value
                // always has exactly _len characters. The _chars buffer is reused across
                // assignments.
                for (int i = 0; i < _len; i++)
                {
                    _chars[i] = i < value.Length ? value[i] : '\0';
                }

                _value = new string(_chars);
            }
        }

        /// <summary>
        /// Measured on the padded value, so the trailing null characters count toward the size.
        /// </summary>
        public override int ByteSize => StringMarshaller.UTF8.MarshalSize(Value);

        public override byte[] Marshal()
        {
            return StringMarshaller.UTF8.Marshal(Value);
        }

        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            Value = StringMarshaller.UTF8.Unmarshal(buffer, offset, length);
        }

        public static implicit operator string(STRING d) => d.Value;
        public static implicit operator STRING(string b) => new STRING(b);
    }
}
